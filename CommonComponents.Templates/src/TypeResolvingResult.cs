/*
 * Lists type-resolution outcomes: failures are negative, and Ok and Successed are aliases of
 * Success, zero.
 */
namespace CommonComponents.Templates
{
    public enum TypeResolvingResult
    {
        UnknownTypeName = -1,
        UnknownTagName = -2,
        UnknownTemplateName = -3,
        CouldNotLoadType = -4,
        TypeCastError = -5,
        Success = 0,
        Ok = Success,
        Successed = Success
    }
}
