/*
 * Image cell for the data grid that carries a numeric error code and a tooltip text. Setting the
 * code raises a change notification for "SourceCode", so bound views refresh.
 */
using CustomDataGridImpl;

namespace Editor.Application.CustomControls.CustomDataGrid.CellModel
{
    public class ErrorImageCell : ImageCell
    {
        private long intSourceCode;

        public long SourceCode
        {
            get
            {
                return this.intSourceCode;
            }
            set
            {
                this.intSourceCode = value;
                OnpropertyChanged("SourceCode");
            }
        }

        public ErrorImageCell(long code, string tip)
        {
            this.SourceCode = code;
            this.SourceTip = tip;
        }
    }
}
