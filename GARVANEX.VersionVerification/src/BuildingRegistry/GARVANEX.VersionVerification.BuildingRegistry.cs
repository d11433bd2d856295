using GARVANEX.Common.Utils;
using GARVANEX.VersionVerification;

namespace GARVANEX.VersionVerification.BuildingRegistry
{
    /// <summary>
    /// A class that transfers failure messages between validator and configuration executors.
    /// </summary>
    public class ValidationMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationMessage"/> class.
        /// </summary>
        /// <param name="text">Text of the message</param>
        /// <param name="messageKind">Indicates a type of the validation message</param>
        public ValidationMessage(string text, ValidationMessageKind messageKind)
        {
            // Null or empty text is rejected, so a message always has text.
            ArgumentsChecker.ThrowIfStringIsNullOrEmpty(text, "text");

            Text = text;
            MessageKind = messageKind;
        }

        /// <summary>
        /// Gets the text of the message
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// Gets the type of the message
        /// </summary>
        public ValidationMessageKind MessageKind { get; private set; }
    }
}
