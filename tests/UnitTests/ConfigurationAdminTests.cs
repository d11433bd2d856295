/*
 * Drives the configuration admin service end to end. Each scenario first wipes the server's admin
 * state and writes a fresh descriptor with one profile. It then runs a static method inside the
 * client domain through DoCallBack. The callback takes no arguments, so the descriptor path goes
 * in and the collected outcomes come out through that domain's named data slots. Outcomes come
 * back as an array of strings, so one assertion can check the whole sequence. The second class
 * builds the subsystem's navigation tree under a fake authorization service and renders it as
 * nested text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using CommonComponents.Authorization;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.SubsystemProvider;
using GARVANEX.Common.Communication;
using GARVANEX.Configuration.Admin;
using GARVANEX.Configuration.Admin.Views;
using GARVANEX.Configuration.Server.Admin;
using Microsoft.Practices.CompositeUI;
using Xunit;

namespace UnitTests
{
	/// <summary>
	/// GARVANEX.Configuration.Admin against the admin server of the configuration console host, over the host's Profiles folder; each test
	/// starts with no changesets.
	/// </summary>
	public partial class ConfigurationServerTests
	{
		/// <summary>
		/// Folder beside the test assembly. The server keeps its admin state in the .admin
		/// subfolder here and deploys imported profiles here, so ResetAdmin clears both.
		/// </summary>
		static readonly string profilesDir = Path.Combine(Path.GetDirectoryName(typeof(ConfigurationServerTests).Assembly.Location), "Profiles");
		/// <summary>
		/// Temporary folder that holds the descriptor and the profile body it refers to; it is
		/// rebuilt for every scenario.
		/// </summary>
		static readonly string descriptorDir = Path.Combine(Path.GetTempPath(), "UnitTests.Admin");

		static void ResetAdmin()
		{
			// Directory.Delete throws on a missing folder, hence the existence check; File.Delete
			// below needs none because it does nothing when the file is absent.
			foreach (string folder in new[] { Path.Combine(profilesDir, ".admin"), descriptorDir })
				if (Directory.Exists(folder))
					Directory.Delete(folder, true);
			File.Delete(Path.Combine(profilesDir, "UnitTests.Admin.config"));
			// Recreated empty so that Descriptor can write into it straight away.
			Directory.CreateDirectory(descriptorDir);
		}

		/// <summary>A descriptor with one profile whose body lies beside it, with no changesets on the server.</summary>
		static string Descriptor(string body, string variable)
		{
			// Reset comes first, so neither the old profile nor an old changeset can leak into the
			// scenario.
			ResetAdmin();
			// The body is stored under the same name that the Profile element gives, which is how
			// the loader finds it beside the descriptor.
			File.WriteAllText(Path.Combine(descriptorDir, "UnitTests.Admin.config"), body);
			string file = Path.Combine(descriptorDir, "version.xml");
			// The variable markup is spliced raw inside Profile, so passing an empty string yields
			// a profile that declares no variables.
			File.WriteAllText(file, "<ConfigVersion xmlns=\"GARVANEX.Configuration\" VersionDate=\"2024-05-01T00:00:00\" Description=\"Тестовая версия\">" +
				"<Profile Name=\"UnitTests.Admin.config\" Description=\"Профиль тестов\">" + variable + "</Profile></ConfigVersion>");
			return file;
		}

		/// <summary>
		/// Turns success into "done" and any exception into "refused: " plus its message. A server
		/// refusal then becomes an expected value instead of aborting the callback and losing the
		/// results gathered so far.
		/// </summary>
		static string Try(Action action)
		{
			try
			{
				action();
				return "done";
			}
			catch (Exception e)
			{
				return "refused: " + e.Message;
			}
		}

		/// <summary>In the client domain: the import screen's presenter reads and checks the descriptor, then it is created twice.</summary>
		static void Import()
		{
			var presenter = new NewConfigVersionViewPresenter();
			ConfigVersion version = presenter.LoadConfigVersionFromFile((string)AppDomain.CurrentDomain.GetData("descriptor"));
			string reason;
			// The reason is appended even when empty, so a valid descriptor yields "True " with a
			// trailing space.
			bool valid = presenter.IsValidNewConfigVersion(version, out reason);
			var result = new List<string> { valid + " " + reason };
			using (var agent = new CommunicationAgent<IRemoteConfigurationAdminService>("Configuration_Service_"))
			{
				// The first creation opens a changeset on the server; the second creation below is
				// expected to be refused while that changeset is not yet applied.
				result.Add(Try(() => agent.Proxy.CreateNewConfigVersion(version, "Импорт тестов")));
				// Read after the first creation, so a pending changeset should show
				// NewConfigVersion false and editing and viewing true.
				AvailableOperations operations = agent.Proxy.GetAvailableOperations();
				result.Add(operations.NewConfigVersion + " " + operations.EditChangeset + " " + operations.ViewChangeset);
				result.Add(Try(() => agent.Proxy.CreateNewConfigVersion(version, "Второй импорт")));
			}
			using (var agent = new CommunicationAgent<GARVANEX.Configuration.Server.IRemoteConfigurationService>("Configuration_Service_"))
			{
				// The body is added inside the Try, so on success the list gets the body followed
				// by "done". If reading fails, only the refusal is added, which is why the second
				// test finds it at index 4.
				result.Add(Try(() => result.Add(Encoding.UTF8.GetString(agent.Proxy.GetDynamicProfile("UnitTests.Admin.config", new GARVANEX.Configuration.Server.RemoteConfigurationParameterList()).Body))));
			}
			// Stored as an array in the "result" slot for CallImport to read from the test's
			// domain.
			AppDomain.CurrentDomain.SetData("result", result.ToArray());
		}

		string[] CallImport(string descriptor)
		{
			// client is the client domain; the descriptor path travels there in a data slot
			// because Import takes no parameters.
			client.SetData("descriptor", descriptor);
			client.DoCallBack(Import);
			return (string[])client.GetData("result");
		}

		[Fact]
		public void ImportedVersionPassesTheServersCheckAndIsServedByTheConfigurationServerWhileItsChangesetBlocksTheNext()
		{
			// The served body is expected to equal this text exactly, $(Port) placeholder
			// included.
			const string body = "<configuration><appSettings><add key=\"Port\" value=\"$(Port)\" /></appSettings></configuration>";
			// Declares Port with a digits-only pattern and a default of 8080.
			string[] result = CallImport(Descriptor(body, "<Variable Name=\"Port\" RegExp=\"^\\d+$\" DefaultValue=\"8080\" />"));

			// In order: the client check passes, the first import succeeds, the operations become
			// False True True, the second import is refused, then the served body and "done".
			Assert.Equal(new[] { "True ", "done", "False True True", "refused: Существует набор изменений, созданный ранее и не введенный в действие", body, "done" }, result);
		}

		[Fact]
		public void DescriptorWhoseProfileIsNoConfigurationFileIsRefusedWithTheReason()
		{
			// A root element of settings instead of configuration, and no variables.
			string[] result = CallImport(Descriptor("<settings />", ""));

			// The client check and the server refusal are expected to give the very same reason
			// text.
			string reason = "Профиль UnitTests.Admin.config не является конфигурационным файлом: корневой элемент settings";
			Assert.Equal("False " + reason, result[0]);
			Assert.Equal("refused: " + reason, result[1]);
			// Nothing was created, so importing stays available and editing and viewing do not.
			Assert.Equal("True False False", result[2]);
			// Index 4 and not 5, because the profile read fails and adds only its refusal; index 3
			// is the second refused import.
			Assert.StartsWith("refused: ", result[4]);
		}

		/// <summary>In the client domain: a required variable gets its value in the context of this machine's directory node.</summary>
		static void EditAndApplyChangeset()
		{
			var presenter = new NewConfigVersionViewPresenter();
			ConfigVersion version = presenter.LoadConfigVersionFromFile((string)AppDomain.CurrentDomain.GetData("descriptor"));
			var result = new List<string>();
			using (var agent = new CommunicationAgent<IRemoteConfigurationAdminService>("Configuration_Service_"))
			{
				IRemoteConfigurationAdminService admin = agent.Proxy;
				admin.CreateNewConfigVersion(version, "Импорт тестов");
				// Single throws unless the import left exactly one changeset.
				Guid id = admin.GetChangesets().Single().Id;
				string reason;
				// Port has no default here, so the fresh changeset is not ready: the variable has
				// no value.
				result.Add(admin.IsChangesetReadyToApply(id, out reason) + " " + reason);

				// Walks three levels of the directory tree, each of which must have exactly one
				// node; the leaf is expected to be this machine.
				ADNode machine = admin.GetADStructure().Single().ChildNodes.Single().ChildNodes.Single();
				result.Add(machine.Name + " " + machine.DistinguishedName.StartsWith("CN=" + Environment.MachineName + ",CN=Computers,DC="));
				// The context binds to the machine node by both its GUID and its distinguished
				// name; the variable value below refers to it by the same GUID.
				var context = new Context { Name = "Этот компьютер", ObjectGuid = machine.ObjectGUID, BindingString = machine.DistinguishedName };
				// "80a" fails the pattern ^\d+$, so both the readiness check and the apply that
				// follow must report the mismatch.
				admin.SaveChangeset(id, new List<Context> { context }, new List<VariableValue> { new VariableValue { Profile = "UnitTests.Admin.config", Variable = "Port", ContextObjectGuid = machine.ObjectGUID, Value = "80a" } });
				result.Add(admin.IsChangesetReadyToApply(id, out reason) + " " + reason);
				result.Add(Try(() => admin.ApplyChangeset(id)));

				// Saving again with the same id replaces the bad value with "80", which matches
				// the pattern.
				admin.SaveChangeset(id, new List<Context> { context }, new List<VariableValue> { new VariableValue { Profile = "UnitTests.Admin.config", Variable = "Port", ContextObjectGuid = machine.ObjectGUID, Value = "80" } });
				result.Add(admin.IsChangesetReadyToApply(id, out reason) + " " + reason);
				result.Add(Try(() => admin.ApplyChangeset(id)));
				Changeset applied = admin.GetChangeset(id);
				// After applying, the state, context name and value must survive. A fresh
				// directory query must also give the machine the same ObjectGUID, or the stored
				// context would no longer match.
				result.Add(applied.State + " " + applied.Contexts.Single().Name + " " + applied.Values.Single().Value + " " + (admin.GetADStructure().Single().ChildNodes.Single().ChildNodes.Single().ObjectGUID == machine.ObjectGUID));
				// Applying the changeset frees the way for a new version import again.
				result.Add(admin.GetAvailableOperations().NewConfigVersion.ToString());
			}
			AppDomain.CurrentDomain.SetData("result", result.ToArray());
		}

		[Fact]
		public void ChangesetIsAppliedOnlyOnceEachRequiredVariableHasAMatchingValueInItsContexts()
		{
			// Port has no DefaultValue, which is what makes it a required variable.
			client.SetData("descriptor", Descriptor("<configuration />", "<Variable Name=\"Port\" RegExp=\"^\\d+$\" />"));
			client.DoCallBack(EditAndApplyChangeset);
			var result = (string[])client.GetData("result");

			Assert.Equal(new[]
			{
				"False Не задано значение переменной Port профиля UnitTests.Admin.config",
				Environment.MachineName + " True",
				"False Значение \"80a\" переменной Port профиля UnitTests.Admin.config не соответствует регулярному выражению",
				"refused: Значение \"80a\" переменной Port профиля UnitTests.Admin.config не соответствует регулярному выражению",
				"True ",
				"done",
				"Applied Этот компьютер 80 True",
				"True"
			}, result);
		}
	}

	/// <summary>
	/// GARVANEX.Configuration.Admin's task tree under the operations that the authorization service grants.
	/// </summary>
	public class ConfigurationAdminTreeTests
	{
		/// <summary>
		/// Grants exactly the listed operation strings and nothing else. The overloads taking an
		/// identity, and the permission queries, throw, so the test fails loudly if the tree
		/// provider ever relies on them.
		/// </summary>
		sealed class Authorization : IAuthorizationService
		{
			readonly string[] granted;

			public Authorization(params string[] granted)
			{
				this.granted = granted;
			}

			public bool Authorize(string context) { return granted.Contains(context); }
			/// <summary>
			/// Answers each context in the same order as asked.
			/// </summary>
			public bool[] Authorize(IList<string> contexts) { return contexts.Select(Authorize).ToArray(); }
			public bool Authorize(IIdentity identity, string context) { throw new NotSupportedException(); }
			public bool[] Authorize(IIdentity identity, IList<string> contexts) { throw new NotSupportedException(); }
			public IList<PermissionObject> GetUserPermissions(string subsystemName, PermissionType permissionTypes) { throw new NotSupportedException(); }
			public IList<PermissionObject> GetUserPermissions(IIdentity identity, string subsystemName, PermissionType permissionTypes) { throw new NotSupportedException(); }
			public IList<PermissionObject> GetPermissions(string subsystemName, PermissionType permissionTypes) { throw new NotSupportedException(); }
			public IList<string> GetAssignments(string context) { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Returns the tree as name(child,child) text, or null when the provider yields no root.
		/// </summary>
		static string Tree(params string[] granted)
		{
			var workItem = new WorkItem();
			workItem.Services.Add<IAuthorizationService>(new Authorization(granted));
			var info = new SubsystemInstanceInfoContext("GARVANEX.Configuration.Admin", "Конфигурация", "Администрирование конфигурации");
			ISubsystemNavigationNodesProvider provider = new SubsystemNavigationNodesProvider(workItem, info, new FavoriteStorage("UnitTests.Admin"));
			// Declared null first so that the lambda can call itself recursively.
			Func<NavigationNodeContext, string> describe = null;
			// Only expandable nodes are queried for children. For example, a root "A" with one
			// expandable child "B" that has a leaf "C" gives "A(B(C))".
			describe = node => node.Name + (node.CanExpand ? "(" + string.Join(",", provider.GetNavigationNodes(null, node).Select(describe)) + ")" : "");
			// The root comes from the first supported navigation source; with no grants it is
			// null.
			NavigationNodeContext root = provider.GetRootNavigationNode(null, provider.GetSupportedNavigationNodeSources()[0]);
			return root == null ? null : describe(root);
		}

		[Fact]
		public void NavigationTreeShowsOnlyTheScenariosWhoseOperationsAreGranted()
		{
			Assert.Equal("Служебные(Конфигурация(Импорт новой версии конфигурации,Редактирование конфигурации,Просмотр конфигурации))",
				Tree("o:GARVANEX.CFG_CreateNewConfigVersion", "o:GARVANEX.CFG_EditChangeset", "o:GARVANEX.CFG_ViewChangeset"));
			// Granting viewing plus an unrelated operation shows only the viewing scenario; the
			// extra grant adds no node.
			Assert.Equal("Служебные(Конфигурация(Просмотр конфигурации))", Tree("o:GARVANEX.CFG_ViewChangeset", "o:GARVANEX.CFG_CreateNewSettingsVersion"));
			// With no grants at all, there is no root and Tree returns null.
			Assert.Null(Tree());
		}
	}
}
