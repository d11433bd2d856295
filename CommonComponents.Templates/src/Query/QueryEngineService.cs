/*
 * Lets clients run query templates and prepare condition template packs, delegating all template
 * work to an IQueryTemplateProcessor resolved from the template engine. The constructor bundles
 * the data access engine, logger, template engine and validation log into ExternalServices, which
 * is passed to every processor call. ExecuteTemplate runs prepare, parameter refresh, compile and
 * execute inside a logging scope and a validation transaction, then returns the query result or
 * fails when validation recorded errors. Both public operations wrap every exception in
 * TemplateEngineException with the template address. When the policy container holds a string
 * value policy for SaveExecutionDump, they write XML dumps into the folder that policy names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CommonComponents.Dal;
using CommonComponents.GenericHost;
using CommonComponents.Instrumentation;
using CommonComponents.Shared;
using CommonComponents.Templates.TemplateEngine;
using CommonComponents.Templates.TemplateEngine.Policies;
using CommonComponents.Templates.Types;
using CommonComponents.Templates.xsd;
using CommonComponents.Templates.Query.Hooks;
using System.Xml.Serialization;

namespace CommonComponents.Templates.Query
{
    /// <summary>
    /// Предоставляет внешним клиентам доступ к функциональности подсистемы исполнения шаблонов запросов.
    /// </summary>
    public sealed class QueryEngineService : IQueryEngineService, IQueryEngineInfrastructureService
    {
        /// <summary>
        /// Shared by every processor call made by this instance.
        /// </summary>
        private ExternalServices services;

        private IQueryTemplateProcessor templateProcessor;

        /// <summary>
        /// Создает экземпляр класса.
        /// </summary>
        /// <param name="dalEngine">Уровень доступа к данным.</param>
        /// <param name="templateEngine">Механизм шаблонов.</param>
        /// <param name="loggerService">Реализация службы протоколирования.</param>
        public QueryEngineService(IDalEngineQueryTmptService dalEngine, ITemplateEngine templateEngine, ILoggerService loggerService)
		{
            // The validation log and the processor are resolved once, when the service is
            // constructed, from the template engine's TemplateServices.
            services = new ExternalServices(dalEngine, loggerService,
                templateEngine,
                    templateEngine.TemplateServices.Resolve<ITemplateValidationLog>());
            templateProcessor = templateEngine.TemplateServices.Resolve<IQueryTemplateProcessor>();
		}

        /// <summary>
        /// Выполняет шаблон запроса.
        /// </summary>
        /// <param name="address">Ссылка на файл шаблона.</param>
        public QueryResult ExecuteTemplate(Uri address)
        {
            // Convenience overloads wrap the address in RacSettings and/or supply an empty
            // PolicyContainer, then all use the full overload.
            return ExecuteTemplate(new RacSettings(address), new PolicyContainer());
        }

        /// <summary>
        /// Выполняет шаблон запроса.
        /// </summary>
        /// <param name="address">Ссылка на файл шаблона.</param>
        /// <param name="policyContainer">Политика исполнения.</param>
        public QueryResult ExecuteTemplate(Uri address, PolicyContainer policyContainer)
        {
            return ExecuteTemplate(new RacSettings(address), policyContainer);
        }

        /// <summary>
        /// Выполняет шаблон запроса.
        /// </summary>
        /// <param name="racSettings">Настройки исполнения запроса.</param>
        public QueryResult ExecuteTemplate(RacSettings racSettings)
        {
            return ExecuteTemplate(racSettings, new PolicyContainer());
        }

        /// <summary>
        /// Выполняет шаблон запроса.
        /// </summary>
        /// <param name="racSettings">Настройки исполнения запроса.</param>
        /// <param name="policyContainer">Политика исполнения.</param>
        public QueryResult ExecuteTemplate(RacSettings racSettings, PolicyContainer policyContainer)
        {
            if (racSettings == null) throw new ArgumentNullException("racSettings");
            if (policyContainer == null) throw new ArgumentNullException("policyContainer");

            // The template address is attached to the log entry as the "address" property.
            var extProps = new Dictionary<String, String>();
            extProps.Add("address", racSettings.QueryAddress.ToString());

            // The logging scope spans the whole run, including the failure path that wraps the
            // exception.
            using (LogScope2State logScope2State = new LogScope2State(services.LoggerService, new LogEntry(1, GetType().FullName, "ExecuteQueryTemplate", extProps) { Level = InstrumentationLevel.High }))
            {
                try
                {
                    // The transaction records validation messages into result, which decides below
                    // whether the run proceeds and whether it succeeds.
                    var result = new TemplateValidationResult();
                    using (TemplateValidationTransaction validationTransaction = TemplateValidationTransaction.Create(result, services.ValidationLog, "Исполнение шаблона запроса", racSettings.QueryAddress.AbsoluteUri, "Запуск шаблона запроса"))
                    {
                        // The prepared state is disposed when the block exits, after results have
                        // been read from it.
                        using (ExecutingState executingState = templateProcessor.PrepareQuery(services, policyContainer, validationTransaction, racSettings, null))
                        {
                            // Nothing is refreshed, compiled or executed when preparation already
                            // recorded errors.
                            if (result.IsValid)
                            {
                                QueryResult queryResult;
                                try
                                {
                                    // Parameters are refreshed before compiling, and the dump is
                                    // written after compiling but before execution.
                                    templateProcessor.RefreshParameters(services, executingState);
                                    templateProcessor.CompileQuery(services, executingState);
                                    IValuePolicy<string> savePolicy;
                                    if (policyContainer.Acquire<IValuePolicy<string>>().TryGet(typeof(SaveExecutionDump), out savePolicy))
                                    {
                                        // The compilation data list is written to
                                        // ExecutingState.xml in the policy folder; FileMode.Create
                                        // overwrites an earlier dump.
                                        XmlSerializer serializer = new XmlSerializer(typeof(CompilationDataList));
                                        using (FileStream stream = new FileStream(Path.Combine(savePolicy.PolicyValue, "ExecutingState.xml"), FileMode.Create, FileAccess.Write))
                                        {
                                            serializer.Serialize(stream, executingState.GetCompilationDataList());
                                        }
                                    }
                                    templateProcessor.Execute(services, executingState);
                                }
                                finally
                                {
                                    // Runs even when execution throws, so post-execution
                                    // processing is not skipped on failure.
                                    templateProcessor.AfterExecutingCommands(services, executingState);
                                }
                                queryResult = new QueryResult(executingState.ResultAndConditionSettings.QueryAddress, executingState.ResultAndConditionSettings.ResultContext);
                                
                                // Validity is checked again because refresh, compile or execute
                                // may have recorded errors; in that case the built result is
                                // dropped.
                                if (result.IsValid) return queryResult;
                            }
                        }
                    }
                    // Reached when validation failed either before or after execution; the message
                    // is the collected validation text.
                    throw new InvalidOperationException(result.ResultMessage);
                }
                catch (Exception e)
                {
                    // Every exception, including the InvalidOperationException above, is wrapped
                    // with the query address.
                    throw new TemplateEngineException(racSettings.QueryAddress, "Исключение сервиса обработки шаблона запроса.", e);
                }
            }
        }

        /// <summary>
        /// Подготавливает пакет шаблонов, который может применяться в процессе обработки шаблонов запросов
        /// для выбора разрешенных настроек фиьтрования, сортировки и меток производительности.
        /// </summary>
        /// <param name="policyContainer">Политики исполнения обработки шаблонов.</param>
        /// <param name="queryTemplateAddress">описание шаблона запроса.</param>
        /// <param name="resultTemplateAddress">описание шаблона шаблона отображения объектов результата запроса в загрузочный контейнер. Возможен пустым путь для шаблона запроса, отображаемого не на сущность.</param>
        /// <param name="conditionTemplateAddresses">описания шаблонов условий.</param>
        public QueryTemplateContainerPack PrepareQueryTemplateContainers(
            PolicyContainer policyContainer,
            Uri queryTemplateAddress,
            Uri resultTemplateAddress,
            params Uri[] conditionTemplateAddresses)
        {
            if (policyContainer == null) throw new ArgumentNullException("policyContainer");
            if (queryTemplateAddress == null)
                throw new ArgumentNullException("queryTemplateAddress", "queryTemplateAddress is null.");
            
            var extProps = new Dictionary<String, String>();
            extProps.Add("address", queryTemplateAddress.ToString());
            // Each condition address is logged under its own key, for example "c-address: 0" for
            // the first.
            for (int i = 0; i < conditionTemplateAddresses.Length; i++)
            {
                extProps.Add("c-address: " + i.ToString(), conditionTemplateAddresses[i].ToString());
            }

            // The log operation name comes from reflection on the running method.
            using (LogScope2State logScope2State = new LogScope2State(services.LoggerService, new LogEntry(1, GetType().FullName, MethodInfo.GetCurrentMethod().Name, extProps) { Level = InstrumentationLevel.High }))
            {
                try
                {
                    var result = new TemplateValidationResult();
                    using (TemplateValidationTransaction validationTransaction = TemplateValidationTransaction.Create(result, services.ValidationLog, "Подготовка шаблонов допустимых условий", queryTemplateAddress.ToString(), "Создание пакета шаблонов"))
                    {
                        // The result template address is passed through unchanged and may be null,
                        // as the parameter documentation allows.
                        var queryTemplateContainerDepotPackage = templateProcessor.PrepareQueryTemplateContainers(services, policyContainer, validationTransaction, queryTemplateAddress, resultTemplateAddress, conditionTemplateAddresses);
                        IValuePolicy<string> savePolicy;
                        if (policyContainer.Acquire<IValuePolicy<string>>().TryGet(typeof(SaveExecutionDump), out savePolicy))
                        {
                            // With the dump policy present, the query depot, each condition depot
                            // and each depot with errors are written to separate files.
                            DumpTemplateContainerDepot(queryTemplateContainerDepotPackage.QueryContainerDepot, savePolicy, "DumpTemplateContainerDepot");
                            foreach (var conditionItem in queryTemplateContainerDepotPackage.ConditionTemplateContainerDepots.Values)
                            {
                                DumpTemplateContainerDepot(conditionItem, savePolicy, "ConditionTemplateContainerDepot");
                            }
                            foreach (var errorItem in queryTemplateContainerDepotPackage.TemplateContainerDepotsWithErrors)
                            {
                                DumpTemplateContainerDepot(errorItem, savePolicy, "TemplateContainerDepotWithError");
                            }
                        }
                        // The pack is returned without checking result.IsValid, unlike
                        // ExecuteTemplate; problems stay in the validation log and in
                        // TemplateContainerDepotsWithErrors.
                        return queryTemplateContainerDepotPackage;
                    }
                }
                catch (Exception e)
                {
                    // Failures are wrapped with the query template address, even when a condition
                    // template caused them.
                    throw new TemplateEngineException(queryTemplateAddress, "Исключение подготовки шаблонов допустимых условий.", e);
                }
            }

        }

        /// <summary>
        /// A null depot writes nothing. The file name follows
        /// namePart_ContainerType_ContainerName.xml in the policy folder, so depots with the same
        /// address parts overwrite each other's dump.
        /// </summary>
        private static void DumpTemplateContainerDepot(ITemplateContainerDepot queryContainerDepot, IValuePolicy<string> savePolicy, string namePart)
        {
            if (queryContainerDepot != null)
            {
                XmlSerializer serializer = queryContainerDepot.Utilities.TemplateContainerSerializer;
                using (FileStream stream = new FileStream(Path.Combine(savePolicy.PolicyValue, String.Format("{0}_{1}_{2}.xml", namePart, queryContainerDepot.Address.ContainerType, queryContainerDepot.Address.ContainerName)), FileMode.Create, FileAccess.Write))
                {
                    serializer.Serialize(stream, queryContainerDepot.TemplateContainer);
                }
            }
        }
    }
}
