namespace GARVANEX.EventNotifications.RecipientGroups
{
	using System.Security;
	using System.Security.Principal;
	using CommonComponents.Instrumentation;
	using GARVANEX.Common;
	using GARVANEX.Common.Utils;

	/// <summary>
	/// Holds no state or behaviour.
	/// </summary>
	class ActiveDirectoryInfoProvider
	{
        #region Constructors
        /// <summary>
        /// Провайдер информации о пользователях и группах пользователей Active Directory.
        /// </summary>
        public ActiveDirectoryInfoProvider()
		{
		}
        #endregion Constructors

    }
}
