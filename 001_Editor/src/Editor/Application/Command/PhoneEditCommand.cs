/*
 * Runs a batch phone edit on the selected records as a cancellable task behind a progress dialog.
 * EditPhone logs a tracking click, gets a task from CommandManager wired to BatchEditPhoneTask,
 * and passes the key, the uuid list and the edit model to the progress bar. The task reads these
 * back by position and does the edit through BPhone. It then refreshes the center and tree views
 * and completes with true, with false, or with null for a cancel or an exception.
 */
using System;
using System.Collections.Generic;
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Pro.Common;
using Privonex.Tracking;
using EModuleCode = Privonex.Tracking.model.EModuleCode;

namespace Editor.Application.Command
{
    public class PhoneEditCommand
    {
        public static void TrackingAdd(EDataType eDataType)
        {
            TrackingManager.Click(EModuleCode.GPeditor, 175, LanguageShow.Altered + eDataType.GetAttachBinderData(), default(EDepth), "");
        }

        internal static void EditPhone(DBKey aKey, List<long> aSelectedUuid, PhoneEditModel aPhoneEdit)
        {
            TrackingAdd(EDataType.Phone);
            TaskCommand cPhoneEditCommand = CommandManager.CreateCommand(aKey, LanguageShow.UpdateTelephoneRecordDataTask,BatchEditPhoneTask, ETaskType.BatEdit);
            if (cPhoneEditCommand != null)
            {
                TaskProgressBar ProgressBar = new TaskProgressBar(cPhoneEditCommand);
                ProgressBar.ShowDialog(aKey, aSelectedUuid, aPhoneEdit);
            }
        }

        private static void BatchEditPhoneTask(TaskCommand aCommand, params object[] aParams)
        {
            try
            {
                if (aCommand.IsCancel)
                {
                    aCommand.Complate(null, null, LanguageShow.Yetstop);
                    return;
                }
                else
                {
                    DBKey tKey = aParams[0] as DBKey;
                    List<long> tSelectedUuid = aParams[1] as List<long>;
                    PhoneEditModel tEditPhone = aParams[2] as PhoneEditModel;
                    AdvEditResult tRes = new AdvEditResult();
                    tRes = BPhone.PhoneEdit(aCommand, tKey, tSelectedUuid, tEditPhone);
                    // Both views are refreshed before the result is checked, so they also update
                    // after a failed edit.
                    MainManager.ToDisplayCenter(tKey);
                    MainManager.ToDisplayTree(tKey);
                    if (tRes.Result)
                    {
                        // The result check runs only on success, after the command has been
                        // completed.
                        aCommand.Complate(true, null, LanguageShow.UpdateSuccess);
                        CheckManager.AdvEditResultCheck(tRes);
                    }
                    else
                        aCommand.Complate(false, null, LanguageShow.UpdateError);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
                aCommand.Complate(null, null, LanguageShow.UpdateManed);
            }
        }

    }
}
