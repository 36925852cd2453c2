/*
 * Holds the display settings of one DataGrid column as a bindable item: visibility, editability,
 * names, position, width and drag state. Every property setter except Column raises
 * PropertyChanged with the property's name through OnPropertyChanged, so views bound to an item
 * refresh when a value is assigned.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace Editor.Application.AppSystem {
    public class ColumnItem : INotifyPropertyChanged {
        private bool isShow;
        public bool IsShow {
            get {
                return this.isShow;
            }
            set {
                // Setters assign and notify unconditionally, so assigning the same value again
                // still raises PropertyChanged.
                this.isShow = value;
                this.OnPropertyChanged("IsShow");
            }
        }

        private bool canEdit;
        public bool CanEdit {
            get {
                return this.canEdit;
            }
            set {
                this.canEdit = value;
                this.OnPropertyChanged("CanEdit");
            }
        }

        private string columnName;
        public string ColumnName {
            get {
                return this.columnName;
            }
            set {
                this.columnName = value;
                this.OnPropertyChanged("ColumnName");
            }
        }

        /// <summary>
        /// Holds the grid column itself; its setter raises no notification, so bindings to Column
        /// do not refresh when it is replaced.
        /// </summary>
        private DataGridColumn column;
        public DataGridColumn Column {
            get {
                return this.column;
            }
            set {
                this.column = value;
            }
        }


        private bool draging;
        public bool Draging {
            get {
                return this.draging;
            }
            set {
                this.draging = value;
                this.OnPropertyChanged("Draging");
            }
        }

        private int iindex;
        public int Index {
            get {
                return this.iindex;
            }
            set {
                this.iindex = value;
                this.OnPropertyChanged("Index");
            }
        }

        private string defaultDisplayName;
        public string DefaultDisplayName {
            get {
                return this.defaultDisplayName;
            }
            set {
                this.defaultDisplayName = value;
                this.OnPropertyChanged("DefaultDisplayName");
            }
        }

        /// <summary>
        /// DisplayName and DefaultDisplayName are stored separately; neither setter changes the
        /// other.
        /// </summary>
        private string displayName;
        public string DisplayName {
            get {
                return this.displayName;
            }
            set {
                this.displayName = value;
                this.OnPropertyChanged("DisplayName");
            }
        }

        private double columnWidth;
        public double ColumnWidth {
            get {
                return this.columnWidth;
            }
            set {
                this.columnWidth = value;
                this.OnPropertyChanged("ColumnWidth");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Name must equal the property's name exactly, because bindings match on that string; a
        /// mismatched name raises the event but leaves bound views stale.
        /// </summary>
        private void OnPropertyChanged(string Name) {
            // PropertyChanged is null while no handler is subscribed, so this check avoids a
            // NullReferenceException.
            if(this.PropertyChanged != null) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(Name));
            }
        }


    }
}
