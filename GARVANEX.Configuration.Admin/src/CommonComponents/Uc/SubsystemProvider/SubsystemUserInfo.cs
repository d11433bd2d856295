using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.SubsystemProvider
{
	/// <summary>
	/// Сведения о пользователе подсистемы.
	/// </summary>
	public class SubsystemUserInfo : SubsystemUserInfoContext
	{
		public SubsystemUserInfo(string systemName, string fullName, string[] roles)
		{
			SystemName = systemName;
			FullName = fullName;
			Roles = roles;
		}
	}
}
