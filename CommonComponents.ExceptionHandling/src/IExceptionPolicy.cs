namespace CommonComponents.ExceptionHandling
{
	using System;

	/// <summary>
	/// ExceptionPolicy interface.
	/// </summary>
	public interface IExceptionPolicy
	{
		/// <summary>
		/// Handle the specific exception with the specific exception policy.
		/// </summary>
		/// <param name="exceptionToHandle">
		/// The exception to be handled.
		/// </param>
		/// <param name="policyName">
		/// The exception policy to use for exception handling.
		/// </param>
		/// <returns>Indicate whether the exception should be rethrown.</returns>
		bool HandleException(Exception exceptionToHandle, string policyName);

		/// <summary>
		/// Handle the specific exception with the specific exception policy.
		/// </summary>
		/// <param name="exceptionToHandle">
		/// The exception to be handled.
		/// </param>
		/// <param name="policyName">
		/// The exception policy to use for exception handling.
		/// </param>
		/// <param name="exceptionToThrow">
		/// The exception to be rethrown in the caller method.
		/// </param>
		/// <returns>
		/// Indicate whether the original exception should be rethrown.
		/// </returns>
		bool HandleException(
			Exception exceptionToHandle,
			string policyName,
			out Exception exceptionToThrow);
	}
}
