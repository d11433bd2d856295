/*
 * Runs the notification monitor end to end. RunMonitor shortens the shell profile's polling
 * interval to five seconds and points XDG_DATA_HOME at an empty folder. It then starts the
 * notifications host and the client and runs a scenario inside the shell's child host domain,
 * returning that domain's "result" slot. The profile file and the environment variable are
 * restored in finally blocks whatever the outcome. Scenarios register notifications, poll with
 * Eventually until the cache or the server reflects the change, and report booleans and counts as
 * one string. The last test checks that the validator accepts two rules sharing one backup group.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using CommonComponents.Communication.Strategies;
using CommonComponents.EventNotifications;
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Strategies;
using GARVANEX.Common.Communication;
using GARVANEX.EventNotifications;
using GARVANEX.EventNotifications.NotificationsProfileValidation;
using Xunit;

namespace UnitTests
{
	/// <summary>
	/// The notification monitor (GARVANEX.EventNotifications) in the shell's child host UcShell, as the client host loads it, polls the
	/// notifications host's child host NotificationsService (the stand-in, 127.0.0.1:42230, started here from its own
	/// profile) every 5 s here; the user's cache is kept
	/// under the XDG_DATA_HOME these tests set.
	/// </summary>
	public partial class ConfigurationServerTests
	{
		static void Register(Guid id)
		{
			using (var agent = new CommunicationAgent<INotificationsRegistrar>("NotificationsServer"))
				agent.Proxy.RegisterEventNotification(new EventNotificationContract(id, "Версия " + id, MessageFormat.RegularText, DateTime.Now,
					"ConfigurationAdmin", "NewConfigVersion", new Dictionary<string, string> { { "versionContext", "2.0" } }));
		}

		static bool Eventually(Func<bool> condition)
		{
			// Checks up to 40 times with a 500 ms pause after each failed check, so it gives up
			// after about 20 seconds; it returns true as soon as the condition holds.
			for (int i = 0; i < 40; i++, Thread.Sleep(500))
				if (condition())
					return true;
			return false;
		}

		static INotificationsCacheContributingObserver Cache
		{
			// Resolved on every access from the host's services instead of being kept.
			get { return Host.Services.Get<INotificationsCacheContributingObserver>(); }
		}

		static bool OnServer(Guid id)
		{
			using (var agent = new CommunicationAgent<INotificationsProvider>("NotificationsServer"))
				return agent.Proxy.GetEventNotifications().Any(n => n.Id == id);
		}

		static void Deliver()
		{
			Guid id = Guid.NewGuid();
			Register(id);
			// The notification must reach the user's cache still marked as not processed.
			bool cached = Eventually(() => Cache.GetAllNotifications().Any(n => n.Id == id && n.UserProcessingStatus == NotificationUserProcessingStatus.NotProcessed));
			// The server dropping the notification shows that the client confirmed receiving it.
			bool confirmed = Eventually(() => !OnServer(id));
			// Six seconds is longer than one five-second poll. The count of exactly 1 afterwards
			// proves that a further poll neither re-delivered nor duplicated it.
			Thread.Sleep(TimeSpan.FromSeconds(6));
			AppDomain.CurrentDomain.SetData("result", cached + " " + confirmed + " " + Cache.GetAllNotifications().Count(n => n.Id == id) + " " + OnServer(id));
		}

		static void Clean()
		{
			Guid processed = Guid.NewGuid(), unread = Guid.NewGuid();
			Register(processed);
			Register(unread);
			// Waits until both notifications are cached, so that marking and purging act on known
			// entries.
			Eventually(() => Cache.GetAllNotifications().Count(n => n.Id == processed || n.Id == unread) == 2);
			Cache.SetUserProcessingStatusOfNotifications(new[] { processed }, NotificationUserProcessingStatus.Processed);
			var editor = (IUserNotificationsCacheEditor)Cache;
			// The processed one stays until its status has reached the server.
			editor.Purge();
			bool keptUnsent = Cache.GetAllNotifications().Any(n => n.Id == processed);
			// Waits until the processed status has left the queue of updates still to send to the
			// server.
			Eventually(() => !editor.GetNotificationsToUpdateAtServer().Any(n => n.Id == processed));
			// The second purge may now remove the processed notification, while the unread one
			// must stay.
			editor.Purge();
			AppDomain.CurrentDomain.SetData("result", keptUnsent + " " + string.Join(",", Cache.GetAllNotifications().Where(n => n.Id == processed || n.Id == unread)
				.Select(n => n.Id == processed ? "processed" : "unread")));
		}

		/// <summary>Runs the client with a 5 s polling interval and a fresh user cache folder.</summary>
		string RunMonitor(CrossAppDomainDelegate scenario)
		{
			// dir is the folder holding the Profiles and UserData directories used here.
			string shellProfile = Path.Combine(dir, "Profiles", "UcShell.config"), userData = Path.Combine(dir, "UserData");
			// Raw bytes are kept, so the finally block restores the profile exactly as it was.
			byte[] originalProfile = File.ReadAllBytes(shellProfile);
			if (Directory.Exists(userData))
				Directory.Delete(userData, true);
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", userData);
			try
			{
				XDocument profile = XDocument.Load(shellProfile);
				// Single throws if the polling key is missing, so a changed profile fails the test
				// instead of silently keeping the longer interval.
				profile.Root.Element("appSettings").Elements("add").Single(e => (string)e.Attribute("key") == "NotificationProviderPollingInteval").SetAttributeValue("value", "00:00:05");
				profile.Save(shellProfile);
				// The notifications host starts before the client, so the first poll finds the
				// server listening.
				IHostEngineService notifications = CommunicationHosts.Start("NotificationsService", Path.Combine("Profiles", "NotificationsService.config"),
					new[] { typeof(CreateConfigurationSourceServiceStrategy), typeof(RegisterAllCLServicesStrategy), typeof(ApplyStrategyConfigurationStrategy), typeof(ApplyModulesConfigurationStrategy) },
					new[] { typeof(TryToOpenChannelHostsStrategy) }, typeof(GARVANEX.Instrumentation.Service.CreateLoggingServiceStrategy));
				IHostEngineService client = StartClient();
				try
				{
					// The client is expected to have exactly one child host, the shell, whose
					// domain runs the scenario.
					AppDomain shell = client.GetChildHostEngines().Single().EngineSetup.HostDomain;
					shell.DoCallBack(scenario);
					return (string)shell.GetData("result");
				}
				finally
				{
					// The client stops first, so its monitor no longer polls a host that is
					// already gone.
					StopClient(client);
					CommunicationHosts.Stop(notifications);
				}
			}
			finally
			{
				File.WriteAllBytes(shellProfile, originalProfile);
				// Setting null removes the variable for the rest of the run.
				Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
			}
		}

		[Fact]
		public void RegisteredNotificationReachesTheUsersCacheIsConfirmedOnTheServerAndDoesNotComeBack()
		{
			Assert.Equal("True True 1 False", RunMonitor(Deliver));
		}

		[Fact]
		public void CacheCleanupRemovesProcessedNotificationsOnceTheServerHasTheirStatus()
		{
			Assert.Equal("True unread", RunMonitor(Clean));
		}

		/// <summary>The server's profile, with two forwarding rules of Admins that both fall back on the group Ops.</summary>
		[Fact]
		public void ProfileInWhichTwoForwardingRulesShareABackupGroupIsValid()
		{
			XDocument profile = XDocument.Load(Path.Combine(dir, "Data", "NotificationProfile.config"));
			// Builds a rule with the given criterion whose only recipient is the group Ops, with a
			// one-day expiration timeout.
			Func<string, XElement> rule = criterion => new XElement("emergencyRule", new XAttribute("criterion", criterion),
				new XElement("recipient", new XAttribute("refRecipientName", "Ops"), new XAttribute("expirationTimeout", "1.00:00:00")));
			// Both rules go under the profile's single recipient, so two rules point at the same
			// backup group.
			profile.Descendants("recipient").Single().Add(new XElement("emergencyRules", rule("Any"), rule("Nobody")));
			// Ops must also be defined as a recipient, or the references above would have no
			// target.
			profile.Descendants("recipientsDefinition").Single().Add(new XElement("recipientDefinition", new XAttribute("name", "Ops"),
				new XAttribute("friendlyName", "Дежурные"), new XAttribute("type", "sidGroup"), new XAttribute("role", "r:GARVANEX.NotificationsRecipients")));
			string file = Path.Combine(Path.GetTempPath(), "NotificationProfile.config");
			profile.Save(file);
			string message;
			// The validator's message is shown only if the check fails.
			Assert.True(NotificationProfileValidator.IsValid(file, out message), message);
		}
	}
}
