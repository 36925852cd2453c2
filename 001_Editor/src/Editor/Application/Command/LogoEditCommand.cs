/*
 * Runs a batch logo edit on the selected records as a cancellable task with a progress dialog.
 * EditLogo records a tracking click, asks CommandManager for a task bound to BatchEditLogoTask,
 * and hands the key, the uuid list and the edit model to the progress bar. The task reads those
 * three values back by position and applies the edit through BHighlight. It then refreshes the
 * center and tree views and reports one of three outcomes: true on success, false on failure, and
 * null on cancel or exception.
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
    public class LogoEditCommand
    {
        public static void TrackingAdd(EDataType eDataType)
        {
            TrackingManager.Click(EModuleCode.GPeditor, 174, LanguageShow.ImprovementIB + eDataType.GetAttachBinderData(), default(EDepth), "");
        }

        internal static void EditLogo(DBKey aKey, List<long> aSelectedUuid, LogoEditModel aLogoEdit)
        {
            TrackingAdd(EDataType.Highlight);
            // A null command means no task was created, and in that case nothing is shown.
            TaskCommand cLogoEditCommand = CommandManager.CreateCommand(aKey, LanguageShow.UpdatingRecordLogoDataTask,BatchEditLogoTask, ETaskType.BatEdit);
            if (cLogoEditCommand != null)
            {
                TaskProgressBar ProgressBar = new TaskProgressBar(cLogoEditCommand);
                ProgressBar.ShowDialog(aKey, aSelectedUuid, aLogoEdit);
            }
        }

        private static void BatchEditLogoTask(TaskCommand aCommand, params object[] aParams)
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
                    // Positions 0 to 2 must match the order given to ShowDialog. A value of the
                    // wrong type becomes null through the as casts.
                    DBKey tKey = aParams[0] as DBKey;
                    List<long> tSelectedUuid = aParams[1] as List<long>;
                    LogoEditModel tEditLogo = aParams[2] as LogoEditModel;
                    AdvEditResult tRes = new AdvEditResult();
                    tRes = BHighlight.LogoEdit(aCommand, tKey, tSelectedUuid, tEditLogo);
                    MainManager.ToDisplayCenter(tKey);
                    MainManager.ToDisplayTree(tKey);
                    if (tRes.Result)
                    {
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
