// Stand-in for the DevExpress WinForms grid (DevExpress.XtraGrid): GridControl shows its DataTable DataSource
// in a DataGridView, laid out by the columns of its MainView.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridLevelNode
    {
        public string RelationName { get; set; }
        public List<GridLevelNode> Nodes { get; } = new List<GridLevelNode>();
    }

    public class ViewRepositoryCollection : List<BaseView>
    {
    }

    public class GridControl : UserControl, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        public const int NewItemRowHandle = int.MinValue + 1;

        private object dataSource;
        private BaseView mainView;

        public GridControl()
        {
            Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoGenerateColumns = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                EnableHeadersVisualStyles = false,
                BackgroundColor = System.Drawing.SystemColors.Window,
            };
            Controls.Add(Grid);
        }

        /// <summary>The DataGridView that shows the rows.</summary>
        public DataGridView Grid { get; }

        public GridLevelNode LevelTree { get; } = new GridLevelNode();

        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();

        public BaseView MainView
        {
            get => mainView;
            set
            {
                mainView = value;
                if (value == null) return;
                if (!ViewCollection.Contains(value)) ViewCollection.Add(value);
                if (value.GridControl != this) value.GridControl = this;
                LayoutChanged();
            }
        }

        public object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                (mainView as GridView)?.OnDataSourceChanged();
                Grid.DataSource = value;
                LayoutChanged();
            }
        }

        public void RefreshDataSource() => Grid.Refresh();

        internal void LayoutChanged() => (mainView as GridView)?.LayoutChanged();

        public void BeginInit() { }

        public void EndInit() => LayoutChanged();

        protected override void OnLoad(EventArgs e)
        {
            LayoutChanged();
            base.OnLoad(e);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        private GridControl gridControl;

        public string Name { get; set; }

        public GridControl GridControl
        {
            get => gridControl;
            set
            {
                if (gridControl == value) return;
                gridControl = value;
                if (value != null && value.MainView == null) value.MainView = this;
                OnGridControlChanged();
            }
        }

        protected virtual void OnGridControlChanged() { }

        public virtual void BeginInit() { }

        public virtual void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public DevExpress.Utils.DefaultBoolean AllowSort { get; set; } = DevExpress.Utils.DefaultBoolean.Default;
        public DevExpress.Utils.DefaultBoolean AllowMerge { get; set; } = DevExpress.Utils.DefaultBoolean.Default;
    }

    public class GridColumn
    {
        private string caption = "";
        private string fieldName = "";
        private int visibleIndex = -1;
        private int width = 75;
        private int minWidth = 20;

        public GridView View { get; internal set; }

        public string Name { get; set; } = "";

        public string Caption { get => caption; set { caption = value ?? ""; Changed(); } }

        public string FieldName { get => fieldName; set { fieldName = value ?? ""; Changed(); } }

        public int Width { get => width; set { width = Math.Max(minWidth, value); Changed(); } }

        public int MinWidth { get => minWidth; set { minWidth = value; Changed(); } }

        public int GroupIndex { get; set; } = -1;

        /// <summary>-1 when the column is hidden; otherwise its place among the shown columns.</summary>
        public int VisibleIndex { get => visibleIndex; set { visibleIndex = Math.Max(-1, value); Changed(); } }

        public bool Visible
        {
            get => visibleIndex >= 0;
            set
            {
                if (value == Visible) return;
                visibleIndex = value ? (View == null ? 0 : View.Columns.Count(c => c.Visible)) : -1;
                Changed();
            }
        }

        public DevExpress.Utils.AppearanceObject AppearanceCell { get; } = new DevExpress.Utils.AppearanceObject();

        public DevExpress.Utils.AppearanceObject AppearanceHeader { get; } = new DevExpress.Utils.AppearanceObject();

        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();

        public string GetCaption() => caption.Length > 0 ? caption : fieldName;

        private void Changed() => View?.LayoutChanged();
    }

    public class GridColumnCollection : System.Collections.ObjectModel.Collection<GridColumn>
    {
        private readonly GridView view;

        public GridColumnCollection(GridView view)
        {
            this.view = view;
        }

        /// <summary>The column bound to the field, or null.</summary>
        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);

        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn column in columns) Add(column);
        }

        public GridColumn AddField(string fieldName)
        {
            var column = new GridColumn { FieldName = fieldName, Name = fieldName };
            Add(column);
            return column;
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            item.View = view;
            base.InsertItem(index, item);
            view.LayoutChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].View = null;
            base.RemoveItem(index);
            view.LayoutChanged();
        }

        protected override void ClearItems()
        {
            foreach (GridColumn column in this) column.View = null;
            base.ClearItems();
            view.LayoutChanged();
        }
    }
}
