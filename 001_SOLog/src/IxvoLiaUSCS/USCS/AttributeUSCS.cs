/*
 * Two attribute types carrying metadata for enum members. AttributeUSCS stores a code, a layering
 * category, a title and four abbreviation/description pairs, which ExtensionMethodsUSCS.ToString
 * picks between by USCSType. ValidatorAttribute stores two flags and exposes the inverse of the
 * first as ValidationMustBeSkipped.
 */
using System;

namespace IxvoLia.Shared
{
    public class AttributeUSCS : Attribute
    {
        public int Code;
        public string CategoryLayeringUSCS;
        public string Title;
        /// <summary>
        /// The N, C, B and CB pairs are chosen for USCSType Normal, Cobble, Boulder and
        /// CobbleBoulder respectively.
        /// </summary>
        public string AbbreviatedN;
        public string DescriptionN;
        public string AbbreviatedC;
        public string DescriptionC;
        public string AbbreviatedB;
        public string DescriptionB;
        public string AbbreviatedCB;
        public string DescriptionCB;

        /// <summary>
        /// Positional order puts title before code, unlike the field order, so attribute usages
        /// must pass the title first.
        /// </summary>
        public AttributeUSCS(
            string title
            , int code
            , string categoryLayeringUSCS
            , string abbreviatedN
            , string descriptionN
            , string abbreviatedC
            , string descriptionC
            , string abbreviatedB
            , string descriptionB
            , string abbreviatedCB
            , string descriptionCB)
        {
            this.Code = code;
            this.CategoryLayeringUSCS = categoryLayeringUSCS;
            this.Title = title;
            this.AbbreviatedN = abbreviatedN;
            this.DescriptionN = descriptionN;
            this.AbbreviatedC = abbreviatedC;
            this.DescriptionC = descriptionC;
            this.AbbreviatedB = abbreviatedB;
            this.DescriptionB = descriptionB;
            this.AbbreviatedCB = abbreviatedCB;
            this.DescriptionCB = descriptionCB;
        }

    }

    public class ValidatorAttribute : Attribute
    {
        private bool validator;
        private bool setLastUpdateModel;

        public bool Validator {
            get { return validator; }
            set { validator = value; }

        }

        public bool SetLastUpdateModel {
            get { return setLastUpdateModel; }
            set { setLastUpdateModel = value; }

        }

        /// <summary>
        /// Computed from the backing field on each read, so it follows later changes made through
        /// the Validator setter.
        /// </summary>
        public bool ValidationMustBeSkipped => !validator;

        public ValidatorAttribute(bool validator, bool setLastUpdateModel)
        {
            this.validator = validator;
            this.setLastUpdateModel = setLastUpdateModel;
        }

    }

}
