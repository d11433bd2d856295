namespace GARVANEX.ThesAccess.Properties
{
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GARVANEX.ThesAccess.Properties.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переоппределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при работе с открытым интерфейсом тезаурусного доступа.
        /// </summary>
        public static string AppError {
            get {
                return ResourceManager.GetString("AppError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Атрибут не найден в конфигурационном файле..
        /// </summary>
        public static string AttributeNotFound {
            get {
                return ResourceManager.GetString("AttributeNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найдено клонируемое свойство {0} в объекте {1}..
        /// </summary>
        public static string ClonablePropertyNotFound {
            get {
                return ResourceManager.GetString("ClonablePropertyNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Классификатор не найден..
        /// </summary>
        public static string clsClassifierNotFound {
            get {
                return ResourceManager.GetString("clsClassifierNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конфигурация не найдена..
        /// </summary>
        public static string clsNamedConfigNotFound {
            get {
                return ResourceManager.GetString("clsNamedConfigNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Провайдер не найден в конфигурационном файле..
        /// </summary>
        public static string clsProviderNotFound {
            get {
                return ResourceManager.GetString("clsProviderNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Секция конфигурационного файла не найдена..
        /// </summary>
        public static string ConfigSectionNotFound {
            get {
                return ResourceManager.GetString("ConfigSectionNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Должны быть определены какие-либо параметры для фильтрации данных.
        /// </summary>
        public static string FilterRequired {
            get {
                return ResourceManager.GetString("FilterRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не задано значение для свойства {0}.
        /// </summary>
        public static string FilterValueNotSet {
            get {
                return ResourceManager.GetString("FilterValueNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка загрузки типа по полному имени загружаемого класса.
        /// </summary>
        public static string InvalidAssemblyQualifiedName {
            get {
                return ResourceManager.GetString("InvalidAssemblyQualifiedName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка преобразования типов для свойства {0}, ожидаемый тип {1}.
        /// </summary>
        public static string InvalidCastOccured {
            get {
                return ResourceManager.GetString("InvalidCastOccured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на  Тип элемента коллекции {0} не соответствует ожидаемому {1}.
        /// </summary>
        public static string InvalidEnumerableElemetType {
            get {
                return ResourceManager.GetString("InvalidEnumerableElemetType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Контекст не определен. 
        ///Для загрузки провайдера должен быть определен контекст..
        /// </summary>
        public static string InvalidThesContext {
            get {
                return ResourceManager.GetString("InvalidThesContext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для операции «Содержит» тип переменной должен быть строковым (тип {0}, наименование свойства {1}) .
        /// </summary>
        public static string InvalidValueTypeForLIKEOperation {
            get {
                return ResourceManager.GetString("InvalidValueTypeForLIKEOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка загрузки провайдера..
        /// </summary>
        public static string LoadProviderFailed {
            get {
                return ResourceManager.GetString("LoadProviderFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание для свойства {0} не найдено для пользовательского объекта {1}..
        /// </summary>
        public static string PropertyDescriptionNotFound {
            get {
                return ResourceManager.GetString("PropertyDescriptionNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на  Провайдер не поддерживает данный оператор сравения: {0}.
        /// </summary>
        public static string SqlOperatorIsNotSupported {
            get {
                return ResourceManager.GetString("SqlOperatorIsNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Провайдер не поддерживает одну из перечисленных ниже операций сравнения: «Равно», «В».
        /// </summary>
        public static string SqlOperatorNotDefined {
            get {
                return ResourceManager.GetString("SqlOperatorNotDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип «{0} (поле «{1}»)» данных не поддерживается платформой УниПроваидер. Используйте только следующие типы: {2}.
        /// </summary>
        public static string TypeNotSupported {
            get {
                return ResourceManager.GetString("TypeNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поле «{0}» классификатора «{1}» не определено.
        /// </summary>
        public static string uniClassifierFieldNotFound {
            get {
                return ResourceManager.GetString("uniClassifierFieldNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Классификатор «{0}» не найден..
        /// </summary>
        public static string uniClassifierNotFound {
            get {
                return ResourceManager.GetString("uniClassifierNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конфигурация «{0}» в файле конфигурации не обнаружена..
        /// </summary>
        public static string uniNamedConfigNotFound {
            get {
                return ResourceManager.GetString("uniNamedConfigNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не определена конфигурация, используемая для загрузки провайдера..
        /// </summary>
        public static string uniNamedConfigNotSet {
            get {
                return ResourceManager.GetString("uniNamedConfigNotSet", resourceCulture);
            }
        }
    }
}
