/*
 * Builds an ordered list of batch steps from template items and runs them one after another
 * against a shared data context. FillCollection turns each item into an ItemContainer. The
 * container holds either a ReferencedOperationCommandBase wrapping a prepared child operation, or
 * an instance of an IBatchStatement type found by type name or command name, together with its
 * loaded parameters and output declarations. ApplyOptions forwards options to every statement.
 * Execute then creates each step's execution context and binds attributed context properties to
 * input parameters by reflection. It runs the statement between the BatchOptionCollection hooks
 * and writes attributed properties and renamed outputs back into the data context.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommonComponents.Shared;
using CommonComponents.Templates.Operation.Engine;
using CommonComponents.Templates.Operation.Commands;
using CommonComponents.Templates.Types;
using System.Reflection;

namespace CommonComponents.Templates.Operation
{
    /// <summary>
    /// Обеспечивает построение исполняемого пакета операторов и выполнение операторов пакета в установленном порядке.
    /// </summary>
    public sealed class BatchStatementCollection
    {
        /// <summary>
        /// Everything one step needs, kept from FillCollection until Execute; containers are reused
        /// by every Execute call, so their parameter collections and property maps carry over
        /// between runs.
        /// </summary>
        private sealed class ItemContainer
        {
            /// <summary>
            /// Имя реализации объекта, исполняющего шаг пакета.
            /// </summary>
            public String StatementName = null;

            /// <summary>
            /// Тип объекта, представляющего контекст выполнения.
            /// </summary>
            public Type ExecutionContextType = null;

            /// <summary>
            /// Коллекция входных параметров и выходных сообщений, ассоциированны с исполняющим шагом.
            /// </summary>
            public TemplateParameterCollection Parameters;

            /// <summary>
            /// Исполняемый шаг.
            /// </summary>
            public IBatchStatement Statement = null;

            /// <summary>
            /// Выходные параметры, управляющие формированием результата работы выполняемого шага.
            /// </summary>
            public Dictionary<String, OperationOutputParameterType> Outputs = new Dictionary<String, OperationOutputParameterType>();

            /// <summary>
            /// Свойства контекста выполнения с возможной ассоциацией с параметрами и выходными сообщениями.
            /// </summary>
            public Dictionary<String, PropBind> ExecutionContextProperties = new Dictionary<String, PropBind>();

        };

        /// <summary>
        /// Pairs one execution context property with the input parameter and the output declaration
        /// that share its binding name; either partner may be absent.
        /// </summary>
        private sealed class PropBind
        {
            public PropertyInfo property;
            /// <summary>
            /// Stays null when the step has no parameter with the binding name, and then the
            /// property is not assigned before execution.
            /// </summary>
            public TemplateParameterBase inParameter;
            /// <summary>
            /// Stays null when the step has no output with the binding name, and then the property
            /// is not copied to the data context.
            /// </summary>
            public OperationOutputParameterType outParameter;
        };

        /// <summary>
        /// Исполняемые шаги пакета.
        /// </summary>
        private List<ItemContainer> statements;

        /// <summary>
        /// Создает экземпляр класса.
        /// </summary>
        public BatchStatementCollection()
        {
            // List order is the order of the template items and therefore the execution order.
            statements = new List<ItemContainer>();
        }

        /// <summary>
        /// Инициализирует пакет из описания шаблона шага.
        /// </summary>
        /// <param name="policyContainer">Политики исполнения.</param>
        /// <param name="validationTransaction">Результат проверки корректности описания пакета.</param>
        /// <param name="templateState">Данные обработки шаблона операции.</param>
        /// <param name="processor">Процессор обработки шаблона операции</param>
        /// <param name="statements">Шаги пакета из исходного шаблона.</param>
        public bool FillCollection(PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateDepot templateState, IOperationTemplateProcessor processor, IEnumerable<OperationBatchItemType> statements)
        {
            // Arguments are checked before any item is read, so a null argument throws instead of
            // adding a validation message.
            if (templateState == null) throw new ArgumentNullException("templateState");
            if (validationTransaction == null) throw new ArgumentNullException("validationTransaction");
            if (statements == null) throw new ArgumentNullException("statements");
            if (processor == null) throw new ArgumentNullException("processor");
            if (policyContainer == null) throw new ArgumentNullException("policyContainer");

            // Items are handled in sequence and the first invalid item ends the fill with false;
            // containers already added for earlier items remain in the list.
            foreach (OperationBatchItemType statement in statements)
            {
                if (statement.Item == null)
                {
                    validationTransaction.AddErrorMessage("Не задан вызываемый элемент");
                    return false;
                }

                // The item must be either a command or a template reference; the two casts decide
                // which branch builds the container.
                OperationCommandType operation = statement.Item as OperationCommandType;
                TemplateRefType reference = statement.Item as TemplateRefType;

                if (operation == null && reference == null)
                {
                    validationTransaction.AddErrorMessage("Задан неподдерживаемый вызываемый элемент с типом [{0}].", statement.Item.GetType().FullName);
                    return false;
                }
                if (reference != null)
                {
                    #region Подготовка вызова внешней операции

                    // An empty reference is reported with its empty value in the message.
                    if (String.IsNullOrEmpty(reference.reference))
                    {
                        validationTransaction.AddErrorMessage("Ссылка [{0}] на шаблон операции не задана.", reference.reference);
                        return false;
                    }
                    var referenceAddress = new TemplateAddress();
                    // The reference is turned into an address using the current template's
                    // address; a failed parse is reported and stops the fill.
                    if (!referenceAddress.Parse(reference, templateState.Address))
                    {
                        validationTransaction.AddErrorMessage("Ссылка [{0}] на шаблон операции задана неверно. Попытка сформировать TemplateAddress закончился провалом.", reference.reference);
                        return false;
                    }

                    // The child operation is prepared now, at fill time, from the parsed address,
                    // not when the batch runs.
                    OperationTemplateState childState = processor.PrepareOperation(policyContainer, referenceAddress.MakeUri());

                    var context = new ItemContainer();
                    // StatementName is left null for referenced operations, so the option hooks
                    // receive a null name for these steps.
                    context.Statement = new ReferencedOperationCommandBase(childState);
                    // Parameters are loaded with "Batch" as the last argument here, whereas
                    // commands pass their implementation type's short name.
                    context.Parameters = TemplateParameterCollection.LoadParameters<OperationParameterBase, OperationParameterType>(policyContainer, validationTransaction, templateState, statement.Parameter, "Batch");
                    context.Outputs = new Dictionary<String, OperationOutputParameterType>();
                    // Outputs are keyed by name; Dictionary.Add throws ArgumentException if two
                    // outputs of one item share a name.
                    foreach (var item in statement.Output)
                    {
                        context.Outputs.Add(item.name, (OperationOutputParameterType)item);
                    }

                    this.statements.Add(context);
                    #endregion
                }
                else if (operation != null)
                {
                    #region Определение исполняемого типа шага

                    Type impl = null;
                    // An explicit type name takes precedence over the command name; Type.GetType
                    // with throwOnError false returns null for an unknown type, which is reported
                    // here.
                    if (!String.IsNullOrEmpty(operation.type))
                    {
                        impl = Type.GetType(operation.type, false);
                        if (impl == null)
                        {
                            validationTransaction.AddErrorMessage("Шаблон операции содержит команду с типом [{0}]. Данный тип не определен.", operation.type);
                            return false;
                        }
                    }
                    else if (!String.IsNullOrEmpty(operation.name))
                    {
                        // Without a type name, the command name is looked up through the
                        // template's type resolver in the "OperationTemplate"/"Command" area.
                        if (!templateState.TypesResolver.TryResolveType("OperationTemplate", "Command", operation.name, out impl))
                        {
                            validationTransaction.AddErrorMessage("Ошибка при определении типа команды по ее имени.Имя опции: [{0}]; ", operation.name);
                            return false;
                        }
                    }
                    // Reached with null when both the type and the name are empty, so such a
                    // command is rejected here.
                    if (impl == null)
                    {
                        validationTransaction.AddErrorMessage("Шаблон операции содержит команду с именем [{0}] и типом [{1}]. Однако сопоставить с ней конкретный тип реализации не удалось.", operation.name, operation.type);
                        return false;
                    }
                    // Only types implementing IBatchStatement can be instantiated and run as
                    // steps.
                    if (!typeof(IBatchStatement).IsAssignableFrom(impl))
                    {
                        validationTransaction.AddErrorMessage("Шаблон операции содержит команду с типом реализации [{0}]. Данный тип не может быть приведен к [{1}].", impl.FullName, typeof(IBatchStatement).FullName);
                        return false;
                    }

                    var context = new ItemContainer();
                    // The assembly-qualified name becomes the step name that Execute passes to
                    // every option hook.
                    context.StatementName = impl.AssemblyQualifiedName;
                    // Activator.CreateInstance needs a public parameterless constructor; if it
                    // fails, the exception propagates out of FillCollection instead of becoming a
                    // validation message.
                    context.Statement = (IBatchStatement)Activator.CreateInstance(impl);
                    context.Parameters = TemplateParameterCollection.LoadParameters<OperationParameterBase, OperationParameterType>(policyContainer, validationTransaction, templateState, statement.Parameter, impl.Name);
                    context.Outputs = new Dictionary<String, OperationOutputParameterType>();
                    foreach (var item in statement.Output)
                    {
                        context.Outputs.Add(item.name, (OperationOutputParameterType)item);
                    }

                    #endregion
                    this.statements.Add(context);
                }
            }
            // True only when every item produced a container.
            return true;
        }

        /// <summary>
        /// Формирование параметров исполнения шагов пакета с помощью провайдера обработки опций.
        /// </summary>
        /// <param name="options">Провайдер обработки опций исполнения озвучившаго параметры настройки.</param>
        /// <param name="templateAddress">Ссылка на шаблон, который иницировал обработку</param>
        public void ApplyOptions(BatchOptionCollection options, TemplateAddress templateAddress)
        {
            if (options == null) throw new ArgumentNullException("options");

            // Each statement receives the same options object, in batch order.
            foreach (ItemContainer item in statements)
            {
                item.Statement.ApplyOptions(options);
            }
        }

        /// <summary>
        /// Выполнение операторов пакета в указанном контексте.
        /// </summary>
        /// <param name="policyContainer">Политики исполнения.</param>
        /// <param name="options">Провайдер обработки опций исполнения озвучившаго параметры настройки.</param>
        /// <param name="optionsContext">Контекст данных, из которого извлекаются настройки и параметры исполнения.</param>
        /// <param name="dataContext">Контекст данных, из котого читаются параметры исполнения и в котрый заражаются возвращаемые результаты.</param>
        public void Execute(PolicyContainer policyContainer, IDataContext optionsContext, IDataContext dataContext, BatchOptionCollection options)
        {
            // Each step gets a fresh execution context that is disposed by the using block, even
            // when the step throws.
            foreach (ItemContainer itemContainer in statements)
            {
                using (var itemContext = itemContainer.Statement.CreateContext())
                {
                    // Policies and options context are set before binding and before any hook sees
                    // the context.
                    itemContext.PolicyContainer = policyContainer;
                    itemContext.OptionsContext = optionsContext;

                    try
                    {
                        // The property map is rebuilt from the context's actual type whenever that
                        // type does not match ExecutionContextType.
                        if (itemContext.GetType() != itemContainer.ExecutionContextType)
                        {
                            MakePropertiesForBind(itemContainer, itemContext);
                        }

                        // Parameters are connected to the data context before binding so that
                        // their values can be read; the finally block disconnects them even if
                        // binding or execution throws.
                        itemContainer.Parameters.TryConnect(dataContext);
                        BindPrametersToExecutionContext(itemContainer, itemContext, dataContext);

                        // The statement body runs at least once and repeats for as long as the
                        // context's RepeateStatement is true after the After hook.
                        do
                        {
                            options.BeforeStatementExecute(itemContainer.StatementName, itemContext, dataContext, itemContainer.Parameters.LocalContext);
                            try
                            {
                                // SkipStatement is read after the Before hook, so a skip only
                                // bypasses ExecuteInternal; the After hook still runs and results
                                // are still extracted.
                                if (!itemContext.SkipStatement)
                                {
                                    itemContainer.Statement.ExecuteInternal(itemContext);
                                }
                            }
                            catch (Exception e)
                            {
                                // The exception is wrapped so the handler hook can mark it handled
                                // or supply a replacement exception.
                                var exceptionContext = new BatchStatementExceptionContext(e);
                                options.StatementExceptionHandler(itemContainer.StatementName, itemContext, exceptionContext, dataContext, itemContainer.Parameters.LocalContext);
                                // A handled exception is swallowed, and the step continues with
                                // the After hook and the repeat check.
                                if (!exceptionContext.Handled)
                                {
                                    // An unhandled failure throws the replacement exception if one
                                    // was supplied; otherwise throw rethrows the original
                                    // exception with its stack trace, and the remaining steps do
                                    // not run.
                                    if (exceptionContext.WrappingException != null)
                                    {
                                        throw exceptionContext.WrappingException;
                                    }
                                    //Если исключение не было обработано, то по умолчанию - перебразывает
                                    throw;
                                }
                            }
                            options.AfterStatementExecute(itemContainer.StatementName, itemContext, dataContext, itemContainer.Parameters.LocalContext);
                        } while (itemContext.RepeateStatement);

                        // Results are written back once, after the last repetition, and only if no
                        // unhandled exception left the loop.
                        ExtractResultToDataContext(itemContainer, itemContext, dataContext);
                    }
                    finally
                    {
                        itemContainer.Parameters.Disconnect();
                    }
                }
            }
        }

        /// <summary>
        /// Получает список свойст контекста выполнения, ассоциированные с входными параметрами или выходными сообщениями.
        /// </summary>
        /// <param name="itemContainer">Элемент пакета.</param>
        /// <param name="itemContext">Контекст выполнения элемента пакета.</param>
        private void MakePropertiesForBind(ItemContainer itemContainer, BatchStatementExecutionContext itemContext)
        {
            // A new map replaces the old one, so bindings always reflect the properties of the
            // current context type.
            itemContainer.ExecutionContextProperties = new Dictionary<String, PropBind>();
            // Type.GetProperties returns only public properties, so non-public ones are never
            // bound.
            var properties = itemContext.GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                // Inherited attributes count too; only the first OperationParameterAttribute of a
                // property is read.
                if (property.IsDefined(typeof(OperationParameterAttribute), true))
                {
                    var attribute = (OperationParameterAttribute)property.GetCustomAttributes(typeof(OperationParameterAttribute), true)[0];
                    // The binding name is the attribute's Name, or the property name when Name is
                    // null; for example, a property Count with no Name binds to the parameter and
                    // the output called "Count".
                    String name = attribute.Name ?? property.Name;
                    var item = new PropBind();
                    item.property = property;
                    // Missing parameter or output names leave the corresponding PropBind field
                    // null.
                    itemContainer.Parameters.TryGetValue(name, out item.inParameter);
                    itemContainer.Outputs.TryGetValue(name, out item.outParameter);
                    // Dictionary.Add throws if two properties resolve to the same binding name.
                    itemContainer.ExecutionContextProperties.Add(name, item);
                }
            }
        }

        /// <summary>
        /// Заполняет свойства контекста выполнения ассоциированны с входными параметрами.
        /// </summary>
        /// <param name="itemContainer">Элемент пакета.</param>
        /// <param name="itemContext">Контекст выполнения элемента пакета.</param>
        /// <param name="dataContext">Контекст данных, из котого читаются параметры исполнения и в котрый заражаются возвращаемые результаты.</param>
        private void BindPrametersToExecutionContext(ItemContainer itemContainer, BatchStatementExecutionContext itemContext, IDataContext dataContext)
        {
            // The input parameter accessor is set on the context before any property is assigned.
            itemContext.InParametersCollection = itemContainer.Parameters.CreateAccessor();

            // Contexts of referenced operations also get the data context itself, so the child
            // operation can work with the batch's data.
            if (itemContext is ReferencedOperationCommandBase.ReferencedOperationBatchStatementExecutionContext)
            {
                var itemContext2 = (ReferencedOperationCommandBase.ReferencedOperationBatchStatementExecutionContext)itemContext;
                itemContext2.DataContext = dataContext;
            }
            foreach (var item in itemContainer.ExecutionContextProperties)
            {
                // Only properties with a matching input parameter are assigned; the others keep
                // the values set by CreateContext.
                if (item.Value.inParameter != null)
                {
                    // PropertyInfo.SetValue throws ArgumentException for a property without a
                    // setter and fails when the value's type does not fit the property.
                    item.Value.property.SetValue(itemContext, item.Value.inParameter.ParameterValue, null);
                }
            }
        }

        /// <summary>
        /// Заполняет выходные сообщения значениями из контекста выполнения.
        /// </summary>
        /// <param name="itemContainer">Элемент пакета.</param>
        /// <param name="itemContext">Контекст выполнения элемента пакета.</param>
        /// <param name="dataContext">Контекст данных, из котого читаются параметры исполнения и в котрый заражаются возвращаемые результаты.</param>
        private void ExtractResultToDataContext(ItemContainer itemContainer, BatchStatementExecutionContext itemContext, IDataContext dataContext)
        {
            // First pass: each property with a matching output is written to the data context item
            // named after that output.
            foreach (var item in itemContainer.ExecutionContextProperties)
            {
                if (item.Value.outParameter != null)
                {
                    // A null property value becomes a plain Object, so GetType never fails; a new
                    // item is then created with type System.Object.
                    Object value = item.Value.property.GetValue(itemContext, null) ?? new Object();

                    IDataContextItem ditem =null;
                    // An existing item is reused and keeps its type; an item is created from the
                    // value's runtime type only when the name is missing.
                    if (!dataContext.TryGetItem(item.Value.outParameter.name, out ditem))
                    {
                        ditem = DataContextItemFactory.CreateItem(item.Value.outParameter.name, value.GetType());
                        dataContext.Add(ditem);
                    }
                    ditem.ItemValue = value;
                }
            }

            // Second pass: each output copies the item named by its name into the item named by
            // its outName. For example, output name "Total" with outName "Sum" copies the value
            // just written to "Total" into "Sum", creating "Sum" with Total's type. It runs after
            // the first pass so fresh values are copied, and outputs whose source item is absent
            // are skipped.
            foreach (var item in itemContainer.Outputs)
            {
                IDataContextItem ditem = null;
                if (dataContext.TryGetItem(item.Value.name, out ditem))
                {
                    IDataContextItem outditem = null;
                    if (!dataContext.TryGetItem(item.Value.outName, out outditem))
                    {
                        outditem = DataContextItemFactory.CreateItem(item.Value.outName, ditem.ItemType);
                        dataContext.Add(outditem);
                    }
                    outditem.ItemValue = ditem.ItemValue;
                }
            }
        }
    }
}
