namespace IxvoLia.Model
{
    public class ModelPLT : BaseTest
    {
        public int ValidationStatus => Status;

        public override void ValidateModel(string propertyName)
        {
        }

        public override bool ValidateModelTotal()
        {
            return true;
        }
    }
}
