using System;
using System.Threading;
using System.Collections.Generic;

using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;

using CommonComponents.Uc.Infrastructure.Layout.Services;

using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;

namespace CommonComponents.Uc.Infrastructure.Layout.Providers
{
	/// <summary>
	/// NavigationTreeProvider
	/// Обработчик. Предоставляет возможность отображения навигационных деревьев
	/// </summary>
	public class NavigationTreeProvider : INavigationTreeProvider, INavigationTreeService
	{
		//Ссылка на WorkItem
		private WorkItem _workItem;
		//Ссылка на презентер ScenarioView приложения
		private ScenarioViewPresenter _scenarioViewPresenter;

		//Ссылка на поток, который обновляет деревья в фоне
		private Thread _workerThread;
		//Скинхенд, с помощью которого можно разбудить поток, который обновляет деревья в фоне, если он "спит"
		private ManualResetEvent _threadKickEvent = new ManualResetEvent(false);
		//Скинхенд, с помощью которого можно сказать потоку, который обновляет деревья в фоне, остановиться
		private ManualResetEvent _stopEvent = new ManualResetEvent(false);
		//Переменная для синхронизации создания фонового потока
		private object _workerThread_lock = new object();

		//Очередь операций обновления узлов из фонового потока
		private RefreshOperationsQueue _refreshOperationsQueue = new RefreshOperationsQueue();
		
		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="NavigationTreeProvider"/>
		/// </summary>
		/// <param name="workItem">Рабочий элемент</param>
		[InjectionConstructor]
		public NavigationTreeProvider(WorkItem workItem)
		{
			_workItem = workItem;
		}

		#region Реализация интерфейса INavigationTreeProvider
		/// <summary>
		/// Отобразить дерево "Избранное"
		/// </summary>
		public void ShowFavoritesTree()
		{
			Show<FavoriteView>();
		}

		/// <summary>
		/// Отобразить дерево "Избранное"
		/// Показать панель, корректно отметить переданный узел Node в дереве "Избранное".
		/// </summary>
		/// <param name="node">Отмечаемый узел</param>
		public void ShowFavoritesTree(NavigationNodeContext node)
		{
			if (node == null)
				throw new ArgumentNullException("Контекст навигационного узла node не задан");

			Presenter.SelectFavoriteTreeNode(node);

			Show(Presenter.FavoriteView);
		}

		/// <summary>
		/// Отобразить дерево "Справка"
		/// </summary>
		public void ShowHelpTree()
		{
			Show<HelpView>();
		}

		/// <summary>
		/// Отобразить дерево "Справка"
		/// Показать панель, корректно отметить переданный узел Node в дереве "Справка".
		/// </summary>
		/// <param name="node">Отмечаемый узел</param>
		public void ShowHelpTree(NavigationNodeContext node)
		{
			if (node == null)
				throw new ArgumentNullException("Контекст навигационного узла node не задан");

			Presenter.SelectHelpTreeNode(node);

			Show(Presenter.HelpView);
		}

		/// <summary>
		/// Отобразить дерево "Задачи"
		/// </summary>
		public void ShowTasksTree()
		{
			Show<ScenarioView>();
		}

		/// <summary>
		/// Отобразить дерево "Задачи"
		/// Показать панель, корректно отметить переданный узел Node в дереве "Задачи".
		/// </summary>
		/// <param name="node">Отмечаемый узел</param>
		public void ShowTasksTree(NavigationNodeContext node)
		{
			if (node == null)
				throw new ArgumentNullException("Контекст навигационного узла node не задан");

			Presenter.SelectScenarioTreeNode(node);

			Show(Presenter.ScenarioView);
		}

		/// <summary>
		/// Обновить дерево узлов.
		/// Обновляются все узлы, которые раскрыты в данный момент, начиная с корневого узла fromParnet, для которого вызвана операция
		/// </summary>
		/// <param name="fromParnet">Дерево будет обновлятся, начиная с узла fromParnet</param>
		public void RefreshTree(NavigationNodeContext fromParnet)
		{
			if (fromParnet == null)
				throw new ArgumentNullException("Контекст навигационного узла fromParnet не задан");

			// Double-checked lock: the worker thread is started once, on the first refresh
			// request.
			if (_workerThread == null)
			{
				lock (_workerThread_lock)
				{
					if (_workerThread == null)
					{
						_workerThread = new Thread(WorkerThreadProc);
						_workerThread.Start();
					}
				}
			}

			// The operation is queued before the event is set, so the woken worker finds it; a
			// missed signal is covered by the 5-second wait timeout.
			_refreshOperationsQueue.Add(new QueueOperation(fromParnet));
			_threadKickEvent.Set();
		}
		#endregion Реализация интерфейса INavigationTreeProvider

		#region Вспомогательные методы

		/// <summary>
		/// Получает презентер для отображения деревьев
		/// </summary>
		private ScenarioViewPresenter Presenter
		{
			get
			{
				// Resolved lazily and cached; the first call throws if the ScenarioView or its
				// presenter is not yet available.
				if (_scenarioViewPresenter == null)
				{
					ScenarioView scenarioView = FindView<ScenarioView>();
					if (scenarioView.Presenter == null)
						throw new Exception("Не удалось получить презентер для работы с деревьями ScenarioViewPresenter");

					_scenarioViewPresenter = scenarioView.Presenter;
				}
				return _scenarioViewPresenter;
			}
		}

		/// <summary>
		/// Показывает представление запрошенного типа в соответствующем рабочем пространстве
		/// </summary>
		/// <typeparam name="T">Тип представления</typeparam>
		private void Show<T>()
		{
			T view = FindView<T>();
			// All trees share the task pane workspace, so activating one view replaces the one
			// shown.
			_workItem.Workspaces[Workspaces.TaskpaneWorkspace.ToString()].Activate(view);
		}

		/// <summary>
		/// Показывает переданное представление в соответствующем рабочем пространстве
		/// </summary>
		/// <param name="view">Представление</param>
		private void Show(object view)
		{
			_workItem.Workspaces[Workspaces.TaskpaneWorkspace.ToString()].Activate(view);
		}

		/// <summary>
		/// Получает представление запрошенного типа
		/// </summary>
		/// <typeparam name="T">Тип представления</typeparam>
		/// <returns>Представление определенного типа</returns>
		private T FindView<T>()
		{
			if (_workItem == null)
				throw new Exception("WorkItem не определен");

			ICollection<T> viewsCollection = _workItem.SmartParts.FindByType<T>();

			if (viewsCollection == null || viewsCollection.Count == 0)
				throw new Exception("Не удалось получить представление " + typeof(T).FullName);

			// Exactly one view of each type is expected; none or several is treated as a
			// configuration error.
			if (viewsCollection.Count > 1)
				throw new Exception("Существует более одного представления " + typeof(T).FullName);

			T[] result = new T[1];
			viewsCollection.CopyTo(result, 0);

			return result[0];
		}

		#endregion Вспомогательные методы

		#region Методы фонового обновления дерева

		/// <summary>
		/// Метод, в котором выполняется работа фонового потока.
		/// Ожидает сигнала остановки или пробуждения (либо истечения таймаута) и запускает обновление дерева, если в очереди есть операции.
		/// </summary>
		private void WorkerThreadProc()
		{
			WaitHandle[] objectsToWait = new WaitHandle[] { _stopEvent, _threadKickEvent };

			do
			{
				// Returns every 5000 ms even without a signal, so queued operations skipped while
				// the presenter was busy are retried.
				int result = WaitHandle.WaitAny(objectsToWait, 5000);

				// The stop event is first in the array, so WaitAny reports it ahead of a kick when
				// both are set.
				if (result == (int)ManualResetEvents.StopEvent)
					return;

				if (result == (int)ManualResetEvents.KickEvent || result == (int)WaitHandle.WaitTimeout)
				{
					// Reset before checking the queue so a kick arriving during this pass is kept
					// for the next loop.
					_threadKickEvent.Reset();

					if (_refreshOperationsQueue.ContainsOperations)
					{
						// Only one refresh runs at a time; the operation remains queued until the
						// presenter finishes.
						if (!Presenter.IsRefreshing)
							BeginRefreshTree();
					}
				}
			} while (true);
		}

		/// <summary>
		/// Освобождает ресурсы
		/// </summary>
		public void UnRegister()
		{
			// Only signals the worker; it exits at its next wait and is not joined here.
			_stopEvent.Set();
		}

		/// <summary>
		/// Обновить дерево
		/// </summary>
		private void BeginRefreshTree()
		{
			QueueOperation operation = null;

			// One operation per pass; the next is taken on a later kick or timeout.
			if (_refreshOperationsQueue.TryGetOperation(out operation))
			{
				Presenter.BeginRefresh(operation.Node);
			}
		}
		#endregion Методы фонового обновления дерева

	}
}
