using System;
using System.Security.AccessControl;
using System.Threading;

namespace GARVANEX.Common.Hosting
{
    /// <summary>
    /// Группирует функционал, позволяющий создавать объект-дескриптор ожидания и выступающий инциатором этой блокировки и
    /// объекты-дескрипторы, ожидающие события освобождения первого объекта.
    /// Кросс-процессный дескриптор ожидания, созданный вызовом этого метода принято использовать
    /// для реализации зависимости запуска одного процесса от сигнала другого. 
    /// Например, если программное обеспечение должно ожидать "сигнала", подаваемого сторонней службой
    /// прежде, чем начать выполнение, то можно применить этот механизм для реализации функционала ожидания.<br/>
    /// Для этого в одном процессе вызывается метод StartOriginator, а в другом — WaitOriginator.
    /// </summary>
    public static class DependencyWaitHandle
    {
        /// <summary>
        /// Запускает объект-дескриптор ожидания.
        /// </summary>
        /// <param name="nameParts">Наименование дескриптора ожидания, состоящее из группы наименований, объединяемых
        /// разделителем '-'</param>
        /// <returns>Объект-дескриптор ожидания.</returns>
        /// <remarks>
        /// Для того, чтобы отпустить все ожидающие объекты, объект, вернувший ссылку на свой экземпляр при вызове
        /// StartOriginator метода Set.
        /// </remarks>
        public static EventWaitHandle StartOriginator(string[] nameParts)
        {
            // With no exception factory, an existing handle with the same name is returned instead
            // of throwing.
            return StartOriginator(nameParts, null);
        }

        /// <summary>
        /// Запускает объект-дескриптор ожидания.
        /// </summary>
        /// <param name="nameParts">Наименование дескриптора ожидания, состоящее из группы наименований, объединяемых
        /// разделителем '-'</param>
        /// <param name="exceptionFunc">Функция, возвращающая объект исключения, в случае, если объект-дескриптор 
        /// ожидания с таким именем уже существует.</param>
        /// <returns>Объект-дескриптор ожидания.</returns>
        /// <remarks>Для того, чтобы отпустить все ожидающие объекты, объект, вернувший ссылку на свой экземпляр при вызове
        /// StartOriginator метода Set.</remarks>
        public static EventWaitHandle StartOriginator(string[] nameParts, Func<Exception> exceptionFunc)
        {
            bool exists;
            // The event is ManualReset and starts unsignaled. A single Set releases every current
            // and later waiter until Reset is called.
            var eventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset, GetName(nameParts),
                                                      out exists);
            if (!exists && exceptionFunc != null)
            {
                // The handle is closed before throwing so the named kernel object is not held by a
                // reference the caller never receives.
                eventWaitHandle.Close();
                throw exceptionFunc();
            }

            // The caller owns the returned handle and must call Set to release waiters. The name
            // stays alive only while some handle to it is open.
            return eventWaitHandle;
        }

        /// <summary>
        /// Заставляет один объект, являющий нитью ожидать освобождения заранее определенного <see cref="EventWaitHandle"/>.
        /// Объект-дескриптор предваритльно генерируется через вызов метода <see cref="StartOriginator(string[])"/> или 
        /// <see cref="StartOriginator(string[], Func{Exception})"/>.
        /// </summary>
        /// <param name="nameParts">Наименование дескриптора ожидания, состоящее из группы наименований, объединяемых
        /// разделителем '-'.</param>
        /// <param name="timeout">Максимальное время ожидания освобождения.</param>
        public static void WaitOriginator(string[] nameParts, TimeSpan timeout)
        {
            bool originatorExists;
            // The existence flag is dropped here, so a missing originator and a timeout look the
            // same to the caller.
            WaitOriginator(nameParts, timeout, out originatorExists);
        }

        /// <summary>
        /// Заставляет один объект, являющий нитью ожидать освобождения заранее определенного <see cref="EventWaitHandle"/>.
        /// Объект-дескриптор предваритльно генерируется через вызов метода <see cref="StartOriginator(string[])"/> или 
        /// <see cref="StartOriginator(string[], Func{Exception})"/>.
        /// </summary>
        /// <param name="nameParts">Наименование дескриптора ожидания, состоящее из группы наименований, объединяемых
        /// разделителем '-'.</param>
        /// <param name="timeout">Максимальное время ожидания освобождения.</param>
        /// <param name="originatorExists">Возвращает true - если объект-дескриптор ожидания создан 
        /// объектом-иницаитором ожидания, false - в обртаной ситуации.</param>
        /// <returns>Результат ожидания: 
        /// true  - если объект-дескриптор в состоянии Released,
        /// false - если истек таймаут.</returns>
        public static bool WaitOriginator(string[] nameParts, TimeSpan timeout, out bool originatorExists)
        {
            // The event is opened with Synchronize rights only, which is enough to wait on it but
            // not to signal it.
            try
            {
                // Получаем объект-дескриптор
                using (var waitHandle = EventWaitHandle.OpenExisting(GetName(nameParts), EventWaitHandleRights.Synchronize))
                {
                    originatorExists = true;
                    // The using block disposes this opened handle after waiting. The originator's
                    // own handle keeps the event alive.
                    return waitHandle.WaitOne(timeout);
                }
            }
            catch(WaitHandleCannotBeOpenedException)
            {
                // When no event with this name exists, the method returns false at once instead of
                // waiting for the timeout.
                originatorExists = false;
                return false;
            }
        }

        /// <summary>
        /// Получает уникальное имя дескриптора ожидания.
        /// </summary>
        /// <param name="nameParts">Наименование дескриптора ожидания, состоящее из группы наименований, объединяемых
        /// разделителем '-'.</param>
        /// <returns>Имя дескриптора ожидания.</returns>
        private static string GetName(string[] nameParts)
        {
            // A fixed prefix is added before the joined parts. For example, {"A","B"} gives the
            // prefix followed by "A-B". A null array throws here, and an empty array yields the
            // prefix alone.
            return "DA93C544-6AD1-489e-9CC5-9677220FF382:" + string.Join("-", nameParts);
        }
    }
}
