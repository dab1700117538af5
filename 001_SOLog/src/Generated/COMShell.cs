/*
 * Declares a managed view of the Windows Script Host shortcut COM interface, so .NET code can read
 * a shortcut's full path, set its description and target, and then write it out with Save. The
 * members carry the dispatch IDs and BSTR string marshaling that the COM object expects.
 */
namespace IWshRuntimeLibrary {
    
    /// <summary>
    /// ComImport with a fixed GUID ties calls to the existing COM type. TypeIdentifier marks the
    /// interface for type equivalence, so it matches other embedded copies that carry the same
    /// GUID.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Reflection.DefaultMember("FullName")]
    [System.Runtime.InteropServices.GuidAttribute("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IWshShortcut {
        
        /// <summary>
        /// DispId 0 together with DefaultMember makes FullName the default member, and it has only
        /// a getter.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        string FullName {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [System.Runtime.InteropServices.DispId(1001)]
        string Description {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [param: System.Runtime.InteropServices.In]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        [System.Runtime.InteropServices.DispId(1005)]
        string TargetPath {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [param: System.Runtime.InteropServices.In]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Persists the shortcut; values set through the properties are only written out when this
        /// is called.
        /// </summary>
        [System.Runtime.InteropServices.DispId(2001)]
        void Save();
    }
}
