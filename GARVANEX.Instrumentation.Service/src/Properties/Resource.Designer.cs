namespace GARVANEX.Instrumentation.Service.Properties
{
    /// <summary>
    /// Строковые ресурсы сборки.
    /// </summary>
    internal class Resource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("GARVANEX.Instrumentation.Service.Properties.Resource", typeof(Resource).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Шаблон XmlFormatter по умолчанию: все поля записи атрибутами, затем расширенные свойства и информация об исключении.
        /// </summary>
        internal static string DefaultXmlFormat
        {
            get { return ResourceManager.GetString("DefaultXmlFormat"); }
        }
    }
}
