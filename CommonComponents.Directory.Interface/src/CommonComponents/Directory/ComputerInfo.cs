using System;

namespace CommonComponents.Directory
{
    /// <summary>
    ///     Компьютер
    /// </summary>
    [Serializable]
    [Obsolete("В связи с отказом от Active Directory данный класс более не доступен", false)]
    public class ComputerInfo
    {
        /// <summary>
        ///     Краткое имя компьютера
        /// </summary>
        public string ShortComputerName { get; set; }

        /// <summary>
        ///     Полное имя компьютера
        /// </summary>
        public string FullComputerName { get; set; }

        /// <summary>
        ///     Уровень управления
        /// </summary>
        public Level Level { get; set; }

        /// <summary>
        ///     Признак подчиненного компьютера
        /// </summary>
        public bool IsSubordinate { get; set; }

        /// <summary>
        ///     Код управления, к которому относится компьютер
        /// </summary>
        public string UFNS { get; set; }

        /// <summary>
        ///     Код инспекции, к которой относится компьютер
        /// </summary>
        public string IFNS { get; set; }

        /// <summary>
        ///     Код отдела в инспекции, к которой относится компьютер
        /// </summary>
        public string TaxDivisionCode { get; set; }
    }
}
