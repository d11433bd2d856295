/*
 * Extends the shared exception policy name constants with a private prefix string.
 */
namespace CommonComponents.Uc.Infrastructure.Layout.Constants
{
	public class ExceptionPolicyNames : Interface.Constants.ExceptionPolicyNames
	{
		private const string fixedPart = "ExceptionPolicyName: UnifiedClient.Layout.";
	}
}
