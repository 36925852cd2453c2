using System.Collections.Generic;
using System.Data.Common;
using Editor.DalInterface.Basic;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

namespace Editor.DalInterface.EditorDB {
    /// <summary>
    /// 排产报表
    /// </summary>
    public interface IPlanRpt : IBasic {

        #region 获取所需命令
        /// <summary> 新增 </summary>
        DbCommand GetInsertCommand(DbConnection aConn);

        /// <summary> 替换 </summary>
        DbCommand GetReplaceCommand(DbConnection aConn);

        /// <summary>
        /// 批量删除
        /// </summary>
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);

        /// <summary>
        /// 批量修改
        /// </summary>
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);

        /// <summary>
        /// 查询
        /// </summary>
        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups,
            params SqlColumn[] aColumns);

        /// <summary>
        /// 获得最大值
        /// </summary>
        long GetMax(DbConnection aConn, string aColumn);
        #endregion

        #region 设置参数
        /// <summary> 设置命令对象参数 </summary>
        void SetParameter(DbCommand aComm, JW_PlanRpt aModel);

        /// <summary> 设置命令对象参数 </summary>
        void SetParameter(DbCommand aComm, JW_PlanRpt aModel, params string[] aColumns);
        #endregion

        #region 序列化语句封装
        /// <summary> 等于 </summary>
        /// <param name="aConnectionSign">与上一条件的连接符号</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aValue">值</param>
        /// <example> 输出结果 => 与(列名=值) </example>
        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        /// <summary> 不等于 </summary>
        /// <param name="aConnectionSign">与上一条件的连接符号</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aValue">值</param>
        /// <example> 输出结果 => 与(列名!=值) </example>
        SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        /// <summary> 包含 </summary>
        /// <param name="aConnectionSign">与上一条件的连接符号</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aValue">值集</param>
        /// <example> 输出结果 => 与(列名 in ("value1","value2","value3","value4")) </example>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);

        /// <summary> 包含 </summary>
        /// <param name="aConnectionSign">与上一条件的连接符号</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aValue">值集</param>
        /// <example> 输出结果 => 与(列名 in ("value1","value2","value3","value4")) </example>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);

        /// <summary> 包含 </summary>
        /// <param name="aConnectionSign">与上一条件的连接符号</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aValue">值集</param>
        /// <example> 输出结果 => 与(列名 in ("value1","value2","value3","value4")) </example>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);

        /// <summary> 不包含 </summary>
        /// <param name="aConnectionSign">与上一条件的连接符号</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aValue">值集</param>
        /// <example> 输出结果 => 与(列名 not in ("value1","value2","value3","value4")) </example>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);

        /// <summary> 不包含 </summary>
        /// <param name="aConnectionSign">与上一条件的连接符号</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aValue">值集</param>
        /// <example> 输出结果 => 与(列名 not in ("value1","value2","value3","value4")) </example>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);

        /// <summary> 不包含 </summary>
        /// <param name="aConnectionSign">与上一条件的连接符号</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aValue">值集</param>
        /// <example> 输出结果 => 与(列名 not in ("value1","value2","value3","value4")) </example>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);

        /// <summary> 不包含 </summary>
        /// <param name="aConnectionSign">与上一条件的连接符号</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aTag">自定义语句</param>
        /// <example> 输出结果 => 与(列名 not in ("value1","value2","value3","value4")) </example>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);

        /// <summary> 类似 </summary>
        /// <param name="aConnectionSign">与上一条件的连接符号</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aValue">值</param>
        /// <example> 输出结果 => 与(列名 like %value%) </example>
        SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);

        /// <summary> 不类似 </summary>
        /// <param name="aConnectionSign">与上一条件的连接符号</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aValue">值</param>
        /// <example> 输出结果 => 与(列名 not like %value%) </example>
        SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);

        /// <summary> BetweenAnd 范围查询 </summary>
        /// <param name="aConnectionSign">与上一条件的连接符号</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aLeft">左边值</param>
        /// <param name="aRight">右边值</param>
        /// <example> 输出结果 => 与(列名 between "aLeft" and "aRight") </example>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, System.DateTime aLeft,
            System.DateTime aRight);

        /// <summary> BetweenAnd 范围查询 </summary>
        /// <param name="aConnectionSign">与上一条件的连接符号</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aLeft">左边值</param>
        /// <param name="aRight">右边值</param>
        /// <example> 输出结果 => 与(列名 between "aLeft" and "aRight") </example>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft,
            string aRight);

        /// <summary> BetweenAnd 范围查询 </summary>
        /// <param name="aConnectionSign">与上一条件的连接符号</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aLeft">左边值</param>
        /// <param name="aRight">右边值</param>
        /// <example> 输出结果 => 与(列名 between "aLeft" and "aRight") </example>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft,
            long aRight);

        /// <summary> BetweenAnd 范围查询 </summary>
        /// <param name="aConnectionSign">与上一条件的连接符号</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aLeft">左边值</param>
        /// <param name="aRight">右边值</param>
        /// <example> 输出结果 => 与(列名 between "aLeft" and "aRight") </example>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft,
            int aRight);

        /// <summary> BetweenAnd 范围查询 </summary>
        /// <param name="aConnectionSign">与上一条件的连接符号</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aLeft">左边值</param>
        /// <param name="aRight">右边值</param>
        /// <example> 输出结果 => 与(列名 between "aLeft" and "aRight") </example>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft,
            double aRight);

        /// <summary> 不存在  </summary>
        /// <param name="aConnectionSign">与上一条件的连接符号</param>
        /// <param name="aColumnName">列名</param>
        /// <param name="aTag">自定义语句</param>
        /// <example> 输出结果 => 与(列名 not exists (sql语句)) </example>
        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);

        /// <summary> 自定义语句  </summary>
        /// <param name="aConnectionSign">与上一条件的连接符号</param>
        /// <param name="aTag">自定义语句</param>
        /// <example> 输出结果 => 与(列名 !@(自定义语句)) </example>
        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);

        /// <summary> 排序  </summary>
        SqlSort GetSort(string aColumnName, ESqlOrder aOrder);

        /// <summary> 分组  </summary>
        SqlGroup GetGroup(string aColumnName);

        /// <summary> 指定检索列  </summary>
        SqlColumn[] GetColumns(params string[] aColumnName);
        #endregion
    }
}
