/*
 * Modal popup with four tabs for editing words: insert, replace, delete and a common edit. Callers
 * get the single shared window from GetInstance, call ToShowDialog with a data type, and read
 * ReturnResult and ReturnData after it returns. The tab selection handler keeps curEWordEditType
 * current, and Save uses it to pick which tab's GetDataModel fills the result. Closing is turned
 * into hiding, so the one instance is reused and keeps its state across uses.
 */
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Pro.ExControls.Windows;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Editor.Application.Operate.Advanced
{
    /// <summary>
    /// WordEdit.xaml 的交互逻辑
    /// </summary>
    public partial class WordEdit : PopupWindow
    {
        /// <summary>
        /// Result of the last dialog: ReturnData is set by Save and cleared by Cancel and by each
        /// ToShowDialog call; ReturnResult is true only after Save.
        /// </summary>
        public WordEditModel ReturnData = null;
        public bool ReturnResult = false;
        /// <summary>
        /// Starts as None, so the first ToShowDialog with any other type fills the tabs' range
        /// lists.
        /// </summary>
        private EDataType curDataType = EDataType.None;
        private static WordEdit _Instance = null;
        private EWordEditType curEWordEditType = EWordEditType.Insert;

        private WordEdit()
        {
            InitializeComponent();
            InitializeHandles();
        }

        /// <summary>
        /// The first call creates the window, owned by the application's main window and centred on
        /// it; every later call returns that same instance.
        /// </summary>
        public static WordEdit GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new WordEdit();
                _Instance.Owner = System.Windows.Application.Current.MainWindow;
                _Instance.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            return _Instance;
        }

        private void InitializeHandles()
        {
            try
            {
                this.tabControl.SelectionChanged += this.tabControl_SelectionChanged;

                this.Button_Save.Click += this.Button_Save_Click;
                this.Button_Cancel.Click += this.Button_Cancel_Click;
                this.Closing += this.WordEdit_Closing;
                // Set after SelectionChanged is subscribed, so the handler can record the first
                // tab's edit type.
                this.tabControl.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectionChanged is a routed event and also bubbles up from selectors inside the
                // tabs, such as the range combo boxes. Their added items are not TabItems, so the
                // cast below yields null and they are ignored.
                if (e.AddedItems.Count > 0)
                {
                    TabItem tabItem = e.AddedItems[0] as TabItem;
                    if (tabItem != null)
                    {
                        // Matches on the XAML Name of the tab; a tab with any other name leaves
                        // the previous edit type unchanged.
                        switch (tabItem.Name)
                        {
                            case "WordInsert":
                                this.curEWordEditType = EWordEditType.Insert;
                                break;
                            case "WordReplace":
                                this.curEWordEditType = EWordEditType.Replace;
                                break;
                            case "WordDelete":
                                this.curEWordEditType = EWordEditType.Delete;
                                break;
                            case "WordCommon":
                                this.curEWordEditType = EWordEditType.Common;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ReturnResult = false;
                ReturnData = null;
                // Hides instead of closing, so the singleton window stays usable.
                this.Hide();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // GetDataModel also assigns ReturnData itself. The assignment here stores its null
                // result when building the model fails.
                ReturnData = GetDataModel();
                ReturnResult = true;
                this.Hide();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private WordEditModel GetDataModel()
        {
            try
            {
                ReturnData = new WordEditModel();
                ReturnData.EditType = this.curEWordEditType;
                // Only the active tab's model is read; an edit type with no case leaves EditModel
                // unset.
                switch (this.curEWordEditType)
                {
                    case EWordEditType.Insert:
                        ReturnData.EditModel = this.MyWordInsert.GetDataModel();
                        break;
                    case EWordEditType.Replace:
                        ReturnData.EditModel = this.MyWordReplace.GetDataModel();
                        break;
                    case EWordEditType.Delete:
                        ReturnData.EditModel = this.MyWordDelete.GetDataModel();
                        break;
                    case EWordEditType.Common:
                        ReturnData.EditModel = this.MyWordCommon.GetDataModel();
                        break;
                    default:
                        break;
                }
                return ReturnData;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return null;
            }
        }

        private void WordEdit_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps the window alive for GetInstance; hiding it ends the
            // dialog as Cancel does, but leaves the result fields unchanged.
            e.Cancel = true;
            this.Hide();
        }

        /// <summary>
        /// 显示编辑对话框
        /// </summary>
        /// <param name="aDataType">数据类型</param>
        public void ToShowDialog(EDataType aDataType)
        {
            try
            {
                // Results are reset before showing, so values from an earlier use are never read
                // as this one's answer.
                ReturnResult = false;
                ReturnData = null;
                // Range lists are refilled only when the data type changes. Calling twice with
                // Keyword, for example, skips the refill, and each tab keeps its previous combo
                // selection.
                if (this.curDataType != aDataType)
                {
                    this.curDataType = aDataType;
                    this.UpdateComboBoxRange(this.curDataType);
                }

                InvokeHelper.Invoke(this, () =>
                {
                    this.ShowDialog();
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        /// <summary>
        /// 更新数据
        /// </summary>
        private void UpdateComboBoxRange(EDataType aDataType)
        {

            try
            {
                // All four tabs get the same data type, so whichever tab is active on Save offers
                // the same range choices.
                this.MyWordInsert.SetComboBoxRange(aDataType);
                this.MyWordReplace.SetComboBoxRange(aDataType);
                this.MyWordDelete.SetComboBoxRange(aDataType);
                this.MyWordCommon.SetComboBoxRange(aDataType);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
