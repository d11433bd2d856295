using Microsoft.Practices.CompositeUI;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Layout.OptionsEditor
{
    /// <summary>
    /// Editor control of one option in the options editor, created from the type name that the
    /// option's "OptionEditor" policy names.
    /// </summary>
    public interface IOptionValueEditor
    {
        bool Visible { get; set; }

        /// <summary>
        /// Binds the editor to an option of a set; value is the option's current item (its default
        /// when no value is set).
        /// </summary>
        void Initialize(WorkItem workItem, PresentationContext context, OptionsDataContextBase options, IDefaultOptionItem defaultItem, IDataContextItem value);

        /// <summary>
        /// Shows the bound value again, dropping what was typed.
        /// </summary>
        void ResetValue();

        /// <summary>
        /// Writes a changed value into the set; a value the option rejects throws FormatException.
        /// </summary>
        void UpdateData();
    }
}
