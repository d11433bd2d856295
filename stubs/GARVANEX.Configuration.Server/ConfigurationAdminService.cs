// Stand-in for the configuration server's IRemoteConfigurationAdminService, over the profile folder of
// ProfilesFolder: a new configuration version writes its profiles there (what RemoteConfigurationService hands
// out next) and opens a changeset for its settings (contexts and variable values), kept in "<folder>/.admin";
// refusals are communication faults, which carry their message to the client. The directory structure comes
// from ".admin/ADStructure.xml", built once from this machine when missing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using CommonComponents.Communication;
using GARVANEX.Configuration.Server.Admin;

namespace GARVANEX.Configuration.Server
{
	[CommunicationService(ServiceInstanceMode.Singleton)]
	[CommunicationContract(typeof(IRemoteConfigurationAdminService))]
	public class ConfigurationAdminService : IRemoteConfigurationAdminService
	{
		private const string PendingExists = "Существует набор изменений, созданный ранее и не введенный в действие";
		private static readonly object Lock = new object();
		private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(Changeset));

		private static string AdminFolder
		{
			get { return Path.Combine(ProfilesFolder.Folder, ".admin"); }
		}

		private static string ChangesetsFolder
		{
			get { return Path.Combine(AdminFolder, "changesets"); }
		}

		public AvailableOperations GetAvailableOperations()
		{
			List<Changeset> changesets = ReadChangesets();
			bool pending = changesets.Any(c => c.State == ChangesetState.Pending);
			return new AvailableOperations { NewConfigVersion = !pending, NewSettingsVersion = !pending, EditChangeset = pending, ViewChangeset = changesets.Count > 0 };
		}

		public List<ADNode> GetADStructure()
		{
			string fileName = Path.Combine(AdminFolder, "ADStructure.xml");
			lock (Lock)
			{
				if (!File.Exists(fileName))
				{
					string domain = IPGlobalProperties.GetIPGlobalProperties().DomainName;
					if (string.IsNullOrEmpty(domain) || domain == "(none)")
						domain = "local";
					string root = string.Join(",", domain.Split('.').Select(part => "DC=" + part));
					var tree = new XElement("ADStructure", Node(domain, root, Node("Computers", "CN=Computers," + root,
						Node(Environment.MachineName, "CN=" + Environment.MachineName + ",CN=Computers," + root))));
					Write(fileName, tree.ToString());
				}
				return XElement.Load(fileName).Elements("ADNode").Select(ToADNode).ToList();
			}
		}

		public bool IsValidNewConfigVersion(ConfigVersion configVersion, out string reason)
		{
			reason = Check(configVersion);
			return reason == null;
		}

		public void CreateNewConfigVersion(ConfigVersion configVersion, string comment)
		{
			lock (Lock)
			{
				List<Changeset> changesets = ReadChangesets();
				if (changesets.Any(c => c.State == ChangesetState.Pending))
					throw new CommunicationFaultException(PendingExists, null);
				string reason = Check(configVersion);
				if (reason != null)
					throw new CommunicationFaultException(reason, null);

				foreach (Profile profile in configVersion.Profiles)
				{
					string fileName = Path.Combine(ProfilesFolder.Folder, profile.Name);
					if (profile.Deleted)
						File.Delete(fileName);
					else if (profile.Body != null && profile.Body.Length > 0)
						Write(fileName, profile.Body);
					profile.Body = null;
				}

				// The settings of the last applied changeset, for the variables that are still there.
				Changeset applied = changesets.Where(c => c.State == ChangesetState.Applied).OrderBy(c => c.Created).LastOrDefault();
				var changeset = new Changeset
				{
					Id = Guid.NewGuid(),
					Created = DateTime.Now,
					Comment = comment,
					State = ChangesetState.Pending,
					VersionDate = configVersion.VersionDate,
					Description = configVersion.Description,
					Profiles = configVersion.Profiles
				};
				if (applied != null)
				{
					changeset.Contexts = applied.Contexts;
					changeset.Values = applied.Values.Where(v => FindVariable(changeset, v) != null).ToList();
				}
				WriteChangeset(changeset);
			}
		}

		public List<ChangesetInfo> GetChangesets()
		{
			return ReadChangesets().Select(c => new ChangesetInfo { Id = c.Id, Created = c.Created, Comment = c.Comment, State = c.State, VersionDate = c.VersionDate, Description = c.Description }).ToList();
		}

		public Changeset GetChangeset(Guid id)
		{
			return ReadChangeset(id);
		}

		public void SaveChangeset(Guid id, List<Context> contexts, List<VariableValue> values)
		{
			lock (Lock)
			{
				Changeset changeset = ReadChangeset(id);
				if (changeset.State != ChangesetState.Pending)
					throw new CommunicationFaultException("Набор изменений уже введен в действие", null);
				changeset.Contexts = contexts ?? new List<Context>();
				changeset.Values = values ?? new List<VariableValue>();
				WriteChangeset(changeset);
			}
		}

		public bool IsChangesetReadyToApply(Guid id, out string reason)
		{
			reason = CheckReady(ReadChangeset(id));
			return reason == null;
		}

		public void ApplyChangeset(Guid id)
		{
			lock (Lock)
			{
				Changeset changeset = ReadChangeset(id);
				string reason = CheckReady(changeset);
				if (reason != null)
					throw new CommunicationFaultException(reason, null);
				changeset.State = ChangesetState.Applied;
				WriteChangeset(changeset);
			}
		}

		/// <summary>
		/// The first rule that the version breaks, or null.
		/// </summary>
		private static string Check(ConfigVersion configVersion)
		{
			if (configVersion.Profiles == null || configVersion.Profiles.Count == 0)
				return "Версия конфигурации не содержит профилей";
			var names = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
			foreach (Profile profile in configVersion.Profiles)
			{
				if (string.IsNullOrEmpty(profile.Name))
					return "Не задано имя профиля";
				if (profile.Name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || profile.Name.IndexOfAny(new[] { '/', '\\' }) >= 0 || profile.Name.StartsWith("."))
					return "Недопустимое имя профиля " + profile.Name;
				if (!names.Add(profile.Name))
					return "Профиль " + profile.Name + " указан более одного раза";
				bool hasBody = profile.Body != null && profile.Body.Length > 0;
				if ((profile.Deleted || (profile.Global && !hasBody)) && !File.Exists(Path.Combine(ProfilesFolder.Folder, profile.Name)))
					return "Профиль " + profile.Name + " отсутствует на сервере конфигурации";
				if (!profile.Deleted && !profile.Global && !hasBody)
					return "Не задано содержимое профиля " + profile.Name;
				if (!profile.Deleted && hasBody)
				{
					try
					{
						var document = new XmlDocument();
						using (var stream = new MemoryStream(profile.Body))
							document.Load(stream);
						if (document.DocumentElement.Name != "configuration")
							return "Профиль " + profile.Name + " не является конфигурационным файлом: корневой элемент " + document.DocumentElement.Name;
					}
					catch (XmlException e)
					{
						return "Профиль " + profile.Name + " не является XML-документом: " + e.Message;
					}
				}
				var variables = new HashSet<string>();
				foreach (Variable variable in profile.Variables ?? new List<Variable>())
				{
					string where = " переменной " + variable.Name + " профиля " + profile.Name;
					if (string.IsNullOrEmpty(variable.Name))
						return "Не задано имя переменной профиля " + profile.Name;
					if (!variables.Add(variable.Name))
						return "Переменная " + variable.Name + " профиля " + profile.Name + " указана более одного раза";
					if (!string.IsNullOrEmpty(variable.RegExp))
					{
						try
						{
							if (variable.DefaultValue != null && !Regex.IsMatch(variable.DefaultValue, variable.RegExp))
								return "Значение по умолчанию" + where + " не соответствует регулярному выражению";
						}
						catch (ArgumentException e)
						{
							return "Неверное регулярное выражение" + where + ": " + e.Message;
						}
					}
				}
			}
			Changeset last = ReadChangesets().OrderBy(c => c.VersionDate).LastOrDefault();
			if (last != null && configVersion.VersionDate < last.VersionDate)
				return string.Format("Дата версии раньше даты последней версии ({0:dd.MM.yyyy})", last.VersionDate);
			return null;
		}

		/// <summary>
		/// A pending changeset whose values match their variables' expressions and in which each required
		/// variable has a default or a value in every top context.
		/// </summary>
		private static string CheckReady(Changeset changeset)
		{
			if (changeset.State != ChangesetState.Pending)
				return "Набор изменений уже введен в действие";
			foreach (VariableValue value in changeset.Values)
			{
				Variable variable = FindVariable(changeset, value);
				if (variable == null)
					return "Переменная " + value.Variable + " отсутствует в профиле " + value.Profile;
				if (!string.IsNullOrEmpty(variable.RegExp) && !Regex.IsMatch(value.Value ?? "", variable.RegExp))
					return "Значение \"" + value.Value + "\" переменной " + value.Variable + " профиля " + value.Profile + " не соответствует регулярному выражению";
			}
			foreach (Profile profile in changeset.Profiles.Where(p => !p.Deleted))
				foreach (Variable variable in profile.Variables.Where(v => !v.Optional && !v.Deleted && v.DefaultValue == null))
				{
					if (changeset.Contexts.Count == 0)
						return "Не задано значение переменной " + variable.Name + " профиля " + profile.Name;
					foreach (Context context in changeset.Contexts)
						if (!changeset.Values.Any(v => v.Profile == profile.Name && v.Variable == variable.Name && v.ContextObjectGuid == context.ObjectGuid))
							return "Не задано значение переменной " + variable.Name + " профиля " + profile.Name + " в контексте " + context.Name;
				}
			return null;
		}

		private static Variable FindVariable(Changeset changeset, VariableValue value)
		{
			return changeset.Profiles.Where(p => p.Name == value.Profile && !p.Deleted).SelectMany(p => p.Variables).FirstOrDefault(v => v.Name == value.Variable && !v.Deleted);
		}

		private static List<Changeset> ReadChangesets()
		{
			if (!Directory.Exists(ChangesetsFolder))
				return new List<Changeset>();
			return Directory.GetFiles(ChangesetsFolder, "*.xml").Select(f => ReadChangeset(new Guid(Path.GetFileNameWithoutExtension(f)))).ToList();
		}

		private static Changeset ReadChangeset(Guid id)
		{
			string fileName = Path.Combine(ChangesetsFolder, id + ".xml");
			if (!File.Exists(fileName))
				throw new CommunicationFaultException("Набор изменений " + id + " не найден", null);
			using (var stream = File.OpenRead(fileName))
				return (Changeset)Serializer.Deserialize(stream);
		}

		private static void WriteChangeset(Changeset changeset)
		{
			using (var stream = new MemoryStream())
			{
				Serializer.Serialize(stream, changeset);
				Write(Path.Combine(ChangesetsFolder, changeset.Id + ".xml"), stream.ToArray());
			}
		}

		private static void Write(string fileName, string text)
		{
			Write(fileName, Encoding.UTF8.GetBytes(text));
		}

		/// <summary>
		/// Through a temporary file, so that no reader sees half a file.
		/// </summary>
		private static void Write(string fileName, byte[] body)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(fileName));
			string temp = fileName + ".tmp";
			File.WriteAllBytes(temp, body);
			if (File.Exists(fileName))
				File.Replace(temp, fileName, null);
			else
				File.Move(temp, fileName);
		}

		private static XElement Node(string name, string distinguishedName, params XElement[] children)
		{
			return new XElement("ADNode", new XAttribute("Name", name), new XAttribute("DistinguishedName", distinguishedName), children);
		}

		/// <summary>
		/// A node without ObjectGUID (added by hand) gets the MD5 of its lower-case DN, stable across restarts.
		/// </summary>
		private static ADNode ToADNode(XElement element)
		{
			string distinguishedName = (string)element.Attribute("DistinguishedName");
			using (var md5 = MD5.Create())
			{
				return new ADNode
				{
					Name = (string)element.Attribute("Name"),
					DistinguishedName = distinguishedName,
					ObjectGUID = (Guid?)element.Attribute("ObjectGUID") ?? new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(distinguishedName.ToLowerInvariant()))),
					ChildNodes = element.Elements("ADNode").Select(ToADNode).ToList()
				};
			}
		}
	}
}
