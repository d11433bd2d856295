/*
 * Hosts the application's main window, a form whose client area is filled by one deck workspace.
 * It keeps its own size and maximized state in a registered options context, routes Ctrl+Tab and
 * Ctrl+F4 to the command and window-tree services, and coordinates shutdown. The constructor
 * builds the options after the designer layout, so default values come from the designer size, and
 * move and resize events keep the values current. On closing, open windows are asked to close
 * first, then closing subscribers are notified, options are saved, and search and navigation-tree
 * providers are unregistered. The first Shown event raises a started strategy event on the host.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Playlist;
using CommonComponents.Uc.Infrastructure.Interface.Commands;
using System.Diagnostics;
using CommonComponents.GenericHost;
using CommonComponents.Uc.Infrastructure.Interface;
using System.Drawing;
using System.Collections.Generic;
using Microsoft.Practices.ObjectBuilder;
using CommonComponents.ExceptionHandling;
using CommonComponents.Uc.Infrastructure.Library.Resources;
using System.Resources;
using CommonComponents.Uc.Infrastructure.Library.Properties;
using CommonComponents.Uc.Infrastructure.Interface.DocTemplates;

namespace CommonComponents.Uc.Infrastructure.Shell {
	/// <summary>
	/// The main form for the application.
	/// </summary>
	public class ShellForm : Form {
		#region Consts

		/// <summary>
		/// Keys of the option items added in InitializeOptions; every GetOptionValue and
		/// SetOptionValue call must use the same key as the AddDefault that created the item.
		/// </summary>
		private const string OptionUseLastSaveStateName = "UseLastSaveState";
		private const string OptionFormWindowStateMaximizedName = "FormWindowState.Maximized";
		private const string OptionFormWindowStateMaximizedOnStartName = "FormWindowState.MaximizedOnStart";
		/// <summary>
		/// Used as the options context name given to Read and Save, and as the form's Name and Text
		/// in InitializeComponent.
		/// </summary>
		private const string OptionsShellFormName = "ShellForm";
		private const string OptionWindowXName = "X";
		private const string OptionWindowYName = "Y";
		private const string OptionWindowWidthName = "Width";
		private const string OptionWindowHeightName = "Height";

		#endregion

		#region Fields

		private WorkItem rootWorkItem;
        private IUcOptionsPrivateService optionsService;
        /// <summary>
        /// Set in InitializeOptions and set back to null during closing; the move and resize
        /// handlers test for null so they stop writing once closing has begun.
        /// </summary>
        private OptionsDataContextBase options;

		private IContainer components;
		private DeckWorkspace _layoutWorkspace;

		#endregion

        #region Constructor
        
        /// <summary>
        /// The order matters: the layout is built first, then the options are read and applied, and
        /// only then are the handlers attached, so applying the stored size does not fire them.
        /// </summary>
        public ShellForm(WorkItem rootWorkItem, IUcOptionsPrivateService optionsService) {
            this.rootWorkItem = rootWorkItem;
            this.optionsService = optionsService;

			// Must run before InitializeOptions, because the hidden option defaults read the Size,
			// Location and WindowState that the designer code sets here.
			InitializeComponent();

            InitializeOptions();

			// Replaces the name the designer gave the workspace.
			this._layoutWorkspace.Name = "LayoutWorkspace";

			// Lets the form receive key presses before the focused child control does, which
			// ShellForm_KeyDown needs in order to catch Ctrl+Tab and Ctrl+F4.
			this.KeyPreview = true;

			this.FormClosing += new FormClosingEventHandler(ShellForm_FormClosing);
			this.KeyDown += new KeyEventHandler(ShellForm_KeyDown);

			this.ResizeEnd += new EventHandler(ShellForm_ResizeEnd);
			this.LocationChanged += new EventHandler(ShellForm_LocationChanged);
		}

		void InitializeOptions() {
			options =
				new OptionsDataContextBase(
					OptionsShellFormName, Library.Properties.Resources.Str_ShellOptionsUfName, Library.Properties.Resources.Str_ShellOptionsDescription
				);

			options.AddDefault(
				new BoolDefaultOptionItem(
					OptionUseLastSaveStateName, "Сохранять размер окна", Library.Properties.Resources.Str_ShellOptionUseLastSaveStateDescription,
					true
				)
			);
			options.AddDefault(
				new BoolDefaultOptionItem(
					OptionFormWindowStateMaximizedOnStartName, "Окно ЕКП на весь экран", Library.Properties.Resources.Str_ShellOptionWindowStateMaximizedOnStartNameDescription,
					true, OptionEditorSettings.DefaultOption
				)
			);
			// Hidden items take the form's current values as defaults, so with nothing stored the
			// restore below sets the designer size again.
			options.AddDefault(
				new BoolDefaultOptionItem(
					OptionFormWindowStateMaximizedName, "[auto] Окно ЕКП на весь экран.", Library.Properties.Resources.Str_ShellOptionWindowStateMaximizedDescription,
					WindowState == FormWindowState.Maximized, OptionEditorSettings.HiddenOption
				)
			);
			options.AddDefault(
				new IntDefaultOptionItem(
					OptionWindowXName, "[auto] Х - позиция окна", Library.Properties.Resources.Str_ShellOptionWindowXPositionDescription,
					Location.X, OptionEditorSettings.HiddenOption
				)
			);
			options.AddDefault(
				new IntDefaultOptionItem(
					OptionWindowYName, "[auto] Y - позиция окна", Library.Properties.Resources.Str_ShellOptionWindowYPositionDescription,
					Location.Y, OptionEditorSettings.HiddenOption
				)
			);
			options.AddDefault(
				new IntDefaultOptionItem(
					OptionWindowWidthName, "[auto] Ширина окна", Library.Properties.Resources.Str_ShellOptionWindowWidthDescription,
					Size.Width, OptionEditorSettings.HiddenOption
				)
			);
			options.AddDefault(
				new IntDefaultOptionItem(
					OptionWindowHeightName, "[auto] Высота окна", Library.Properties.Resources.Str_ShellOptionWindowHeghtDescription,
					Size.Height, OptionEditorSettings.HiddenOption
				)
			);

			// The context is registered before Read and Save, which look it up by options.Name.
			optionsService.AddDataContext(options);

			Stopwatch timer = Stopwatch.StartNew();

			try {
				// Any exception from reading is swallowed, so startup continues with whatever
				// values the context holds.
				optionsService.Read(options.Name);
			}
			catch { }

			// эти записи делают считывание более надёжным, когда
			// были изменены определения элементов
			// удаляем всё, что считали не так и добавляем по умолчанию новое
			optionsService.Save(options.Name);

			timer.Stop();

			// Example: UseLastSaveState true, MaximizedOnStart false, Maximized false, Width 1024
			// and Height 768 make the form 1024 by 768. If UseLastSaveState is false, the form
			// keeps the designer size.
			if (options.GetOptionValue<bool>(OptionUseLastSaveStateName)) {
				if (options.GetOptionValue<bool>(OptionFormWindowStateMaximizedOnStartName)) {
					this.WindowState = FormWindowState.Maximized;

				} else {
					if (options.GetOptionValue<bool>(OptionFormWindowStateMaximizedName)) {
						this.WindowState = FormWindowState.Maximized;

					} else {
						var size = new Size(options.GetOptionValue<int>(OptionWindowWidthName), options.GetOptionValue<int>(OptionWindowHeightName));

						Size = size;
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Copies the new position into the options on every move while UseLastSaveState is on.
		/// </summary>
		void ShellForm_LocationChanged(object sender, EventArgs e) {
			if (options != null && options.GetOptionValue<bool>(OptionUseLastSaveStateName)) {
				options.SetOptionValue(OptionWindowXName, Location.X);
				options.SetOptionValue(OptionWindowYName, Location.Y);
			}
		}

		/// <summary>
		/// Fires once the user finishes dragging a move or resize, and stores both the position and
		/// the size.
		/// </summary>
		void ShellForm_ResizeEnd(object sender, EventArgs e) {
			if (options != null && options.GetOptionValue<bool>(OptionUseLastSaveStateName)) {
				options.SetOptionValue(OptionWindowXName, Location.X);
				options.SetOptionValue(OptionWindowYName, Location.Y);
				options.SetOptionValue(OptionWindowWidthName, Size.Width);
				options.SetOptionValue(OptionWindowHeightName, Size.Height);
			}
		}

		/// <summary>
		/// The two shortcuts are checked independently. Ctrl+Tab runs the windows-tree command as
		/// an "onclick" with an empty data context, and nothing happens if the command service is
		/// not registered.
		/// </summary>
		void ShellForm_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Tab && e.Control) {
				IUcCommandService cmdService = rootWorkItem.Services.Get<IUcCommandService>(false);
				if (cmdService != null) {
					CommandNode cmdNode = cmdService.GetCommandNode(rootWorkItem, "command: UnifiedClient.CAI.Interface.UcShowWindowsTreeWindow");

					IDataContext cntx = new DataContext();
					DataContextHelper helper = new DataContextHelper(cntx);

					cmdService.ExecuteCommand(this, new CommandNodeEventArgs("onclick", cmdNode, helper.InternalContext));
				}
			}

			// Ctrl+F4 closes only the active window, reporting the user as originator; with no
			// active window nothing happens.
			if (e.KeyCode == Keys.F4 && e.Control) {
				IWindowsTreeService wndSrv = rootWorkItem.Services.Get<IWindowsTreeService>(false);
				if (wndSrv != null) {
					var wndClsCntx = new WindowCloseContextBase(WindowCloseReason.FormCloseMethod, WindowCloseOriginator.User);

                    IWindowInfo activeWndInfo;
					if (wndSrv.TryGetActiveWindow(out activeWndInfo)) {
						wndSrv.TryCloseWindow(activeWndInfo, wndClsCntx);
					}
				}
			}
        }

		/// <summary>
		/// Shutdown stops early when the window service or a subscriber cancels. Options are saved
		/// and providers unregistered only if closing goes ahead.
		/// </summary>
		void ShellForm_FormClosing(object sender, FormClosingEventArgs e) {
			if (rootWorkItem != null) {
				IWindowsTreeService wndService = rootWorkItem.Services.Get<IWindowsTreeService>(false);
                IUcExceptionPolicyInternalService excptPolService = (rootWorkItem.Services.Get<IUcExceptionPolicyInternalService>(false) as IUcExceptionPolicyInternalService);

				WindowCloseOriginator acc = (WindowCloseOriginator)(-1);
				WindowCloseReason reason = (WindowCloseReason)(-1);

				// Exit calls, Task Manager and Windows shutdown count as catastrophic. Any other
				// reason, including the user closing the form, closes the application (the window
				// service refuses None).
				if (e.CloseReason == CloseReason.ApplicationExitCall || 
					e.CloseReason == CloseReason.TaskManagerClosing ||
					e.CloseReason == CloseReason.WindowsShutDown) {

					reason = WindowCloseReason.CatastrophicFailure;
				}
				else {
					reason = WindowCloseReason.CloseApplication;
				}

				// Only a user close counts as user-originated; every other CloseReason is reported
				// as coming from the application.
				if (e.CloseReason == CloseReason.UserClosing) {
					acc = WindowCloseOriginator.User;
				}
				else {
					acc = WindowCloseOriginator.Application;
				}

				// Without a window service, e.Cancel keeps the value it arrived with.
				if (wndService != null) {
					e.Cancel = !wndService.TryCloseWindows(reason, acc);
				}

				if (e.Cancel) {
					return;
				}

				IEnumerable<IUnifiedClientApplicationClosingSubscriber> subs =
					rootWorkItem.Items.FindByType<IUnifiedClientApplicationClosingSubscriber>();

				// A subscriber exception goes to the exception policy. If the policy returns true,
				// the original exception or its replacement is thrown. If it returns false, the
				// exception is dropped and the next subscriber runs. Without a policy service, the
				// exception is always rethrown.
				foreach (IUnifiedClientApplicationClosingSubscriber sub in subs) {
					try {
						sub.ApplicationClosing(reason, acc, e);
					}
					catch (Exception ex) {
						if (excptPolService != null) {
							var npEx = new UcUnhandledException("Ошибка завершения работы системной компоненты ЕКП.", ex);
							Exception outEx;
							if (excptPolService.HandleException(npEx, "ExceptionPolicyName: UnifiedClient.Self", out outEx)) {
								if (outEx == null) {
									throw;
								}
								else {
									throw outEx;
								}
							}
						}
						else {
							throw;
						}
					}
				}

				// Subscribers receive e and may set Cancel, which stops the saving and
				// unregistering below.
				if (e.Cancel) {
					return;
				}
			}

			// The maximized state is recorded only at close, because the move and resize handlers
			// do not track it.
			if (options != null && options.GetOptionValue<bool>(OptionUseLastSaveStateName)) {
				options.SetOptionValue(OptionFormWindowStateMaximizedName, WindowState == FormWindowState.Maximized);
			}

			// From here on, LocationChanged and ResizeEnd events raised while closing no longer
			// write options.
			options = null;

			try {
				// Save errors are ignored so that closing and provider cleanup still happen.
				optionsService.Save();
			}
			catch { }

			// отключение поставщиков
			{
				ISearchInternalService searchSrv = rootWorkItem.Services.Get<ISearchInternalService>();

				IEnumerable<ISearchProvider> searchProviders =
					rootWorkItem.Providers.GetProviders<ISearchProvider>(SearchMode.Up);

				// Search providers found from the root work item upward are removed from the
				// Guid.Empty registration; the Contains check skips any that are not registered
				// there.
				foreach (ISearchProvider searchProv in searchProviders) {
					if (searchSrv.Contains(Guid.Empty, searchProv)) {
						searchSrv.UnRegister(Guid.Empty, searchProv);
					}
				}
			}

			{
				IEnumerable<INavigationTreeProvider> navTreeProviders =
					rootWorkItem.Providers.GetProviders<INavigationTreeProvider>(SearchMode.Up);

				foreach (INavigationTreeProvider navTreeProv in navTreeProviders) {
					navTreeProv.UnRegister();
				}
			}
		}

		/// <summary>
		/// Shown fires on first display, so the started event is raised once, after the window is
		/// visible.
		/// </summary>
		private void ShellForm_Shown(object sender, EventArgs e) {
			RaiseStartedEvent();
        }

		/// <summary>
		/// Both services come from the global Host rather than the root work item, and a fresh
		/// policy container is passed with the host as target.
		/// </summary>
		private void RaiseStartedEvent() {
			IApplicationHost host = Host.Services.Resolve<IApplicationHost>();
			IStrategyEventService strSrvc = Host.Services.Resolve<IStrategyEventService>();

			IPolicyContainer cont = strSrvc.CreatePolicyContainer();
			strSrvc.ApplyStrategyEvent("Uc.Started", cont, host);
		}

		#region Windows Forms Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && this.components != null) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The Shown handler is attached here, unlike the other handlers, which the constructor
		/// attaches after the options are loaded.
		/// </summary>
		private void InitializeComponent() {
			this._layoutWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
			this.SuspendLayout();
			// 
			// _layoutWorkspace
			// 
			this._layoutWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
			this._layoutWorkspace.Location = new System.Drawing.Point(0, 0);
			this._layoutWorkspace.Name = "_layoutWorkspace";
			this._layoutWorkspace.Size = new System.Drawing.Size(698, 516);
			this._layoutWorkspace.TabIndex = 0;
			this._layoutWorkspace.Text = "_layoutWorkspace";
			// 
			// ShellForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(698, 516);
			this.Controls.Add(this._layoutWorkspace);
			this.KeyPreview = true;
			this.Name = OptionsShellFormName;
			this.Text = OptionsShellFormName;
			this.Shown += new EventHandler(ShellForm_Shown);
			this.ResumeLayout(false);


		}

		#endregion Windows Forms Designer generated code
	}
}
