using System;
using System.Windows;
using System.Windows.Controls;
using Editor.BLL.Factory;
using Editor.Domain.Common;
using Pro.Common;
using Pro.ExControls.Windows;

namespace Editor.Application.Selector
{
    /// <summary>
    /// MobileDomainSelector.xaml 的交互逻辑
    /// </summary>
    public partial class MobileDomainSelector : PopupWindow
    {
        public Boolean ReturnResult = false;
        public String ReturnData = "";
        private DBKey MDBKey;

        /// <summary>
        /// PC移动端 URL选择框
        /// </summary>
        public MobileDomainSelector(DBKey aKey, Window aOwner)
        {
            InitializeComponent();
            // Without an explicit owner the window falls back to the main window, so CenterOwner
            // always has a window to center on.
            if (aOwner != null)
            {
                this.Owner = aOwner;
            }
            else
            {
                this.Owner = System.Windows.Application.Current.MainWindow;
            }
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            MDBKey = aKey;
            Button_Sure.Click += Button_Sure_Click;
            Button_Cancle.Click += Button_Cancle_Click;
            this.Loaded += new RoutedEventHandler(PCDomainSelector_Loaded);
            this.Tag = "";
        }

        private void PCDomainSelector_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                var NAllowdomains = AllowDomainFactory.GetMobileAllowDomain(MDBKey);
                if (NAllowdomains != null && NAllowdomains.Count > 0)
                {
                    Double addheight = 0;
                    // i counts every entry, including the empty ones that are skipped. For ["",
                    // "a", "b"] no button is checked, because only index 0 is pre-checked and it
                    // was skipped, and the height grows by 20.
                    for (int i = 0; i < NAllowdomains.Count; i++)
                    {
                        String xURL = NAllowdomains[i];
                        if (!String.IsNullOrEmpty(NAllowdomains[i]))
                        {
                            if (!MyTools.CheckURLHttpHeader(xURL))
                            {
                                // A bare host name gets the scheme prepended, so the returned text
                                // always carries a prefix that passed or was added here.
                                xURL = "http://" + xURL;
                            }
                            RadioButton xRadioButton = new RadioButton();
                            xRadioButton.Content = xURL;
                            xRadioButton.Name = "RadioButton_" + i.ToString();
                            xRadioButton.Content = xURL;
                            if (i == 0)
                            {
                                xRadioButton.IsChecked = true;
                            }
                            else
                            {
                                // Each button after the first adds 10 to the window height. Three
                                // URLs therefore add 20.
                                addheight += 10;
                            }
                            this.PanelSingle.Children.Add(xRadioButton);
                        }
                    }
                    this.Height += addheight;
                }
            }
            catch (Exception errs)
            {
                LogHelper.Log.Print.Error(errs);
            }
        }

        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.ReturnResult = false;
                this.Close();
            }
            catch (Exception errs)
            {
                LogHelper.Log.Print.Error(errs);
            }
        }

        private void Button_Sure_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Radio buttons in the same panel exclude each other, so at most one is checked.
                // If none is checked, ReturnData keeps its earlier value.
                for (int i = 0; i < PanelSingle.Children.Count; i++)
                {
                    RadioButton xRadioButton = PanelSingle.Children[i] as RadioButton;
                    if (xRadioButton != null)
                    {
                        if (xRadioButton.IsChecked == true)
                        {
                            if (xRadioButton.Content != null)
                            {
                                ReturnData = xRadioButton.Content.ToString();
                            }
                        }
                    }
                }
                // Set to true even when the list was empty. In that case ReturnData stays "", so
                // callers should check the text as well.
                this.ReturnResult = true;
                this.Close();
            }
            catch (Exception errs)
            {
                LogHelper.Log.Print.Error(errs);
            }
        }
    }
}
