using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Editor.DalInterface.Basic
{
    /// <summary>
    ///     기본 접근자
    /// </summary>
    public interface IBasic
    {
        /// <summary>
        ///     쿼리 실행
        /// </summary>
        /// <param name="aConn"></param>
        /// <param name="aSqlText"></param>
        /// <param name="aParameters"></param>
        /// <returns></returns>
        int ExecuteNonQuery(DbConnection aConn, string aSqlText, params DbParameter[] aParameters);

        /// <summary>
        ///     쿼리 실행
        /// </summary>
        /// <param name="aComm"></param>
        /// <returns></returns>
        int ExecuteNonQuery(DbCommand aComm);

        /// <summary>
        ///     단일 개체 쿼리 실행
        /// </summary>
        /// <param name="aConn"></param>
        /// <param name="aSqlText"></param>
        /// <param name="aParameters"></param>
        /// <returns></returns>
        object ExecuteScalar(DbConnection aConn, string aSqlText, params DbParameter[] aParameters);

        /// <summary>
        ///     단일 개체 쿼리 실행
        /// </summary>
        /// <param name="aComm"></param>
        /// <returns></returns>
        object ExecuteScalar(DbCommand aComm);

        /// <summary>
        ///     공유된 데이터 리더 쿼리 실행
        /// </summary>
        /// <param name="aConn"></param>
        /// <param name="aSqlText"></param>
        /// <param name="aParameters"></param>
        /// <returns></returns>
        DbDataReader ExecuteReader(DbConnection aConn, string aSqlText, params DbParameter[] aParameters);

        /// <summary>
        ///     공유된 데이터 리더 쿼리 실행
        /// </summary>
        /// <param name="aComm"></param>
        /// <returns></returns>
        DbDataReader ExecuteReader(DbCommand aComm);
        /// <summary>
        ///     데이터 테이블 쿼리 실행
        /// </summary>
        /// <param name="aConn"></param>
        /// <param name="aSqlText"></param>
        /// <param name="aParameters"></param>
        /// <returns></returns>
        DataTable GetDataTable(DbConnection aConn, string aSqlText, params DbParameter[] aParameters);

        /// <summary>
        ///     데이터 테이블 쿼리 실행
        /// </summary>
        /// <param name="aComm"></param>
        /// <returns></returns>
        DataTable GetDataTable(DbCommand aComm);

        /// <summary>
        ///     데이터 셋 쿼리 실행
        /// </summary>
        /// <param name="aConn"></param>
        /// <param name="aSqlText"></param>
        /// <param name="aParameters"></param>
        /// <returns></returns>
        DataSet GetDataSet(DbConnection aConn, string aSqlText, params DbParameter[] aParameters);

        /// <summary>
        ///     데이터 셋 쿼리 실행
        /// </summary>
        /// <param name="aComm"></param>
        /// <returns></returns>
        DataSet GetDataSet(DbCommand aComm);

        /// <summary>
        ///     Parameter 설정
        /// </summary>
        /// <param name="aComm"></param>
        /// <param name="aName"></param>
        /// <param name="aValue"></param>
        void SetParameter(DbCommand aComm, string aName, object aValue);

        /// <summary>
        ///     Where 생성
        /// </summary>
        /// <param name="aTableName"></param>
        /// <param name="aColumnName"></param>
        /// <param name="aConnectionSign"></param>
        /// <param name="aSearchSign"></param>
        /// <param name="aValue"></param>
        /// <param name="aValueIsColumn"></param>
        /// <param name="aTag"></param>
        /// <returns></returns>
        SqlWhere GetWhere(string aTableName, string aColumnName, ESqlConnectionSign aConnectionSign, ESqlSearchSign aSearchSign, object aValue, bool aValueIsColumn = false, string aTag = "");

        /// <summary>
        ///     Sort 생성
        /// </summary>
        /// <param name="aTableName"></param>
        /// <param name="aColumnName"></param>
        /// <param name="aOrder"></param>
        /// <returns></returns>
        SqlSort GetSort(string aTableName, string aColumnName, ESqlOrder aOrder);

        /// <summary>
        ///     Group 생성
        /// </summary>
        /// <param name="aTableName"></param>
        /// <param name="aColumnName"></param>
        /// <returns></returns>
        SqlGroup GetGroup(string aTableName, string aColumnName);

        /// <summary>
        ///     Column 생성
        /// </summary>
        /// <param name="aTableName"></param>
        /// <param name="aColumnName"></param>
        /// <returns></returns>
        SqlColumn GetColumn(string aTableName, string aColumnName);

        /// <summary>
        ///     DbCommand 생성
        /// </summary>
        /// <param name="aConn"></param>
        /// <param name="aSqlText"></param>
        /// <param name="aParameters"></param>
        /// <returns></returns>
        DbCommand GetCustomCommand(DbConnection aConn, string aSqlText, List<DbParameter> aParameters);
    }
}
