/*
 * Copies chosen fields of a JW_SeniorIosMulti model onto a DbCommand as named parameters, and
 * supplies the repeat and conflict command members of ISeniorIosMulti for this partial class. The
 * caller passes the command, the model and the column names it wants bound. Each name selects one
 * model getter whose value goes to the base class's SetParameter under that same name. Only the
 * listed columns are bound, so one model can feed INSERT, UPDATE or WHERE clauses that use
 * different subsets. The two command methods take a connection and a parent identifier but build
 * nothing.
 */
using System;
using System.Data.Common;
using Editor.DalInterface;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;
using Editor.Domain.EditorDB;
using Pro.Common;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorIosMulti : DBasic, ISeniorIosMulti
    {
        /// <summary>
        /// Binds parameters in the order of aColumns. For example, passing "ID", "Title" calls
        /// base.SetParameter twice, first with SqlGetID() and then with SqlGetTitle(). An empty
        /// aColumns leaves the command untouched. Names are matched exactly, including case, and
        /// any unlisted name is skipped silently because the switch has no default branch.
        /// </summary>
        public void SetParameter(DbCommand aComm, JW_SeniorIosMulti aModel, params string[] aColumns)
        {
            // A name that appears twice in aColumns reaches base.SetParameter twice with the same
            // parameter name. The result then depends on how the base class handles an existing
            // parameter.
            foreach (var xColumn in aColumns)
            {
                // Each case passes the same string both as the parameter name and as the switch
                // key. A command's placeholders must therefore match these column names as the
                // base method applies them.
                switch (xColumn)
                {
                    // The identifier columns (UUID, ID, PlanUUID, PlanID, GroupUUID, GroupID) are
                    // cast to object. This makes the compiler pick the object-typed overload of
                    // base.SetParameter, whatever type the getter returns.
                    case "UUID":
                        base.SetParameter(aComm, "UUID", (object)aModel.SqlGetUUID());
                        break;
                    case "ID":
                        base.SetParameter(aComm, "ID", (object)aModel.SqlGetID());
                        break;
                    case "PlanUUID":
                        base.SetParameter(aComm, "PlanUUID", (object)aModel.SqlGetPlanUUID());
                        break;
                    case "PlanID":
                        base.SetParameter(aComm, "PlanID", (object)aModel.SqlGetPlanID());
                        break;
                    case "GroupUUID":
                        base.SetParameter(aComm, "GroupUUID", (object)aModel.SqlGetGroupUUID());
                        break;
                    case "GroupID":
                        base.SetParameter(aComm, "GroupID", (object)aModel.SqlGetGroupID());
                        break;
                    case "ConflictsStatus":
                        base.SetParameter(aComm, "ConflictsStatus", (object)aModel.SqlGetConflictsStatus());
                        break;
                    case "RepeatStatus":
                        base.SetParameter(aComm, "RepeatStatus", (object)aModel.SqlGetRepeatStatus());
                        break;
                    case "OnlineStatus":
                        base.SetParameter(aComm, "OnlineStatus", (object)aModel.SqlGetOnlineStatus());
                        break;
                    case "LocalStatus":
                        // Unlike the other status columns, LocalStatus has no object cast.
                        // Overload resolution therefore binds it to whichever base.SetParameter
                        // overload best matches SqlGetLocalStatus's return type.
                        base.SetParameter(aComm, "LocalStatus", aModel.SqlGetLocalStatus());
                        break;
                    case "Tag":
                        base.SetParameter(aComm, "Tag", (object)aModel.SqlGetTag());
                        break;
                    case "TagBak":
                        base.SetParameter(aComm, "TagBak", (object)aModel.SqlGetTagBak());
                        break;
                    // From here on, the text-like columns are passed without a cast. Each one
                    // reaches the base overload chosen by its getter's static type.
                    case "Title":
                        base.SetParameter(aComm, "Title", aModel.SqlGetTitle());
                        break;
                    case "TitleBak":
                        base.SetParameter(aComm, "TitleBak", aModel.SqlGetTitleBak());
                        break;
                    case "ShowUrl":
                        base.SetParameter(aComm, "ShowUrl", aModel.SqlGetShowUrl());
                        break;
                    case "ShowUrlBak":
                        base.SetParameter(aComm, "ShowUrlBak", aModel.SqlGetShowUrlBak());
                        break;
                    case "TargetUrl":
                        base.SetParameter(aComm, "TargetUrl", aModel.SqlGetTargetUrl());
                        break;
                    case "TargetUrlBak":
                        base.SetParameter(aComm, "TargetUrlBak", aModel.SqlGetTargetUrlBak());
                        break;
                    // The three app slots (1, 2 and 3) each bind the same kinds of columns in the
                    // same layout: name, picture and download URL, each with its Bak twin. A new
                    // slot needs all six cases to stay symmetric.
                    case "Appname1H1":
                        base.SetParameter(aComm, "Appname1H1", aModel.SqlGetAppname1H1());
                        break;
                    case "Appname1H1Bak":
                        base.SetParameter(aComm, "Appname1H1Bak", aModel.SqlGetAppname1H1Bak());
                        break;
                    case "Pic1Img":
                        base.SetParameter(aComm, "Pic1Img", aModel.SqlGetPic1Img());
                        break;
                    case "Pic1ImgBak":
                        base.SetParameter(aComm, "Pic1ImgBak", aModel.SqlGetPic1ImgBak());
                        break;
                    case "IosdownloadUrl1":
                        base.SetParameter(aComm, "IosdownloadUrl1", aModel.SqlGetIosdownloadUrl1());
                        break;
                    case "IosdownloadUrl1Bak":
                        base.SetParameter(aComm, "IosdownloadUrl1Bak", aModel.SqlGetIosdownloadUrl1Bak());
                        break;
                    case "Appname2H1":
                        base.SetParameter(aComm, "Appname2H1", aModel.SqlGetAppname2H1());
                        break;
                    case "Appname2H1Bak":
                        base.SetParameter(aComm, "Appname2H1Bak", aModel.SqlGetAppname2H1Bak());
                        break;
                    case "Pic2Img":
                        base.SetParameter(aComm, "Pic2Img", aModel.SqlGetPic2Img());
                        break;
                    case "Pic2ImgBak":
                        base.SetParameter(aComm, "Pic2ImgBak", aModel.SqlGetPic2ImgBak());
                        break;
                    case "IosdownloadUrl2":
                        base.SetParameter(aComm, "IosdownloadUrl2", aModel.SqlGetIosdownloadUrl2());
                        break;
                    case "IosdownloadUrl2Bak":
                        base.SetParameter(aComm, "IosdownloadUrl2Bak", aModel.SqlGetIosdownloadUrl2Bak());
                        break;
                    case "Appname3H1":
                        base.SetParameter(aComm, "Appname3H1", aModel.SqlGetAppname3H1());
                        break;
                    case "Appname3H1Bak":
                        base.SetParameter(aComm, "Appname3H1Bak", aModel.SqlGetAppname3H1Bak());
                        break;
                    case "Pic3Img":
                        base.SetParameter(aComm, "Pic3Img", aModel.SqlGetPic3Img());
                        break;
                    case "Pic3ImgBak":
                        base.SetParameter(aComm, "Pic3ImgBak", aModel.SqlGetPic3ImgBak());
                        break;
                    case "IosdownloadUrl3":
                        base.SetParameter(aComm, "IosdownloadUrl3", aModel.SqlGetIosdownloadUrl3());
                        break;
                    case "IosdownloadUrl3Bak":
                        base.SetParameter(aComm, "IosdownloadUrl3Bak", aModel.SqlGetIosdownloadUrl3Bak());
                        break;
                    // Pause, Repeat and their Bak columns are cast to object, like the identifier
                    // and status columns above.
                    case "Pause":
                        base.SetParameter(aComm, "Pause", (object)aModel.SqlGetPause());
                        break;
                    case "PauseBak":
                        base.SetParameter(aComm, "PauseBak", (object)aModel.SqlGetPauseBak());
                        break;
                    case "Repeat":
                        base.SetParameter(aComm, "Repeat", (object)aModel.SqlGetRepeat());
                        break;
                    case "RepeatBak":
                        base.SetParameter(aComm, "RepeatBak", (object)aModel.SqlGetRepeatBak());
                        break;
                    case "Reason":
                        base.SetParameter(aComm, "Reason", aModel.SqlGetReason());
                        break;
                    // The relation columns list the Bak case before the plain one, the reverse of
                    // the other pairs. This has no effect on binding, because the order comes from
                    // aColumns, not from the switch.
                    case "PhoneLibRelationsBak":
                        base.SetParameter(aComm, "PhoneLibRelationsBak", aModel.SqlGetPhoneLibRelationsBak());
                        break;
                    case "PhoneLibRelations":
                        base.SetParameter(aComm, "PhoneLibRelations", aModel.SqlGetPhoneLibRelations());
                        break;
                    case "AppLibRelationsBak":
                        base.SetParameter(aComm, "AppLibRelationsBak", aModel.SqlGetAppLibRelationsBak());
                        break;
                    case "AppLibRelations":
                        base.SetParameter(aComm, "AppLibRelations", aModel.SqlGetAppLibRelations());
                        break;
                    case "ImageLibRelationsBak":
                        base.SetParameter(aComm, "ImageLibRelationsBak", aModel.SqlGetImageLibRelationsBak());
                        break;
                    case "ImageLibRelations":
                        base.SetParameter(aComm, "ImageLibRelations", aModel.SqlGetImageLibRelations());
                        break;
                    // LastUpdateTime is cast to object, so its value reaches the object overload
                    // in whatever form SqlGetLastUpdateTime produces it.
                    case "LastUpdateTime":
                        base.SetParameter(aComm, "LastUpdateTime", (object)aModel.SqlGetLastUpdateTime());
                        break;
                }
            }
        }

        /// <summary>
        /// Returns null for every connection and parent identifier and never reads its arguments. A
        /// caller that uses the result must handle a null command.
        /// </summary>
        public DbCommand GetRepeatValidCommand(DbConnection aConn, Int64 aParentUUID)
        {
            return null;
        }

        /// <summary>
        /// Like GetRepeatValidCommand, this returns null regardless of aConn and aParentUUID, so no
        /// command is created or attached to the connection.
        /// </summary>
        public DbCommand GetConflictValidCommand(DbConnection aConn, Int64 aParentUUID)
        {
            return null;
        }
    }
}
