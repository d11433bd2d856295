using System.Diagnostics;
using CommonComponents.Instrumentation;

namespace GARVANEX.Instrumentation.Service
{
    /// <summary>
    /// Базовый класс производительного счетчика: передает вызовы счетчику System.Diagnostics,
    /// который задает наследник.
    /// </summary>
    internal abstract class PerformanceCounterBase : IPerformanceCounter
    {
        /// <summary>
        /// Счетчик, общий для всех экземпляров с тем же типом и именем экземпляра.
        /// </summary>
        protected System.Diagnostics.PerformanceCounter _counter;

        /// <summary>
        /// Признак того, что счетчик был создан (и обнулен) этим экземпляром.
        /// </summary>
        protected bool _createdNew;

        protected PerformanceCounterBase()
        {
        }

        #region Implementation of IPerformanceCounter

        public string CategoryName
        {
            get { return _counter.CategoryName; }
        }

        public string CounterHelp
        {
            get { return _counter.CounterHelp; }
        }

        public string CounterName
        {
            get { return _counter.CounterName; }
        }

        public PerformanceCounterType CounterType
        {
            get { return _counter.CounterType; }
        }

        public PerformanceCounterInstanceLifetime InstanceLifetime
        {
            get { return _counter.InstanceLifetime; }
            set { _counter.InstanceLifetime = value; }
        }

        public string InstanceName
        {
            get { return _counter.InstanceName; }
            set { _counter.InstanceName = value; }
        }

        public string MachineName
        {
            get { return _counter.MachineName; }
        }

        public long RawValue
        {
            get { return _counter.RawValue; }
            set { _counter.RawValue = value; }
        }

        public bool ReadOnly
        {
            get { return _counter.ReadOnly; }
        }

        /// <summary>
        /// Счетчики хранятся в статических полях наследника и через этот класс не освобождаются.
        /// </summary>
        public bool Disposed
        {
            get { return false; }
        }

        public long Decrement()
        {
            return _counter.Decrement();
        }

        public long Increment()
        {
            return _counter.Increment();
        }

        public long IncrementBy(long value)
        {
            return _counter.IncrementBy(value);
        }

        public CounterSample NextSample()
        {
            return _counter.NextSample();
        }

        public float NextValue()
        {
            return _counter.NextValue();
        }

        #endregion
    }
}
