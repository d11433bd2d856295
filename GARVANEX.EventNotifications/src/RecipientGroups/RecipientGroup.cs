namespace GARVANEX.EventNotifications.RecipientGroups
{
	using GARVANEX.Common.Utils;

    /// <summary>
    /// Класс, описывающий группу получателей уведомлений.
    /// </summary>
	class RecipientGroup
	{
        #region Fields
        /// <summary>
        /// Sentinel meaning the group has not been given an identifier, such as before it is
        /// stored.
        /// </summary>
        private const int IdentifierNotDefined = -1;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Создает группу получателей уведомлений.
        /// </summary>
        /// <param name="name">Имя группы получателей.</param>
        /// <param name="description">Описание группы получателей.</param>
		internal RecipientGroup(string name, string description)
		{
			ArgumentsChecker.ThrowIfStringIsNullOrEmpty(name, "name");
			ArgumentsChecker.ThrowIfStringIsNullOrEmpty(description, "description");

			Name = name;
			Description = description;
			// Groups created without an id report IdIsDefined as false.
			Id = IdentifierNotDefined;
		}

        /// <summary>
        /// Создает группу получателей уведомлений.
        /// </summary>
        /// <param name="id">Идентификатор.</param>
        /// <param name="name">Имя группы получателей.</param>
        /// <param name="description">Описание группы получателей.</param>
		internal RecipientGroup(int id, string name, string description)
		{
			ArgumentsChecker.ThrowIfStringIsNullOrEmpty(name, "name");
			ArgumentsChecker.ThrowIfStringIsNullOrEmpty(description, "description");
			// id is a value type, so this check never throws.
			ArgumentsChecker.ThrowIfIsNull(id, "id");

			Name = name;
			Description = description;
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
        /// Имя группы получателей.
        /// </summary>
		internal string Name
		{
			get;
			private set;
		}

        /// <summary>
        /// Описание группы получателей.
        /// </summary>
		internal string Description
		{
			get;
			private set;
		}

        /// <summary>
        /// Идентификатор.
        /// </summary>
		internal int Id
		{
			get;
			private set;
		}
        #endregion Properties
    }
}
