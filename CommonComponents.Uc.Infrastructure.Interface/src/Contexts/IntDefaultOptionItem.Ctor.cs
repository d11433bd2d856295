using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    public sealed partial class IntDefaultOptionItem
    {
        /// <summary>
        /// The option is stored as the value's text and read back under the option's name; the editor is set from editorSettings.
        /// </summary>
        private IntDefaultOptionItem(string name, IPolicyContainer policy, string ufName, string description, int value,
            OptionEditorSettings editorSettings, Validator<string> stringValidator, Validator<int> valueValidator)
            : base(name, policy, ufName, description, value,
                s => new TypedDataContextItem<int>(name, int.Parse(s)), i => System.Convert.ToString(i.ItemValue),
                stringValidator, valueValidator)
        {
            SetEditorPolicy(editor, editorSettings);
        }
    }
}
