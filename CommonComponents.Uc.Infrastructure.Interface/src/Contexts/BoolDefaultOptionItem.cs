using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Опция типа bool в формате Да/Нет Элемент контекста с типизированным системой стандартным валидатором и редактором типа BooleanValueEditor
    /// </summary>
    public sealed partial class BoolDefaultOptionItem : DefaultOptionItem<bool>
    {
        /// <summary>
        /// Assembly-qualified type name, resolved by name elsewhere; renaming or moving the editor
        /// type or assembly breaks this string silently.
        /// </summary>
        private const string editor = @"CommonComponents.Uc.Infrastructure.Layout.OptionsEditor.BooleanValueEditor, CommonComponents.Uc.Infrastructure.Layout";

        /// <summary>
        /// Стандартный валидатор строкового значения. Типизирует данное.
        /// </summary>
        private static Validator<string> StandartStringValidator = (IDefaultOptionItem i, string v, out string m) =>
          {
              // The message is set to empty first because the out parameter must be assigned on
              // every path.
              m = string.Empty;
              bool res;
              // Uses bool.TryParse, so only "true"/"false" in any letter case, with surrounding
              // whitespace, are accepted; "Да", "1" or null fail.
              if (bool.TryParse(v, out res))
              {
                  return true;
              }
              m = string.Format("Ошибка преобразования [{0}] в флаг Да/Нет.", v);
              return false;
          };
        /// <summary>
        /// Стандартный валидатор типизированного значения (bool). Всегда возвращает true.
        /// </summary>
        private static Validator<bool> StandartValueValidator = (IDefaultOptionItem i, bool v, out string m) =>
          {
              // Every bool is a valid value, so typed validation never rejects anything.
              m = string.Empty;
              return true;
          };

        /// <summary>
        /// Создает экземпляр
        /// </summary>
        /// <param name="name">Имя опции</param>
        /// <param name="ufName">Описание на РС</param>
        /// <param name="description">Подробное описание</param>
        /// <param name="value">Значение опции по умолчанию</param>
        /// <param name="editorSettings">Настройки редактора типа BooleanValueEditor</param>
        public BoolDefaultOptionItem(string name, string ufName, string description, bool value, OptionEditorSettings editorSettings)
            : this(name, new PolicyContainer(), ufName, description, value, editorSettings, StandartStringValidator, StandartValueValidator)
        { }
        /// <summary>
        /// Создает экземпляр
        /// </summary>
        /// <param name="name">Имя опции</param>
        /// <param name="ufName">Описание на РС</param>
        /// <param name="description">Подробное описание</param>
        /// <param name="value">Значение опции по умолчанию</param>
        public BoolDefaultOptionItem(string name, string ufName, string description, bool value)
            : this(name, new PolicyContainer(), ufName, description, value, null, StandartStringValidator, StandartValueValidator)
        { }
        /// <summary>
        /// Создает экземпляр
        /// </summary>
        /// <param name="name">Имя опции</param>
        /// <param name="policy">Карта политик</param>
        /// <param name="ufName">Описание на РС</param>
        /// <param name="description">Подробное описание</param>
        /// <param name="value">Значение опции по умолчанию</param>
        public BoolDefaultOptionItem(string name, IPolicyContainer policy, string ufName, string description, bool value)
            : this(name, policy, ufName, description, value, null, StandartStringValidator, StandartValueValidator)
        { }
    }
}
