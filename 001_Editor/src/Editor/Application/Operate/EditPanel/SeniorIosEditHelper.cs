/*
 * Binds the senior iOS creative edit panel to the grid's selection. The six text boxes and the
 * picture item share one handler, and the pause combo has its own. ToLoadData takes the selected
 * uuids and, when exactly one is selected, its record. It then fills the controls on the control's
 * thread while mLoading is set, so those writes are not sent as edits. Any later change goes
 * through EditCommand.SeniorIos_Edit as one edit of every selected uuid, under the key of the last
 * load.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Editor.Application.Command;
using Editor.Application.CustomControls.SyteNor;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Pro.Common;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// The senior iOS edit panel: shows the creative selected in the grid and sends each change, as
    /// IosEditHelper does for its panel, through EditCommand.SeniorIos_Edit with the box's Tag as the
    /// column. With several creatives selected the boxes start empty and a change goes to all.
    /// </summary>
    public class SeniorIosEditHelper
    {
        private SeniorIosEdit mControl;
        private DBKey mKey;
        private List<long> mSelectedUuid = new List<long>();
        private MSeniorIos mModel;
        /// <summary>
        /// Set only while the load lambda writes the controls; the handlers ignore changes while it
        /// is true.
        /// </summary>
        private bool mLoading;
        /// <summary>
        /// Supplied by the owner; left null, every load sees no selection and the panel stays
        /// disabled.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;

        public SeniorIosEditHelper(SeniorIosEdit aControl)
        {
            try
            {
                mControl = aControl;
                foreach (EditorTextBox lBox in new[] { mControl.TextBox_Title, mControl.TextBox_AppnameH1, mControl.TextBox_AppdescText, mControl.TextBox_TargetUrl, mControl.TextBox_ShowUrl, mControl.TextBox_IosdownloadUrl })
                {
                    // Each call reads the current mKey, so the key of the most recent load is
                    // used.
                    lBox.GetDBKey = () => mKey;
                    lBox.ValueChanged = Edit_Generic;
                }
                // The picture item reports its changes through the same handler as the text boxes,
                // so its Tag also names the column.
                mControl.ImageItem_PicImg.GetDBKey = () => mKey;
                mControl.ImageItem_PicImg.ValueChanged = Edit_Generic;
                mControl.ComboBox_Pause.SelectedValuePath = "Value";
                mControl.ComboBox_Pause.DisplayMemberPath = "Text";
                mControl.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
                mControl.ComboBox_Pause.SelectionChanged += ComboBox_Pause_SelectionChanged;
                mControl.IsEnabled = false;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Shows the creatives selected under aKey; a null key clears and disables the panel.
        /// </summary>
        public void ToLoadData(DBKey aKey)
        {
            try
            {
                mKey = aKey;
                // A null key or a null list both give an empty selection, which disables the panel
                // and stops every handler from editing.
                mSelectedUuid = (aKey != null && GetSelectedUuid != null ? GetSelectedUuid() : null) ?? new List<long>();
                // Only a single selection loads a record; with three selected, for example, mModel
                // is null and the controls start empty, while an edit still reaches all three.
                mModel = mSelectedUuid.Count == 1 ? BSeniorIos.GetByIndex(aKey, mSelectedUuid[0]) : null;
                InvokeHelper.Invoke(mControl, () =>
                {
                    mLoading = true;
                    mControl.IsEnabled = mSelectedUuid.Count > 0;
                    mControl.Record_Error.ErrorSource = new List<string>();
                    mControl.TextBox_Title.Text = mModel != null ? mModel.Title : "";
                    mControl.TextBox_AppnameH1.Text = mModel != null ? mModel.AppnameH1 : "";
                    mControl.TextBox_AppdescText.Text = mModel != null ? mModel.AppdescText : "";
                    mControl.TextBox_TargetUrl.Text = mModel != null ? mModel.TargetUrl : "";
                    mControl.TextBox_ShowUrl.Text = mModel != null ? mModel.ShowUrl : "";
                    mControl.TextBox_IosdownloadUrl.Text = mModel != null ? mModel.IosdownloadUrl : "";
                    if (mModel != null)
                    {
                        // The picture is set by an async call, so it may appear after mLoading is
                        // cleared.
                        mControl.ImageItem_PicImg.SetImagePathAsyn(mModel.PicImg);
                    }
                    else
                    {
                        // With no record, or several selected, the old picture is cleared so it is
                        // not shown for a different selection.
                        mControl.ImageItem_PicImg.ClearImagePath();
                    }
                    mControl.Label_Status.Content = mModel != null ? mModel.OnlineStatus.GetAttachBinderData() : "";
                    // The cast to object lets the null branch share a type and clear the
                    // selection.
                    mControl.ComboBox_Pause.SelectedValue = mModel != null ? (object)mModel.Pause : null;
                    mLoading = false;
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Edit_Generic(object aTag, string aValue)
        {
            if (!mLoading && mKey != null && mSelectedUuid.Count > 0)
            {
                EditCommand.SeniorIos_Edit(mKey, mSelectedUuid, aTag as string, aValue);
            }
        }

        private void ComboBox_Pause_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CommonControlItem lItem = mControl.ComboBox_Pause.SelectedItem as CommonControlItem;
            if (!mLoading && lItem != null && mKey != null && mSelectedUuid.Count > 0)
            {
                // The column is the fixed name Pause and the value is the chosen EPause, not a
                // string.
                EditCommand.SeniorIos_Edit(mKey, mSelectedUuid, "Pause", (EPause)lItem.Value);
            }
        }
    }
}
