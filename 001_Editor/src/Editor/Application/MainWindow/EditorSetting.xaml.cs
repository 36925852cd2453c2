/*
 * Backs a settings panel that holds sixteen numeric upload-count text boxes and a pair of
 * validation check boxes. LoadConfig copies the counts from OnlineConfig.Upload and the flag from
 * EditorConfig.IgnoreValidate into the controls. SaveConfig reads them back, replaces
 * OnlineConfig.Upload with a fresh UploadSetting and persists both settings through
 * EditorSettingManager. Between those calls, each text box is clamped to its own range when it
 * loses focus, and the default button refills every box with fixed values. Every method catches
 * and logs its own exceptions instead of letting them propagate.
 */
using Editor.Application.Manager;
using Editor.Domain.Config;
using Pro.Common;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace Editor.Application.MainWindow
{
    /// <summary>
    /// EditorSetting.xaml 的交互逻辑
    /// </summary>
    public partial class EditorSetting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Handlers are wired only after InitializeComponent, because the named controls from the
        /// XAML are null until then. No values are loaded here; filling the controls is the
        /// separate public LoadConfig call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EditorSetting()
        {
            InitializeComponent();
            BindEvent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BindEvent()
        {
            try
            {
                // Only the default button and the sixteen count boxes get handlers. The check
                // boxes have none, so their state is read only in SaveConfig.
                Button_Default.Click += BtnDefaultClick;
                // All count boxes share one LostFocus handler, which tells them apart by the
                // control's Name. A box renamed in the XAML would therefore fall outside every
                // case of its switch.
                TextBox_API.LostFocus += BtnTextBoxLostFocus;
                TextBox_PlanAdd.LostFocus += BtnTextBoxLostFocus;
                TextBox_PlanUpdate.LostFocus += BtnTextBoxLostFocus;
                TextBox_PlanDelete.LostFocus += BtnTextBoxLostFocus;
                TextBox_GroupAdd.LostFocus += BtnTextBoxLostFocus;
                TextBox_GroupUpdate.LostFocus += BtnTextBoxLostFocus;
                TextBox_GroupDelete.LostFocus += BtnTextBoxLostFocus;
                TextBox_KeywordAdd.LostFocus += BtnTextBoxLostFocus;
                TextBox_KeywordUpdate.LostFocus += BtnTextBoxLostFocus;
                TextBox_KeywordDelete.LostFocus += BtnTextBoxLostFocus;
                TextBox_IdeaAdd.LostFocus += BtnTextBoxLostFocus;
                TextBox_IdeaUpdate.LostFocus += BtnTextBoxLostFocus;
                TextBox_IdeaDelete.LostFocus += BtnTextBoxLostFocus;
                TextBox_TemplateAdd.LostFocus += BtnTextBoxLostFocus;
                TextBox_TemplateUpdate.LostFocus += BtnTextBoxLostFocus;
                TextBox_TemplateDelete.LostFocus += BtnTextBoxLostFocus;
            }
            catch (Exception ex)
            {
                // A failure part-way through leaves the earlier subscriptions in place and the
                // later ones missing; the exception is only logged.
                LogHelper.Log.Print.Error("EditorSetting.BindEvent出现异常：",
                    ex);
            }
        }

        /// <summary>
        /// Pushes the current in-memory settings into the controls and overwrites anything typed.
        /// No clamping happens here, so values are shown exactly as stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadConfig()
        {
            try
            {
                this.TextBox_API.Text = OnlineConfig.Upload.APICount.ToString();
                this.TextBox_PlanAdd.Text = OnlineConfig.Upload.PlanAddCount.ToString();
                this.TextBox_PlanUpdate.Text = OnlineConfig.Upload.PlanUpdateCount.ToString();
                this.TextBox_PlanDelete.Text = OnlineConfig.Upload.PlanDeleteCount.ToString();
                this.TextBox_GroupAdd.Text = OnlineConfig.Upload.GroupAddCount.ToString();
                this.TextBox_GroupUpdate.Text = OnlineConfig.Upload.GroupUpdateCount.ToString();
                this.TextBox_GroupDelete.Text = OnlineConfig.Upload.GroupDeleteCount.ToString();
                this.TextBox_KeywordAdd.Text = OnlineConfig.Upload.KeywordAddCount.ToString();
                this.TextBox_KeywordUpdate.Text = OnlineConfig.Upload.KeywordUpdateCount.ToString();
                this.TextBox_KeywordDelete.Text = OnlineConfig.Upload.KeywordDeleteCount.ToString();
                this.TextBox_IdeaAdd.Text = OnlineConfig.Upload.IdeaAddCount.ToString();
                this.TextBox_IdeaUpdate.Text = OnlineConfig.Upload.IdeaUpdateCount.ToString();
                this.TextBox_IdeaDelete.Text = OnlineConfig.Upload.IdeaDeleteCount.ToString();
                this.TextBox_TemplateAdd.Text = OnlineConfig.Upload.TemplateAddCount.ToString();
                this.TextBox_TemplateUpdate.Text = OnlineConfig.Upload.TemplateUpdateCount.ToString();
                this.TextBox_TemplateDelete.Text = OnlineConfig.Upload.TemplateDeleteCount.ToString();

                // A stored 0 means validation is on, and any other value, not only 1, selects the
                // ignore box. Both boxes are set each time so that exactly one shows checked; for
                // example, IgnoreValidate 1 checks CheckBox_IgnoreValidate and clears
                // CheckBox_Validate.
                if (Editor.Domain.Config.EditorConfig.IgnoreValidate == 0)
                {
                    CheckBox_Validate.IsChecked = true;
                    CheckBox_IgnoreValidate.IsChecked = false;
                }
                else
                {
                    CheckBox_Validate.IsChecked = false;
                    CheckBox_IgnoreValidate.IsChecked = true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("EditorSetting.LoadConfig出现异常：",
                    ex);
            }
        }

        /// <summary>
        /// Reads the controls back into newly constructed setting objects rather than editing the
        /// existing ones, so any property not assigned below keeps the value a fresh object starts
        /// with.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveConfig()
        {
            try
            {
                int count = 0;
                Editor.Domain.Setting.UploadSetting upSetting = new Domain.Setting.UploadSetting();
                // Text goes through MyConvert.ToInt without the range checks of
                // BtnTextBoxLostFocus. A value put in by BtnDefaultClick or LoadConfig that was
                // never focused is saved as it stands.
                count = MyConvert.ToInt(this.TextBox_API.Text);
                upSetting.APICount = count;
                count = MyConvert.ToInt(this.TextBox_PlanAdd.Text);
                upSetting.PlanAddCount = count;
                count = MyConvert.ToInt(this.TextBox_PlanUpdate.Text);
                upSetting.PlanUpdateCount = count;
                count = MyConvert.ToInt(this.TextBox_PlanDelete.Text);
                upSetting.PlanDeleteCount = count;
                count = MyConvert.ToInt(this.TextBox_GroupAdd.Text);
                upSetting.GroupAddCount = count;
                count = MyConvert.ToInt(this.TextBox_GroupUpdate.Text);
                upSetting.GroupUpdateCount = count;
                count = MyConvert.ToInt(this.TextBox_GroupDelete.Text);
                upSetting.GroupDeleteCount = count;
                count = MyConvert.ToInt(this.TextBox_KeywordAdd.Text);
                upSetting.KeywordAddCount = count;
                count = MyConvert.ToInt(this.TextBox_KeywordUpdate.Text);
                upSetting.KeywordUpdateCount = count;
                count = MyConvert.ToInt(this.TextBox_KeywordDelete.Text);
                upSetting.KeywordDeleteCount = count;
                count = MyConvert.ToInt(this.TextBox_IdeaAdd.Text);
                upSetting.IdeaAddCount = count;
                count = MyConvert.ToInt(this.TextBox_IdeaUpdate.Text);
                upSetting.IdeaUpdateCount = count;
                count = MyConvert.ToInt(this.TextBox_IdeaDelete.Text);
                upSetting.IdeaDeleteCount = count;
                count = MyConvert.ToInt(this.TextBox_TemplateAdd.Text);
                upSetting.TemplateAddCount = count;
                count = MyConvert.ToInt(this.TextBox_TemplateUpdate.Text);
                upSetting.TemplateUpdateCount = count;
                count = MyConvert.ToInt(this.TextBox_TemplateDelete.Text);
                // TemplateDelete is the only count capped here, and the cap matches its upper
                // bound of 15 in BtnTextBoxLostFocus; for example, the default "20" is saved as
                // 15. The lower bound of 1 is not applied here.
                upSetting.TemplateDeleteCount = Math.Min(count, 15);
                // The in-memory copy is replaced before persisting. If SaveUploadSetting throws,
                // OnlineConfig.Upload already holds the new values, and the catch skips the
                // validation settings below.
                OnlineConfig.Upload = upSetting;
                EditorSettingManager.SaveUploadSetting(upSetting);

                Editor.Domain.Setting.EditorConfigSetting evtSetting = new Domain.Setting.EditorConfigSetting();
                // IsChecked is a nullable bool, so an indeterminate null state counts as unchecked
                // and takes the ignore branch.
                if (CheckBox_Validate.IsChecked == true)
                {
                    // IgnoreRepeatCheck always follows IgnoreValidate in memory, but only
                    // IgnoreValidate is written to the persisted EditorConfigSetting.
                    Editor.Domain.Config.EditorConfig.IgnoreRepeatCheck = Editor.Domain.Config.EditorConfig.IgnoreValidate = 0;
                    evtSetting.IgnoreValidate = 0;
                }
                else
                {
                    Editor.Domain.Config.EditorConfig.IgnoreRepeatCheck = Editor.Domain.Config.EditorConfig.IgnoreValidate = 1;
                    evtSetting.IgnoreValidate = 1;
                }
                // Runs only after the upload settings were saved without throwing.
                EditorSettingManager.SaveEditorConfigSetting(evtSetting);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("EditorSetting.SaveConfig出现异常：", ex);
            }
        }

        /// <summary>
        /// Normalises a count box when it loses focus. Empty text becomes 0, other text goes
        /// through MyConvert.ToInt, and the value is then clamped to a floor of 1 and a per-box
        /// ceiling before being written back. For example, "250" in TextBox_PlanUpdate becomes 10,
        /// and clearing TextBox_API leaves "1".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // BindEvent attaches this handler only to TextBox instances, and the as-cast
                // relies on that.
                TextBox control = sender as TextBox;
                string name = control.Name;
                string value = control.Text;
                int count = 0;
                if (!string.IsNullOrEmpty(value))
                {
                    count = MyConvert.ToInt(value);
                }
                // Ceilings by box: API and PlanAdd 100; PlanUpdate and GroupUpdate 10; PlanDelete
                // and GroupAdd 1000; GroupDelete and KeywordAdd 5000; KeywordUpdate 10000;
                // KeywordDelete, all three Idea boxes, TemplateAdd and TemplateUpdate 3000;
                // TemplateDelete 15. A name that matches no case is written back unclamped.
                switch (name)
                {
                    case "TextBox_API":
                        {
                            if (count < 1)
                            {
                                count = 1;
                            }
                            else if (count > 100)
                            {
                                count = 100;
                            }
                            break;
                        }
                    case "TextBox_PlanAdd":
                        {
                            if (count < 1)
                            {
                                count = 1;
                            }
                            else if (count > 100)
                            {
                                count = 100;
                            }
                            break;
                        }
                    case "TextBox_PlanUpdate":
                        {
                            if (count < 1)
                            {
                                count = 1;
                            }
                            else if (count > 10)
                            {
                                count = 10;
                            }
                            break;
                        }
                    case "TextBox_PlanDelete":
                        {
                            if (count < 1)
                            {
                                count = 1;
                            }
                            else if (count > 1000)
                            {
                                count = 1000;
                            }
                            break;
                        }
                    case "TextBox_GroupAdd":
                        {
                            if (count < 1)
                            {
                                count = 1;
                            }
                            else if (count > 1000)
                            {
                                count = 1000;
                            }
                            break;
                        }
                    case "TextBox_GroupUpdate":
                        {
                            if (count < 1)
                            {
                                count = 1;
                            }
                            else if (count > 10)
                            {
                                count = 10;
                            }
                            break;
                        }
                    case "TextBox_GroupDelete":
                        {
                            if (count < 1)
                            {
                                count = 1;
                            }
                            else if (count > 5000)
                            {
                                count = 5000;
                            }
                            break;
                        }
                    case "TextBox_KeywordAdd":
                        {
                            if (count < 1)
                            {
                                count = 1;
                            }
                            else if (count > 5000)
                            {
                                count = 5000;
                            }
                            break;
                        }
                    case "TextBox_KeywordUpdate":
                        {
                            if (count < 1)
                            {
                                count = 1;
                            }
                            else if (count > 10000)
                            {
                                count = 10000;
                            }
                            break;
                        }
                    case "TextBox_KeywordDelete":
                        {
                            if (count < 1)
                            {
                                count = 1;
                            }
                            else if (count > 3000)
                            {
                                count = 3000;
                            }
                            break;
                        }
                    case "TextBox_IdeaAdd":
                        {
                            if (count < 1)
                            {
                                count = 1;
                            }
                            else if (count > 3000)
                            {
                                count = 3000;
                            }
                            break;
                        }
                    case "TextBox_IdeaUpdate":
                        {
                            if (count < 1)
                            {
                                count = 1;
                            }
                            else if (count > 3000)
                            {
                                count = 3000;
                            }
                            break;
                        }
                    case "TextBox_IdeaDelete":
                        {
                            if (count < 1)
                            {
                                count = 1;
                            }
                            else if (count > 3000)
                            {
                                count = 3000;
                            }
                            break;
                        }
                    case "TextBox_TemplateAdd":
                        {
                            if (count < 1)
                            {
                                count = 1;
                            }
                            else if (count > 3000)
                            {
                                count = 3000;
                            }
                            break;
                        }
                    case "TextBox_TemplateUpdate":
                        {
                            if (count < 1)
                            {
                                count = 1;
                            }
                            else if (count > 3000)
                            {
                                count = 3000;
                            }
                            break;
                        }
                    // Its ceiling of 15 is the same limit SaveConfig applies with Math.Min, so
                    // both paths agree on this box.
                    case "TextBox_TemplateDelete":
                        {
                            if (count < 1)
                            {
                                count = 1;
                            }
                            else if (count > 15)
                            {
                                count = 15;
                            }
                            break;
                        }
                }
                // The text is always rewritten from the number, even when nothing was clamped, so
                // the box is left holding the integer form that SaveConfig parses again.
                control.Text = count.ToString();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("EditorSetting.BtnTextBoxLostFocus出现异常：", ex);
            }
        }

        /// <summary>
        /// Restores fixed defaults in the controls only, and nothing is saved until SaveConfig
        /// runs. Setting Text in code does not raise LostFocus, so these values skip clamping;
        /// TemplateDelete's "20" is above its ceiling of 15 and is cut to 15 only on save.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnDefaultClick(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox_API.Text = "100";
                TextBox_PlanAdd.Text = "10";
                TextBox_PlanUpdate.Text = "10";
                TextBox_PlanDelete.Text = "10";
                TextBox_GroupAdd.Text = "10";
                TextBox_GroupUpdate.Text = "10";
                TextBox_GroupDelete.Text = "30";
                TextBox_KeywordAdd.Text = "10";
                TextBox_KeywordUpdate.Text = "10";
                TextBox_KeywordDelete.Text = "20";
                TextBox_IdeaAdd.Text = "10";
                TextBox_IdeaUpdate.Text = "10";
                TextBox_IdeaDelete.Text = "20";
                TextBox_TemplateAdd.Text = "20";
                TextBox_TemplateUpdate.Text = "20";
                TextBox_TemplateDelete.Text = "20";
                this.CheckBox_Validate.IsChecked = true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("EditorSetting.BtnDefaultClick出现异常：",
                    ex);
            }
        }
    }
}
