using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Сообщения обновления окон
    /// </summary>
    public class WindowInfoMessagesNames
    {
        // Сообщить окну, что случилось обновление одного из его дочерних.
        // Параметр сообщения - имя контекста обновленного окна.
        public const string WindowInfoHasChilds = @"WindowInfo: HasChilds";
    }
}
