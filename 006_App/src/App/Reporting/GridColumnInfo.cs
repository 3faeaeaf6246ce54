namespace App.Reporting
{
    class GridColumnInfo
    {
        public string GridColumnKey { get; }
        public string GridColumnCaption { get; }
        public bool GridColumnHidden { get; }
        public int GridColumnWidth { get; }
        public bool ChkBox { get; }

        public GridColumnInfo(string GridColumnKey, string GridColumnCaption, bool GridColumnHidden)
            : this(GridColumnKey, GridColumnCaption, GridColumnHidden, 0, false)
        {
        }

        public GridColumnInfo(string GridColumnKey, string GridColumnCaption, bool GridColumnHidden, int GridColumnWidth)
            : this(GridColumnKey, GridColumnCaption, GridColumnHidden, GridColumnWidth, false)
        {
        }

        public GridColumnInfo(string GridColumnKey, string GridColumnCaption, bool GridColumnHidden, int GridColumnWidth, bool ChkBox)
        {
            this.GridColumnKey = GridColumnKey;
            this.GridColumnCaption = GridColumnCaption;
            this.GridColumnHidden = GridColumnHidden;
            this.GridColumnWidth = GridColumnWidth;
            this.ChkBox = ChkBox;
        }
    }
}
