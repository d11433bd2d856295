/*
 * Reads thesaurus service settings from a configuration file given by path, not from the running
 * program's own configuration. The constructor opens the file and keeps its thesaccess.service
 * section. The three query methods then walk that section level by level: named configs, then each
 * config's classifiers, then each classifier's properties. Callers pass down the names returned by
 * the level above.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using GARVANEX.ThesAccess.Config.Service;
using GARVANEX.ThesAccess.Config;


namespace GARVANEX.ThesAccess.Controls.Designtime {
    internal class ThesAccessConfig {
        private ServiceSection _serviceSection;

        /// <summary>
        /// A null or empty path throws ArgumentNullException. A file lacking a ServiceSection under
        /// that name throws InvalidOperationException, so a constructed instance always holds a
        /// section.
        /// </summary>
        public ThesAccessConfig(string pathToConfig) {
            if (string.IsNullOrEmpty(pathToConfig)) {
                throw new ArgumentNullException("pathToConfig");
            }

            ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
            fileMap.ExeConfigFilename = pathToConfig;

            // ConfigurationUserLevel.None opens only the mapped file, without any per-user
            // configuration on top of it.
            System.Configuration.Configuration configuration = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
            _serviceSection = configuration.Sections["thesaccess.service"] as ServiceSection;
            if (_serviceSection == null) {
                throw new InvalidOperationException(
                    string.Format("Конфигурационный профиль «{0}». Произошла ошибка при попытке получить конфигурационную секцию «{1}».",
                        pathToConfig, "thesaccess.service")
                );
            }
        }

        /// <summary>
        /// Returns null, not an empty array, when there are no named configs. Otherwise the names
        /// come back in section order.
        /// </summary>
        public string[] GetNamedConfigs() {
            if (_serviceSection == null || _serviceSection.NamedConfigs.Count == 0) {
                return null;
            }

            string[] result = new string[_serviceSection.NamedConfigs.Count];
            for (int i = 0; i < _serviceSection.NamedConfigs.Count; i++) {
                result[i] = _serviceSection.NamedConfigs[i].Name;
            }
            return result;
        }
        /// <summary>
        /// Returns null when the lookup finds no such named config. A found config with no
        /// classifiers gives an empty array.
        /// </summary>
        public string[] GetNamedConfigClassifiers(string namedConfig) {
            if (_serviceSection == null) {
                return null;
            }

            ServiceNamedConfigElement config = _serviceSection.NamedConfigs[namedConfig];
            if (config == null) {
                return null;
            }

            string[] result = new string[config.Classifiers.Count];
            for (int i = 0; i < config.Classifiers.Count; i++) { 
                result[i] = config.Classifiers[i].Name;
            }
            return result;
        }
        /// <summary>
        /// Unlike the two methods above, this returns an empty list rather than null when the
        /// config or classifier is not found.
        /// </summary>
        public List<ClassifierPropertyDesc> GetClassifierProperties(string namedConfig, string classifierName) {
            List<ClassifierPropertyDesc> result = new List<ClassifierPropertyDesc>();

            if (_serviceSection != null) {
                ServiceNamedConfigElement config = _serviceSection.NamedConfigs[namedConfig];
                
                if (config != null) {
                    ServiceClassifierElement classifier = config.Classifiers[classifierName];
                    if (classifier != null) {
                        // Each property element becomes a ClassifierPropertyDesc carrying its
                        // name, type and caption, in configuration order.
                        foreach (ServiceClassifierPropertyElement property in classifier.Properties) {
                            ClassifierPropertyDesc prpDesc = new ClassifierPropertyDesc(
                                property.Name, property.Type, property.Caption);
                            result.Add(prpDesc);
                        }
                    }
                }
                
            }

            return result;
        }
    }
}
