/*
 * Exposes a fixed set of localized strings as static read-only properties. Each getter from
 * String01 to String34 asks one shared ResourceManager for a single hard-coded key, using the
 * culture held in Culture. The manager is built lazily on the first read and then reused, so no
 * setup call is needed before reading a string. Setting Culture beforehand changes which localized
 * variant every later read returns. Leaving it null defers to the calling thread's current UI
 * culture.
 */
#pragma warning disable 1591

namespace IxvoLia.Model
{
    using System.ComponentModel;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // StronglyTypedResourceBuilder class生成的类。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class XmlResult {
        
        /// <summary>
        /// Cached manager shared by every string property. It stays null until the ResourceManager
        /// getter first runs, then holds that one instance for the rest of the process.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture passed to every GetString call. While it is null, which is its starting value,
        /// ResourceManager falls back to the current thread's CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Every member is static, so callers read strings through the type itself rather than
        /// through an instance.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal XmlResult() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The first caller builds the manager; every later call returns the same cached
                // object.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // Resources are resolved by base name from the assembly that contains this
                    // class. Satellite assemblies for other cultures are therefore looked up
                    // relative to that assembly.
                    resourceMan = new global::System.Resources.ResourceManager("SOLog.Model.XmlResult", typeof(global::IxvoLia.Model.XmlResult).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///             替换此特定程序集的当前线程的 CurrentUICulture 属性，
        ///             使用此强类型资源类执行资源查找。
        ///           </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // Because the field is static, an assignment here affects all later reads across the
            // program. It does not change the thread's own CurrentUICulture.
            set {
                resourceCulture = value;
            }
        }
        
        internal static string String01 {
            get {
                // Looks up its key under resourceCulture. If the key is absent from both the
                // chosen culture and the neutral resources, GetString returns null rather than
                // throwing.
                return ResourceManager.GetString("NNT1urchqE", resourceCulture);
            }
        }
        
        internal static string String02 {
            get {
                return ResourceManager.GetString("yTY1YItBf8", resourceCulture);
            }
        }
        
        internal static string String03 {
            get {
                return ResourceManager.GetString("R9y11mB2sw", resourceCulture);
            }
        }
        
        internal static string String04 {
            get {
                return ResourceManager.GetString("CZG10DKdxY", resourceCulture);
            }
        }
        
        internal static string String05 {
            get {
                return ResourceManager.GetString("lA01a3xdhx", resourceCulture);
            }
        }
        
        internal static string String06 {
            get {
                return ResourceManager.GetString("lgV1ARBclF", resourceCulture);
            }
        }
        
        internal static string String07 {
            get {
                return ResourceManager.GetString("LFy1Oko6u4", resourceCulture);
            }
        }
        
        internal static string String08 {
            get {
                return ResourceManager.GetString("gPt1RFs4QC", resourceCulture);
            }
        }
        
        internal static string String09 {
            get {
                // Nothing is stored per property: every read goes back to the manager, so a
                // Culture change takes effect on the next access.
                return ResourceManager.GetString("CGQ1EDXIsv", resourceCulture);
            }
        }
        
        internal static string String10 {
            get {
                return ResourceManager.GetString("tTg1mh4qgE", resourceCulture);
            }
        }
        
        internal static string String11 {
            get {
                return ResourceManager.GetString("kFD1LNh5lU", resourceCulture);
            }
        }
        
        internal static string String12 {
            get {
                return ResourceManager.GetString("t1I1nnOIeo", resourceCulture);
            }
        }
        
        internal static string String13 {
            get {
                return ResourceManager.GetString("qAJ1rqqEAd", resourceCulture);
            }
        }
        
        internal static string String14 {
            get {
                return ResourceManager.GetString("yOp1DFO37W", resourceCulture);
            }
        }
        
        internal static string String15 {
            get {
                return ResourceManager.GetString("LC01lX3RUI", resourceCulture);
            }
        }
        
        internal static string String16 {
            get {
                return ResourceManager.GetString("qSo1pFkr35", resourceCulture);
            }
        }
        
        internal static string String17 {
            get {
                return ResourceManager.GetString("KiP13WSOlG", resourceCulture);
            }
        }
        
        internal static string String18 {
            get {
                return ResourceManager.GetString("cnq1QnY0XE", resourceCulture);
            }
        }
        
        internal static string String19 {
            get {
                // The number in the property name only fixes its position in the list. The key
                // string passed to GetString is what selects the resource entry.
                return ResourceManager.GetString("PME1bRgHNE", resourceCulture);
            }
        }
        
        internal static string String20 {
            get {
                return ResourceManager.GetString("Ihr14U997q", resourceCulture);
            }
        }
        
        internal static string String21 {
            get {
                return ResourceManager.GetString("isG1FuHfFG", resourceCulture);
            }
        }
        
        internal static string String22 {
            get {
                return ResourceManager.GetString("hwa1gL6Nx7", resourceCulture);
            }
        }
        
        internal static string String23 {
            get {
                return ResourceManager.GetString("zcf169o3hR", resourceCulture);
            }
        }
        
        internal static string String24 {
            get {
                return ResourceManager.GetString("KRQ1GMeUxW", resourceCulture);
            }
        }
        
        internal static string String25 {
            get {
                return ResourceManager.GetString("Ytt1ImIJoM", resourceCulture);
            }
        }
        
        internal static string String26 {
            get {
                return ResourceManager.GetString("XRy1hKJymf", resourceCulture);
            }
        }
        
        internal static string String27 {
            get {
                return ResourceManager.GetString("vwu1d37VPp", resourceCulture);
            }
        }
        
        internal static string String28 {
            get {
                return ResourceManager.GetString("BU91eMDhOU", resourceCulture);
            }
        }
        
        internal static string String29 {
            get {
                return ResourceManager.GetString("GuA1i4oYah", resourceCulture);
            }
        }
        
        internal static string String30 {
            get {
                // Same shape as the getters above: one key, looked up under resourceCulture on
                // each read.
                return ResourceManager.GetString("cgmtj4e9EY", resourceCulture);
            }
        }
        
        internal static string String31 {
            get {
                return ResourceManager.GetString("Inwt7iJVxv", resourceCulture);
            }
        }
        
        internal static string String32 {
            get {
                return ResourceManager.GetString("CHftufUmhv", resourceCulture);
            }
        }
        
        internal static string String33 {
            get {
                return ResourceManager.GetString("fi9tYn571T", resourceCulture);
            }
        }
        
        internal static string String34 {
            get {
                // This is the last of the 34 string properties. A new string needs both a matching
                // key in the resources and another getter of this shape.
                return ResourceManager.GetString("tGWt1ac3vX", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
