/*
 * Builds a read-only, name-keyed set of template parameters from their declarations. Each
 * parameter is validated and attached to a private data context, and the set can then be connected
 * to, published into or disconnected from outside data contexts. A static LoadParameters overload
 * creates the instance and runs LoadParametersInternal. That method records problems in the
 * validation transaction and stops at the first one instead of throwing. The dictionary mutators
 * throw, so the contents are fixed once loading ends. TryConnect, Publish and Disconnect work over
 * the same parameters, and Disconnect does nothing until a TryConnect call has succeeded.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CommonComponents.Shared;
using CommonComponents.Templates.Types;

namespace CommonComponents.Templates
{
    #region TemplateParameterCollection

    /// <summary>
    /// Класс TemplateParameterCollection.
    /// Класс реализует IDictionary.
    /// </summary>
    public class TemplateParameterCollection : IDictionary<string, TemplateParameterBase>, IDataContextConnected
    {
        #region Private Variables

        /// <summary>
        /// Set to true only when TryConnect connects every parameter, and set back to false by
        /// Disconnect.
        /// </summary>
        private Boolean isConnectedToContext = false;
        private ITemplateDepot templateState;
        private IDataContext localContext;
        /// <summary>
        /// Starts empty and is replaced only when loading finishes with no early return.
        /// </summary>
        private Dictionary<string, TemplateParameterBase> parameters;

        #endregion Private Variables

        #region Static

        /// <summary>
        /// With this overload, a declaration with no realisation becomes a TemplateParameterBase.
        /// </summary>
        public static TemplateParameterCollection LoadParameters(
            PolicyContainer policyContainer,
            TemplateValidationTransaction validationTransaction,
            ITemplateDepot templateState,
            IEnumerable<TemplateSimpleParameterType> templateParameters,
            String contextName)
        {
            TemplateParameterCollection instance = new TemplateParameterCollection(templateState, contextName);
            instance.LoadParametersInternal<TemplateParameterBase>(policyContainer, validationTransaction, templateParameters);
            return instance;
        }

        /// <summary>
        /// TParameterBase is the type created for any declaration whose realisation is empty.
        /// </summary>
        public static TemplateParameterCollection LoadParameters<TParameterBase>(
            PolicyContainer policyContainer,
            TemplateValidationTransaction validationTransaction,
            ITemplateDepot templateState,
            IEnumerable<TemplateSimpleParameterType> templateParameters,
            String contextName)
            where TParameterBase : TemplateParameterBase
        {
            TemplateParameterCollection instance = new TemplateParameterCollection(templateState, contextName);
            instance.LoadParametersInternal<TParameterBase>(policyContainer, validationTransaction, templateParameters);
            return instance;
        }

        public static TemplateParameterCollection LoadParameters<TParameterBase, TParameterType>(
            PolicyContainer policyContainer,
            TemplateValidationTransaction validationTransaction,
            ITemplateDepot templateState,
            IEnumerable<TParameterType> templateParameters,
            String contextName)
            where TParameterBase : TemplateParameterBase
            where TParameterType : TemplateSimpleParameterType
        {
            TemplateParameterCollection instance = new TemplateParameterCollection(templateState, contextName);
            // Declarations of a derived type are cast up to TemplateSimpleParameterType so
            // LoadParametersInternal can take them.
            instance.LoadParametersInternal<TParameterBase>(policyContainer, validationTransaction, StandartParametersConverter<TParameterType, TemplateSimpleParameterType>(templateParameters));
            return instance;
        }

        /// <summary>
        /// An iterator, so each cast runs only as the caller enumerates. Because TIn derives from
        /// TOut, every cast succeeds.
        /// </summary>
        static IEnumerable<TOutParameterType> StandartParametersConverter<TInParameterType, TOutParameterType>(IEnumerable<TInParameterType> parameters)
            where TInParameterType : TOutParameterType
        {
            foreach (TInParameterType result in parameters)
                yield return (TOutParameterType)result;
        }

        #endregion Static

        #region Constructor

        /// <summary>
        /// Конструктор
        /// </summary>
        protected TemplateParameterCollection(ITemplateDepot templateState, string contextName)
            : base()
        {
            // A non-null Template is needed because loading reads its runtime type name for type
            // resolution and for error messages.
            if (templateState == null)
                throw new ArgumentNullException("templateState");
            if (templateState.Template == null)
                throw new ArgumentNullException("templateState.Template");

            this.templateState = templateState;
            this.parameters = new Dictionary<string, TemplateParameterBase>();

            // The template name comes first: template "Report" with contextName "Params" gives
            // "[Report]->[Params]".
            localContext = new DataContext(String.Format("[{1}]->[{0}]", contextName, templateState.Address.TemplateName));
        }

        /// <summary>
        /// Загрузка параметров шаблона
        /// </summary>
        private void LoadParametersInternal<TParameterBase>(
            PolicyContainer policyContainer,
            TemplateValidationTransaction validationTransaction,
            IEnumerable<TemplateSimpleParameterType> templateParameters)
            where TParameterBase : TemplateParameterBase
        {
            // A null argument throws, unlike the declaration checks below, which only add a
            // validation message and return.
            if (policyContainer == null)
                throw new ArgumentNullException("policyContainer", "policyContainer is null.");

            if (templateParameters == null)
                throw new ArgumentNullException("templateParameters");

            if (validationTransaction == null)
                throw new ArgumentNullException("validationTransaction");

            // Parameters are gathered here first. After any error the method returns before
            // parameters is replaced, so the instance keeps its empty dictionary and nothing is
            // attached to localContext.
            Dictionary<String, TemplateParameterBase> templateParametersDictionary = new Dictionary<string, TemplateParameterBase>();
            // парсим параметры, составляем словарь (или список) объектов TemplateParameterBase из isTemplateParameters
            foreach (TemplateSimpleParameterType isTemplateParameter in templateParameters)
            {
                // выдаем ошибку если параметр шаблона не имеет имени
                if (String.IsNullOrEmpty(isTemplateParameter.name))
                {
                    validationTransaction.AddErrorMessage("Имя параметра отсутствует или пустое.");
                    // The method returns at the first error, so later declarations are not checked
                    // and no further messages are added.
                    return;
                }
                // проверим, есть ли уже константа с таким именем в списке констант
                if (templateParametersDictionary.ContainsKey(isTemplateParameter.name))
                {
                    // This duplicate check compares the declaration's name, not the Name of the
                    // parameter object created from it.
                    validationTransaction.AddErrorMessage(
                        "Ошибка при регистрации параметра в коллекции. Параметр с таким именем уже существует." +
                        "Имя типа шаблона: [{0}]; Имя параметра: [{1}].", templateState.Template.GetType().Name, isTemplateParameter.name);
                    return;
                }

                // Default implementation type; a non-empty realisation replaces it.
                Type parameterType = typeof(TParameterBase);
                // Проверим не определен ли реализационный тип для параметра
                if (!String.IsNullOrEmpty(isTemplateParameter.realisation))
                {
                    string parameterTagName = templateState.Template.GetType().Name;
                    string parameterIsTagName = "ParameterType";
                    // The resolver is given the template's runtime type name, the fixed tag
                    // "ParameterType" and the realisation text.
                    if (!templateState.TypesResolver.TryResolveType(parameterTagName, parameterIsTagName, isTemplateParameter.realisation, out parameterType))
                    {
                        validationTransaction.AddErrorMessage("Ошибка при определении реализационного типа." +
                            "Имя типа шаблона: [{0}]; Имя тега: [{1}]; Имя типа заданного в параметре: [{2}];",
                            templateState.Template.GetType().Name, "ParameterType", isTemplateParameter.realisation);
                        return;
                    }
                    // This check comes before the cast at the instantiation line, so an unrelated
                    // type gives a validation message instead of an InvalidCastException.
                    if (!typeof(TemplateParameterBase).IsAssignableFrom(parameterType))
                    {
                        validationTransaction.AddErrorMessage("Ошибка при определении реализационного типа." +
                            "Имя типа шаблона: [{0}]; Имя тега: [{1}]; Имя типа заданного в параметре: [{2}];" +
                            "Тип определенный через LocalTypeResolver.TryResolveType: [{3}] не может быть приведен к TemplateParameterBase.",
                            templateState.Template.GetType().Name, "ParameterType", isTemplateParameter.realisation, parameterType.FullName);
                        return;
                    }
                }

                // The chosen type needs a public constructor that accepts the declaration, or
                // Activator throws. ValidateAndParse reports into the same transaction, and its
                // outcome is not checked before the parameter is added.
                TemplateParameterBase parameter = (TemplateParameterBase)Activator.CreateInstance(parameterType, isTemplateParameter);
                parameter.ValidateAndParse(policyContainer, validationTransaction, templateState);
                // Keyed by the parameter's own Name; Dictionary.Add throws ArgumentException if
                // that key is already present. Only after the loop are the parameters copied into
                // the field and each one attached to localContext.
                templateParametersDictionary.Add(parameter.Name, parameter);
            }
            //создаем генериком из коллекции параметров словарь.
            parameters = new Dictionary<string, TemplateParameterBase>(templateParametersDictionary);
            //add local to the localContext
            foreach (TemplateParameterBase parameter in templateParametersDictionary.Values)
                parameter.AttachToParametersDataContext(localContext);

        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Свойство, возвращает состояние шаблона
        /// </summary>
        public ITemplateDepot TemplateState
        {
            get { return templateState; }
        }

        public IDataContext LocalContext
        {
            get { return localContext; }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Метод создает акцессор для коллекции параметров
        /// </summary>
        /// <returns>Акцессор</returns>
        public ITemplateParameterCollectionAccessor CreateAccessor()
        {
            // The accessor is handed this instance, so it sees the same fixed set of parameters.
            return new TemplateParameterCollectionAccessor(this);
        }

        #endregion Public Methods

        #region IDictionary<string,TemplateParameterBase> Members

        /// <summary>
        /// All dictionary mutators, including the indexer setter, throw, so the contents can change
        /// only during loading.
        /// </summary>
        void IDictionary<string, TemplateParameterBase>.Add(string key, TemplateParameterBase value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public Boolean ContainsKey(string key)
        {
            return parameters.ContainsKey(key);
        }

        public ICollection<string> Keys
        {
            get { return parameters.Keys; }
        }

        bool IDictionary<string, TemplateParameterBase>.Remove(string key)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool TryGetValue(string key, out TemplateParameterBase value)
        {
            return parameters.TryGetValue(key, out value);
        }

        public ICollection<TemplateParameterBase> Values
        {
            get { return parameters.Values; }
        }

        public TemplateParameterBase this[string key]
        {
            get
            {
                return parameters[key];
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        #endregion

        #region ICollection<KeyValuePair<string,TemplateParameterBase>> Members

        void ICollection<KeyValuePair<string, TemplateParameterBase>>.Add(KeyValuePair<string, TemplateParameterBase> item)
        {
            throw new InvalidOperationException();
        }

        void ICollection<KeyValuePair<string, TemplateParameterBase>>.Clear()
        {
            throw new InvalidOperationException();
        }

        public bool Contains(KeyValuePair<string, TemplateParameterBase> item)
        {
            // Goes through Dictionary's explicit ICollection implementation, so both the key and
            // the value must match.
            return ((ICollection<KeyValuePair<string, TemplateParameterBase>>)parameters).Contains(item);
        }

        public void CopyTo(KeyValuePair<string, TemplateParameterBase>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<string, TemplateParameterBase>>)parameters).CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return parameters.Count; }
        }

        public bool IsReadOnly
        {
            // Always true, in line with the throwing mutators.
            get { return true; }
        }

        bool ICollection<KeyValuePair<string, TemplateParameterBase>>.Remove(KeyValuePair<string, TemplateParameterBase> item)
        {
            throw new InvalidOperationException();
        }

        #endregion

        #region IEnumerable<KeyValuePair<string,TemplateParameterBase>> Members

        public IEnumerator<KeyValuePair<string, TemplateParameterBase>> GetEnumerator()
        {
            return parameters.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return parameters.GetEnumerator();
        }

        #endregion

        #region IDataContextConnected

        public bool CanConnect
        {
            get { return true; }
        }

        public bool IsConnected
        {
            get { return isConnectedToContext; }
        }

        /// <summary>
        /// Connects every parameter whose CanConnect is true, in dictionary order. On the first
        /// failure it undoes the connections and throws InvalidOperationException instead of
        /// returning false, so any value it does return is true. For example, with A, B and C where
        /// B fails: A is disconnected, C is never tried, and the message names B.
        /// </summary>
        public bool TryConnect(IDataContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            bool result = true;
            TemplateParameterBase errorParameter = null;
            foreach (TemplateParameterBase parameter in parameters.Values)
            {
                // Each parameter is assumed to implement IDataContextConnected; one that does not
                // throws InvalidCastException here.
                IDataContextConnected connector = (IDataContextConnected)parameter;
                if (parameter.CanConnect && !connector.TryConnect(context))
                {
                    result = false;
                    errorParameter = parameter;
                    break;
                }
            }

            if (!result)
            {
                // Disconnect returns at once because isConnectedToContext is still false here, so
                // parameters connected earlier in this call are disconnected one by one first.
                foreach (TemplateParameterBase parameter in parameters.Values)
                {
                    IDataContextConnected connector = (IDataContextConnected)parameter;
                    // The check on IsConnected stops parameters that were never connected, such as
                    // those after the failing one, from being disconnected.
                    if (connector.IsConnected)
                        connector.Disconnect();
                }
                Disconnect();
                throw new InvalidOperationException(String.Format("Couldn't connect to the context [{0}] the parameter with name=[{1}].", context.Name, errorParameter.Name));
            }

            isConnectedToContext = true;
            return isConnectedToContext;
        }

        /// <summary>
        /// Writes the value of each out parameter into the given context under its OutName. This is
        /// not tied to the connection flag, and the context must be non-null.
        /// </summary>
        public void Publish(IDataContext context)
        {
            foreach (TemplateParameterBase parameter in parameters.Values)
            {
                if (!parameter.IsOut)
                    continue;
                IDataContextItem outItem = null;
                // If the first lookup finds a read-only item, a local-only lookup is tried in its
                // place. For example, a read-only "Total" with no local "Total" leaves outItem
                // null, so a new item is created and added to this context.
                if (context.TryGetItem(parameter.OutName, out outItem) && outItem.IsReadOnly)
                    context.TryGetItem(parameter.OutName, true, out outItem);
                if (outItem == null)
                {
                    // The item is created with the parameter's ValueType, so the value assigned
                    // next matches the item's type.
                    outItem = DataContextItemFactory.CreateItem(parameter.OutName, parameter.ValueType);
                    context.Add(outItem);
                }
                outItem.ItemValue = parameter.ParameterValue;
            }
        }

        /// <summary>
        /// Does nothing unless a TryConnect call has succeeded; otherwise it disconnects only the
        /// parameters that report IsConnected.
        /// </summary>
        public void Disconnect()
        {
            if (!isConnectedToContext)
                return;

            foreach (TemplateParameterBase parameter in parameters.Values)
            {
                IDataContextConnected connector = (IDataContextConnected)parameter;
                if (connector.IsConnected)
                    connector.Disconnect();
            }

            isConnectedToContext = false;
        }

        #endregion IDataContextConnected

    }

    #endregion TemplateParameterCollection
}
