/*
 * Builds and manages the navigator's condition settings and the sort state of its results grid.
 * PrepareSettings turns a request's presentation headers and condition template patterns into the
 * conditionList of DisplaySettings, using FillConditionPatternInfo, ParseDotNetType and
 * TryGetValueFromContext to resolve types, converters, operators and preset or context values.
 * CheckConditions validates that list and sets each setting's CanUpload flag, which UploadSettings
 * reads when it turns the list into a query condition description, so validation has to run first
 * for the flags to match the current entries. The sorting helpers rebuild the results view from
 * the stored result once the last sort column is removed. Shared state is held in fields such as
 * conditionList, categoryList, headerAppearanceList, currentRequest, result and
 * ownerFeatureContext.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Xml.XPath;
using Microsoft.Practices.CompositeUI;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using CommonComponents.Navigator.CommunicationContract;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Cab.Components;
using CommonComponents.Uc.Cab.Infrastructure;
using CommonComponents.Uc.Cab.Event;
using CommonComponents.Navigator.Contract;
using CommonComponents.Templates;
using CommonComponents.Templates.Commands;
using CommonComponents.Templates.Query;
using CommonComponents.Templates.Types;
using CommonComponents.Templates.Converters;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Shared;

namespace CommonComponents.Navigator
{
    public partial class ClientNavigatorControl : UserControl
    {
        /// <summary>
        /// Applies one direction to every selected column header or, when no header is selected, to
        /// the column of each selected cell; headers take precedence, so cells are ignored whenever
        /// any header is selected, and SortIndicator.None removes the columns from the sort.
        /// </summary>
        private void SortMultiColumns(SortIndicator direction)
        {
            // Taken before any change so the check below can detect the move from sorted to
            // unsorted.
            int sortedColsCount = gridResults.DisplayLayout.Bands[0].SortedColumns.Count;

            if (gridResults.Selected.Columns.Count > 0)
            {
                foreach (Infragistics.Win.UltraWinGrid.ColumnHeader header in gridResults.Selected.Columns)
                {
                    SortColumn(header.Column, direction);
                }
            }
            else if (gridResults.Selected.Cells.Count > 0)
            {
                foreach (UltraGridCell cell in gridResults.Selected.Cells)
                {
                    SortColumn(cell.Column, direction);
                }
            }

            // The view is rebuilt only when sorting was active and is now gone entirely; e.g. two
            // sorted columns both set to None trigger ResetDataView, while clearing one of two
            // leaves the remaining sort in place.
            if (sortedColsCount > 0 && gridResults.DisplayLayout.Bands[0].SortedColumns.Count == 0)
            {
                this.ResetDataView();
            }
        }

        /// <summary>
        /// For a real direction, a column already in the sort keeps its place in the multi-column
        /// order and only changes its indicator, while a new column is appended to the end; for
        /// None, the column is removed if present and nothing happens otherwise.
        /// </summary>
        private void SortColumn(UltraGridColumn column, SortIndicator direction)
        {
            if (direction != SortIndicator.None)
            {
                if (column.Band.SortedColumns.Contains(column))
                {
                    column.SortIndicator = direction;
                }
                else
                {
                    // The boolean is the descending flag, so any non-None direction other than
                    // Descending adds the column ascending.
                    column.Band.SortedColumns.Add(column, direction == SortIndicator.Descending );
                }
            }
            else
            {
                if (column.Band.SortedColumns.Contains(column))
                {
                    column.Band.SortedColumns.Remove(column);
                }
            }
        }

        /// <summary>
        /// Rebuilds the lists of visible settings that carry category info or header appearance,
        /// then rebinds the results grid to the "Default" DataTable of the stored result and
        /// refreshes RowsCount; hidden settings are left out of both lists.
        /// </summary>
        private void ResetDataView()
        {
            categoryList.Clear();
            headerAppearanceList.Clear();

            foreach (DisplaySettings setting in conditionList)
            {
                if (setting.Visible)
                {
                    if (setting.CategoryInfo != null && setting.CategoryInfo.Count > 0)
                    {
                        categoryList.Add(setting);
                    }

                    if (setting.Appearance != null && setting.Appearance.Count > 0)
                    {
                        headerAppearanceList.Add(setting);
                    }
                }
            }

            // Clearing the source first makes the next assignment a new binding even when
            // GetResult returns the same table instance as before.
            gridResults.DataSource = null;
            
            DataTable resultTable = result.ResultContainer.GetResult<DataTable>( "Default" );
            gridResults.DataSource = resultTable;
            this.RowsCount = resultTable.Rows.Count;
        }

        /// <summary>
        /// Runs on each layout initialization of the settings grid: editing in place is allowed,
        /// adding and deleting rows is not, columns and rows size themselves, and user moving,
        /// swapping, grouping and filtering are off.
        /// </summary>
        private void gridSettings_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            gridSettings.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
            gridSettings.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.True;
            gridSettings.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
            gridSettings.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            gridSettings.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;

            UltraGridOverride over = e.Layout.Override;
            over.WrapHeaderText = DefaultableBoolean.True;
            over.ColumnAutoSizeMode = ColumnAutoSizeMode.AllRowsInBand;
            over.ColumnSizingArea = ColumnSizingArea.EntireColumn;
            over.RowSizing = RowSizing.AutoFree;
            over.RowSizingArea = RowSizingArea.EntireRow;
            over.AllowColMoving = AllowColMoving.NotAllowed;
            over.AllowColSwapping = AllowColSwapping.NotAllowed;
            over.AllowGroupBy = DefaultableBoolean.False;
            over.AllowRowFiltering = DefaultableBoolean.False;
            over.HeaderClickAction = HeaderClickAction.Select;
            over.RowSelectors = DefaultableBoolean.False;

            e.Layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            // Return enters edit mode only when a cell is active and the grid is not already
            // editing; the two zeros place no requirement or restriction on modifier keys.
            gridSettings.KeyActionMappings.Add(new GridKeyActionMapping(System.Windows.Forms.Keys.Return, UltraGridAction.EnterEditMode, UltraGridState.InEdit, UltraGridState.Cell, 0, 0));

            // Column keys here and below are DisplaySettings property names, so renaming a
            // property breaks these lookups at run time.
            HideUnusedColumns();
            UltraGridBand band = gridSettings.DisplayLayout.Bands[0];

            // Read-only columns use CellSelect with ActivateOnly; Visible and ShowInHeadline get
            // empty captions with centered icon headers, and the operator column is editable but
            // only selected on click, unlike the value column, which enters edit on click.
            PrepareColumn(band.Columns["Number"], ColumnStyle.Default, 0, "№", "Номер реквизита", null, CellClickAction.CellSelect, Activation.ActivateOnly);
            PrepareColumn(band.Columns["DataTypeImage"], ColumnStyle.Image, 1, "Тип", "Тип данных", null, CellClickAction.CellSelect, Activation.ActivateOnly);
            PrepareColumn(band.Columns["Caption"], ColumnStyle.Default, 2, "Наименование", "Наименование реквизита", null, CellClickAction.CellSelect, Activation.ActivateOnly);
            PrepareColumn(band.Columns["Visible"], ColumnStyle.Default, 3, string.Empty, "Видимость", "imgVis_16", CellClickAction.Edit, Activation.AllowEdit);
            PrepareColumn(band.Columns["ShowInHeadline"], ColumnStyle.Default, 4, string.Empty, "Поместить в заголовок", "imgHeadline", CellClickAction.Edit, Activation.AllowEdit);
            PrepareColumn(band.Columns["ActiveOperatorName"], ColumnStyle.Default, 5, "Условие", "Задать условие отбора данных", null, CellClickAction.CellSelect, Activation.AllowEdit);
            PrepareColumn(band.Columns["ActiveCompareValue"], ColumnStyle.Default, 6, "Значение", "Условие отбора данных", null, CellClickAction.Edit, Activation.AllowEdit);

            // Rows whose CanDisplay is not true are filtered out; within this code, CanDisplay is
            // set to true only in FillConditionPatternInfo, so headers without a template pattern
            // are not listed here.
            gridSettings.DisplayLayout.Bands[0].ColumnFilters["CanDisplay"].FilterConditions.Add(FilterComparisionOperator.Equals, true);
            // Shows the cell button in the value column on every row rather than only on the
            // active cell.
            e.Layout.Bands[0].Columns["ActiveCompareValue"].ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
        }

        /// <summary>
        /// Returns null when there are no settings or the request has no condition templates;
        /// otherwise builds one select reference named after the request's select, using only the
        /// first condition template's address.
        /// </summary>
        private QueryConditionDescriptionType UploadSettings()
        {
            if (conditionList == null || conditionList.Count == 0)
                return null;

            if (currentRequest.QueryConditions.Count == 0)
                return null;

            QueryConditionDescriptionType condition = new QueryConditionDescriptionType();
            condition.SelectReference = new List<QueryConditionSelectDescriptionType>(1);
            condition.queryTemplateAddress = currentRequest.QueryAddress;
            condition.conditionTemplateAddress = currentRequest.QueryConditions[0].Address;

            QueryConditionSelectDescriptionType selectRef = new QueryConditionSelectDescriptionType();
            selectRef.name = currentRequest.SelectName;
            selectRef.Condition = new QueryConditionTemplateConditionType();
            selectRef.Condition.Where = new QueryConditionWhereType();
            selectRef.Condition.Where.Condition = new List<QueryConditionType>(1);

            // Counts every setting in list order, not just those uploaded, so three settings
            // always get VisiblePosition 0, 1 and 2 whatever conditions they produce.
            sbyte position = 0;

            foreach (DisplaySettings disp in conditionList)
            {
                // Skips settings that have no conditions or that validation did not mark as
                // uploadable, as well as those with no active operator or with the none operator.
                if (disp.HasConditions && disp.CanUpload)
                {
                    if (disp.ActiveOperator != null && disp.ActiveOperator.Id != OperationInfo.NoneOperation.Id)
                    {
                        QueryConditionType opCondition = new QueryConditionType();
                        opCondition.Operation = new QueryConditionOperationType();
                        opCondition.Operation.Items = new List<QueryConditionOperandType>(1);

                        opCondition.pattern = disp.PatternName;
                        opCondition.Operation.name = disp.ActiveOperator.Id;

                        // Values taken from the feature context win over user-entered ones; such
                        // settings already carry an operator built in FillConditionPatternInfo.
                        List<string> values = ( disp.ContextValues.Count == 0 ? disp.ActiveCompareValues : disp.ContextValues );

                        // MaxOccursArguments of -1 means no limit; otherwise extra values are
                        // dropped, e.g. a max of 1 with values "5" and "7" sends only "5", each
                        // value becoming its own operand typed with the setting's full type name.
                        for (int i = 0; i < values.Count && (disp.ActiveOperator.MaxOccursArguments == -1 || i < disp.ActiveOperator.MaxOccursArguments); i++)
                        {
                            string value = values[i];
                            QueryConditionValueType opValue = new QueryConditionValueType();
                            opValue.Text = new List<string>(1);
                            opValue.type = disp.TypeInfo.FullName;
                            opValue.Text.Add(value);

                            opCondition.Operation.Items.Add(opValue);
                        }

                        selectRef.Condition.Where.Condition.Add(opCondition);
                    }
                }

                disp.VisiblePosition = position;
                position++;
            }

            condition.SelectReference.Add(selectRef);
            return condition;
        }

        /// <summary>
        /// Checks every setting and sets CanUpload as a side effect, collecting all problems into
        /// one error message; returns false if any error was found or no setting is visible.
        /// </summary>
        private bool CheckConditions()
        {
            int visibleCount = 0;
            string errors = string.Empty;
            string errorMessage;

            foreach (DisplaySettings setting in conditionList)
            {
                // Context-bound settings are always uploadable and skip both the visibility count
                // and value validation.
                if (setting.ContextValues.Count > 0)
                {
                    setting.CanUpload = true;
                    continue;
                }

                if (setting.Visible)
                {
                    visibleCount++;
                }

                // A setting without conditions or with no real operator is not uploaded, but this
                // is not an error.
                if (!setting.HasConditions || setting.ActiveOperator == null || setting.ActiveOperator.Id == OperationInfo.NoneOperation.Id)
                {
                    setting.CanUpload = false;
                    continue;
                }

                // An operator that takes no arguments needs no values, so the setting is
                // uploadable as it stands.
                if (setting.ActiveOperator.MinOccursArguments == 0 && setting.ActiveOperator.MaxOccursArguments == 0)
                {
                    setting.CanUpload = true;
                    continue;
                }

                // Messages are appended in list order; a failure that returns an empty message
                // adds nothing.
                if (!ValidateComparationValues(setting, out errorMessage))
                {
                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        errors += errorMessage;
                    }
                }
            }

            // The missing-visibility error is placed before the per-setting errors.
            if (visibleCount == 0)
            {
                errors = "• Нет видимых реквизитов. Укажите видимость хотя бы одного реквизита." + Environment.NewLine + errors;
            }

            if (!string.IsNullOrEmpty(errors))
            {
                ShowMessage("Задание условий", "Обнаружены ошибки при задании условий отбора данных: " + Environment.NewLine + errors, MessageCategory.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates user-entered values against the active operator and type; with no values, the
        /// condition counts as optional (true, not uploaded) when the setting's operators include
        /// the none operator, and as a mandatory error otherwise.
        /// </summary>
        private bool ValidateComparationValues(DisplaySettings displaySetting, out string errorMessage)
        {
            bool success = true;
            List<string> values = displaySetting.ActiveCompareValues;
            errorMessage = string.Empty;

            if (values.Count == 0)
            {
                if (displaySetting.ConditionOperators.ContainsKey(OperationInfo.NoneOperation.Id))
                {
                    displaySetting.CanUpload = false;
                    return true;
                }
                displaySetting.CanUpload = false;
                errorMessage = "• Реквизит '" + displaySetting.Caption + "': требуется обязательное задание условия";
                return false;
            }

            // Caps how many values are type-checked, with -1 meaning all; e.g. a max of 2 with
            // three values checks only the first two, matching the cap applied in UploadSettings.
            int valueCount = ( displaySetting.ActiveOperator.MaxOccursArguments == -1 ? values.Count : displaySetting.ActiveOperator.MaxOccursArguments );
            
            if (values.Count < displaySetting.ActiveOperator.MinOccursArguments)
            {
                displaySetting.CanUpload = false;
                success = false;
                errorMessage = ("• Реквизит '" + displaySetting.Caption + "': количество введенных значений не подходит для данного условия" + Environment.NewLine);
            }

            displaySetting.CanUpload = true;

            // Each value that fails the converter check clears CanUpload and adds one line naming
            // the value and the setting's type text.
            for (int i = 0; i < valueCount && i < values.Count; i++)
            {
                if (!CheckSingleOperationValue(displaySetting.TypeConverter, displaySetting.TypeInfo, values[i]))
                {
                    displaySetting.CanUpload = false;
                    success = false;
                    errorMessage += ("• Реквизит '" + displaySetting.Caption + "': введенное значение '" + values[i] + "' не подходит для данного типа реквизита [" + displaySetting.DataTypeText + "]" + Environment.NewLine);
                }
            }
            return success;
        }

        /// <summary>
        /// Rebuilds conditionList from the request with one setting per presentation header,
        /// numbered from 1; for dynamic selects, headers missing from ColumnInfo are skipped. It
        /// then merges the patterns of the matching select reference, and unless resetValues is
        /// set, carries earlier operators and values over from the previous list.
        /// </summary>
        private void PrepareSettings(NavigatorRequest request, bool resetValues)
        {
            List<DisplaySettings> newSettingList = new List<DisplaySettings>();
            Dictionary<string, DisplaySettings> dict = new Dictionary<string, DisplaySettings>();
            gridSettings.ActiveRow = null;
            gridSettings.DataSource = null;
            int number = 1;

            foreach (HeaderType header in request.Presentations[0].Header)
            {
                if ( request.IsDynamicSelect && !request.ColumnInfo.ContainsKey( header.Name ) )
                {
                    continue;
                }

                DisplaySettings setting = new DisplaySettings();

                setting.Number = number++;
                setting.VisiblePosition = header.Position;
                setting.Name = header.Name;
                setting.Caption = header.Caption;
                setting.Visible = header.Visible;
                setting.IsFixed = header.Fixed;
                setting.ShowFixedIndicator = header.FixedIndicator;
                setting.DataFormat = header.Format;
                setting.Appearance = header.Appearance;
                setting.ShowInHeadline = header.ShowInHeadline;

                setting.HasPresentation = true;

                // For dynamic selects, type info comes from the column's internal context: a
                // CategoryInfo item makes it a category column, with TypeInfo also read from that
                // context when present; otherwise the .NET type name is parsed, and an empty type
                // leaves the defaults.
                if ( request.IsDynamicSelect )
                {
                    QuerySelectColumnType columnInfo = request.ColumnInfo[header.Name];

                    if ( !String.IsNullOrEmpty( columnInfo.type ) )
                    {
                        object categoryData = null;

                        DataContextHelper dataContext = new DataContextHelper( columnInfo.InternalContext );

                        if ( dataContext.TryGetItemValue( "CategoryInfo", out categoryData ) )
                        {
                            setting.CategoryInfo = categoryData as Dictionary<string, CommonComponents.Templates.CategoryInfo>;
                            setting.DataTypeImage = GetImageFromResource( "category" );
                            
                            object typeInfoData = null;
                            
                            if ( dataContext.TryGetItemValue( "TypeInfo", out typeInfoData ) )
                            {
                                setting.TypeInfo = typeInfoData as CommonComponents.Templates.TypeInfo;
                            }
                        }
                        else
                        {
                            ParseDotNetType( setting, columnInfo.type );
                        }
                    }
                }

                newSettingList.Add(setting);
                // Dictionary.Add throws on a repeated key, so header names must be unique within
                // the presentation.
                dict.Add(setting.Name, setting);
            }

            QueryConditionTemplateType queryTempl;
            QueryConditionTemplateSelectReferenceType selectRef = null;
            ClientConditionContext condContext = null;

            // Only the first condition context is examined, because the outer loop breaks after
            // one pass; condContext is that context even when no select reference matched, in
            // which case selectRef stays null.
            if ( request.QueryConditions != null )
            {
                foreach ( ClientConditionContext context in request.QueryConditions )
                {
                    queryTempl = (QueryConditionTemplateType)context.ConditionTemplate;
                
                    foreach (QueryConditionTemplateSelectReferenceType sel in queryTempl.SelectReference)
                    {
                        if (sel.name == request.SelectName)
                        {
                            selectRef = sel;
                            break;
                        }
                    }

                    condContext = context;
                    break;
                }
            }

            if (selectRef != null)
            {
                DisplaySettings ds;

                foreach (QueryConditionTemplatePatternType pattern in selectRef.Patterns)
                {
                    // A pattern whose item name matches a header reuses that setting; any other
                    // pattern creates a hidden, condition-only setting numbered after the headers,
                    // e.g. with three headers numbered 1 to 3 it gets 4.
                    dict.TryGetValue(pattern.Item.name, out ds);

                    if (ds == null)
                    {
                        ds = new DisplaySettings();

                        ds.Number = number++;
                        ds.VisiblePosition = 0;
                        ds.Name = pattern.Item.name;
                        ds.Caption = pattern.Description;
                        ds.Visible = false;
                        ds.IsFixed = false;
                        ds.ShowFixedIndicator = false;
                        ds.ShowInHeadline = false;

                        ds.HasPresentation = false;
                        ds.HasConditions = true;

                        newSettingList.Add(ds);
                    }

                    FillConditionPatternInfo(ds, pattern, condContext);

                    // conditionList still holds the previous settings here because the field is
                    // replaced only after this loop; moving that assignment earlier would make
                    // CopyConditions compare the new list with itself.
                    if (!resetValues && ds.HasConditions && conditionList.Count > 0)
                    {
                        CopyConditions(ds);
                    }
                }
            }

            conditionList = newSettingList;
            ResetConditionView();
        }

        /// <summary>
        /// Marks the setting as condition-bearing and displayable, and resolves its type and
        /// converter. If the pattern item names a context element, its values become ContextValues
        /// with a fixed eq operator for one value or in for several, and the template's
        /// where-values are ignored; otherwise the operations and compare values come from the
        /// template.
        /// </summary>
        private void FillConditionPatternInfo(DisplaySettings ds, QueryConditionTemplatePatternType pattern, ClientConditionContext conditionContext)
        {
            ds.PatternName = pattern.name;
            ds.HasConditions = true;
            ds.CanDisplay = true;

            ParseDotNetType(ds, pattern.type);

            List<string> values = null;
            ds.ContextValues.Clear();

            // Because throwError is true, a missing item or a bad value throws; a false result
            // comes back only when the element holds an empty list, and the template values are
            // then used instead.
            if (!string.IsNullOrEmpty(pattern.Item.context) && TryGetValueFromContext(pattern.Item.context, ds.TypeConverter, ds.TypeInfo, true, out values))
            {
                ds.ContextValues.AddRange( values );

                if (ds.ContextValues.Count == 1)
                {
                    ds.ActiveOperator = new OperationInfo("eq", "context", "context", null, null, 1, 1);
                }
                else
                {
                    ds.ActiveOperator = new OperationInfo("in", "context", "context", null, null, 1, -1);
                }

                return;
            }

            ds.ActiveCompareValues.Clear();

            if (pattern.Where.operations != string.Empty)
            {
                ds.SetOperations( conditionContext.TypesDefinitions, pattern.Where.operations, pattern.Where.operation );
            }

            foreach (QueryConditionTemplateValueType value in pattern.Where.Items)
            {
                if (value is QueryConditionTemplateValueConstantType)
                {
                    QueryConditionTemplateValueConstantType cValue = (QueryConditionTemplateValueConstantType)value;
                    // The constant's text parts are joined without a separator; empty constants
                    // are skipped, duplicates dropped, and a preset that fails the type check
                    // throws with the setting's caption.
                    string sValue = string.Join(string.Empty, cValue.Text.ToArray());

                    if (!string.IsNullOrEmpty(sValue))
                    {
                        if (!ds.ActiveCompareValues.Contains(sValue))
                        {
                            if (!CheckSingleOperationValue(ds.TypeConverter, ds.TypeInfo, sValue))
                            {
                                throw new InvalidOperationException(string.Format("Для реквизита '{0}' предустановлено значение неверного типа.", ds.Caption));
                            }
                            ds.ActiveCompareValues.Add(sValue);

                        }
                    }
                    continue;
                }

                if (value is QueryConditionTemplateValueContextType)
                {
                    QueryConditionTemplateValueContextType ctValue = (QueryConditionTemplateValueContextType)value;
                    values = null;

                    // Context values named in the where-list are merged without duplicates; with
                    // throwError true, a missing element throws here as well.
                    if (!string.IsNullOrEmpty(ctValue.name) && TryGetValueFromContext(ctValue.name, ds.TypeConverter, ds.TypeInfo, true, out values))
                    {
                        foreach (string subValue in values)
                        {
                            if (!ds.ActiveCompareValues.Contains(subValue))
                            {
                                ds.ActiveCompareValues.Add(subValue);
                            }
                        }
                        continue;
                    }
                }

                if (value is QueryConditionTemplateValueNavigatorType)
                {
                    QueryConditionTemplateValueNavigatorType navValue = (QueryConditionTemplateValueNavigatorType)value;
                    // A navigator value sets SecondaryNavigatorInfo and adds no compare value; if
                    // several appear, the last one wins.
                    ds.SecondaryNavigatorInfo = new SecondaryNavigatorInfo(navValue);
                    continue;
                }
            }

            if (ds.ActiveCompareValues.Count > 0)
            {
                // Builds the editable display string, e.g. values "1" and "2" become "1/2".
                ds.ActiveCompareValue = JoinOperationValues(ds.ActiveCompareValues);
            }
        }  

        /// <summary>
        /// Reads an item from the owner feature context and turns it into distinct, non-empty
        /// strings that pass the type check; a missing item, empty value or bad value throws when
        /// throwError is set and is otherwise skipped. Returns true only if at least one value
        /// remains, e.g. 5 and 5 give the single value "5".
        /// </summary>
        private bool TryGetValueFromContext(string itemName, AbstractConverter typeConverter, TypeInfo typeInfo, bool throwError, out List<string> values)
        {
            values = new List<string>(1);
            object oValues = null;

            if (!ownerFeatureContext.TryGetItemValue(itemName, out oValues))
            {
                if (throwError)
                {
                    throw new InvalidOperationException(string.Format("В контексте отсутствует элемент с именем '{0}'.", itemName));
                }
                return false;
            }

            // A string does not implement IList, so a single string value is wrapped as one
            // element rather than split into characters.
            IList values2 = oValues as IList;

            if (values2 == null)
            {
                values2 = new List<object>(1);
                values2.Add(oValues);
            }
            
            string sValue;

            foreach (object oValue in values2)
            {
                // Convert.ToString returns an empty string for null, so null elements are treated
                // as empty values.
                sValue = Convert.ToString(oValue);

                if (string.IsNullOrEmpty(sValue))
                {
                    if (throwError)
                    {
                        throw new InvalidOperationException(string.Format("В элементе контекста с именем '{0}' не передано значение.", itemName));
                    }
                    continue;
                }
                
                if (!CheckSingleOperationValue(typeConverter, typeInfo, sValue))
                {
                    if (throwError)
                    {
                        throw new InvalidOperationException(string.Format("В элементе контекста с именем '{0}' передано значение неверного типа.", itemName));
                    }
                    continue;
                }

                if (values.Contains(sValue))
                    continue;

                values.Add(sValue);
            }
            
            return values.Count > 0;
        }

        /// <summary>
        /// Parses the type name with TypeInfo.TryParse, resolving type names through the template
        /// engine's user root types resolver, then finds and activates the matching converter; any
        /// failure throws InvalidOperationException, and on success TypeInfo, TypeConverter, the
        /// type image and the type text are set.
        /// </summary>
        private void ParseDotNetType(DisplaySettings ds, string typeName)
        {
            ITemplateEngine templateEngine = workItem.Services.Get<ITemplateEngine>(true);

            TypeInfo typeInfo;

            // Called by TryParse for type packs; it stores the resolved Type on the pack, and a
            // failed resolution throws instead of returning false.
            Predicate<TypeInfo.TypeInfoPack> typeChecker = delegate(TypeInfo.TypeInfoPack ti)
            {
                Type type;

                if (!templateEngine.UserRootTypesResolver.TryResolveType("AnyTemplate", "ParameterValueType", ti.Name, out type))
                {
                    throw new InvalidOperationException("Не удалось создать тип реквизита.");
                }

                ti.Type = type;
                return (type != null);
            };

            if (!TypeInfo.TryParse(typeName, typeChecker, out typeInfo))
            {
                throw new InvalidOperationException("Не удалось разобрать тип реквизита.");
            }

            ITypeContainer container;

            if (templateEngine.UserRootTypesResolver.TryResolveTypeContainer("AnyTemplate", "DefaultParameterConvertor", typeInfo.Name, out container) != TypeResolvingResult.Successed)
            {
                throw new InvalidOperationException("Не удалось обнаружить конвертер типа реквизита.");
            }
            
            ds.TypeInfo = typeInfo;
            ds.TypeConverter = container.Activate<AbstractConverter>();
                    
            // The category type gets fixed text and image; the other branches are tested in order,
            // so a type named date is labelled as a date even when its resolved Type is DateTime.
            if (ds.TypeInfo.Name == "category")
            {
                ds.DataTypeText = "индикатор";
                ds.DataTypeImage = GetImageFromResource("imgDataType_cat");
            }
            else
            {
                ds.DataTypeImage = GetImageFromResource(typeInfo.Type);

                if (ds.IsNumericType())
                {
                    ds.DataTypeText = "число";
                }
                else if (ds.TypeInfo.Type == typeof(string))
                {
                    ds.DataTypeText = "символьный";
                }
                else if (ds.TypeInfo.Name == "date")
                {
                    ds.DataTypeText = "дата";
                }
                else if (ds.TypeInfo.Type == typeof(DateTime))
                {
                    ds.DataTypeText = "дата/время";
                }
                else
                {
                    ds.DataTypeText = "(неизвестно)";
                }
            }
        }

        /// <summary>
        /// Joins with "/", e.g. "a" and "b" give "a/b"; an empty list gives an empty string, and
        /// SplitOperationValues reverses this for values that contain no "/".
        /// </summary>
        private string JoinOperationValues(List<string> values)
        {
            if (values.Count > 0)
            {
                return string.Join("/", values.ToArray());
            }
            return string.Empty;
        }

        /// <summary>
        /// Null or empty input gives an empty list; Split keeps empty entries, so "a//b" yields
        /// "a", "" and "b".
        /// </summary>
        private List<string> SplitOperationValues(string value)
        {
            List<string> list = new List<string>();
            if (!string.IsNullOrEmpty(value))
            {
                list.AddRange(value.Split('/'));
            }
            return list;
        }

        /// <summary>
        /// Finds the first old setting with the same name, pattern and resolved Type that holds a
        /// value, and copies its operator and value only if the new setting offers that operator
        /// id; the search stops at that match even when nothing is copied.
        /// </summary>
        private void CopyConditions(DisplaySettings setting)
        {
            foreach (DisplaySettings oldSetting in conditionList)
            {
                if (oldSetting.HasConditions && !string.IsNullOrEmpty(oldSetting.ActiveCompareValue) && oldSetting.PatternName == setting.PatternName && oldSetting.TypeInfo.Type == setting.TypeInfo.Type && oldSetting.Name == setting.Name)
                {
                    if (oldSetting.ActiveOperator != null && setting.ConditionOperators.ContainsKey(oldSetting.ActiveOperator.Id))
                    {
                        setting.SetActiveOperation(oldSetting.ActiveOperator.Id);
                        setting.ActiveCompareValue = oldSetting.ActiveCompareValue;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Hides DisplaySettings properties that the grid binds as columns but that hold internal
        /// state; each key must match a property name.
        /// </summary>
        private void HideUnusedColumns()
        {
            gridSettings.DisplayLayout.Bands[0].Columns["VisiblePosition"].Hidden = true;
            gridSettings.DisplayLayout.Bands[0].Columns["Name"].Hidden = true;
            gridSettings.DisplayLayout.Bands[0].Columns["TypeInfo"].Hidden = true;
            gridSettings.DisplayLayout.Bands[0].Columns["TypeConverter"].Hidden = true;
            gridSettings.DisplayLayout.Bands[0].Columns["DataTypeText"].Hidden = true;
            gridSettings.DisplayLayout.Bands[0].Columns["ConditionOperators"].Hidden = true;
            gridSettings.DisplayLayout.Bands[0].Columns["ActiveOperator"].Hidden = true;
            gridSettings.DisplayLayout.Bands[0].Columns["HasConditions"].Hidden = true;
            gridSettings.DisplayLayout.Bands[0].Columns["HasPresentation"].Hidden = true;
            gridSettings.DisplayLayout.Bands[0].Columns["PatternName"].Hidden = true;
            gridSettings.DisplayLayout.Bands[0].Columns["DataFormat"].Hidden = true;
            gridSettings.DisplayLayout.Bands[0].Columns["IsFixed"].Hidden = true;
            gridSettings.DisplayLayout.Bands[0].Columns["ShowFixedIndicator"].Hidden = true;
            gridSettings.DisplayLayout.Bands[0].Columns["ActiveCompareValues"].Hidden = true;
            gridSettings.DisplayLayout.Bands[0].Columns["ContextValues"].Hidden = true;
            gridSettings.DisplayLayout.Bands[0].Columns["CompareValuesHistory"].Hidden = true;
            gridSettings.DisplayLayout.Bands[0].Columns["CanUpload"].Hidden = true;
            gridSettings.DisplayLayout.Bands[0].Columns["CanDisplay"].Hidden = true;
            gridSettings.DisplayLayout.Bands[0].Columns["SecondaryNavigatorInfo"].Hidden = true;
        }

        /// <summary>
        /// Sets style, caption, tooltip, click and activation behaviour and header order; a header
        /// image is centered, which suits the icon-only columns with empty captions.
        /// </summary>
        private void PrepareColumn(UltraGridColumn column, ColumnStyle style, int position, string caption, string tooltipText, string imageName, CellClickAction cellClickAction, Activation cellActivation)
        {
            column.Style = style;
            column.Header.Caption = caption;
            column.Header.ToolTipText = tooltipText;

            column.CellClickAction = cellClickAction;
            column.CellActivation = cellActivation;

            column.Header.VisiblePosition = position;

            if (!string.IsNullOrEmpty(imageName))
            {
                column.Header.Appearance.Image = GetImageFromResource(imageName);
                column.Header.Appearance.ImageHAlign = HAlign.Center;
            }
        }

        /// <summary>
        /// When editing starts in the value column, the cell's own fore color and image overrides
        /// are reset, so the cell shows the band's default appearance while being edited.
        /// </summary>
        private void gridSettings_AfterEnterEditMode(object sender, EventArgs e)
        {
            if (gridSettings.ActiveCell != null)
            {
                if (gridSettings.ActiveCell.Column.Key == "ActiveCompareValue")
                {
                    gridSettings.ActiveCell.Appearance.ResetForeColor();
                    gridSettings.ActiveCell.Appearance.ResetImage();
                }
            }
        }
    }
}
