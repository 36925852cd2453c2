using System.Collections.Generic;
using System.Data.Common;
using Editor.DalInterface.Basic;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;
using Editor.Domain.SQL.Enum;

namespace Editor.DalInterface.EditorDB
{
    public interface ISeniorImgLinkRpt : IBasic
    {
        #region GetCommand
        /// <summary>
        /// 获取Insert操作的Command
        /// </summary>
        /// <param name="aConn">连接</param>
        /// <returns>执行后受影响的行数</returns>
        DbCommand GetInsertCommand(DbConnection aConn);

        /// <summary>
        /// 获取REPLACE INTO操作的Command
        /// </summary>
        /// <param name="aConn">连接</param>
        /// <returns>执行后受影响的行数</returns>
        DbCommand GetReplaceCommand(DbConnection aConn);

        /// <summary>
        /// 获取DELETE操作的Command
        /// </summary>
        /// <param name="aConn">连接</param>
        /// <param name="aWhere">Where条件</param>
        /// <returns>执行后受影响的行数</returns>
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);

        /// <summary>
        /// 获取UPDATE操作的Command
        /// </summary>
        /// <param name="aConn">连接</param>
        /// <param name="aWhere">Where条件</param>
        /// <param name="aColumns">需要更新的列，参数为string[]类型</param>
        /// <returns>执行后受影响的行数</returns>
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);
        
        /// <summary>
        /// 获取SELECT ... FROM操作的Command
        /// </summary>
        /// <param name="aConn">连接</param>
        /// <param name="aWhere">Where条件</param>
        /// <param name="aSorts">Sort条件</param>
        /// <param name="aGroups">Group条件</param>
        /// <returns>执行后受影响的行数</returns>
        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        #endregion

        #region GetMethod
        /// <summary>
        /// 获取最大值
        /// </summary>
        /// <param name="aConn">连接</param>
        /// <param name="aColumn">列名</param>
        /// <returns>最大值，long类型</returns>
        long GetMax(DbConnection aConn, string aColumn);
        #endregion

        #region SetParameter
        /// <summary>
        /// 设置参数
        /// </summary>
        /// <param name="aComm">Command</param>
        /// <param name="aModel">Model</param>
        void SetParameter(DbCommand aComm, JW_SeniorImgLinkRpt aModel);

        /// <summary>
        /// 设置参数
        /// </summary>
        /// <param name="aComm">Command</param>
        /// <param name="aModel">Model</param>
        /// <param name="aColumns">需要设置的列</param>
        void SetParameter(DbCommand aComm, JW_SeniorImgLinkRpt aModel, params string[] aColumns);
        #endregion

        #region GetWhere
        /// <summary>
        /// 获取Where条件
        /// </summary>
        /// <param name="aConnectionSign">与前个条件的购连接符</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aValue">值</param>
        /// <returns>Where条件</returns>
        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        /// <summary>
        /// 获取Where条件
        /// </summary>
        /// <param name="aConnectionSign">与前个条件的购连接符</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aValue">值</param>
        /// <returns>Where条件</returns>
        SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        /// <summary>
        /// 获取Where条件，string类型
        /// </summary>
        /// <param name="aConnectionSign">与前个条件的购连接符</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aValue">值</param>
        /// <returns>Where条件</returns>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);

        /// <summary>
        /// 获取Where条件，long类型
        /// </summary>
        /// <param name="aConnectionSign">与前个条件的购连接符</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aValue">值</param>
        /// <returns>Where条件</returns>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);

        /// <summary>
        /// 获取Where条件，int类型
        /// </summary>
        /// <param name="aConnectionSign">与前个条件的购连接符</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aValue">值</param>
        /// <returns>Where条件</returns>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);

        /// <summary>
        /// 获取Where条件
        /// </summary>
        /// <param name="aConnectionSign">与前个条件的购连接符</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aValue">值</param>
        /// <returns>Where条件</returns>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);

        /// <summary>
        /// 获取Where条件
        /// </summary>
        /// <param name="aConnectionSign">与前个条件的购连接符</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aValue">值</param>
        /// <returns>Where条件</returns>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);

        /// <summary>
        /// 获取Where条件
        /// </summary>
        /// <param name="aConnectionSign">与前个条件的购连接符</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aValue">值</param>
        /// <returns>Where条件</returns>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);

        /// <summary>
        /// 获取Where条件
        /// </summary>
        /// <param name="aConnectionSign">与前个条件的购连接符</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aTag">JW_Select数据库SELECT语句</param>
        /// <returns>Where条件</returns>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);

        /// <summary>
        /// 获取Where条件
        /// </summary>
        /// <param name="aConnectionSign">与前个条件的购连接符</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aValue">值</param>
        /// <returns>Where条件</returns>
        SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);

        /// <summary>
        /// 获取Where条件
        /// </summary>
        /// <param name="aConnectionSign">与前个条件的购连接符</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aValue">值</param>
        /// <returns>Where条件</returns>
        SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);

        /// <summary>
        /// 获取Where条件
        /// </summary>
        /// <param name="aConnectionSign">与前个条件的购连接符</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aLeft">左值，起始值</param>
        /// <param name="aRight">右值，结束值</param>
        /// <returns>Where条件</returns>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, System.DateTime aLeft, System.DateTime aRight);

        /// <summary>
        /// 获取Where条件
        /// </summary>
        /// <param name="aConnectionSign">与前个条件的购连接符</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aLeft">左值，起始值</param>
        /// <param name="aRight">右值，结束值</param>
        /// <returns>Where条件</returns>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);

        /// <summary>
        /// 获取Where条件
        /// </summary>
        /// <param name="aConnectionSign">与前个条件的购连接符</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aLeft">左值，起始值</param>
        /// <param name="aRight">右值，结束值</param>
        /// <returns>Where条件</returns>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);

        /// <summary>
        /// 获取Where条件
        /// </summary>
        /// <param name="aConnectionSign">与前个条件的购连接符</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aLeft">左值，起始值</param>
        /// <param name="aRight">右值，结束值</param>
        /// <returns>Where条件</returns>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);

        /// <summary>
        /// 获取Where条件
        /// </summary>
        /// <param name="aConnectionSign">与前个条件的购连接符</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aLeft">左值，起始值</param>
        /// <param name="aRight">右值，结束值</param>
        /// <returns>Where条件</returns>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);

        /// <summary>
        /// 获取Where条件
        /// </summary>
        /// <param name="aConnectionSign">与前个条件的购连接符</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aTag">JW_Select数据库SELECT语句</param>
        /// <returns>Where条件</returns>
        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);

        /// <summary>
        /// 获取自定义Where条件
        /// </summary>
        /// <param name="aConnectionSign">与前个条件的购连接符</param>
        /// <param name="aTag">数据库SQL片段</param>
        /// <returns>Where条件</returns>
        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);
        #endregion

        #region GetSort
        /// <summary>
        /// 获取Sort条件
        /// </summary>
        /// <param name="aColumnName">排序列名</param>
        /// <param name="aOrder">升序或者降序的枚举</param>
        /// <returns>Sort条件</returns>
        SqlSort GetSort(string aColumnName, ESqlOrder aOrder);

        /// <summary>
        /// 获取Group条件
        /// </summary>
        /// <param name="aColumnName">分组列名</param>
        /// <returns>Group条件</returns>
        SqlGroup GetGroup(string aColumnName);
        #endregion

        /// <summary>
        /// 获取SqlColumn的Array[]
        /// </summary>
        /// <param name="aColumnName">列名</param>
        /// <returns>SqlColumn[]</returns>
        SqlColumn[] GetColumns(params string[] aColumnName);
    }
}
