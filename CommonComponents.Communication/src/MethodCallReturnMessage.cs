using System;

namespace CommonComponents.Communication
{
    /// <summary>
    /// Представляет модель возвращаемого значения метода
    /// </summary>
    [Serializable]
    public sealed class MethodCallReturnMessage
    {
        /// <summary>
        /// Инициализирует экземпляр класса <see cref="MethodCallReturnMessage"/>
        /// </summary>
        /// <param name="returnValue">Возвращаемое значение</param>
        /// <param name="outArgumentList">Выходные аргументы</param>
        public MethodCallReturnMessage(object returnValue, object[] outArgumentList)
        {
            // Out arguments are required, so a method without any passes an empty array and
            // readers never see null. The return value may be null.
            if (object.ReferenceEquals(outArgumentList, null)) throw new ArgumentNullException("outArgumentList");

            this.ReturnValue = returnValue;
            this.OutArgumentList = outArgumentList;
        }

        /// <summary>
        /// Возвращает или задает возвращаемое значение вызова
        /// </summary>
        public object ReturnValue { get; private set; }

        /// <summary>
        /// Возвращает выходные параметры
        /// </summary>
        public object[] OutArgumentList { get; private set; }
    }
}
