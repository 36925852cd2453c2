/*
 * Runs batch price edits for either groups or keywords as cancellable tasks shown behind a
 * progress dialog. Each public entry asks CommandManager for a task tied to its own worker, then
 * passes the key, the uuid list and the price model to the progress bar in that order. The workers
 * read the three values back by position and hand the change to BGroup or BKeyword. They then
 * refresh the center and tree views and complete the command with true, with false, or with null
 * when cancelled or when an exception is caught. Unlike the logo and phone edits, neither entry
 * records a tracking click.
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

namespace Editor.Application.Command
{
    public class PriceEditCommand
    {

        /// <summary>
        /// 修改分组价格
        /// </summary>
        /// <param name="aKey">key</param>
        /// <param name="aSelectedUuid">uuid</param>
        /// <param name="aPriceEdit">修改价格内容</param>
        internal static void EditPriceGroup(DBKey aKey, List<long> aSelectedUuid, PriceEditModel aPriceEdit)
        {
            TaskCommand cPriceEditCommand = CommandManager.CreateCommand(aKey, LanguageShow.UpdatingGroupPriceDataTask,BatchEditPriceGroupTask, ETaskType.BatEdit);
            // CreateCommand can return null, and then no dialog opens and the edit is skipped.
            if (cPriceEditCommand != null)
            {
                TaskProgressBar ProgressBar = new TaskProgressBar(cPriceEditCommand);
                ProgressBar.ShowDialog(aKey, aSelectedUuid, aPriceEdit);
            }
        }

        private static void BatchEditPriceGroupTask(TaskCommand aCommand, params object[] aParams)
        {
            try
            {
                // A cancel seen before any work starts completes the command with a null result
                // and the stopped message.
                if (aCommand.IsCancel)
                {
                    aCommand.Complate(null, null, LanguageShow.Yetstop);
                    return;
                }
                else
                {
                    DBKey tKey = aParams[0] as DBKey;
                    List<long> tSelectedUuid = aParams[1] as List<long>;
                    PriceEditModel tEditPrice = aParams[2] as PriceEditModel;
                    AdvEditResult tRes = new AdvEditResult();
                    // Group prices go through BGroup. The keyword path below is identical except
                    // that it calls BKeyword.
                    tRes = BGroup.PriceEdit(aCommand, tKey, tSelectedUuid, tEditPrice);

                    MainManager.ToDisplayCenter(tKey);
                    MainManager.ToDisplayTree(tKey);
                    // The views are refreshed whatever the outcome. The follow-up result check
                    // runs only when Result is true.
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
                // Any exception, including one raised while reading the parameters, is logged and
                // becomes a null completion with its own message.
                LogHelper.Log.Print.Error(e);
                aCommand.Complate(null, null, LanguageShow.UpdateManed);
            }
        }

        /// <summary>
        /// 修改关键词价格
        /// </summary>
        /// <param name="aKey">key</param>
        /// <param name="aSelectedUuid">uuid</param>
        /// <param name="aPriceEdit">修改价格内容</param>
        internal static void EditPriceKeyword(DBKey aKey, List<long> aSelectedUuid, PriceEditModel aPriceEdit)
        {
            TaskCommand cPriceEditCommand = CommandManager.CreateCommand(aKey, LanguageShow.UpdatingKeywordPriceDataTask,BatchEditPriceKeywordTask, ETaskType.BatEdit);
            if (cPriceEditCommand != null)
            {
                TaskProgressBar ProgressBar = new TaskProgressBar(cPriceEditCommand);
                ProgressBar.ShowDialog(aKey, aSelectedUuid, aPriceEdit);
            }
        }

        private static void BatchEditPriceKeywordTask(TaskCommand aCommand, params object[] aParams)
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
                    // The parameters are read in the order EditPriceKeyword passed them to
                    // ShowDialog.
                    DBKey tKey = aParams[0] as DBKey;
                    List<long> tSelectedUuid = aParams[1] as List<long>;
                    PriceEditModel tEditPrice = aParams[2] as PriceEditModel;
                    AdvEditResult tRes = new AdvEditResult();
                    tRes = BKeyword.PriceEdit(aCommand, tKey, tSelectedUuid, tEditPrice);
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
