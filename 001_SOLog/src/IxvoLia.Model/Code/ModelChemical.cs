namespace IxvoLia.Model
{
    public class ModelChemical : BaseTest
    {
        public override void ValidateModel(string propertyName)
        {
        }

        public override bool ValidateModelTotal()
        {
            return true;
        }
    }
}
