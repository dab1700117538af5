/*
 * Holds two compaction readings, GammaDMax and WOpt, validates them the way the other test models
 * do, and saves and loads them through XML. ToXml writes a ModelCompaction element with one child
 * per reading. That child gets a Unit node when a unit is set, and a Value node with a nested Text
 * node only when the reading's IsCorrect is true. FromXml rebuilds each reading from that nested
 * Text, so a reading that was null or not correct when written comes back as null.
 */
using System.Linq;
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
                SetPropertyValue(ref _GammaDMax, value);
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
                SetPropertyValue(ref _WOpt, value);
            }
        }

        public override void ValidateModel(string propertyName)
        {
            SetControlValidationStatus(propertyName, ValidateSingleProperty(propertyName));
        }

        /// <summary>
        /// Depth is checked first, so a null or invalid Depth fails without running any property
        /// check; after that, only a result of exactly false fails the All check.
        /// </summary>
        public override bool ValidateModelTotal()
        {
            return Depth != null && Depth.IsValid && validatorAttributesCache.Keys.All(c => ValidateSingleProperty(c) != false);
        }

        public override XmlDocument ToXml()
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode xmlNode = xmlDocument.AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(ModelCompaction)));
            XmlNode GammaDMaxNode = xmlNode.AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(GammaDMax)));
            // A null GammaDMax makes the whole ?. chain null, so neither a missing reading nor an
            // empty unit produces a Unit node.
            if (!string.IsNullOrEmpty(GammaDMax?.Unit.GetValue())) GammaDMaxNode.AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(GammaDMax.Unit), GammaDMax.Unit.GetValue()));
            // AppendChild returns the Value node it just added, so Text is nested inside Value;
            // FromXml reads back along exactly this path.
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
            XmlElement element = xmlDocument[nameof(ModelCompaction)];
            // A missing root element returns false without assigning either property, so the
            // previous readings stay in place.
            if (element == null) return false;
            // Whether the Value node exists decides between null and a parsed reading; the number
            // itself is taken from the Text child's inner text, and a missing Text passes null to
            // Parser.
            GammaDMax = element[nameof(GammaDMax)]?[nameof(GammaDMax.Value)] == null ? null : (TextDouble)Parser.FromText(element[nameof(GammaDMax)][nameof(GammaDMax.Value)][nameof(GammaDMax.Text)]?.InnerText, typeof(TextDouble));
            WOpt = element[nameof(WOpt)]?[nameof(WOpt.Value)] == null ? null : (TextDouble)Parser.FromText(element[nameof(WOpt)][nameof(WOpt.Value)][nameof(WOpt.Text)]?.InnerText, typeof(TextDouble));
            return true;

        }
    }
}
