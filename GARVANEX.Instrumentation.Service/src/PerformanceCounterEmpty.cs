using System.Diagnostics;
using CommonComponents.Instrumentation;
namespace GARVANEX.Instrumentation.Service
{
    /// <summary>
    /// Класс службы производительных счетчиков, используемый
    /// в случаях, если указанные счетчики не найдены (например,
    /// в случае, если не была выполнена процедура инсталляции счетчиков.
    /// </summary>
    /// <remarks>
    /// Данный класс осуществляет свою работу без участия ввода\вывода,
    /// является потокобезопасным и работает с минимальными затратами
    /// времени и памяти.
    /// </remarks>
    internal class PerformanceCounterEmpty : IPerformanceCounter
    {
        /// <summary>
        /// Хранит пустую структуру образца счетчика.
        /// </summary>
        private static CounterSample _emptySample;

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        public PerformanceCounterEmpty()
        {
            // Получаем пустой образец счетчика.
            _emptySample = new CounterSample();
        }

        #region Implementation of IPerformanceCounter

        /// <summary>
        /// Возвращает имя категории счетчика.
        /// </summary>
        public string CategoryName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Возвращает сообщение помощи со счетчика.
        /// </summary>
        public string CounterHelp
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Возвращает имя счетчика.
        /// </summary>
        public string CounterName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Получает тип счетчика.
        /// </summary>
        public System.Diagnostics.PerformanceCounterType CounterType
        {
            // Properties return fixed values and setters ignore their input, so callers can use
            // this object exactly like a real counter.
            get { return System.Diagnostics.PerformanceCounterType.NumberOfItemsHEX32; }
        }

        /// <summary>
        /// Получает или устанавливает период действия счетчика.
        /// </summary>
        public System.Diagnostics.PerformanceCounterInstanceLifetime InstanceLifetime
        {
            get { return System.Diagnostics.PerformanceCounterInstanceLifetime.Global; }
            set {}
        }

        /// <summary>
        /// Получает или устанавливает имя экземпляра.
        /// </summary>
        public string InstanceName
        {
            get { return string.Empty; }
            set {}
        }

        /// <summary>
        /// Возвращает имя компьютера счетчика.
        /// </summary>
        public string MachineName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Получает или устанавливает счетчик без обработки значения.
        /// </summary>
        public long RawValue
        {
            get { return 0; }
            set {}
        }

        /// <summary>
        /// Получает значение, которое определяет, является ли этот 
        /// объект доступным только для чтения.
        /// </summary>
        public bool ReadOnly
        {
            // ReadOnly and Disposed are always true, which tells callers that nothing is backed by
            // a real counter.
            get { return true; }
        }

        /// <summary>
        /// Получает свойство, которое указывает, что этот объект уничтожен.
        /// </summary>
        public bool Disposed
        {
            get { return true; }
        }

        /// <summary>
        /// Уменьшает значение счетчика на один.
        /// </summary>
        public long Decrement()
        {
            // Counter operations change nothing and always return zero.
            return 0;
        }

        /// <summary>
        /// Увеличивает значение счетчика на 1.
        /// </summary>
        public long Increment()
        {
            return 0;
        }

        /// <summary>
        /// Увеличивает значение счетчика на заданную величину.
        /// </summary>
        public long IncrementBy(long value)
        {
            return 0;
        }

        /// <summary>
        /// Получает следующий образец счетчика, используя текущий счетчик.
        /// </summary>
        public CounterSample NextSample()
        {
            return _emptySample;
        }

        /// <summary>
        /// Получает вычисленное значение счетчика.
        /// </summary>
        public float NextValue()
        {
            return 0.0f;
        }

        /// <summary>
        /// Освобождает все ресурсы, занятые обрабатываемым объектом.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
