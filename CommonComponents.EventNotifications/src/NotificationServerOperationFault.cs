using System;
using CommonComponents.ExceptionHandling;

namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Ошибка выполнения операции клиентсерверного взаимодействия.
    /// (контракт для того чтобы вызывающая процессинг могла получить человекопонятное сообщение об ошибке)
    /// </summary>
    [Serializable]
    public class NotificationServerOperationFault : BaseFault
    {
        /// <summary>
        /// Создание экземпляра класса.
        /// </summary>
        /// <param name="description">Описание ошибки.</param>
        public NotificationServerOperationFault(string description)
        {
            // Each fault gets a fresh ID, so two faults with the same description remain
            // distinguishable.
            Description = description;
            // ID and Description are members of BaseFault, which this class fills in.
            ID = Guid.NewGuid();
        }
    }
}
