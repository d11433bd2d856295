namespace CommonComponents.Uc.Infrastructure.Library.Properties
{
    /// <summary>
    /// The strings of Resources.resx (the shell form's option texts).
    /// </summary>
    internal static class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("CommonComponents.Uc.Infrastructure.Library.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>Главное окно</summary>
        internal static string Str_ShellOptionsUfName
        {
            get { return ResourceManager.GetString("Str_ShellOptionsUfName"); }
        }

        /// <summary>Размер и положение главного окна ЕКП</summary>
        internal static string Str_ShellOptionsDescription
        {
            get { return ResourceManager.GetString("Str_ShellOptionsDescription"); }
        }

        /// <summary>При запуске восстанавливать размер и положение окна, сохраненные при закрытии</summary>
        internal static string Str_ShellOptionUseLastSaveStateDescription
        {
            get { return ResourceManager.GetString("Str_ShellOptionUseLastSaveStateDescription"); }
        }

        /// <summary>При запуске разворачивать окно ЕКП на весь экран</summary>
        internal static string Str_ShellOptionWindowStateMaximizedOnStartNameDescription
        {
            get { return ResourceManager.GetString("Str_ShellOptionWindowStateMaximizedOnStartNameDescription"); }
        }

        /// <summary>Окно ЕКП было развернуто на весь экран при закрытии</summary>
        internal static string Str_ShellOptionWindowStateMaximizedDescription
        {
            get { return ResourceManager.GetString("Str_ShellOptionWindowStateMaximizedDescription"); }
        }

        /// <summary>Позиция левого края окна при закрытии</summary>
        internal static string Str_ShellOptionWindowXPositionDescription
        {
            get { return ResourceManager.GetString("Str_ShellOptionWindowXPositionDescription"); }
        }

        /// <summary>Позиция верхнего края окна при закрытии</summary>
        internal static string Str_ShellOptionWindowYPositionDescription
        {
            get { return ResourceManager.GetString("Str_ShellOptionWindowYPositionDescription"); }
        }

        /// <summary>Ширина окна при закрытии</summary>
        internal static string Str_ShellOptionWindowWidthDescription
        {
            get { return ResourceManager.GetString("Str_ShellOptionWindowWidthDescription"); }
        }

        /// <summary>Высота окна при закрытии</summary>
        internal static string Str_ShellOptionWindowHeghtDescription
        {
            get { return ResourceManager.GetString("Str_ShellOptionWindowHeghtDescription"); }
        }
    }
}
