using System;
using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Набор данных для выполнения навигационного узла
    /// </summary>
    [Serializable]
    public class NavigationNodeExecutingPack
    {
        /// <summary>
        /// Полное имя интегрированной в UnifiedClient подсистемы
        /// </summary>
        public string SubsystemIntegrationName { get; set; }

        /// <summary>
        /// Имя публикации навигационного узла
        /// </summary>
        public string NodePublicName { get; set; }

        /// <summary>
        /// Идентификатор SmartPart родителя (или вложенного в родителя), 
        /// который будет определен как отображающий создаваемую подсистему
        /// </summary>
        public Guid ParentSmartPartId { get; set; }

        /// <summary>
        /// Контекст выполнения
        /// </summary> 
        public IDataContext ExecutionContext { get; set; }

        /// <summary>
        /// Контект результата выполнения
        /// </summary>
        public IDataContext ResultContext { get; set; }

        /// <summary>
        /// Показывает успешно ли завершился вызов
        /// </summary>
        public bool Successed{get;private set;}

        /// <summary>
        /// Исключение, возникшее при выполнении данного набора
        /// </summary>
        public Exception ExecutionException{get;private set;}

        /// <summary>
        /// Изменит внутреннее состояние пакета
        /// </summary>
        /// <param name="ex">Исключение, возникшее при выполнении пакета</param>
        /// <param name="successed">True, если команда выполнена успешно</param>
        public void UpdateResult(Exception ex, bool successed)
        {
            // Both values are set together, with no check that they agree; a caller may pass
            // success with an exception or failure without one.
            this.ExecutionException = ex;
            this.Successed = successed;
        }
    }
}
