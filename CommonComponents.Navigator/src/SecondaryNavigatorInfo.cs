/*
 * Holds settings for a secondary navigator that pops up in a client grid, copied from a navigator
 * template description, plus a list of values and internal links back to the owning grid cell and
 * column settings.
 */
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;
using CommonComponents.Templates.Types;
using CommonComponents.Communication.Contract;
using CommonComponents.Navigator.CommunicationContract;


namespace CommonComponents.Navigator
{
    /// <summary>
    /// Настройки для вторичного навигатора, который может всплывать в таблице на клиенте
    /// </summary>
    public sealed class SecondaryNavigatorInfo
    {
        /// <summary>
        /// Copies the four names from the template. SetByConditions, Conditions, ParentCell and
        /// ParentSettings keep their defaults until code in this assembly sets them.
        /// </summary>
        public SecondaryNavigatorInfo(QueryConditionTemplateValueNavigatorType navigator)
        {
            TemplateReference = navigator.reference;
            RequestName = navigator.requestName;

            SelectName = navigator.selectName;
            ColumnName = navigator.columnName;
            // Starts empty rather than null, so callers can add values without a null check.
            Values = new List<string>();
        }

        public string TemplateReference { get; internal set; }
        public string RequestName { get; internal set; }
        public string SelectName { get; internal set; }
        public string ColumnName { get; internal set; }
        public bool SetByConditions { get; internal set; }
        public QueryConditionDescriptionBaseType Conditions { get; internal set; }
        public List<string> Values { get; internal set; }

        internal UltraGridCell ParentCell { get; set; }
        internal DisplaySettings ParentSettings { get; set; }
    }
}
