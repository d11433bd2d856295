using System.Collections.Generic;


namespace CommonComponents.Navigator
{
    /// <summary>
    /// Класс хранит набор данных описывающих операцию 
    /// 1.1
    /// </summary>
    public sealed class DisplayCondition
    {
        /// <summary>
        /// Shared "none" condition with no caption and no operands; the instance is shared, so its
        /// operand list must not be changed.
        /// </summary>
        public static readonly DisplayCondition Empty = new DisplayCondition
                                                            {
                                                                Name = "none",
                                                                Caption = string.Empty,
                                                                SupportedOperands = new List<string>(),
                                                                OperandValueType = OperandValueTypes.None
                                                            };

        /// <summary>
        /// Имя операции
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// Отображаемое имя для операции
        /// </summary>
        public string Caption { get; internal set; }

        /// <summary>
        /// Тип данных операции (Для всех операций, которые работают с полем "компараторы" тип выставлен как List)
        /// </summary>
        public OperandValueTypes OperandValueType { get; internal set; }

        /// <summary>
        /// Список требуемых операндов для операции 
        /// </summary>
        public List<string> SupportedOperands { get; internal set; }
    }
}
