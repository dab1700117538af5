namespace IxvoLia.Shared
{
    /// <summary>
    /// The program's texts: the (English) text, with its {0}.. places filled when arguments are given.
    /// </summary>
    public static class IMLocal
    {
        public static string Text(string format, params object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }
    }
}
