using System;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Класс информации для публикации навигационного узла
    /// </summary>
    [Serializable]
    public class NavigationNodePublishInfo
    {
        /// <summary>
        /// Создаст новый экземпляр <see cref="NavigationNodePublishInfo"/> с указанным именем
        /// </summary>
        /// <param name="publicName">Имя публикуемого навигационного узла</param>
        public NavigationNodePublishInfo(string publicName): this(publicName, null, null, null)
        {
        }

        /// <summary>
        /// Создаст новый экземпляр <see cref="NavigationNodePublishInfo"/> с указанными значениями
        /// </summary>
        /// <param name="publicName">Имя публикуемого навигационного узла</param>
        /// <param name="inParameterInfos">Коллекция описывающая входные параметры</param>
        /// <param name="outParameterInfos">Коллекция описывающая выходные параметры</param>
        /// <param name="windowCloseParameterInfos">Коллекция описывающая выходные параметры доступные при обработке события закрытия окна</param>
        public NavigationNodePublishInfo(string publicName, PublicNodeParameterInfo[] inParameterInfos, PublicNodeParameterInfo[] outParameterInfos, PublicNodeParameterInfo[] windowCloseParameterInfos)
        {
            // An empty name is rejected with the same exception as null.
            if (string.IsNullOrEmpty(publicName))
            {
                throw new ArgumentNullException("publicName");
            }

            this.PublicName = publicName;
            // A null array becomes an empty collection, so the three parameter collections are
            // never null. Callers can enumerate them without checks.
            this.InParameterInfos = new PublicNodeParameterInfoCollection(inParameterInfos ?? new PublicNodeParameterInfo[0]);
            this.OutParameterInfos = new PublicNodeParameterInfoCollection(outParameterInfos ?? new PublicNodeParameterInfo[0]);
            // Parameters that are available while handling the close event of the window of the
            // created subsystem.
            this.WindowCloseParameterInfos = new PublicNodeParameterInfoCollection(windowCloseParameterInfos ?? new PublicNodeParameterInfo[0]);
        }

        /// <summary>
        /// Имя публикуемого навигационного узла
        /// </summary>
        public string PublicName { get; private set;}

        /// <summary>
        /// Входные публикуемые параметры
        /// </summary>
        public PublicNodeParameterInfoCollection InParameterInfos{ get; private set;}

        /// <summary>
        /// Выходные публикуемые параметры
        /// </summary>
        public PublicNodeParameterInfoCollection OutParameterInfos { get; private set;}

        /// <summary>
        /// Параметры, используемые при обработке события закрытия окна в создаваемой подсистеме 
        /// </summary>
        public PublicNodeParameterInfoCollection WindowCloseParameterInfos { get; private set;}
    }
}
