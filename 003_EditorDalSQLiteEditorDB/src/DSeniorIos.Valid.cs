/*
 * Binds the fields of a JW_SeniorIos model to a DbCommand as parameters, either every column at
 * once or only the columns a caller names, and provides two validation-command factories. Both
 * binding methods pass each value to a three-argument SetParameter overload. That overload pairs a
 * parameter name from an enmSeniorIos value's AsString() with the model's matching SqlGet
 * accessor. The caller supplies the command and its SQL text, and these methods only add values to
 * it, so they must run before the command executes. Both validation factories return null whatever
 * they are given.
 */
using System.Data.Common;
using System.Runtime.CompilerServices;

using Editor.Domain;
using Editor.DalInterface;
using Editor.DalSQLite.Basic;
using Editor.Domain.EditorDB;
using Editor.DalInterface.Basic;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.EditorDB;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorIos : DBasic, ISeniorIos, IBasic
    {
        /// <summary>
        /// 创建参数
        /// </summary>
        /// <param name="aComm"></param>
        /// <param name="aData"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetParameter(DbCommand aComm, JW_SeniorIos aData)
        {
            // Adds one parameter per column, 38 in all, with no check on the model's values. aData
            // must not be null, because the first accessor call would throw. Use this overload
            // when the SQL text refers to every column, such as a full insert; a column added to
            // enmSeniorIos needs a line here as well as a case in the overload below.
            SetParameter(aComm, enmSeniorIos.UUID.AsString(), aData.SqlGetUUID());
            SetParameter(aComm, enmSeniorIos.ID.AsString(), aData.SqlGetID());
            SetParameter(aComm, enmSeniorIos.PlanUUID.AsString(), aData.SqlGetPlanUUID());
            SetParameter(aComm, enmSeniorIos.PlanID.AsString(), aData.SqlGetPlanID());
            SetParameter(aComm, enmSeniorIos.GroupUUID.AsString(), aData.SqlGetGroupUUID());
            SetParameter(aComm, enmSeniorIos.GroupID.AsString(), aData.SqlGetGroupID());
            // The four status columns are bound like any other value; this method does not
            // interpret or validate them.
            SetParameter(aComm, enmSeniorIos.ConflictsStatus.AsString(), aData.SqlGetConflictsStatus());
            SetParameter(aComm, enmSeniorIos.RepeatStatus.AsString(), aData.SqlGetRepeatStatus());
            SetParameter(aComm, enmSeniorIos.OnlineStatus.AsString(), aData.SqlGetOnlineStatus());
            SetParameter(aComm, enmSeniorIos.LocalStatus.AsString(), aData.SqlGetLocalStatus());
            // Each data column is followed by its Bak counterpart, and both get their own
            // parameter, so the live value and its backup are written together in one command.
            SetParameter(aComm, enmSeniorIos.Tag.AsString(), aData.SqlGetTag());
            SetParameter(aComm, enmSeniorIos.TagBak.AsString(), aData.SqlGetTagBak());
            SetParameter(aComm, enmSeniorIos.Title.AsString(), aData.SqlGetTitle());
            SetParameter(aComm, enmSeniorIos.TitleBak.AsString(), aData.SqlGetTitleBak());
            SetParameter(aComm, enmSeniorIos.AppnameH1.AsString(), aData.SqlGetAppnameH1());
            SetParameter(aComm, enmSeniorIos.AppnameH1Bak.AsString(), aData.SqlGetAppnameH1Bak());
            SetParameter(aComm, enmSeniorIos.AppdescText.AsString(), aData.SqlGetAppdescText());
            SetParameter(aComm, enmSeniorIos.AppdescTextBak.AsString(), aData.SqlGetAppdescTextBak());
            SetParameter(aComm, enmSeniorIos.ShowUrl.AsString(), aData.SqlGetShowUrl());
            SetParameter(aComm, enmSeniorIos.ShowUrlBak.AsString(), aData.SqlGetShowUrlBak());
            SetParameter(aComm, enmSeniorIos.TargetUrl.AsString(), aData.SqlGetTargetUrl());
            SetParameter(aComm, enmSeniorIos.TargetUrlBak.AsString(), aData.SqlGetTargetUrlBak());
            SetParameter(aComm, enmSeniorIos.PicImg.AsString(), aData.SqlGetPicImg());
            SetParameter(aComm, enmSeniorIos.PicImgBak.AsString(), aData.SqlGetPicImgBak());
            SetParameter(aComm, enmSeniorIos.IosdownloadUrl.AsString(), aData.SqlGetIosdownloadUrl());
            SetParameter(aComm, enmSeniorIos.IosdownloadUrlBak.AsString(), aData.SqlGetIosdownloadUrlBak());
            SetParameter(aComm, enmSeniorIos.Pause.AsString(), aData.SqlGetPause());
            SetParameter(aComm, enmSeniorIos.PauseBak.AsString(), aData.SqlGetPauseBak());
            SetParameter(aComm, enmSeniorIos.Repeat.AsString(), aData.SqlGetRepeat());
            SetParameter(aComm, enmSeniorIos.RepeatBak.AsString(), aData.SqlGetRepeatBak());
            SetParameter(aComm, enmSeniorIos.Reason.AsString(), aData.SqlGetReason());
            // The three Relations pairs list the Bak column first, unlike the pairs above; the
            // parameters are still added one by one in exactly this call order.
            SetParameter(aComm, enmSeniorIos.PhoneLibRelationsBak.AsString(), aData.SqlGetPhoneLibRelationsBak());
            SetParameter(aComm, enmSeniorIos.PhoneLibRelations.AsString(), aData.SqlGetPhoneLibRelations());
            SetParameter(aComm, enmSeniorIos.AppLibRelationsBak.AsString(), aData.SqlGetAppLibRelationsBak());
            SetParameter(aComm, enmSeniorIos.AppLibRelations.AsString(), aData.SqlGetAppLibRelations());
            SetParameter(aComm, enmSeniorIos.ImageLibRelationsBak.AsString(), aData.SqlGetImageLibRelationsBak());
            SetParameter(aComm, enmSeniorIos.ImageLibRelations.AsString(), aData.SqlGetImageLibRelations());
            // LastUpdateTime is bound from whatever value the model already holds; nothing here
            // sets or refreshes it.
            SetParameter(aComm, enmSeniorIos.LastUpdateTime.AsString(), aData.SqlGetLastUpdateTime());
        }

        /// <summary>
        /// 创建参数
        /// </summary>
        /// <param name="aComm"></param>
        /// <param name="aModel"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetParameter(DbCommand aComm, JW_SeniorIos aModel, params string[] aColumns)
        {
            // Walks the requested column names in the caller's order and adds parameters only for
            // those. An empty array adds nothing. Passing null explicitly as the array throws
            // NullReferenceException in foreach. A name given twice calls the helper twice for
            // that column.
            foreach (string aCol in aColumns)
            {
                // Matching is exact and case-sensitive, and the switch has no default, so an
                // unknown name is skipped silently. For example, passing "Title", "TitleBak" binds
                // two parameters, while "title" binds none.
                switch (aCol)
                {
                    // Each case label is a literal string that is compared with the caller's
                    // input, while the parameter name comes from AsString(). The two are
                    // independent, so renaming an enum member does not change which label matches.
                    case "UUID":
                        SetParameter(aComm, enmSeniorIos.UUID.AsString(), aModel.SqlGetUUID());
                        break;
                    case "ID":
                        SetParameter(aComm, enmSeniorIos.ID.AsString(), aModel.SqlGetID());
                        break;
                    case "PlanUUID":
                        SetParameter(aComm, enmSeniorIos.PlanUUID.AsString(), aModel.SqlGetPlanUUID());
                        break;
                    case "PlanID":
                        SetParameter(aComm, enmSeniorIos.PlanID.AsString(), aModel.SqlGetPlanID());
                        break;
                    case "GroupUUID":
                        SetParameter(aComm, enmSeniorIos.GroupUUID.AsString(), aModel.SqlGetGroupUUID());
                        break;
                    case "GroupID":
                        SetParameter(aComm, enmSeniorIos.GroupID.AsString(), aModel.SqlGetGroupID());
                        break;
                    case "ConflictsStatus":
                        SetParameter(aComm, enmSeniorIos.ConflictsStatus.AsString(), aModel.SqlGetConflictsStatus());
                        break;
                    case "RepeatStatus":
                        SetParameter(aComm, enmSeniorIos.RepeatStatus.AsString(), aModel.SqlGetRepeatStatus());
                        break;
                    case "OnlineStatus":
                        SetParameter(aComm, enmSeniorIos.OnlineStatus.AsString(), aModel.SqlGetOnlineStatus());
                        break;
                    case "LocalStatus":
                        SetParameter(aComm, enmSeniorIos.LocalStatus.AsString(), aModel.SqlGetLocalStatus());
                        break;
                    case "Tag":
                        SetParameter(aComm, enmSeniorIos.Tag.AsString(), aModel.SqlGetTag());
                        break;
                    case "TagBak":
                        SetParameter(aComm, enmSeniorIos.TagBak.AsString(), aModel.SqlGetTagBak());
                        break;
                    case "Title":
                        SetParameter(aComm, enmSeniorIos.Title.AsString(), aModel.SqlGetTitle());
                        break;
                    case "TitleBak":
                        SetParameter(aComm, enmSeniorIos.TitleBak.AsString(), aModel.SqlGetTitleBak());
                        break;
                    case "AppnameH1":
                        SetParameter(aComm, enmSeniorIos.AppnameH1.AsString(), aModel.SqlGetAppnameH1());
                        break;
                    case "AppnameH1Bak":
                        SetParameter(aComm, enmSeniorIos.AppnameH1Bak.AsString(), aModel.SqlGetAppnameH1Bak());
                        break;
                    case "AppdescText":
                        SetParameter(aComm, enmSeniorIos.AppdescText.AsString(), aModel.SqlGetAppdescText());
                        break;
                    case "AppdescTextBak":
                        SetParameter(aComm, enmSeniorIos.AppdescTextBak.AsString(), aModel.SqlGetAppdescTextBak());
                        break;
                    case "ShowUrl":
                        SetParameter(aComm, enmSeniorIos.ShowUrl.AsString(), aModel.SqlGetShowUrl());
                        break;
                    case "ShowUrlBak":
                        SetParameter(aComm, enmSeniorIos.ShowUrlBak.AsString(), aModel.SqlGetShowUrlBak());
                        break;
                    case "TargetUrl":
                        SetParameter(aComm, enmSeniorIos.TargetUrl.AsString(), aModel.SqlGetTargetUrl());
                        break;
                    case "TargetUrlBak":
                        SetParameter(aComm, enmSeniorIos.TargetUrlBak.AsString(), aModel.SqlGetTargetUrlBak());
                        break;
                    case "PicImg":
                        SetParameter(aComm, enmSeniorIos.PicImg.AsString(), aModel.SqlGetPicImg());
                        break;
                    case "PicImgBak":
                        SetParameter(aComm, enmSeniorIos.PicImgBak.AsString(), aModel.SqlGetPicImgBak());
                        break;
                    case "IosdownloadUrl":
                        SetParameter(aComm, enmSeniorIos.IosdownloadUrl.AsString(), aModel.SqlGetIosdownloadUrl());
                        break;
                    case "IosdownloadUrlBak":
                        SetParameter(aComm, enmSeniorIos.IosdownloadUrlBak.AsString(), aModel.SqlGetIosdownloadUrlBak());
                        break;
                    case "Pause":
                        SetParameter(aComm, enmSeniorIos.Pause.AsString(), aModel.SqlGetPause());
                        break;
                    case "PauseBak":
                        SetParameter(aComm, enmSeniorIos.PauseBak.AsString(), aModel.SqlGetPauseBak());
                        break;
                    case "Repeat":
                        SetParameter(aComm, enmSeniorIos.Repeat.AsString(), aModel.SqlGetRepeat());
                        break;
                    case "RepeatBak":
                        SetParameter(aComm, enmSeniorIos.RepeatBak.AsString(), aModel.SqlGetRepeatBak());
                        break;
                    case "Reason":
                        SetParameter(aComm, enmSeniorIos.Reason.AsString(), aModel.SqlGetReason());
                        break;
                    case "PhoneLibRelationsBak":
                        SetParameter(aComm, enmSeniorIos.PhoneLibRelationsBak.AsString(), aModel.SqlGetPhoneLibRelationsBak());
                        break;
                    case "PhoneLibRelations":
                        SetParameter(aComm, enmSeniorIos.PhoneLibRelations.AsString(), aModel.SqlGetPhoneLibRelations());
                        break;
                    case "AppLibRelationsBak":
                        SetParameter(aComm, enmSeniorIos.AppLibRelationsBak.AsString(), aModel.SqlGetAppLibRelationsBak());
                        break;
                    case "AppLibRelations":
                        SetParameter(aComm, enmSeniorIos.AppLibRelations.AsString(), aModel.SqlGetAppLibRelations());
                        break;
                    case "ImageLibRelationsBak":
                        SetParameter(aComm, enmSeniorIos.ImageLibRelationsBak.AsString(), aModel.SqlGetImageLibRelationsBak());
                        break;
                    case "ImageLibRelations":
                        SetParameter(aComm, enmSeniorIos.ImageLibRelations.AsString(), aModel.SqlGetImageLibRelations());
                        break;
                    // The final case; any column added to enmSeniorIos also needs a case here, or
                    // it is silently skipped for partial binds.
                    case "LastUpdateTime":
                        SetParameter(aComm, enmSeniorIos.LastUpdateTime.AsString(), aModel.SqlGetLastUpdateTime());
                        break;
                }
            }
        }

    
        #region 其他查询

        /// <summary>
        /// NoInlining keeps this method out of the JIT's inlining, so it stays a separate frame in
        /// stack traces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID)
        {
            // Returns null for every connection and UUID; nothing is opened or built from aConn or
            // aParentUUID, so callers receive no command to execute.
            return null;
        }
        /// <summary>
        /// Has the same signature and attribute as the repeat variant, taking a connection and a
        /// parent UUID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID)
        {
            // Returns null regardless of arguments, exactly like GetRepeatValidCommand; a caller
            // that executes the result without a null check will throw.
            return null;
        }
        
        #endregion
    }
}
