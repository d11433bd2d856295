// Stand-in for the authorization server: IRemoteAuthorizationService, published through the Communication layer by the
// host that loads this assembly's types. Each call reads the subsystems' roles, tasks and operations and their
// assignments to users from the XML file named by the appSetting AuthorizationServer.DataFile (beside the host), and
// answers from the closure of what is assigned to the user. The Communication layer carries no caller identity: the
// user is the one this server process runs as (client and server on one machine); assignments to "*" hold for all.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Xml.Linq;
using CommonComponents.Authorization;
using CommonComponents.Communication;
using GARVANEX.Authorization.Common;
using GARVANEX.Authorization.Server;

namespace GARVANEX.Authorization.Service
{
	[CommunicationService(ServiceInstanceMode.Singleton)]
	[CommunicationContract(typeof(IRemoteAuthorizationService))]
	public class RemoteAuthorizationService : IRemoteAuthorizationService
	{
		static string CurrentUser { get { return WindowsIdentity.GetCurrent().Name; } }

		static XElement Load()
		{
			return XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["AuthorizationServer.DataFile"]));
		}

		public AuthorizationData GetUserPermissions(byte[] hash, string subsystem)
		{
			string permissions = new PermissionListSerializer().SerializeSubsystemPermissionsToString(new Closure(Load(), CurrentUser, subsystem).Permissions);
			byte[] current = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(permissions));
			// The permissions are left out when the client already holds them.
			return new AuthorizationData { Subsystem = subsystem, Hash = current, Permissions = hash != null && hash.SequenceEqual(current) ? null : permissions };
		}

		public IList<string> GetAssignments(string context)
		{
			XElement data = Load();
			return data.Elements("assign").Select(a => (string)a.Attribute("user")).Distinct(StringComparer.OrdinalIgnoreCase)
				.Where(user => Granted(data, user, context)).ToList();
		}

		public bool IsUserInRole(string roleName) { return Authorize("r:" + roleName); }

		public bool IsUserTask(string taskName) { return Authorize("t:" + taskName); }

		public bool IsUserOperation(string operationName) { return Authorize("o:" + operationName); }

		public bool Authorize(string context) { return Authorize(new[] { context })[0]; }

		public bool[] Authorize(string[] contexts)
		{
			XElement data = Load();
			return contexts.Select(context => Granted(data, CurrentUser, context)).ToArray();
		}

		static bool Granted(XElement data, string user, string context)
		{
			return new Closure(data, user, AuthorizationContext.Parse(context).Subsystem).Permissions
				.Any(p => string.Equals(p.GetFullName(), context, StringComparison.InvariantCultureIgnoreCase));
		}

		/// <summary>The roles, tasks and operations assigned to a user in a subsystem, with all they hold.</summary>
		sealed class Closure
		{
			readonly XElement subsystem;
			readonly Dictionary<string, Task> tasks = new Dictionary<string, Task>();
			readonly Dictionary<string, Operation> operations = new Dictionary<string, Operation>();

			public Closure(XElement data, string user, string subsystemName)
			{
				subsystem = data.Elements("subsystem").FirstOrDefault(s => (string)s.Attribute("name") == subsystemName);
				if (subsystem == null)
					return;
				foreach (AuthorizationContext context in data.Elements("assign")
					.Where(a => (string)a.Attribute("user") == "*" || string.Equals((string)a.Attribute("user"), user, StringComparison.OrdinalIgnoreCase))
					.Select(a => AuthorizationContext.Parse((string)a.Attribute("context"))).Where(c => c.Subsystem == subsystemName))
				{
					if (context.PermissionType == PermissionType.Operation)
						AddOperation(context.Name);
					else
						AddTask(context.Name);
				}
			}

			public IList<PermissionObject> Permissions
			{
				get { return operations.Values.Cast<PermissionObject>().Concat(tasks.Values.Cast<PermissionObject>()).ToList(); }
			}

			Task AddTask(string name)
			{
				Task task;
				if (tasks.TryGetValue(name, out task))
					return task;
				XElement element = subsystem.Elements().Single(e => e.Name != "operation" && (string)e.Attribute("name") == name);
				task = element.Name == "role" ? new Role() : new Task();
				task.Subsystem = (string)subsystem.Attribute("name");
				task.Name = name;
				task.Description = (string)element.Attribute("description");
				task.Operations = new List<Operation>();
				task.ChildTasks = new List<Task>();
				task.ParentTasks = new List<Task>();
				tasks.Add(name, task);
				foreach (XElement reference in element.Elements("operation"))
				{
					Operation operation = AddOperation((string)reference.Attribute("ref"));
					task.Operations.Add(operation);
					operation.Tasks.Add(task);
				}
				foreach (XElement reference in element.Elements("task"))
				{
					Task child = AddTask((string)reference.Attribute("ref"));
					task.ChildTasks.Add(child);
					child.ParentTasks.Add(task);
				}
				return task;
			}

			Operation AddOperation(string name)
			{
				Operation operation;
				if (!operations.TryGetValue(name, out operation))
				{
					XElement element = subsystem.Elements("operation").Single(e => (string)e.Attribute("name") == name);
					operation = new Operation { Subsystem = (string)subsystem.Attribute("name"), Name = name, Description = (string)element.Attribute("description"), Tasks = new List<Task>() };
					operations.Add(name, operation);
				}
				return operation;
			}
		}
	}
}
