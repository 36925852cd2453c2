/*
 * An account picker that works like a drop-down: a button opens a popup hosting an
 * AccountSelectList. Picking an entry there shows its name on the button, closes the popup, stores
 * the choice in SelectedItem and passes its AccountID to the SelectionChanged callback. Init
 * builds the popup once in the constructor, and every other member relies on popList and listbof
 * having been set there. LoadData fills the list, ToSelect sets a choice from code without
 * touching the list, and ToClear resets the button text, the field and the list. Errors in each
 * member are logged rather than rethrown.
 */
using Editor.Domain.Common;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace Editor.Application.Selector
{
    /// <summary>
    /// 账户选择器
    /// </summary>
    public partial class AccountSelectComboBox : UserControl
    {
        /// <summary>
        /// Created in Init, and shown and hidden by the button click and by a selection in the
        /// list.
        /// </summary>
        private Popup popList;
        /// <summary>
        /// The list shown inside the popup; it receives popList in its constructor.
        /// </summary>
        AccountSelectList listbof;
        /// <summary>
        /// Holds the current account choice, or null. It is a public field, so callers can also
        /// write it directly.
        /// </summary>
        public MAccountSelect SelectedItem = null;
        /// <summary>
        /// This optional callback receives the AccountID of each new choice. When it is null, no
        /// one is notified.
        /// </summary>
        private Action<Int64> _SelectionChanged;
        public Action<Int64> SelectionChanged
        {
            get { return _SelectionChanged; }
            set { _SelectionChanged = value; }
        }

        public AccountSelectComboBox()
        {
            InitializeComponent();
            Init();
        }

        #region 初始化
        private void Init()
        {
            try
            {
                popList = new Popup();

                popList.PlacementTarget = this.Button_SelectAccount;
                // With the default Bottom placement, this offset puts the list 3 units below the
                // select button.
                popList.VerticalOffset = 3;
                popList.PopupAnimation = PopupAnimation.Slide;

                // StaysOpen false makes the popup close itself when the user clicks outside it.
                popList.StaysOpen = false;
                popList.PlacementTarget = this.Button_SelectAccount;
                // Transparency lets the drop shadow render in the empty margin around the list.
                popList.AllowsTransparency = true;

                listbof = new AccountSelectList(popList);
                listbof.ListBox_Account.SelectionChanged += ListBox_Account_SelectionChanged;

                // The layered grid puts a shadowed rectangle behind the bordered list, both 270
                // wide. The 15-unit margin on the left, right and bottom leaves room for the
                // 15-radius blur.
                Grid popBorderTemplate = new Grid
                {
                    Margin = new Thickness(15, 0, 15, 15),
                    Width = 270,
                    SnapsToDevicePixels = true
                };

                Rectangle popBorder = new Rectangle
                {
                    Fill = SystemColors.WindowBrush,
                    Effect = new DropShadowEffect
                    {
                        BlurRadius = 15,
                        Opacity = 0.2,
                        ShadowDepth = 0,
                    }
                };


                Border border = new Border
                {
                    BorderThickness = new Thickness(1),
                    CornerRadius = new CornerRadius(0),
                    BorderBrush = this.FindResource("AccentColorBrush") as Brush,
                    Background = System.Windows.Media.Brushes.White,
                    SnapsToDevicePixels = true
                };
                border.Child = listbof;

                popBorderTemplate.Children.Add(popBorder);
                popBorderTemplate.Children.Add(border);
                popList.Child = popBorderTemplate;

                this.Button_SelectAccount.Click += Button_SelectAccount_Click;

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("初始化控件AccountSelectComboBox出错", ex);
            }
        }


        #endregion

        #region SelectionChanged
        /// <summary>
        /// SelectionChanged
        /// </summary>
        void ListBox_Account_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectedItem is reset first so that a deselection leaves it null. In that case
                // neither the button text nor the callback is touched.
                SelectedItem = null;
                if (listbof.ListBox_Account.SelectedItem != null)
                {
                    SelectedItem = listbof.ListBox_Account.SelectedItem as MAccountSelect;
                    Refresh(SelectedItem.AccountName);
                    // Closing the popup here collapses the list as soon as a pick is made.
                    if (popList.IsOpen)
                    {
                        popList.IsOpen = false;
                    }
                    if (SelectionChanged != null)
                    {
                        SelectionChanged(SelectedItem.AccountID);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("Grid_SelectionChanged 出错", ex);
            }
        }
        #endregion

        #region Button_SelectAccount_Click

        private void Button_SelectAccount_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closing and then reopening means every click ends with the popup open.
                if (popList.IsOpen)
                {
                    popList.IsOpen = false;
                }
                popList.IsOpen = true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("Button_SelectAccount_Click 出错", ex);
            }
        }

        #endregion

        #region 清除数据
        public void ToClear()
        {
            try
            {
                InvokeHelper.Invoke(this, () =>
                {
                    this.Button_SelectAccount.Content = "";

                }, DispatcherPriority.Normal);
                // Only the button text goes through InvokeHelper; the field and the list are
                // cleared directly.
                SelectedItem = null;
                listbof.Clear();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region Refresh 方法
        /// <summary>
        /// Refresh 方法
        /// </summary>
        private void Refresh(string aName)
        {
            try
            {
                InvokeHelper.Invoke(this, () =>
                {
                    this.Button_SelectAccount.Content = aName;

                }, DispatcherPriority.Normal);

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 获取已经选中的对象
        /// <summary>
        /// 获取已经选中的对象
        /// </summary>
        public MAccountSelect GetSelectAccount()
        {
            return SelectedItem;
        }
        #endregion

        #region 选中项
        /// <summary>
        /// 选中项
        /// </summary>
        public void ToSelect(MAccountSelect aModel)
        {
            try
            {
                // A null aModel throws at this first access, and the error is only logged, leaving
                // SelectedItem and the callback untouched.
                Refresh(aModel.AccountName);
                // The ID and name are copied into a new object, so later changes to aModel do not
                // alter SelectedItem. The list's own selection is not changed.
                SelectedItem = new MAccountSelect()
                {
                    AccountID = aModel.AccountID,
                    AccountName = aModel.AccountName
                };
                // The callback fires on every call, even when the same account is chosen again.
                if (SelectionChanged != null)
                {
                    SelectionChanged(SelectedItem.AccountID);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("GetSelectedIcon 出错", ex);
            }
        }
        #endregion

        #region 加载数据
        /// <summary>
        /// 加载数据
        /// </summary>
        public void LoadData(List<MAccountSelect> aUserList)
        {
            try
            {
                // Filling the list is delegated entirely to the list control, so the current
                // SelectedItem and the button text are kept.
                listbof.LoadData(aUserList);

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("LoadData", ex);
            }
        }
        #endregion


    }

}
