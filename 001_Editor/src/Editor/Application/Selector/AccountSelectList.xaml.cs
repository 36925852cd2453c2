namespace Editor.Application.Selector
{
    using Editor.Domain.Common;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Markup;
    using System.Windows.Threading;

    public partial class AccountSelectList : UserControl
    {
        private Popup _popup;
        private ObservableCollection<MAccountSelect> _accountList = new ObservableCollection<MAccountSelect>();
        public string StrCommon = ".";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AccountSelectList(Popup aPopup)
        {
            this._popup = aPopup;
            this.InitializeComponent();
            this.InitEvents();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitEvents()
        {
            try
            {
                this.textBox_Search.TextChanged += this.OnSearchTextChanged;
                base.Loaded += new RoutedEventHandler(this.OnLoaded);
            }
            catch (Exception exception)
            {
                LogHelper.Log.Print.Error("Editor.Application", exception);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.textBox_Search.Focus();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplySort()
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this.ListBox_Account, new Action(this.SortAccounts), DispatcherPriority.Normal);
            }
            catch (Exception exception)
            {
                LogHelper.Log.Print.Error(exception);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FilterAccounts()
        {
            try
            {
                string _SearchText = this.textBox_Search.Text;
                if (this.ListBox_Account.ItemsSource != null)
                {
                    CollectionView defaultView = (CollectionView) CollectionViewSource.GetDefaultView(this.ListBox_Account.ItemsSource);
                    defaultView.Filter = o =>
                    {
                        MAccountSelect select = o as MAccountSelect;
                        if (select.AccountName.ToLower().Contains(_SearchText.ToLower()) || select.AccountID.ToString().Contains(_SearchText))
                        {
                            return true;
                        }
                        return false;
                    };
                    defaultView.Refresh();
                }
            }
            catch (Exception exception)
            {
                LogHelper.Log.Print.Error("Editor.Application", exception);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadData(List<MAccountSelect> _UserList)
        {
            try
            {
                this.ListBox_Account.ItemsSource = null;
                this._accountList.Clear();
                this.textBox_Search.Text = "";
                if ((_UserList != null) && (_UserList.Count > 0))
                {
                    foreach (MAccountSelect select in _UserList)
                    {
                        MAccountSelect item = new MAccountSelect();
                        item.AccountName = select.AccountName;
                        item.AccountID = select.AccountID;
                        item.VName = string.Format(".", item.AccountName, item.AccountID);
                        item.ToolTipMessage = item.VName;
                        item.IsCloud = select.IsCloud;
                        this._accountList.Add(item);
                    }
                }
                this.ListBox_Account.ItemsSource = this._accountList;
                this.FilterAccounts();
            }
            catch (Exception exception)
            {
                LogHelper.Log.Print.Error("Editor.Application", exception);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            try
            {
                this.ListBox_Account.ItemsSource = null;
                this._accountList.Clear();
                this.textBox_Search.Text = "";
                this.ListBox_Account.ItemsSource = this._accountList;
                this.FilterAccounts();
            }
            catch (Exception exception)
            {
                LogHelper.Log.Print.Error("Editor.Application", exception);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSearchTextChanged(object sender, TextChangedEventArgs e)
        {
            this.FilterAccounts();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SortAccounts()
        {
            SortDescription item = new SortDescription(".", ListSortDirection.Descending);
            System.ComponentModel.ICollectionView view = CollectionViewSource.GetDefaultView(this.ListBox_Account.ItemsSource);
            view.SortDescriptions.Add(item);
            SortDescription description2 = new SortDescription(".", ListSortDirection.Ascending);
            view.SortDescriptions.Add(description2);
        }
    }
}
