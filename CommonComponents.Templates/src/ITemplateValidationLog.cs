/*
 * Declares a validation log with begin, add-message and commit steps, each given the same
 * validation transaction.
 */
namespace CommonComponents.Templates
{
    public interface ITemplateValidationLog
    {
        void BeginValidation(TemplateValidationTransaction transaction);
        void AddValidationMessage(TemplateValidationTransaction transaction, TemplateValidationItem item);
        void CommitValidation(TemplateValidationTransaction transaction);
    }
}
