/*
 * Declares a reduced builder contract for JW_SeniorBoothRpt rows. It offers insert and replace,
 * with delete, update and select scoped only by condition lists. No key-based, restore, copy or
 * validation members are declared here. The condition, sort, group and column factories supply
 * those builders' list and array arguments. SetParameter binds a JW_SeniorBoothRpt onto a returned
 * command. Members marked new hide same-signature IBasic members when called through this
 * interface.
 */
#region Using Derectives
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlTypes;

using Editor.Domain.SQL;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Editor.DalInterface.Basic;
using Editor.Domain.EditorDB;

#endregion

namespace Editor.DalInterface.EditorDB
{
    /// <summary>
    /// JW_SeniorBoothRpt IDAL
    /// </summary>
    public interface ISeniorBoothRpt : IBasic
    {
    #region DbCommand
        /// <summary>
        /// Takes no model, so row values are bound onto the command after this call, for example by
        /// SetParameter.
        /// </summary>
        System.Data.Common.DbCommand GetInsertCommand(System.Data.Common.DbConnection aConn);
        
        /// <summary>
        /// Replace has the same shape as insert: it receives only the connection and carries no row
        /// data.
        /// </summary>
        System.Data.Common.DbCommand GetReplaceCommand(System.Data.Common.DbConnection aConn);
        
        /// <summary>
        /// Delete is condition-based only; this interface declares no long-key form.
        /// </summary>
        new System.Data.Common.DbCommand GetDeleteCommand(System.Data.Common.DbConnection aConn, List<SqlWhere> aWhere);
        
        /// <summary>
        /// Only conditions scope this update. The params names limit the set clause, and an empty
        /// call passes a zero-length array.
        /// </summary>
        new System.Data.Common.DbCommand GetUpdateCommand(System.Data.Common.DbConnection aConn, List<SqlWhere> aWhere, params String[] aColumns);
        
        /// <summary>
        /// The list arguments come from the factories below, and the params aColumns accepts the
        /// array GetColumns produces.
        /// </summary>
        new System.Data.Common.DbCommand GetSelectCommand(System.Data.Common.DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
    #endregion
        
        /// <summary>
        /// Returns a long directly rather than a command; the column is picked by name.
        /// </summary>
        long GetMax(System.Data.Common.DbConnection aConn, string aColumn);
        
    #region Parameter
        /// <summary>
        /// Binds the full model. The params overload below limits binding to the listed columns.
        /// </summary>
        void SetParameter(System.Data.Common.DbCommand aComm, JW_SeniorBoothRpt aModel);
        
        void SetParameter(System.Data.Common.DbCommand aComm, JW_SeniorBoothRpt aModel, params String[] aColumns);
    #endregion
    
    #region Where
        
        /// <summary>
        /// object equal
        /// </summary>
        new SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
        
        /// <summary>
        /// object not equal
        /// </summary>
        new SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
        
        /// <summary>
        /// [T]!
        /// in Value
        /// </summary>
        new SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        
        /// <summary>
        /// [T]!
        /// in Value
        /// </summary>
        new SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        
        /// <summary>
        /// [T]!
        /// in Value
        /// </summary>
        new SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
        
        /// <summary>
        /// The not-contain overloads take string, long or int lists, plus one that takes a single
        /// string aTag.
        /// </summary>
        new SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        
        new SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        
        new SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
        
        new SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);
        
        /// <summary>
        /// like Value
        /// </summary>
        new SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
        
        new SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
        
        /// <summary>
        /// Overloads resolve by argument types. Arguments 1 and 10L select the long form, because
        /// int converts implicitly to long.
        /// </summary>
        new SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, DateTime aLeft, DateTime aRight);
        
        new SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);
        
        new SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);
        
        new SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);
        
        new SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);
        
        new SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);
        
        /// <summary>
        /// 自定义查询条件！
        /// </summary>
        new SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);
    #endregion
    
    #region Sort
        /// <summary>
        /// Each SqlSort becomes one entry of the List&lt;SqlSort&gt; passed to GetSelectCommand.
        /// </summary>
        new SqlSort GetSort(string aColumnName, ESqlOrder aOrder);
    #endregion
    
    #region Group
        new SqlGroup GetGroup(string aColumnName);
    #endregion
    
    #region Columns
        /// <summary>
        /// Produces the SqlColumn[] that GetSelectCommand takes as its params argument.
        /// </summary>
        new SqlColumn[] GetColumns(params String[] aColumnName);
    #endregion
    }
}
