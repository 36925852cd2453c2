using System;
using System.Windows;
using System.Windows.Controls;
using Pro.ExControls.Windows;
using Editor.Domain;
using Editor.Domain.Common;
using Editor.BLL.Factory;
using Pro.Common;

namespace Editor.Application.Selector
{
    /// <summary>
    /// PCDomainSelector.xaml 的交互逻辑
    /// </summary>
    public partial class PCDomainSelector : PopupWindow
    {
        public Boolean ReturnResult = false;
        public String ReturnData = "";
        private DBKey MDBKey;

        /// <summary>
        /// aOwner is optional. When it is null, the main window becomes the owner so the popup can
        /// center over it.
        /// </summary>
        public PCDomainSelector(DBKey aKey, Window aOwner = null)
        {
            InitializeComponent();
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
            // The buttons are created only once the window has loaded, so they exist before the
            // user can click OK.
            this.Loaded += new RoutedEventHandler(PCDomainSelector_Loaded);
            this.Tag = "";
        }

        private void PCDomainSelector_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
               var NAllowdomains = AllowDomainFactory.GetPCAllowDomain(MDBKey);
               if (NAllowdomains != null && NAllowdomains.Count > 0)
               {
                   Double addheight = 0;
                   // The loop index includes skipped empty entries. If the first entry is empty,
                   // no button starts checked, and every shown button still adds height.
                   for (int i = 0; i < NAllowdomains.Count; i++)
                   {
                       String xURL = NAllowdomains[i];
                       if (!String.IsNullOrEmpty(NAllowdomains[i]))
                       {
                           if (!MyTools.CheckURLHttpHeader(xURL))
                           {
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
                               // The window grows by 10 for each button after the first. For four
                               // URLs that is 30.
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
                // Scans every child, and the last checked radio button wins. Buttons in one panel
                // exclude each other, so normally there is just one.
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
                // Reported as success even when no URL was listed or checked, in which case
                // ReturnData stays "".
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
