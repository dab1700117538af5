namespace IxvoLia.Shared
{
    /// <summary>
    /// Running number of the report orders of this session.
    /// </summary>
    public static class OrderNumber
    {
        private static int _number;

        public static int Increment()
        {
            return ++_number;
        }
    }
}
