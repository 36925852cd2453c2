/*
 * Provides a user control whose code-behind only builds its XAML, and a helper that attaches to an
 * existing instance. The helper wires the account-manage button to open the account window. It
 * also sets or clears that button's caption through InvokeHelper at Normal dispatcher priority.
 * Every helper member catches any exception and logs it instead of passing it on, so failures
 * never reach the caller. Build the helper after the control's button exists, because the
 * constructor subscribes to its click.
 */
using Editor.Domain.Common;
using System.Windows;
using System.Windows.Threading;
using Editor.Application.Manager;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace Editor.Application.MainWindow
{
    /// <summary>
    /// Interaction logic for AccountTitle.xaml
    /// </summary>
    
    public partial class AccountTitle : UserControl
    {
        public AccountTitle()
        {
            this.InitializeComponent();

        }
    }

    public class AccountTitleHelper
    {
        /// <summary>
        /// Set once by the constructor; while it is null, ToClear and ToSetTile do nothing.
        /// </summary>
        AccountTitle mvControl = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AccountTitleHelper(AccountTitle aControl)
        {
            try
            {
                mvControl = aControl;
                IniEvent();
            }
            catch (System.Exception ex)
            { LogHelper.Log.Print.Error(ex); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IniEvent()
        {
            try
            {
                // If the helper was given a null control, this line throws; the exception is
                // logged and the button stays unwired.
                mvControl.Button_AccountManage.Click += Button_AccountManage_Click;
            }
            catch (System.Exception ex)
            { LogHelper.Log.Print.Error(ex); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Button_AccountManage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                long lvUserID = 0;
                MainManager.ToShowAccountWindow(out lvUserID);
            }
            catch (System.Exception ex)
            { LogHelper.Log.Print.Error(ex); }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToClear()
        {
            try
            {
                if (mvControl != null)
                {
                    // The caption is changed inside InvokeHelper with the control as target, not
                    // assigned directly from the calling thread.
                    InvokeHelper.Invoke(mvControl, () =>
                     {
                         mvControl.Button_AccountManage.Content = "";
                     }, DispatcherPriority.Normal);
                }
            }
            catch (System.Exception ex)
            { LogHelper.Log.Print.Error(ex); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToSetTile(string aName)
        {
            try
            {
                
                if (mvControl != null)
                {
                    
                    InvokeHelper.Invoke(mvControl, () =>
                    {
                        mvControl.Button_AccountManage.Content = aName;
                    }, DispatcherPriority.Normal);
                }
            }
            catch (System.Exception ex)
            { LogHelper.Log.Print.Error(ex); }
        }
    }



}
