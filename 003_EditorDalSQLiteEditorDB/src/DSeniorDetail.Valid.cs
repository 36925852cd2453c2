/*
 * Copies values from a JW_SeniorDetail model into named parameters of a DbCommand, choosing which
 * fields to bind from a list of column names. It also declares two commands for repeat and
 * conflict checks against a parent UUID. As part of the partial DSeniorDetail class, it relies on
 * DBasic's SetParameter overload to attach each value, so the caller's SQL text must use the same
 * "@" names the switch produces.
 */
using Editor.DalInterface.EditorDB;
using System.Data.Common;
using Editor.Domain.EditorDB;
using Editor.DalSQLite.Basic;
using System.Runtime.CompilerServices;
using System.Data.SQLite;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorDetail : DBasic, ISeniorDetail
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetParameter(DbCommand aComm, JW_SeniorDetail aModel, params string[] aColumns)
        {
            foreach (var item in aColumns)
            {
                // String switches in C# compare ordinally and are case-sensitive, so "uuid" or
                // "Id" match no case and bind nothing.
                switch (item)
                {
                    // Each case passes "@" plus the column name, together with the value from the
                    // model's matching SqlGet accessor, to DBasic's SetParameter, which attaches
                    // the value to aComm.
                    case "UUID": base.SetParameter(aComm, "@UUID", aModel.SqlGetUUID()); break;
                    case "id": base.SetParameter(aComm, "@id", aModel.SqlGetID()); break;
                    case "planUUID": base.SetParameter(aComm, "@planUUID", aModel.SqlGetPlanUUID()); break;
                    case "parentUUID": base.SetParameter(aComm, "@parentUUID", aModel.SqlGetPlanID()); break;
                    case "groupUUID": base.SetParameter(aComm, "@groupUUID", aModel.SqlGetGroupUUID()); break;
                    case "groupID": base.SetParameter(aComm, "@groupID", aModel.SqlGetGroupID()); break;
                    // The four status columns conflicts, repeat, online and local read the model's
                    // status accessors rather than its content fields.
                    case "conflicts": base.SetParameter(aComm, "@conflicts", aModel.SqlGetConflictsStatus()); break;
                    case "repeat": base.SetParameter(aComm, "@repeat", aModel.SqlGetRepeatStatus()); break;
                    case "online": base.SetParameter(aComm, "@online", aModel.SqlGetOnlineStatus()); break;
                    case "local": base.SetParameter(aComm, "@local", aModel.SqlGetLocalStatus()); break;
                    // From here, most content columns come in pairs, a value and a "Bak" copy,
                    // each read from its own accessor, so both halves of a pair must be listed
                    // when both are needed.
                    case "cTag": base.SetParameter(aComm, "@cTag", aModel.SqlGetTag()); break;
                    case "cTagBak": base.SetParameter(aComm, "@cTagBak", aModel.SqlGetTagBak()); break;
                    case "cTitle": base.SetParameter(aComm, "@cTitle", aModel.SqlGetTitle()); break;
                    case "cTitleBak": base.SetParameter(aComm, "@cTitleBak", aModel.SqlGetTitleBak()); break;
                    case "cDesc": base.SetParameter(aComm, "@cDesc", aModel.SqlGetDescText()); break;
                    case "cDescBak": base.SetParameter(aComm, "@cDescBak", aModel.SqlGetDescTextBak()); break;
                    case "cShowUrl": base.SetParameter(aComm, "@cShowUrl", aModel.SqlGetShowUrl()); break;
                    case "cShowUrlBak": base.SetParameter(aComm, "@cShowUrlBak", aModel.SqlGetShowUrlBak()); break;
                    case "cTargetUrl": base.SetParameter(aComm, "@cTargetUrl", aModel.SqlGetTargetUrl()); break;
                    case "cTargetUrlBak": base.SetParameter(aComm, "@cTargetUrlBak", aModel.SqlGetTargetUrlBak()); break;
                    case "cPicImg": base.SetParameter(aComm, "@cPicImg", aModel.SqlGetPicImg()); break;
                    case "cPicImgBak": base.SetParameter(aComm, "@cPicImgBak", aModel.SqlGetPicImgBak()); break;
                    // The c_Sp_Hn and c_Sp_HnDesn columns map to the SqlGetSubpathH1n and
                    // SqlGetSubpathH1Desn accessors, where n runs from 1 to 3.
                    case "c_Sp_H1": base.SetParameter(aComm, "@c_Sp_H1", aModel.SqlGetSubpathH11()); break;
                    case "c_Sp_H1Bak": base.SetParameter(aComm, "@c_Sp_H1Bak", aModel.SqlGetSubpathH11Bak()); break;
                    case "c_Sp_H1Des1": base.SetParameter(aComm, "@c_Sp_H1Des1", aModel.SqlGetSubpathH1Des1()); break;
                    case "c_Sp_H1Des1Bak": base.SetParameter(aComm, "@c_Sp_H1Des1Bak", aModel.SqlGetSubpathH1Des1Bak()); break;
                    case "c_Sp_H2": base.SetParameter(aComm, "@c_Sp_H2", aModel.SqlGetSubpathH12()); break;
                    case "c_Sp_H2Bak": base.SetParameter(aComm, "@c_Sp_H2Bak", aModel.SqlGetSubpathH12Bak()); break;
                    case "c_Sp_H2Des2": base.SetParameter(aComm, "@c_Sp_H2Des2", aModel.SqlGetSubpathH1Des2()); break;
                    case "c_Sp_H2Des2Bak": base.SetParameter(aComm, "@c_Sp_H2Des2Bak", aModel.SqlGetSubpathH1Des2Bak()); break;
                    case "c_Sp_H3": base.SetParameter(aComm, "@c_Sp_H3", aModel.SqlGetSubpathH13()); break;
                    case "c_Sp_H3Bak": base.SetParameter(aComm, "@c_Sp_H3Bak", aModel.SqlGetSubpathH13Bak()); break;
                    case "c_Sp_H3Des3": base.SetParameter(aComm, "@c_Sp_H3Des3", aModel.SqlGetSubpathH1Des3()); break;
                    case "c_Sp_H3Des3Bak": base.SetParameter(aComm, "@c_Sp_H3Des3Bak", aModel.SqlGetSubpathH1Des3Bak()); break;
                    // c_Bottom and c_BottomBak are filled from the SubpathUrl accessors, not from
                    // accessors named after the column.
                    case "c_Bottom": base.SetParameter(aComm, "@c_Bottom", aModel.SqlGetSubpathUrl()); break;
                    case "c_BottomBak": base.SetParameter(aComm, "@c_BottomBak", aModel.SqlGetSubpathUrlBak()); break;
                    case "cControlPause": base.SetParameter(aComm, "@cControlPause", aModel.SqlGetPause()); break;
                    case "cControlPauseBak": base.SetParameter(aComm, "@cControlPauseBak", aModel.SqlGetPauseBak()); break;
                    case "cControlRepeat": base.SetParameter(aComm, "@cControlRepeat", aModel.SqlGetRepeat()); break;
                    case "cControlRepeatBak": base.SetParameter(aComm, "@cControlRepeatBak", aModel.SqlGetRepeatBak()); break;
                    case "cReason": base.SetParameter(aComm, "@cReason", aModel.SqlGetReason()); break;
                    // In each relations pair below, the Bak case comes before the plain case, but
                    // the order of cases has no effect; only the order of aColumns sets the
                    // binding order.
                    case "cPhoneLibRelationsBak": base.SetParameter(aComm, "@cPhoneLibRelationsBak", aModel.SqlGetPhoneLibRelationsBak()); break;
                    case "cPhoneLibRelations": base.SetParameter(aComm, "@cPhoneLibRelations", aModel.SqlGetPhoneLibRelations()); break;
                    case "cAppLibRelationsBak": base.SetParameter(aComm, "@cAppLibRelationsBak", aModel.SqlGetAppLibRelationsBak()); break;
                    case "cAppLibRelations": base.SetParameter(aComm, "@cAppLibRelations", aModel.SqlGetAppLibRelations()); break;
                    case "cImageLibRelationsBak": base.SetParameter(aComm, "@cImageLibRelationsBak", aModel.SqlGetImageLibRelationsBak()); break;
                    case "cImageLibRelations": base.SetParameter(aComm, "@cImageLibRelations", aModel.SqlGetImageLibRelations()); break;
                    // lastUpdateTime is the only timestamp this method binds.
                    case "lastUpdateTime": base.SetParameter(aComm, "@lastUpdateTime", aModel.SqlGetLastUpdateTime()); break;
                }
            }
        }

        /// <summary>
        /// Ignores both aConn and aParentUUID and returns null, so callers receive no command
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID)
        {
            return null;
        }

        /// <summary>
        /// Returns null without using either argument, the same as GetRepeatValidCommand.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID)
        {
            return null;
        }
    }
}
