/*
 * Starts the classifier server host and a client host, then runs each test body in the client's
 * domain through DoCallBack, with the outcome stored in its "result" slot. The bodies create a
 * ClassifierService for the running profile and look up classifiers with filters and sorts, check
 * the error for an unknown classifier, and fill a drop-down control shown on a form. The look-up
 * test moves the local data file away between two identical calls, restores it afterwards, and
 * expects the same rows both times.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonComponents.Communication.Strategies;
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Strategies;
using CommonComponents.ThesAccess;
using GARVANEX.ThesAccess.Controls;
using GARVANEX.ThesAccess.Local;
using Xunit;
using SortOrder = CommonComponents.ThesAccess.SortOrder;

namespace UnitTests
{
	/// <summary>
	/// The console host's child host ThesAccessService over its own profile (the classifier server stand-in on
	/// 127.0.0.1:42210) and a client host over ThesAccess/Client.config, each in its domain.
	/// </summary>
	public sealed class ThesAccessHosts : IDisposable
	{
		/// <summary>
		/// Server and Client are kept so their domains can be reached and the hosts stopped.
		/// </summary>
		public readonly IHostEngineService Server, Client;

		public ThesAccessHosts()
		{
			Server = Start("ThesAccessService", Path.Combine("Profiles", "ThesAccessService.config"), new[] { typeof(CreateConfigurationSourceServiceStrategy),
				typeof(ApplyServicesConfigurationStrategy), typeof(RegisterAllCLServicesStrategy), typeof(ApplyStrategyConfigurationStrategy), typeof(ApplyModulesConfigurationStrategy) },
				new[] { typeof(TryToOpenChannelHostsStrategy) });
			Client = Start("ThesAccessClient", Path.Combine("ThesAccess", "Client.config"), new[] { typeof(CreateConfigurationSourceServiceStrategy),
				typeof(ApplyServicesConfigurationStrategy), typeof(RegisterClientCLServicesStrategy), typeof(ApplyStrategyConfigurationStrategy) }, new Type[0]);
		}

		static IHostEngineService Start(string name, string config, Type[] initialize, Type[] activate)
		{
			return CommunicationHosts.Start(name, config, initialize, activate, typeof(GARVANEX.Instrumentation.Service.CreateLoggingServiceStrategy));
		}

		public void Dispose()
		{
			// The client stops before the server.
			CommunicationHosts.Stop(Client, Server);
		}
	}

	[Collection("Console host ports")]
	public class ThesAccessTests : IClassFixture<ThesAccessHosts>
	{
		readonly AppDomain client;

		/// <summary>
		/// All test bodies run in the client host's domain.
		/// </summary>
		public ThesAccessTests(ThesAccessHosts hosts) { client = hosts.Client.EngineSetup.HostDomain; }

		static IClassifierService Service()
		{
			// Creates a new service on each call, built for the profile name of the domain it runs
			// in.
			return new ClassifierService(GARVANEX.ThesAccess.Utils.GetProfileName());
		}

		static string Names(IFetch<IDataItem> fetch)
		{
			// Each item is rendered as "Code Name" and the items are joined by "; "; a null code
			// prints as nothing.
			return string.Join("; ", fetch.Items.Select(item => item.GetValue<long?>("Code") + " " + item.GetValue<string>("Name")));
		}

		/// <summary>Regions with a centre and a code above 48, largest code first; asked twice, the data file moved away in between.</summary>
		static void LookUpTwice()
		{
			var request = new Request("Regions");
			// Filters on code above 48 with a non-null Capital, sorted by code descending; the
			// expected rows are 66, 54, 50.
			request.AddFilter(new Filter<long>("Code", ConditionType.More, 48));
			request.AddFilter(new Filter<string>("Capital", ConditionType.IsNotNull, null));
			request.AddSort(new SortOrder("Code", SortOrderDirection.Desc));
			string first = Names(Service().LookUp(request, "nsi"));
			// The file sits under the client domain's base directory and is moved aside so the
			// second lookup cannot read it.
			string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Thes.db");
			File.Move(data, data + ".away");
			try
			{
				AppDomain.CurrentDomain.SetData("result", first + " | " + Names(Service().LookUp(request, "nsi")));
			}
			finally
			{
				// Deletes any file created at that path while the original was away, then moves
				// the original back, even when the lookup threw.
				File.Delete(data);
				File.Move(data + ".away", data);
			}
		}

		[Fact]
		public void LookUpFiltersAndSortsAndAnswersTheSecondCallFromTheCache()
		{
			client.DoCallBack(LookUpTwice);
			const string rows = "66 Свердловская область; 54 Новосибирская область; 50 Московская область";
			Assert.Equal(rows + " | " + rows, client.GetData("result"));
		}

		static void LookUpUnknownClassifier()
		{
			try
			{
				// Only InvalidOperationException is caught; any other exception type fails the
				// callback.
				Service().LookUp(new Request("Planets"), "nsi");
				AppDomain.CurrentDomain.SetData("result", "no error");
			}
			catch (InvalidOperationException e)
			{
				AppDomain.CurrentDomain.SetData("result", e.Message);
			}
		}

		[Fact]
		public void UnknownClassifierFailsWithTheLibraryError()
		{
			client.DoCallBack(LookUpUnknownClassifier);
			Assert.Equal("Классификатор «Planets» не найден.", client.GetData("result"));
		}

		/// <summary>A form with a drop-down of the currencies, as a subsystem screen would set it up.</summary>
		static void PopulateDropDown()
		{
			using (var form = new Form())
			{
				var dropDown = new ThesAccessDropDown();
				dropDown.ThesAccess.Service = Service();
				dropDown.ThesAccess.NamedConfig = "nsi";
				dropDown.ThesAccess.ClassifierName = "Currencies";
				dropDown.ThesAccess.DisplayMember = "Name";
				dropDown.ThesAccess.Sorts.Add(new SortOrder("Code", SortOrderDirection.Asc));
				bool populated = false;
				dropDown.AfterPopulate += (sender, e) => populated = true;
				form.Controls.Add(dropDown);
				form.Show();
				dropDown.Populate();
				// Populate can finish later, so messages are pumped until AfterPopulate fires or
				// 20 seconds pass; a drop-down left disabled adds "(disabled)" to the result.
				for (DateTime end = DateTime.Now.AddSeconds(20); !populated && DateTime.Now < end; )
					Application.DoEvents();
				AppDomain.CurrentDomain.SetData("result", string.Join(", ", dropDown.Items.Cast<object>()) + (dropDown.Enabled ? "" : " (disabled)"));
			}
		}

		[Fact]
		public void DropDownPopulateFillsItsListFromTheServer()
		{
			client.DoCallBack(PopulateDropDown);
			// Currency names in ascending code order, shown through the Name display member.
			Assert.Equal("Евро, Российский рубль, Доллар США", client.GetData("result"));
		}
	}
}
