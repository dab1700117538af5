namespace IxvoLia
{
    /// <summary>
    /// Column indexes of the project's bore grid (ViewProjectBores).
    /// </summary>
    public static class BoreColumns
    {
        /// <summary>
        /// Zero-based column position, so this is the grid's first column.
        /// </summary>
        public const int Index = 0;
    }
}
