using System.Windows.Data;

namespace IxvoLia.Shared
{
    public static class GlobalsShared
    {
        /// <summary>
        /// Binding on a property path of the given source.
        /// </summary>
        public static Binding GetNewBinding(string path, object source, BindingMode mode)
        {
            // Source is set explicitly, so the binding ignores the target's DataContext.
            return new Binding(path) { Source = source, Mode = mode };
        }
    }
}
