using System;

namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Запрос.
    /// </summary>
    public class Query
    {
        /// <summary>
        /// Создает новый экземпляр запроса.
        /// </summary>
        /// <comment date="05.05.2010">
        /// создано.
        /// </comment>
        public Query()
        {
            // The default query excludes deleted notifications and covers the last seven days up
            // to now.
            ExceptUserProcessingStatus = NotificationUserProcessingStatus.Deleted;
            DateTime nowDate = DateTime.Now;
            // For example, at 10:00 on a day the period starts at 10:00 seven days earlier.
            PeriodStart = nowDate - TimeSpan.FromDays(7);
            // The end time is read separately from the start time, so it can be a little later
            // than nowDate.
            PeriodEnd = PeriodEndNow;
        }

        /// <summary>
        /// Создает новый запрос к AE.
        /// </summary>
        /// <param name="userProcessingStatus">Статус пользовательской обработки.</param>
        /// <comment date="07.05.2010">
        /// создано.
        /// </comment>
        public Query(NotificationUserProcessingStatus userProcessingStatus)
        {
            // The given status is the one excluded, not the one selected.
            ExceptUserProcessingStatus = userProcessingStatus;
            DateTime nowDate = DateTime.Now;
            PeriodStart = nowDate - TimeSpan.FromDays(7);
            PeriodEnd = PeriodEndNow;
        }

        /// <summary>
        /// Создает новый запрос к AE.
        /// </summary>
        /// <param name="userProcessingStatus">Статус пользовательской обработки.</param>
        /// <param name="periodStart">Начало периода.</param>
        /// <comment date="07.05.2010">
        /// создано.
        /// </comment>
        public Query(NotificationUserProcessingStatus userProcessingStatus, DateTime periodStart)
        {
            // An explicit start is taken as given; nothing checks that it is earlier than the end.
            ExceptUserProcessingStatus = userProcessingStatus;
            PeriodStart = periodStart;
            PeriodEnd = PeriodEndNow;
        }

        /// <summary>
        /// Создает новый запрос к AE.
        /// </summary>
        /// <param name="userProcessingStatus">Статус пользовательской обработки.</param>
        /// <param name="periodStart">Начало периода.</param>
        /// <param name="periodEnd">Конец периода.</param>
        /// <comment date="07.05.2010">
        /// создано.
        /// </comment>
        public Query(NotificationUserProcessingStatus userProcessingStatus, DateTime periodStart, DateTime periodEnd)
        {
            // Neither bound is checked, so a start after the end gives an empty period.
            ExceptUserProcessingStatus = userProcessingStatus;
            PeriodStart = periodStart;
            PeriodEnd = periodEnd;
        }

        /// <summary>
        /// Возвращает статус, которому не будут соответствовать выбранные уведомления.
        /// </summary>
        /// <comment date="07.05.2010">
        /// создано.
        /// </comment>
        public NotificationUserProcessingStatus ExceptUserProcessingStatus { get; private set; }
        /// <summary>
        /// Возвращает дату создания, с которой начинает выбор.
        /// </summary>
        /// <comment date="07.05.2010">
        /// создано.
        /// </comment>
        public DateTime PeriodStart { get; private set; }

        /// <summary>
        /// Возвращает дату создания, с которой заканчивает выбор.
        /// </summary>
        /// <remarks>
        /// Если устанавливается статус не доставленные, то можно выбрать проинформированных
        /// пользователя потребителя, которым система отправляет их каждый день, да и вообще
        /// период может устанавливаться по запросы к CacheController.
        /// </remarks>
        /// <comment date="07.05.2010">
        /// создано.
        /// </comment>
        public DateTime PeriodEnd { get; private set; }

        /// <summary>
        /// Если указана дата завершения и начала периода выборки, то указанные даты.
        /// </summary>
        /// <remarks>
        /// В этом случае на дату недоставленных происходит перефильтрация, так как уведомление
        /// может быть непросмотренным, а то и недоставленным пользователю.
        /// </remarks>
        /// <comment date="07.05.2010">
        /// создано.
        /// </comment>
        public bool PeriodNotSpecified
        {
            get
            {
                // Returns true when either bound equals DateTime.MaxValue; every constructor here
                // sets both bounds to finite values.
                return (PeriodStart == DateTime.MaxValue) || (PeriodEnd == DateTime.MaxValue);
            }
        }


        /// <summary>
        /// Возвращает текущую дату для того чтобы выбрать уведомления по текущен дату и старше.
        /// </summary>
        private DateTime PeriodEndNow
        {
            // Evaluated on each read, so every call returns the current local time.
            get { return DateTime.Now; }
        }
    }
}
