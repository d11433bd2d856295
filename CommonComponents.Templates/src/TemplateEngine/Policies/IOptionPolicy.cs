/*
 * Declares a policy that is switched on or off through Enabled.
 */
using CommonComponents.Shared;

namespace CommonComponents.Templates.TemplateEngine.Policies
{
    public interface IOptionPolicy: IPolicy
    {
        bool Enabled { get; }
    }
}
