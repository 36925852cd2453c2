/*
 * Binds the fields of a JW_Android model to the named parameters of a DbCommand so the SQLite data
 * layer can run its statements for that model. One SetParameter overload binds every column, and
 * the other binds only the column names the caller lists, so a statement that touches a subset of
 * columns gets just those values. Each value is read through the model's SqlGet accessor for that
 * column and handed to a three-argument SetParameter that takes the command, the parameter name
 * and the value. The two valid-command methods return null for any connection and parent UUID they
 * receive.
 */
using Pro.Common;
using System.Data.Common;
using System.Runtime.CompilerServices;
using Editor.Domain.EditorDB;
using Editor.DalInterface.Basic;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DAndroid : DBasic, IAndroid, IBasic
    {
		/// <summary>
		/// Binds all 36 columns of aData to aComm, one call per column. Use it when the command
		/// text names every column, as a full-row statement would. Each name string here must match
		/// the parameter placeholder used in aComm's command text. NoInlining stops the JIT from
		/// inlining this method, so it always keeps its own stack frame.
		/// </summary>
		[MethodImplAttribute ( MethodImplOptions.NoInlining )]
		public void SetParameter(DbCommand aComm, JW_Android aData)
		{
			// The identity columns come first: UUID and ID for the row, then the PlanUUID/PlanID
			// and GroupUUID/GroupID pairs that link it to its plan and group.
			SetParameter(aComm, "UUID", aData.SqlGetUUID() );
			SetParameter(aComm, "ID", aData.SqlGetID() );
			SetParameter(aComm, "PlanUUID", aData.SqlGetPlanUUID() );
			SetParameter(aComm, "PlanID", aData.SqlGetPlanID() );
			SetParameter(aComm, "GroupUUID", aData.SqlGetGroupUUID() );
			SetParameter(aComm, "GroupID", aData.SqlGetGroupID() );
			// The four status columns are bound one after another, before the content columns, and
			// each takes the value of its own SqlGet accessor.
			SetParameter(aComm, "ConflictsStatus", aData.SqlGetConflictsStatus() );
			SetParameter(aComm, "RepeatStatus", aData.SqlGetRepeatStatus() );
			SetParameter(aComm, "OnlineStatus", aData.SqlGetOnlineStatus() );
			SetParameter(aComm, "LocalStatus", aData.SqlGetLocalStatus() );
			// From here on most content columns come in pairs with a Bak partner. Each half of a
			// pair is a separate parameter read from a separate accessor, so the two values travel
			// independently and neither is derived from the other.
			SetParameter(aComm, "Tag", aData.SqlGetTag() );
			SetParameter(aComm, "TagBak", aData.SqlGetTagBak() );
			SetParameter(aComm, "AppnameH1", aData.SqlGetAppnameH1() );
			SetParameter(aComm, "AppnameH1Bak", aData.SqlGetAppnameH1Bak() );
			SetParameter(aComm, "PicImg", aData.SqlGetPicImg() );
			SetParameter(aComm, "PicImgBak", aData.SqlGetPicImgBak() );
			SetParameter(aComm, "AndroiddownloadUrl", aData.SqlGetAndroiddownloadUrl() );
			SetParameter(aComm, "AndroiddownloadUrlBak", aData.SqlGetAndroiddownloadUrlBak() );
			SetParameter(aComm, "AndroiddetailUrl", aData.SqlGetAndroiddetailUrl() );
			SetParameter(aComm, "AndroiddetailUrlBak", aData.SqlGetAndroiddetailUrlBak() );
			SetParameter(aComm, "PackageNameH1", aData.SqlGetPackageNameH1() );
			SetParameter(aComm, "PackageNameH1Bak", aData.SqlGetPackageNameH1Bak() );
			SetParameter(aComm, "PackageVersionH1", aData.SqlGetPackageVersionH1() );
			SetParameter(aComm, "PackageVersionH1Bak", aData.SqlGetPackageVersionH1Bak() );
			SetParameter(aComm, "Pause", aData.SqlGetPause() );
			SetParameter(aComm, "PauseBak", aData.SqlGetPauseBak() );
			SetParameter(aComm, "Repeat", aData.SqlGetRepeat() );
			SetParameter(aComm, "RepeatBak", aData.SqlGetRepeatBak() );
			// The three relation columns and their Bak partners are bound like any other column,
			// with whatever value their accessors return.
			SetParameter(aComm, "ImageLibRelations", aData.SqlGetImageLibRelations() );
			SetParameter(aComm, "ImageLibRelationsBak", aData.SqlGetImageLibRelationsBak() );
			SetParameter(aComm, "AppLibRelations", aData.SqlGetAppLibRelations() );
			SetParameter(aComm, "AppLibRelationsBak", aData.SqlGetAppLibRelationsBak() );
			SetParameter(aComm, "PhoneLibRelations", aData.SqlGetPhoneLibRelations() );
			SetParameter(aComm, "PhoneLibRelationsBak", aData.SqlGetPhoneLibRelationsBak() );
			// Reason and LastUpdateTime have no Bak partner, so they are bound once each to close
			// the list.
			SetParameter(aComm, "Reason", aData.SqlGetReason() );
			SetParameter(aComm, "LastUpdateTime", aData.SqlGetLastUpdateTime() );
		}
		
		/// <summary>
		/// Binds only the columns named in aColumns, in the order given. For example,
		/// SetParameter(cmd, model, "Tag", "Reason") makes exactly two calls, one binding Tag and
		/// one binding Reason, and leaves every other parameter of cmd alone. A name listed twice
		/// is bound twice.
		/// </summary>
		[MethodImplAttribute ( MethodImplOptions.NoInlining )]
		public void SetParameter(DbCommand aComm ,JW_Android aModel, params string[] aColumns)
		{
			// An empty aColumns array makes no calls. A null array, passed explicitly in place of
			// the params list, makes the foreach throw NullReferenceException.
			foreach( var s in aColumns )
			{
				// Matching is an exact, case-sensitive string comparison, so "uuid" matches
				// nothing. A name that matches no case, or a null entry, falls out of the switch
				// without binding anything or raising an error, and the loop moves to the next
				// name.
				switch(s)
				{
                    // Every case binds the parameter whose name equals the matched string, so the
                    // column name in aColumns and the parameter name in the command text must be
                    // the same.
                    case "UUID":
                    {
						SetParameter(aComm, "UUID", aModel.SqlGetUUID() );
                        // Here continue ends this case and starts the next loop pass. It has the
                        // same effect that break would have, because nothing follows the switch
                        // inside the loop.
                        continue ;
                    }
                    case "ID":
                    {
						SetParameter(aComm, "ID", aModel.SqlGetID() );
                        continue ;
                    }
                    case "PlanUUID":
                    {
						SetParameter(aComm, "PlanUUID", aModel.SqlGetPlanUUID() );
                        continue ;
                    }
                    case "PlanID":
                    {
						SetParameter(aComm, "PlanID", aModel.SqlGetPlanID() );
                        continue ;
                    }
                    case "GroupUUID":
                    {
						SetParameter(aComm, "GroupUUID", aModel.SqlGetGroupUUID() );
                        continue ;
                    }
                    case "GroupID":
                    {
						SetParameter(aComm, "GroupID", aModel.SqlGetGroupID() );
                        continue ;
                    }
                    case "ConflictsStatus":
                    {
						SetParameter(aComm, "ConflictsStatus", aModel.SqlGetConflictsStatus() );
                        continue ;
                    }
                    case "RepeatStatus":
                    {
						SetParameter(aComm, "RepeatStatus", aModel.SqlGetRepeatStatus() );
                        continue ;
                    }
                    case "OnlineStatus":
                    {
						SetParameter(aComm, "OnlineStatus", aModel.SqlGetOnlineStatus() );
                        continue ;
                    }
                    case "LocalStatus":
                    {
						SetParameter(aComm, "LocalStatus", aModel.SqlGetLocalStatus() );
                        continue ;
                    }
                    case "Tag":
                    {
						SetParameter(aComm, "Tag", aModel.SqlGetTag() );
                        continue ;
                    }
                    case "TagBak":
                    {
						SetParameter(aComm, "TagBak", aModel.SqlGetTagBak() );
                        continue ;
                    }
                    case "AppnameH1":
                    {
						SetParameter(aComm, "AppnameH1", aModel.SqlGetAppnameH1() );
                        continue ;
                    }
                    case "AppnameH1Bak":
                    {
						SetParameter(aComm, "AppnameH1Bak", aModel.SqlGetAppnameH1Bak() );
                        continue ;
                    }
                    case "PicImg":
                    {
						SetParameter(aComm, "PicImg", aModel.SqlGetPicImg() );
                        continue ;
                    }
                    case "PicImgBak":
                    {
						SetParameter(aComm, "PicImgBak", aModel.SqlGetPicImgBak() );
                        continue ;
                    }
                    case "AndroiddownloadUrl":
                    {
						// The download and detail URL columns follow the same pattern, with each
						// URL and its Bak partner matched and bound as separate names.
						SetParameter(aComm, "AndroiddownloadUrl", aModel.SqlGetAndroiddownloadUrl() );
                        continue ;
                    }
                    case "AndroiddownloadUrlBak":
                    {
						SetParameter(aComm, "AndroiddownloadUrlBak", aModel.SqlGetAndroiddownloadUrlBak() );
                        continue ;
                    }
                    case "AndroiddetailUrl":
                    {
						SetParameter(aComm, "AndroiddetailUrl", aModel.SqlGetAndroiddetailUrl() );
                        continue ;
                    }
                    case "AndroiddetailUrlBak":
                    {
						SetParameter(aComm, "AndroiddetailUrlBak", aModel.SqlGetAndroiddetailUrlBak() );
                        continue ;
                    }
                    case "PackageNameH1":
                    {
						SetParameter(aComm, "PackageNameH1", aModel.SqlGetPackageNameH1() );
                        continue ;
                    }
                    case "PackageNameH1Bak":
                    {
						SetParameter(aComm, "PackageNameH1Bak", aModel.SqlGetPackageNameH1Bak() );
                        continue ;
                    }
                    case "PackageVersionH1":
                    {
						SetParameter(aComm, "PackageVersionH1", aModel.SqlGetPackageVersionH1() );
                        continue ;
                    }
                    case "PackageVersionH1Bak":
                    {
						SetParameter(aComm, "PackageVersionH1Bak", aModel.SqlGetPackageVersionH1Bak() );
                        continue ;
                    }
                    case "Pause":
                    {
						SetParameter(aComm, "Pause", aModel.SqlGetPause() );
                        continue ;
                    }
                    case "PauseBak":
                    {
						SetParameter(aComm, "PauseBak", aModel.SqlGetPauseBak() );
                        continue ;
                    }
                    case "Repeat":
                    {
						SetParameter(aComm, "Repeat", aModel.SqlGetRepeat() );
                        continue ;
                    }
                    case "RepeatBak":
                    {
						SetParameter(aComm, "RepeatBak", aModel.SqlGetRepeatBak() );
                        continue ;
                    }
                    case "ImageLibRelations":
                    {
						SetParameter(aComm, "ImageLibRelations", aModel.SqlGetImageLibRelations() );
                        continue ;
                    }
                    case "ImageLibRelationsBak":
                    {
						SetParameter(aComm, "ImageLibRelationsBak", aModel.SqlGetImageLibRelationsBak() );
                        continue ;
                    }
                    case "AppLibRelations":
                    {
						SetParameter(aComm, "AppLibRelations", aModel.SqlGetAppLibRelations() );
                        continue ;
                    }
                    case "AppLibRelationsBak":
                    {
						SetParameter(aComm, "AppLibRelationsBak", aModel.SqlGetAppLibRelationsBak() );
                        continue ;
                    }
                    case "PhoneLibRelations":
                    {
						SetParameter(aComm, "PhoneLibRelations", aModel.SqlGetPhoneLibRelations() );
                        continue ;
                    }
                    case "PhoneLibRelationsBak":
                    {
						SetParameter(aComm, "PhoneLibRelationsBak", aModel.SqlGetPhoneLibRelationsBak() );
                        continue ;
                    }
                    case "Reason":
                    {
						SetParameter(aComm, "Reason", aModel.SqlGetReason() );
                        continue ;
                    }
                    case "LastUpdateTime":
                    {
						// LastUpdateTime is the last name recognised. Any column added to the
						// first overload also needs a case here before callers can bind it
						// selectively.
						SetParameter(aComm, "LastUpdateTime", aModel.SqlGetLastUpdateTime() );
                        continue ;
                    }
				}
			}
		}
		
		/// <summary>
		/// Returns null whatever connection or parent UUID it receives, so a caller that executes
		/// the result has to handle a null command.
		/// </summary>
		[MethodImplAttribute ( MethodImplOptions.NoInlining )]
		public DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID)
		{return null;}
		
		/// <summary>
		/// Also returns null for every connection and parent UUID, the same as
		/// GetRepeatValidCommand, so the same null check applies to its result.
		/// </summary>
		[MethodImplAttribute ( MethodImplOptions.NoInlining )]
		public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID)
		{return null;}
	}
}
