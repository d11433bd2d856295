using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Represents the option editor rights.
    /// </summary>
    public class OptionEditorSettings
    {
        /// <summary>
        /// Represents an option which is visible, editable and resettable.
        /// </summary>
        public static OptionEditorSettings DefaultOption
        {
            get
            {
                // Each access returns a new instance, so callers can change the result without
                // affecting other users of these presets.
                return new OptionEditorSettings();
            }
        }

        /// <summary>
        /// Represents an option which is hidden.
        /// </summary>
        public static OptionEditorSettings HiddenOption
        {
            get
            {
                // Only Visible is changed; CanEdit and CanReset stay true as set by the
                // constructor.
                return new OptionEditorSettings
                {
                    Visible = false
                };
            }
        }

        /// <summary>
        /// Represents an option which can only be resetted to default.
        /// </summary>
        public static OptionEditorSettings OnlyResetSupportOption
        {
            get
            {
                // Setting Visible and CanReset again repeats the constructor's values; the only
                // real difference from the default is CanEdit being false.
                return new OptionEditorSettings
                {
                    Visible = true,
                    CanReset = true,
                    CanEdit = false,
                };
            }
        }
        /// <summary>
        /// Initializes a new instance of <see cref="OptionEditorSettings"/> which is visible, editable and resettable.
        /// </summary>
        public OptionEditorSettings()
        {
            // Every flag defaults to true, so an option is fully allowed unless a flag is cleared.
            Visible = true;
            CanReset = true;
            CanEdit = true;
        }
        /// <summary>
        /// Gets flag indicating if the the option editor is visible.
        /// </summary>
        public bool Visible { get; set; }
        /// <summary>
        /// Gets flag indicating if the editor editable.
        /// </summary>
        public bool CanEdit { get; set; }
        /// <summary>
        /// Gets flag indicating if the editor can reset.
        /// </summary>
        public bool CanReset { get; set; }
    }
}
