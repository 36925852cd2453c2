/*
 * A reusable popup that lets the user choose a logo image and a column range for a report, and
 * hands the choice back through the public ReturnResult and ReturnData fields. GetInstance creates
 * one window on first use and keeps it alive, because closing only hides it. ToShowDialog resets
 * the result fields, rebinds the range list only when the data type changes, loads the logos for
 * the report key and shows the window modally. Save builds a LogoEditModel from the current
 * selections, and Cancel clears the result. Refresh reloads the logo library on a worker thread
 * and then rebuilds the list on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Pro.ExControls.Windows;

using Editor.Domain.Common;
using Editor.Domain.CommEnum;

using Privonex.shenmaapi;
using Privonex.shenmaapi.Model;

namespace Editor.Application.Operate.Advanced
{
    /// <summary>
    /// LogoEdit.xaml 的交互逻辑
    /// </summary>
    public partial class LogoEdit : PopupWindow
    {
        /// <summary>
        /// The constructor is private so callers must use GetInstance. OnInit runs after
        /// InitializeComponent because it attaches handlers to the named controls that call
        /// creates.
        /// </summary>
        private LogoEdit()
        {
            InitializeComponent();

            OnInit();
        }

        /// <summary>获取实例对象
        ///  </summary>
        public static LogoEdit GetInstance()
        {
            // The first call creates the window, makes the main window its owner and centres it
            // over that owner. Every later call returns the same object, so handlers are attached
            // only once.
            if (Instance == null)
            {
                Instance = new LogoEdit();
                Instance.Owner = System.Windows.Application.Current.MainWindow;
                Instance.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            return Instance;
        }

        /// <summary>显示
        ///  </summary>
        /// <param name="aDataType">数据类型</param>
        /// <param name="aKey">报告Key</param>
        public void ToShowDialog(EDataType aDataType, DBKey aKey)
        {
            try
            {
                RptId = aKey;
                ReturnResult = false;
                ReturnData = null;
                // Rebinding the range list is skipped when the data type matches the previous
                // call, so the earlier binding is kept.
                if (DataType != aDataType)
                {
                    DataType = aDataType;
                    LoadSource(DataType);
                }
                // The logo list is reloaded on every call because it depends on the report key.
                Load();

                // ShowDialog is modal and returns once Save, Cancel or a close request hides the
                // window. By then ReturnResult and ReturnData hold the outcome.
                InvokeHelper.Invoke(this, () => ShowDialog(), DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// ReturnData stays null unless Save completes, and ReturnResult is true only after Save.
        /// </summary>
        public LogoEditModel ReturnData = null;
        public bool ReturnResult = false;
        private EDataType DataType;
        private DBKey RptId = null;
        private static LogoEdit Instance = null;

        /// <summary>获取Logo设置
        /// </summary>
        private LogoEditModel getSetting()
        {
            LogoEditModel info = new LogoEditModel();
            try
            {
                CommonControlItem rngItm = null;
                List<string> coloums = null;

                // If no range item is selected, or its Value is not a List<string>, Coloums is set
                // to null.
                rngItm = ComboBox_Range.SelectedItem as CommonControlItem;
                if (rngItm != null)
                {
                    coloums = rngItm.Value as List<string>;
                }
                info.Coloums        = coloums;

                // This line expects an image to be selected, which OnSaveBtnClick checks first. If
                // it throws, the error is logged and a partly filled model is returned.
                LogoLibItem logo    = (ComboBox_Image.SelectedItem as CommonControlItem).Value as LogoLibItem;
                info.Source         = logo.logoUrl;

                // Builds a one-entry relation list that points to the chosen logo's library id and
                // stores it in Relation as JSON.
                ImageLibRelation relation = new ImageLibRelation();
                relation.indexInMaterial = 1;
                relation.libId = logo.logoId;
                relation.libType = 1;
                List<ImageLibRelation> relationLst = new List<ImageLibRelation>() { relation };
                info.Relation = JsonHelper.SerializeObject(relationLst);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return info;
        }

        private void OnInit()
        {
            try
            {
                Button_Save.Click       += OnSaveBtnClick;
                Button_Cancel.Click     += OnCancelBtnClick;
                this.Closing            += OnWindowClosing;

                // Both combo boxes hold CommonControlItem objects, show their Text and use their
                // Value as the selected value.
                ComboBox_Range.SelectedValuePath    = "Value";
                ComboBox_Range.DisplayMemberPath    = "Text";
                ComboBox_Range.SelectedIndex        = 0;
                ComboBox_Image.SelectedValuePath    = "Value";
                ComboBox_Image.DisplayMemberPath    = "Text";
                ComboBox_Image.SelectionChanged     += OnSelectionChanged;
                Button_Refresh.Click                += Button_Refresh_Click;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void LoadSource(EDataType aDataType)
        {
            InvokeHelper.Invoke(this, () =>
            {
                // Only Highlight supplies a range source. Other data types keep whatever list was
                // bound before, and the index is still reset to the first item.
                if (aDataType == EDataType.Highlight)
                {
                    this.ComboBox_Range.ItemsSource = CommonDataSource.HighlightLogoEditSource;
                }
                this.ComboBox_Range.SelectedIndex = 0;

            }, DispatcherPriority.Normal);
        }

        private void Load()
        {
            InvokeHelper.Invoke(ComboBox_Image, () =>
            {
                try
                {
                    List<LogoLibItem> lst = Editor.BLL.Factory.LibRelationFactory.GetLogoRelation(RptId);

                    // The list is cleared first so that a null result leaves the box empty with no
                    // stale selection. Setting index 0 afterwards raises OnSelectionChanged, which
                    // previews the first logo.
                    this.ComboBox_Image.ItemsSource = null;
                    this.ComboBox_Image.SelectedIndex = -1;

                    if (lst != null)
                    {
                        ObservableCollection<CommonControlItem> srclst = new ObservableCollection<CommonControlItem>();
                        foreach (LogoLibItem data in lst)
                        {
                            CommonControlItem item = new CommonControlItem();
                            item.Text = data.logoName;
                            item.Value = data;
                            srclst.Add(item);
                        }
                        this.ComboBox_Image.ItemsSource = srclst;
                        this.ComboBox_Image.SelectedIndex = 0;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error("加载Logo列表错误：", ex);
                }
            }, DispatcherPriority.Normal);
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The check is needed because clearing the list in Load raises SelectionChanged
                // with no item selected.
                if (ComboBox_Image.SelectedItem != null)
                {
                    LogoLibItem logo = (ComboBox_Image.SelectedItem as CommonControlItem).Value as LogoLibItem;
                    // logoUrl must parse as an absolute URI. A bad value throws here, the error is
                    // logged and the previous preview stays.
                    Image_Logo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(logo.logoUrl));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("加载Logo时错误：", ex);
            }
        }

        private void Button_Refresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The controls are disabled while the worker runs so a second refresh cannot start
                // and the list cannot be picked mid-reload.
                ComboBox_Image.IsEnabled = false;
                Button_Refresh.IsEnabled = false;
                Button_Refresh.Content = "刷新中...";

                ThreadPool.QueueUserWorkItem((q) =>
                {
                    try
                    {
                        // This call reloads the library data for the report. Load then moves the
                        // list rebuild onto the UI thread.
                        Editor.BLL.Factory.LibRelationFactory.Load(RptId);
                        Load();
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log.Print.Error(ex);
                    }
                    finally
                    {
                        // This step runs in finally, so the controls are enabled again even when
                        // the reload fails.
                        InvokeHelper.Invoke(Button_Refresh, () =>
                        {
                            ComboBox_Image.IsEnabled = true;
                            Button_Refresh.IsEnabled = true;
                            Button_Refresh.Content = "刷新Logo";
                        }, DispatcherPriority.Normal);
                    }
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("更新Logo列表错误：", ex);
            }
        }

        private void OnCancelBtnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ReturnResult = false;
                ReturnData = null;
                Hide();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void OnSaveBtnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ComboBox_Image.SelectedItem == null)
                {
                    MessageDialog.Show("请选择Logo");
                    return;
                }
                ReturnData = getSetting();
                ReturnResult = true;
                Hide();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void OnWindowClosing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps the single window alive for reuse. Hiding it still ends
            // ShowDialog, and ReturnResult keeps the false value set when the dialog opened.
            e.Cancel = true;
            Hide();
        }
    }
}
