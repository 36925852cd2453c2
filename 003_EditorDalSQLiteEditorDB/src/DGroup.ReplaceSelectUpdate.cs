/*
 * Builds SQLite command objects for the group table without executing them: an INSERT OR REPLACE
 * over a fixed list of 43 columns, a SELECT with optional column projection, and two UPDATE forms,
 * one filtered by a where list and one by UUID. Each method assembles its SQL text in a
 * StringBuilder, binds the command to the caller's connection and returns it for the caller to
 * run. The where, group and sort fragments come from SqlWhereHelper, which also fills a parameter
 * list that is then attached to the command. Values for the insert columns and the SET columns are
 * left for the caller to add as parameters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;
using Editor.DalInterface.EditorDB;
using System.Data.SQLite;
using System.Data.Common;
using Editor.DalSQLite.Basic;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DGroup : DBasic, IGroup
    {

        /// <summary>
        /// 获取一条更新或插入 SQLite 数据库的命令
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public
            DbCommand GetReplaceCommand(DbConnection aConn)
        {
            // The column list and the VALUES list are written in the same order, so the column at
            // position n pairs with the @-named placeholder at position n; adding a column means
            // appending to both lists at the same position.
            StringBuilder aCmdText = new StringBuilder();

            // INSERT OR REPLACE makes SQLite delete any existing row that conflicts on a
            // uniqueness constraint and then insert this one, so the statement either inserts or
            // overwrites. SQLite keywords are case-insensitive, so the mixed case parses normally.
            aCmdText.Append("InSeRT oR rePlAcE InTO " + JW_Group.TableName + "(");
            aCmdText.Append("XTXSDM,");
            aCmdText.Append("XTSDMC,");
            aCmdText.Append("FZLXDM,");
            aCmdText.Append("FZLXMC,");
            aCmdText.Append("FZXLDM,");
            aCmdText.Append("FZXLMC,");
            aCmdText.Append("FZXH,");
            aCmdText.Append("XTLBDM,");
            aCmdText.Append("XTLBMC,");
            aCmdText.Append("FZMC,");
            aCmdText.Append("KLXZDM,");
            aCmdText.Append("FJXH,");
            aCmdText.Append("WJM,");
            aCmdText.Append("GJZ,");
            aCmdText.Append("QZJZFS,");
            aCmdText.Append("QZJZBS,");
            aCmdText.Append("TGFXCNQS,");
            aCmdText.Append("TGFXCNBS,");
            aCmdText.Append("KZLX,");
            aCmdText.Append("KZCS,");
            aCmdText.Append("CJR,");
            aCmdText.Append("CJSJ,");
            aCmdText.Append("BGSJ,");
            aCmdText.Append("BZ,");
            aCmdText.Append("VCOL1,");
            aCmdText.Append("VCOL2,");
            aCmdText.Append("VCOL3,");
            aCmdText.Append("VCOL4,");
            aCmdText.Append("GJFS,");
            aCmdText.Append("NCOL1,");
            aCmdText.Append("NCOL2,");
            aCmdText.Append("QZFZBMXX,");
            aCmdText.Append("QZFZGJFS,");
            aCmdText.Append("BMQZXS,");
            aCmdText.Append("BMKBZ,");
            aCmdText.Append("JGZDM,");
            aCmdText.Append("JGZMC,");
            aCmdText.Append("SSZBM,");
            aCmdText.Append("SSYMZB,");
            aCmdText.Append("SSDWJB,");
            aCmdText.Append("SSZY,");
            aCmdText.Append("SSXB,");
            // The last column and the last placeholder carry no trailing comma, so these lists
            // need no trimming, unlike the loops below.
            aCmdText.Append("UUID");
            aCmdText.Append(")VALUES(");
            aCmdText.Append("@XTXSDM,");
            aCmdText.Append("@XTSDMC,");
            aCmdText.Append("@FZLXDM,");
            aCmdText.Append("@FZLXMC,");
            aCmdText.Append("@FZXLDM,");
            aCmdText.Append("@FZXLMC,");
            aCmdText.Append("@FZXH,");
            aCmdText.Append("@XTLBDM,");
            aCmdText.Append("@XTLBMC,");
            aCmdText.Append("@FZMC,");
            aCmdText.Append("@KLXZDM,");
            aCmdText.Append("@FJXH,");
            aCmdText.Append("@WJM,");
            aCmdText.Append("@GJZ,");
            aCmdText.Append("@QZJZFS,");
            aCmdText.Append("@QZJZBS,");
            aCmdText.Append("@TGFXCNQS,");
            aCmdText.Append("@TGFXCNBS,");
            aCmdText.Append("@KZLX,");
            aCmdText.Append("@KZCS,");
            aCmdText.Append("@CJR,");
            aCmdText.Append("@CJSJ,");
            aCmdText.Append("@BGSJ,");
            aCmdText.Append("@BZ,");
            aCmdText.Append("@VCOL1,");
            aCmdText.Append("@VCOL2,");
            aCmdText.Append("@VCOL3,");
            aCmdText.Append("@VCOL4,");
            aCmdText.Append("@GJFS,");
            aCmdText.Append("@NCOL1,");
            aCmdText.Append("@NCOL2,");
            aCmdText.Append("@QZFZBMXX,");
            aCmdText.Append("@QZFZGJFS,");
            aCmdText.Append("@BMQZXS,");
            aCmdText.Append("@BMKBZ,");
            aCmdText.Append("@JGZDM,");
            aCmdText.Append("@JGZMC,");
            aCmdText.Append("@SSZBM,");
            aCmdText.Append("@SSYMZB,");
            aCmdText.Append("@SSDWJB,");
            aCmdText.Append("@SSZY,");
            aCmdText.Append("@SSXB,");
            aCmdText.Append("@UUID");
            aCmdText.Append(")");
            // No parameters are added here; before executing, the caller must supply a value for
            // each of the 43 @-placeholders.
            DbCommand aCmd = new SQLiteCommand();
            aCmd.Connection = aConn;
            aCmd.CommandText = aCmdText.ToString();

            return aCmd;
        }


        /// <summary>
        /// 获取一条查询 SQLite 数据库的命令
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public
            DbCommand GetSelectCommand(DbConnection aConn,
            List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups,
            params SqlColumn[] aColumns)
        {
            StringBuilder aCmdText = new StringBuilder();
            List<SQLiteParameter> aSQLParams = new List<SQLiteParameter>();

            #region 拼写 SELECT 命令

            aCmdText.Append("SeLeCT ");
            // A null or empty projection selects every column with "TableName.*".
            if (aColumns == null || aColumns.Length == 0)
            {
                aCmdText.Append(JW_Group.TableName + ".* ");
            }
            else
            {
                foreach (SqlColumn aColumn in aColumns)
                {
                    if (string.IsNullOrEmpty(aColumn.TableName))
                    {
                        // Columns without a table name are written bare; the others are qualified,
                        // for example "T.B".
                        aCmdText.Append(aColumn.ColumnName + ",");
                    }
                    else
                    {
                        aCmdText.Append(aColumn.TableName + "." + aColumn.ColumnName + ",");
                    }
                }
                // Drops the trailing comma left by the loop; columns A and T.B give "A,T.B," and
                // then "A,T.B". The array is non-empty in this branch, so there is always a comma
                // to remove.
                aCmdText.Remove(aCmdText.Length - 1, 1);
            }
            // The trailing space separates FROM from whatever text the helpers append next.
            aCmdText.Append(" FROM " + JW_Group.TableName + " ");

            #endregion

            #region 拼写 WHERE

            // Any parameters the helper creates for the where values go into aSQLParams, and they
            // are attached to the command below.
            Basic.SqlWhereHelper.AppendWhere(aCmdText, aWhere, aSQLParams);

            #endregion

            #region 拼写 GROUP

            // The group clause is appended before the sort clause, so the finished text follows
            // this order.
            Basic.SqlWhereHelper.AppendGroup(aCmdText, aGroups);

            #endregion

            #region 拼写 ORDER

            Basic.SqlWhereHelper.AppendSort(aCmdText, aSorts);

            #endregion

            aCmdText.Append(" ");

            DbCommand aCmd = new SQLiteCommand();
            aCmd.Connection = aConn;
            aCmd.CommandText = aCmdText.ToString();
            // An empty list adds no parameters, so a query with no where clause carries none.
            aCmd.Parameters.AddRange(aSQLParams.ToArray());

            return aCmd;
        }

        /// <summary>
        /// 获取一条更新 SQLite 数据库的命令
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public
            DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere,
            params string[] aColumns)
        {
            StringBuilder aCmdText = new StringBuilder();
            List<SQLiteParameter> aSQLParams = new List<SQLiteParameter>();

            // With no columns to set, the method returns a command whose text is a single space,
            // with no UPDATE and no where clause. The cast throws InvalidCastException unless
            // aConn is a SQLiteConnection.
            if (aColumns == null || aColumns.Length == 0)
            {
                return new SQLiteCommand()
                {
                    Connection = (SQLiteConnection)aConn,
                    CommandText = " "
                };
            }

            aCmdText.Append("UPDATE " + JW_Group.TableName + " SET ");

            foreach (string aColumn in aColumns)
            {
                // Each column is set from a parameter of the same name; for example, columns FZMC
                // and BZ give "FZMC=@FZMC,BZ=@BZ,". Only the where parameters are added in this
                // method, so the caller supplies these values.
                aCmdText.Append(aColumn + "=@" + aColumn + ",");
            }

            // Drops the trailing comma after the last assignment; aColumns is non-empty here.
            aCmdText.Remove(aCmdText.Length - 1, 1);

            // No space is appended between the SET list and the helper's output, so the text the
            // helper adds has to begin with its own separator.
            Basic.SqlWhereHelper.AppendWhere(aCmdText, aWhere, aSQLParams);

            #region 拼写 WHERE

            aCmdText.Append(" ");

            #endregion

            DbCommand aCmd = new SQLiteCommand();
            aCmd.Connection = aConn;
            aCmd.CommandText = aCmdText.ToString();
            // Only the parameters collected for the where clause are attached; the values for the
            // SET placeholders still come from the caller.
            aCmd.Parameters.AddRange(aSQLParams.ToArray());

            return aCmd;
        }

        #region 以下内容准备弃用

        /// <summary>
        /// 获取一条更新 SQLite 数据库的命令
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public
            DbCommand GetUpdateCommand(DbConnection aConn, long aUuid,
            params string[] aColumns)
        {
            StringBuilder aCmdText = new StringBuilder();
            List<SQLiteParameter> aSQLParams = new List<SQLiteParameter>();

            if (aColumns == null || aColumns.Length == 0)
            {
                // As in the where-list overload, no columns yields a command whose text is a
                // single space, and a non-SQLite connection fails the cast.
                return new SQLiteCommand()
                {
                    Connection = (SQLiteConnection)aConn,
                    CommandText = " "
                };
            }

            aCmdText.Append("UPDATE " + JW_Group.TableName + " SET ");

            foreach (string aColumn in aColumns)
            {
                aCmdText.Append(aColumn + "=@" + aColumn + ",");
            }

            aCmdText.Remove(aCmdText.Length - 1, 1);

            // The filter is fixed to a single row selected by UUID. If aColumns also contains
            // "UUID", the SET clause and the filter use the same @UUID placeholder, so the single
            // value added below serves both.
            aCmdText.Append(" WHERE UUID=@UUID ");

            // The value is the long passed in as aUuid, and it is the only parameter this method
            // adds.
            aSQLParams.Add(new SQLiteParameter()
            {
                ParameterName = "UUID",
                Value = aUuid,
            });

            #region 拼写 WHERE

            aCmdText.Append(" ");

            #endregion

            DbCommand aCmd = new SQLiteCommand();
            aCmd.Connection = aConn;
            aCmd.CommandText = aCmdText.ToString();
            // The SET values still have to be added by the caller before the command runs.
            aCmd.Parameters.AddRange(aSQLParams.ToArray());

            return aCmd;
        }

        #endregion

    }
}
