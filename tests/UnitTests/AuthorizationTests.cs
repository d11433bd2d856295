/*
 * Checks permissions inside the shell host's own AppDomain. Authorize(AppDomain, ...) stores the
 * context strings in that domain's data, runs the static Authorize callback there and reads back
 * one comma-separated string, with 1 for a granted context and 0 for a refused one, in the order
 * asked. The second test rewrites the shell's profile and the data file before the client starts,
 * and always restores both byte for byte afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using CommonComponents.Authorization;
using CommonComponents.GenericHost;
using Xunit;

namespace UnitTests
{
	/// <summary>
	/// The shell's child host UcShell, as the client host loads it, asks its IAuthorizationService (GARVANEX.Authorization.Client) about the user's
	/// permissions; the console host's child host AuthorizationService (the stand-in, 127.0.0.1:42220) answers.
	/// </summary>
	public partial class ConfigurationServerTests
	{
		/// <summary>
		/// Static and capturing nothing, so DoCallBack can run it in the shell's domain. It
		/// exchanges data with the caller only through the "contexts" and "result" domain data
		/// slots.
		/// </summary>
		static void Authorize()
		{
			var service = Host.Services.Get<IAuthorizationService>();
			string[] contexts = (string[])AppDomain.CurrentDomain.GetData("contexts");
			AppDomain.CurrentDomain.SetData("result", string.Join(",", Array.ConvertAll(contexts, c => service.Authorize(c) ? "1" : "0")));
		}

		static string Authorize(AppDomain shell, params string[] contexts)
		{
			shell.SetData("contexts", contexts);
			shell.DoCallBack(Authorize);
			return (string)shell.GetData("result");
		}

		[Fact]
		public void ShellHostAuthorizesAnOperationGrantedThroughARolesTaskAndRefusesOneNotGranted()
		{
			IHostEngineService client = StartClient();
			try
			{
				AppDomain shell = client.GetChildHostEngines().Single().EngineSetup.HostDomain;
				Assert.Equal("1,0", Authorize(shell, "o:GARVANEX.CFG_ViewChangeset", "o:GARVANEX.CFG_EditChangeset"));
			}
			finally
			{
				StopClient(client);
			}
		}

		const string Data = @"<authorization>
  <subsystem name='Sales'><operation name='Read' /><task name='Reading'><operation ref='Read' /></task><role name='Clerk'><task ref='Reading' /></role></subsystem>
  <subsystem name='Mail'><operation name='Send' /></subsystem>
  <assign user='*' context='r:Sales.Clerk' />{0}
</authorization>";

		[Fact]
		public void ShellHostKeepsAnUnchangedSnapshotAndSeesAChangedDataFileAfterItsExpirationTimeout()
		{
			string shellProfile = Path.Combine(dir, "Profiles", "UcShell.config"), data = Path.Combine(dir, "Data", "Authorization.xml");
			byte[] originalProfile = File.ReadAllBytes(shellProfile), originalData = File.ReadAllBytes(data);
			try
			{
				XDocument profile = XDocument.Load(shellProfile);
				XElement settings = profile.Root.Element("appSettings");
				// An appSettings element is created only when the profile has none, and it is
				// placed after configSections, which .NET configuration requires to be the first
				// child element.
				if (settings == null)
					profile.Root.Element("configSections").AddAfterSelf(settings = new XElement("appSettings"));
				settings.Add(new XElement("add", new XAttribute("key", "ClientAuthorizationService.ExpirationTimeout"), new XAttribute("value", "00:00:15")));
				profile.Save(shellProfile);
				File.WriteAllText(data, string.Format(Data, ""));
				IHostEngineService client = StartClient();
				try
				{
					AppDomain shell = client.GetChildHostEngines().Single().EngineSetup.HostDomain;
					// With the first data file, Sales.Read is granted through the Clerk role's
					// Reading task, which is assigned to every user, while Mail.Send has no
					// assignment, giving "1,0". The rewrite below adds Mail.Send, yet the next
					// answer is still "1,0" because the timeout has not yet run out.
					Assert.Equal("1,0", Authorize(shell, "o:Sales.Read", "o:Mail.Send"));
					File.WriteAllText(data, string.Format(Data, "<assign user='*' context='o:Mail.Send' />"));
					Assert.Equal("1,0", Authorize(shell, "o:Sales.Read", "o:Mail.Send"));
					// One second past the 15-second ExpirationTimeout written into the profile
					// above.
					Thread.Sleep(TimeSpan.FromSeconds(16));
					// Sales is asked again with its hash and answered without its permissions: the client keeps its copy.
					Assert.Equal("1,1", Authorize(shell, "o:Sales.Read", "o:Mail.Send"));
				}
				finally
				{
					StopClient(client);
				}
			}
			finally
			{
				File.WriteAllBytes(shellProfile, originalProfile);
				File.WriteAllBytes(data, originalData);
			}
		}
	}
}
