/*
 * Declares one boolean check reporting whether a host may run.
 */
namespace CommonComponents.Hosting
{
    public interface IHostVerificationService
    {
        bool CanRunHost();
    }
}
