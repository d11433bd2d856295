/*
 * Declares a controller contract with a single parameterless Run method.
 */
namespace CommonComponents.Uc.Infrastructure.Interface
{
   
    public interface IWorkItemController
    {
        void Run();

    }
}
