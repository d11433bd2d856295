using System;
using System.Collections.Generic;

namespace GARVANEX.Configuration.Server.Admin
{
	/// <summary>
	/// Контракт сервера администрирования конфигурации. Последние пять методов нужны окну EditSettingsView.
	/// </summary>
	public interface IRemoteConfigurationAdminService
	{
		AvailableOperations GetAvailableOperations();

		List<ADNode> GetADStructure();

		bool IsValidNewConfigVersion(ConfigVersion configVersion, out string reason);

		void CreateNewConfigVersion(ConfigVersion configVersion, string comment);

		List<ChangesetInfo> GetChangesets();

		Changeset GetChangeset(Guid id);

		void SaveChangeset(Guid id, List<Context> contexts, List<VariableValue> values);

		bool IsChangesetReadyToApply(Guid id, out string reason);

		void ApplyChangeset(Guid id);
	}
}
