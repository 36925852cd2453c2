/*
 * Wires the upload button of the account action panel. The helper is given the already built
 * control and subscribes to its upload button's click. On a click it runs the manager's general
 * check, then uploads keywords for the database key that is current at that moment. Each step logs
 * exceptions instead of letting them escape.
 */
using Pro.Common;
using System;
using System.Windows;
using System.Windows.Controls;


namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// Interaction logic for AccountAction.xaml
    /// </summary>
    public partial class AccountAction : UserControl
    {
        public AccountAction()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Construct only after the control's InitializeComponent has run, because Initiallze reads
    /// Button_Upload at once; if the button is null, the error is logged and no handler is
    /// attached.
    /// </summary>
    public class AccountActionHelper
    {
        private AccountAction mControl;

        public AccountActionHelper(AccountAction aControl)
        {
            try
            {
                mControl = aControl;
                Initiallze();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Initiallze()
        {
            try
            {
                mControl.Button_Upload.Click += Button_Upload_Click;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Button_Upload_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!Manager.CheckManager.GeneralCheck())
                    return;

                var nowkDBKey = Manager.MainManager.CurrentDBKey;
                // When no database is current, a click that passes the check does nothing.
                if (nowkDBKey != null)
                    Command.UploadCommand.UploadKeyword(nowkDBKey);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
