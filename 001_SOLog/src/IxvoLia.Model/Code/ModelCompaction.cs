using System.Xml;
using IxvoLia.Shared;

namespace IxvoLia.Model
{
    public class ModelCompaction : BaseTest
    {
        private TextDouble _GammaDMax;
        private TextDouble _WOpt;

        [Validator(true, true)]
        public TextDouble GammaDMax
        {
            get 
            {
                return _GammaDMax;
            }
            set
            {
                AddModel(ref _GammaDMax, value);
            }
        }
        [Validator(true, true)]
        public TextDouble WOpt
        {
            get
            {
                return _WOpt;
            }

            set
            {
                AddModel(ref _WOpt, value);
            }
        }

        public override void ValidateModel(string propertyName)
        {
        }

        public override bool ValidateModelTotal()
        {
            return true;
        }

        public override XmlDocument ToXml()
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode xmlNode = xmlDocument.AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(ModelCompaction)));
            XmlNode GammaDMaxNode = xmlNode.AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(GammaDMax)));
            if (!string.IsNullOrEmpty(GammaDMax?.Unit.GetValue())) GammaDMaxNode.AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(GammaDMax.Unit), GammaDMax.Unit.GetValue()));
            if (GammaDMax?.IsCorrect == true) GammaDMaxNode.AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(GammaDMax.Value), GammaDMax.Value))
                .AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(GammaDMax.Text), GammaDMax.Text));

            XmlNode WOptNode = xmlNode.AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(WOpt)));
            if (!string.IsNullOrEmpty(WOpt?.Unit.GetValue())) WOptNode.AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(WOpt.Unit), WOpt.Unit.GetValue()));
            if (WOpt?.IsCorrect == true) WOptNode.AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(WOpt.Value), WOpt.Value))
                .AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(WOpt.Text), WOpt.Text));

            return xmlDocument;
        }

        public override bool FromXml(XmlDocument xmlDocument)
        {
            return true;
        }
    }
}
