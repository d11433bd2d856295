namespace GARVANEX.EventNotifications.RecipientGroups
{
    using GARVANEX.Common.Utils;
    /// <summary>
    /// Класс, описывающий получателя уведомлений.
    /// </summary>
	class Recipient
	{
        #region Fields
        /// <summary>
        /// Sentinel for a recipient without an identifier; IdIsDefined compares against it.
        /// </summary>
        private const int IdentifierNotDefined = -1;
        #endregion Fields
        #region Constructors
        /// <summary>
        /// Создает экземпляр класса <see cref="GARVANEX.EventNotifications.RecipientGroups.Recipient"/>.
        /// </summary>
        /// <param name="name">Имя.</param>
		internal Recipient(string name)
		{
			// Unlike RecipientGroup, the name is not checked and may be null or empty.
			Name = name;
			Id = IdentifierNotDefined;
		}

        /// <summary>
        /// Создает экземпляр класса <see cref="GARVANEX.EventNotifications.RecipientGroups.Recipient"/>.
        /// </summary>
        /// <param name="id">Идентификатор.</param>
        /// <param name="name">Имя.</param>
		internal Recipient(int id, string name)
		{
			Name = name;
			Id = id;
		}
        #endregion Constructors
        #region Properties
        /// <summary>
        /// Определен ли идентификатор.
        /// </summary>
		internal bool IdIsDefined
		{
			get { return (Id != IdentifierNotDefined); }
		}

        /// <summary>
        /// Идентификатор.
        /// </summary>
		internal int Id
		{
			get;
			private set;
		}

        /// <summary>
        /// Имя.
        /// </summary>
		internal string Name
		{
			get;
			private set;
		}
        #endregion Properties
    }
}
