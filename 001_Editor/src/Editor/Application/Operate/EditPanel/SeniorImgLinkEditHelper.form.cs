/*
 * Writes the panel's display state for the edit helper: the error list, an empty panel, a
 * multi-selection panel with placeholders, a single record's fields, and focus. Each method makes
 * its control writes inside InvokeHelper.Invoke on the bound panel. CoreUpdateTitleAndFile chooses
 * among these by selection count, and ToClear pairs ClearControlData with an empty error list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Editor.Domain.Error;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Pro.Common;
using Editor.Domain.CommEnum;
using System.Windows.Controls;
using System.Windows.Input;

namespace Editor.Application.Operate.EditPanel
{
    public partial class SeniorImgLinkEditHelper
    {
        #region 控制显示数据 - TitleText/FilePath/状态栏

        /// <summary>
        /// Collects messages from the conflict and repeat codes (zero means none).
        /// A null model shows an empty list, as in multi-selection
        /// mode.
        /// </summary>
        void DisplayOnlineStatusErrorMessage(MSeniorImgLink aModel)
        {
            try
            {
                if (aModel != null)
                {
                    // Conflict messages come before repeat messages in the list.
                    List<string> errors = new List<string>();
                    if (aModel.ConflictsStatus != 0)
                    {
                        errors.Add(ErrorManager.GetValidationResult(aModel.ConflictsStatus).Message);
                    }
                    if (aModel.RepeatStatus != 0)
                    {
                        errors.Add(ErrorManager.GetValidationResult(aModel.RepeatStatus).Message);
                    }
                    // LocalStatus is the row's edit state (EditLocalStatus), not error codes: no local
                    // error list is stored, so this adds none.
                    List<LocalStatusModel> tLocalStatus = new List<LocalStatusModel>();
                    if (tLocalStatus != null && tLocalStatus.Count > 0)
                    {
                        foreach (var item in tLocalStatus)
                        {
                            errors.Add(ErrorManager.GetValidationResult(item.ErrorCode).Message);
                        }
                    }
                    // The built list replaces the control's error source as a whole.
                    InvokeHelper.Invoke(this.BindingPanel, () =>
                    {
                        BindingPanel.Record_Error.ErrorSource = errors;
                    });
                }
                else
                {
                    InvokeHelper.Invoke(this.BindingPanel, () =>
                    {
                        BindingPanel.Record_Error.ErrorSource = new List<string>();
                    });
                }
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        /// <summary>
        /// Empties every field, its placeholder, the status label and the Pause selection.
        /// ComboBox_Pause_SelectionChanged skips the null Pause selection. ToClear has already
        /// nulled DBKey, so EditCheck rejects any change events these writes raise.
        /// </summary>
        public void ClearControlData()
        {
            try
            {
                InvokeHelper.Invoke(this.BindingPanel, () =>
                {
                    BindingPanel.TextBox_Title.Text = "";
                    BindingPanel.TextBox_DescText.Text = "";
                    BindingPanel.TextBox_TargetUrl.Text = "";
                    BindingPanel.TextBox_ShowUrl.Text = "";
                    // The image field is cleared through its own method instead of a Text
                    // property.
                    BindingPanel.ImageItem_PicImg.ClearImagePath();
                    BindingPanel.TextBox_SubpathText1.Text = "";
                    BindingPanel.TextBox_SubpathUrl1.Text = "";
                    BindingPanel.TextBox_SubpathText2.Text = "";
                    BindingPanel.TextBox_SubpathUrl2.Text = "";

                    BindingPanel.TextBox_Title.DefaultText = "";
                    BindingPanel.TextBox_DescText.DefaultText = "";
                    BindingPanel.TextBox_TargetUrl.DefaultText = "";
                    BindingPanel.TextBox_ShowUrl.DefaultText = "";
                    BindingPanel.TextBox_SubpathText1.DefaultText = "";
                    BindingPanel.TextBox_SubpathUrl1.DefaultText = "";
                    BindingPanel.TextBox_SubpathText2.DefaultText = "";
                    BindingPanel.TextBox_SubpathUrl2.DefaultText = "";

                    BindingPanel.Label_Status.Content = "";
                    BindingPanel.ComboBox_Pause.SelectedItem = null;
                });

            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        /// <summary>
        /// Same as ClearControlData, except that the placeholders and the status label show
        /// DeleaultText. The fields stay empty because no single value is shown for several
        /// records.
        /// </summary>
        public void SetControlMulti()
        {
            try
            {
                InvokeHelper.Invoke(this.BindingPanel, () =>
                {
                    BindingPanel.TextBox_Title.Text = "";
                    BindingPanel.TextBox_DescText.Text = "";
                    BindingPanel.TextBox_TargetUrl.Text = "";
                    BindingPanel.TextBox_ShowUrl.Text = "";
                    BindingPanel.ImageItem_PicImg.ClearImagePath();
                    BindingPanel.TextBox_SubpathText1.Text = "";
                    BindingPanel.TextBox_SubpathUrl1.Text = "";
                    BindingPanel.TextBox_SubpathText2.Text = "";
                    BindingPanel.TextBox_SubpathUrl2.Text = "";

                    BindingPanel.TextBox_Title.DefaultText = DeleaultText;
                    BindingPanel.TextBox_DescText.DefaultText = DeleaultText;
                    BindingPanel.TextBox_TargetUrl.DefaultText = DeleaultText;
                    BindingPanel.TextBox_ShowUrl.DefaultText = DeleaultText;
                    BindingPanel.TextBox_SubpathText1.DefaultText = DeleaultText;
                    BindingPanel.TextBox_SubpathUrl1.DefaultText = DeleaultText;
                    BindingPanel.TextBox_SubpathText2.DefaultText = DeleaultText;
                    BindingPanel.TextBox_SubpathUrl2.DefaultText = DeleaultText;

                    BindingPanel.Label_Status.Content = DeleaultText;
                    // Pause is left unselected, so the SelectionChanged handler skips it and no
                    // Pause edit is sent until the user picks a value.
                    BindingPanel.ComboBox_Pause.SelectedItem = null;
                });
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        /// <summary>
        /// Fills the controls from aTarget, writing a field only when aSource is null or holds a
        /// different value. For example, after record A with Title "x", loading record B that is
        /// also titled "x" leaves the Title box as it is and rewrites only the fields that differ.
        /// </summary>
        private void SetControl(MSeniorImgLink aSource, MSeniorImgLink aTarget)
        {
            try
            {
                InvokeHelper.Invoke(this.BindingPanel, () =>
                {
                    try
                    {
                        // Multi placeholders are removed first, since the previous display may
                        // have come from SetControlMulti.
                        BindingPanel.TextBox_Title.DefaultText = "";
                        BindingPanel.TextBox_DescText.DefaultText = "";
                        BindingPanel.TextBox_TargetUrl.DefaultText = "";
                        BindingPanel.TextBox_ShowUrl.DefaultText = "";
                        BindingPanel.TextBox_SubpathText1.DefaultText = "";
                        BindingPanel.TextBox_SubpathUrl1.DefaultText = "";
                        BindingPanel.TextBox_SubpathText2.DefaultText = "";
                        BindingPanel.TextBox_SubpathUrl2.DefaultText = "";

                        if (aSource == null || aSource.Title != aTarget.Title)
                        {
                            BindingPanel.TextBox_Title.Text = aTarget.Title;
                        }
                        if (aSource == null || aSource.DescText != aTarget.DescText)
                        {
                            BindingPanel.TextBox_DescText.Text = aTarget.DescText;
                        }
                        if (aSource == null || aSource.TargetUrl != aTarget.TargetUrl)
                        {
                            BindingPanel.TextBox_TargetUrl.Text = aTarget.TargetUrl;
                        }
                        if (aSource == null || aSource.ShowUrl != aTarget.ShowUrl)
                        {
                            BindingPanel.TextBox_ShowUrl.Text = aTarget.ShowUrl;
                        }
                        if (aSource == null || aSource.PicImg != aTarget.PicImg)
                        {
                            // The image path is handed to the image control's asynchronous setter
                            // instead of a Text property.
                            BindingPanel.ImageItem_PicImg.SetImagePathAsyn(aTarget.PicImg);
                        }                    
                        if (aSource == null || aSource.SubpathText1 != aTarget.SubpathText1)
                        {
                            BindingPanel.TextBox_SubpathText1.Text = aTarget.SubpathText1;
                        }
                        if (aSource == null || aSource.SubpathUrl1 != aTarget.SubpathUrl1)
                        {
                            BindingPanel.TextBox_SubpathUrl1.Text = aTarget.SubpathUrl1;
                        }
                        if (aSource == null || aSource.SubpathText2 != aTarget.SubpathText2)
                        {
                            BindingPanel.TextBox_SubpathText2.Text = aTarget.SubpathText2;
                        }
                        if (aSource == null || aSource.SubpathUrl2 != aTarget.SubpathUrl2)
                        {
                            BindingPanel.TextBox_SubpathUrl2.Text = aTarget.SubpathUrl2;
                        }

                        if (aSource == null || aSource.OnlineStatus != aTarget.OnlineStatus)
                        {
                            // The status label shows what GetAttachBinderData returns for
                            // OnlineStatus.
                            BindingPanel.Label_Status.Content = aTarget.OnlineStatus.GetAttachBinderData();
                        }
                        // The Pause item is found by comparing both values as int; if none
                        // matches, the current selection stays.
                        if (aSource == null || aSource.Pause != aTarget.Pause)
                        {
                            foreach (CommonControlItem item in BindingPanel.ComboBox_Pause.ItemsSource)
                            {
                                if ((int)item.Value == (int)aTarget.Pause)
                                {
                                    BindingPanel.ComboBox_Pause.SelectedItem = item;
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception e2)
                    {
                        // This inner catch logs failures raised while the delegate runs, under its
                        // own tag.
                        LogHelper.Log.Print.Error("WF" + ".SetOldControl", e2);
                    }
                });
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        /// <summary>
        /// Walks up from aElement's parent to the first focusable ancestor and makes it the focused
        /// element of aElement's focus scope. If no ancestor is focusable, the loop ends at null,
        /// and null is set as the scope's focused element.
        /// </summary>
        private void MoveFocus(FrameworkElement aElement)
        {
            // There is no try here; exceptions reach the caller's handler, as in
            // BindingPanel_MouseLeftButtonDown.
            if (this.BindingPanel != null)
            {
                InvokeHelper.Invoke(this.BindingPanel, () =>
                {
                    FrameworkElement tParent = (FrameworkElement)aElement.Parent;
                    while (tParent != null && !tParent.Focusable)
                    {
                        tParent = (FrameworkElement)tParent.Parent;
                    }
                    FocusManager.SetFocusedElement(FocusManager.GetFocusScope(aElement), tParent);
                });
            }
        }

        #endregion
        
    }
}
