/*
 * Forwards window lifecycle events (load, activate, deactivate, before-closing, child-closed,
 * closing, closed, unload) to the subscribers attached to a window. GetSubscribers finds them on
 * the window's smart part, and each event method calls the subscribers in turn, each inside its
 * own try/catch. A failing handler is wrapped in UcSubsystemUnhandledException and passed to the
 * exception policy service. That service decides whether the error is rethrown, which stops the
 * remaining subscribers, or swallowed, which lets the loop go on. Most event methods are virtual
 * so derived publishers can change them; OnClosed and OnUnload are not.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Exceptions;
using CommonComponents.Tasks;
using CommonComponents.Uc.Infrastructure.Interface;
using System.Diagnostics;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using System.ComponentModel;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
	public class WindowEventsPublicatorBase : IWindowEventsPublicatorInternal
	{
		/// <summary>
		/// Required; the constructor rejects null because every event method calls it when a
		/// handler throws.
		/// </summary>
		private IUcExceptionPolicyInternalService exceptionPolicy;

		public WindowEventsPublicatorBase(
			IUcExceptionPolicyInternalService exceptionPolicy)
		{
			if (exceptionPolicy == null)
				throw new ArgumentNullException("exceptionPolicy");
			this.exceptionPolicy = exceptionPolicy;
		}

		public IEnumerable<IWindowEventsSubscriber> GetSubscribers(IWindowInfo windowInfo)
		{
			// The cast requires the concrete WindowInfo type; any other IWindowInfo implementation
			// throws InvalidCastException. As an iterator, this body runs only when enumeration
			// starts, so that exception surfaces in the caller's foreach.
			WindowInfo window = (WindowInfo) windowInfo;

			// The smart part itself is yielded first if it implements the subscriber interface.
			IWindowEventsSubscriber subscriber = window.SmartPart as IWindowEventsSubscriber;
			if (subscriber != null)
				yield return subscriber;

			ISmartPartInfoProvider spiProvider = window.SmartPart as ISmartPartInfoProvider;
			if (spiProvider != null)
			{
				// A second subscriber may come from the smart part's info provider. Both are
				// yielded without checking whether they are the same object.
				subscriber = spiProvider.GetSmartPartInfo(typeof(IWindowEventsSubscriber)) as IWindowEventsSubscriber;
				if (subscriber != null)
					yield return subscriber;
			}
		}

		public virtual void OnLoad(IWindowInfo windowInfo)
		{
			Trace.WriteLine(string.Format("WindowEventsPublicator Window Id=[{0}] Event:[{1}]",
					windowInfo.Id, "OnShow"));

			foreach (IWindowEventsSubscriber subscriber in GetSubscribers(windowInfo))
			{
				try
				{
					subscriber.OnLoad();
				}
				catch (Exception ex)
				{
					// The wrapper carries the window's subsystem, an event name, a message naming
					// the window title and the stage, and the original exception as its inner
					// exception.
					Exception resultEx = new UcSubsystemUnhandledException(windowInfo.SubsystemInfo,
						"ExceptionEventName: UnifiedClient.WindowOnLoad",
						string.Format("Ошибка обработчика события {1} окна с именем [{0}].", 
							windowInfo.WindowTitle, "загрузки"), ex);

					// A true result means rethrow. The out value, which reuses ex, is either null,
					// so the original is rethrown with its stack via throw, or a replacement that
					// is thrown instead. A false result swallows the error, and the loop moves on
					// to the next subscriber.
					if (exceptionPolicy.HandleException(resultEx, "ExceptionPolicyName: UnifiedClient.SubsystemWindowWorking", out ex))
					{
						if (ex == null) 
							throw;
						throw ex;
					}
				}
			}
		}

		public virtual void OnActivate(IWindowInfo windowInfo)
		{
			Trace.WriteLine(string.Format("WindowEventsPublicator Window Id=[{0}] Event:[{1}]",
					windowInfo.Id, "OnActivate"));

			foreach (IWindowEventsSubscriber subscriber in GetSubscribers(windowInfo))
			{
				try
				{
					subscriber.OnActivate();
				}
				catch (Exception ex)
				{
					Exception resultEx = new UcSubsystemUnhandledException(windowInfo.SubsystemInfo,
						"ExceptionEventName: UnifiedClient.WindowOnActivate",
						string.Format("Ошибка обработчика события {1} окна с именем [{0}].",
							windowInfo.WindowTitle, "активации"), ex);

					if (exceptionPolicy.HandleException(resultEx, "ExceptionPolicyName: UnifiedClient.SubsystemWindowWorking", out ex))
					{
						if (ex == null)
							throw;
						throw ex;
					}
				}
			}
		}

		public virtual void OnDeactivate(IWindowInfo windowInfo)
		{
			Trace.WriteLine(string.Format("WindowEventsPublicator Window Id=[{0}] Event:[{1}]",
					windowInfo.Id, "OnDeactivate"));

			foreach (IWindowEventsSubscriber subscriber in GetSubscribers(windowInfo))
			{
				try
				{
					subscriber.OnDeactivate();
				}
				catch (Exception ex)
				{
					Exception resultEx = new UcSubsystemUnhandledException(windowInfo.SubsystemInfo,
						"ExceptionEventName: UnifiedClient.WindowOnDeactivate",
						string.Format("Ошибка обработчика события {1} окна с именем [{0}].",
							windowInfo.WindowTitle, "деактивации"), ex);

					if (exceptionPolicy.HandleException(resultEx, "ExceptionPolicyName: UnifiedClient.SubsystemWindowWorking", out ex))
					{
						if (ex == null)
							throw;
						throw ex;
					}
				}
			}
		}

		public virtual void OnBeforeClosing(IWindowInfo windowInfo, WindowCloseContextBase closeContext, CancelEventArgs eventArgs)
		{
			Trace.WriteLine(string.Format("WindowEventsPublicator Window Id=[{0}] Event:[{1}]",
					windowInfo.Id, "OnBeforeClosing"));

			foreach (IWindowEventsSubscriber subscriber in GetSubscribers(windowInfo))
			{
				try
				{
					// Every subscriber receives the same CancelEventArgs, so each sees Cancel as
					// the earlier ones left it; the loop does not stop once Cancel is true.
					subscriber.OnBeforeClosing(closeContext, eventArgs);
				}
				catch (Exception ex)
				{
					Exception resultEx = new UcSubsystemUnhandledException(windowInfo.SubsystemInfo,
						"ExceptionEventName: UnifiedClient.WindowOnBeforeClosing",
						string.Format("Ошибка обработчика события {1} окна с именем [{0}].",
							windowInfo.WindowTitle, "начала закрытия"), ex);

					if (exceptionPolicy.HandleException(resultEx, "ExceptionPolicyName: UnifiedClient.SubsystemWindowWorking", out ex))
					{
						if (ex == null)
							throw;
						throw ex;
					}
				}
			}
		}

		public virtual void OnChildClosed(IWindowInfo windowInfo, IWindowInfo childWindowInfo, WindowCloseContextBase closeContext)
		{
			// childWindowInfo is used only in this trace; the subscribers notified belong to the
			// parent window.
			Trace.WriteLine(string.Format("WindowEventsPublicator Window=[{0}] ChildWindow Id=[{1}] Event:[{2}]",
					windowInfo.Id, childWindowInfo.Id, "OnChildClosed"));

			foreach (IWindowEventsSubscriber subscriber in GetSubscribers(windowInfo))
			{
				try
				{
					subscriber.OnChildClosed(closeContext);
				}
				catch (Exception ex)
				{
					Exception resultEx = new UcSubsystemUnhandledException(windowInfo.SubsystemInfo,
						"ExceptionEventName: UnifiedClient.WindowOnChildClosed",
						string.Format("Ошибка обработчика события {1} окна с именем [{0}].",
							windowInfo.WindowTitle, "закрытия дочернего окна"), ex);

					if (exceptionPolicy.HandleException(resultEx, "ExceptionPolicyName: UnifiedClient.SubsystemWindowWorking", out ex))
					{
						if (ex == null)
							throw;
						throw ex;
					}
				}
			}
		}

		public virtual void OnClosing(IWindowInfo windowInfo, WindowCloseContextBase closeContext, CancelEventArgs eventArgs)
		{
			Trace.WriteLine(string.Format("WindowEventsPublicator Window Id=[{0}] Event:[{1}]",
					windowInfo.Id, "OnClosing"));

			foreach (IWindowEventsSubscriber subscriber in GetSubscribers(windowInfo))
			{
				try
				{
					subscriber.OnClosing(closeContext, eventArgs);
				}
				catch (Exception ex)
				{
					Exception resultEx = new UcSubsystemUnhandledException(windowInfo.SubsystemInfo,
						"ExceptionEventName: UnifiedClient.WindowOnClosing",
						string.Format("Ошибка обработчика события {1} окна с именем [{0}].",
							windowInfo.WindowTitle, "закрытия"), ex);

					if (exceptionPolicy.HandleException(resultEx, "ExceptionPolicyName: UnifiedClient.SubsystemWindowWorking", out ex))
					{
						if (ex == null)
							throw;
						throw ex;
					}
				}
			}
		}

		public void OnClosed(IWindowInfo windowInfo, WindowCloseContextBase closeContext)
		{
			Trace.WriteLine(string.Format("WindowEventsPublicator Window Id=[{0}] Event:[{1}]",
					windowInfo.Id, "OnClosed"));

			foreach (IWindowEventsSubscriber subscriber in GetSubscribers(windowInfo))
			{
				try
				{
					subscriber.OnClosed(closeContext);
				}
				catch (Exception ex)
				{
					Exception resultEx = new UcSubsystemUnhandledException(windowInfo.SubsystemInfo,
						"ExceptionEventName: UnifiedClient.WindowOnClosed",
						string.Format("Ошибка обработчика события {1} окна с именем [{0}].",
							windowInfo.WindowTitle, "закрытия"), ex);

					if (exceptionPolicy.HandleException(resultEx, "ExceptionPolicyName: UnifiedClient.SubsystemWindowWorking", out ex))
					{
						if (ex == null)
							throw;
						throw ex;
					}
				}
			}
		}

		public void OnUnload(Guid id, IEnumerable<IWindowEventsSubscriber> subscribers)
		{
			// Takes the window id and the subscriber list directly instead of an IWindowInfo, so
			// it works from whatever the caller collected.
			if (subscribers == null) throw new ArgumentNullException("subscribers");

			Trace.WriteLine(string.Format("WindowEventsPublicator Window Id=[{0}] Event:[{1}]",
					id, "OnUnload"));

			foreach (IWindowEventsSubscriber subscriber in subscribers)
			{
				try
				{
					subscriber.OnUnload();
				}
				catch (Exception ex)
				{
					// No window info is available here, so the wrapper gets a null subsystem
					// context and an empty message.
					Exception resultEx = new UcSubsystemUnhandledException((SubsystemInstanceInfoContext) null,
						"ExceptionEventName: UnifiedClient.WindowOnUnload",
						string.Empty, ex);

					if (exceptionPolicy.HandleException(resultEx, "ExceptionPolicyName: UnifiedClient.SubsystemWindowWorking", out ex))
					{
						if (ex == null)
							throw;
						throw ex;
					}
				}
			}
		}
	}
}
