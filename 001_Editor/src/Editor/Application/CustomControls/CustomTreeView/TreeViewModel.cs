/*
 * Holds the display state of one tree view node and raises PropertyChanged when most properties
 * are set, so WPF bindings refresh. Setting Status derives the font weight, italic style and
 * decoration through private setters, so only Status can change those three values. The
 * constructor starts the node unselected and sets ViewVisibility from the editor's tree selection
 * mode. Copy moves the data fields from another node, reapplying the Status styling but leaving
 * selection, expansion and visibility as they were.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Editor.Application.CustomControls.CustomTreeView
{
    //可以实现双选
    public class TreeViewModel : INotifyPropertyChanged
    {
        #region 通知

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached; the names passed in are literal strings, so
        /// they must match the property names exactly or bindings will not update.
        /// </summary>
        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
        #region 属性
        private System.Windows.FontWeight _bold;
        /*粗细*/
        public System.Windows.FontWeight Bold
        {
            get
            {
                return _bold;
            }
            // Private so that only the Status setter assigns it, keeping weight consistent with
            // the status code.
            private set
            {
                _bold = value;
                NotifyPropertyChanged("Bold");
            }
        }
        private object _decoration;
        /*修饰（用于删除线或下划线）*/
        public object Decoration
        {
            get
            {
                return _decoration;
            }
            private set
            {
                _decoration = value;
                NotifyPropertyChanged("Decoration");
            }
        }
        /// <summary>
        /// Unlike the other properties, Index raises no change notification, so bound views are not
        /// told when it changes.
        /// </summary>
        long _index;
        //序列
        public long Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }
        System.Windows.FontStyle _italic;
        /*样式（用于斜体）*/
        public System.Windows.FontStyle Italic
        {
            get
            {
                return _italic;
            }
            private set
            {
                _italic = value;
                NotifyPropertyChanged("Italic");
            }
        }

        int _pause;
        public int Pause
        {
            get
            {
                return _pause;
            }
            set
            {
                _pause = value;
                NotifyPropertyChanged("Pause");
            }
        }
        int _status;
        /*状态：有无修改或有无注释等*/
        public int Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
                // Maps the status code to styling: 1 gives light italic text, 2 gives bold, and 3
                // gives normal-weight italic with a strike-through. Codes outside 0 to 3 are still
                // stored and notified but keep the previous styling.
                switch (_status)
                {
                    case 0:
                        this.Bold = System.Windows.FontWeights.Normal;
                        // Null removes any strike-through left over from an earlier status of 3.
                        this.Decoration = null;
                        this.Italic = System.Windows.FontStyles.Normal;
                        break;
                    case 1:
                        this.Bold = System.Windows.FontWeights.Light;
                        this.Decoration = null;
                        this.Italic = System.Windows.FontStyles.Italic;
                        break;
                    case 2:
                        this.Bold = System.Windows.FontWeights.Bold;
                        this.Decoration = null;
                        this.Italic = System.Windows.FontStyles.Normal;
                        break;
                    case 3:
                        this.Bold = System.Windows.FontWeights.Normal;
                        this.Decoration = System.Windows.TextDecorations.Strikethrough;
                        this.Italic = System.Windows.FontStyles.Italic;
                        break;
                    default:
                        break;
                }
                // Raised after the styling notifications, so listeners that react to Status
                // already see the updated Bold, Decoration and Italic.
                NotifyPropertyChanged("Status");
            }
        }
        string _title;
        /*显示标题*/
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                NotifyPropertyChanged("Title");
            }
        }
        bool _viewExpanded;
        /*显示子节点*/
        public bool ViewExpanded
        {
            get
            {
                return _viewExpanded;
            }
            set
            {
                _viewExpanded = value;
                NotifyPropertyChanged("ViewExpanded");
            }
        }
        bool _viewHasChild;
        /*显示下级标题*/
        public bool ViewHasChild
        {
            get
            {
                return _viewHasChild;
            }
            set
            {
                _viewHasChild = value;
                NotifyPropertyChanged("ViewHasChild");
            }
        }
        Editor.Domain.CommEnum.EDataType _viewItemType;
        /*类型*/
        public Editor.Domain.CommEnum.EDataType ViewItemType
        {
            get
            {
                return _viewItemType;
            }
            set
            {
                _viewItemType = value;
                NotifyPropertyChanged("ViewItemType");
            }
        }
        /// <summary>
        /// Nullable, so null is allowed alongside true and false.
        /// </summary>
        bool? _viewSelected;

        /*是否选中*/
        public bool? ViewSelected
        {
            get
            {
                return _viewSelected;
            }
            set
            {
                _viewSelected = value;
                NotifyPropertyChanged("ViewSelected");
            }
        }
        Visibility _viewVisibility;

        /*是否显示*/
        public Visibility ViewVisibility
        {
            get
            {
                return _viewVisibility;
            }
            set
            {
                _viewVisibility = value;
                NotifyPropertyChanged("ViewVisibility");
            }
        }
        #endregion

        public TreeViewModel()
        {
            ViewSelected = false;
            // Read once when the node is built; nodes that already exist keep their visibility if
            // the configured mode changes later.
            if (Editor.Domain.Config.EditorConfig.TreeSelectModel == Editor.Domain.Config.TreeSelectModel.Single)
            {
                ViewVisibility = Visibility.Collapsed;
            }
            else
            {
                ViewVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// A null model is ignored. ViewSelected, ViewExpanded and ViewVisibility are not copied,
        /// so the target keeps its own UI state.
        /// </summary>
        public void Copy(TreeViewModel model)
        {
            if (model != null)
            {
                Index = model.Index;
                Title = model.Title;
                Pause = model.Pause;
                // Assigned through the setter, so the copied code recomputes the styling rather
                // than copying Bold, Decoration and Italic directly; a code outside 0 to 3 leaves
                // the target's old styling in place.
                Status = model.Status;
                ViewItemType = model.ViewItemType;
                ViewHasChild = model.ViewHasChild;
            }
        }
    }
}
