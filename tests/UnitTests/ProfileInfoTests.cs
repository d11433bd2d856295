/*
 * Checks that ProfileInfo's data attachment runs a factory only on the first attach of a type and
 * finds data by its exact type. It also checks that a second instance of an already attached type
 * is refused, that missing data fails or reports false, and that an empty role name throws.
 */
using System;
using CommonComponents.Configuration;
using Xunit;

namespace UnitTests
{
	public class ProfileInfoTests
	{
		class Settings : ProfileData
		{
			public override bool Validate(out Exception error) { error = null; return true; }
		}

		class DerivedSettings : Settings { }

		[Fact]
		public void AttachedDataIsFoundByItsExactTypeAndCreatedOnce()
		{
			var profile = new ProfileInfo("role");
			int calls = 0;
			var first = profile.AttachData(p => { calls++; return new Settings(); });
			var second = profile.AttachData(p => { calls++; return new Settings(); });

			Assert.Same(first, second);
			Assert.Equal(1, calls);
			Assert.Same(first, profile.GetData<Settings>());

			// DerivedSettings is accepted next to the attached Settings, because entries are kept
			// apart by their exact type.
			profile.AttachData(new DerivedSettings());
			Assert.Throws<ArgumentException>(() => profile.AttachData(new DerivedSettings()));
			Assert.IsType<DerivedSettings>(profile.GetData<DerivedSettings>());
			Assert.False(new ProfileInfo("other").TryGetData(out Settings none));
			Assert.Throws<InvalidOperationException>(() => new ProfileInfo("other").GetData<Settings>());
			Assert.Throws<ArgumentNullException>(() => new ProfileInfo(""));
		}
	}
}
