using System;
using System.Configuration;

namespace GARVANEX.ThesAccess.Config.SqlUniprovider
{
    /// <summary>
    /// Описывает раздел конфигурации учетных записей провайдеров, 
    /// которые работают с источников данных SQL.
    /// <code>
    /// Пример описания секции
    /// <?xml version="1.0" encoding="utf-8"?>
    ///<unit.host>
    ///    <sectionGroup name="Unit">
    ///        <section name="GARVANEX.ThesAccess.TestProvidersSqlIL.SqlUniproviderSection" 
    ///                 type="GARVANEX.ThesAccess.Config.SqlUniprovider.SqlUniproviderSection, GARVANEX.ThesAccess" />
    ///    </sectionGroup>
    ///    <Unit>
    ///        <GARVANEX.ThesAccess.TestProvidersSqlIL.SqlUniproviderSection>
    ///        <namedConfigs>
    ///            <namedConfig name="classif">
    ///                <ProviderSettings 
    ///                    sourceType="Procedure"   
    ///                    sourceName="XXX_DataReader.GetClassif" 
    ///                    dataError="#ОШИБКА_В_ТЕКСТЕ" />
    ///            </namedConfig>
    ///        </namedConfigs>
    ///        </GARVANEX.ThesAccess.TestProvidersSqlIL.SqlUniproviderSection>
    ///    </Unit>
    ///</unit.host>
    /// </code>
    /// </summary>
    public sealed class SqlUniproviderSection : ConfigurationSection
    {
        /// <summary>
        /// Содержит конфигурацию именнованных конфигураций, или именнованных SQL провайдеров.
        /// </summary>
        [ConfigurationProperty("namedConfigs", IsDefaultCollection = false, IsRequired = true)]
        [ConfigurationCollection(typeof(SqlUniproviderNamedConfigElementCollection),
            AddItemName = "namedConfig")]
        public SqlUniproviderNamedConfigElementCollection NamedConfigs
        {
            get { return (SqlUniproviderNamedConfigElementCollection)this["namedConfigs"]; }
        }

        /// <summary>
        /// Resolves the section for the profile, then the named provider entry inside it; a missing
        /// entry gives InvalidOperationException, never null.
        /// </summary>
        public static SqlUniproviderNamedConfigElement GetProviderElement(string configProfileName, string namedConfigs)
        {
            var section = Utils.GetConfigurationSection<SqlUniproviderSection>(configProfileName);
            // GetConfigurationSection already throws when the section is not found, so this branch
            // is reached only if the service reports success with a null section.
            if (section == null)
            {
                throw new InvalidOperationException(
                    string.Format(@"В конфигурационном профиле «{0}» отсутсвуют метданные SQL провайдеров."
                        , configProfileName ?? @"по умолчанию"));
            }

            // Lookup is by the namedConfig name attribute, for example "classif" in the sample
            // above.
            SqlUniproviderNamedConfigElement namedConfig = section.NamedConfigs[namedConfigs];
            if (namedConfig == null)
            {
                throw new InvalidOperationException(
                    string.Format(@"В мета данных (конфигурационный профиль «{0}») отсутсвуют метаданные SQL провайдера для именованной конфигурации «{1}»."
                        , configProfileName ?? @"по умолчанию", namedConfigs));
            }

            return namedConfig;
        }
    }
}
