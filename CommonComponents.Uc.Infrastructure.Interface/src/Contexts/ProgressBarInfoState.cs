using System;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Состояние прогресс-бара в статус-строке
    /// </summary>
    [Serializable]
    public sealed class ProgressBarInfoState
    {
        /// <summary>
        /// The state is treated as immutable from outside: every public transition builds a new
        /// instance, and only the private Next mutates a freshly created copy.
        /// </summary>
        private int max;
        private int value;
        private bool visible;
        private string info;
        private UcProgressBarStyle style;

        /// <summary>
        /// Создает состояние "Инициализация"
        /// </summary>
        /// <returns>Состояние</returns>
        public static ProgressBarInfoState NewState()
        {
            // Delegates with a max of 100, so the parameterless state has a percentage-style range
            // and no progress bar shown.
            return NewState(UcProgressBarStyle.Continuous);
        }
        /// <summary>
        /// Создает конкретное состояние прогресса
        /// </summary>
        /// <param name="style">Стиль прогресса</param>
        /// <returns>Созданное состояние</returns>
        public static ProgressBarInfoState NewState(UcProgressBarStyle style)
        {
            return new ProgressBarInfoState(100, style);
        }
        /// <summary>
        /// Создает состояние по умолчанию
        /// </summary>
        /// <param name="max">Максимальное значение</param>
        /// <returns>Созданное состояние</returns>
        public static ProgressBarInfoState NewState(int max)
        {
            return NewState(max, UcProgressBarStyle.Continuous);
        }

        /// <summary>
        /// Создает конкретное состояние
        /// </summary>
        /// <param name="max">Максимальное значение</param>
        /// <param name="style">Конкретный стиль прогресса</param>
        /// <returns>Созданное состояние</returns>
        public static ProgressBarInfoState NewState(int max, UcProgressBarStyle style)
        {
            // Zero or negative max is rejected here, but the style-only overload bypasses this
            // check by calling the constructor directly with 100.
            if (max <= 0)
            {
                throw new ArgumentException("Must be > 0", "max");
            }
            return new ProgressBarInfoState(max, style);
        }
        /// <summary>
        /// Создает конкретное состояние статус строки
        /// </summary>
        /// <param name="info">Тект статус строки без прогресса</param>
        /// <returns>Созданное состояние</returns>
        public static ProgressBarInfoState NewState(string info)
        {
            ProgressBarInfoState state = NewState();
            state.info = info ?? string.Empty;
            return state;
        }
        /// <summary>
        /// Создает состояние 
        /// </summary>
        /// <param name="max">Максимальное значение</param>
        /// <param name="info">Описание/тект статус строки</param>
        /// <returns>Созданное состояние</returns>
        public static ProgressBarInfoState NewState(int max, int progress, string info)
        {
            return NewState(max, progress, info, UcProgressBarStyle.Continuous);
        }
        /// <summary>
        /// Создает конкретное состояние
        /// </summary>
        /// <param name="max">Максимальное значение</param>
        /// <param name="progress">Текущее значение</param>
        /// <param name="info">Описание/тект статус строки</param>
        /// <param name="style">Конкретный стиль прогресса</param>
        /// <returns>Созданное состояние</returns>
        public static ProgressBarInfoState NewState(int max, int progress, string info, UcProgressBarStyle style)
        {
            // Only progress above max is rejected; a negative progress passes this check.
            if (progress > max)
            {
                throw new ArgumentException("The progress parameter must be <= the max parameter.", "progress");
            }
            // Goes through the max-validating overload, so a max of zero or less throws here
            // before progress is applied.
            ProgressBarInfoState state = NewState(max, style);
            state.value = progress;
            state.info = info ?? string.Empty;
            // Always true once the check above has passed, so a state built through this overload
            // always shows the bar.
            state.visible = progress <= max;
            return state;
        }
        /// <summary>
        /// Закртытый конструктор
        /// </summary>
        /// <param name="max">Максимальное значение</param>
        /// <param name="style">Конкретный стиль прогресса</param>
        private ProgressBarInfoState(int max, UcProgressBarStyle style)
        {
            // Info starts as empty rather than null, so readers of Info never receive null from
            // any factory.
            this.info = string.Empty;
            this.max = max;
            this.value = 0;
            this.visible = false;
            this.style = style;
        }

        /// <summary>
        /// Обрабатывает шаг прогресса, может ставить "Готово"
        /// </summary>
        /// <param name="value">Текущее значение прогресса</param>
        /// <returns>Состояние со следующим шагом (готово)</returns>
        private ProgressBarInfoState Next(int value)
        {
            // Advances from the caller's value, not this.value, because the instance is new and
            // its own value is still 0. Example: max 10, value 3 gives value 4 and a visible bar.
            this.value = value + 1;
            // Reaching max hides the bar and resets value to 0. Example: max 10, value 9 gives
            // value 10, so the bar is hidden and value becomes 0.
            this.visible = this.value < this.max;
            if (!this.visible)
            {
                this.value = 0;
            }
            return this;
        }
        /// <summary>
        /// Ттекст статус строки
        /// </summary>
        public string Info { get { return info; } }
        /// <summary>
        /// Максимум прогресса
        /// </summary>
        public int Max { get { return max; } }
        /// <summary>
        /// Текущее значение прогресса
        /// </summary>
        public int Value { get { return value; } }
        /// <summary>
        /// Флаг, символизирующим, необходимо ли встраивать прогрессбар в статусстроку
        /// </summary>
        public bool VisibleProgressBar { get { return visible; } }
        /// <summary>
        /// Стиль встроенного прогресса
        /// </summary>
        public UcProgressBarStyle Style { get { return style; } }
        /// <summary>
        /// Обновляет текст в статус строке
        /// </summary>
        /// <param name="info">Текст статус строки без прогресса</param>
        /// <returns>Обновленное состояние</returns>
        public ProgressBarInfoState ShowInfo(string info)
        {
            // Starts from a fresh state, so any progress value and visibility are dropped; only
            // max and style carry over.
            return new ProgressBarInfoState(max, style) { info = info ?? string.Empty };
        }
        /// <summary>
        /// Обработка следующего шага прогресса
        /// </summary>
        /// <returns>Обновленное состояние</returns>
        public ProgressBarInfoState ProgressNext()
        {
            // Info is carried over, so each step keeps the status text.
            return new ProgressBarInfoState(max, style) { info = info }.Next(value);
        }
        /// <summary>
        /// Удаляет встроенный прогресс-бар
        /// </summary>
        /// <returns>Обновленное состояние</returns>
        public ProgressBarInfoState ProgressDestroy()
        {
            // Returns the initial state for the same max and style, with info cleared as well as
            // the bar.
            return new ProgressBarInfoState(max, style);
        }
    }
}
