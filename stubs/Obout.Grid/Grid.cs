// Stand-in for the obout Grid (commercial, not served): a GridView whose rows are chosen by a radio
// button. Choosing a row posts the form back; SelectedRecords then holds that row as a Hashtable of
// its bound fields (DataField -> shown text) until the page sets it to null. RowDataBound hands each
// data row to a handler as GridRowEventArgs.
using System.Collections;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Obout.Grid
{
    public delegate void GridRowEventHandler(object sender, GridRowEventArgs e);

    public class GridRowEventArgs : System.EventArgs
    {
        public GridRowEventArgs(GridViewRow row) { Row = row; }

        public GridViewRow Row { get; private set; }
    }

    public class Grid : GridView, IPostBackDataHandler
    {
        public ArrayList SelectedRecords { get; set; }

        public new event GridRowEventHandler RowDataBound;

        protected override void OnRowDataBound(GridViewRowEventArgs e)
        {
            base.OnRowDataBound(e);
            if (RowDataBound != null && e.Row.RowType == DataControlRowType.DataRow)
                RowDataBound(this, new GridRowEventArgs(e.Row));
        }

        protected override ICollection CreateColumns(PagedDataSource dataSource, bool useDataSource)
        {
            ArrayList columns = new ArrayList(base.CreateColumns(dataSource, useDataSource));
            SelectField select = new SelectField();
            select.Initialize(false, this);
            columns.Insert(0, select);
            return columns;
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            int index;
            if (!int.TryParse(postCollection[postDataKey], out index) || index < 0 || index >= Rows.Count)
                return false;
            Hashtable record = new Hashtable();
            for (int i = 0; i < Columns.Count; i++)
            {
                BoundField field = Columns[i] as BoundField;
                if (field != null)
                    record[field.DataField] = HttpUtility.HtmlDecode(Rows[index].Cells[i + 1].Text);
            }
            SelectedRecords = new ArrayList { record };
            return false;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
        }

        /// <summary>The first column: a radio button per row that posts the row's index under the grid's name.</summary>
        class SelectField : DataControlField
        {
            protected override DataControlField CreateField()
            {
                return new SelectField();
            }

            public override void InitializeCell(DataControlFieldCell cell, DataControlCellType cellType, DataControlRowState rowState, int rowIndex)
            {
                base.InitializeCell(cell, cellType, rowState, rowIndex);
                if (cellType == DataControlCellType.DataCell)
                    cell.Controls.Add(new LiteralControl("<input type=\"radio\" name=\"" + Control.UniqueID + "\" value=\"" + rowIndex + "\" onclick=\"this.form.submit()\" />"));
            }
        }
    }
}
