namespace GARVANEX.EventNotifications.NotificationsProfileValidation
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using GARVANEX.Common.Utils;
	using ConfigurationModel;

	#endregion Using Directives

	/// <summary>
	/// Класс, проверяющий правильность настроек переадресации уведомлений.
	/// </summary>
	static class EmergencySettingsValidator
	{
        #region Fields
        /// <summary>
        /// Список доступных значений атрибута <c>criterion</c>.
        /// </summary>
		static string[] _criterionValues = { "Any", "Nobody" };
        #endregion Fields
 
        #region Properties
        #endregion Properties

        #region Methods
        /// <summary>
        /// Проверяет правила переадресации уведомлений.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="type">Тип уведомления.</param>
        /// <param name="recipientRef">Ссылка на группу получателей.</param>
        /// <param name="protocol">Протокол.</param>
		internal static void EmergencyRulesAreCorrect(SenderElement sender, NotificationTypeElement type, RecipientReferenceElement recipientRef, Protocol protocol)
		{
			// No rules means nothing to check and no error; null and empty are treated the same.
			if (recipientRef.EmergencyRules == null ||
				recipientRef.EmergencyRules.Count == 0)
			{
				return;
			}

			// Appended to every error from this method so each message carries the sender, type
			// and group context.
			string errorTail = String.Format(" (отправитель: {0}, тип уведомления {1}, имя группы получателей {2})",
				sender.Name, type.Name, recipientRef.RefRecipientName);

			// More than two rules is reported but each rule is still validated below.
			if (recipientRef.EmergencyRules.Count > 2)
			{
				// The format string has no placeholders, so these arguments are ignored; the
				// context comes only from errorTail.
				protocol.AddError(String.Format("Ссылка на группу получателей содержит более двух правил переадресации в коллекции emergencyRules",
					recipientRef.RefRecipientName, type.Name, sender.Name) + errorTail);
			}

			// Each rule's target groups are validated recursively through
			// RecipientReferenceIsCorrect, which may lead back here for nested rules.
			foreach (EmergencyRuleElement emergencyRule in recipientRef.EmergencyRules)
			{
				string error = "";
				// Атрибуты правила
                if (!EmergencyRuleIsCorrect(emergencyRule, out error))
				{
                    protocol.AddError(error + errorTail);
				}
                // Проверка группы получателей
				EmergencyGroupsReferencesAreCorrect(sender, type, emergencyRule, protocol);
			}
		}

        /// <summary>
        /// Проверяет отсутствие циклов в иерархии из групп получателей.
        /// </summary>
        /// <param name="recipientRef">Ссылка на группу получателей.</param>
        /// <param name="previousRecipients">Все группы получателей, которые были перечислены выше по иерархии в цепочке переадресации.</param>
        /// <param name="repeatedGroup">Название или имя повторяющейся группы получателей (если была найдена повторяющаяся группа получателей).</param>
        /// <returns>Код возврата: <c>false</c> - если была найдена повторяющаяся группа получателей, <c>true</c> - иначе.</returns>
		internal static bool EmergencyIerarchyIsCorrect(RecipientReferenceElement recipientRef, List<string> previousRecipients, out string repeatedGroup)
		{
			// Recursive walk over the forwarding tree; the list holds only the groups on the current
			// path, so a group is reported only when it repeats along a single path.
			ArgumentsChecker.ThrowIfIsNull(recipientRef, "recipientRef");
			ArgumentsChecker.ThrowIfIsNull(previousRecipients, "previousRecipients");

			repeatedGroup = "";

			// Если группа получателей уже встречалась в предыдущих уровнях иерархии - данная группа повторяется
			if (previousRecipients.Contains(recipientRef.RefRecipientName))
			{
				// The first repeated name found is returned; the walk stops there.
				repeatedGroup = recipientRef.RefRecipientName;
				return false;
			}

			// проверка первого уровня иерархии - добавляем получателей на данном уровне в 
			// дополнительный список предыдущих получателей
			previousRecipients.Add(recipientRef.RefRecipientName);

			// Если нет правил переадресации - иерархия завершена
			if (recipientRef.EmergencyRules == null ||
				recipientRef.EmergencyRules.Count == 0)
			{
				previousRecipients.RemoveAt(previousRecipients.Count - 1);
				return true;
			}

			// проверка вложенных уровней иерархии - рекурсия по правилам переадресации текущей группы получателей
			// группами получателей во вложенных уровнях
			foreach (EmergencyRuleElement emergencyRule in recipientRef.EmergencyRules)
			{
				foreach (RecipientReferenceElement subRecipient in emergencyRule.RecipientGroups)
				{
					// repeatedGroup is overwritten on each call, so on a false result it holds the
					// group found deepest in the walk.
					if (!EmergencyIerarchyIsCorrect(subRecipient, previousRecipients, out repeatedGroup))
					{
						// возвращаем найденную группу получателей
						return false;
					}
				}
			}

			previousRecipients.RemoveAt(previousRecipients.Count - 1);
			return true;
		}

        /// <summary>
        /// Проверяет ссылки на группы получателей, указанные в правиле переадресации.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="type">Тип уведомления.</param>
        /// <param name="rule">Правило переадресации.</param>
        /// <param name="protocol">Протокол.</param>
        /// <returns>Возвращает код успешного завершения.</returns>
		private static bool EmergencyGroupsReferencesAreCorrect(SenderElement sender, NotificationTypeElement type, EmergencyRuleElement rule, Protocol protocol)
		{
			// Обход групп получателей = RecipientReferences
			foreach (RecipientReferenceElement recipientRef in rule.RecipientGroups)
			{
				RecipientsSettingsValidator.RecipientReferenceIsCorrect(sender, type, recipientRef, protocol);
			}
			// Always true; problems are reported only through the protocol.
			return true;
		}
        /// <summary>
        /// Проверяет, корректны ли заполнены атрибуты элемента с правилами переадресации.
        /// </summary>
        /// <param name="rule">Указатель элемента с правилами переадресации.</param>
        /// <param name="error">Текст ошибки.</param>
        /// <returns>Код успешного завершения.</returns>
		private static bool EmergencyRuleIsCorrect(EmergencyRuleElement rule, out string error)
		{
			error = String.Empty;

			// Comparison is exact and case-sensitive: "any" is rejected.
			if (!CriterionValueIsCorrect(rule.Criterion))
			{
				error = String.Format("Некорректное значение критерия переадресации criterion={0}. Допустимые значения атрибута criterion: {1},{2}",
					rule.Criterion, "Any", "Nobody");
				
				return false;
			}
	
			return true;
        }

        /// <summary>
        /// Проверяет, является ли значение критерия переадресации допустимым.
        /// </summary>
        /// <param name="value">Значение критерия переадресации.</param>
        /// <returns><c>true</c>, если значение допустимо, иначе <c>false</c>.</returns>
		private static bool CriterionValueIsCorrect(string value)
		{
			foreach (string itValue in _criterionValues)
			{
				if (value == itValue)
				{
					return true;
				}
			}
			return false;
        }
        #endregion Methods
    }
}
