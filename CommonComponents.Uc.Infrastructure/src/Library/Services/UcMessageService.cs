/*
 * Dispatches a message to every IUcMessageProvider found from the work item upward that reports
 * support for it, in ascending Priority order. The category-specific methods stamp their category
 * on the caller's message object before the same dispatch, so that object stays changed
 * afterwards. For a question, the answer is read back from the message once all providers have
 * run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{

	internal class UcMessageService : IUcMessageService
	{
		#region Constructors

		[InjectionConstructor]
		public UcMessageService(WorkItem workItem)
		{
			this.workItem = workItem;
		}

		#endregion

		#region Fields

		/// <summary>
		/// The work item is injected by the constructor, and its providers are searched anew on
		/// every Show call.
		/// </summary>
		private WorkItem workItem;

		/// <summary>
		/// Показ сообщений любых типов
		/// </summary>
		/// <param name="message">Контекст сообщения</param>
		public void Show(MessageInfoContext message)
		{
			if (message == null)
			{
				throw new System.ArgumentNullException("message");
			}
			List<IUcMessageProvider> listAllProvider = new System.Collections.Generic.List<IUcMessageProvider>();

            // SearchMode.Up also takes in providers registered on parent work items. Providers
            // that do not support the message are dropped, and if none remain, nothing is shown
            // and no error is raised.
            foreach (IUcMessageProvider item in workItem.Providers.GetProviders<IUcMessageProvider>(SearchMode.Up))
            {
                if (item.CheckSupportMessage(message))
                {
                    listAllProvider.Add(item);
                }                    
			}
			// Lower Priority values go first: with priorities 5 and 2, the provider with 2 shows
			// first. List.Sort is not stable, so providers with equal priority have no fixed
			// order.
			listAllProvider.Sort(delegate(IUcMessageProvider a, IUcMessageProvider b)
			{
				return a.Priority - b.Priority;
			});

			foreach (IUcMessageProvider provider in listAllProvider)
			{
				provider.Show(message);
			}
			return;
		}

		/// <summary>
		/// Показ информационного сообщения
		/// </summary>
		/// <param name="message">Контекст сообщения</param>
		public void ShowInfo(MessageInfoContext message)
		{
			if (message == null)
			{
				throw new System.ArgumentNullException("message");
			}
			message.Category = MessageCategory.Info;
			Show(message);
		}

		/// <summary>
		/// Показ сообщения с восклицательным знаком
		/// </summary>
		/// <param name="message">Контекст сообщения</param>
		public void ShowExclamation(MessageInfoContext message)
		{
			if (message == null)
			{
				throw new System.ArgumentNullException("message");
			}
			message.Category = MessageCategory.Exclamation;
			Show(message);
		}

		/// <summary>
		/// Показ сообщения об ошибке
		/// </summary>
		/// <param name="message">Контекст сообщения</param>
		public void ShowError(MessageInfoContext message)
		{
			if (message == null)
			{
				throw new System.ArgumentNullException("message");
			}
			message.Category = MessageCategory.Error;
			Show(message);
		}

		/// <summary>
		/// Показ сообщения с вопросом
		/// </summary>
		/// <param name="message">Контекст сообщения</param>
		/// <returns>Возвращает результат, который использует <see cref="DialogResult"/></returns>
		public DialogResult ShowQuestion(MessageInfoContext message)
		{
			if (message == null)
			{
				throw new System.ArgumentNullException("message");
			}
			message.Category = MessageCategory.Question;
			Show(message);
			// The answer comes only from the message, so a provider has to store it there.
			// Otherwise whatever DialogResult the message already held is returned.
			return message.DialogResult;
		}

		#endregion
	}
}
