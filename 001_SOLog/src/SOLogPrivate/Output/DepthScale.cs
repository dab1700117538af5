namespace IxvoLia.Shared
{
    /// <summary>
    /// Marking of the report's depth scale: depth (m) between two major marks and minor marks per major mark.
    /// </summary>
    public static class DepthScale
    {
        public static double DepthScaleSpt = 1;
        public static int MinorDivision = 5;
    }
}
