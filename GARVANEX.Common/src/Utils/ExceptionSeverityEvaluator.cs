using System;
using System.Threading;

namespace GARVANEX.Common.Utils
{
    /// <summary>
    /// Предоставляет методы для определения возможных последствий возникновения исключений. 
    /// </summary>
    public static class ExceptionSeverityEvaluator
    {
        /// <summary>
        /// Проверяет, является ли объект исключения
        /// <see cref="Exception"/> или любое из внутренних исключений, является ли неустранимым.
        /// </summary>
        /// <param name="exception">Объект исключения <see cref="Exception"/> для проверки.</param>
        /// <returns><c>true</c>, если объект неустранимый; иначе <c>false</c>.</returns>
        public static bool IsIrrecoverableOrWrapsIrrecoverable(Exception exception)
        {
            // A null exception counts as recoverable rather than raising an error.
            if (exception == null)
                return false;

            bool should = IsIrrecoverable(exception);

            // Walks the whole InnerException chain and stops at the first irrecoverable entry; for
            // example, a ThreadAbortException wrapped twice still gives true.
            if (!should)
                for (Exception cur = exception.InnerException; (cur != null) && (!should); cur = cur.InnerException)
                    should = IsIrrecoverable(cur);

            return should;
        }

        private static bool IsIrrecoverable(Exception exception)
        {
            // Only these three types count; their subclasses also match because the test uses
            // "is".
            return (exception is OutOfMemoryException) ||
                   (exception is StackOverflowException) ||
                   (exception is ThreadAbortException);
        }
    }
}
