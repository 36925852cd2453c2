/*
 * Builds, but does not run, a SQLite command that copies one existing JW_SeniorIosMulti row into a
 * new row under a given plan and group. It is a single insert-select: most columns are read
 * straight from the source row, while the new row's UUID, parent link, delete flag, plan and group
 * ids, numbering, status fields and clear time come from parameters. Which row is copied depends
 * on aSUUID, written into the where clause as a number literal instead of a parameter. The caller
 * gets the command back and must execute and dispose it on the connection it passed in.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Data.SQLite;
using Editor.DalInterface.EditorDB;
using Editor.Domain.EditorDB;
using Pro.Common;
using Editor.Domain;
using System.Runtime.CompilerServices;
using Editor.DalSQLite.Basic;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorIosMulti : DBasic, ISeniorIosMulti
    {
        /// <summary>
        /// The attribute stops the JIT from inlining this method. Nothing is inserted until the
        /// caller executes the result, and then at most one row, because the where clause can match
        /// only the single row whose UUID equals one looked-up value. aUUID becomes the new row's
        /// key, the plan and group arguments replace the source's ids, and aSUUID picks the source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID)
        {
            //创建SQL语句
            StringBuilder sbSQL = new StringBuilder();
            // Every @name used in the SQL needs a matching entry in this list; all of them are
            // attached in one AddRange at the end.
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();

            {
                #region 创建SQL和参数
                // Every column named here needs an entry in the same position in the select
                // list below; adding or removing one on only one side shifts all later values into
                // the wrong columns.
                sbSQL.Append("insert into " + JW_SeniorIosMulti.TableName + "(");
                sbSQL.Append("UUID,");
                sbSQL.Append("P_UUID,");
                sbSQL.Append("P_DEL,");
                sbSQL.Append("P_OPERID,");
                sbSQL.Append("P_OPERIP,");
                sbSQL.Append("P_SRCOPERID,");
                sbSQL.Append("P_SRCOPERNM,");
                sbSQL.Append("P_ORGCD,");
                sbSQL.Append("P_ORGNM,");
                sbSQL.Append("P_SRCUSERID,");
                sbSQL.Append("P_SRCDOCTORNM,");
                sbSQL.Append("P_PLANUUID,");
                sbSQL.Append("P_PLANID,");
                sbSQL.Append("P_PLANNM,");
                sbSQL.Append("P_GROUPUUID,");
                sbSQL.Append("P_GROUPID,");
                sbSQL.Append("P_GROUPNM,");
                sbSQL.Append("P_NO,");
                sbSQL.Append("P_OLDNO,");
                sbSQL.Append("P_IOS_DEVICECODE,");
                sbSQL.Append("P_IOS_DEVICENM,");
                sbSQL.Append("P_IOS_DATATRANSFERITEM,");
                sbSQL.Append("P_IOS_SOURCEPATH,");
                sbSQL.Append("P_IOS_TARGETPATH,");
                sbSQL.Append("P_IOS_TRUCYCLE,");
                sbSQL.Append("P_IOS_CUSTOMDIY,");
                sbSQL.Append("P_IOS_NOTE,");
                sbSQL.Append("P_IOS_STATISTICS,");
                sbSQL.Append("P_STATUS,");
                sbSQL.Append("P_SEQNO,");
                sbSQL.Append("P_ONLINESTATUS,");
                sbSQL.Append("P_ACTIVEDAY,");
                sbSQL.Append("P_CLEARN,");
                sbSQL.Append("P_CLEARDT)");
                // Select entries follow the column list one for one, so keep both lists in the same
                // order.
                sbSQL.Append("select ");
                sbSQL.Append("@UUID,");
                sbSQL.Append("@P_UUID,");
                sbSQL.Append("@P_DEL,");
                sbSQL.Append("P_OPERID,");
                sbSQL.Append("P_OPERIP,");
                sbSQL.Append("P_SRCOPERID,");
                sbSQL.Append("P_SRCOPERNM,");
                sbSQL.Append("P_ORGCD,");
                sbSQL.Append("P_ORGNM,");
                sbSQL.Append("P_SRCUSERID,");
                sbSQL.Append("P_SRCDOCTORNM,");
                // Plan and group ids come from the arguments, but P_PLANNM and P_GROUPNM are still
                // read from the source row, so the copy keeps the source's names.
                sbSQL.Append("@P_PLANUUID,");
                sbSQL.Append("@P_PLANID,");
                sbSQL.Append("P_PLANNM,");
                sbSQL.Append("@P_GROUPUUID,");
                sbSQL.Append("@P_GROUPID,");
                sbSQL.Append("P_GROUPNM,");
                sbSQL.Append("@P_NO,");
                sbSQL.Append("P_OLDNO,");
                sbSQL.Append("P_IOS_DEVICECODE,");
                sbSQL.Append("P_IOS_DEVICENM,");
                sbSQL.Append("P_IOS_DATATRANSFERITEM,");
                sbSQL.Append("P_IOS_SOURCEPATH,");
                sbSQL.Append("P_IOS_TARGETPATH,");
                sbSQL.Append("P_IOS_TRUCYCLE,");
                sbSQL.Append("P_IOS_CUSTOMDIY,");
                sbSQL.Append("P_IOS_NOTE,");
                sbSQL.Append("P_IOS_STATISTICS,");
                sbSQL.Append("@P_STATUS,");
                sbSQL.Append("@P_SEQNO,");
                sbSQL.Append("@P_ONLINESTATUS,");
                sbSQL.Append("P_ACTIVEDAY,");
                sbSQL.Append("P_CLEARN,");
                sbSQL.Append("@P_CLEARDT from " + JW_SeniorIosMulti.TableName);

                // Two conditions gate the copy. The not-exists subquery suppresses the insert
                // whenever any row already has P_UUID equal to aSUUID. The source is the row whose
                // UUID equals the P_UUID stored on row aSUUID. Example: if row 500 has P_UUID 300
                // and no row has P_UUID 500, row 300 is copied; if row 500 does not exist, the
                // scalar subquery yields NULL, UUID = NULL is never true, and nothing is inserted.
                sbSQL.Append(" Where not exists(Select UUID From " + JW_SeniorIosMulti.TableName + "  Where P_UUID = " + aSUUID + ") AND UUID = (select P_UUID from " + JW_SeniorIosMulti.TableName + "  where UUID = " + aSUUID + ");");




                #region 生成参数

                // aUUID is taken as given; the command neither generates nor checks it.
                SQLiteParameter oSQLiteParameterUUID = new SQLiteParameter();
                oSQLiteParameterUUID.ParameterName = "@UUID";
                oSQLiteParameterUUID.Value = aUUID;
                parameters.Add(oSQLiteParameterUUID);

                // The copy's P_UUID is set to 0 whatever link the source row holds.
                SQLiteParameter oSQLiteParameterP_UUID = new SQLiteParameter();
                oSQLiteParameterP_UUID.ParameterName = "@P_UUID";
                oSQLiteParameterP_UUID.Value = 0L;
                parameters.Add(oSQLiteParameterP_UUID);

                SQLiteParameter oSQLiteParameterP_PLANUUID = new SQLiteParameter();
                oSQLiteParameterP_PLANUUID.ParameterName = "@P_PLANUUID";
                oSQLiteParameterP_PLANUUID.Value = aPlanUUID;
                parameters.Add(oSQLiteParameterP_PLANUUID);

                SQLiteParameter oSQLiteParameterP_PLANID = new SQLiteParameter();
                oSQLiteParameterP_PLANID.ParameterName = "@P_PLANID";
                oSQLiteParameterP_PLANID.Value = aPlanID;
                parameters.Add(oSQLiteParameterP_PLANID);

                SQLiteParameter oSQLiteParameterP_GROUPUUID = new SQLiteParameter();
                oSQLiteParameterP_GROUPUUID.ParameterName = "@P_GROUPUUID";
                oSQLiteParameterP_GROUPUUID.Value = aGroupUUID;
                parameters.Add(oSQLiteParameterP_GROUPUUID);

                SQLiteParameter oSQLiteParameterP_GROUPID = new SQLiteParameter();
                oSQLiteParameterP_GROUPID.ParameterName = "@P_GROUPID";
                oSQLiteParameterP_GROUPID.Value =aGroupID;
                parameters.Add(oSQLiteParameterP_GROUPID);

                // P_DEL is reset to 0 on the copy regardless of the source value.
                SQLiteParameter oSQLiteParameterP_DEL = new SQLiteParameter();
                oSQLiteParameterP_DEL.ParameterName = "@P_DEL";
                oSQLiteParameterP_DEL.Value = 0;
                parameters.Add(oSQLiteParameterP_DEL);

                // P_ONLINESTATUS is set to 0 here, independently of P_STATUS below.
                SQLiteParameter oSQLiteParameterP_ONLINESTATUS = new SQLiteParameter();
                oSQLiteParameterP_ONLINESTATUS.ParameterName = "@P_ONLINESTATUS";
                oSQLiteParameterP_ONLINESTATUS.Value = 0;
                parameters.Add(oSQLiteParameterP_ONLINESTATUS);

                // P_STATUS receives the EOnlineStatus.OnlineAdd enum value, not a column from the
                // source.
                SQLiteParameter oSQLiteParameterP_STATUS = new SQLiteParameter();
                oSQLiteParameterP_STATUS.ParameterName = "@P_STATUS";
                oSQLiteParameterP_STATUS.Value = Editor.Domain.CommEnum.EOnlineStatus.OnlineAdd;
                parameters.Add(oSQLiteParameterP_STATUS);

                // P_SEQNO and the P_NO set next both restart at 1, whereas P_OLDNO is carried over
                // from the source row.
                SQLiteParameter oSQLiteParameterP_SEQNO = new SQLiteParameter();
                oSQLiteParameterP_SEQNO.ParameterName = "@P_SEQNO";
                oSQLiteParameterP_SEQNO.Value = 1;
                parameters.Add(oSQLiteParameterP_SEQNO);

                SQLiteParameter oSQLiteParameterP_NO = new SQLiteParameter();
                oSQLiteParameterP_NO.ParameterName = "@P_NO";
                oSQLiteParameterP_NO.Value = 1;
                parameters.Add(oSQLiteParameterP_NO);
                
                // MyTools.CurrentDateTime() is evaluated while the command is built, so P_CLEARDT
                // records build time, not execution time; a command built and run later carries
                // the earlier time.
                SQLiteParameter oSQLiteParameter_C_CR_DATE = new SQLiteParameter();
                oSQLiteParameter_C_CR_DATE.ParameterName = "@P_CLEARDT";
                oSQLiteParameter_C_CR_DATE.Value = MyTools.CurrentDateTime();
                parameters.Add(oSQLiteParameter_C_CR_DATE);
                #endregion
                #endregion
            }

            // Only the connection is assigned; no transaction is set, so if the insert must run
            // inside one, the caller has to attach it to the command.
            DbCommand oCmd = new SQLiteCommand();
            oCmd.Connection = aConn;
            oCmd.CommandText = sbSQL.ToString();
            oCmd.Parameters.AddRange(parameters.ToArray());


            return oCmd;
        }
    }


}
