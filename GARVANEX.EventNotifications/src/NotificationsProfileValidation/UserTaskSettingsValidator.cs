using System;
using System.Linq;

using GARVANEX.EventNotifications.ConfigurationModel;

namespace GARVANEX.EventNotifications.NotificationsProfileValidation
{
	#region Using Directives

	#endregion Using Directives

	/// <summary>
	/// Класс, проверяющий правильность настроек пользовательских задач.
	/// </summary>
	static class UserTaskSettingsValidator
	{
        #region Methods
        /// <summary>
        /// Проверяет ссылка на пользовательскую задачу.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="type">Тип уведомления.</param>
        /// <param name="taskRef">Ссылка на пользовательскую задачу.</param>
        /// <param name="protocol">Протокол.</param>
		internal static void UserTaskReferenceIsCorrect(SenderElement sender, NotificationTypeElement type, UserTaskReferenceElement taskRef, Protocol protocol)
		{
			// Проверяем наличие ссылки на пользовательскую задачу
			if (String.IsNullOrEmpty(taskRef.RefTaskName))
			{
				// An empty reference is reported but validation continues, so the definition
				// lookup below also reports a missing definition for the same reference.
				protocol.AddError(String.Format("Ссылка на пользовательскую задачу типа уведомления {0} отправителя {1} содержит пустое значение",
								type.Name, sender.Name));
			}

			// Runs even when the reference is empty; several errors can accumulate for one
			// reference because every check only appends to the protocol.
			UserTaskDefinitionExists(sender, type, taskRef, protocol);

			// The parameter reference is optional: an empty value skips the parameter check
			// entirely.
			if (!String.IsNullOrEmpty(taskRef.RefParamName))
			{
				// Ссылка на пользовательский параметр - определение параметра должно быть определено
				ParametersSettingsValidator.ParameterDefinitionExists(sender, type, taskRef.RefParamName, protocol);
			}
        }

        /// <summary>
        /// Проверяет наличие определения пользовательской задачи.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="type">Тип уведомления.</param>
        /// <param name="taskRef">Ссылка на пользовательскую задачу.</param>
        /// <param name="protocol">Протокол.</param>
		private static void UserTaskDefinitionExists(SenderElement sender, NotificationTypeElement type, UserTaskReferenceElement taskRef, Protocol protocol)
		{
			// Lazy query: each Count() below re-enumerates the definitions collection.
			var matchingUserTaskDefs = from p in sender.UserTasksDefinition.Cast<UserTaskDefinitionElement>()
									   where p.Name == taskRef.RefTaskName
									   select p;

			// Zero and more-than-one matches are both errors; exactly one match is the only
			// accepted case.
			if (matchingUserTaskDefs.Count() == 0)
			{
				// Отсутствует определение пользовательской задачи, ссылка на которую указана для типа уведомления
				protocol.AddError(String.Format("Отправитель {0} не содержит определение пользовательской задачи с именем {1}, ссылка на которую указана для типа {2}, в коллекции userTasksDefinition",
								sender.Name, taskRef.RefTaskName, type.Name));
			}

			if (matchingUserTaskDefs.Count() > 1)
			{
				// Определение пользовательской задачи, ссылка на которую указана для типа уведомления, задано более одного раза
				protocol.AddError(String.Format("Отправитель {0} содержит больше одного определения пользовательской задачи с именем {1}, ссылка на которую указана для типа {2}, в коллекции userTasksDefinition",
								sender.Name, taskRef.RefTaskName, type.Name));
			}
        }

        /// <summary>
        /// Проверяет правильность определений пользовательских задач.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="protocol">Протокол.</param>
		internal static void UserTaskDefinitionsAreCorrect(SenderElement sender, Protocol protocol)
		{
			// Each definition is checked on its own; duplicate names among definitions are not
			// detected here, only when a reference resolves to more than one.
			foreach (UserTaskDefinitionElement taskDefinition in sender.UserTasksDefinition)
			{
				UserTaskDefinitionIsCorrect(sender, taskDefinition, protocol);
			}
		}

        /// <summary>
        /// Проверяет правильность определения пользовательской задачи.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="taskDefinition">Определение пользовательской задачи.</param>
        /// <param name="protocol">Протокол.</param>
		private static void UserTaskDefinitionIsCorrect(SenderElement sender, UserTaskDefinitionElement taskDefinition, Protocol protocol)
		{
			// Имя
			if (String.IsNullOrEmpty(taskDefinition.Name))
			{
				// Empty-name and length checks both run, so one bad attribute can yield two
				// errors.
				protocol.AddError(
					String.Format("Коллекция userTasksDefinition отправителя {0} не может содержать элементы с пустым атрибутом name.", sender.Name));
			}

			// 256 is the upper bound for every attribute checked in this method.
			if (!LengthValidator.LengthIsCorrect(taskDefinition.Name, 256))
			{
				protocol.AddError(
					String.Format("Длина значения атрибута name задачи {0} не должно превышать {1} символов. (Отправитель: {2})",
					taskDefinition.Name, 256, sender.Name));
			}
			// FriendlyName
			if (String.IsNullOrEmpty(taskDefinition.FriendlyName))
			{
				protocol.AddError(
					String.Format("Коллекция userTasksDefinition отправителя {0} не может содержать элементы с пустым атрибутом friendlyName.", sender.Name));
			}

			if (!LengthValidator.LengthIsCorrect(taskDefinition.FriendlyName, 256))
			{
				// The message identifies the task by Name even when FriendlyName is the attribute
				// at fault.
				protocol.AddError(
					String.Format("Длина значения атрибута friendlyName задачи {0} не должно превышать {1} символов. (Отправитель: {2})",
					taskDefinition.Name, 256, sender.Name));
			}

			// SubsystemName
			if (String.IsNullOrEmpty(taskDefinition.SubsystemName))
			{
				protocol.AddError(
					String.Format("Коллекция userTasksDefinition отправителя {0} не может содержать элементы с пустым атрибутом subsystemName.", sender.Name));
			}

			if (!LengthValidator.LengthIsCorrect(taskDefinition.SubsystemName, 256))
			{
				protocol.AddError(
					String.Format("Длина значения атрибута subsystemName задачи {0} не должно превышать {1} символов. (Отправитель: {2})",
					taskDefinition.Name, 256, sender.Name));
			}

			// NodePublicName
			if (String.IsNullOrEmpty(taskDefinition.NodePublicName))
			{
				protocol.AddError(
					String.Format("Коллекция userTasksDefinition отправителя {0} не может содержать элементы с пустым атрибутом nodePublicName.", sender.Name));
			}

			if (!LengthValidator.LengthIsCorrect(taskDefinition.NodePublicName, 256))
			{
				protocol.AddError(
					String.Format("Длина значения атрибута nodePublicName задачи {0} не должно превышать {1} символов. (Отправитель: {2})",
					taskDefinition.Name, 256, sender.Name));
			}
		}
        #endregion Methods
    }
}
