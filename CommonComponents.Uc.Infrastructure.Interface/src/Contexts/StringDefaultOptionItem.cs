using System;
using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Элемент опции типа <see cref="String"/>
    /// </summary>
    public sealed partial class StringDefaultOptionItem: DefaultOptionItem<string>
    {
        #region private fields
        /// <summary>
        /// An assembly-qualified type name in the form "type, assembly", so the editor is named by
        /// string rather than by a compile-time reference.
        /// </summary>
        private const string editor = "CommonComponents.Uc.Infrastructure.Layout.OptionsEditor.ValueEditor, CommonComponents.Uc.Infrastructure.Layout";
        /// <summary>
        /// A single shared delegate. All convenience constructors pass it for both validator slots.
        /// </summary>
        private static Validator<string> StandartValidator = StandartStringValidator;
        #endregion

        /// <summary>
        /// Создает новый экземпляр <see cref="StringDefaultOptionItem"/>
        /// </summary>
        /// <param name="name">Имя элемента</param>
        /// <param name="ufName">Дружественное имя</param>
        /// <param name="description">Описание</param>
        /// <param name="value">Значение</param> 
        /// <param name="editorSettings">Настройки отображения</param>
        public StringDefaultOptionItem(string name, string ufName, string description, string value, OptionEditorSettings editorSettings)
            : this(name, new PolicyContainer(), ufName, description, value,
                    editorSettings, 
                    StringDefaultOptionItem.StandartValidator, 
                    StringDefaultOptionItem.StandartValidator)
        { }

        /// <summary>
        /// Создает новый экземпляр <see cref="StringDefaultOptionItem"/>
        /// </summary>
        /// <param name="name"><inheritdoc cref="StringDefaultOptionItem.StringDefaultOptionItem(System.String, System.String, System.String, System.String, OptionEditorSettings)" select='param[@name="name"]'/></param>
        /// <param name="ufName"><inheritdoc cref="StringDefaultOptionItem.StringDefaultOptionItem(System.String, System.String, System.String, System.String, OptionEditorSettings)" select='param[@name="ufName"]'/></param>
        /// <param name="description"><inheritdoc cref="StringDefaultOptionItem.StringDefaultOptionItem(System.String, System.String, System.String, System.String, OptionEditorSettings)" select='param[@name="description"]'/></param>
        /// <param name="value"><inheritdoc cref="StringDefaultOptionItem.StringDefaultOptionItem(System.String, System.String, System.String, System.String, OptionEditorSettings)" select='param[@name="value"]'/></param> 
        public StringDefaultOptionItem(string name, string ufName, string description, string value)
            : this(name, new PolicyContainer(), ufName, description, value, null, 
                    StringDefaultOptionItem.StandartValidator, 
                    StringDefaultOptionItem.StandartValidator)
        { }

        /// <summary>
        /// Создает новый экземпляр <see cref="StringDefaultOptionItem"/>
        /// </summary>
        /// <param name="name"><inheritdoc cref="StringDefaultOptionItem.StringDefaultOptionItem(System.String, System.String, System.String, System.String, OptionEditorSettings)" select='param[@name="name"]'/></param>
        /// <param name="ufName"><inheritdoc cref="StringDefaultOptionItem.StringDefaultOptionItem(System.String, System.String, System.String, System.String, OptionEditorSettings)" select='param[@name="ufName"]'/></param>
        /// <param name="description"><inheritdoc cref="StringDefaultOptionItem.StringDefaultOptionItem(System.String, System.String, System.String, System.String, OptionEditorSettings)" select='param[@name="description"]'/></param>
        /// <param name="value"><inheritdoc cref="StringDefaultOptionItem.StringDefaultOptionItem(System.String, System.String, System.String, System.String, OptionEditorSettings)" select='param[@name="value"]'/></param>
        /// <param name="policy">Набор правил</param> 
        public StringDefaultOptionItem(string name, IPolicyContainer policy, string ufName, string description, string value)
            : this(name, policy, ufName, description, value, null,
                    StringDefaultOptionItem.StandartValidator, 
                    StringDefaultOptionItem.StandartValidator)
        { }
        
        #region private static methods
        /// <summary>
        /// Accepts every value, null included, and always returns an empty error message.
        /// </summary>
        private static bool StandartStringValidator(IDefaultOptionItem item, string value, out string errorMessage)
        {
            errorMessage = string.Empty;
            return true;
        }
        #endregion
    }
}
