namespace GARVANEX.Common.Hosting {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан при помощи такого средства, как ResGen
    // с положением Strongly Typed Resource Builder
    // с параметром -class на основе файла Messages.resx.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с теми же параметрами или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Messages() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GARVANEX.Common.Hosting.Messages", typeof(Messages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to get section &apos;{0}&apos; from configuration file(settings file).
        /// </summary>
        internal static string FailedToGetHostVerificationSettingsExceptionFailedToGetSection {
            get {
                return ResourceManager.GetString("FailedToGetHostVerificationSettingsExceptionFailedToGetSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to get host verification section ({0}) from configuration file. Failure reason: {1}.
        /// </summary>
        internal static string FailedToGetHostVerificationSettingsExceptionGenericErrorMessage {
            get {
                return ResourceManager.GetString("FailedToGetHostVerificationSettingsExceptionGenericErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Host verification settings (i.e. HostVerificationSettingsProvider) thrown an exception of type {0}. Retrieving  verification settings failed, host fitness for startup unknown, cancelling verification. Exception: {1}..
        /// </summary>
        internal static string GotAnErrorRetrievingVerificationSettings {
            get {
                return ResourceManager.GetString("GotAnErrorRetrievingVerificationSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Host {0}: received error from service {1} while trying to verify host is fit for running. Exception: {2}..
        /// </summary>
        internal static string GotAnErrorVerifyingHost {
            get {
                return ResourceManager.GetString("GotAnErrorVerifyingHost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Host verification - {0}..
        /// </summary>
        internal static string HostVerificationExceptionGenericHostVerificationError {
            get {
                return ResourceManager.GetString("HostVerificationExceptionGenericHostVerificationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Host verification failed for Host {0}. Required service of type {1} was missing from service collection. {2}.
        /// </summary>
        internal static string HostVerificationExceptionRequiredServiceMissing {
            get {
                return ResourceManager.GetString("HostVerificationExceptionRequiredServiceMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Host {0} is not ready to startup..
        /// </summary>
        internal static string HostVerificationFailed {
            get {
                return ResourceManager.GetString("HostVerificationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Host verification interval was shorter than five minutes, defaulting to five minutes..
        /// </summary>
        internal static string HostVerificationIntervalTooSmallDefaultedToFiveMinutes {
            get {
                return ResourceManager.GetString("HostVerificationIntervalTooSmallDefaultedToFiveMinutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Host verification setting not found, verification cancelled, startup will continue..
        /// </summary>
        internal static string NoHostVerificationServiceVerificationCancelled {
            get {
                return ResourceManager.GetString("NoHostVerificationServiceVerificationCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Host verification service, used to check whether the host can indeed run, avoids teh host fromHanging if a fatal error occurred during startup. Please configure an IHostVerificationService in DI..
        /// </summary>
        internal static string VerificationServiceDescription {
            get {
                return ResourceManager.GetString("VerificationServiceDescription", resourceCulture);
            }
        }
    }
}
