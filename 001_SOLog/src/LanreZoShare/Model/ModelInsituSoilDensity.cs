/*
 * Stores GammaW and W readings and derives GammaD from them as GammaW divided by (1 + W/100).
 * GammaD is null whenever the result cannot be formed. Validation and XML conversion follow the
 * same BaseTest pattern as the direct shear model, with serialization handed to Parser.
 */
using System.Linq;
using System.Xml;
using IxvoLia.Shared;

namespace IxvoLia.Model
{
    public class ModelInsituSoilDensity : BaseTest
    {
        #region 源属性

        // 水密度
        private TextDouble _GammaW;
        [Validator(true, true)]
        public TextDouble GammaW
        {
            get { return _GammaW; }
            set
            {
                _GammaW = value;
            }
        }
        // w
        private TextDouble _W;
        [Validator(true, true)]
        public TextDouble W
        {
            get { return _W; }
            set
            {
                _W = value;
            }
        }
        #endregion

        #region 计算和引用属性

        // 天然密度
        public double? GammaD
        {
            get {
                try
                {
                    // W is treated as a percentage, hence the division by 100. For GammaW 19.6 and
                    // W 25, the result is 19.6 / 1.25 = 15.68.
                    double? value = this.GammaW.ConvertToDouble / (1 + this.W.ConvertToDouble / 100);
                    // A W of -100 divides by zero and gives an infinity, and NaN inputs carry
                    // through. Both cases are turned into null, so callers get null instead of a
                    // non-finite number.
                    if (value.HasValue && (double.IsNaN(value.Value) || value == double.NegativeInfinity || value == double.PositiveInfinity))
                        return null;
                    else
                        return this.GammaW.ConvertToDouble / (1 + this.W.ConvertToDouble / 100);
                }
                catch
                {
                    // Any exception, such as GammaW or W being null when dereferenced, also yields
                    // null instead of propagating to the caller.
                    return null;
                }
            }
        }

        public int ValidationStatus
        {
            get { return GetValidationStatus(); }
        }

        #endregion
        #region 方法

        public override void ValidateModel(string propertyName)
        {
            SetControlValidationStatus(propertyName, ValidateSingleProperty(propertyName));
        }

        /// <summary>
        /// 验证整个模型，返回验证通过的结果
        /// </summary>
        /// <returns></returns>
        public override bool ValidateModelTotal()
        {
            // Same rule as the direct shear model: Depth must be valid first, then no cached
            // validator may report false.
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
            // Passes this instance to Parser, which resets its readings. GammaD needs no separate
            // step, since it is derived on each read.
            return Parser.ModelFromXml(this, xmlDocument);
         }
        #endregion

        #endregion

    }
}
