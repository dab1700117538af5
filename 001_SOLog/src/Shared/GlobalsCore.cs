namespace IxvoLia.Shared
{
    /// <summary>
    /// Plain static field: changes raise no notification; readers see the current value.
    /// </summary>
    public static class GlobalsCore
    {
        /// <summary>
        /// Group of the user working with the program.
        /// </summary>
        public static UserGroup UserGroup = UserGroup.ReadWrite;
    }
}
