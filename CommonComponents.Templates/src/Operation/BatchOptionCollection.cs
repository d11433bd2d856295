/*
 * Builds the list of operation option objects for a batch and relays the batch execution stages to
 * them. LoadOptions turns each declared option into a concrete type. It uses the explicit type
 * name if one is given, otherwise it looks the option's name up in the depot's TypesResolver. It
 * then checks that the type derives from OperationOptionBase, and creates and initializes an
 * instance. Loading stops at the first declaration that fails, after the error is written to the
 * validation transaction; the collection still holds the options loaded before that point. During
 * execution the Before hooks and the exception handler run in declaration order, and the After
 * hooks run in reverse order, so the options nest like scopes around a statement or a batch.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Schema;
using System.Xml.Serialization;
using CommonComponents.Shared;
using CommonComponents.Templates.Operation.Engine;
using CommonComponents.Templates.Types;


namespace CommonComponents.Templates.Operation
{
    /// <summary>
    /// Keeps option instances in the order they were declared, and that order decides the order in
    /// which every execution hook runs.
    /// </summary>
    public class BatchOptionCollection
    {
        /// <summary>
        /// Filled only by LoadOptionsInternal. The execution stages read it, and the After stages
        /// read it through reversed copies.
        /// </summary>
        private List<OperationOptionBase> options = new List<OperationOptionBase>();

        /// <summary>
        /// The private constructor leaves LoadOptions as the only way to get an instance, so every
        /// collection has been through validation and loading.
        /// </summary>
        private BatchOptionCollection()
        {
        }

        /// <summary>
        /// Checks each argument for null, then fills a new collection. The bool from
        /// LoadOptionsInternal is discarded, so callers learn about failures only from the
        /// validation transaction. The returned collection may then be partly filled.
        /// </summary>
        public static BatchOptionCollection LoadOptions(PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateDepot templateState, IEnumerable<OperationOptionType> batchOptions)
        {
            if (policyContainer == null) throw new ArgumentNullException("policyContainer", "policyContainer is null.");
            if (validationTransaction == null) throw new ArgumentNullException("validationTransaction", "validationTransaction is null.");
            if (templateState == null) throw new ArgumentNullException("templateState", "templateState is null.");
            if (batchOptions == null) throw new ArgumentNullException("batchOptions", "batchOptions is null.");

            var result = new BatchOptionCollection();
            result.LoadOptionsInternal(policyContainer, validationTransaction, templateState, batchOptions);
            return result;
        }

        /// <summary>
        /// Wraps the live list read-only rather than copying it. Callers cannot add or remove
        /// options, but they see the same instances that the execution stages use.
        /// </summary>
        public ICollection<OperationOptionBase> GetOptions()
        {
            return new ReadOnlyCollection<OperationOptionBase>(options);
        }

        /// <summary>
        /// Returns false at the first declaration whose type cannot be found, does not derive from
        /// OperationOptionBase, or cannot be matched to any implementation. Options added before
        /// that point stay in the list.
        /// </summary>
        private bool LoadOptionsInternal(PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateDepot templateState, IEnumerable<OperationOptionType> batchOptions)
        {
            foreach (var opt in batchOptions)
            {
                Type optType = null;
                // A non-empty explicit type wins over the name. The name is resolved through the
                // "OperationTemplate"/"Option" registry only when the type is empty.
                if (!string.IsNullOrEmpty(opt.type))
                {
                    // With throwOnError set to false, Type.GetType returns null for an unknown
                    // name instead of throwing, and that null is reported as an undefined type.
                    optType = Type.GetType(opt.type, false);
                    if(optType == null)
                    {
                        validationTransaction.AddErrorMessage("Шаблон операции содержит опцию с типом [{0}]. Данный тип не определен.", opt.type);
                        return false;
                    }
                }
                else if (!string.IsNullOrEmpty(opt.name) && !templateState.TypesResolver.TryResolveType("OperationTemplate", "Option", opt.name, out optType))
                {
                    validationTransaction.AddErrorMessage("Ошибка при определении типа опции по ее имени.Имя опции: [{0}]; ", opt.name);
                    return false;
                }

                // optType is still null here only when both type and name are empty, because the
                // two branches above have already returned on their own failures.
                if (optType == null)
                {
                    validationTransaction.AddErrorMessage("Шаблон операции содержит опцию с именем [{0}] и типом [{1}]. Однако сопоставить с ней конкретный тип реализации не удалось.",
                        opt.name, opt.type);
                    return false;
                }

                // IsAssignableFrom accepts the base class itself and any subclass. This check must
                // come first so that the cast on the next step cannot fail.
                if (!typeof(OperationOptionBase).IsAssignableFrom(optType))
                {
                    validationTransaction.AddErrorMessage("Шаблон операции содержит опцию с типом реализации [{0}]. Данный тип не может быть приведен к [{1}].",
                        optType.FullName, typeof(OperationOptionBase).FullName);
                    return false;
                }

                // Activator.CreateInstance needs a public parameterless constructor. An exception
                // from creation or from initialization is not caught here.
                OperationOptionBase activeOption = (OperationOptionBase) Activator.CreateInstance(optType);
                // Each option is initialized with the raw declaration and the template address
                // before it is added, so the list never holds an uninitialized option.
                activeOption.InitializeInternal(policyContainer, validationTransaction, templateState.Address, opt);
                options.Add(activeOption);
            }
            return true;
        }

        // Execution stages

        internal virtual void BeforeBatchExecute(PolicyContainer policyContainer, IDataContext optionsContext, IDataContext executionContext, IDataContext parametersContext)
        {
            // Runs in declaration order, the opposite of AfterBatchExecute, so the first option
            // declared is the outermost.
            foreach (OperationOptionBase i in options)
            {
                i.BeforeBatchExecute(policyContainer, optionsContext, executionContext, parametersContext);
            }
        }

        internal virtual void BeforeStatementExecute(string statementName, BatchStatementExecutionContext executionContext, IDataContext batchContext, IDataContext parametersContext)
        {
            foreach (OperationOptionBase i in options)
            {
                // The policy container and options context come from the per-statement execution
                // context, not from separate arguments as in the batch-level hooks.
                i.BeforeStatementExecute(executionContext.PolicyContainer, executionContext.OptionsContext, statementName, executionContext, batchContext, parametersContext);
            }
        }

        internal virtual void StatementExceptionHandler(string statementName, BatchStatementExecutionContext executionContext, BatchStatementExceptionContext exContext, IDataContext batchContext, IDataContext parametersContext)
        {
            // Every option's handler is called in declaration order, with nothing between calls
            // that stops the loop, so each option sees the same exception context.
            foreach (OperationOptionBase i in options)
            {
                i.StatementExceptionHandler(executionContext.PolicyContainer, executionContext.OptionsContext, statementName, executionContext, exContext, batchContext, parametersContext);
            }
        }

        internal virtual void AfterStatementExecute(string statementName, BatchStatementExecutionContext executionContext, IDataContext batchContext, IDataContext parametersContext)
        {
            // Reverses a copy so that the stored declaration order is left unchanged for later
            // stages and later statements.
            List<OperationOptionBase> settings = new List<OperationOptionBase>(options);
            settings.Reverse();
            foreach (OperationOptionBase i in settings)
            {
                i.AfterStatementExecute(executionContext.PolicyContainer, executionContext.OptionsContext, statementName, executionContext, batchContext, parametersContext);
            }
        }

        internal virtual void AfterBatchExecute(PolicyContainer policyContainer, IDataContext optionsContext, IDataContext executionContext, IDataContext parametersContext)
        {
            // Same reversed-copy pattern as AfterStatementExecute: the last option declared
            // finishes first.
            List<OperationOptionBase> settings = new List<OperationOptionBase>(options);
            settings.Reverse();
            foreach (OperationOptionBase i in settings)
            {
                i.AfterBatchExecute(policyContainer, optionsContext, executionContext, parametersContext);
            }
        }
    }
}
