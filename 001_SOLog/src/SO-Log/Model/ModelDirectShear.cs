/*
 * Holds a direct shear test's type and two numeric inputs, Phi and c, checks them, and moves them
 * to and from XML. ValidateModel hands each single-property check to ValidateSingleProperty and
 * SetControlValidationStatus. ValidateModelTotal checks Phi and c in full and does not check the
 * type. ToXml writes SOLogDocument/DirectShear with Type, Phi and C elements, and FromXml clears
 * the fields, reads them back and validates Phi and c.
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
    public class ModelDirectShear : BaseTest
    {
        /// <summary>
        /// Backing field that lets the setter raise a change notification; the auto-properties Phi
        /// and c need explicit OnPropertyChanged calls after assignment.
        /// </summary>
        private DirectShearTestType? _DirectShearTestType;


        [Validator(false, true)]
        public DirectShearTestType? DirectShearTestType { get => _DirectShearTestType; set { _DirectShearTestType = value; OnPropertyChanged("DirectShearTestType"); } }

        [Validator(true, true)]
        public TextDouble Phi { get; set; }

        [Validator(true, true)]
        public TextDouble c { get; set; }

        /// <summary>
        /// No per-property branching here: whatever ValidateSingleProperty returns for propertyName
        /// goes straight to SetControlValidationStatus.
        /// </summary>
        public override void ValidateModel(string propertyName)
        {

            SetControlValidationStatus(propertyName, ValidateSingleProperty(propertyName));
        }

        /// <summary>
        /// Checks Phi and then c for a missing or invalid value, returning on the first failure.
        /// Value errors from both are then gathered into one bulleted message, one "- " line per
        /// message.
        /// </summary>
        public override bool ValidateModelTotal()
        {
            if (Phi == null || !Phi.IsValid)
            {
                SetErrorMessage(Shared.ErrorMessage.PHI_CANT_NULL);
                return false;
            }

            if (c == null || !c.IsValid)
            {
                SetErrorMessage(Shared.ErrorMessage.C_CANT_NULL);
                return false;
            }

            List<string> errorMessages = new List<string>();
            if (!Commons.ValidateCorrectDouble(nameof(Model.ModelDirectShear.Phi), Phi, out List<string> errorMessage))
                errorMessages.AddRange(errorMessage);
            if (!Commons.ValidateCorrectDouble(nameof(Model.ModelDirectShear.c), c, out errorMessage))
                errorMessages.AddRange(errorMessage);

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

        public override XmlDocument ToXml()
        {
            XmlDocument xmlDocument = new XmlDocument();

            XmlNode rootNode = xmlDocument.CreateElement("SOLogDocument");
            xmlDocument.AppendChild(rootNode);

            XmlElement newElement = xmlDocument.CreateElement("DirectShear");

            if (DirectShearTestType != null)
            {
                XmlElement newSubElement = xmlDocument.CreateElement("Type");
                // The cast unwraps the nullable, so ToString writes the enum member name, which
                // Enum.Parse in FromXml reads back.
                newSubElement.AppendChild(xmlDocument.CreateTextNode(((DirectShearTestType)DirectShearTestType).ToString()));
                newElement.AppendChild(newSubElement);
            }

            if (Phi != null)
            {
                XmlElement newSubElement = xmlDocument.CreateElement("Phi");
                newSubElement.AppendChild(xmlDocument.CreateTextNode(Phi.Value.ToString()));
                newElement.AppendChild(newSubElement);
            }

            if (c != null)
            {
                // The element is named "C" and is read back under that exact case-sensitive name,
                // although the property is lowercase c.
                XmlElement newSubElement = xmlDocument.CreateElement("C");
                newSubElement.AppendChild(xmlDocument.CreateTextNode(c.Value.ToString()));
                newElement.AppendChild(newSubElement);
            }

            xmlDocument.SelectSingleNode("SOLogDocument").AppendChild(newElement);

            return xmlDocument;
        }

        public override bool FromXml(XmlDocument xmlDocument)
        {
            try
            {
                // Resetting first means an element absent from the document leaves its field null
                // rather than keeping an older value.
                DirectShearTestType = null;
                Phi = null;
                c = null;

                OnPropertyChanged("DirectShearTestType");
                OnPropertyChanged("Phi");
                OnPropertyChanged("c");

                ErrorMessage = null;

                // A missing DirectShear element makes ChildNodes throw, and Enum.Parse throws on
                // an unknown type name. Both end in the catch returning false, with the fields
                // already cleared.
                foreach (XmlNode node in xmlDocument.SelectSingleNode("SOLogDocument/DirectShear").ChildNodes)
                {
                    switch (node.Name)
                    {
                        case "Type":
                            DirectShearTestType = (DirectShearTestType)Enum.Parse(typeof(DirectShearTestType), node.InnerText);
                            OnPropertyChanged("DirectShearTestType");
                            break;

                        case "Phi":
                            Phi = Convert.ToDouble(node.InnerText);
                            OnPropertyChanged("Phi");
                            break;

                        case "C":
                            c = Convert.ToDouble(node.InnerText);
                            OnPropertyChanged("c");
                            break;
                    }
                }

                // Only Phi and c are validated after loading; the test type gets no check.
                ValidateModel("Phi");
                ValidateModel("c");

            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }
    }
}
