namespace CommonComponents.Templates.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и запустите ResGen
    // снова или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CommonComponents.Templates.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на CLR;default-bool; CLR;default-byte; CLR;default-char; CLR;default-datetime; CLR;default-decimal; CLR;default-double; CLR;default-float; CLR;default-guid; CLR;default-int; CLR;default-int16; CLR;default-int32; CLR;default-int64; CLR;default-nested; CLR;default-sbyte; CLR;default-single; CLR;default-string; CLR;default-uint; CLR;default-uint16; CLR;default-uint32; CLR;default-uint64; CLR;default-unknown; .
        /// </summary>
        internal static string DeclarationsTemplateListType_DefaultTypes_1 {
            get {
                return ResourceManager.GetString("DeclarationsTemplateListType_DefaultTypes_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ActionList; Batch; CaseStatement; List; SearchCondition; SelectList; CASE; UNION; 
        ///UNION ALL; EXCEPT; INTERSECT; IQueryExpression; ScalarExpression; LogicalExpression; QueryExpression; QuerySelectSources; QuerySecondarySourceTable; .
        /// </summary>
        internal static string DeclarationsTemplateListType_SystemTypes_1 {
            get {
                return ResourceManager.GetString("DeclarationsTemplateListType_SystemTypes_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удается задать действие для типа обработчика ({0}) в области ({1}).
        /// </summary>
        internal static string TMPL_UnknownResolver {
            get {
                return ResourceManager.GetString("TMPL_UnknownResolver", resourceCulture);
            }
        }
    }
}
