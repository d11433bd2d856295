using System;
using CommonComponents.Shared;
using CommonComponents.Instrumentation;
using CommonComponents.GenericHost;

namespace CommonComponents.Templates.Operation.Engine
{
    /// <summary>
    ///  Предоставляет базовый функционал исполнения операций.
    /// </summary>
    public sealed class OperationEngineService : IOperationEngineService
    {
        private ITemplateEngine templateEngine;
        private IOperationTemplateProcessor templateProcessor;

        public OperationEngineService( ITemplateEngine templateEngine )
        {
            this.templateEngine = templateEngine;
            // The processor is fetched once, here, so a processor registered or replaced later is
            // not used. A null templateEngine fails here with NullReferenceException.
            this.templateProcessor = templateEngine.TemplateServices.Get<IOperationTemplateProcessor>();
        }

        /// <summary>
        /// Исполняет операцию.
        /// </summary>
        /// <param name="address">Адрес операции.</param>
        public IDataContext ExecuteOperation( Uri address )
        {
            // Without a caller context, a fresh context is used directly and no child is created.
            return ExecuteOperation( address, new PolicyContainer(), new DataContext(), false );
        }

        /// <summary>
        /// Исполняет операцию.
        /// </summary>
        /// <param name="address">Адрес операции.</param>
        /// <param name="policyContainer">Контейнер политик для операции.</param>
        public IDataContext ExecuteOperation( Uri address, PolicyContainer policyContainer )
        {
            return ExecuteOperation( address, policyContainer, new DataContext(), false );
        }

        /// <summary>
        /// Исполняет операцию.
        /// </summary>
        /// <param name="address">Адрес операции.</param>
        /// <param name="context">Дочерний контекст данных к которому следует прилинковать контекст данных исполняемой операции.</param>
        public IDataContext ExecuteOperation( Uri address, IDataContext context )
        {
            // With a caller context, a child is always created, so the caller's context is linked
            // as its parent instead of being used directly.
            return ExecuteOperation( address, new PolicyContainer(), context, true );
        }

        /// <summary>
        /// Исполняет операцию.
        /// </summary>
        /// <param name="address">Адрес операции.</param>
        /// <param name="policyContainer">Контейнер политик для операции.</param>
        /// <param name="context">Дочерний контекст данных к которому следует прилинковать контекст данных исполняемой операции.</param>
        public IDataContext ExecuteOperation( Uri address, PolicyContainer policyContainer, IDataContext context )
        {
            return ExecuteOperation( address, policyContainer, context, true );
        }

        /// <summary>
        /// Исполняет операцию.
        /// </summary>
        /// <param name="address">Адрес операции.</param>
        /// <param name="policyContainer">Контейнер политик для операции.</param>
        /// <param name="context">Контекст данных к которому следует прилинковать контекст данных исполняемой операции.</param>
        /// <param name="createChildContext">Сигнализирует, следует ли создать дочерний контекст для исполняемой операции.</param>
        public IDataContext ExecuteOperation( Uri address, PolicyContainer policyContainer, IDataContext context, bool createChildContext )
        {
            if ( address == null )
                throw new ArgumentNullException( "address" );

            // policyContainer is not checked here; a null one is passed on to PrepareOperation.
            if ( context == null )
                throw new ArgumentNullException( "context" );

            try
            {
                // Create and validate operation state for execution
                OperationTemplateState operationState = templateProcessor.PrepareOperation( policyContainer, address );

                // Create operation operation context if required
                if ( createChildContext )
                    context = context.CreateChildContext( operationState.Template.name );

                // Execution data starts empty on every call and is separate from the linked
                // context.
                IDataContext executionData = new DataContext();

                // Execute operation with execution data
                return templateProcessor.ExecuteOperation( policyContainer, operationState, executionData, context );
            }
            catch ( Exception ex )
            {
                // Every failure inside the try is wrapped together with the address. The null
                // checks above throw before the try and are not wrapped.
                throw new TemplateEngineException( address, "Исключение сервиса обработки шаблона операций.", ex );
            }
        }
    }
}
