/*
 * Shows one check box per member of either the expand-idea enum or the senior-idea enum, four to a
 * row, beneath a select-all box, and returns the picked members as EDataType values. The per-item
 * handlers and the select-all handlers keep the shared list mChosedValue of checked Tags in step
 * with the boxes. mCount, the number of generated boxes, tells when every box is checked. Because
 * the handlers are attached before boxes are preselected, preselection runs through the same
 * handlers. On confirm the Tags are matched by name onto EDataType and written into mReturnData,
 * while cancel leaves that list as it was passed in.
 */
using Pro.Common;
using Pro.ExControls.Windows;
using Editor.BLL;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using CsvHelper;
using CsvHelper.Configuration;
using Privonex.Tracking;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Editor.Application.Operate.Advanced
{
    /// <summary>
    /// ExpandIdeaOrSeniorIdea.xaml 的交互逻辑
    /// </summary>
    public partial class ExpandIdeaOrSeniorIdea : PopupWindow
    {
        /// <summary>
        /// Starts as the caller's list reference, so on confirm a non-null list passed to the
        /// constructor is cleared and refilled in place; a null one is replaced by a new list.
        /// </summary>
        public List<EDataType> mReturnData;

        //选中的扩展创意或者高级创意
        private List<string> mChosedValue = new List<string>();

        /// <summary>
        /// Number of boxes generated; select-all is turned on when mChosedValue reaches this count.
        /// </summary>
        private int mCount = 0;

        private IdeaLevelType mType;

        public ExpandIdeaOrSeniorIdea(IdeaLevelType aType, List<EDataType> aChosedTypes = null)
        {
            InitializeComponent();
            this.mReturnData = aChosedTypes;
            this.mType = aType;
            this.InitControl(aType, aChosedTypes);
        }

        private void InitControl(IdeaLevelType a, List<EDataType> aChosedTypes = null)
        {
            try
            {
                // Handlers go on before InitIdeaControl so that preselected boxes raise
                // Item_Checkbox_Checked and fill mChosedValue.
                this.CheckBox_All.Checked += CheckBox_All_Checked;
                this.CheckBox_All.Unchecked += CheckBox_All_Unchecked;
                this.Button_Cancel.Click += Button_Cancel_Click;
                this.Button_Sure.Click += Button_Sure_Click;
                var normalstyle = this.FindResource("CheckBoxs_GridBg");
                this.CheckBox_All.Style=(Style)normalstyle;
                InitIdeaControl(a, aChosedTypes);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("初始化区域错误", ex);
            }
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closing here leaves mReturnData exactly as the constructor received it.
                this.Close();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("底部取消按钮出错", ex);
            }
        }

        private void Button_Sure_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.mReturnData == null)
                {
                    this.mReturnData = new List<EDataType>();
                }
                this.mReturnData.Clear();
                // With nothing chosen, the returned list is empty rather than null.
                if (this.mChosedValue != null && this.mChosedValue.Count > 0)
                {
                    // Walking the EDataType values instead of the chosen list returns the result
                    // in enum declaration order and drops any Tag that has no EDataType member of
                    // the same name.
                    foreach (var item in Enum.GetValues(typeof(EDataType)))
                    {
                        if (this.mChosedValue.Contains(item.ToString()))
                        {
                            this.mReturnData.Add((EDataType)item);
                        }
                    }
                }
                this.Close();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("底部确定按钮出错", ex);
            }
        }

        private void CheckBox_All_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                var controls = this.IdeasContainer.Children;
                // Clearing first and re-adding every Tag rebuilds the list from the boxes; when
                // this runs because the last item was checked, every box is already checked, so
                // setting IsChecked raises no further events.
                this.mChosedValue.Clear();
                foreach (var item in controls)
                {
                    if (item is CheckBox)
                    {
                        var tempobj = item as CheckBox;
                        tempobj.IsChecked = true;
                        this.mChosedValue.Add(tempobj.Tag.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("全选出错", ex);
            }
        }

        private void CheckBox_All_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                var controls = this.IdeasContainer.Children;
                this.mChosedValue.Clear();
                foreach (var item in controls)
                {
                    if (item is CheckBox)
                    {
                        var tempobj = item as CheckBox;
                        // Each uncheck raises Item_Checkbox_Unchecked, which removes from the
                        // already cleared list and, with select-all now off, changes nothing else.
                        tempobj.IsChecked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("全覆选出错", ex);
            }
        }

        private void Item_Checkbox_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckBox tempobj = sender as CheckBox;
                this.mChosedValue.Add(tempobj.Tag.ToString());
                // Example: with 7 boxes, checking the seventh brings the count to 7 and turns
                // select-all on, and its handler then rebuilds the list with one Tag per box.
                if (this.mChosedValue.Count == this.mCount)
                {
                    InvokeHelper.Invoke(this, new Action(() =>
                    {
                        this.CheckBox_All.IsChecked = true;
                    }));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("子项选择出错", ex);
            }
        }

        private void Item_Checkbox_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                var tempobj = sender as CheckBox;
                var _checkBoxTag = tempobj.Tag.ToString();
                this.mChosedValue.Remove(_checkBoxTag);
                // Unchecking select-all raises CheckBox_All_Unchecked, which clears the list and
                // unchecks every box; the loop then checks all but the clicked box again, each
                // raising Item_Checkbox_Checked. Example: with boxes A to E all checked,
                // unchecking C leaves A, B, D and E checked with four Tags listed, one short of
                // mCount, so select-all stays off.
                InvokeHelper.Invoke(this, new Action(() =>
                {
                    if (this.CheckBox_All.IsChecked == true)
                    {
                        this.CheckBox_All.IsChecked = false;
                        foreach (var item in this.IdeasContainer.Children)
                        {
                            if (item is CheckBox)
                            {
                                var tobj = item as CheckBox;
                                if (tobj.Tag.ToString().Equals(_checkBoxTag))
                                {
                                    tobj.IsChecked = false;
                                }
                                else
                                {
                                    tobj.IsChecked = true;
                                }
                            }
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("子项取消选择出错", ex);
            }
        }

        private void InitIdeaControl(IdeaLevelType a, List<EDataType> aChosedTypes)
        {
            try
            {
                var normalstyle = (Style)this.FindResource("CheckBoxs_GridBg");
                // Acts as a set of preselected member names, so duplicates in aChosedTypes
                // collapse to one key.
                Dictionary<string, string> chosedValue = new Dictionary<string, string>();
                if (aChosedTypes != null && aChosedTypes.Count > 0)
                {
                    foreach (var item in aChosedTypes)
                    {
                        chosedValue[item.ToString()] = item.ToString();
                    }
                }
                if (a == IdeaLevelType.Expand)
                {
                    int i = 0;
                    int j = 0;
                    // Set before any box is added, so during preselection the count check in
                    // Item_Checkbox_Checked compares against the final total.
                    mCount = Enum.GetValues(typeof(EExpandIdea)).Length;
                    foreach (EExpandIdea item in Enum.GetValues(typeof(EExpandIdea)))
                    {
                        var tempobj = new CheckBox() { };
                        // i is the grid row and j the column; j wraps after 4, so the sixth member
                        // lands in row 1, column 1.
                        tempobj.SetValue(Grid.RowProperty, i);
                        tempobj.SetValue(Grid.ColumnProperty, j);
                        tempobj.Content = "扩" + item.GetAttachBinderData() + "创意";
                        tempobj.Checked += Item_Checkbox_Checked;
                        tempobj.Unchecked += Item_Checkbox_Unchecked;
                        // The member name is the Tag that mChosedValue stores and that confirm
                        // matches against EDataType names.
                        tempobj.Tag = item.ToString();
                        tempobj.Style=normalstyle;
                        this.IdeasContainer.Children.Add(tempobj);
                        // Preselection matches by member name, so an EDataType value checks an
                        // item only when the names are equal. The box is in the container first,
                        // so a select-all raised by the last preselected box counts it too.
                        if (chosedValue.ContainsKey(item.ToString()))
                        {
                            tempobj.IsChecked = true;
                        }
                        j = j + 1;
                        if (j == 4)
                        {
                            i = i + 1;
                            j = 0;
                        }
                    }
                }
                else
                {
                    int i = 0;
                    int j = 0;
                    // Same layout, wiring and preselection as the expand branch, using the senior
                    // enum and a different prefix.
                    mCount = Enum.GetValues(typeof(ESeniorIdea)).Length;
                    foreach (ESeniorIdea item in Enum.GetValues(typeof(ESeniorIdea)))
                    {
                        var tempobj = new CheckBox() { };
                        tempobj.SetValue(Grid.RowProperty, i);
                        tempobj.SetValue(Grid.ColumnProperty, j);
                        tempobj.Content = "高" + item.GetAttachBinderData() + "创意";
                        tempobj.Checked += Item_Checkbox_Checked;
                        tempobj.Unchecked += Item_Checkbox_Unchecked;
                        tempobj.Tag = item.ToString();
                        tempobj.Style = normalstyle;
                        this.IdeasContainer.Children.Add(tempobj);
                        if (chosedValue.ContainsKey(item.ToString()))
                        {
                            tempobj.IsChecked = true;
                        }
                        j = j + 1;
                        if (j == 4)
                        {
                            i = i + 1;
                            j = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("生成复选框列表错误", ex);
            }
        }
    }
}
