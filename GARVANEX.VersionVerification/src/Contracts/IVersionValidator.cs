using System;

namespace GARVANEX.VersionVerification.Contracts {
	/// <summary>
	/// Defines an object that can validate an specific version on a particular kind of way
	/// </summary>
	/// <remarks>
	/// The method that defines the validation may receive a validation initialization data object
	/// that can be useful for some kind of validators. The versionToValidate parameter is mandatory
	/// and initializationData is optional.
	/// </remarks>
	public interface IVersionValidator {
		/// <summary>
		/// Defines a validation operation that will validate an specific versions using objects of this
		/// type: <code>System.Version</code> and can accept an initialization parameter.
		/// </summary>
		/// <param name="versionToValidate">
		/// The version that should be validated
		/// </param>
		/// <param name="validatorInitializationData">
		/// Some specific validators may need some initialization data, this object is the one holding this particular
		/// data. How this kind of object is used is an implementation detail of each kind of validator
		/// </param>
		/// <returns>
		/// <c>true</c> if the version defined by the <paramref name="versionToValidate"/> is valid; otherwise false
		/// </returns>
		bool IsVersionValid(Version versionToValidate, object validatorInitializationData);
	}
}
