using System.Windows.Forms;
using CommonComponents.GenericHost;

namespace GARVANEX.Common.Hosting
{
    /// <summary>
    /// Стандартная реализация клиентского хоста для windows-приложений.
    /// </summary>
    public class StandardClientHost : AbstractHost
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="hostEngine">Ядро хоста.</param>
        /// <param name="services">Контейнер сервисов хоста.</param>
        public StandardClientHost(IHostEngineService hostEngine, IServiceCollection services)
            : base(hostEngine, services)
        {
        }

        /// <summary>
        /// Запуск и исполнение приложения. 
        /// </summary>
        [RunHost]
        protected override void Run()
        {
            // Visual styles are enabled before base.Run so that forms created while the
            // application runs pick them up.
            Application.EnableVisualStyles();
            base.Run();
        }
    }
}
