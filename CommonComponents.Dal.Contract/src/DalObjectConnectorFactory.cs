namespace CommonComponents.Dal
{
    /// <summary>
    /// Class DalObjectConnectorFactory
    /// </summary>
    public static class DalObjectConnectorFactory
    {
        /// <summary>
        /// One shared connector instance, created once for the whole process.
        /// </summary>
        private static IDalObjectConnector connector = new DalObjectConnector();

        /// <summary>
        /// Gets the default connector.
        /// </summary>
        /// <value>The default connector.</value>
        public static IDalObjectConnector DefaultConnector
        {
            get
            {
                return connector;
            }
        }
    }
}
