/*
 * Turns a query template plus caller-supplied result and condition settings into SQL commands and
 * runs them. PrepareQuery collects the condition template addresses named in the settings, loads
 * and validates the query and condition containers through PrepareQueryTemplateContainers, and
 * packs the result into an ExecutingState. That state is shared by the later steps:
 * RefreshParameters writes parameter values into its internal context, CompileQuery merges
 * conditions and runs a compiler for each select, Execute loads each awaited select into a
 * DataTable, and AfterExecutingCommands disconnects the parameters. Most validation problems are
 * recorded as messages on nested TemplateValidationTransaction scopes rather than thrown, and
 * Execute does nothing once the root transaction is invalid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommonComponents.Dal;
using CommonComponents.Shared;
using CommonComponents.Templates.Query.Compilers;
using CommonComponents.Templates.TemplateEngine.Policies;
using CommonComponents.Templates.Types;

namespace CommonComponents.Templates.Query
{
    /// <summary>
    /// Holds no fields, so everything a query run needs travels in the ExecutingState and in the
    /// arguments passed to each method.
    /// </summary>
    internal sealed class QueryTemplateProcessor : IQueryTemplateProcessor
    {
        #region IQueryTemplateProcessor Members
        public QueryTemplateProcessor()
        {
        }

        /// <summary>
        /// Builds the ExecutingState for one run. After the argument checks it scans the condition
        /// descriptions to find which condition containers to load, loads and validates them, adds
        /// a default result when none was requested, and clears the old result of every requested
        /// ResultSettings. services and parentState are passed on unchecked.
        /// </summary>
        public ExecutingState PrepareQuery(
            ExternalServicesBase services,
            PolicyContainer policyContainer,
            TemplateValidationTransaction validationTransaction,
            RacSettings racSettings,
            ExecutingState parentState)
        {
            if (validationTransaction == null)
            {
                throw new ArgumentNullException("validationTransaction", "validationTransaction is null.");
            }
            if (racSettings == null)
            {
                throw new ArgumentNullException("racSettings");
            }
            if (racSettings.QueryAddress == null)
            {
                throw new ArgumentNullException("racSettings.QueryAddress");
            }
            if (policyContainer == null)
            {
                throw new ArgumentNullException("policyContainer");
            }

            // The query address is wrapped once and used twice: as the second argument when each
            // condition's addresses are parsed, and as the target those addresses are compared
            // against.
            TemplateAddress queryTemplateAddress = new TemplateAddress(racSettings.QueryAddress);
            // Distinct condition container URIs in first-seen order; they become the
            // conditionTemplateAddresses argument further down.
            List<Uri> conditionTemplateAddresses = new List<Uri>();

            // A missing description list or item list is replaced with an empty one and written
            // back into racSettings, so this loop and PrepareConditions can iterate without null
            // checks. An empty list yields no condition containers.
            QueryConditionContext rcContext = racSettings.ConditionContext;
            rcContext.QueryConditionDiscriptionList = rcContext.QueryConditionDiscriptionList ?? new QueryConditionDescriptionListType();
            rcContext.QueryConditionDiscriptionList.Items = rcContext.QueryConditionDiscriptionList.Items ?? new List<QueryConditionDescriptionBaseType>();

            // All per-condition messages go into one child transaction under the query template
            // address, with a further child transaction for each description.
            using (TemplateValidationTransaction vt = validationTransaction.CreateChild<TemplateAddress>("Подготовка контекста исполнения", queryTemplateAddress, "Сбор информации о применяемых шаблонах условий"))
            {
                foreach (QueryConditionDescriptionBaseType qcdt in rcContext.QueryConditionDiscriptionList.Items)
                {
                    // Null entries are skipped silently, with no message.
                    if (qcdt == null)
                    {
                        continue;
                    }

                    QueryConditionDescriptionType qcdtCondition = qcdt as QueryConditionDescriptionType;
                    using (TemplateValidationTransaction cvt = vt.CreateChild<string>("Обработка пакета настроек", qcdt.GetType().Name, null))
                    {
                        // Only QueryConditionDescriptionType is handled. Any other subclass of the
                        // base type gets an error message and contributes no address.
                        if (qcdtCondition == null)
                        {
                            cvt.AddErrorMessage("Данный тип условия не поддерживается.");
                            continue;
                        }

                        TemplateAddress template;
                        // The condition's own query template address must parse, with
                        // queryTemplateAddress given to TryParse as its second argument. On
                        // failure the error is logged and the description contributes nothing.
                        if (!TemplateAddress.TryParse(qcdtCondition.queryTemplateAddress, queryTemplateAddress, out template))
                        {
                            cvt.AddErrorMessage("Не правильно задан адрес: [{0}] шаблона запроса", qcdtCondition.queryTemplateAddress);
                            continue;
                        }
                        // Only the three address parts listed are compared. A mismatch is logged
                        // as info rather than as an error, and the description is left out of
                        // address collection.
                        if (
                            !template.Compare(
                                 queryTemplateAddress,
                                 new[]
                                                     {
                                                         TemplateAddressParts.ContainerName,
                                                         TemplateAddressParts.ContainerType,
                                                         TemplateAddressParts.ContainerVersion
                                                     }))
                        {
                            cvt.AddInfoMessage(
                                "Адрес: [{0}] шаблона запроса в условие не совпадает с адресом: [{1}] шаблона запроса. Данное условие не будет учтено."
                                , qcdtCondition.queryTemplateAddress, queryTemplateAddress);
                            continue;
                        }
                        // The same variable is reused for the condition template address, which is
                        // also parsed with the query address as the second argument.
                        if (!TemplateAddress.TryParse(qcdtCondition.conditionTemplateAddress, queryTemplateAddress, out template))
                        {
                            cvt.AddErrorMessage("Не правильно задан адрес: [{0}] шаблона допустимых условий", qcdtCondition.conditionTemplateAddress);
                            continue;
                        }

                        // Deduplicates by Uri equality, so descriptions pointing at the same
                        // condition container load it only once. Without this,
                        // PrepareQueryTemplateContainers would log the second copy as a duplicate.
                        if (!conditionTemplateAddresses.Contains(template.MakeUri()))
                        {
                            conditionTemplateAddresses.Add(template.MakeUri());
                        }
                    }
                }
            }

            // Loads the query container and each collected condition container, with no result
            // template. The returned pack has a null QueryContainerDepot when the query container
            // failed validation, which the next check allows for.
            QueryTemplateContainerPack queryTemplateContainerPack =
                this.PrepareQueryTemplateContainers(
                                    services,
                                    policyContainer,
                                    validationTransaction,
                                    queryTemplateAddress.MakeUri(),
                                    null,
                                    conditionTemplateAddresses.ToArray());

            // The default select is applied only when the query container loaded. The current
            // template of that container is cast to QueryType.
            if (queryTemplateContainerPack.QueryContainerDepot != null &&
                queryTemplateContainerPack.QueryContainerDepot.CurrentTemplateDepot != null)
            {
                QueryType queryTemplate = (QueryType)queryTemplateContainerPack.QueryContainerDepot.CurrentTemplateDepot.Template;
                // Example: with an empty ResultContext and a non-empty defaultSelect, one item
                // named Default is added, built from defaultSelect, so a caller who asked for
                // nothing still gets the template's default select. An existing entry or an empty
                // defaultSelect leaves ResultContext unchanged.
                if (racSettings.ResultContext.Count == 0 
                    && !String.IsNullOrEmpty(queryTemplate.defaultSelect))
                {
                    racSettings.ResultContext.Add(new TypedDataContextItem<ResultSettings>("Default", new ResultSettings(queryTemplate.defaultSelect)));
                }
            }

            // Only items whose value is a ResultSettings are kept; other context items are
            // ignored. Each kept item has ResultSlot reset to null, so no result from an earlier
            // run stays in the slot before Execute writes a new one.
            List<ResultSettings> resultSettings = new List<ResultSettings>();
            ResultSettings curResultSettings;
            foreach (IDataContextItem resultSetting in racSettings.ResultContext.Collection)
            {
                curResultSettings = resultSetting.ItemValue as ResultSettings;
                if (curResultSettings != null)
                {
                    resultSettings.Add(curResultSettings);
                    curResultSettings.ResultSlot = null;
                }
            }


            // This state is what RefreshParameters, CompileQuery, Execute and
            // AfterExecutingCommands read and update.
            ExecutingState result = new ExecutingState(policyContainer, validationTransaction, queryTemplateContainerPack, racSettings, parentState, resultSettings);

            return result;
        }

        /// <summary>
        /// Brings parameter values up to date in the state's internal context. racSettings is
        /// published first and the parameters are connected to the context. Unconnected parameters
        /// that carry an inline select have that select run at once through the DAL and take its
        /// result, and suspended parameters compute their value. Each parameter value is then
        /// written back into the context under the parameter's key.
        /// </summary>
        public void RefreshParameters(ExternalServicesBase services, ExecutingState executingState)
        {
            if (executingState == null)
            {
                throw new ArgumentNullException("executingState");
            }

            // The current settings are stored under racSettings before TryConnect, so parameters
            // connecting to that context item see this run's settings.
            executingState.InternalExecutionContext.Acquire<RacSettings>("racSettings").ContextItemValue = executingState.ResultAndConditionSettings;
            executingState.QueryTemplateState.Parameters.TryConnect(executingState.InternalExecutionContext);
            foreach (KeyValuePair<string, TemplateParameterBase> parameterPair in executingState.QueryTemplateState.Parameters)
            {
                // The cast requires every parameter of the template to be a QueryParameterBase;
                // any other kind throws InvalidCastException here.
                QueryParameterBase queryParameter = (QueryParameterBase)parameterPair.Value;
                // Parameters that have no inline select, or that TryConnect connected, go to the
                // else branch and at most run their suspended calculation.
                if (queryParameter.InlineSelect != null && !queryParameter.IsConnected)
                {
                    // The inline select's Command is stored as the DynamicSqlCommand of its
                    // CompilationData directly; no compiler step runs for it here.
                    CompilationData preparedCommand = executingState.Acquire(queryParameter.InlineSelect.DynamicSelectId);
                    preparedCommand.DynamicSqlCommand = queryParameter.InlineSelect.Command;
                    // The result is awaited under a new ResultSettings built from the inline
                    // select's name. The reader comes from QtpUtilities.CreateReader and is cast
                    // to PrimaryResultReader, so CreateReader must return that type.
                    QueryTemplatedCommand queryCommand = new QueryTemplatedCommand(executingState, executingState.RootValidationTransaction, queryParameter.InlineSelect, new ResultSettings(queryParameter.InlineSelect.name));
                    IDalReaderBase dataReader = QtpUtilities.CreateReader(queryParameter, queryCommand);
                    ((ExternalServices)services).DalEngine.Execute(queryCommand, (PrimaryResultReader)dataReader);
                    // When nothing was filled, the parameter keeps its previous value, which is
                    // still copied into the context below.
                    if (queryCommand.WaitResult.Filled)
                    {
                        // For a suspended calculation the raw result is placed under the select
                        // name in a new DataContext built over the internal context, and the
                        // parameter computes its value from that. Otherwise the raw ResultSlot
                        // becomes the value directly.
                        if (queryParameter.SuspendedCalculation)
                        {
                            DataContextHelper dch = new DataContextHelper(new DataContext(executingState.InternalExecutionContext));
                            dch.Acquire<Object>(queryCommand.WaitResult.SelectName).ContextItemValue = queryCommand.WaitResult.ResultSlot;
                            queryParameter.ParameterValue = parameterPair.Value.SuspendedCalculateValue(dch);
                        }
                        else
                        {
                            queryParameter.ParameterValue = queryCommand.WaitResult.ResultSlot;
                        }
                    }
                }
                else
                {
                    // Suspended parameters without an inline select to run compute their value
                    // from the internal context as it stands after connection.
                    if (queryParameter.SuspendedCalculation)
                    {
                        queryParameter.ParameterValue = parameterPair.Value.SuspendedCalculateValue(executingState.InternalExecutionContext);
                    }
                }
                // Each parameter's value, changed or not, is written to the context item acquired
                // under its key and ValueType.
                IDataContextItem parameterContextItem = executingState.InternalExecutionContext.Acquire(parameterPair.Key, queryParameter.ValueType);
                parameterContextItem.ItemValue = queryParameter.ParameterValue;
            }
        }
        /// <summary>
        /// Compiles every select of the query template in order. Conditions are prepared once up
        /// front. Then, for each select, its conditions are attached, and a compiler chosen by the
        /// select's runtime type name builds the column, dynamic condition, join, where, order,
        /// group and having parts before the final Compile call. Execute depends on this having
        /// stored a SQL command for each awaited select.
        /// </summary>
        public void CompileQuery(ExternalServicesBase services, ExecutingState executingState)
        {
            if (executingState == null)
            {
                throw new ArgumentNullException("executingState");
            }

            // The container description, or a placeholder when it is null, goes into the
            // transaction text so messages can be traced to the container.
            using (
                TemplateValidationTransaction vt =
                    executingState.RootValidationTransaction.CreateChild<TemplateAddress>(
                        "Компиляция шаблонов запросов", 
                        executingState.QueryTemplateAddress,
                         "Описание контейнера шаблона: " +
                         (executingState.QueryTemplateState.QueryTemplateContainer.Description ??
                         "<без описания>")))
            {
                // PrepareConditions must run before the loop, because AttachConditionsToSelect
                // reads the ValidConditions list that it rebuilds.
                this.PrepareConditions(services, executingState, vt);
                foreach (QuerySelectBaseType query in executingState.QueryTemplateState.QueryTemplate.Items)
                {
                    // CurrentDynamicSelectId and the select held in CompilationData are set before
                    // the compiler runs, so both refer to the select of this iteration.
                    executingState.CurrentDynamicSelectId = query.DynamicSelectId;
                    executingState.Acquire(query.DynamicSelectId).Select = query;

                    this.AttachConditionsToSelect(services, executingState, vt, query);

                    Type compilerType;
                    // The compiler type is looked up under QueryTemplate and Select by the
                    // select's class name. If none is registered, an error is logged and the loop
                    // stops, so later selects are not compiled either.
                    if (
                        !((ExternalServices)services).TemplateEngine.UserRootTypesResolver.TryResolveType("QueryTemplate", "Select", query.GetType().Name, out compilerType))
                    {
                        vt.AddErrorMessage(
                            "В шаблоне запроса: [{0}] для описания запроса: [{1}] использован тип: [{2}] для которого не определен компилятор в T-SQL. Компиляция шаблона прервана."
                            , executingState.QueryTemplateAddress, query.name, query.GetType().Name);
                        break;
                    }

                    // Activator.CreateInstance needs a public parameterless constructor on the
                    // resolved type, and the cast needs the type to derive from SelectCompiler. A
                    // fresh compiler is made for each select, so no compiler instance is shared
                    // across selects.
                    SelectCompiler compiler = (SelectCompiler)Activator.CreateInstance(compilerType);
                    // The list steps run in this fixed order, each receiving this processor, and
                    // Compile is called only after all of them.
                    compiler.CompileColumnList(services, executingState, vt, this, query);
                    compiler.BuildDynamicConditions(services, executingState, vt, this, query);
                    compiler.CompileJoinList(services, executingState, vt, this, query);
                    compiler.CompileWhereList(services, executingState, vt, this, query);
                    compiler.CompileOrderList(services, executingState, vt, this, query);
                    compiler.CompileGroupList(services, executingState, vt, this, query);
                    compiler.CompileHavingList(services, executingState, vt, this, query);
                    compiler.Compile(services, executingState, vt, this, query);
                }
            }
        }

        /// <summary>
        /// Rebuilds executingState.ValidConditions from the condition descriptions in the settings.
        /// For each supported description whose condition container was loaded, every select
        /// reference is matched by name to a select reference of the condition template. User WHERE
        /// conditions and ORDER items are checked against that template's patterns and bound to the
        /// pattern's column, and then the template's preset conditions and order items are put in
        /// front. Entries that fail the operation, pattern or column checks are removed from the
        /// description lists, which this method edits in place.
        /// </summary>
        private void PrepareConditions(ExternalServicesBase services, ExecutingState executingState, TemplateValidationTransaction inValidationTransaction)
        {
            // Clearing first means a repeated CompileQuery call starts from an empty list instead
            // of adding the same descriptions again.
            executingState.ValidConditions.Clear();
            // The same null-to-empty step as in PrepareQuery, repeated so this method does not
            // depend on PrepareQuery having normalised the same settings object.
            QueryConditionContext rcContext = executingState.ResultAndConditionSettings.ConditionContext;
            rcContext.QueryConditionDiscriptionList = rcContext.QueryConditionDiscriptionList ?? new QueryConditionDescriptionListType();
            rcContext.QueryConditionDiscriptionList.Items = rcContext.QueryConditionDiscriptionList.Items ?? new List<QueryConditionDescriptionBaseType>();

            using (
                TemplateValidationTransaction vt =
                    inValidationTransaction.CreateChild<TemplateAddress>(
                        "Подготовка условий"
                        , executingState.QueryTemplateAddress
                        , "Описание контейнера шаблона: " +
                         (executingState.QueryTemplateState.QueryTemplateContainer.Description ??
                         "<без описания>")))
            {
                foreach (QueryConditionDescriptionBaseType qcdt in rcContext.QueryConditionDiscriptionList.Items)
                {
                    if (qcdt == null)
                    {
                        continue;
                    }

                    QueryConditionDescriptionType qcdtCondition = qcdt as QueryConditionDescriptionType;
                    using (TemplateValidationTransaction cvt = vt.CreateChild<string>("Подготовка условия", qcdt.GetType().Name, null))
                    {
                        if (qcdtCondition == null)
                        {
                            cvt.AddErrorMessage("Данный тип условия не поддерживается.");
                            continue;
                        }

                        TemplateAddress conditionTemplateAddress;
                        // Parsed with the state's query template address as the second argument,
                        // as in PrepareQuery.
                        if (!TemplateAddress.TryParse(qcdtCondition.conditionTemplateAddress, executingState.QueryTemplateAddress, out conditionTemplateAddress))
                        {
                            cvt.AddErrorMessage("Не правильно задан адрес: [{0}] шаблона допустимых условий", qcdtCondition.conditionTemplateAddress);
                            continue;
                        }
                        // Clearing TemplateName gives the address whose string form is used as the
                        // lookup key. It has to match the depot address strings used as keys in
                        // PrepareQueryTemplateContainers.
                        conditionTemplateAddress.TemplateName = null;

                        // PrepareQuery only loads the condition containers that passed its own
                        // address checks, so conditions referring to other containers are skipped.
                        ITemplateContainerDepot conditionContainerDepot;
                        if (!executingState.QueryTemplateContainerPack.ConditionTemplateContainerDepots.TryGetValue(
                                conditionTemplateAddress.ToString(), out conditionContainerDepot))
                        {
                            continue;
                        }
                        QueryConditionTemplateContainerType conditionContainer =
                            (QueryConditionTemplateContainerType)conditionContainerDepot.TemplateContainer;
                        // Iterating a copy lets references without a matching template select be
                        // removed from the description during the loop.
                        foreach (
                            QueryConditionSelectDescriptionType qcdtSelect in
                                new List<QueryConditionSelectDescriptionType>(qcdtCondition.SelectReference))
                        {
                            // Matching is by name against the select references still present in
                            // the condition template after MakeConditionTemplateContainerDepot
                            // pruned those without a matching query select.
                            QueryConditionTemplateSelectReferenceType templateSelect =
                                conditionContainer.ConditionTemplate.SelectReference.Find(
                                    delegate(QueryConditionTemplateSelectReferenceType csr) { return qcdtSelect.name == csr.name; });

                            if (templateSelect == null)
                            {
                                cvt.AddInfoMessage(
                                    "Пропускаем условие ссылающееся на запрос: [{0}] т.к. он не найден в текущем шаблоне запроса.",
                                    qcdtSelect.name);
                                qcdtCondition.SelectReference.Remove(qcdtSelect);
                                continue;
                            }

                            // Missing Condition, Where and condition list objects are created, so
                            // the checks below and the compilers later find a list, possibly
                            // empty.
                            qcdtSelect.Condition = qcdtSelect.Condition ?? new QueryConditionTemplateConditionType();
                            qcdtSelect.Condition.Where = qcdtSelect.Condition.Where ?? new QueryConditionWhereType();
                            qcdtSelect.Condition.Where.Condition = qcdtSelect.Condition.Where.Condition ?? new List<QueryConditionType>();
                            // Each user WHERE condition must name an operation and reference a
                            // pattern of this template select, and that pattern must be bound to a
                            // column; failing any of these removes the condition with an error.
                            // The type and operation checks after that log errors and skip the
                            // binding step for that condition.
                            foreach (QueryConditionType whereCondition in new List<QueryConditionType>(qcdtSelect.Condition.Where.Condition))
                            {
                                if (whereCondition.Operation == null || String.IsNullOrEmpty(whereCondition.Operation.name))
                                {
                                    cvt.AddErrorMessage("Обнаружено условие в котором не задана операция. Обработка будет прервана.");
                                    qcdtSelect.Condition.Where.Condition.Remove(whereCondition);
                                    continue;
                                }
                                // A missing operand list becomes an empty one.
                                whereCondition.Operation.Items = whereCondition.Operation.Items ?? new List<QueryConditionOperandType>();

                                QueryConditionTemplatePatternType pattern =
                                    templateSelect.Patterns.Find(delegate(QueryConditionTemplatePatternType p) { return p.name == whereCondition.pattern; });

                                if (pattern == null)
                                {
                                    cvt.AddErrorMessage("Условие должно ссылаться на шаблон. И шаблон должен быть привязан к колонке. Обработка будет прервана.");
                                    qcdtSelect.Condition.Where.Condition.Remove(whereCondition);
                                    continue;
                                }

                                QueryConditionTemplateColumnType templateColumn = pattern.Item as QueryConditionTemplateColumnType;
                                if (templateColumn == null)
                                {
                                    cvt.AddErrorMessage("Условие должно ссылаться на шаблон. И шаблон должен быть привязан к колонке. Обработка будет прервана.");
                                    qcdtSelect.Condition.Where.Condition.Remove(whereCondition);
                                    continue;
                                }

                                if (String.IsNullOrEmpty(pattern.type))
                                {
                                    cvt.AddErrorMessage("В образце: [{0}] условия не задан тип. Обработка будет прервана.", pattern.name);
                                    continue;
                                }

                                TypeInfo typeInfo;
                                if (!TypeInfo.TryParse(pattern.type, out typeInfo))
                                {
                                    cvt.AddErrorMessage("В образце: [{0}] условия задан неизвестный тип: [{1}]. Обработка будет прервана.", pattern.name, pattern.type);
                                    continue;
                                }

                                IParameterContainer tempContainer;
                                // The allowed operations for a type come from a parameter
                                // container registered under QueryConditionTemplate and
                                // type-operations-binding for the type's name. Only the key set of
                                // its dictionary is consulted here.
                                TypeResolvingResult typeResolvingResult = ((ExternalServices)services).TemplateEngine.UserRootTypesResolver.TryResolveParameterContainer("QueryConditionTemplate", "type-operations-binding", typeInfo.Name, out tempContainer);
                                if (typeResolvingResult != TypeResolvingResult.Success || tempContainer == null)
                                {
                                    cvt.AddErrorMessage("В образце: [{0}] условия задан тип: [{1}], для которого не найдено перечисление допустимых операций. Обработка будет прервана.", pattern.name, typeInfo.Name);
                                    continue;
                                }

                                // The cast requires the container's TypedValue to be a
                                // string-keyed string dictionary; any other value type throws
                                // here.
                                Dictionary<string, string> operations = (Dictionary<string, string>)tempContainer.TypedValue;

                                if (!operations.ContainsKey(whereCondition.Operation.name))
                                {
                                    cvt.AddErrorMessage("В условие указана операция: [{0}], которая недопустима для типа: [{1}] заданного в образце: [{2}]. Обработка будет прервана.", whereCondition.Operation.name, typeInfo.Name, pattern.name);
                                    continue;
                                }

                                // Binding: the condition takes the pattern's type, its subject is
                                // replaced by a column item with the pattern's column name, and
                                // the pattern itself is stored in the condition's InternalContext
                                // under the pattern type's name.
                                whereCondition.type = pattern.type;
                                whereCondition.Item = new QueryConditionColumnType {name = templateColumn.name};
                                whereCondition.InternalContext.Add(
                                    new TypedDataContextItem<QueryConditionTemplatePatternType>(typeof (QueryConditionTemplatePatternType).Name, pattern));
                            }

                            // The template's preset WHERE conditions are inserted at the front
                            // only after the user conditions were checked, so the checks above do
                            // not apply to them. Example: preset conditions [A, B] and user
                            // conditions [X] give [A, B, X].
                            if (templateSelect.Condition != null && templateSelect.Condition.Where != null && templateSelect.Condition.Where.Condition != null)
                            {
                                qcdtSelect.Condition.Where.Condition.InsertRange(0, templateSelect.Condition.Where.Condition);
                            }

                            // ORDER items use the same pattern lookup as WHERE conditions but need
                            // no type or operation. A missing pattern, or one not bound to a
                            // column, removes the item.
                            qcdtSelect.Condition.Order = qcdtSelect.Condition.Order ?? new QueryConditionOrderType();
                            qcdtSelect.Condition.Order.Item = qcdtSelect.Condition.Order.Item ?? new List<QueryConditionOrderedItemType>();
                            foreach (QueryConditionOrderedItemType orderedItem in new List<QueryConditionOrderedItemType>(qcdtSelect.Condition.Order.Item))
                            {
                                QueryConditionTemplatePatternType pattern =
                                    templateSelect.Patterns.Find(delegate(QueryConditionTemplatePatternType p) { return p.name == orderedItem.pattern; });

                                if (pattern == null)
                                {
                                    cvt.AddErrorMessage("Элемент сортировки должен ссылаться на шаблон. Обработка будет прервана.");
                                    qcdtSelect.Condition.Order.Item.Remove(orderedItem);
                                    continue;
                                }

                                QueryConditionTemplateColumnType templateColumn = pattern.Item as QueryConditionTemplateColumnType;
                                if (templateColumn == null)
                                {
                                    cvt.AddErrorMessage("Элемент сортировки должен ссылаться на шаблон. Обработка будет прервана.");
                                    qcdtSelect.Condition.Order.Item.Remove(orderedItem);
                                    continue;
                                }

                                // The item is bound to the pattern's column and keeps the pattern
                                // in its InternalContext under the same key string used for WHERE
                                // conditions, since typeof(...).Name yields that text.
                                orderedItem.Item = new QueryConditionColumnType {name = templateColumn.name};
                                orderedItem.InternalContext.Add(
                                    new TypedDataContextItem<QueryConditionTemplatePatternType>("QueryConditionTemplatePatternType", pattern));
                            }

                            // Preset order items also go first, so they come before the user's
                            // items in the list.
                            if (templateSelect.Condition != null && templateSelect.Condition.Order != null && templateSelect.Condition.Order.Item != null)
                            {
                                qcdtSelect.Condition.Order.Item.InsertRange(0, templateSelect.Condition.Order.Item);
                            }
                        }
                    }

                    // Reached only for descriptions that are supported, have a parsable condition
                    // address and have a loaded container; each earlier continue statement skips
                    // it.
                    executingState.ValidConditions.Add(qcdtCondition);
                }
            }
        }

        /// <summary>
        /// Adds to the CompilationData of the given select the Condition of every select reference
        /// in the valid descriptions whose name equals the select's name. Several descriptions can
        /// each add one for the same select.
        /// </summary>
        private void AttachConditionsToSelect(ExternalServicesBase services, ExecutingState executingState, TemplateValidationTransaction validationTransaction, QuerySelectBaseType query)
        {
            CompilationData result = executingState.Acquire(query.DynamicSelectId);
            result.Select = query;
            foreach (QueryConditionDescriptionType qcdtCondition in executingState.ValidConditions)
            {
                foreach (QueryConditionSelectDescriptionType qcdtSelect in qcdtCondition.SelectReference)
                {
                    if (qcdtSelect.name == query.name)
                    {
                        result.Conditions.Add(qcdtSelect.Condition);
                    }
                }
            }
        }


        /// <summary>
        /// Runs each awaited result in ResultWaitList as one DAL command. The command's primary
        /// result set is loaded into a DataTable named after the select and stored in that
        /// ResultSettings' ResultSlot. The first missing select, or the first missing compiled SQL,
        /// logs an error and stops the loop, which leaves the remaining results unfilled.
        /// </summary>
        public void Execute(ExternalServicesBase services, ExecutingState executingState)
        {
            // Any error recorded during preparation or compilation turns the whole run into a
            // no-op, and every ResultSlot stays as it was.
            if (!executingState.RootValidationTransaction.Result.IsValid)
            {
                return;
            }

            foreach (ResultSettings waitResult in executingState.ResultWaitList)
            {
                BaseDalCommand queryCommand = null;
                IDalReaderBase dataReader = null;

                List<QuerySelectBaseType> selects = executingState.QueryTemplateState.QueryTemplate.Items;
                // The select is found by name among the query template's selects. Its
                // DynamicSelectId then locates the CompilationData that CompileQuery filled.
                QuerySelectBaseType select =
                    selects.Find(delegate(QuerySelectBaseType item) { return item.name == waitResult.SelectName; });
                if (select == null)
                {
                    executingState.RootValidationTransaction.AddErrorMessage(
                        "Запрос с именем: [{0}] не найден в шаблоне запроса: [{1}]. Исполнение шаблона прервано.",
                        waitResult.SelectName, executingState.QueryTemplateAddress);
                    break;
                }

                CompilationData selectCompilationData = executingState.Acquire(select.DynamicSelectId);

                // An empty command means CompileQuery produced no SQL for this select, for example
                // because compilation stopped at an earlier select that had no compiler.
                if (String.IsNullOrEmpty(selectCompilationData.DynamicSqlCommand))
                {
                    executingState.RootValidationTransaction.AddErrorMessage(
                        "Внутрення ошибка инфраструктуры исполнения запросов. При исполнении запроса: [{0}] из шаблона с именем: [{1}], не найден подготовленный запрос. Исполнение запроса прервано.",
                        waitResult.SelectName, executingState.QueryTemplateAddress);
                    break;
                }

                queryCommand = new QueryTemplatedCommand(executingState, executingState.RootValidationTransaction, select, waitResult);
                // The reader callback loads a new DataTable named after the select and stores it
                // in ResultSlot; no slot is set unless the DAL invokes the callback.
                dataReader = new PrimaryResultReader(dataReader0 =>
                                                         {
                                                             DataTable result = new DataTable(waitResult.SelectName);
                                                             result.Load(dataReader0, LoadOption.OverwriteChanges);
                                                             waitResult.ResultSlot = result;
                                                         });
                ((ExternalServices)services).DalEngine.Execute((BaseResultsetDalCommand<BaseResultRecord>)queryCommand, (PrimaryResultReader)dataReader);
            }
        }

        /// <summary>
        /// Ends a run by disconnecting the parameters from the context they were connected to in
        /// RefreshParameters.
        /// </summary>
        public void AfterExecutingCommands(ExternalServicesBase services, ExecutingState executingState)
        {
            executingState.QueryTemplateState.Parameters.Disconnect();
        }

        /// <summary>
        /// Opens the query container and each condition container through the template engine and
        /// validates them. Each address must name the expected container type, or ArgumentException
        /// is thrown before anything is opened. A query container that fails validation yields a
        /// pack with no query depot and no condition depots. Condition containers that fail or
        /// repeat are left out of the dictionary and listed in TemplateContainerDepotsWithErrors
        /// instead.
        /// </summary>
        public QueryTemplateContainerPack PrepareQueryTemplateContainers(
            ExternalServicesBase services,
            PolicyContainer policyContainer,
            TemplateValidationTransaction validationTransaction,
            Uri queryTemplateAddress,
            Uri resultTemplateAddress,
            params Uri[] conditionTemplateAddresses)
        {
            if (policyContainer == null)
            {
                throw new ArgumentNullException("policyContainer", "policyContainer is null.");
            }
            if (validationTransaction == null)
            {
                throw new ArgumentNullException("validationTransaction", "validationTransaction is null.");
            }
            if (queryTemplateAddress == null)
            {
                throw new ArgumentNullException("queryTemplateAddress", "queryTemplateAddress is null.");
            }
            // The query address must name a QueryTemplateContainerType container.
            if (!TemplateAddress.IsContainerType(queryTemplateAddress, "QueryTemplateContainerType"))
            {
                throw new ArgumentException("queryTemplateAddress", "queryTemplateAddress is not Query Template Address.");
            }
            // The result address is optional; when supplied, it must name a results container.
            if (resultTemplateAddress != null && !TemplateAddress.IsContainerType(resultTemplateAddress, "ResultTemplatesContainerType"))
            {
                throw new ArgumentException("resultTemplateAddress", "resultTemplateAddress is not Result Template Address.");
            }
            // Every element is checked, and one wrong container type rejects the whole call.
            for (int i = 0; i < conditionTemplateAddresses.Length; i++)
            {
                if (!TemplateAddress.IsContainerType(conditionTemplateAddresses[i], "QueryConditionTemplateContainerType"))
                {
                    throw new ArgumentException(string.Format("conditionTemplateAddresses[{0}]", i), "conditionTemplateAddresses is not Query Condition Template Address.");
                }
            }

            List<ITemplateContainerDepot> templateContainerDepotsWithErrors = new List<ITemplateContainerDepot>();
            // Keyed by the depot address string, which is how PrepareConditions finds a container
            // later.
            Dictionary<string, ITemplateContainerDepot> conditionTemplateContainerDepots = new Dictionary<string, ITemplateContainerDepot>(conditionTemplateAddresses.Length);
            // The query container is opened on the outer transaction but validated inside a child
            // transaction, so opening messages and validation messages are recorded at different
            // levels.
            ITemplateContainerDepot queryTemplateContainerDepot = ((ExternalServices)services).TemplateEngine.OpenTemplate(policyContainer, validationTransaction, queryTemplateAddress);
            using (TemplateValidationTransaction vt = validationTransaction.CreateChild<Uri>("Обработка шаблона запроса", queryTemplateAddress, null))
            {
                // Condition validation reads the selectDictionary that query validation stores in
                // each query template's context, so this step must succeed before any condition
                // container is processed.
                if (!MakeQueryTemplateContainerDepot(services, policyContainer, vt, queryTemplateContainerDepot))
                {
                    templateContainerDepotsWithErrors.Add(queryTemplateContainerDepot);
                    // On failure the pack still carries the error list, its condition dictionary
                    // is empty, and no condition or result container is opened.
                    QueryTemplateContainerPack resultPack = new QueryTemplateContainerPack
                                                                {
                                                                    ConditionTemplateContainerDepots = new Dictionary<string, ITemplateContainerDepot>(),
                                                                    QueryContainerDepot = null,
                                                                    ResultContainerDepot = null,
                                                                    TemplateContainerDepotsWithErrors = templateContainerDepotsWithErrors
                                                                };
                    vt.AddErrorMessage("При обработке шаблона запроса были обнаружены ошибки. Дальнейшая обработка шаблонов прервана. Пакет пуст.");
                    return resultPack;
                }
            }

            // The result container, when requested, is opened on the outer transaction and gets
            // none of the validation applied to the other containers.
            ITemplateContainerDepot resultTemplateContainerDepot = null;
            if (resultTemplateAddress != null)
            {
                resultTemplateContainerDepot = ((ExternalServices)services).TemplateEngine.OpenTemplate(policyContainer, validationTransaction, resultTemplateAddress);
            }


            // Each condition container is opened and then validated against the query container in
            // its own child transaction.
            for (int i = 0; i < conditionTemplateAddresses.Length; i++)
            {
                using (TemplateValidationTransaction vt = validationTransaction.CreateChild<Uri>("Обработка шаблона допустимых условий", conditionTemplateAddresses[i], null))
                {
                    ITemplateContainerDepot conditionTemplateContainerDepot = ((ExternalServices)services).TemplateEngine.OpenTemplate(policyContainer, validationTransaction, conditionTemplateAddresses[i]);
                    if (this.MakeConditionTemplateContainerDepot(services, policyContainer, vt, queryTemplateContainerDepot, conditionTemplateContainerDepot))
                    {
                        // A second container with the same address string is rejected even when it
                        // is valid; the first one stays in the dictionary.
                        if (conditionTemplateContainerDepots.ContainsKey(conditionTemplateContainerDepot.Address.ToString()))
                        {
                            templateContainerDepotsWithErrors.Add(conditionTemplateContainerDepot);
                            vt.AddErrorMessage("Шаблон с адресом: [{0}] встречается повторно в списке шаблонов допустимых условий, что не допустимо.", conditionTemplateContainerDepot.Address);
                            continue;
                        }
                        conditionTemplateContainerDepots.Add(conditionTemplateContainerDepot.Address.ToString(), conditionTemplateContainerDepot);
                    }
                    else
                    {
                        templateContainerDepotsWithErrors.Add(conditionTemplateContainerDepot);
                        vt.AddErrorMessage("При обработке шаблона допустимых условий были обнаружены ошибки. Данный шаблон не включен в пакет.");
                    }
                }
            }

            QueryTemplateContainerPack queryTemplateContainerPack =
                new QueryTemplateContainerPack
                    {
                        ConditionTemplateContainerDepots = conditionTemplateContainerDepots,
                        QueryContainerDepot = queryTemplateContainerDepot,
                        ResultContainerDepot = resultTemplateContainerDepot,
                        TemplateContainerDepotsWithErrors = templateContainerDepotsWithErrors
                    };

            return queryTemplateContainerPack;
        }


        /// <summary>
        /// Validates every template of a query container and indexes its selects. For each
        /// template, a selectDictionary mapping select name to column name to column is stored in
        /// the template's context for MakeConditionTemplateContainerDepot. With
        /// KeepOnlyContractPolicy enabled, SQL-level parts such as DAL names, FROM, JOIN, WHERE and
        /// column expressions are cleared. Returns false for an empty container, a template without
        /// selects, or a nameless or duplicate column.
        /// </summary>
        public bool MakeQueryTemplateContainerDepot(
            ExternalServicesBase services,
            PolicyContainer policyContainer,
            TemplateValidationTransaction validationTransaction,
            ITemplateContainerDepot queryTemplateContainerDepot)
        {
            if (policyContainer == null)
            {
                throw new ArgumentNullException("policyContainer", "policyContainer is null.");
            }
            if (validationTransaction == null)
            {
                throw new ArgumentNullException("validationTransaction", "validationTransaction is null.");
            }
            if (queryTemplateContainerDepot == null)
            {
                throw new ArgumentNullException("queryTemplateContainerDepot", "queryTemplateContainerDepot is null.");
            }
            // An empty container is reported only through the false result, with no message.
            if (queryTemplateContainerDepot.Count == 0)
            {
                return false;
            }

            bool result = true;
            IOptionPolicy policy;
            // The policy is optional. When none is registered, a disabled instance is used, so
            // later code can read policy.Enabled without a null check.
            policyContainer.Acquire<IOptionPolicy>().TryGet(typeof(KeepOnlyContractPolicy), out policy);
            policy = policy ?? new KeepOnlyContractPolicy { Enabled = false };

            foreach (ITemplateDepot td in queryTemplateContainerDepot)
            {
                QueryType qt = (QueryType)td.Template;

                // A template without selects ends validation of the whole container at once with
                // false, and any later templates are not checked.
                if (qt.Items == null || qt.Items.Count == 0)
                {
                    return false;
                }

                Dictionary<string, Dictionary<string, QuerySelectColumnType>> selectDictionary = new Dictionary<string, Dictionary<string, QuerySelectColumnType>>();
                DataContextHelper dch = new DataContextHelper(td.Context);
                // selectDictionary.Add below throws ArgumentException if two selects share a name,
                // because the dictionary is keyed by select name.
                dch.Acquire<Dictionary<string, Dictionary<string, QuerySelectColumnType>>>("selectDictionary").ContextItemValue = selectDictionary;

                // The inline select link of every parameter is cleared before the selects are
                // walked.
                foreach (QueryParameterType qpt in qt.Parameters)
                {
                    qpt.InlineSelect = null;
                }

                foreach (QuerySelectBaseType si in qt.Items)
                {
                    Dictionary<string, QuerySelectColumnType> columns = new Dictionary<string, QuerySelectColumnType>();
                    selectDictionary.Add(si.name, columns);

                    // Under the policy every select loses its SQL parameters and its DAL module,
                    // object and scheme, with one warning per select.
                    if (policy.Enabled)
                    {
                        si.SqlParameter = new List<QuerySqlParameterType>();
                        si.dalModule = null;
                        si.dalObject = null;
                        si.dalScheme = null;
                        validationTransaction.AddWarningMessage("В секции Select с именем: [{0}], удалены не контрактные секции, т.к. включена политика: [KeepOnlyContractPolicy].", si.name);
                    }

                    // Only QuerySelectType has columns. Other select kinds get no column checks
                    // and keep an empty column dictionary, although an inline select loses its
                    // Command under the policy.
                    QuerySelectType qs = si as QuerySelectType;
                    if (qs == null)
                    {
                        if (si is QueryInlineSelectType && policy.Enabled)
                        {
                            ((QueryInlineSelectType)si).Command = null;
                        }
                        continue;
                    }

                    if (policy.Enabled)
                    {
                        qs.Attributes = null;
                        qs.From = null;
                        qs.Group = null;
                        qs.Having = null;
                        qs.Join = null;
                        qs.Order = null;
                        qs.Where = null;
                    }
                    foreach (QuerySelectColumnType qsc in qs.Columns)
                    {
                        if (policy.Enabled)
                        {
                            qsc.table = null;
                            qsc.Text = new List<string>();
                            qsc.column = null;
                        }

                        // A nameless or duplicate column makes the result false and is left out of
                        // the dictionary; the first column with a given name is the one kept.
                        if (String.IsNullOrEmpty(qsc.name))
                        {
                            validationTransaction.AddErrorMessage("В секции Select с именем: [{0}] шаблона запроса, не задано имя одной из колонок.", si.name);
                            result = false;
                            continue;
                        }

                        if (columns.ContainsKey(qsc.name))
                        {
                            validationTransaction.AddErrorMessage("В секции Select с именем: [{0}] шаблона запроса, многократно встречается колонка с именем: [{1}].", si.name, qsc.name);
                            result = false;
                            continue;
                        }

                        // An untyped column is still indexed, with only a warning.
                        // MakeConditionTemplateContainerDepot later drops patterns that point at
                        // it.
                        if (String.IsNullOrEmpty(qsc.type))
                        {
                            validationTransaction.AddWarningMessage("В секции Select с именем: [{0}] шаблона запроса, для колонки с именем: [{1}] не задан тип. Данная колонка не может быть использована для задания условий.", si.name, qsc.name);
                        }

                        // Without the policy, each column needs either expression text or both a
                        // table and a column name. With the policy those fields were just cleared,
                        // so the check is skipped. A column failing the check is logged and left
                        // out of the dictionary.
                        if (!policy.Enabled)
                        {
                            if (qsc.Text == null || qsc.Text.Count == 0)
                            {
                                if (String.IsNullOrEmpty(qsc.table) ||
                                    String.IsNullOrEmpty(qsc.column))
                                {
                                    validationTransaction.AddErrorMessage("В секции Select с именем: [{0}] шаблона запроса, для колонки с именем: [{1}] не задано значение выражения и не задана обязательная пара таблица колонка.", si.name, qsc.name);
                                    continue;
                                }
                            }
                        }

                        columns.Add(qsc.name, qsc);
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Validates every condition template in a condition container against the selects of the
        /// query container. Each template is stamped with the query template address. Select
        /// references are pruned to selects that accept conditions, patterns are checked against
        /// the select's indexed columns and take their types, and preset WHERE conditions are
        /// checked and typed. Removals logged as warnings keep the result true, while problems
        /// logged as errors set it to false.
        /// </summary>
        public bool MakeConditionTemplateContainerDepot(
            ExternalServicesBase services,
            PolicyContainer policyContainer,
            TemplateValidationTransaction validationTransaction,
            ITemplateContainerDepot queryTemplateContainerDepot,
            ITemplateContainerDepot conditionTemplateContainerDepots)
        {
            if (policyContainer == null)
            {
                throw new ArgumentNullException("policyContainer", "policyContainer is null.");
            }
            if (validationTransaction == null)
            {
                throw new ArgumentNullException("validationTransaction", "validationTransaction is null.");
            }
            if (queryTemplateContainerDepot == null)
            {
                throw new ArgumentNullException("queryTemplateContainerDepot", "queryTemplateContainerDepot is null.");
            }
            if (conditionTemplateContainerDepots == null)
            {
                throw new ArgumentNullException("conditionTemplateContainerDepots", "conditionTemplateContainerDepots is null.");
            }
            // If either container is empty, the method fails with no message.
            if (queryTemplateContainerDepot.Count == 0)
            {
                return false;
            }

            if (conditionTemplateContainerDepots.Count == 0)
            {
                return false;
            }

            bool result = true;
            IOptionPolicy policy;
            policyContainer.Acquire<IOptionPolicy>().TryGet(typeof(KeepOnlyContractPolicy), out policy);
            policy = policy ?? new KeepOnlyContractPolicy {Enabled = false};

            foreach (ITemplateDepot tdQuery in queryTemplateContainerDepot)
            {
                QueryType qt = (QueryType) tdQuery.Template;

                if (qt.Items == null || qt.Items.Count == 0)
                {
                    return false;
                }

                // Reads back the dictionary that MakeQueryTemplateContainerDepot stored for this
                // template, so the query container must have been validated first.
                Dictionary<string, Dictionary<string, QuerySelectColumnType>> selectDictionary =
                    new DataContextHelper(tdQuery.Context).Acquire<Dictionary<string, Dictionary<string, QuerySelectColumnType>>>(
                    "selectDictionary").ContextItemValue;

                foreach (ITemplateDepot tdCondition in conditionTemplateContainerDepots)
                {
                    QueryConditionTemplateType qct = (QueryConditionTemplateType) tdCondition.Template;
                    // Each condition template records the address of the query template it was
                    // validated against. With several query templates, the last one's address is
                    // the one left.
                    qct.queryTemplateAddress = tdQuery.Address.ToString();

                    foreach (
                        QueryConditionTemplateSelectReferenceType selectReference in
                            new List<QueryConditionTemplateSelectReferenceType>(qct.SelectReference))
                    {
                        // The as-cast also rejects selects that exist but are not QuerySelectType,
                        // such as inline selects; references to them are removed with a warning.
                        QuerySelectType qs =
                            qt.Items.Find(delegate(QuerySelectBaseType si) { return si.name == selectReference.name; }) as QuerySelectType;

                        if (qs == null)
                        {
                            qct.SelectReference.Remove(selectReference);
                            validationTransaction.AddWarningMessage("Удалена секция SelectReference с именем: [{0}], т.к. нет запроса с таким именем в шаблоне запроса, или на него нельзя налагать условия.", selectReference.name);
                            continue;
                        }

                        // With the policy enabled, preset conditions are dropped before any
                        // checking, and the later preset-condition checks find nothing for this
                        // reference.
                        if (policy.Enabled)
                        {
                            selectReference.Condition = null;
                            validationTransaction.AddWarningMessage("В секции SelectReference с именем: [{0}], удалена область предустановленных условиий, т.к. включена политика: [KeepOnlyContractPolicy].", selectReference.name);
                        }

                        // The key is the name just matched in qt.Items, so it is present once
                        // query validation has indexed every select.
                        Dictionary<string, QuerySelectColumnType> columnDictionary = selectDictionary[qs.name];
                        // A select with no indexed columns cannot anchor any pattern. Its pattern
                        // list is replaced by an empty one, and the preset conditions of this
                        // reference are not checked.
                        if (columnDictionary.Count == 0)
                        {
                            selectReference.Patterns = new List<QueryConditionTemplatePatternType>(0);
                            continue;
                        }

                        // Patterns are checked on a copy so removals are possible. Example:
                        // against a column typed date, a pattern with no type takes date, while a
                        // pattern typed text is removed. A pattern whose Item is not a column
                        // skips the column checks.
                        foreach (QueryConditionTemplatePatternType pattern in new List<QueryConditionTemplatePatternType>(selectReference.Patterns))
                        {
                            if (String.IsNullOrEmpty(pattern.name))
                            {
                                result = false;
                                selectReference.Patterns.Remove(pattern);
                                validationTransaction.AddErrorMessage("В секции SelectReference с именем: [{0}], содержится образец без имени, что не допустимо.", selectReference.name);
                                continue;
                            }

                            // A duplicated name removes every pattern with that name at once, not
                            // just the extra ones.
                            if (selectReference.Patterns.FindAll(delegate(QueryConditionTemplatePatternType p) { return pattern.name == p.name; }).Count > 1)
                            {
                                result = false;
                                selectReference.Patterns.RemoveAll(delegate(QueryConditionTemplatePatternType p) { return pattern.name == p.name; });
                                validationTransaction.AddErrorMessage("В секции SelectReference с именем: [{0}], более одного образца.", selectReference.name);
                                continue;
                            }

                            QueryConditionTemplateColumnType templateColumn = pattern.Item as QueryConditionTemplateColumnType;
                            if (templateColumn != null)
                            {
                                QuerySelectColumnType querySelectColumnType;
                                if (!columnDictionary.TryGetValue(templateColumn.name, out querySelectColumnType))
                                {
                                    selectReference.Patterns.Remove(pattern);
                                    validationTransaction.AddWarningMessage("Удален образец с именем: [{0}] в секцие SelectReference с именем: [{1}], т.к. в запросе с таким именем нет колонки: [{2}] на которую ссылается шаблон.", pattern.name, selectReference.name, templateColumn.name);
                                    continue;
                                }

                                if (String.IsNullOrEmpty(querySelectColumnType.type))
                                {
                                    selectReference.Patterns.Remove(pattern);
                                    validationTransaction.AddWarningMessage("Удален образец с именем: [{0}] в секцие SelectReference с именем: [{1}], т.к. в шаблоне запросе колонка: [{2}] колонка на которую ссылается данныый образец не имеет заданного типа.", pattern.name, selectReference.name, templateColumn.name);
                                    continue;
                                }
                                if (!String.IsNullOrEmpty(pattern.type) && pattern.type != querySelectColumnType.type)
                                {
                                    selectReference.Patterns.Remove(pattern);

                                    validationTransaction.AddWarningMessage("Удален образец с именем: [{0}] в секцие SelectReference с именем: [{1}], т.к. в запросе колонка: [{2}] на которую ссылается данный образец имеет тип: [{3}], а в шаблоне допустимых условий тип: [{4}].", pattern.name, selectReference.name, templateColumn.name, querySelectColumnType.type, pattern.type);
                                    continue;
                                }
                                if (String.IsNullOrEmpty(pattern.type))
                                {
                                    pattern.type = querySelectColumnType.type;
                                }
                            }
                        }

                        if (selectReference.Condition != null && selectReference.Condition.Where != null)
                        {
                            // Only references that keep a Where section have their preset
                            // conditions checked. The list is made non-null first so the copy
                            // below can be taken.
                            selectReference.Condition.Where.Condition = selectReference.Condition.Where.Condition ?? new List<QueryConditionType>();
                            foreach (QueryConditionType wc in new List<QueryConditionType>(selectReference.Condition.Where.Condition))
                            {
                                // coupling is cleared on every preset condition before any check
                                // runs.
                                wc.coupling = null;

                                // Preset conditions must name their subject directly, so a pattern
                                // attribute is an error here. User conditions in PrepareConditions
                                // work the other way and must reference a pattern.
                                if (wc.pattern != null)
                                {
                                    result = false;
                                    validationTransaction.AddErrorMessage("В секции SelectReference с именем: [{0}], в секции <Condition> имеется условие с атрибутом pattern, что не допустимо для данной секции.", selectReference.name);
                                    continue;
                                }

                                if (wc.Item == null)
                                {
                                    result = false;
                                    validationTransaction.AddErrorMessage("В секции SelectReference с именем: [{0}], в секции <Condition> имеется условие для которого не задан субъект над которым выполняется условие.", selectReference.name);
                                    continue;
                                }

                                // The subject must be a column of the select or a table field. A
                                // field has no type of its own, so the condition must declare one.
                                // A column takes the indexed column's type, which overwrites any
                                // declared type.
                                QueryConditionColumnType column = wc.Item as QueryConditionColumnType;
                                QueryConditionFieldType field = wc.Item as QueryConditionFieldType;
                                if (column == null && field == null)
                                {
                                    result = false;
                                    validationTransaction.AddErrorMessage("В секции SelectReference с именем: [{0}], в секции <Condition> имеется условие для которого задан субъект неподдерживаемого типа: [{1}].", selectReference.name, wc.Item.GetType());
                                    continue;
                                }

                                if (field != null && String.IsNullOrEmpty(wc.type))
                                {
                                    result = false;
                                    validationTransaction.AddErrorMessage("В секции SelectReference с именем: [{0}], в секции <Condition> имеется условие для которого задан субъект поле таблицы. Необходимо указать тип данных условия атрибутом: [type].", selectReference.name, wc.Item.GetType());
                                    continue;
                                }

                                if (column != null)
                                {
                                    QuerySelectColumnType querySelectColumnType;
                                    // A column missing from the select removes the condition with
                                    // a warning only, and the result stays true.
                                    if (!columnDictionary.TryGetValue(column.name, out querySelectColumnType))
                                    {
                                        selectReference.Condition.Where.Condition.Remove(wc);
                                        validationTransaction.AddWarningMessage("В секции SelectReference с именем: [{0}], в секции <Condition> удалено условие для колонки: [{1}], т.к. данная колонка не присутствует в запросе.", selectReference.name, column.name);
                                        continue;
                                    }

                                    wc.type = querySelectColumnType.type;
                                }

                                // A condition without an operation, or with an unnamed one, is an
                                // error but stays in the list.
                                if (wc.Operation == null)
                                {
                                    result = false;
                                    validationTransaction.AddErrorMessage("В секции SelectReference с именем: [{0}], в секции <Condition> имеется условие для которого не задана операция.", selectReference.name);
                                    continue;
                                }

                                if (String.IsNullOrEmpty(wc.Operation.name))
                                {
                                    result = false;
                                    validationTransaction.AddErrorMessage("В секции SelectReference с именем: [{0}], в секции <Condition> имеется условие для которого не задано имя операции.", selectReference.name);
                                    continue;
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        #endregion
    }
}
