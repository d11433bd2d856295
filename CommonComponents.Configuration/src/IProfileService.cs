namespace CommonComponents.Configuration
{
	using System;

	/// <summary>
	/// Сервис профилей
	/// </summary>
	public interface IProfileService
	{
		/// <summary>
		/// Проверяет, загружен ли локально файл профиля
		/// </summary>
		/// <param name="profileInfo">Профиль</param>
		Boolean IsDownloaded(ProfileInfo profileInfo);

		/// <summary>
		/// Загружает профиль
		/// </summary>
		/// <param name="profileInfo">Профиль</param>
		void Download(ProfileInfo profileInfo);

		/// <summary>
		/// Downloads the profile and lets the provider build typed data from its file.
		/// </summary>
		void Download(ProfileInfo profileInfo, IProfileDataProvider dataProvider);

		/// <summary>
		/// Возвращает флаг, является ли профиль статическим
		/// </summary>
		/// <param name="profileInfo">Профиль</param>
		Boolean IsStatic(ProfileInfo profileInfo);
	}
}
