/*
 * Serializable containers that carry navigator templates, queries, condition contexts and
 * operations between the client navigator service and its callers. A NavigatorResult holds
 * NavigatorRequest entries, and each request holds condition contexts, presentations, operations
 * and column info. Condition contexts list, per type name, the operations allowed on it as
 * OperationInfoArgs, which flatten an OperationInfo into plain settable properties and rebuild it
 * on demand. IClientNavigatorService adds to the base navigator service overloads that open
 * navigator templates, load navigator parameters and execute query templates by URI. Each of these
 * overloads also takes an INavigatorPublicatorFactory.
 */
using System;
using CommonComponents.Templates.Query;
using CommonComponents.Templates.Types;

namespace CommonComponents.Navigator
{
    /// <summary>Контекст условия запроса</summary>
    [Serializable]
    public sealed class ClientConditionContext
    {
        public string Address { get; set; }

        public QueryConditionTemplateType ConditionTemplate { get; set; }

        /// <summary>
        /// Not set by any constructor, so this list stays null until a caller assigns it.
        /// </summary>
        public System.Collections.Generic.List<TypeOperationInfo> TypesDefinitions { get; set; }
    }
    /// <summary>
    /// Pairs a type name with the list of operations offered for that type inside a
    /// ClientConditionContext.
    /// </summary>
    [Serializable]
    public class TypeOperationInfo
    {
        public string TypeName { get; set; }
        /// <summary>
        /// No constructor creates this list, so it is null on a fresh instance.
        /// </summary>
        public System.Collections.Generic.List<OperationInfoArgs> Operations { get; set; }
    }
    [Serializable]
    public class OperationInfoArgs
    {
        /// <summary>
        /// Leaves every string null and both argument counts zero; ToOperationInfo on such an
        /// instance passes those nulls and zeros straight to OperationInfo.
        /// </summary>
        public OperationInfoArgs() { }
        /// <summary>
        /// Copies every value from info, so a null info fails on the first property read.
        /// </summary>
        public OperationInfoArgs(OperationInfo info)
        {
            Id = info.Id;
            Caption = info.Caption;
            // Flattens the operand sequence into one semicolon-separated string: operands "A" and
            // "B" become "A;B", and an empty sequence becomes an empty string. A null
            // SupportedOperands makes the List constructor throw.
            Support = string.Join(";", new System.Collections.Generic.List<string>(info.SupportedOperands).ToArray());
            SmallImageKey = info.SmallImageKey;
            LargeImageKey = info.LargeImageKey;
            // Minimum and maximum argument counts are copied unchanged; nothing here checks that
            // the minimum is not above the maximum.
            MinOccursArguments = info.MinOccursArguments;
            MaxOccursArguments = info.MaxOccursArguments;
        }
        public string Id { get; set; }
        public string Caption { get; set; }
        /// <summary>
        /// Holds the joined operand string built in the constructor, not a collection.
        /// </summary>
        public string Support { get; set; }
        public string SmallImageKey { get; set; }
        public string LargeImageKey { get; set; }
        public int MinOccursArguments { get; set; }
        public int MaxOccursArguments { get; set; }
        /// <summary>
        /// Builds a new OperationInfo from the current property values, so edits made after
        /// construction are carried over.
        /// </summary>
        public OperationInfo ToOperationInfo()
        {
            // Passes Support as the single joined string, not as the original operand sequence.
            return new OperationInfo(
                Id, Caption, Support, SmallImageKey, LargeImageKey, MinOccursArguments, MaxOccursArguments);
        }
    }

    /// <summary>
    /// Контекст операции
    /// </summary>
    [Serializable]
    public sealed class ClientOperationContext
    {
        /// <summary>
        /// Plain backing field with no validation; the Address property reads and writes it
        /// directly, as do the other three properties below.
        /// </summary>
        private string address;

        /// <summary>
        /// Адрес операции
        /// </summary>
        public string Address
        {
            get
            {
                return address;
            }
            set
            {
                address = value;
            }
        }
        private string name;

        /// <summary>
        /// Имя операции
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        private string executeOption;

        /// <summary>
        /// Параметры выполнения операции.
        /// </summary>
        public string ExecuteOption
        {
            get
            {
                return executeOption;
            }
            set
            {
                executeOption = value;
            }
        }
        private OperationPresentationType presentation;

        /// <summary>
        /// Шаблон визуализации
        /// </summary>
		public OperationPresentationType Presentation
        {
            get
            {
                return presentation;
            }
            set
            {
                presentation = value;
            }
        }
    }

    /// <summary>
    /// Запрос навигатора.
    /// </summary>
    [Serializable]
    public sealed class NavigatorRequest
    {
        /// <summary>
        /// Инициализация новый экземпляра класса <see cref="NavigatorRequest"/>.
        /// </summary>
        public NavigatorRequest()
        {
            // Requests start as not executable until a caller sets this flag.
            CanExecute = false;
            // Collections start empty rather than null, so callers can add items at once. The
            // setters are public, though, and can still replace them with null.
            QueryConditions = new System.Collections.Generic.List<ClientConditionContext>();
            Presentations = new System.Collections.Generic.List<PresentationTemplateType>();
            Operations = new System.Collections.Generic.List<ClientOperationContext>();
            ColumnInfo = new System.Collections.Generic.Dictionary<string, QuerySelectColumnType>();
        }

        #region public

        #region Presentation

        /// <summary>
        /// Имя запроса (вкладки)
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Заголовок запроса (вкладки)
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Имя групирующей выборки
        /// </summary>
        public string SelectName { get; set; }

        /// <summary>
        /// Признак динамической группировки
        /// </summary>
        public bool IsDynamicSelect { get; set; }

        #endregion

        /// <summary>
        /// Возможность выполнять запрос
        /// </summary>
        public bool CanExecute { get; set; }

        /// <summary>
        /// Адрес запроса
        /// </summary>
        public string QueryAddress { get; set; }

        /// <summary>
        /// Адрес результата выполнения запроса
        /// </summary>
        public string ResultAddress { get; set; }

        /// <summary>
        /// Контексты условий
        /// </summary>
        public System.Collections.Generic.List<ClientConditionContext> QueryConditions { get; set; }

        /// <summary>
        /// Визуальное представление
        /// </summary>
        public System.Collections.Generic.List<PresentationTemplateType> Presentations { get; set; }

        /// <summary>
        /// Операции
        /// </summary>
        public System.Collections.Generic.List<ClientOperationContext> Operations { get; set; }

        /// <summary>
        /// A default Dictionary compares keys case-sensitively, and adding a duplicate column name
        /// with Add throws.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, QuerySelectColumnType> ColumnInfo { get; set; }
        
        #endregion
    }

    /// <summary>
    /// Результат загрузки шаблона навигатора.
    /// </summary>
    [Serializable]
    public sealed class NavigatorResult
    {
        /// <summary>
        /// Инициализация нового экземпляра класса <see cref="NavigatorResult"/>.
        /// </summary>
        public NavigatorResult()
        {
            // Requests and Operations start as empty lists, while NavigatorParameters is not
            // created here and stays null until assigned.
            Requests = new System.Collections.Generic.List<NavigatorRequest>();
            Operations = new System.Collections.Generic.List<ClientOperationContext>();
        }

        #region public

        /// <summary>
        /// Результат выполнения шаблона навигатора.
        /// </summary>
        public NavigatorTemplateType NavigatorTemplate { get; set; }

        /// <summary>
        /// Запросы навигатора.
        /// </summary>
        public System.Collections.Generic.List<NavigatorRequest> Requests { get; set; }

        /// <summary>
        /// Результат выполнения Запроса.
        /// </summary>
        public QueryResult ResultContainer { get; set; }

        /// <summary>
        /// Параметры навигатора
        /// </summary>
        public System.Collections.Generic.List<object> NavigatorParameters { get; set; }

        /// <summary>
        /// Операции навигатора
        /// </summary>
        public System.Collections.Generic.List<ClientOperationContext> Operations { get; set; }

        #endregion
    }

    /// <summary>Интерфейс клиентского навигатора.</summary>
    public interface IClientNavigatorService : INavigatorService
    {
        /// <summary>
        /// Загружает параметры навигатора
        /// </summary>
        NavigatorResult GetNavigatorParameters(INavigatorPublicatorFactory publicatorFactory, System.Uri navigatorTemplateAddress);

        /// <summary>
        /// Загружает шаблоны навигатора 
        /// </summary>
        NavigatorResult OpenNavigatorTemplate(INavigatorPublicatorFactory publicatorFactory, System.Uri navigatorTemplateAddress);

        /// <summary>
        /// Загружает шаблоны навигатора 
        /// </summary>
        NavigatorResult OpenNavigatorTemplate(INavigatorPublicatorFactory publicatorFactory, System.Uri navigatorTemplateAddress, NavigatorParameters parameters);

        /// <summary>
        /// Выполняет запрос.
        /// </summary>
        /// <returns>Результат выполнения.</returns>
        QueryResult ExecuteQueryTemplate(INavigatorPublicatorFactory publicatorFactory, System.Uri queryTemplateAddress);

        /// <summary>
        /// Выполняет запрос по параметрам.
        /// </summary>
        /// <returns>Результат выполнения.</returns>
        QueryResult ExecuteQueryTemplate(INavigatorPublicatorFactory publicatorFactory, System.Uri queryTemplateAddress, NavigatorParameters parameters);
    }

    /// <summary>
    /// Supplies the object that every IClientNavigatorService overload receives through its
    /// publicatorFactory argument.
    /// </summary>
    public interface INavigatorPublicatorFactory
    {
        /// <summary>
        /// Returns a plain object, so consumers must cast it to the type they expect.
        /// </summary>
        object GetPublicator();
    }
}
