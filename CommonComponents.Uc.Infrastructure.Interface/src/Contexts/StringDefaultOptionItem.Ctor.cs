using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    public sealed partial class StringDefaultOptionItem
    {
        /// <summary>
        /// The option is stored as the value's text and read back under the option's name; the editor is set from editorSettings.
        /// </summary>
        private StringDefaultOptionItem(string name, IPolicyContainer policy, string ufName, string description, string value,
            OptionEditorSettings editorSettings, Validator<string> stringValidator, Validator<string> valueValidator)
            : base(name, policy, ufName, description, value,
                s => new TypedDataContextItem<string>(name, s), i => System.Convert.ToString(i.ItemValue),
                stringValidator, valueValidator)
        {
            SetEditorPolicy(editor, editorSettings);
        }
    }
}
