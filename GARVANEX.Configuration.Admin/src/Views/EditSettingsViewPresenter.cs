/*
 * Wraps each call that the changeset editing window makes to the remote configuration admin
 * service. Every method goes through Call, which opens a new CommunicationAgent for that one call,
 * runs the lambda on its proxy and then disposes the agent. A failure is logged with the event
 * template that the calling method chooses and is then rethrown, so the window still receives the
 * exception. Methods that return nothing wrap their call in a lambda that returns true, so the
 * single generic helper serves them as well.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Instrumentation;
using CommonComponents.Uc.Infrastructure.Interface;
using GARVANEX.Common.Communication;
using GARVANEX.Configuration.Admin.Properties;
using GARVANEX.Configuration.Admin.Services;
using GARVANEX.Configuration.Server.Admin;

namespace GARVANEX.Configuration.Admin.Views
{
	/// <summary>
	/// Обращения окна наборов изменений к серверу администрирования конфигурации; ошибки пишутся в журнал
	/// и передаются вызывающему.
	/// </summary>
	public class EditSettingsViewPresenter : Presenter<EditSettingsView>
	{
		internal AllowedOperationsService AllowedOperationsService
		{
			// Passing true asks the WorkItem's service collection to insist that the service
			// exists, rather than quietly returning null.
			get { return WorkItem.Services.Get<AllowedOperationsService>(true); }
		}

		/// <summary>
		/// The new modifier re-exposes the base CloseView as internal, so code in this assembly can
		/// close the view.
		/// </summary>
		internal new void CloseView()
		{
			base.CloseView();
		}

		internal List<ChangesetInfo> GetChangesets()
		{
			return Call(s => s.GetChangesets(), ConfigurationLoggingEvents.ContextsAndChangesetsInitializeError);
		}

		internal Changeset GetChangeset(Guid id)
		{
			return Call(s => s.GetChangeset(id), ConfigurationLoggingEvents.ContextsAndChangesetsInitializeError);
		}

		internal void SaveChangeset(Changeset changeset)
		{
			Call(s => { s.SaveChangeset(changeset.Id, changeset.Contexts, changeset.Values); return true; }, ConfigurationLoggingEvents.ApplyConfigurationChangesetError);
		}

		internal bool IsChangesetReadyToApply(Guid id, out string reason)
		{
			// A lambda cannot capture an out parameter, so the reason goes through this local and
			// is copied out after Call returns.
			string r = null;
			bool ready = Call(s => s.IsChangesetReadyToApply(id, out r), ConfigurationLoggingEvents.GetConfigurationChangesetReadyToApplyError);
			reason = r;
			return ready;
		}

		internal void ApplyChangeset(Guid id)
		{
			Call(s => { s.ApplyChangeset(id); return true; }, ConfigurationLoggingEvents.ApplyConfigurationChangesetError);
		}

		private static T Call<T>(Func<IRemoteConfigurationAdminService, T> call, LogEntryTemplate errorTemplate)
		{
			try
			{
				// The using block disposes the agent before the result leaves the method, and also
				// when the call throws.
				using (var communicationAgent = new CommunicationAgent<IRemoteConfigurationAdminService>(Resources.CommunicationContextName))
				{
					return call(communicationAgent.Proxy);
				}
			}
			catch (Exception exc)
			{
				Logger.Write(new LogEntry(errorTemplate) { Message = exc.Message }.AddMethodName().AddException(exc, true));
				// A bare throw keeps the original exception and its stack trace after logging.
				throw;
			}
		}
	}
}
