/*
 * Image cell for the data grid that carries a TagType and a tooltip text. Setting the type raises
 * a change notification for "SourceType", so bindings update.
 */
using CustomDataGridImpl;

namespace Editor.Application.CustomControls.CustomDataGrid.CellModel
{
    public class TagImageCell : ImageCell
    {
        private TagType mType;

        public TagType SourceType
        {
            get
            {
                return this.mType;
            }
            set
            {
                this.mType = value;
                OnpropertyChanged("SourceType");
            }
        }

        public TagImageCell(TagType type, string tip)
        {
            this.SourceType = type;
            this.SourceTip = tip;
        }
    }
}
