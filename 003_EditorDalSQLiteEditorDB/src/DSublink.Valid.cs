/*
 * Binds the fields of a JW_Sublink model to the parameters of a DbCommand, as one part of the
 * partial DSublink class that serves the SQLite data layer for ISublink. One overload binds every
 * column. These run from the UUID and ID keys through the plan and group links, four status
 * values, the tag, four subpath text and URL pairs, pause, repeat, reason, three library relation
 * sets and LastUpdateTime. The other overload binds only the columns a caller names. Both read
 * each value through the model's SqlGet accessor for that column and pass the column name with it
 * to the name-and-value SetParameter overload. The two validation command builders return null.
 */
using System.Data.Common;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using Editor.DalSQLite.Basic;
using Editor.DalInterface.EditorDB;
using Editor.Domain.EditorDB;
namespace Editor.DalSQLite.EditorDB
{
public partial class DSublink : DBasic, ISublink
{
/// <summary>
/// Sets one parameter for each of the 40 columns in the fixed order written below, whatever values
/// the model holds. Neither aComm nor aData is checked before use.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
public void SetParameter(DbCommand aComm, JW_Sublink aData)
{
			// Key columns come first: the sublink's own UUID and ID, then the UUID and ID of the
			// plan and group it belongs to.
			SetParameter(aComm, "UUID", aData.SqlGetUUID());
			SetParameter(aComm, "ID", aData.SqlGetID());
			SetParameter(aComm, "PlanUUID", aData.SqlGetPlanUUID());
			SetParameter(aComm, "PlanID", aData.SqlGetPlanID());
			SetParameter(aComm, "GroupUUID", aData.SqlGetGroupUUID());
			SetParameter(aComm, "GroupID", aData.SqlGetGroupID());
			// The four status columns are bound straight from the model, with no Bak partner,
			// unlike most of the columns that follow.
			SetParameter(aComm, "ConflictsStatus", aData.SqlGetConflictsStatus());
			SetParameter(aComm, "RepeatStatus", aData.SqlGetRepeatStatus());
			SetParameter(aComm, "OnlineStatus", aData.SqlGetOnlineStatus());
			SetParameter(aComm, "LocalStatus", aData.SqlGetLocalStatus());
			// From here on most values come in pairs, a current value and a Bak value. Both halves
			// are bound, so each pair's columns get the model's current and Bak values together.
			SetParameter(aComm, "Tag", aData.SqlGetTag());
			SetParameter(aComm, "TagBak", aData.SqlGetTagBak());
			// Four numbered subpath slots follow, each holding a text and a URL, and each of those
			// has its own Bak value: 16 parameters in all.
			SetParameter(aComm, "SubpathText1", aData.SqlGetSubpathText1());
			SetParameter(aComm, "SubpathText1Bak", aData.SqlGetSubpathText1Bak());
			SetParameter(aComm, "SubpathUrl1", aData.SqlGetSubpathUrl1());
			SetParameter(aComm, "SubpathUrl1Bak", aData.SqlGetSubpathUrl1Bak());
			SetParameter(aComm, "SubpathText2", aData.SqlGetSubpathText2());
			SetParameter(aComm, "SubpathText2Bak", aData.SqlGetSubpathText2Bak());
			SetParameter(aComm, "SubpathUrl2", aData.SqlGetSubpathUrl2());
			SetParameter(aComm, "SubpathUrl2Bak", aData.SqlGetSubpathUrl2Bak());
			SetParameter(aComm, "SubpathText3", aData.SqlGetSubpathText3());
			SetParameter(aComm, "SubpathText3Bak", aData.SqlGetSubpathText3Bak());
			SetParameter(aComm, "SubpathUrl3", aData.SqlGetSubpathUrl3());
			SetParameter(aComm, "SubpathUrl3Bak", aData.SqlGetSubpathUrl3Bak());
			SetParameter(aComm, "SubpathText4", aData.SqlGetSubpathText4());
			SetParameter(aComm, "SubpathText4Bak", aData.SqlGetSubpathText4Bak());
			SetParameter(aComm, "SubpathUrl4", aData.SqlGetSubpathUrl4());
			SetParameter(aComm, "SubpathUrl4Bak", aData.SqlGetSubpathUrl4Bak());
			SetParameter(aComm, "Pause", aData.SqlGetPause());
			SetParameter(aComm, "PauseBak", aData.SqlGetPauseBak());
			SetParameter(aComm, "Repeat", aData.SqlGetRepeat());
			SetParameter(aComm, "RepeatBak", aData.SqlGetRepeatBak());
			// Reason has no Bak partner, like the status columns.
			SetParameter(aComm, "Reason", aData.SqlGetReason());
			// In the three library relation pairs the Bak value is bound before the current value,
			// the reverse of the Tag, subpath, Pause and Repeat pairs above.
			SetParameter(aComm, "PhoneLibRelationsBak", aData.SqlGetPhoneLibRelationsBak());
			SetParameter(aComm, "PhoneLibRelations", aData.SqlGetPhoneLibRelations());
			SetParameter(aComm, "AppLibRelationsBak", aData.SqlGetAppLibRelationsBak());
			SetParameter(aComm, "AppLibRelations", aData.SqlGetAppLibRelations());
			SetParameter(aComm, "ImageLibRelationsBak", aData.SqlGetImageLibRelationsBak());
			SetParameter(aComm, "ImageLibRelations", aData.SqlGetImageLibRelations());
			// LastUpdateTime is the last of the 40 columns. A new column needs a line here and a
			// matching case in the overload below, or only one overload will bind it.
			SetParameter(aComm, "LastUpdateTime", aData.SqlGetLastUpdateTime());
}
/// <summary>
/// Binds only the columns named in aColumns. The parameter takes its name from the matched case
/// label, and its value comes from the same SqlGet accessor the full overload uses.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
public void SetParameter(DbCommand aComm, JW_Sublink aModel, params string[] aColumns)
{
			// Names are handled in the order given. An empty aColumns binds nothing, and a name
			// listed twice is bound twice with the same value.
			foreach (string x in aColumns)
			{
				// The string switch matches names exactly and with case. There is no default
				// branch, so an unknown name is skipped without error. For example, ("Tag", "tag",
				// "Pause") binds Tag and Pause only.
				switch (x)
				{
					// Each case label is also the parameter name it binds, so the labels are the
					// full set of names this overload accepts.
					case "UUID":
					{
						SetParameter(aComm, "UUID", aModel.SqlGetUUID());
					}
					break;
					
					case "ID":
					{
						SetParameter(aComm, "ID", aModel.SqlGetID());
					}
					break;
					
					case "PlanUUID":
					{
						SetParameter(aComm, "PlanUUID", aModel.SqlGetPlanUUID());
					}
					break;
					
					case "PlanID":
					{
						SetParameter(aComm, "PlanID", aModel.SqlGetPlanID());
					}
					break;
					
					case "GroupUUID":
					{
						SetParameter(aComm, "GroupUUID", aModel.SqlGetGroupUUID());
					}
					break;
					
					case "GroupID":
					{
						SetParameter(aComm, "GroupID", aModel.SqlGetGroupID());
					}
					break;
					
					case "ConflictsStatus":
					{
						SetParameter(aComm, "ConflictsStatus", aModel.SqlGetConflictsStatus());
					}
					break;
					
					case "RepeatStatus":
					{
						SetParameter(aComm, "RepeatStatus", aModel.SqlGetRepeatStatus());
					}
					break;
					
					case "OnlineStatus":
					{
						SetParameter(aComm, "OnlineStatus", aModel.SqlGetOnlineStatus());
					}
					break;
					
					case "LocalStatus":
					{
						SetParameter(aComm, "LocalStatus", aModel.SqlGetLocalStatus());
					}
					break;
					
					case "Tag":
					{
						SetParameter(aComm, "Tag", aModel.SqlGetTag());
					}
					break;
					
					case "TagBak":
					{
						SetParameter(aComm, "TagBak", aModel.SqlGetTagBak());
					}
					break;
					
					case "SubpathText1":
					{
						SetParameter(aComm, "SubpathText1", aModel.SqlGetSubpathText1());
					}
					break;
					
					case "SubpathText1Bak":
					{
						SetParameter(aComm, "SubpathText1Bak", aModel.SqlGetSubpathText1Bak());
					}
					break;
					
					case "SubpathUrl1":
					{
						SetParameter(aComm, "SubpathUrl1", aModel.SqlGetSubpathUrl1());
					}
					break;
					
					case "SubpathUrl1Bak":
					{
						SetParameter(aComm, "SubpathUrl1Bak", aModel.SqlGetSubpathUrl1Bak());
					}
					break;
					
					case "SubpathText2":
					{
						SetParameter(aComm, "SubpathText2", aModel.SqlGetSubpathText2());
					}
					break;
					
					case "SubpathText2Bak":
					{
						SetParameter(aComm, "SubpathText2Bak", aModel.SqlGetSubpathText2Bak());
					}
					break;
					
					case "SubpathUrl2":
					{
						SetParameter(aComm, "SubpathUrl2", aModel.SqlGetSubpathUrl2());
					}
					break;
					
					case "SubpathUrl2Bak":
					{
						SetParameter(aComm, "SubpathUrl2Bak", aModel.SqlGetSubpathUrl2Bak());
					}
					break;
					
					case "SubpathText3":
					{
						SetParameter(aComm, "SubpathText3", aModel.SqlGetSubpathText3());
					}
					break;
					
					case "SubpathText3Bak":
					{
						SetParameter(aComm, "SubpathText3Bak", aModel.SqlGetSubpathText3Bak());
					}
					break;
					
					case "SubpathUrl3":
					{
						SetParameter(aComm, "SubpathUrl3", aModel.SqlGetSubpathUrl3());
					}
					break;
					
					case "SubpathUrl3Bak":
					{
						SetParameter(aComm, "SubpathUrl3Bak", aModel.SqlGetSubpathUrl3Bak());
					}
					break;
					
					case "SubpathText4":
					{
						SetParameter(aComm, "SubpathText4", aModel.SqlGetSubpathText4());
					}
					break;
					
					case "SubpathText4Bak":
					{
						SetParameter(aComm, "SubpathText4Bak", aModel.SqlGetSubpathText4Bak());
					}
					break;
					
					case "SubpathUrl4":
					{
						SetParameter(aComm, "SubpathUrl4", aModel.SqlGetSubpathUrl4());
					}
					break;
					
					case "SubpathUrl4Bak":
					{
						SetParameter(aComm, "SubpathUrl4Bak", aModel.SqlGetSubpathUrl4Bak());
					}
					break;
					
					case "Pause":
					{
						SetParameter(aComm, "Pause", aModel.SqlGetPause());
					}
					break;
					
					case "PauseBak":
					{
						SetParameter(aComm, "PauseBak", aModel.SqlGetPauseBak());
					}
					break;
					
					case "Repeat":
					{
						SetParameter(aComm, "Repeat", aModel.SqlGetRepeat());
					}
					break;
					
					case "RepeatBak":
					{
						SetParameter(aComm, "RepeatBak", aModel.SqlGetRepeatBak());
					}
					break;
					
					case "Reason":
					{
						SetParameter(aComm, "Reason", aModel.SqlGetReason());
					}
					break;
					
					case "PhoneLibRelationsBak":
					{
						SetParameter(aComm, "PhoneLibRelationsBak", aModel.SqlGetPhoneLibRelationsBak());
					}
					break;
					
					case "PhoneLibRelations":
					{
						SetParameter(aComm, "PhoneLibRelations", aModel.SqlGetPhoneLibRelations());
					}
					break;
					
					case "AppLibRelationsBak":
					{
						SetParameter(aComm, "AppLibRelationsBak", aModel.SqlGetAppLibRelationsBak());
					}
					break;
					
					case "AppLibRelations":
					{
						SetParameter(aComm, "AppLibRelations", aModel.SqlGetAppLibRelations());
					}
					break;
					
					case "ImageLibRelationsBak":
					{
						SetParameter(aComm, "ImageLibRelationsBak", aModel.SqlGetImageLibRelationsBak());
					}
					break;
					
					case "ImageLibRelations":
					{
						SetParameter(aComm, "ImageLibRelations", aModel.SqlGetImageLibRelations());
					}
					break;
					
					// The last case ends the switch. A name that matches none of the 40 labels
					// leaves aComm unchanged for that entry.
					case "LastUpdateTime":
					{
						SetParameter(aComm, "LastUpdateTime", aModel.SqlGetLastUpdateTime());
					}
					break;
					
				}
			}
}
		
		#region 数据集验证
/// <summary>
/// Builds no command: it returns null for any connection and parent UUID, and aConn is not used.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
public DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID)
{
		// Any caller using this result must handle a null command.
		return null;
}
/// <summary>
/// Like the repeat check above, this takes a connection and parent UUID and builds no command.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID)
{
		// Null is returned for every input, so no conflict query is run through this method.
		return null;
}
#endregion

}
}
