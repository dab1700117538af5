namespace IxvoLia.Shared
{
    /// <summary>
    /// Widths (px) of the report's soil columns.
    /// </summary>
    public static class ApplicationSettings
    {
        public static double ColumnWidthUscs = 30;
        public static double ColumnWidthUscsDescription = 112;
    }
}
