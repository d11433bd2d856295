// Stand-in for the notifications server (not in this repository): INotificationsRegistrar and INotificationsProvider,
// published through the Communication layer by the host that loads this assembly's types. Its files are in Data/ beside
// the host: the notification profile NotificationProfile.config (section notificationsServerMetadata, loaded and
// checked with GARVANEX.EventNotifications's MetadataLoader and NotificationProfileValidator), the recipient groups RecipientGroups.xml, the store
// Notifications.dat (one record per notification and recipient) and Notifications.seed.xml, registered when no store
// exists yet. The Communication layer carries no caller, so the caller is the account running the server (one user on
// 127.0.0.1).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Principal;
using System.Xml.Linq;
using CommonComponents.Communication;
using CommonComponents.EventNotifications;
using CommonComponents.Instrumentation;
using GARVANEX.EventNotifications.ConfigurationModel;
using GARVANEX.EventNotifications.Entities;
using GARVANEX.EventNotifications.NotificationsProfileValidation;

namespace GARVANEX.EventNotifications.Server
{
	[CommunicationService(ServiceInstanceMode.Singleton)]
	[CommunicationContract(typeof(INotificationsProvider))]
	[CommunicationContract(typeof(INotificationsRegistrar))]
	public class NotificationsServer : INotificationsProvider, INotificationsRegistrar
	{
		static readonly string DataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
		static readonly string StoreFile = Path.Combine(DataFolder, "Notifications.dat");

		readonly object sync = new object();
		readonly List<Delivery> store;

		public NotificationsServer()
		{
			if (File.Exists(StoreFile))
			{
				using (Stream stream = File.OpenRead(StoreFile))
					store = (List<Delivery>)new BinaryFormatter().Deserialize(stream);
				return;
			}
			store = new List<Delivery>();
			foreach (XElement seed in XDocument.Load(Path.Combine(DataFolder, "Notifications.seed.xml")).Root.Elements("notification"))
				RegisterEventNotification(new EventNotificationContract(Guid.NewGuid(), (string)seed.Attribute("message"), MessageFormat.RegularText,
					DateTime.Now, (string)seed.Attribute("sender"), (string)seed.Attribute("type"),
					seed.Elements("parameter").ToDictionary(p => (string)p.Attribute("name"), p => (string)p.Attribute("value"))));
			Save();
		}

		public void RegisterEventNotification(EventNotificationContract notification)
		{
			if (notification == null || string.IsNullOrEmpty(notification.Message))
				Invalid("The notification and its message must not be empty.", "Message");
			NotificationsServerMetadataSection metadata = Metadata();
			SenderElement sender = metadata.Senders.Cast<SenderElement>().FirstOrDefault(s => s.Name == notification.SenderName);
			if (sender == null)
				Invalid("Unknown sender \"" + notification.SenderName + "\".", "SenderName");
			NotificationTypeElement type = sender.NotificationTypes.Cast<NotificationTypeElement>().FirstOrDefault(t => t.Name == notification.TypeName);
			if (type == null)
				Invalid("Sender \"" + sender.Name + "\" has no notification type \"" + notification.TypeName + "\".", "TypeName");
			Dictionary<string, string> parameters = notification.Parameters ?? new Dictionary<string, string>();
			List<ParameterDefinitionElement> definitions = type.Parameters.Cast<ParameterDefinitionElement>().ToList();
			foreach (ParameterDefinitionElement definition in definitions.Where(d => d.Required && !parameters.ContainsKey(d.Name)))
				Invalid("Required parameter \"" + definition.Name + "\" is missing.", "Parameters");
			foreach (KeyValuePair<string, string> parameter in parameters)
			{
				ParameterDefinitionElement definition = definitions.FirstOrDefault(d => d.Name == parameter.Key);
				if (definition == null || parameter.Value == null || parameter.Value.Length > definition.MaxSize)
					Invalid("Parameter \"" + parameter.Key + "\" is not declared, is null or is longer than declared.", "Parameters");
			}

			var tasks = new List<RecipientTaskContract>();
			foreach (UserTaskReferenceElement reference in type.UserTasks)
			{
				UserTaskDefinitionElement task = sender.UserTasksDefinition.Cast<UserTaskDefinitionElement>().First(t => t.Name == reference.RefTaskName);
				tasks.Add(new RecipientTaskContract(task.Name, task.FriendlyName, task.SubsystemName, task.NodePublicName, reference.RefParamName ?? ""));
			}
			var contract = new DeliveryEventNotificationContract(notification.Id, notification.Message, notification.MessageFormat, notification.CreationDateTime,
				sender.Name, sender.FriendlyName, tasks.ToArray(), type.Name, type.FriendlyName, parameters, NotificationUserProcessingStatus.NotProcessed);
			var recipients = new Dictionary<string, DateTime>();
			foreach (RecipientReferenceElement reference in type.RecipientReferences)
				AddRecipients(sender, reference, parameters, contract.CreationDateTime, recipients);

			lock (sync)
			{
				if (store.Any(d => d.Notification.Id == notification.Id))
					Invalid("Notification " + notification.Id + " is already registered.", "Id");
				store.AddRange(recipients.Select(r => new Delivery { Notification = contract, Recipient = r.Key, Expires = r.Value }));
				Save();
			}
		}

		/// <summary>
		/// The members of the reference's group, a SID filter keeping only the SID its parameter names (a division code
		/// passes everyone: there are no divisions here); an emergency rule adds its groups when anyone (Any) or no one
		/// (Nobody) was found.
		/// </summary>
		static void AddRecipients(SenderElement sender, RecipientReferenceElement reference, Dictionary<string, string> parameters, DateTime created, Dictionary<string, DateTime> recipients)
		{
			RecipientDefinitionElement group = sender.RecipientsDefinition[reference.RefRecipientName];
			IEnumerable<string> members = new RecipientGroupsResolver().ResolveGroup(group.Role);
			foreach (RecipientFilterElement filter in reference.RecipientFilters)
			{
				string value;
				ParameterDefinitionElement definition = sender.NotificationTypes.Cast<NotificationTypeElement>().SelectMany(t => t.Parameters.Cast<ParameterDefinitionElement>())
					.First(p => p.Name == filter.RefRecipientName);
				if (definition.Type == NotificationParameterTypes.Sid && parameters.TryGetValue(filter.RefRecipientName, out value))
					members = members.Where(sid => string.Equals(sid, value, StringComparison.OrdinalIgnoreCase));
			}
			List<string> found = members.ToList();
			DateTime expires = reference.ExpirationTimeout > TimeSpan.Zero ? created + reference.ExpirationTimeout : DateTime.MaxValue;
			foreach (string sid in found)
				recipients[sid] = expires;
			foreach (EmergencyRuleElement rule in reference.EmergencyRules)
				if (rule.Criterion == EmergencyCriteria.Any || (rule.Criterion == EmergencyCriteria.Nobody && found.Count == 0))
					foreach (RecipientReferenceElement emergency in rule.RecipientGroups)
						AddRecipients(sender, emergency, parameters, created, recipients);
		}

		public DeliveryEventNotificationContract[] GetEventNotifications()
		{
			string caller = Caller();
			lock (sync)
				return store.Where(d => d.Recipient == caller && !d.Confirmed && d.Expires > DateTime.Now)
					.Select(d => d.Notification).OrderBy(n => n.CreationDateTime).ToArray();
		}

		/// <summary>
		/// The first report of a notification confirms its delivery; later ones carry the user's status. Ids the caller
		/// has no notification under are logged and passed over, so that the client's package is not refused for ever.
		/// </summary>
		public void UpdateNotificationStatuses(IEnumerable<KeyValuePair<Guid, int>> notificationIdsAndProcessingStatuses)
		{
			string caller = Caller();
			List<KeyValuePair<Guid, int>> statuses = notificationIdsAndProcessingStatuses.ToList();
			if (statuses.Any(s => !Enum.IsDefined(typeof(NotificationUserProcessingStatus), s.Value)))
				Invalid("A processing status is out of range.", "notificationIdsAndProcessingStatuses");
			lock (sync)
			{
				foreach (KeyValuePair<Guid, int> status in statuses)
				{
					Delivery delivery = store.FirstOrDefault(d => d.Notification.Id == status.Key && d.Recipient == caller);
					if (delivery == null)
					{
						Logger.Write(new LogEntry(NotificationLoggingEvents.UpdateDeliveryStatusError) { Message = "Unknown notification " + status.Key + " of " + caller + " ignored." });
						continue;
					}
					delivery.Confirmed = true;
					delivery.UserStatus = (NotificationUserProcessingStatus)status.Value;
				}
				Save();
			}
		}

		static NotificationsServerMetadataSection Metadata()
		{
			string path = Path.Combine(DataFolder, "NotificationProfile.config"), message;
			NotificationsServerMetadataSection metadata = MetadataLoader.Load(path);
			if (!NotificationProfileValidator.IsValid(metadata, out message))
			{
				Logger.Write(new LogEntry(NotificationLoggingEvents.InvalidMetadata) { Message = message });
				throw new CommunicationFaultException<NotificationServerOperationFault>(new NotificationServerOperationFault(message), message);
			}
			return metadata;
		}

		static string Caller()
		{
			return new Recipient(WindowsIdentity.GetCurrent()).SID;
		}

		static void Invalid(string message, string argument)
		{
			throw new CommunicationFaultException<InvalidArgumentFault>(new InvalidArgumentFault(message, argument), message);
		}

		void Save()
		{
			using (Stream stream = File.Create(StoreFile))
				new BinaryFormatter().Serialize(stream, store);
		}

		[Serializable]
		class Delivery
		{
			public DeliveryEventNotificationContract Notification;
			public string Recipient;
			public DateTime Expires;
			public bool Confirmed;
			public NotificationUserProcessingStatus UserStatus;
		}
	}

	/// <summary>
	/// The recipient groups: role → member SIDs, read from Data/RecipientGroups.xml.
	/// </summary>
	internal class RecipientGroupsResolver : IRecipientGroupMembershipResolver
	{
		public ReadOnlyCollection<string> ResolveGroup(string groupName)
		{
			return XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "RecipientGroups.xml")).Root.Elements("group")
				.Where(g => (string)g.Attribute("role") == groupName).Elements("member").Select(m => (string)m.Attribute("sid")).ToList().AsReadOnly();
		}

		public RecipientAddressingMode SupportedRecipientAddressingMode
		{
			get { return new SidRecipientAddressing(); }
		}

		public string Name
		{
			get { return PredefinedGroupMembershipResolverNames.DomainGroupMembershipResolver; }
		}
	}
}
