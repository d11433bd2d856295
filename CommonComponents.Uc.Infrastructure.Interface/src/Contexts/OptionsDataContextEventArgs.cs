using System;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Аргумент события, свзанного с контекстом опций
    /// </summary>
    public class OptionsDataContextEventArgs: EventArgs
    {
        #region private fields
        private OptionsDataContextBase context;
        private string optionName;
        #endregion

        /// <summary>
        /// Создаст новый экземпляр <see cref="OptionsDataContextEventArgs"/>
        /// </summary>
        /// <param name="context">Контекст опций</param>
        /// <param name="optionName">Имя опции</param>
        public OptionsDataContextEventArgs(OptionsDataContextBase context, string optionName)
        {
            // Both arguments are required, and an empty option name is treated like null.
            if(context == null)   
            {
                throw new ArgumentNullException("context");
            }

            if(string.IsNullOrEmpty(optionName))
            {
                throw new ArgumentNullException("optionName");
            }

            // Both values are fixed at construction; the event arguments are read-only.
            this.optionName = optionName;
            this.context = context;
        }

        /// <summary>
        /// Имя опции
        /// </summary> 
        public string OptionName
        {
            get { return this.optionName; }
        }

        /// <summary>
        /// Контекст опций
        /// </summary>
        public OptionsDataContextBase Context
        {
            get { return context; }
        }
    }
}
