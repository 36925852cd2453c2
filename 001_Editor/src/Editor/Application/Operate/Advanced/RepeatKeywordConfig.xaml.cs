/*
 * Lets the user set the repeated-keyword options, saves them, then applies the repeated-keyword
 * template search to keyword data. The options are same or different mode, phrase matching,
 * account, plan or group scope, and hiding deleted or paused keywords. A new window is made for
 * each use and given the key to show afterwards. InitControl loads the stored
 * DelRepeatKeywordSetting, saving a default one first if none exists, and copies it onto the radio
 * buttons and check boxes. Save turns the controls back into a setting through GetReturnModel,
 * stores it, closes the window, sets the filter and redisplays the key. Cancel only closes.
 */
using Editor.Domain;
using Pro.ExControls.Controls;
using Pro.ExControls.Windows;
using System;
using System.Windows;
using System.Windows.Controls;
using Editor.Domain.Setting;
using Editor.Application.Manager;
using Editor.Domain.Common;
using Pro.Common;
using CommEnum = Editor.Domain.CommEnum;

namespace Editor.Application.Operate.Advanced
{
    /// <summary>
    /// RepeatKeywordConfig.xaml 的交互逻辑
    /// </summary>
    public partial class RepeatKeywordConfig : PopupWindow
    {
        /// <summary>
        /// Holds the setting last written by Save; until then it is an empty setting.
        /// </summary>
        DelRepeatKeywordSetting mConfigInfo;
        /// <summary>
        /// Key given by the opener. After Save it goes to MainManager.ToDisplayCenter, and a null
        /// key skips that step.
        /// </summary>
        DBKey mSelectKey;

        /// <summary>
        /// RepeatKeywordConfig
        /// </summary>
        public RepeatKeywordConfig(DBKey aKey)
        {
            // The key is stored before InitControl runs. InitControl needs the controls that
            // InitializeComponent creates.
            this.mConfigInfo = new DelRepeatKeywordSetting();
            InitializeComponent();
            mSelectKey = aKey;
            InitControl();
        }

        /// <summary>
        /// InitControl
        /// </summary>
        public void InitControl()
        {
            // Handlers are attached before any radio button is set. Checking DiffMode just below
            // therefore runs RadioButton_DiffMode_Checked and disables the phrase check box.
            this.RadioButton_DiffMode.Checked += new RoutedEventHandler(RadioButton_DiffMode_Checked);
            this.RadioButton_SameMode.Checked += new RoutedEventHandler(RadioButton_SameMode_Checked);

            this.RadioButton_DiffMode.IsChecked = true;

            this.RadioButton_InAccount.IsChecked = true;

            this.Button_Save.Click += new RoutedEventHandler(Button_Save_Click);

            this.Button_Cancel.Click += new RoutedEventHandler(Button_Cancel_Click);

            // With no stored setting, a default one is saved at once: different mode, account
            // scope, nothing hidden. It stays saved even if the user then cancels.
            DelRepeatKeywordSetting lDelRepeatKeywordSetting0 = EditorSettingManager.LoadDelRepeatKeywordSetting();

            if (lDelRepeatKeywordSetting0 == null)
            {
                lDelRepeatKeywordSetting0 = new DelRepeatKeywordSetting();
                lDelRepeatKeywordSetting0.IsSameMode = false;
                lDelRepeatKeywordSetting0.IsSamePhrash = false;
                lDelRepeatKeywordSetting0.TargetType = CommEnum.EDataType.Account;
                lDelRepeatKeywordSetting0.IsUnShowDeleatedKeyword = false;
                lDelRepeatKeywordSetting0.IsUnShowPausedKeyword = false;
                EditorSettingManager.SaveDelRepeatKeywordSetting(lDelRepeatKeywordSetting0);
            }


            // The phrase check box is restored only in same mode, and checking SameMode also
            // enables it through its handler. In different mode it keeps its current IsChecked and
            // stays disabled.
            if (lDelRepeatKeywordSetting0 != null && lDelRepeatKeywordSetting0.IsSameMode == true)
            {
                this.RadioButton_SameMode.IsChecked = true;
                if (lDelRepeatKeywordSetting0.IsSamePhrash == true)
                {
                    this.Checkbox_SamePhrase.IsChecked = true;
                }
                else
                {
                    this.Checkbox_SamePhrase.IsChecked = false;
                }

            }
            else
            {
                this.RadioButton_DiffMode.IsChecked = true;
            }

            if (lDelRepeatKeywordSetting0 != null)
            {
                // Any target type other than Account, Plan or Group falls back to account scope.
                switch (lDelRepeatKeywordSetting0.TargetType)
                {
                    case CommEnum.EDataType.Account:
                        this.RadioButton_InAccount.IsChecked = true;
            
                        break;
                    case CommEnum.EDataType.Plan:
                        this.RadioButton_InPlan.IsChecked = true;
            
                        break;
                    case CommEnum.EDataType.Group:
                        this.RadioButton_InGroup.IsChecked = true;
            
                        break;
                    default:
                        this.RadioButton_InAccount.IsChecked = true;
                        break;
                }
            }
            else
            {
                this.RadioButton_InAccount.IsChecked = true;
            }
            

            // Each check box is checked only when its stored flag is true.
            if (lDelRepeatKeywordSetting0 != null && lDelRepeatKeywordSetting0.IsUnShowDeleatedKeyword == true)
            {
                this.CheckBox_UnShowDelKeyword.IsChecked = true;
            }
            else
			{
				this.CheckBox_UnShowDelKeyword.IsChecked = false;
			}

			if (lDelRepeatKeywordSetting0 != null && lDelRepeatKeywordSetting0.IsUnShowPausedKeyword == true)
			{
				this.CheckBox_UnShowPausedKeyword.IsChecked = true;
			}
			else
			{
				this.CheckBox_UnShowPausedKeyword.IsChecked = false;
			}
        }

        /// <summary>
        /// RadioButton_DiffMode_Checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton_DiffMode_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The phrase check box is switched only from Checked events, never from Unchecked,
                // so its enabled state follows whichever mode button was checked last.
                InvokeHelper.Invoke(this.Checkbox_SamePhrase, delegate
                {
                    this.Checkbox_SamePhrase.IsEnabled = false;
   
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch(Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// RadioButton_SameMode_Checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton_SameMode_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                InvokeHelper.Invoke(this.Checkbox_SamePhrase, delegate
                {
                    this.Checkbox_SamePhrase.IsEnabled = true;

                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch(Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Button_Save_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Build and store the setting first, then close the window. The close is sent
                // through InvokeHelper, and the filter and display steps below still run in this
                // handler afterwards.
                mConfigInfo = GetReturnModel();
                EditorSettingManager.SaveDelRepeatKeywordSetting(mConfigInfo);

                InvokeHelper.Invoke(this, delegate
                {
                    this.Close();

                }, System.Windows.Threading.DispatcherPriority.Normal);


                // The data attached to the enum member is passed with that member to FilterManager
                // as the keyword template search.
                string lValue = EnumExtensions.GetAttachBinderData(CommEnum.ETemplateSearch.重复关键词);
                FilterManager.SetTemplateSearch(CommEnum.EDataType.Keyword, CommEnum.ETemplateSearch.重复关键词,lValue);

                if (mSelectKey != null)
                {
                    MainManager.ToDisplayCenter(mSelectKey);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Button_Cancel_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cancel closes without saving. The stored setting stays as loaded, including any
                // default InitControl just wrote.
                InvokeHelper.Invoke(this, delegate
                {
                    this.Close();

                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// GetReturnModel
        /// </summary>
        public DelRepeatKeywordSetting GetReturnModel()
        {
            // Builds a new setting from the controls. A null (indeterminate) IsChecked counts as
            // false in each test below.
            DelRepeatKeywordSetting lDelRepeatKeywordSetting0 = new DelRepeatKeywordSetting();
            try
            {
                if (this.RadioButton_SameMode.IsChecked == true)
                {
                    lDelRepeatKeywordSetting0.IsSameMode = true;
                    // IsSamePhrash is set only in same mode; in different mode it keeps
                    // DelRepeatKeywordSetting's default.
                    if (this.Checkbox_SamePhrase.IsChecked == true)
                    {
                        lDelRepeatKeywordSetting0.IsSamePhrash = true;
                    }
                    else
                    {
                        lDelRepeatKeywordSetting0.IsSamePhrash = false;
                    }
                }
                else
                {
                    lDelRepeatKeywordSetting0.IsSameMode = false;
                }

                // Scope falls to Group whenever neither Account nor Plan is checked, even if
                // InGroup is not checked either.
                if (this.RadioButton_InAccount.IsChecked == true)
                {
                    lDelRepeatKeywordSetting0.TargetType = CommEnum.EDataType.Account;
                }
                else if (this.RadioButton_InPlan.IsChecked == true)
                {
                    lDelRepeatKeywordSetting0.TargetType = CommEnum.EDataType.Plan;
                }
                else
                {
                    lDelRepeatKeywordSetting0.TargetType = CommEnum.EDataType.Group;
                }

				if (this.CheckBox_UnShowDelKeyword.IsChecked == true)
				{
					lDelRepeatKeywordSetting0.IsUnShowDeleatedKeyword = true;
				}
				else
				{
					lDelRepeatKeywordSetting0.IsUnShowDeleatedKeyword = false;
				}

				if (this.CheckBox_UnShowPausedKeyword.IsChecked == true)
				{
					lDelRepeatKeywordSetting0.IsUnShowPausedKeyword = true;
				}
				else
				{
					lDelRepeatKeywordSetting0.IsUnShowPausedKeyword = false;
				}
			}
            catch (Exception ex)
            {
                // On error the partly filled setting is still returned, and Button_Save_Click then
                // saves it.
                LogHelper.Log.Print.Error(ex);
            }

            return lDelRepeatKeywordSetting0;
        }
    }
}
