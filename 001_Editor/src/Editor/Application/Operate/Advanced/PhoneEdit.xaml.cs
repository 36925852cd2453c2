/*
 * Shows one reused modal popup where the user picks a phone entry for a DBKey and a column range,
 * then hands that choice back through public fields. Callers get the window from GetInstance, call
 * ToShowDialog, and read ReturnResult and ReturnData once it returns. ToShowDialog clears those
 * fields, rebuilds the range list only when the data type changes, and reloads the phone list for
 * the key. Save packs the selection into a PhoneEditModel. Save, Cancel and the close box all hide
 * the window rather than close it, so it can be shown again.
 */
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.Advanced
{
    /// <summary>
    /// PhoneEdit.xaml 的交互逻辑
    /// </summary>
    public partial class PhoneEdit : Pro.ExControls.Windows.PopupWindow
    {
        /// <summary>
        /// Set only by Save. It is cleared on every ToShowDialog call and by Cancel.
        /// </summary>
        public Editor.Domain.Common.PhoneEditModel ReturnData;

        public bool ReturnResult = false;

        /// <summary>
        /// Compared in ToShowDialog to skip rebuilding the range list. It starts at the enum's
        /// default value.
        /// </summary>
        private EDataType mDataType;
        private DBKey mKey;

        /// <summary>
        /// Created on the first GetInstance call and reused afterwards, so combo selections carry
        /// over between shows.
        /// </summary>
        static PhoneEdit mInstance = null;
        /// <summary>
        /// The constructor is private, so instances come only through GetInstance.
        /// </summary>
        PhoneEdit()
        {
            InitializeComponent();

            this.InitEvent();
        }

        public static PhoneEdit GetInstance()
        {
            if (mInstance == null)
            {
                mInstance = new PhoneEdit();
                // The owner is needed for CenterOwner placement, which means a main window must
                // exist on the first call.
                mInstance.Owner = System.Windows.Application.Current.MainWindow;
                mInstance.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            }
            return mInstance;
        }

        /// <summary>
        /// Blocks in ShowDialog until Save, Cancel or the close box hides the window, which ends
        /// the modal call.
        /// </summary>
        public void ToShowDialog(EDataType aDataType, DBKey aKey)
        {
            try
            {
                mKey = aKey;

                this.ReturnResult = false;
                this.ReturnData = null;

                // The range source depends only on the data type, so it is reassigned only when
                // the type changes.
                if (this.mDataType != aDataType)
                {
                    this.mDataType = aDataType;
                    this.InitUI(this.mDataType);
                }

                // Reloaded on every show because the key can differ between calls.
                this.InitComboPhone();
                
                InvokeHelper.Invoke(this, () =>
                {
                    this.ShowDialog();
                });

            }
            catch (Exception ex)
            {
                // If an exception occurs, it is logged here and the caller sees ReturnResult as
                // false.
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Any exception is logged, and the partly filled model is still returned.
        /// </summary>
        private PhoneEditModel GetProduct()
        {
            PhoneEditModel product = new PhoneEditModel();
            try
            {
                var item = this.ComboBox_Range.SelectedItem as CommonControlItem;
                List<string> list = null;
                // Coloums stays null when no range item is selected or its Value is not a
                // List<string>.
                if (item != null)
                {
                    list = item.Value as List<string>;
                }
                product.Coloums = list;

                CommonControlItem selItem = this.ComboBox_Phone.SelectedItem as CommonControlItem;
                // Save has already checked that selItem is not null. If Value is not a
                // PhoneLibItem, the next line throws, and Phone stays unset.
                var libItem = selItem.Value as Privonex.shenmaapi.Model.PhoneLibItem;
                product.Phone = libItem.phone;

                Privonex.shenmaapi.Model.PhoneLibRelation libRelation = new Privonex.shenmaapi.Model.PhoneLibRelation();
                // Relation always holds a one-element JSON list with index 1 and the chosen
                // phoneId.
                libRelation.index = 1;
                libRelation.phoneId = libItem.phoneId;
                List<Privonex.shenmaapi.Model.PhoneLibRelation> relationList = new List<Privonex.shenmaapi.Model.PhoneLibRelation>() { libRelation };

                product.Relation = JsonHelper.SerializeObject(relationList);

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return product;
        }

        private void InitEvent()
        {
            try
            {
                this.Button_Save.Click += Button_Save_Click;
                this.Button_Cancel.Click += Button_Cancel_Click;
                this.Closing += PhoneEdit_Closing;

                // These paths match CommonControlItem's Text and Value members.
                this.ComboBox_Range.SelectedValuePath = "Value";
                this.ComboBox_Range.DisplayMemberPath = "Text";
                this.ComboBox_Range.SelectedIndex = 0;

                this.ComboBox_Phone.SelectedValuePath = "Value";
                this.ComboBox_Phone.DisplayMemberPath = "Text";
                this.Button_Refresh.Click += Button_Refresh_Click;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void InitUI(EDataType aDataType)
        {
            InvokeHelper.Invoke(this, () =>
            {
                if (aDataType == EDataType.Phone)
                {
                    // Only the Phone type supplies a range source. Other types keep the previous
                    // ItemsSource but still reset the selection to the first item.
                    this.ComboBox_Range.ItemsSource = CommonDataSource.PhonePhoneEditSource;
                }
                this.ComboBox_Range.SelectedIndex = 0;
            });
        }

        private void InitComboPhone()
        {
            InvokeHelper.Invoke(this.ComboBox_Phone, () =>
            {
                try
                {
                    // Reads whatever LibRelationFactory holds for mKey. Refresh calls Load first
                    // to update it.
                    var items = Editor.BLL.Factory.LibRelationFactory.GetPhoneRelation(mKey);
                    // The list is cleared first, so a null result leaves it empty with nothing
                    // selected.
                    this.ComboBox_Phone.ItemsSource = null;
                    this.ComboBox_Phone.SelectedIndex = -1;

                    if (items != null)
                    {
                        ObservableCollection<CommonControlItem> comboSource = new ObservableCollection<CommonControlItem>();
                        foreach (Privonex.shenmaapi.Model.PhoneLibItem val in items)
                        {
                            CommonControlItem item = new CommonControlItem();
                            item.Text = val.phone;
                            item.Value = val;
                            comboSource.Add(item);
                        }
                        this.ComboBox_Phone.ItemsSource = comboSource;

                        // The first phone is preselected. With an empty list, nothing is selected,
                        // and Save then asks the user to choose.
                        this.ComboBox_Phone.SelectedIndex = 0;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error("", ex);
                }
            });
        }

        private void Button_Refresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The controls are disabled while the list reloads off the UI thread.
                this.ComboBox_Phone.IsEnabled = false;
                this.Button_Refresh.IsEnabled = false;
                this.Button_Refresh.Content = "刷新中...";
                // Load runs on a pool thread. InitComboPhone then goes through InvokeHelper to
                // fill the combo.
                ThreadPool.QueueUserWorkItem((object state) =>
                {
                    try
                    {
                        Editor.BLL.Factory.LibRelationFactory.Load(mKey);
                        this.InitComboPhone();
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log.Print.Error(ex);
                    }
                    finally
                    {
                        // Runs in finally so the controls are re-enabled even when Load or the
                        // refill fails.
                        InvokeHelper.Invoke(this.Button_Refresh, () =>
                        {
                            this.ComboBox_Phone.IsEnabled = true;
                            this.Button_Refresh.IsEnabled = true;
                            this.Button_Refresh.Content = "刷新列表";
                        });
                    }
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("刷新出错！", ex);
            }
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.ReturnResult = false;
                this.ReturnData = null;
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
                // Without a phone, GetProduct could not build a relation, so the dialog stays
                // open.
                if(this.ComboBox_Phone.SelectedItem == null)
                {
                    Pro.ExControls.Windows.MessageDialog.Show("请选择一个联系方式");
                    return;
                }

                this.ReturnData = GetProduct();
                this.ReturnResult = true;
                this.Hide();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void PhoneEdit_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps the shared instance usable. ReturnResult remains false,
            // as ToShowDialog reset it.
            e.Cancel = true;
            this.Hide();
        }
    }
}
