using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    public sealed partial class BoolDefaultOptionItem
    {
        /// <summary>
        /// The option is stored as the value's text and read back under the option's name; the editor is set from editorSettings.
        /// </summary>
        private BoolDefaultOptionItem(string name, IPolicyContainer policy, string ufName, string description, bool value,
            OptionEditorSettings editorSettings, Validator<string> stringValidator, Validator<bool> valueValidator)
            : base(name, policy, ufName, description, value,
                s => new TypedDataContextItem<bool>(name, bool.Parse(s)), i => System.Convert.ToString(i.ItemValue),
                stringValidator, valueValidator)
        {
            SetEditorPolicy(editor, editorSettings);
        }
    }
}
