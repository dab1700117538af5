/*
 * Holds the three numeric inputs of a consolidation test, checks them, and moves them to and from
 * an XML document. ValidateModel checks one property by name, while ValidateModelTotal checks all
 * three, first for presence and validity and then through Commons.ValidateCorrectDouble. ToXml
 * writes a SOLogDocument root holding a Consolidation element. FromXml clears the fields, reads
 * that element back and validates each field, and after a successful load it attaches a 0-to-1
 * range predicate to Cs and Cc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml;
using IxvoLia.Shared;

namespace IxvoLia.Model
{
    public class ModelConsolidation : BaseTest
    {
        [Validator(true, true)]
        public TextDouble Cs { get; set; }

        [Validator(true, true)]
        public TextDouble Cc { get; set; }

        [Validator(true, true)]
        public TextDouble PPc { get; set; }

        /// <summary>
        /// Checks only the property whose name equals propertyName. A null or invalid value records
        /// that property's message and returns, and a name matching none of the three does nothing.
        /// </summary>
        public override void ValidateModel(string propertyName)
        {
            if (GetPropertyName(nameof(Cs)) == propertyName)
            {
                if (Cs == null || !Cs.IsValid)
                {
                    SetErrorMessage(Shared.ErrorMessage.CS_CANT_NULL);
                    return;
                }
            }

            if (GetPropertyName(nameof(Cc)) == propertyName)
            {
                if (Cc == null || !Cc.IsValid)
                {
                    SetErrorMessage(Shared.ErrorMessage.CC_CANT_NULL);
                    return;
                }
            }

            if (GetPropertyName(nameof(PPc)) == propertyName)
            {
                if (PPc == null || !PPc.IsValid)
                {
                    SetErrorMessage(Shared.ErrorMessage.PP_C_CANT_NULL);
                    return;
                }
            }
        }

        /// <summary>
        /// Stops at the first of Cs, Cc and PPc that is null or invalid, so only one missing-value
        /// message shows at a time. The value checks below instead gather every failure.
        /// </summary>
        public override bool ValidateModelTotal()
        {
            if (Cs == null || !Cs.IsValid)
            {
                SetErrorMessage(Shared.ErrorMessage.CS_CANT_NULL);
                return false;
            }

            if (Cc == null || !Cc.IsValid)
            {
                SetErrorMessage(Shared.ErrorMessage.CC_CANT_NULL);
                return false;
            }

            if (PPc == null || !PPc.IsValid)
            {
                SetErrorMessage(Shared.ErrorMessage.PP_C_CANT_NULL);
                return false;
            }

            List<string> errorMessages = new List<string>();
            if (!Commons.ValidateCorrectDouble(nameof(Model.ModelConsolidation.Cs), Cs, out List<string> errorMessage))
                errorMessages.AddRange(errorMessage);
            if (!Commons.ValidateCorrectDouble(nameof(Model.ModelConsolidation.Cc), Cc, out errorMessage))
                errorMessages.AddRange(errorMessage);
            if (!Commons.ValidateCorrectDouble(nameof(Model.ModelConsolidation.PPc), PPc, out errorMessage))
                errorMessages.AddRange(errorMessage);

            // Joins the gathered messages into one bulleted error. For example, messages "a" and
            // "b" become "- a" and "- b", each followed by a newline.
            if (errorMessages.Count != 0)
            {
                StringBuilder builder = new StringBuilder();
                foreach (var item in errorMessages)
                    builder.Append($"- {item}" + Environment.NewLine);

                SetErrorMessage(builder.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a fresh document on each call. A null property gets no child element, so FromXml
        /// leaves it null on reload.
        /// </summary>
        public override XmlDocument ToXml()
        {
            XmlDocument xmlDocument = new XmlDocument();

            XmlNode rootNode = xmlDocument.CreateElement("SOLogDocument");
            xmlDocument.AppendChild(rootNode);

            XmlElement newElement = xmlDocument.CreateElement("Consolidation");

            if (Cs != null)
            {
                XmlElement newSubElement = xmlDocument.CreateElement("Cs");
                newSubElement.AppendChild(xmlDocument.CreateTextNode(Cs.Value.ToString()));
                newElement.AppendChild(newSubElement);
            }

            if (Cc != null)
            {
                XmlElement newSubElement = xmlDocument.CreateElement("Cc");
                newSubElement.AppendChild(xmlDocument.CreateTextNode(Cc.Value.ToString()));
                newElement.AppendChild(newSubElement);
            }

            if (PPc != null)
            {
                XmlElement newSubElement = xmlDocument.CreateElement("PPc");
                newSubElement.AppendChild(xmlDocument.CreateTextNode(PPc.Value.ToString()));
                newElement.AppendChild(newSubElement);
            }

            // Attaches the Consolidation element to the root appended above, giving the
            // SOLogDocument/Consolidation path that FromXml reads.
            xmlDocument.SelectSingleNode("SOLogDocument").AppendChild(newElement);

            return xmlDocument;
        }

        public override bool FromXml(XmlDocument xmlDocument)
        {
            try
            {
                // Clears every field and raises its change event first, so a value from an earlier
                // load doesn't survive when the document lacks that element.
                Cs = null;
                Cc = null;
                PPc = null;

                OnPropertyChanged("Cs");
                OnPropertyChanged("Cc");
                OnPropertyChanged("PPc");

                ErrorMessage = null;

                // If the Consolidation element is missing, SelectSingleNode returns null and
                // reading ChildNodes throws, which the catch turns into false. Unknown child names
                // are skipped, and a repeated name keeps its last value.
                foreach (XmlNode node in xmlDocument.SelectSingleNode("SOLogDocument/Consolidation").ChildNodes)
                {
                    switch (node.Name)
                    {
                        case "Cs":
                            Cs = Convert.ToDouble(node.InnerText);
                            OnPropertyChanged("Cs");
                            break;

                        case "Cc":
                            Cc = Convert.ToDouble(node.InnerText);
                            OnPropertyChanged("Cc");
                            break;

                        case "PPc":
                            PPc = Convert.ToDouble(node.InnerText);
                            OnPropertyChanged("PPc");
                            break;
                    }
                }

                ValidateModel("Cs");
                ValidateModel("Cc");
                ValidateModel("PPc");

            }
            catch (Exception ex)
            {
                return false;
            }

            // Runs only when the load succeeds. Cs and Cc get a predicate accepting 0 through 1
            // inclusive, so 0.4 passes and 1.2 fails, while PPc gets none.
            if (Cs != null)
                Cs.HaveMinimumValue = m => m >= 0 && m <= 1;
            if (Cc != null)
                Cc.HaveMinimumValue = m => m >= 0 && m <= 1;

            return true;
        }
    }
}
