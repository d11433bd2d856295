using System;
using System.Windows.Forms;
using CommonComponents.ExceptionHandling;
using CommonComponents.GenericHost;
using CommonComponents.Uc.Cab.Extension;
using CommonComponents.Uc.Infrastructure.Library;
using CommonComponents.Uc.Shell;
using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Uc.Infrastructure.Shell
{
    /// <summary>
    /// ПРИЛОЖЕНИЕ
    /// </summary>
    public class ShellApplication : SmartClientApplication<WorkItem, ShellForm>
    {
        #region Constructor
        /// <summary>
        /// Конструктор
        /// </summary>
        public ShellApplication() { }
        #endregion Constructor

        #region Main
        /// <summary>
        /// ГЛАВНАЯ ПРОГРАММА
        /// </summary>
        [STAThread]
        public static void Main()
        {           
            // Handlers and the try/catch are set up in RunInReleaseMode, so every startup and
            // runtime error reaches HandleException.
            RunInReleaseMode();
        }

        /// <summary>
        /// ЗАПУСК В ОТЛАДОЧНОМ РЕЖИМЕ
        /// </summary>
        private static void RunInDebugMode()
        {           
            System.Windows.Forms.Application.ThreadException += Application_ThreadException;
            System.AppDomain.CurrentDomain.UnhandledException += AppDomainUnhandledException;
            
            try
            {
                new ShellApplication().Run();
            }
            catch(Exception ex)
            {                               
                HandleException(ex);      
            }            
        }
        
        /// <summary>
        /// ЗАПУСК В РЕЛИЗОВОМ РЕЖИМЕ
        /// </summary>
        private static void RunInReleaseMode()
        {   
            // The handlers are attached before Run so that errors on the UI thread
            // (ThreadException) and on other threads (UnhandledException) also reach
            // HandleException. The catch only covers exceptions that escape Run itself.
            System.Windows.Forms.Application.ThreadException += Application_ThreadException;
            System.AppDomain.CurrentDomain.UnhandledException += AppDomainUnhandledException;

            try
            {
                new ShellApplication().Run();                
            }
            catch(Exception ex)
            {     
                HandleException(ex);                
            }           
        }
        #endregion Main

        #region Exception Process
        /// <summary>
        /// Обработка непредвиденной ситуации
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {           
            HandleException(e.Exception);
        }
        /// <summary>
        /// Обработка непредвиденной ситуации
        /// </summary>
        private static void AppDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {   
            // ExceptionObject need not be an Exception. In that case the cast yields null and
            // HandleException returns without showing anything.
            HandleException(e.ExceptionObject as Exception);
        }
        /// <summary>
        /// Обработка непредвиденной ситуации
        /// </summary>
        /// <param name="ex"></param>
        private static void HandleException(Exception ex)
        {
            // A null exception is ignored: no message is shown and the application keeps running.
            if(ex == null) return;

            // Отобразить сообщение об исключенной ситуации
            bool doShutdown = true;
            // If no IExceptionPolicy is registered in Host.Services, doShutdown stays true, so any
            // unhandled error closes the application. Otherwise the policy's return value decides.
            IExceptionPolicy exceptionService;
            if(Host.Services.TryGet(out exceptionService))
                doShutdown = exceptionService.HandleException(ex, "ExceptionPolicyName: UnifiedClient.UnhandledException");
            // The message box blocks until the user closes it. It shows the local time in
            // dd.MM.yyyy HH:mm:ss format and only ex.Message, not the stack trace.
            MessageBox.Show(
                null, 
                "Возникла непредвиденная ситуация, обратитесь за помощью к администратору." + (doShutdown ? "\nПриложение будет закрыто." : "") +
                "\n\nВремя возникновения: " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + 
                "\nКраткое описание:\n" + ex.Message +
                "\nПодробное описание см. в системном журнале Windows.",
                "Непредвиденная ситуация",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            // Exit runs only after the user has acknowledged the message.
            if(doShutdown)
                System.Windows.Forms.Application.Exit();
        }
        #endregion Exception Process

        #region Overwhite parent class methods        
        /// <summary>
        /// Event generated immediately before initializing the root WorkItem. Subclasses can override this method to perform 
        /// additional initialization steps before the root WorkItem gets initialized and after its Services are added. 
        /// Services can be added with a call to the <c>AddServices</c> method from within any of these overridden methods.
        /// </summary>
        /// <param name="rootWorkItem"> The WorkItem corresponding to this application.</param>
        protected override void BeforeInitializeRootWorkItem(WorkItem rootWorkItem)
        {
            base.BeforeInitializeRootWorkItem(rootWorkItem);

            // This runs after the base step and before the root WorkItem is initialized,
            // connecting its services to the host service collection.
            rootWorkItem.InitializeRootWorkItem(new HostServiceCollectionConnector());
        }

        /// <summary>
        /// Запуск приложения
        /// </summary>
        protected override void Start()
        {
            // Without "VBDebugMode" data in the AppDomain, the normal base start sequence runs.
            // Otherwise only the shell form is shown.
            if(AppDomain.CurrentDomain.GetData("VBDebugMode") == null)
                base.Start();
            else
                Shell.Show();
        }
        #endregion Overwhite parent class methods
    }
}
