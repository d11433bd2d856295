using System.Collections.Generic;
using System.Configuration;
using CommonComponents.ThesAccess;
using GARVANEX.ThesAccess.Config.SqlUniprovider;

namespace GARVANEX.ThesAccess.Providers
{
    /// <summary>
    ///  Абстрактый класс от которого необходимо наследоваться провайдерам
    /// </summary>
    public abstract class ProviderAbstractImpl : IProvider
    {
        #region /* Поля */
        /// <summary>
        /// Наименование провайдера
        /// </summary>
        protected string _providerName;

        /// <summary>
        /// Имя профиля конфигурации.
        /// </summary>
        protected string _configProfileName;
        #endregion

        #region /* Конструкторы и инициализация */
        /// <summary>
        /// Механизм инициализации провайдера.
        /// </summary>
        /// <param name="configProfileName">Имя именнованного профиля уонфигурации,
        /// к которому должен обращаться провайдер при инициализации.
        /// </param>
        /// <param name="parameters">Параметры (значения) необходимые провайдеру для инициализации.</param>
        public virtual void Init(string configProfileName, object parameters)
        {
            // Validation runs before any field is set, so a rejected call leaves _providerName and
            // _configProfileName as they were.
            if (parameters == null) throw new System.ArgumentNullException("parameters");

            // Only this exact dictionary type is accepted; any other object, even another
            // IDictionary, is rejected with ArgumentException rather than converted.
            var dict = parameters as Dictionary<string, string>;
            if (dict == null)
            {
                throw new System.ArgumentException(
                    string.Format(@"Параметры, инициализирующие провайдер доступа к данным "
                    + @"кэшированной справочной информации должны иметь тип «{0}».",
                    typeof(Dictionary<string, string>).Name), "parameters");
            }

            if (!dict.ContainsKey(providerNameKeyParametr))
            {
                throw new System.ArgumentException(
                    string.Format(@"В параметрах инициализации отсутствует наименование провайдера "
                    + @"доступа к кэшированной справочной информации (значение ключа «{0}»)", providerNameKeyParametr),
                    "parameters");
            }

            // Both fields are set before the abstract Init runs, so derived classes can read
            // _providerName and _configProfileName inside their own initialisation.
            this._providerName = dict[providerNameKeyParametr];
            this._configProfileName = configProfileName;

            // Dispatches to the abstract overload because the argument's static type is
            // Dictionary<string, string>, not object.
            this.Init(dict);
        }

        /// <summary>
        /// Невиртуальный метод инициализации. Метод обязан быть переопределен в классах-наследниках.
        /// </summary>
        /// <param name="parameters">Параметры (значения) необходимые провайдеру для инициализации.</param>
        /// <exception cref="System.InvalidCastException">
        /// Исключение может быть вызвано преобразованием типов в случае если параметр неопознан или не существует..
        /// </exception>
        protected abstract void Init(Dictionary<string, string> parameters);

        /// <summary>
        /// Ключ, использующийся классом <see cref="AdoItemReader"/> и его потомками в параметрах инициализации провайдера.
        /// Посредством него конкретный провайдер, наследующийся от <see cref="AdoItemReader"/> должен
        /// опознать в параметрах конфигурации именованную конфигурацию, под которой он будет работать.<br/>
        /// Класс управляющий записью об именованной конфигурации доступа к данным узла host.conf:<br/>
        /// <see cref="SqlUniprovider.SqlUniproviderSection"/>
        /// </summary>
        protected const string providerNameKeyParametr = "name";
        #endregion

        #region /* Интерфейс */

        #region "Exist"

        /// <summary>
        /// Индицирует доступность набора записей информации, представляемой
        /// запрашиваемым классификатором с заданным запросом.
        /// </summary>
        /// <param name="request">Параметры фильтрации и сортировки классификаторной информации.</param>
        /// <param name="context">Контекст провайдера (например, именованая конфигурация провайдера доступа к SQL)</param>
        /// <returns>В случае возможности получить непустой набор иформации - true, иначе - false</returns>
        protected abstract bool Exist(IRequest request, string namedConfig);

        public bool Exist(IRequest request, object context)
        {
            // ContextToNamedConfig returns string, so overload resolution picks the protected
            // abstract Exist rather than calling this method again.
            return Exist(request, ContextToNamedConfig(context));
        }

        #endregion

        #region "LookUp"

        /// <summary>
        /// Набор записей справочника с учетом заданных 
        /// критериев запроса, сортировки, индексирования записей.<br />
        /// метод подразумевает, что все записи, удовлетворяющие критериям, будут загружены
        /// одновременно и первым в очередь будет напрвлен запрос LookUp
        /// </summary>
        /// <param name="request">Параметры фильтрации и сортировки классификаторной информации.</param>
        /// <param name="context">Контекст провайдера (например, именованая конфигурация провайдера доступа к SQL)</param>
        /// <returns>Не пустой набор строк</returns>
        protected abstract ICollection<IDataItem> LookUp(IRequest request, string namedConfig);

        public ICollection<IDataItem> LookUp(IRequest request, object context)
        {
            // The context must be a non-empty string naming the configuration; this is checked
            // before the derived LookUp runs.
            return LookUp(request, ContextToNamedConfig(context));
        }

        #endregion

        #region "LookUpReader"

        /// <summary>
        /// Набор записей справочника с учетом заданных 
        /// критериев запроса, сортировки, индексирования записей.<br />
        /// метод подразумевает, что записи будут загружаться поочередно и первым вызовом
        /// будет вызван метод LookUpReader
        /// </summary>
        /// <param name="request">Параметры фильтрации и сортировки классификаторной информации.</param>
        /// <param name="context">Контекст провайдера (например, именованая конфигурация провайдера доступа к SQL)</param>
        /// <returns>Не пустой набор строк</returns>
        protected abstract IItemReader<IDataItem> LookUpReader(IRequest request, string namedConfig);

        public IItemReader<IDataItem> LookUpReader(IRequest request, object context)
        {
            // Same conversion as Exist and LookUp, so all three entry points reject a null,
            // non-string or empty context the same way.
            return LookUpReader(request, ContextToNamedConfig(context));
        }
        #endregion

        /// <summary>
        /// Право доступа к классификатору; по умолчанию доступ разрешен.
        /// </summary>
        public virtual bool CheckPermission(object context, string classifierName)
        {
            return true;
        }

        #endregion

        #region /* Вспомогательные методы */
        /// <summary>
        /// Извлекает конфигурационную секцию целиком, для внутринних нужд провайдера.
        /// </summary>
        /// <typeparam name="TConfigurationSection">Конфигурационный класс (<see cref= "ConfigurationSection"/>).</typeparam>
        /// <returns></returns>
        protected TConfigurationSection GetConfigurationSection<TConfigurationSection>(string configProfileName)
            where TConfigurationSection : ConfigurationSection
        {
            // A null or empty profile name reads the default profile; a missing section throws
            // instead of returning null.
            return Utils.GetConfigurationSection<TConfigurationSection>(configProfileName);
        }

        /// <summary>
        /// Преобразует контекст запроса в именованный конфигурационный профиль
        /// </summary>
        private string ContextToNamedConfig(object context)
        {
            // Checked separately so a null context reports ArgumentNullException rather than the
            // type message below, which calls context.GetType().
            if (context == null)
            {
                throw new System.ArgumentNullException("context");
            }

            // A context of any other type becomes null here and falls into the ArgumentException
            // below, not an InvalidCastException.
            string namedConfig = context as string;
            // The empty string is rejected too, because an empty name cannot select a named
            // configuration.
            if (namedConfig == null || string.IsNullOrEmpty(namedConfig))
            {
                throw new System.ArgumentException(
                      string.Format(@"Контекст провайдера должен иметь тип «string» (переданный тип «{0}»), "
                      + @"и не может быть пустым."
                      , context.GetType().FullName)
                      , "context");
            }

            return namedConfig;
        }

        #endregion
    }
}
