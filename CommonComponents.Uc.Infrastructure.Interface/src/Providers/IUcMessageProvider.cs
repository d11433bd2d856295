using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Interface.Providers
{

    /// <summary>
    /// Provider for user message
    /// </summary>
    public interface IUcMessageProvider
    {
        /// <summary>
        /// Processing priority
        /// </summary>
        /// <remarks>Larger number means more priority</remarks>
        int Priority { get; }

        /// <summary>
        /// Returns true if the provider support the message.
        /// </summary>
        /// <param name="context">Context of the message</param>
        /// <returns>True if the provider support the message</returns>
        bool CheckSupportMessage(MessageInfoContext context);

        /// <summary>
        /// view avaliable message
        /// </summary>
        /// <param name="message">user message</param>
        void Show(MessageInfoContext message);
    }
}
