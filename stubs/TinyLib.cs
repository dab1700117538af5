// Stand-in for TINYLib (a COM language control, not served by any package registry): it keeps the language
// file it is given. Only the members the program calls.
namespace TINYLib
{
    public class TinyPlusCtrl
    {
        public string LangFilePath { get; set; }
    }
}
