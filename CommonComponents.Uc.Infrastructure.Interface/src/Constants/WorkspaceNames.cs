namespace CommonComponents.Uc.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Набор имен рабочих областей представления.
    /// </summary>
    public class WorkspaceNames
    {
        /// <summary>
        /// Имя рабочей области контекстного или ленточного меню отображающей представления.
        /// </summary>
        public const string LayoutWorkspace = "LayoutWorkspace";

        /// <summary>
        /// Имя окна отображающего представления.
        /// </summary>
        public const string WindowWorkspace = "WindowWorkspace";

        /// <summary>
        /// Имя рабочей области окна отображающего представления.
        /// </summary>
        public const string TaskWindowWorkspace = "TaskWindowWorkspace";

        /// <summary>
        /// Имя рабочей области панели инструментов отображающей представления.
        /// </summary>
        public const string ToolbarWorkspace = "ToolbarWorkspace";

        /// <summary>
        /// Имя рабочей области области задач отображающей представления.
        /// </summary>
        public const string TaskpaneWorkspace = "TaskpaneWorkspace";
    }
}
