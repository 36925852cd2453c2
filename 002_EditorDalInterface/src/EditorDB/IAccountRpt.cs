using Editor.DalInterface.Basic;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Editor.DalInterface.EditorDB
{
    /// <summary>
    ///     JW_AccountRpt 접근자 인터페이스
    /// </summary>
    public interface IAccountRpt : IBasic
    {
        /// <summary>
	    ///     Insert 시점 공통필드 추가하는 부분이므로 변경전 코드 유지
	    /// </summary>
	    /// <param name="aConn"></param>
        /// <returns></returns>
	    DbCommand GetInsertCommand(DbConnection aConn);

        /// <summary>
        ///     Replace 시점 공통필드 추가하는 부분이므로 변경전 코드 유지
        /// </summary>
        /// <param name="aConn"></param>
        /// <returns></returns>
        DbCommand GetReplaceCommand(DbConnection aConn);

        /// <summary>
        ///     Delete 시점 공통필드 추가하는 부분이므로 변경전 코드 유지
        /// </summary>
        /// <param name="aConn"></param>
        /// <param name="aWhere"></param>
        /// <returns></returns>
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);

        /// <summary>
        ///     Update 시점 공통필드 추가하는 부분이므로 변경전 코드 유지
        /// </summary>
        /// <param name="aConn"></param>
        /// <param name="aWhere"></param>
        /// <param name="aColumns"></param>
        /// <returns></returns>
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);

        /// <summary>
        ///     Select 시점 공통필드 추가하는 부분이므로 변경전 코드 유지
        /// </summary>
        /// <param name="aConn"></param>
        /// <param name="aWhere"></param>
        /// <param name="aSorts"></param>
        /// <param name="aGroups"></param>
        /// <param name="aColumns"></param>
        /// <returns></returns>
        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);

        /// <summary>
        ///     최대값
        /// </summary>
        /// <param name="aConn"></param>
        /// <param name="aColumn"></param>
        /// <returns></returns>
        long GetMax(DbConnection aConn, string aColumn);

        /// <summary>
        ///     Parameter 설정
        /// </summary>
        /// <param name="aComm"></param>
        /// <param name="aModel"></param>
        void SetParameter(DbCommand aComm, JW_AccountRpt aModel);

        /// <summary>
        ///     Parameter 설정
        /// </summary>
        /// <param name="aComm"></param>
        /// <param name="aModel"></param>
        /// <param name="aColumns"></param>
        void SetParameter(DbCommand aComm, JW_AccountRpt aModel, params string[] aColumns);

        /// <summary>
        ///     = where 구문
        /// </summary>
        /// <param name="aConnectionSign"></param>
        /// <param name="aColumnName"></param>
        /// <param name="aValue"></param>
        /// <returns></returns>
        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        /// <summary>
        ///     != where 구문
        /// </summary>
        /// <param name="aConnectionSign"></param>
        /// <param name="aColumnName"></param>
        /// <param name="aValue"></param>
        /// <returns></returns>
        SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        /// <summary>
        /// stdString 밸류 포함 쿼리
        /// </summary>
        /// <param name="aConnectionSign"></param>
        /// <param name="aColumnName"></param>
        /// <param name="aValue"></param>
        /// <returns></returns>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);

        /// <summary>
        /// Long 포함 쿼리
        /// </summary>
        /// <param name="aConnectionSign"></param>
        /// <param name="aColumnName"></param>
        /// <param name="aValue"></param>
        /// <returns></returns>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);

        /// <summary>
        /// int 포함 쿼리
        /// </summary>
        /// <param name="aConnectionSign"></param>
        /// <param name="aColumnName"></param>
        /// <param name="aValue"></param>
        /// <returns></returns>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);

        /// <summary>
        /// stdString 배제 쿼리
        /// </summary>
        /// <param name="aConnectionSign"></param>
        /// <param name="aColumnName"></param>
        /// <param name="aValue"></param>
        /// <returns></returns>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);

        /// <summary>
        /// Long 배제 쿼리
        /// </summary>
        /// <param name="aConnectionSign"></param>
        /// <param name="aColumnName"></param>
        /// <param name="aValue"></param>
        /// <returns></returns>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);

        /// <summary>
        /// int 배제 쿼리
        /// </summary>
        /// <param name="aConnectionSign"></param>
        /// <param name="aColumnName"></param>
        /// <param name="aValue"></param>
        /// <returns></returns>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);

        /// <summary>
        ///     String 배제 구문 생성
        /// </summary>
        /// <param name="aConnectionSign"></param>
        /// <param name="aColumnName"></param>
        /// <param name="aTag"></param>
        /// <returns></returns>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);

        /// <summary>
        ///     LIKE 구문
        /// </summary>
        /// <param name="aConnectionSign"></param>
        /// <param name="aColumnName"></param>
        /// <param name="aValue"></param>
        /// <returns></returns>
        SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);

        /// <summary>
        ///     NOT LIKE 구문
        /// </summary>
        /// <param name="aConnectionSign"></param>
        /// <param name="aColumnName"></param>
        /// <param name="aValue"></param>
        /// <returns></returns>
        SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);

        /// <summary>
        ///     DateTime BETWEEN AND 구문
        /// </summary>
        /// <param name="aConnectionSign"></param>
        /// <param name="aColumnName"></param>
        /// <param name="aLeft"></param>
        /// <param name="aRight"></param>
        /// <returns></returns>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, DateTime aLeft, DateTime aRight);

        /// <summary>
        ///     String BETWEEN AND 구문
        /// </summary>
        /// <param name="aConnectionSign"></param>
        /// <param name="aColumnName"></param>
        /// <param name="aLeft"></param>
        /// <param name="aRight"></param>
        /// <returns></returns>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);

        /// <summary>
        ///     Long BETWEEN AND 구문
        /// </summary>
        /// <param name="aConnectionSign"></param>
        /// <param name="aColumnName"></param>
        /// <param name="aLeft"></param>
        /// <param name="aRight"></param>
        /// <returns></returns>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);

        /// <summary>
        ///     int BETWEEN AND 구문
        /// </summary>
        /// <param name="aConnectionSign"></param>
        /// <param name="aColumnName"></param>
        /// <param name="aLeft"></param>
        /// <param name="aRight"></param>
        /// <returns></returns>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);

        /// <summary>
        ///     double BETWEEN AND 구문
        /// </summary>
        /// <param name="aConnectionSign"></param>
        /// <param name="aColumnName"></param>
        /// <param name="aLeft"></param>
        /// <param name="aRight"></param>
        /// <returns></returns>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);

        /// <summary>
        ///     NOT EXISTS 구문
        /// </summary>
        /// <param name="aConnectionSign"></param>
        /// <param name="aColumnName"></param>
        /// <param name="aTag"></param>
        /// <returns></returns>
        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);

        /// <summary>
        ///     Custom 구문
        /// </summary>
        /// <param name="aConnectionSign"></param>
        /// <param name="aTag"></param>
        /// <returns></returns>
        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);

        /// <summary>
        ///     Sort 생성
        /// </summary>
        /// <param name="aColumnName"></param>
        /// <param name="aOrder"></param>
        /// <returns></returns>
        SqlSort GetSort(string aColumnName, ESqlOrder aOrder);

        /// <summary>
        ///     Group 생성
        /// </summary>
        /// <param name="aColumnName"></param>
        /// <returns></returns>
        SqlGroup GetGroup(string aColumnName);

        /// <summary>
        ///     Column 생성
        /// </summary>
        /// <param name="aColumnName"></param>
        /// <returns></returns>
        SqlColumn[] GetColumns(params string[] aColumnName);
    }
}
