/*
 * Exercises version verification two ways: through a running client host whose child shell checks
 * its components against the registry on disk, and directly through the registry validator and the
 * version controllers. The host tests share the fixture's registry file, so any edit is undone in
 * a finally block; the registry tests format one template into a temporary file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonComponents.GenericHost;
using CommonComponents.Hosting;
using GARVANEX.Common.Hosting;
using GARVANEX.VersionVerification.BuildingRegistry;
using GARVANEX.VersionVerification.Exceptions;
using GARVANEX.VersionVerification.VersionValidation;
using Xunit;

namespace UnitTests
{
	/// <summary>
	/// The client's child host UcShell checks, on activation, its components' versions against the requirements
	/// registry Versioning.config that the server host of the fixture publishes.
	/// </summary>
	public partial class ConfigurationServerTests
	{
		/// <summary>
		/// Runs inside the child AppDomain through DoCallBack, so it hands its result back through
		/// AppDomain data under "result" instead of returning it.
		/// </summary>
		static void CanRunHost()
		{
			AppDomain.CurrentDomain.SetData("result", Host.Services.Get<IHostVerificationService>().CanRunHost());
		}

		[Fact]
		public void ShellHostStartsWhenItsComponentsMeetThePublishedRequirements()
		{
			IHostEngineService client = StartClient();
			try
			{
				// Single() also asserts that the client owns exactly one child host engine.
				AppDomain child = client.GetChildHostEngines().Single().EngineSetup.HostDomain;
				child.DoCallBack(CanRunHost);
				// GetData returns object, so the boxed result is compared with true.
				Assert.Equal(true, child.GetData("result"));
			}
			finally
			{
				StopClient(client);
			}
		}

		[Fact]
		public void ShellHostIsRefusedWithTheVerificationErrorWhenAPublishedRequirementIsNotMet()
		{
			string registry = Path.Combine(dir, "Profiles", "Versioning.config");
			string original = File.ReadAllText(registry);
			try
			{
				// Replace needs the exact text validateAgainst="1.0.*.*"; raising it to 2.*.*.*
				// makes the published requirement unmet.
				File.WriteAllText(registry, original.Replace("validateAgainst=\"1.0.*.*\"", "validateAgainst=\"2.*.*.*\""));
				// StartClient is expected to throw, so StopClient runs only if startup wrongly
				// succeeds.
				Exception error = Assert.ThrowsAny<Exception>(() => StopClient(StartClient()));
				// The verification error may be wrapped, so the whole InnerException chain is
				// searched and must hold exactly one HostVerificationException.
				var chain = new List<Exception>();
				for (; error != null; error = error.InnerException)
					chain.Add(error);
				Assert.Equal("Host UcShell is not ready to startup.", chain.OfType<HostVerificationException>().Single().Message);
			}
			finally
			{
				File.WriteAllText(registry, original);
			}
		}
	}

	public class RequirementsRegistryTests
	{
		/// <summary>
		/// Collects validator messages so tests can assert on their kinds and text.
		/// </summary>
		sealed class MessageList : List<ValidationMessage>, IValidationMessagesLogger
		{
			public void LogMessage(ValidationMessage message) { Add(message); }
		}

		/// <summary>
		/// The {0} slot holds the Configuration Server requirement, which Notifications requires;
		/// filling it with an empty string leaves that component without a requirement.
		/// </summary>
		const string Registry = @"<configuration>
  <configSections>
    <section name=""requirements"" type=""GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements.ConfigurationModel.VersioningRequirementsSection, GARVANEX.VersionVerification"" />
  </configSections>
  <requirements>
    <subsystem name=""Configuration"">
      <component type=""Client""><versionRequirement validationType=""WildcardExpression"" validateAgainst=""1.0.*.*"" /></component>
      {0}
    </subsystem>
    <subsystem name=""Notifications"">
      <component type=""Client""><versionRequirement validationType=""AllowedVersionsList"" validateAgainst=""1.0.0.0;1.0.1.0"" /></component>
      <requirementsForOtherSubsystems>
        <subsystem name=""Configuration"">
          <component type=""Server""><versionRequirement validationType=""WildcardExpression"" validateAgainst=""1.0.*.*"" /></component>
        </subsystem>
      </requirementsForOtherSubsystems>
    </subsystem>
  </requirements>
</configuration>";

		static bool Validate(string serverRequirement, MessageList messages)
		{
			// Every call overwrites the same temporary file.
			string file = Path.Combine(Path.GetTempPath(), "VersioningRegistry.config");
			File.WriteAllText(file, string.Format(Registry, serverRequirement));
			return RequirementsDefinitionValidator.ValidateConfigurationFileAfterConcatenation(file, messages);
		}

		[Fact]
		public void ValidatorRejectsARegistryInWhichARequiredComponentHasNoRequirement()
		{
			var messages = new MessageList();
			Assert.True(Validate(@"<component type=""Server""><versionRequirement validationType=""WildcardExpression"" validateAgainst=""1.0.1.*"" /></component>", messages));
			Assert.DoesNotContain(messages, m => m.MessageKind == ValidationMessageKind.Error);

			messages.Clear();
			Assert.False(Validate("", messages));
			Assert.Contains(messages, m => m.MessageKind == ValidationMessageKind.Error && m.Text.StartsWith("Subsystem component requirements are missing"));
		}

		[Fact]
		public void RequirementsMatchTheWholeVersionAndAMalformedListEntryIsAConfigurationError()
		{
			// The range [1,12] in the last part accepts 12, so its upper bound is inclusive.
			Assert.True(new ControllerOfVersionConformityToWildcardExpression().IsVersionValid(new Version(1, 0, 0, 12), "1.0.0.[1,12]"));
			// A three-part list entry is a configuration error that throws, not a version that
			// fails to match.
			Assert.Throws<VersionControllerConfigurationException>(() => new ControllerOfVersionConformityToWhiteList().IsVersionValid(new Version(1, 0, 0, 0), "1.0.0"));
		}
	}
}
