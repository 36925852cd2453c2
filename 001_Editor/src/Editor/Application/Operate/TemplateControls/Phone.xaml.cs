/*
 * Lets the user pick one phone number from a phone library tied to a DBKey, and converts that
 * choice to and from an MPhone model. InitControl stores the key and owner, sets the combo box to
 * show each item's Text and select by its Value, and fills the list from
 * LibRelationFactory.GetPhoneRelation. The refresh button disables the controls and queues Load on
 * the thread pool. Load reloads the library, refills the list and re-enables the controls in its
 * finally block. GetDataModel stores the selection as a one-element relation list, and InitValue
 * reads the first relation back to reselect the matching item, so it needs the list to be filled
 * first.
 */
using Editor.Application.CustomControls.SyteNor;
using Editor.BLL.Factory;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Privonex.shenmaapi.Model;

using Pro.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Threading;
using System.Windows.Threading;

namespace Editor.Application.Operate.TemplateControls
{
    /// <summary>
    /// Phone.xaml 的交互逻辑
    /// </summary>
    public partial class Phone : UserControl
    {
        /// <summary>
        /// Key of the database whose phone library is read; set by InitControl and read by the
        /// background Load, so InitControl must run before any refresh.
        /// </summary>
        DBKey sKey = null;
        Window sOwner = null;
        public Phone()
        {
            InitializeComponent();
        }
        public void InitControl(DBKey aKey, Window aOwner)
        {
            sKey = aKey;
            sOwner = aOwner;

            // Each CommonControlItem shows Text (the phone number) and carries the whole
            // PhoneLibItem as Value.
            ComboBox_Phone.SelectedValuePath = "Value";
            ComboBox_Phone.DisplayMemberPath = "Text";

            Button_Refresh.Click += Button_Refresh_Click;


            // Fills the list right away; unlike a refresh, it does not call
            // LibRelationFactory.Load first.
            AsyncLoadAndUpdate();
        }

        #region 事件
        void Button_Refresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //  更新界面、
                ComboBox_Phone.IsEnabled = false;
                // Both controls stay disabled until Load's finally block restores them, which
                // blocks further clicks while the reload runs.
                Button_Refresh.IsEnabled = false;
                Button_Refresh.Content = "刷新中...";

                // Load runs on a thread-pool thread, so the click handler returns at once.
                ThreadPool.QueueUserWorkItem(Load);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("刷新神马电话号码库出错", ex);
            }
        }
        #endregion

        /// <summary>
        /// Replaces the combo box items with the current phone relations for sKey. All of the work,
        /// including the factory call, runs inside InvokeHelper.Invoke on the combo box because
        /// Load also calls this method from a pool thread.
        /// </summary>
        private void AsyncLoadAndUpdate()
        {
            InvokeHelper.Invoke(ComboBox_Phone, () =>
             {
                 try
                 {
                     List<PhoneLibItem> items = LibRelationFactory.GetPhoneRelation(sKey);
                     // Clears the old list and selection first, so a null result from the factory
                     // leaves an empty box with nothing selected.
                     ComboBox_Phone.ItemsSource = null;
                     ComboBox_Phone.SelectedIndex = -1;
                     if (items != null)
                     {
                         ObservableCollection<CommonControlItem> collection = new ObservableCollection<CommonControlItem>();
                         foreach (var item in items)
                         {
                             CommonControlItem comitem = new CommonControlItem();
                             comitem.Text = item.phone;
                             comitem.Value = item;
                             collection.Add(comitem);
                         }
                         ComboBox_Phone.ItemsSource = collection;
                         // Defaults to the first number; for example, with three numbers the first
                         // is selected until InitValue or the user changes it.
                         ComboBox_Phone.SelectedIndex = 0;
                     }
                 }
                 catch (Exception e)
                 {
                     LogHelper.Log.Print.Error("加载本地神马电话号码库出错", e);
                 }
             });
        }
        /// <summary>
        /// Thread-pool callback queued by the refresh button, and its state argument is unused. It
        /// reloads the library for sKey and then refills the list. Errors are logged, and the
        /// finally block re-enables the controls and restores the button text even when loading
        /// fails.
        /// </summary>
        private void Load(object state)
        {
            try
            {
                LibRelationFactory.Load(sKey);
                AsyncLoadAndUpdate();

            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
            finally
            {
                InvokeHelper.Invoke(Button_Refresh, () =>
                 {
                     ComboBox_Phone.IsEnabled = true;
                     Button_Refresh.IsEnabled = true;
                     Button_Refresh.Content = "刷新动态库";
                 });
            }
        }

        /// <summary>
        /// Returns null when nothing is selected or an error occurs. Otherwise PhoneLibRelations
        /// holds JSON for a list with exactly one relation, at index 1 with the selected phoneId;
        /// for example, selecting phoneId 42 gives the single relation {index 1, phoneId 42}.
        /// </summary>
        internal MPhone GetDataModel()
        {
            try
            {
                if (ComboBox_Phone.SelectedItem == null)
                {
                    return null;
                }
                PhoneLibItem sel = (ComboBox_Phone.SelectedItem as CommonControlItem).Value as PhoneLibItem;
                MPhone md = new MPhone();
                md.TelPhone = sel.phone;
                PhoneLibRelation ralation = new PhoneLibRelation();
                ralation.index = 1;
                ralation.phoneId = sel.phoneId;
                List<PhoneLibRelation> list = new List<PhoneLibRelation>() { ralation };
                md.PhoneLibRelations = JsonHelper.SerializeObject(list);
                return md;

            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error("神马电话号码组件获取详细信息模型数据出错", e);
                return null;
            }
        }


        /// <summary>
        /// Deserializes PhoneLibRelations and selects the first combo item whose phoneId matches
        /// the first relation. A null model, an empty list or no match leaves the current selection
        /// unchanged.
        /// </summary>
        internal void InitValue(MPhone md)
        {
            try
            {
                if (md == null)
                {
                    return;
                }

                List<PhoneLibRelation> list = Editor.Domain.Common.JsonHelper.Deserialize<List<PhoneLibRelation>>(md.PhoneLibRelations);
                if (list != null && list.Count > 0)
                {
                    PhoneLibRelation rla = list[0];

                    if (ComboBox_Phone.ItemsSource != null)
                    {
                        foreach (var item in ComboBox_Phone.Items)
                        {
                            if (((item as CommonControlItem).Value as PhoneLibItem).phoneId == rla.phoneId)
                            {
                                ComboBox_Phone.SelectedItem = item;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error("神马电话号码组件初始化组件数据出错", e);
            }
        }
    }
}
