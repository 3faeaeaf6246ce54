/*
 * Sets up DevExpress grids for report screens. Callers register column descriptions, fill rows
 * through the focused row, then apply one of several layout methods. Each SetGridColumnHeader call
 * appends a description to an ordered list and also adds a matching typed column to the bound
 * DataTable. The ExeCute methods bind that table to the GridControl and apply the list by
 * position, with entry i styling column i, so registration order must match the view's column
 * order. The color methods only restyle a view and need neither the list nor the table.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;


namespace App.Reporting
{
    class GridReportFormatter
    {
        /// <summary>
        /// Full type names for the DataType argument of SetGridColumnHeader, where Type.GetType
        /// turns them into the DataTable column's type.
        /// </summary>
        public const string SYSTEM_TYPE_STRING = "System.String";
        public const string SYSTEM_TYPE_BOOLEAN = "System.Boolean";
        public const string SYSTEM_TYPE_DATETIME = "System.DateTime";

        /// <summary>
        /// The view that every method except SetTotalReportGridColor works on. Only the
        /// constructors and this setter-only property assign it, and methods such as AddData
        /// dereference it directly, so it must be supplied before they are called.
        /// </summary>
        private GridView m_GridView;
        public GridView GridView
        {
            set { m_GridView = value; }
        }

        /// <summary>
        /// The control whose DataSource the ExeCute methods set. Only the first and third
        /// constructors or the setter supply it.
        /// </summary>
        private GridControl m_GridControl;
        public GridControl GridControl
        {
            set { m_GridControl = value; }
        }

        /// <summary>
        /// Receives one column per SetGridColumnHeader call and is bound as the grid's data source.
        /// Only the three-argument constructor or the setter supply it, and without it the column
        /// adds fail silently.
        /// </summary>
        private DataTable m_DataTable;
        public DataTable DataTable
        {
            set { m_DataTable = value; }
        }

        /// <summary>
        /// Column descriptions in registration order. Entry i is applied to Columns[i] of the view,
        /// so descriptions are matched to view columns by position, not by key.
        /// </summary>
        List<GridColumnInfo> GridHeaderList = new List<GridColumnInfo>();


        /// <summary>
        /// Full setup for the ExeCute path: it stores all three objects and empties the header list
        /// so that registration starts from nothing.
        /// </summary>
        public GridReportFormatter(GridControl GridControl, GridView GridView, DataTable DataTable)
        {
            m_GridControl = GridControl;
            m_GridView = GridView;

            m_DataTable = DataTable;

            SetGridColumnHeaderClear();
        }

        /// <summary>
        /// Leaves the control and the table unset. This suits AddNewRow, AddData, UpdateCurrentRow
        /// and the color methods; the ExeCute methods need GridControl and DataTable set through
        /// the properties first.
        /// </summary>
        public GridReportFormatter(GridView GridView)
        {
            m_GridView = GridView;
        }

        public GridReportFormatter(GridControl GridControl, GridView GridView)
        {
            m_GridControl = GridControl;
            m_GridView = GridView;
        }

        public GridReportFormatter()
        {

        }

        /// <summary>
        /// Drops all registered descriptions. Columns already added to the DataTable stay.
        /// </summary>
        public void SetGridColumnHeaderClear()
        {
            GridHeaderList.Clear();
        }

        /// <summary>
        /// Records a column without a width argument and adds a column with the same name to the
        /// table, typed from DataType. The description is added before the table step, so it is
        /// kept even if that step throws. Any exception, such as no table being set or the key
        /// already existing, is swallowed. If Add succeeds but the type assignment fails, the
        /// column stays a string column.
        /// </summary>
        public void SetGridColumnHeader
        (
            string ColumnHeaderKey,
            string ColumnHeaderCaption,
            bool ColumnHeaderHidden,
            string DataType
        )
        {
            GridHeaderList.Add(new GridColumnInfo(ColumnHeaderKey, ColumnHeaderCaption, ColumnHeaderHidden));

            try
            {
                m_DataTable.Columns.Add(ColumnHeaderKey);
                m_DataTable.Columns[ColumnHeaderKey].DataType = Type.GetType(DataType);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Works like the four-argument overload but also takes a width. In the ExeCute methods a
        /// positive nWidth replaces the view column's width, while zero or less leaves it
        /// unchanged.
        /// </summary>
        public void SetGridColumnHeader
        (
            string ColumnHeaderKey,
            string ColumnHeaderCaption,
            bool ColumnHeaderHidden,
            int nWidth,
            string DataType
        )
        {
            GridHeaderList.Add(new GridColumnInfo(ColumnHeaderKey, ColumnHeaderCaption, ColumnHeaderHidden, nWidth));

            try
            {
                m_DataTable.Columns.Add(ColumnHeaderKey);
                m_DataTable.Columns[ColumnHeaderKey].DataType = Type.GetType(DataType);
            }
            catch (Exception)
            {
               
            }
        }

        /// <summary>
        /// Adds bChkBox, which the ExeCute methods copy to the column's AllowEdit. A column
        /// registered here with bChkBox true gets AllowEdit switched on.
        /// </summary>
        public void SetGridColumnHeader
        (
            string ColumnHeaderKey,
            string ColumnHeaderCaption,
            bool ColumnHeaderHidden,
            int nWidth, bool bChkBox,
            string DataType
        )
        {
            GridHeaderList.Add(new GridColumnInfo(ColumnHeaderKey,
                                                  ColumnHeaderCaption,
                                                  ColumnHeaderHidden,
                                                  nWidth,
                                                  bChkBox));

            try
            {
                m_DataTable.Columns.Add(ColumnHeaderKey);
                m_DataTable.Columns[ColumnHeaderKey].DataType = Type.GetType(DataType);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Adds a row and focuses it. AddData writes into the focused row, so call this first, then
        /// the AddData calls, then UpdateCurrentRow to commit the row.
        /// </summary>
        public void AddNewRow()
        {
            m_GridView.AddNewRow();
        }

        public void AddData(string ColumnHeaderKey, int GridColumnValue)
        {
            // The integer is written in its string form, e.g. 42 becomes "42". The column key must
            // match a view column's FieldName.
            m_GridView.SetRowCellValue(m_GridView.FocusedRowHandle, ColumnHeaderKey, GridColumnValue.ToString());
        }

        public void AddData(string ColumnHeaderKey, string GridColumnValue)
        {
            m_GridView.SetRowCellValue(m_GridView.FocusedRowHandle, ColumnHeaderKey, GridColumnValue.ToString());
        }

        public void AddData(string ColumnHeaderKey, bool GridColumnValue)
        {
            // Unlike the other overloads, the value is passed as a boolean, which fits check box
            // columns.
            m_GridView.SetRowCellValue(m_GridView.FocusedRowHandle, ColumnHeaderKey, GridColumnValue);
        }

        public void UpdateCurrentRow()
        {
            m_GridView.UpdateCurrentRow();
        }

        /// <summary>
        /// 일계표 스타일
        /// </summary>
        public void ExeCuteReportGridColumnHeader()
        {
            // Binding the table comes before the settings below. The fixed indices 0 to 5 that
            // follow need the view to have at least six columns.
            m_GridControl.DataSource = m_DataTable;

            m_GridView.RowHeight = 21;

            m_GridView.OptionsView.ShowGroupPanel = false;
            m_GridView.OptionsCustomization.AllowFilter = false;
            m_GridView.OptionsMenu.EnableColumnMenu = false;

            m_GridView.FocusRectStyle = DrawFocusRectStyle.None;
            m_GridView.Appearance.FocusedCell.ForeColor = Color.White;
            m_GridView.OptionsView.ShowIndicator = false;
            m_GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;

            // Editing is off for the whole view in this layout, whatever AllowEdit the loop gives
            // each column.
            m_GridView.OptionsBehavior.Editable = false;


            m_GridView.Columns[0].AppearanceCell.Font = new Font("굴림", 9, FontStyle.Bold);
            m_GridView.Columns[3].AppearanceCell.Font = new Font("굴림", 9, FontStyle.Bold);

            // Preset widths that are kept when the registered width is not positive. For example,
            // column 2 registered with width 0 stays 80 wide, while one registered with 150
            // becomes 150.
            m_GridView.Columns[0].Width = 110;
            m_GridView.Columns[1].Width = 110;
            m_GridView.Columns[2].Width = 80;
            m_GridView.Columns[3].Width = 110;
            m_GridView.Columns[4].Width = 110;
            m_GridView.Columns[5].Width = 80;
            
            for (int i = 0; i < GridHeaderList.Count; i++)
            {
                m_GridView.Columns[i].FieldName = GridHeaderList[i].GridColumnKey;
                m_GridView.Columns[i].Name = GridHeaderList[i].GridColumnKey;
                // Visible takes the value passed as ColumnHeaderHidden, so passing true shows the
                // column.
                m_GridView.Columns[i].Visible = GridHeaderList[i].GridColumnHidden;
                m_GridView.Columns[i].Caption = GridHeaderList[i].GridColumnCaption;
                if (0 < GridHeaderList[i].GridColumnWidth)
                {
                    m_GridView.Columns[i].Width = GridHeaderList[i].GridColumnWidth;
                }
                m_GridView.Columns[i].AppearanceCell.Options.UseTextOptions = true;
                m_GridView.Columns[i].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                m_GridView.Columns[i].AppearanceHeader.Options.UseTextOptions = true;
                m_GridView.Columns[i].AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                
            
                m_GridView.Columns[i].OptionsColumn.AllowEdit = GridHeaderList[i].ChkBox;
                m_GridView.Columns[i].OptionsColumn.AllowMove = false;
                m_GridView.Columns[i].OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            }

            //분류합치기 allowMerge
            m_GridView.OptionsView.AllowCellMerge = true;

            // Merging is enabled for the view but allowed only in columns 0 and 3, so adjacent
            // rows with equal values there are drawn as one cell. The other four columns are set
            // to false explicitly.
            m_GridView.Columns[0].OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.True;
            m_GridView.Columns[1].OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            m_GridView.Columns[2].OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            m_GridView.Columns[3].OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.True;
            m_GridView.Columns[4].OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            m_GridView.Columns[5].OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
        }

        /// <summary>
        /// Editable layout with the same binding and per-column loop as the report layout, but with
        /// no fixed indices, preset widths, bold fonts or merging. It therefore fits any number of
        /// registered columns, provided the view has that many.
        /// </summary>
        public void ExeCuteGridColumnHeader()
        {
            m_GridControl.DataSource = m_DataTable;

            m_GridView.OptionsView.ShowGroupPanel       = false;
            m_GridView.OptionsCustomization.AllowFilter = false;
            m_GridView.OptionsMenu.EnableColumnMenu     = false;

            m_GridView.FocusRectStyle = DrawFocusRectStyle.None;
            // FocusedCell, FocusedRow and HideSelectionRow share one back color, so the selected
            // row looks the same whether or not the grid has focus.
            m_GridView.Appearance.FocusedCell.BackColor = Color.FromArgb(122, 150, 223);
            m_GridView.Appearance.FocusedRow.BackColor  = Color.FromArgb(122, 150, 223);
            m_GridView.Appearance.HideSelectionRow.BackColor = Color.FromArgb(122, 150, 223);
            m_GridView.Appearance.FocusedCell.ForeColor = Color.White;
            m_GridView.OptionsView.ShowIndicator        = false;


            m_GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            m_GridView.OptionsBehavior.Editable = true;

            for (int i = 0; i < GridHeaderList.Count; i++)
            {
                m_GridView.Columns[i].FieldName = GridHeaderList[i].GridColumnKey;
                m_GridView.Columns[i].Name      = GridHeaderList[i].GridColumnKey;
                m_GridView.Columns[i].Visible   = GridHeaderList[i].GridColumnHidden;
                m_GridView.Columns[i].Caption   = GridHeaderList[i].GridColumnCaption;
                if (0 < GridHeaderList[i].GridColumnWidth)
                {
                    m_GridView.Columns[i].Width = GridHeaderList[i].GridColumnWidth;
                }

                //컬럼 가운데 정렬
                m_GridView.Columns[i].AppearanceCell.Options.UseTextOptions          = true;
                m_GridView.Columns[i].AppearanceCell.TextOptions.HAlignment          = DevExpress.Utils.HorzAlignment.Center;

                m_GridView.Columns[i].AppearanceHeader.Options.UseTextOptions        = true;
                m_GridView.Columns[i].AppearanceHeader.TextOptions.HAlignment        = DevExpress.Utils.HorzAlignment.Center;
                
                
                m_GridView.Columns[i].OptionsColumn.AllowEdit = GridHeaderList[i].ChkBox;
                m_GridView.Columns[i].OptionsColumn.AllowMove = false;
                m_GridView.Columns[i].OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            }
        }

        /// <summary>
        /// Works like ExeCuteGridColumnHeader, plus grouping and alignment changes for specific
        /// column names inside the loop.
        /// </summary>
        public void ExeCuteGridColumnHeaderTree()
        {
            m_GridControl.DataSource = m_DataTable;

            m_GridView.OptionsView.ShowGroupPanel       = false;
            m_GridView.OptionsCustomization.AllowFilter = false;
            m_GridView.OptionsMenu.EnableColumnMenu     = false;

            m_GridView.FocusRectStyle = DrawFocusRectStyle.None;
            m_GridView.Appearance.FocusedCell.BackColor = Color.FromArgb(122, 150, 223);
            m_GridView.Appearance.FocusedRow.BackColor  = Color.FromArgb(122, 150, 223);
            m_GridView.Appearance.HideSelectionRow.BackColor = Color.FromArgb(122, 150, 223);
            m_GridView.Appearance.FocusedCell.ForeColor = Color.White;
            m_GridView.OptionsView.ShowIndicator        = false;


            m_GridView.BorderStyle          = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            m_GridView.OptionsBehavior.Editable = true;

            for (int i = 0; i < GridHeaderList.Count; i++)
            {
                m_GridView.Columns[i].FieldName = GridHeaderList[i].GridColumnKey;
                m_GridView.Columns[i].Name      = GridHeaderList[i].GridColumnKey;
                m_GridView.Columns[i].Visible   = GridHeaderList[i].GridColumnHidden;
                m_GridView.Columns[i].Caption   = GridHeaderList[i].GridColumnCaption;
                if (0 < GridHeaderList[i].GridColumnWidth)
                {
                    m_GridView.Columns[i].Width = GridHeaderList[i].GridColumnWidth;
                }

                //컬럼 가운데 정렬
                m_GridView.Columns[i].AppearanceCell.Options.UseTextOptions          = true;
                m_GridView.Columns[i].AppearanceCell.TextOptions.HAlignment          = DevExpress.Utils.HorzAlignment.Center;

                m_GridView.Columns[i].AppearanceHeader.Options.UseTextOptions        = true;
                m_GridView.Columns[i].AppearanceHeader.TextOptions.HAlignment        = DevExpress.Utils.HorzAlignment.Center;

                m_GridView.Columns[i].OptionsColumn.AllowEdit = GridHeaderList[i].ChkBox;
                m_GridView.Columns[i].OptionsColumn.AllowMove = false;
                m_GridView.Columns[i].OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;

                // Name was set from the registration key a few lines above, so these checks match
                // the keys used in SetGridColumnHeader. GroupIndex 0 makes this column the
                // outermost grouping level.
                if (m_GridView.Columns[i].Name == "CpTypeStr")
                {
                    m_GridView.Columns[i].GroupIndex = 0;
                }
                // This runs after the Center assignment in the same pass, so these two columns end
                // up left-aligned in their cells while their headers stay centered.
                if (m_GridView.Columns[i].Name == "CpName" || m_GridView.Columns[i].Name == "GoodsName")
                {
                    m_GridView.Columns[i].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                }
            }
        }

        /// <summary>
        /// Styles the stored view only, without binding data or touching columns, so it can run
        /// before or after an ExeCute method. Unlike that path, it also blocks column moving for
        /// the whole view and sets the header row height.
        /// </summary>
        public void SetReportGridColor()
        {
            m_GridView.ColumnPanelRowHeight = 25;
            m_GridView.RowHeight = 25;

            m_GridView.OptionsView.ShowGroupPanel = false;
            m_GridView.OptionsCustomization.AllowFilter = false;
            m_GridView.OptionsCustomization.AllowColumnMoving = false;
            m_GridView.OptionsMenu.EnableColumnMenu = false;

            m_GridView.FocusRectStyle = DrawFocusRectStyle.None;
            m_GridView.Appearance.FocusedCell.BackColor = Color.FromArgb(122, 150, 223);
            m_GridView.Appearance.FocusedRow.BackColor = Color.FromArgb(122, 150, 223);
            m_GridView.Appearance.HideSelectionRow.BackColor = Color.FromArgb(122, 150, 223);
            m_GridView.Appearance.FocusedCell.ForeColor = Color.White;
            m_GridView.OptionsView.ShowIndicator = false;

            // Row text color shared by all three color methods.
            m_GridView.Appearance.Row.ForeColor = Color.FromArgb(78, 70, 73);

            m_GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        }

        /// <summary>
        /// Applies the same styling as SetReportGridColor, but to the view passed in rather than
        /// the stored one, and without the header height. This lets one formatter restyle other
        /// views.
        /// </summary>
        public void SetTotalReportGridColor(GridView GridView)
        {
            GridView.RowHeight = 25;

            GridView.OptionsView.ShowGroupPanel = false;
            GridView.OptionsCustomization.AllowFilter = false;
            GridView.OptionsCustomization.AllowColumnMoving = false;
            GridView.OptionsMenu.EnableColumnMenu = false;

            GridView.FocusRectStyle = DrawFocusRectStyle.None;
            GridView.Appearance.FocusedCell.BackColor = Color.FromArgb(122, 150, 223);
            GridView.Appearance.FocusedRow.BackColor = Color.FromArgb(122, 150, 223);
            GridView.Appearance.HideSelectionRow.BackColor = Color.FromArgb(122, 150, 223);
            GridView.Appearance.FocusedCell.ForeColor = Color.White;
            GridView.OptionsView.ShowIndicator = false;

            GridView.Appearance.Row.ForeColor = Color.FromArgb(78, 70, 73);

            GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        }

        /// <summary>
        /// Applies the same styling with no height settings and with the default border instead of
        /// none.
        /// </summary>
        public void SetGridColor()
        {
            m_GridView.OptionsView.ShowGroupPanel = false;
            m_GridView.OptionsCustomization.AllowFilter = false;
            m_GridView.OptionsCustomization.AllowColumnMoving = false;
            m_GridView.OptionsMenu.EnableColumnMenu = false;

            m_GridView.FocusRectStyle = DrawFocusRectStyle.None;
            m_GridView.Appearance.FocusedCell.BackColor = Color.FromArgb(122, 150, 223);
            m_GridView.Appearance.FocusedRow.BackColor = Color.FromArgb(122, 150, 223);
            m_GridView.Appearance.HideSelectionRow.BackColor = Color.FromArgb(122, 150, 223);
            m_GridView.Appearance.FocusedCell.ForeColor = Color.White;
            m_GridView.OptionsView.ShowIndicator = false;

            m_GridView.Appearance.Row.ForeColor = Color.FromArgb(78, 70, 73);


            m_GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
        }
    }
}
