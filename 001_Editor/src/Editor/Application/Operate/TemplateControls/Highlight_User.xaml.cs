/*
 * Lets the user pick a logo from a library list keyed by m_Key, previews it, and turns the choice
 * into a highlight model. InitControl stores the key, wires the combo box and refresh button, and
 * fills the list; it has to run before the other members, since loading and refreshing read m_Key.
 * Refresh reloads the library on a thread-pool thread and then rebuilds the list, with UI changes
 * routed through InvokeHelper. GetDataModel and SetDataModel convert between the selected item and
 * a single ImageLibRelation stored as JSON, matching on logoId.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using Editor.Domain.Common;
using Editor.BLL;
using Editor.BLL.Factory;
using System.Collections.ObjectModel;
using Editor.Domain.EditorDB;
using Privonex.shenmaapi;
using Privonex.shenmaapi.Model;
using EditorStore = Privonex.MainSDK;
using Pro.Common;

namespace Editor.Application.Operate.TemplateControls
{
    /// <summary>
    /// Highlight_User.xaml 的交互逻辑
    /// </summary>
    public partial class Highlight : UserControl
    {
        private DBKey m_Key;
        private Window m_Owner;

        public Highlight()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        /// <param name="aKey">商户主键</param>
        /// <param name="aOwner">父窗口</param>
        public void InitControl(DBKey aKey, Window aOwner)
        {
            m_Key = aKey;
            m_Owner = aOwner;

            // Each combo item is a CommonControlItem whose Text holds the logo name shown to the
            // user and whose Value holds the LogoLibItem.
            ComboBox_Image.SelectedValuePath = "Content";
            ComboBox_Image.DisplayMemberPath = "Text";
            ComboBox_Image.SelectionChanged += ComboBox_Channel_SelectionChanged;
            Button_Refresh.Click += Button_Refresh_Click;
            LoadComboBox();
        }

        //LOGO 改变之后事件
        void ComboBox_Channel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The selection becomes null when LoadComboBox clears the list, and this check
                // stops the handler from reading an empty selection. A malformed logoUrl throws
                // from the Uri constructor and is only logged.
                if (ComboBox_Image.SelectedItem != null)
                {
                    LogoLibItem aItem = (ComboBox_Image.SelectedItem as CommonControlItem).Value as LogoLibItem;
                    Image_Logo.Source = new BitmapImage(new Uri(aItem.logoUrl));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("Highlight.ComboBox_Image_SelectionChanged", ex);
            }
        }

        //刷新按钮
        void Button_Refresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both controls stay disabled until the finally block below, so the list can't be
                // used or refreshed again while it is being rebuilt.
                ComboBox_Image.IsEnabled = false;
                Button_Refresh.IsEnabled = false;
                Button_Refresh.Content = "刷新中";
                // The library reload runs off the UI thread. The outer catch covers only queuing
                // the work; failures inside the work item are logged by the inner catch.
                System.Threading.ThreadPool.QueueUserWorkItem(o =>
                {
                    try
                    {
                        LibRelationFactory.Load(m_Key);
                        LoadComboBox();
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log.Print.Error(ex);
                    }
                    finally
                    {
                        // This runs even when loading fails, so the controls are re-enabled either
                        // way. The UI changes go through InvokeHelper because this code runs on a
                        // pool thread.
                        InvokeHelper.Invoke(Button_Refresh, () =>
                        {
                            ComboBox_Image.IsEnabled = true;
                            Button_Refresh.IsEnabled = true;
                            Button_Refresh.Content = "刷新";
                        }, System.Windows.Threading.DispatcherPriority.Normal);
                    }
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("Highlight.Button_Refresh_Click", ex);
            }
        }

        //加载列表
        void LoadComboBox()
        {
            InvokeHelper.Invoke(ComboBox_Image, () =>
            {
                try
                {
                    List<LogoLibItem> aList = LibRelationFactory.GetLogoRelation(m_Key);
                    // Clearing first means a null list leaves the combo empty instead of showing
                    // stale entries.
                    ComboBox_Image.ItemsSource = null;
                    ComboBox_Image.SelectedIndex = -1;
                    if (aList != null)
                    {
                        ObservableCollection<CommonControlItem> aListItem = new ObservableCollection<CommonControlItem>(); ;
                        foreach (LogoLibItem item in aList)
                        {
                            CommonControlItem aItem = new CommonControlItem();
                            aItem.Text = item.logoName;
                            aItem.Value = item;
                            aListItem.Add(aItem);
                        }
                        ComboBox_Image.ItemsSource = aListItem;
                        // Selecting the first entry raises SelectionChanged, which previews that
                        // logo.
                        ComboBox_Image.SelectedIndex = 0;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error("Highlight.LoadComboBox", ex);
                }
            }, System.Windows.Threading.DispatcherPriority.Normal);

        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns>数据</returns>
        internal MHighlight GetDataModel()
        {
            try
            {
                // With no logo selected there is nothing to save, so null is returned rather than
                // a model without a logo.
                if (ComboBox_Image.SelectedItem == null)
                {
                    return null;
                }
                LogoLibItem aLogo = (ComboBox_Image.SelectedItem as CommonControlItem).Value as LogoLibItem;
                MHighlight aModel = new MHighlight();
                aModel.LogoImg = aLogo.logoUrl;

                // For example, a selected logo with logoId 42 becomes a list holding one relation
                // with indexInMaterial 1, libId 42 and libType 1, serialized into
                // ImageLibRelations.
                ImageLibRelation aIamgeRelation = new ImageLibRelation()
                {
                    indexInMaterial=1,
                    libId=aLogo.logoId,
                    libType=1
                };

                var aListImage = new List<ImageLibRelation>() { aIamgeRelation };
                aModel.ImageLibRelations = JsonHelper.SerializeObject(aListImage);
                return aModel;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("Highlight.GetDataModel()", ex);
                return null;
            }
        }

        /// <summary>
        /// 设置控件数据
        /// </summary>
        /// <param name="aModel">数据</param>
        internal void SetDataModel(MHighlight aModel)
        {
            try
            {
                if (aModel == null)
                {
                    return;
                }

                // The preview is set from the saved URL first, so it shows even when the list
                // holds no matching logo.
                Image_Logo.Source = new BitmapImage(new Uri(aModel.LogoImg));
                List<ImageLibRelation> aImageRelations = Editor.Domain.Common.JsonHelper.Deserialize<List<ImageLibRelation>>(aModel.ImageLibRelations);
                if (aImageRelations != null && aImageRelations.Count > 0)
                {
                    // Only the first stored relation is used; GetDataModel writes exactly one.
                    ImageLibRelation aIamgeRelation = aImageRelations[0];
                    // If the list hasn't been filled, only the preview is restored. If no item's
                    // logoId equals libId, the combo keeps its current selection.
                    if (ComboBox_Image.ItemsSource != null)
                    {
                        foreach (var item in ComboBox_Image.Items)
                        {
                            if (((item as CommonControlItem).Value as LogoLibItem).logoId == aIamgeRelation.libId)
                            {
                                // Setting the selection fires SelectionChanged, which replaces the
                                // preview with that item's logoUrl.
                                ComboBox_Image.SelectedItem = item;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("Highlight.SetDataModel", ex);
            }
        }
    }
}
