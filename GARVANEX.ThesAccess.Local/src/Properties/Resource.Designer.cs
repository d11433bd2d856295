namespace GARVANEX.ThesAccess.Local.Properties
{
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    internal class Resource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("GARVANEX.ThesAccess.Local.Properties.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция «{0}» не поддерживается в контексте {1}..
        /// </summary>
        internal static string InvalidCallerContex
        {
            get { return ResourceManager.GetString("InvalidCallerContex"); }
        }
    }
}
