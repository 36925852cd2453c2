/*
 * Shows the progress of an import: a percentage bar and label, a message line, and a grid with one
 * row per imported data type that holds its success, fail, ignore and total counts. Callers feed
 * it through SetProgressValue, SetProgressData, SetTotalCount, SetLableMessage and SetComplate.
 * Each of these sends its UI work through the control's dispatcher and logs exceptions rather than
 * rethrowing them. Rows live both in an observable collection bound to the grid and in a
 * dictionary keyed by data type, and every new row is added to both. A row's failure button hands
 * that row to ErrorMessageFun.
 */
using Editor.Domain;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Upload;
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Microsoft.Win32;
using CsvHelper;
using Pro.Common;

namespace Editor.Application.Online.Upload;

/// <summary>
/// 导入工作对象
/// </summary>
public partial class UploadWork : UserControl
{
    /// <summary>
    /// 导入工作对象
    /// </summary>
    public UploadWork()
    {
        InitializeComponent();
        FirstInit();
    }

    /// <summary>
    /// 首次初始化
    /// </summary>
    private void FirstInit()
    {
        try
        {
            // The grid is bound to the same collection that the update methods insert into, so new
            // rows appear without rebinding.
            MyDataGrid.ItemsSource = _uploadUserViews;
            // The CSV failure button stays hidden until SetComplateProc shows it at the end of the
            // import.
            button_CsvFailMessage.Visibility = System.Windows.Visibility.Collapsed;
            // Starts the bar and the label at 0%, as 0 of 1.
            SetProgressValue(0, 1);
        }
        catch (Exception ex)
        {
            LogHelper.Log.Print.Error(ex);
        }
    }

    #region SetProgressValue

    /// <summary>
    /// 设置进度条数据
    /// </summary>
    /// <param name="aCurrent"></param>
    /// <param name="aMax"></param>
    public void SetProgressValue(double aCurrent, double aMax)
    {
        try
        {
            m_current = aCurrent;
            m_Max = aMax;
            var UploadUserCount = 0;
            // A zero max would make the double division give Infinity or NaN, so both zero cases
            // map straight to 0%.
            if (m_Max == 0 || m_current == 0)
            {
                UploadUserCount = 0;
            }
            else
            {
                // The cast truncates toward zero: 3 of 8 gives 37.5 and then 37. The result is not
                // clamped, so 12 of 8 gives 150.
                UploadUserCount = (int)(m_current / m_Max * 100);
            }

            // Sets the bar's value through its dispatcher at Background priority. The percent is
            // passed as a double because RangeBase.ValueProperty is double-typed and rejects a
            // boxed int.
            this.pbBar.Dispatcher.Invoke(new Action<System.Windows.DependencyProperty, object>(this.pbBar.SetValue), System.Windows.Threading.DispatcherPriority.Background,
                new object[] { System.Windows.Controls.Primitives.RangeBase.ValueProperty, UploadUserCount + 0.0 });

            // The label shows the same truncated percent, for example "37%".
            SetLableProgress(UploadUserCount);
        }
        catch (Exception ex)
        {
            LogHelper.Log.Print.Error(ex);
        }
    }

    #endregion

    #region SetProgressData

    /// <summary>
    /// 设置进度条数据
    /// </summary>
    /// <param name="aDataType"></param>
    /// <param name="aSuccessCount"></param>
    /// <param name="aFailCount"></param>
    public void SetProgressData(EUploadDataType aDataType, long aSuccessCount, long aFailCount, long aIgnoreCount)
    {
        try
        {
            InvokeHelper.Invoke(textBlock_progress,
                () =>
                {
                    // The ContainsKey check keeps a type from getting a second row. The row is
                    // created by whichever of this method or SetTotalCount sees the type first.
                    if (!_uploadUserViewsDict.ContainsKey(aDataType))
                    {
                        var tempView = new UploadWorkView
                        {
                            DataType = aDataType,
                            Name = aDataType.GetAttachBinderData(),
                            FailCount = 0,
                            TotalCount = 0,
                            SuccessCount = 0,
                            IgnoreCount = 0
                        };

                        _uploadUserViewsDict[aDataType] = tempView;
                        // Finds the insertion point that keeps rows ordered by DataType value: the
                        // new row goes before the first row whose type is not lower. For example,
                        // existing types 1, 3, 5 and a new type 4 give index 2.
                        var tempIndex = 0;
                        foreach (var item in _uploadUserViews)
                        {
                            if (item.DataType >= tempView.DataType) break;
                            tempIndex++;
                        }
                        _uploadUserViews.Insert(tempIndex, tempView);
                    }
                    //按钮是否显示
                    if (aFailCount == 0)
                    {
                        // The failure button is shown only while this type has failures, and the
                        // property is written only when its value would change.
                        if (_uploadUserViewsDict[aDataType].ButtonVisibility != System.Windows.Visibility.Collapsed)
                        {
                            _uploadUserViewsDict[aDataType].ButtonVisibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        if (_uploadUserViewsDict[aDataType].ButtonVisibility != System.Windows.Visibility.Visible)
                        {
                            _uploadUserViewsDict[aDataType].ButtonVisibility = System.Windows.Visibility.Visible;
                        }
                    }
                    // Counts are overwritten, not added, so callers pass running totals.
                    // TotalCount is left to SetTotalCount.
                    _uploadUserViewsDict[aDataType].FailCount = aFailCount;
                    _uploadUserViewsDict[aDataType].SuccessCount = aSuccessCount;
                    _uploadUserViewsDict[aDataType].IgnoreCount = aIgnoreCount;

                }, System.Windows.Threading.DispatcherPriority.Normal);
        }
        catch (Exception ex)
        {
            LogHelper.Log.Print.Error(ex);
        }
    }
    #endregion

    #region SetTotalCount

    /// <summary>
    /// 设置用户的具体导入数量
    /// </summary>
    /// <param name="aDataType"></param>
    /// <param name="aTotalCount"></param>
    internal void SetTotalCount(EUploadDataType aDataType, long aTotalCount)
    {
        try
        {
            // Runs at Normal priority like SetProgressData, so row creation and count updates
            // for both methods go through the dispatcher in order.
            InvokeHelper.Invoke(textBlock_progress,
               () =>
               {
                   // Mirrors the row creation in SetProgressData; the two blocks must stay alike
                   // so a row looks the same whichever call creates it.
                   if (!_uploadUserViewsDict.ContainsKey(aDataType))
                   {
                       var tempView = new UploadWorkView
                       {
                           DataType = aDataType,
                           Name = aDataType.GetAttachBinderData(),
                           FailCount = 0,
                           TotalCount = 0,
                           SuccessCount = 0,
                           IgnoreCount = 0
                       };

                       _uploadUserViewsDict[aDataType] = tempView;
                       var tempIndex = 0;
                       foreach (var item in _uploadUserViews)
                       {
                           if (item.DataType >= tempView.DataType) break;
                           tempIndex++;
                       }
                       _uploadUserViews.Insert(tempIndex, tempView);
                   }
                   // Only the total is set here. The other counts keep whatever SetProgressData
                   // last wrote, or 0 for a row created just now.
                   _uploadUserViewsDict[aDataType].TotalCount = aTotalCount;

               }, System.Windows.Threading.DispatcherPriority.Normal);
        }
        catch (Exception ex)
        {
            LogHelper.Log.Print.Error(ex);
        }
    }
    #endregion

    #region SetLableProgress

    /// <summary>
    /// 设置导入数
    /// </summary>
    /// <param name="aValue"></param>
    public void SetLableProgress(int aValue)
    {
        try
        {
            InvokeHelper.InvokeOnCheck(textBlock_progress, () =>
            {
                // Percentages use font size 25, while messages from SetLableMessage use 17. Both
                // methods write the same text block, so the latest call decides what it shows.
                if (this.textBlock_progress.FontSize != 25)
                {
                    this.textBlock_progress.FontSize = 25;
                }
                this.textBlock_progress.Text = aValue.ToString() + "%";
            }, System.Windows.Threading.DispatcherPriority.Normal);
        }
        catch (Exception ex)
        {
            LogHelper.Log.Print.Error(ex);
        }
    }

    #endregion

    #region SetLableMessage

    /// <summary>
    /// 设置lable提示信息
    /// </summary>
    /// <param name="aMessage">提示信息</param>
    public void SetLableMessage(string aMessage)
    {
        try
        {
            InvokeHelper.InvokeOnCheck(textBlock_progress, () =>
            {
                if (this.textBlock_progress.FontSize != 17)
                {
                    this.textBlock_progress.FontSize = 17;
                }
                this.textBlock_progress.Text = aMessage;
            }, System.Windows.Threading.DispatcherPriority.Normal);
        }
        catch (Exception ex)
        {
            LogHelper.Log.Print.Error(ex);
        }
    }

    #endregion

    #region SetComplate

    /// <summary>
    /// 设置完成
    /// </summary>
    public void SetComplate()
    {
        try
        {
            // Passes SetComplateProc as the delegate so the button changes go through the same
            // dispatcher helper as the label updates.
            InvokeHelper.InvokeOnCheck(textBlock_progress, SetComplateProc, System.Windows.Threading.DispatcherPriority.Normal);
        }
        catch (Exception ex)
        {
            LogHelper.Log.Print.Error(ex);
        }
    }

    #endregion

    #region SetComplateProc

    /// <summary>
    /// 设置完成
    /// </summary>
    private void SetComplateProc()
    {
        // Swaps the cancel button for the finish button, shows the CSV failure button that
        // FirstInit hid, and re-enables button_Change.
        button_Complate.Visibility = System.Windows.Visibility.Visible;
        button_Cancel.Visibility = System.Windows.Visibility.Collapsed;
        button_CsvFailMessage.Visibility = System.Windows.Visibility.Visible;
        button_Change.IsEnabled = true;
    }
    #endregion

    #region ButtonClose_Click

    /// <summary>
    /// 点击按钮显示错误信息
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ButtonClose_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        try
        {
            // The sender is a button inside a grid row, so its DataContext is that row's
            // UploadWorkView. A sender that is not a FrameworkElement makes this line throw, and
            // the catch logs it.
            var tempUploadUserView = (sender as System.Windows.FrameworkElement).DataContext as UploadWorkView;
            // Nothing happens when no handler is attached to ErrorMessageFun or the row has no
            // UploadWorkView.
            if (tempUploadUserView != null && ErrorMessageFun != null)
            {
                ErrorMessageFun(tempUploadUserView);
            }
        }
        catch (Exception ex)
        {
            LogHelper.Log.Print.Error(ex);
        }
    }

    #endregion

    #region 类型变量

    /// <summary>
    /// 用户导入存放操作类
    /// </summary>
    private ObservableCollection<UploadWorkView> _uploadUserViews = new ObservableCollection<UploadWorkView>();

    /// <summary>
    /// 定义一个类型 操作便捷使用
    /// </summary>
    private ConcurrentDictionary<EUploadDataType, UploadWorkView> _uploadUserViewsDict = new ConcurrentDictionary<EUploadDataType, UploadWorkView>();

    /// <summary>
    /// 当前处理的完成度
    /// </summary>
    private double m_current = 0;

    /// <summary>
    /// 一共需要处理的数
    /// </summary>
    private double m_Max = 0;

    /// <summary>
    /// 导入错误按钮的触发事件
    /// </summary>
    public Action<UploadWorkView> ErrorMessageFun;
    #endregion
}
