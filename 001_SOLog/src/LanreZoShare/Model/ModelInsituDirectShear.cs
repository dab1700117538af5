/*
 * Holds a direct shear test record: an optional test type plus the Phi and c values, on top of
 * BaseTest. Each property can be validated on its own, or the whole record can be validated
 * together. XML save and load are handed to Parser.
 */
using System.Linq;
using System.Xml;
using IxvoLia.Shared;

namespace IxvoLia.Model
{
    /// <summary>
    /// 现场DirectShear土工试验数据模型。
    /// 属性包含了用于向页面展现所需的其他属性及其方法。
    /// </summary>
    public class ModelInsituDirectShear : BaseTest
    {
        #region 源属性

        private DirectShearTestType? _DirectShearTestType;
        [Validator(true, true)]
        public DirectShearTestType? DirectShearTestType
        {
            get { return _DirectShearTestType; }
            set { this._DirectShearTestType = value; }
        }

        // ϕ
        private TextDouble _Phi;
        [Validator(true, true)]
        public TextDouble Phi
        {
            get { return _Phi; }
            set { this._Phi = value; }
        }

        // c
        private TextDouble _c;
        [Validator(true, true)]
        public TextDouble c
        {
            get { return _c; }
            set { this._c = value; }
        }

        #endregion

        #region 计算和引用属性

        public int ValidationStatus
        {
            // Computed on each read by the base class; nothing is cached here.
            get { return GetValidationStatus(); }
        }

        #endregion

        #region 方法

        public override void ValidateModel(string propertyName)
        {
            // Checks only the named property and hands the outcome to SetControlValidationStatus
            // under that same property name.
            SetControlValidationStatus(propertyName, ValidateSingleProperty(propertyName));
        }

        /// <summary>
        /// 验证整个模型，返回验证通过的结果
        /// </summary>
        /// <returns></returns>
        public override bool ValidateModelTotal()
        {
            // Depth is checked first and short-circuits the rest. After that, every cached
            // validator key must give a result other than false, so an empty cache passes as soon
            // as Depth is valid.
            return Depth != null && Depth.IsValid && validatorAttributesCache.Keys.All(c => ValidateSingleProperty(c) != false);
        }

        #region 转换至Xml格式

        /// <summary>
        /// 为Xml转换属性的时候，枚举类型需要进行转换的属性，包括Name和值。
        /// </summary>
        /// <returns></returns>
        public override XmlDocument ToXml()
        {
            return Parser.ModelToXml(this);
        }
        #endregion

        #region 解析Xml文档重置属性值

        /// <summary>
        /// 从XmlDocument中读取值以重置属性值。
        /// </summary>
        /// <returns></returns>
        public override bool FromXml(XmlDocument xmlDocument)
        {
            // Passes this instance to Parser so that its properties are the ones reset; the bool
            // result comes straight from Parser.
            return Parser.ModelFromXml(this, xmlDocument);      
        }
        #endregion

        #endregion
    }
}
