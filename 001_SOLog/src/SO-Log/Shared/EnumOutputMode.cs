namespace IxvoLia.Shared
{
    /// <summary>
    /// Export format of an output.
    /// </summary>
    public enum EnumOutputMode
    {
        None,
        CSV
    }
}
