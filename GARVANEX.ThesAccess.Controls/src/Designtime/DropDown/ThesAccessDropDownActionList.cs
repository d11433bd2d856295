/*
 * Builds the smart-tag panel for the drop-down control at design time. The panel lists some of the
 * control's properties in Appearance and Behavior groups, plus a size line. Each entry is bound by
 * name to a same-named property here, whose setter writes through the control's property
 * descriptor and then refreshes the panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace GARVANEX.ThesAccess.Controls.Designtime.DropDown
{
    /// <summary>
    /// Интерфейс упрощенного отображения свойств (для ThesAccessDropDown Control)
    /// </summary>
    class ThesAccessDropDownActionList : DesignerActionList
    {
        private ThesAccessDropDown _dropDown;
        private DesignerActionUIService _designerActionUIService;

        public ThesAccessDropDownActionList(IComponent component)
            : base(component)
        {
            // The component must be a ThesAccessDropDown; otherwise this is null and every
            // property here fails.
            this._dropDown = component as ThesAccessDropDown;
            this._designerActionUIService = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();

            // Each member name must match a public property of this class, which the designer
            // reads and writes by reflection.
            items.Add(new DesignerActionPropertyItem("Name", "Name"));

            items.Add(new DesignerActionHeaderItem("Appearance", "Appearance"));
            items.Add(new DesignerActionPropertyItem("DisplayStyle", "Display Style", "Appearance"));
            items.Add(new DesignerActionPropertyItem("DropDownStyle", "DropDown Style", "Appearance"));

            items.Add(new DesignerActionHeaderItem("Behavior", "Behavior"));
            items.Add(new DesignerActionPropertyItem("LimitToList", "Limit to List", "Behavior"));
            items.Add(new DesignerActionPropertyItem("AutoCompleteMode", "AutoComplete Mode", "Behavior"));

            // The header text and the category differ here: the category Info is what groups the
            // size line below.
            items.Add(new DesignerActionHeaderItem("Информация", "Info"));

            // The size is captured when the items are built, so it is current only after a
            // refresh.
            string msg = string.Format("Размер {0}x{1}", _dropDown.Width, _dropDown.Height);
            items.Add(new DesignerActionTextItem(msg, "Info"));

            return items;
        }

        #region Helper Methods

        private System.ComponentModel.PropertyDescriptor GetPropertyByName(string propName)
        {
            PropertyDescriptor prop = System.ComponentModel.TypeDescriptor.GetProperties(_dropDown)[propName];
            // An unknown name throws ArgumentException with propName as the parameter name, so a
            // renamed property fails at once.
            if (prop == null)
                throw new ArgumentException("Свойство не существует", propName);
            return prop;
        }
        #endregion

        #region Properties

        public string Name
        {
            get { return _dropDown.Name; }
            set
            {
                // Setting the value through the property descriptor, not directly, lets the
                // designer record the change. Refresh then redraws the panel.
                GetPropertyByName("Name").SetValue(_dropDown, value);
                this._designerActionUIService.Refresh(_dropDown);
            }
        }

        public Infragistics.Win.EmbeddableElementDisplayStyle DisplayStyle
        {
            get { return _dropDown.DisplayStyle; }
            set
            {
                GetPropertyByName("DisplayStyle").SetValue(_dropDown, value);
                this._designerActionUIService.Refresh(_dropDown);
            }
        }

        public Infragistics.Win.UltraWinGrid.UltraComboStyle DropDownStyle
        {
            get { return _dropDown.DropDownStyle; }
             set
            {
                GetPropertyByName("DropDownStyle").SetValue(_dropDown, value);
                this._designerActionUIService.Refresh(_dropDown);
            }
        }

        public bool LimitToList
        {
            get { return _dropDown.LimitToList; }
             set
            {
                GetPropertyByName("LimitToList").SetValue(_dropDown, value);
                this._designerActionUIService.Refresh(_dropDown);
            }
        }

        public Infragistics.Win.AutoCompleteMode AutoCompleteMode
        {
            get { return _dropDown.AutoCompleteMode; }
             set
            {
                GetPropertyByName("AutoCompleteMode").SetValue(_dropDown, value);
                this._designerActionUIService.Refresh(_dropDown);
            }
        }
        #endregion
    }
}
