/*
 * Holds a soil density test's two inputs, GammaW and W, derives GammaD from them, checks the
 * inputs, and moves them to and from XML. GammaD is computed by CalculateGammaD on every read and
 * is never stored or serialized. It stays null until both inputs are present and valid.
 * ValidateModel checks one named input, ValidateModelTotal checks both, and ToXml and FromXml
 * share the path SOLogDocument/SoilDensity.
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
    public class ModelSoilDensity : BaseTest
    {
        #region Properties

        [Validator(true, true)]
        public TextDouble GammaW { get; set; }

        [Validator(true, true)]
        public TextDouble W { get; set; }

        /// <summary>
        /// Recomputed on each get, so it follows the current GammaW and W without a backing field
        /// or setter.
        /// </summary>
        public double? GammaD { get => CalculateGammaD(); }
        #endregion

        #region Constructors
        #endregion

        #region Methods

        #region BaseClassImplementation

        /// <summary>
        /// Only the input whose name matches propertyName is checked. GammaD has no check of its
        /// own because it follows from the inputs.
        /// </summary>
        public override void ValidateModel(string propertyName)
        {
            if (GetPropertyName(nameof(GammaW)) == propertyName)
            {
                if (GammaW == null || !GammaW.IsValid)
                {
                    SetErrorMessage(Shared.ErrorMessage.GAMMA_W_CANT_NULL);
                    return;
                }
            }

            if (GetPropertyName(nameof(W)) == propertyName)
            {
                if (W == null || !W.IsValid)
                {
                    SetErrorMessage(Shared.ErrorMessage.W_CANT_NULL);
                    return;
                }
            }
        }

        /// <summary>
        /// Reports the first of GammaW and W that is null or invalid and returns false. Only when
        /// both are present are their value errors gathered into one bulleted message.
        /// </summary>
        public override bool ValidateModelTotal()
        {

            if (GammaW == null || !GammaW.IsValid)
            {
                SetErrorMessage(Shared.ErrorMessage.GAMMA_W_CANT_NULL);
                return false;
            }

            if (W == null || !W.IsValid)
            {
                SetErrorMessage(Shared.ErrorMessage.W_CANT_NULL);
                return false;
            }

            List<string> errorMessages = new List<string>();
            if (!Commons.ValidateCorrectDouble(nameof(Model.ModelSoilDensity.GammaW), GammaW, out List<string> errorMessage))
                errorMessages.AddRange(errorMessage);
            if (!Commons.ValidateCorrectDouble(nameof(Model.ModelSoilDensity.W), W, out errorMessage))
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

            // Only GammaW and W are written; GammaD is recreated from them once they are loaded
            // again.
            XmlElement newElement = xmlDocument.CreateElement("SoilDensity");

            if(GammaW != null)
            {
                XmlElement newSubElement = xmlDocument.CreateElement("GammaW");
                newSubElement.AppendChild(xmlDocument.CreateTextNode(GammaW.Value.ToString()));
                newElement.AppendChild(newSubElement);
            }

            if (W != null)
            {
                XmlElement newSubElement = xmlDocument.CreateElement("W");
                newSubElement.AppendChild(xmlDocument.CreateTextNode(W.Value.ToString()));
                newElement.AppendChild(newSubElement);
            }

            xmlDocument.SelectSingleNode("SOLogDocument").AppendChild(newElement);

            return xmlDocument;
        }

        public override bool FromXml(XmlDocument xmlDocument)
        {
            try
            {
                // Resets the inputs and raises GammaD's change once, so anything bound to it reads
                // null until new values arrive.
                GammaW = null;
                W = null;

                OnPropertyChanged("GammaW");
                OnPropertyChanged("W");
                OnPropertyChanged("GammaD");

                ErrorMessage = null;

                // A missing SoilDensity element or non-numeric text throws and ends in the catch
                // returning false. Other child names are ignored.
                foreach (XmlNode node in xmlDocument.SelectSingleNode("SOLogDocument/SoilDensity").ChildNodes)
                {
                    switch (node.Name)
                    {
                        case "GammaW":
                            GammaW = Convert.ToDouble(node.InnerText);
                            OnPropertyChanged("GammaW");
                            break;

                        case "W":
                            W = Convert.ToDouble(node.InnerText);
                            OnPropertyChanged("W");
                            break;
                    }
                }

                ValidateModel("GammaW");
                ValidateModel("W");

            }
            catch(Exception ex)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region NonBaseImplementation
        /// <summary>
        /// Treats W as a percentage. For example, GammaW 20 with W 25 gives 20 / (1 + 0.25) = 16.
        /// </summary>
        private double? CalculateGammaD()
        {

            double? gammaW = (GammaW != null && GammaW.IsValid) ? GammaW.DoubleValue : (double?)null;
            double? w = (W != null && W.IsValid) ? W.DoubleValue : (double?)null;


            // If either input is null or fails IsValid, the result is null instead of a number.
            if (gammaW == null || w == null)
                return null;

            // Double division doesn't throw: a positive GammaW with W of -100 makes the divisor 0
            // and the result infinity.
            return gammaW / (1 + (w * 0.01));
        }
        #endregion

        #endregion
    }
}
