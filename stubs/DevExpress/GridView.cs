// Stand-in for the DevExpress WinForms GridView (DevExpress.XtraGrid.Views.Grid): rows are the DataTable's
// DefaultView rows (row handle = index), shown by the GridControl's DataGridView; options and appearances are
// plain settings, of which headers, row heights, borders and the RowStyle/RowCellStyle colours are applied.
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }

    public enum GridInHeaderSearchMode { Default, Disabled, TextFilter }

    public enum GridMenuType { User, Summary, Column, Group, Row, AutoFilter }

    public class GridOptionsView
    {
        public bool ShowIndicator { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool AllowCellMerge { get; set; }
        public DefaultBoolean ShowHorizontalLines { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean ShowVerticalLines { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean ColumnHeaderAutoHeight { get; set; } = DefaultBoolean.Default;
    }

    public class GridOptionsSelection
    {
        public GridMultiSelectMode MultiSelectMode { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
    }

    public class GridOptionsFilter
    {
        public GridInHeaderSearchMode InHeaderSearchMode { get; set; }
        public bool AllowFilterEditor { get; set; } = true;
    }

    public class GridOptionsDragDrop
    {
        public bool AllowSortedDataDragDrop { get; set; }
        public bool AllowDataReordering { get; set; }
    }

    public class GridOptionsCustomization
    {
        public bool AllowSort { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowColumnMoving { get; set; } = true;
    }

    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
    }

    public class GridViewAppearances
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject HorzLine { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
    }

    public class GridViewPrintAppearances
    {
        public AppearanceObject Lines { get; } = new AppearanceObject();
    }

    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Appearance = appearance;
        }

        public int RowHandle { get; }
        public AppearanceObject Appearance { get; }
    }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Column = column;
            Appearance = appearance;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public AppearanceObject Appearance { get; }
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridMenuType menuType, GridHitInfo hitInfo, Point point)
        {
            MenuType = menuType;
            HitInfo = hitInfo;
            Point = point;
        }

        public GridMenuType MenuType { get; }
        public GridHitInfo HitInfo { get; }
        public Point Point { get; }
        public bool Allow { get; set; } = true;
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class GridView : BaseView
    {
        private int focusedRowHandle = GridControl.InvalidRowHandle;
        private DataRow newRow;
        private int rowHeight = -1;
        private int columnPanelRowHeight = -1;
        private BorderStyles borderStyle = BorderStyles.Default;
        private bool updatingLayout;
        private int initCount;

        public GridView()
        {
            Columns = new GridColumnCollection(this);
        }

        public GridView(GridControl gridControl) : this()
        {
            GridControl = gridControl;
        }

        public GridColumnCollection Columns { get; }

        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        public GridOptionsDragDrop OptionsDragDrop { get; } = new GridOptionsDragDrop();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridViewPrintAppearances AppearancePrint { get; } = new GridViewPrintAppearances();

        public DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;

        public BorderStyles BorderStyle { get => borderStyle; set { borderStyle = value; LayoutChanged(); } }

        public int RowHeight { get => rowHeight; set { rowHeight = value; LayoutChanged(); } }

        public int ColumnPanelRowHeight { get => columnPanelRowHeight; set { columnPanelRowHeight = value; LayoutChanged(); } }

        public event RowStyleEventHandler RowStyle;
        public event RowCellStyleEventHandler RowCellStyle;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event EventHandler DoubleClick;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;

        private DataTable Table => GridControl?.DataSource as DataTable;

        private DataView Rows => Table?.DefaultView;

        public int RowCount => Rows?.Count ?? 0;

        public int SelectedRowsCount => IsDataRow(FocusedRowHandle) ? 1 : 0;

        public int FocusedRowHandle
        {
            get
            {
                if (newRow != null) return GridControl.NewItemRowHandle;
                if (RowCount == 0) return GridControl.InvalidRowHandle;
                return Math.Max(0, Math.Min(RowCount - 1, focusedRowHandle));
            }
            set
            {
                focusedRowHandle = value;
                DataGridView grid = GridControl?.Grid;
                if (grid == null || !IsDataRow(value) || value >= grid.Rows.Count || grid.Columns.Count == 0) return;
                DataGridViewColumn first = grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Visible);
                if (first != null) grid.CurrentCell = grid.Rows[value].Cells[first.Index];
            }
        }

        public bool IsDataRow(int rowHandle) => rowHandle >= 0 && rowHandle < RowCount;

        private DataRow GetDataRow(int rowHandle)
        {
            if (rowHandle == GridControl.NewItemRowHandle) return newRow;
            return IsDataRow(rowHandle) ? Rows[rowHandle].Row : null;
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            DataRow row = GetDataRow(rowHandle);
            if (row == null || !row.Table.Columns.Contains(fieldName)) return null;
            return row[fieldName];
        }

        public object GetRowCellValue(int rowHandle, GridColumn column) => column == null ? null : GetRowCellValue(rowHandle, column.FieldName);

        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            DataRow row = GetDataRow(rowHandle);
            if (row == null || !row.Table.Columns.Contains(fieldName)) return;
            row[fieldName] = value ?? DBNull.Value;
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value) => SetRowCellValue(rowHandle, column.FieldName, value);

        /// <summary>Starts a new row (row handle GridControl.NewItemRowHandle) that UpdateCurrentRow adds to the table.</summary>
        public void AddNewRow()
        {
            if (Table == null) return;
            UpdateCurrentRow();
            newRow = Table.NewRow();
        }

        public void UpdateCurrentRow()
        {
            if (newRow == null) return;
            DataRow row = newRow;
            newRow = null;
            row.Table.Rows.Add(row);
            for (int i = 0; i < Rows.Count; i++)
                if (Rows[i].Row == row) FocusedRowHandle = i;
        }

        public GridHitInfo CalcHitInfo(Point point)
        {
            var info = new GridHitInfo { HitPoint = point };
            DataGridView grid = GridControl?.Grid;
            if (grid == null) return info;
            DataGridView.HitTestInfo hit = grid.HitTest(point.X, point.Y);
            if (hit.ColumnIndex >= 0) info.Column = grid.Columns[hit.ColumnIndex].Tag as GridColumn;
            if (hit.Type == DataGridViewHitTestType.Cell || hit.Type == DataGridViewHitTestType.RowHeader)
            {
                info.RowHandle = hit.RowIndex;
                info.InRow = true;
                info.InRowCell = hit.Type == DataGridViewHitTestType.Cell;
            }
            info.InColumn = hit.Type == DataGridViewHitTestType.ColumnHeader;
            return info;
        }

        public void PopulateColumns()
        {
            Columns.Clear();
            if (Table == null) return;
            foreach (DataColumn dataColumn in Table.Columns)
            {
                GridColumn column = Columns.AddField(dataColumn.ColumnName);
                column.Caption = dataColumn.Caption;
                column.Visible = true;
            }
        }

        internal void OnDataSourceChanged()
        {
            newRow = null;
            focusedRowHandle = 0;
            if (Columns.Count == 0) PopulateColumns();
        }

        protected override void OnGridControlChanged()
        {
            DataGridView grid = GridControl?.Grid;
            if (grid == null) return;
            grid.CellFormatting += OnCellFormatting;
            grid.CurrentCellChanged += (s, e) => { if (grid.CurrentCell != null) focusedRowHandle = grid.CurrentCell.RowIndex; };
            grid.MouseDown += (s, e) => MouseDown?.Invoke(this, e);
            grid.MouseMove += (s, e) => MouseMove?.Invoke(this, e);
            grid.MouseUp += OnGridMouseUp;
            grid.DoubleClick += (s, e) => DoubleClick?.Invoke(this, e);
            LayoutChanged();
        }

        private void OnGridMouseUp(object sender, MouseEventArgs e)
        {
            MouseUp?.Invoke(this, e);
            if (e.Button != MouseButtons.Right) return;
            GridHitInfo hitInfo = CalcHitInfo(e.Location);
            if (hitInfo.InRow) FocusedRowHandle = hitInfo.RowHandle;
            GridMenuType menuType = hitInfo.InRow ? GridMenuType.Row : hitInfo.InColumn ? GridMenuType.Column : GridMenuType.User;
            PopupMenuShowing?.Invoke(this, new PopupMenuShowingEventArgs(menuType, hitInfo, e.Location));
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var column = GridControl.Grid.Columns[e.ColumnIndex].Tag as GridColumn;
            AppearanceObject appearance = Merge(Appearance.Row, column?.AppearanceCell);
            RowStyle?.Invoke(this, new RowStyleEventArgs(e.RowIndex, appearance));
            if (column != null) RowCellStyle?.Invoke(this, new RowCellStyleEventArgs(e.RowIndex, column, appearance));
            if (appearance.BackColor != Color.Empty) e.CellStyle.BackColor = appearance.BackColor;
            if (appearance.ForeColor != Color.Empty) e.CellStyle.ForeColor = appearance.ForeColor;
            if (appearance.Font != null) e.CellStyle.Font = appearance.Font;
            e.CellStyle.Alignment = ToContentAlignment(appearance.TextOptions);
        }

        private static AppearanceObject Merge(AppearanceObject view, AppearanceObject column)
        {
            var result = new AppearanceObject();
            foreach (AppearanceObject source in new[] { view, column })
            {
                if (source == null) continue;
                if (source.BackColor != Color.Empty) result.BackColor = source.BackColor;
                if (source.ForeColor != Color.Empty) result.ForeColor = source.ForeColor;
                if (source.Font != null) result.Font = source.Font;
                if (source.TextOptions.HAlignment != HorzAlignment.Default) result.TextOptions.HAlignment = source.TextOptions.HAlignment;
                if (source.TextOptions.VAlignment != VertAlignment.Default) result.TextOptions.VAlignment = source.TextOptions.VAlignment;
            }
            return result;
        }

        private static DataGridViewContentAlignment ToContentAlignment(TextOptions options)
        {
            int horizontal = options.HAlignment == HorzAlignment.Center ? 1 : options.HAlignment == HorzAlignment.Far ? 2 : 0;
            int vertical = options.VAlignment == VertAlignment.Top ? 0 : options.VAlignment == VertAlignment.Bottom ? 2 : 1;
            return (DataGridViewContentAlignment)(1 << (vertical * 4 + horizontal));
        }

        public override void BeginInit() => initCount++;

        public override void EndInit()
        {
            initCount--;
            LayoutChanged();
        }

        /// <summary>Rebuilds the DataGridView's columns and settings from the view's columns and options.</summary>
        public void LayoutChanged()
        {
            DataGridView grid = GridControl?.Grid;
            if (grid == null || updatingLayout || initCount > 0) return;
            updatingLayout = true;
            int focused = focusedRowHandle;
            try
            {
                grid.BorderStyle = borderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
                grid.RowHeadersVisible = OptionsView.ShowIndicator;
                grid.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
                grid.ReadOnly = !OptionsBehavior.Editable;
                grid.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
                if (rowHeight > 0) grid.RowTemplate.Height = rowHeight;
                if (columnPanelRowHeight > 0)
                {
                    grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                    grid.ColumnHeadersHeight = columnPanelRowHeight;
                }
                AppearanceObject header = Appearance.HeaderPanel;
                if (header.Font != null) grid.ColumnHeadersDefaultCellStyle.Font = header.Font;
                if (header.ForeColor != Color.Empty) grid.ColumnHeadersDefaultCellStyle.ForeColor = header.ForeColor;
                if (header.BackColor != Color.Empty) grid.ColumnHeadersDefaultCellStyle.BackColor = header.BackColor;
                if (Appearance.FocusedRow.BackColor != Color.Empty) grid.DefaultCellStyle.SelectionBackColor = Appearance.FocusedRow.BackColor;
                if (Appearance.FocusedCell.ForeColor != Color.Empty) grid.DefaultCellStyle.SelectionForeColor = Appearance.FocusedCell.ForeColor;

                grid.Columns.Clear();
                DataTable table = Table;
                foreach (GridColumn column in Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
                {
                    bool isBoolean = table != null && table.Columns.Contains(column.FieldName) && table.Columns[column.FieldName].DataType == typeof(bool);
                    DataGridViewColumn gridColumn = isBoolean ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                    gridColumn.Name = column.Name;
                    gridColumn.Tag = column;
                    gridColumn.DataPropertyName = column.FieldName;
                    gridColumn.HeaderText = column.GetCaption();
                    gridColumn.MinimumWidth = Math.Max(2, column.MinWidth);
                    gridColumn.Width = Math.Max(gridColumn.MinimumWidth, column.Width);
                    gridColumn.ReadOnly = !column.OptionsColumn.AllowEdit;
                    gridColumn.SortMode = OptionsCustomization.AllowSort && column.OptionsColumn.AllowSort != DefaultBoolean.False
                        ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
                    AppearanceObject columnHeader = column.AppearanceHeader;
                    if (columnHeader.BackColor != Color.Empty) gridColumn.HeaderCell.Style.BackColor = columnHeader.BackColor;
                    if (columnHeader.ForeColor != Color.Empty) gridColumn.HeaderCell.Style.ForeColor = columnHeader.ForeColor;
                    if (columnHeader.Font != null) gridColumn.HeaderCell.Style.Font = columnHeader.Font;
                    gridColumn.HeaderCell.Style.Alignment = ToContentAlignment(Merge(header, columnHeader).TextOptions);
                    grid.Columns.Add(gridColumn);
                }
            }
            finally
            {
                updatingLayout = false;
            }
            FocusedRowHandle = focused;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public Point HitPoint { get; set; }
        public int RowHandle { get; set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; set; }
        public bool InRow { get; set; }
        public bool InRowCell { get; set; }
        public bool InColumn { get; set; }
    }
}
