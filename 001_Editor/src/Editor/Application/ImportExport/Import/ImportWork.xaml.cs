/*
 * Shows the progress of an import run: a progress bar with percentage text, and a grid with one
 * row per data type counting successes and failures. The two-argument SetProgressValue stores the
 * maximum that the one-argument form later divides by. SetProgressData creates each type's row on
 * first use and keeps the grid sorted by type. SetComplate switches the buttons to the finished
 * state, and a row's button click hands that row's view model to ErrorMessageFun. Every public
 * method catches and logs its own exceptions.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Threading;
using Editor.Domain;
using Pro.Common;

namespace Editor.Application.ImportExport.Import
{
    /// <summary>
    /// ImportWork.xaml 的交互逻辑
    /// </summary>
    public partial class ImportWork : UserControl
    {
        /// <summary>
        /// Rows bound to the grid, kept in ascending DataType order because SetProgressData inserts
        /// each new row before the first row whose type is not smaller.
        /// </summary>
        private ObservableCollection<Domain.Common.Import.ImportViewModel> _collection = new ObservableCollection<Domain.Common.Import.ImportViewModel>();
        /// <summary>
        /// Points to the same row objects as _collection, keyed by type, so a type gets one row
        /// however often it is reported.
        /// </summary>
        private ConcurrentDictionary<Editor.Domain.CommEnum.EDataType, Domain.Common.Import.ImportViewModel> _dict = new ConcurrentDictionary<Domain.CommEnum.EDataType, Domain.Common.Import.ImportViewModel>();
        private double _currentProgress;
        private double _maxProgress;


        /// <summary>
        /// Called with the row whose button was clicked; while null, clicks do nothing.
        /// </summary>
        public System.Action<Domain.Common.Import.ImportViewModel> ErrorMessageFun;
        public ImportWork()
        {
            InitializeComponent();
            Init();
        }

        private void Init()
        {
            try
            {
                MyDataGrid.ItemsSource = _collection;
                button_CsvFailMessage.Visibility = System.Windows.Visibility.Hidden;
                // A maximum of 1 gives the one-argument overload a nonzero divisor before any
                // caller sets the real maximum.
                SetProgressValue(0, 1);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        public void SetProgressValue(double aCurrent, double aMax)
        {
            try
            {
                this._currentProgress = aCurrent;
                this._maxProgress = aMax;

                var radiovalue = 0;

                // A zero maximum yields 0 instead of a division by zero, and a zero current value
                // shows 0 as well.
                if (this._maxProgress == 0 || this._currentProgress == 0)
                {
                    radiovalue = 0;
                }
                else
                {
                    // Truncated, not rounded: current 3 of maximum 8 gives 37.5, shown as 37.
                    radiovalue = (int)(this._currentProgress / this._maxProgress * 100);
                }
                // The added 0d makes the boxed argument a double, which RangeBase.Value requires;
                // a boxed int would be rejected.
                pbBar.Dispatcher.Invoke(new System.Action<System.Windows.DependencyProperty, object>(pbBar.SetValue), System.Windows.Threading.DispatcherPriority.Background, System.Windows.Controls.Primitives.RangeBase.ValueProperty, radiovalue + 0d);
                InvokeHelper.Invoke(this.textBlock_progress, () => { this.textBlock_progress.Text = radiovalue.ToString() + "%"; }, DispatcherPriority.Background);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Updates only the percentage text, against the last stored maximum; the bar keeps its
        /// previous value.
        /// </summary>
        public void SetProgressValue(double aCurrent)
        {
            try
            {
                this._currentProgress = aCurrent;

                var radiovalue = 0;

                if (this._maxProgress == 0 || this._currentProgress == 0)
                {
                    radiovalue = 0;
                }
                else
                {
                    radiovalue = (int)(this._currentProgress / this._maxProgress * 100);
                }
                InvokeHelper.Invoke(this.textBlock_progress, () => { this.textBlock_progress.Text = radiovalue.ToString() + "%"; }, DispatcherPriority.Background);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        public void SetProgressData(Domain.CommEnum.EDataType aDataType, long aSuccessCount, long aFailCount)
        {
            try
            {
                // Lookup, row creation and count updates all run inside this one delegate, so
                // _dict and _collection change together.
                InvokeHelper.Invoke(this.textBlock_progress, () =>
                {
                    if (!this._dict.ContainsKey(aDataType))
                    {
                        var model = new Domain.Common.Import.ImportViewModel(); ;
                        model.DataType = aDataType;
                        model.Name = aDataType.GetAttachBinderData();
                        model.FailCount = 0;
                        model.SuccessCount = 0;
                        this._dict[aDataType] = model;
                        // Finds the sorted insertion point: with rows for types valued 1 and 4, a
                        // new type valued 3 stops at the 4 and goes in at index 1.
                        int index = 0;
                        foreach(var item in this._collection)
                        {
                            if (item.DataType >= model.DataType) break;
                            index++;
                        }
                        this._collection.Insert(index, model);
                    }
                    // Any failures make the row's button visible, so that row can be clicked
                    // through to ErrorMessageFun.
                    if (aFailCount != 0)
                    {
                        if (this._dict[aDataType].ButtonVisibility != System.Windows.Visibility.Visible)
                        {
                            this._dict[aDataType].ButtonVisibility = System.Windows.Visibility.Visible;
                        }
                    }
                    else
                    {
                        if (this._dict[aDataType].ButtonVisibility != System.Windows.Visibility.Collapsed)
                        {
                            this._dict[aDataType].ButtonVisibility = System.Windows.Visibility.Hidden;
                        }
                    }
                    // Counts are replaced rather than added, so callers pass running totals.
                    this._dict[aDataType].FailCount = aFailCount;
                    this._dict[aDataType].SuccessCount = aSuccessCount;

                }, DispatcherPriority.Background);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        public void SetContentLable(string aMessage)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this.textBlock_progress, () => { this.textBlock_progress.Text = aMessage; }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        public void SetComplate()
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this.textBlock_progress, () =>
                {
                    this.button_Complate.Visibility = System.Windows.Visibility.Visible;
                    this.button_Cancel.Visibility = System.Windows.Visibility.Hidden;
                    this.button_CsvFailMessage.Visibility = System.Windows.Visibility.Visible;
                    this.button_Change.IsEnabled = true;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The row's view model comes from the clicked button's DataContext; any other
                // context is ignored.
                var vm = ((System.Windows.FrameworkElement)sender).DataContext as Editor.Domain.Common.Import.ImportViewModel;
                if (vm != null && this.ErrorMessageFun != null)
                {
                    this.ErrorMessageFun(vm);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
