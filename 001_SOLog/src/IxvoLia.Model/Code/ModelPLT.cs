namespace IxvoLia.Model
{
    public class ModelPLT : BaseTest
    {
        public int ValidationStatus => 0;

        public override void ValidateModel(string propertyName)
        {
        }

        public override bool ValidateModelTotal()
        {
            return true;
        }
    }
}
