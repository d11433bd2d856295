/*
 * Declares a policy that carries one value of the type parameter T.
 */
using CommonComponents.Shared;

namespace CommonComponents.Templates.TemplateEngine.Policies
{
    public interface IValuePolicy<T>: IPolicy
    {
        T PolicyValue { get; }
    }
}
