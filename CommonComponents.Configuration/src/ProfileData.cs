/*
 * Abstract base for data attached to a ProfileInfo; Validate reports failure through its Boolean
 * result and an out exception.
 */
namespace CommonComponents.Configuration
{
	using System;

	public abstract class ProfileData
	{
		public abstract Boolean Validate(out Exception ex);
	}
}
