using System;

namespace CommonComponents.Uc.Infrastructure.Interface
{
    /// <summary>
    ///  Параметры события изменения состояния
    /// </summary>
    public class EventArgs<T> : EventArgs
    {
        private T _data;

        /// <summary>
        /// constructor 
        /// </summary>
        public EventArgs(T data)
        {
            _data = data;
        }

        /// <summary>
        /// параметры
        /// </summary>
        public T Data { get { return _data; } }
    }
}
