namespace CommonComponents.Uc.Infrastructure.Layout.Constants
{
	/// <summary>
	/// Names used by the layout's views.
	/// </summary>
	public static class UcNames
	{
		public class ExceptionPolicyNames : Constants.ExceptionPolicyNames
		{
			// The layout's own errors go to the unified client's policy.
			public const string DefaultPolicy = UnifiedClient;
		}
	}
}
