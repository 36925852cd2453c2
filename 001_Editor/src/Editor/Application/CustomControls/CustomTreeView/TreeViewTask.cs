/*
 * Builds a three-level account, plan and group tree for a search by querying the editor database
 * and handing nodes out through the public callback fields. TreeLoading always runs the stages in
 * a fixed order: clear the tree and add the account root, then add the matching plans under parent
 * key -1, then add groups under each plan's UUID. A plan enters the tree in one of two ways: it
 * matches the plan search itself, or it owns a group that matches the group search. The first kind
 * gets all its groups; the second gets only the matching ones. LoadTypes chooses which stages run,
 * and LoadCompleted and TaskLoadingComplete mark the end of a run.
 */
using Editor.BLL;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Privonex.MainSDK.Models;

namespace Editor.Application.CustomControls.CustomTreeView
{
    /// <summary>
    /// Per-run data lives only in locals and is handed to the callbacks. The only instance state a
    /// run changes is LoadCompleted. Every callback is null-checked and invoked synchronously on
    /// the thread running TreeLoading.
    /// </summary>
    public class TreeViewTask
    {
        /// <summary>
        /// Set to false at the start of TreeLoading and back to true in its finally block, just
        /// before TaskLoadingComplete fires, whether the stages succeeded or threw.
        /// </summary>
        public bool LoadCompleted = true; //当时是否加载完毕

        /// <summary>
        /// Receives the account node, whose UUID is fixed at -1. The plan list is later added with
        /// -1 as its parent key, so the receiver must index the root under that value.
        /// </summary>
        public Action<TreeViewIndexData> TaskAddRoot;
        public Action<long, TreeViewIndexData> TaskAddChild;
        /// <summary>
        /// Called with a parent key and a list sorted by name. The key is -1 for the plan level and
        /// a plan UUID for each bucket of groups.
        /// </summary>
        public Action<long, List<TreeViewIndexData>> TaskAddChilds;
        /// <summary>
        /// Raised only when the Account stage runs, immediately before the account lookup. A run
        /// without Account clears nothing through this class.
        /// </summary>
        public Action TaskClearIndex;
        /// <summary>
        /// Raised from the finally block of TreeLoading with the same search task, after success or
        /// after a logged failure.
        /// </summary>
        public Action<TreeViewSearchTask> TaskLoadingComplete;

        /// <summary>
        /// Only membership matters; the stages run account, plan, group regardless of list order.
        /// The Group stage also depends on the Plan stage, because it expands the UUID sets that
        /// stage returns.
        /// </summary>
        public List<EDataType> LoadTypes;

        public TreeViewTask(params EDataType[] aLoadTypes)
        {
            try
            {
                // A null or empty argument, including a call with no arguments, selects all three
                // levels.
                if (aLoadTypes == null || aLoadTypes.Length == 0)
                {
                    LoadTypes = new List<EDataType>()
                    {
                        EDataType.Account,
                        EDataType.Plan,
                        EDataType.Group
                    };
                }
                else
                {
                    LoadTypes = aLoadTypes.ToList();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Performs one complete load. obj must be a TreeViewSearchTask; it supplies the connection
        /// key, the account key and the search conditions built by BPlan and BGroup.
        /// </summary>
        public void TreeLoading(object obj)
        {
            LoadCompleted = false;
            DoEventHelper.DoEventPro();
            TreeViewSearchTask aLoadingModel = obj as TreeViewSearchTask;
            // This return happens before the try/finally. For a null or wrongly typed argument,
            // LoadCompleted stays false and TaskLoadingComplete is not raised.
            if (aLoadingModel == null) { return; }

            try
            {
            if (LoadTypes != null && LoadTypes.Contains(EDataType.Account))
            {
                LoadTreeRootAccount(aLoadingModel);
            }

            GetTreeViewIndexModel indexModel = new GetTreeViewIndexModel();
            if (LoadTypes != null && LoadTypes.Contains(EDataType.Plan))
            {
                indexModel = LoadTreeViewIndex(aLoadingModel);
            }

            DoEventHelper.DoEventPro();
            // A null indexModel means LoadTreeViewIndex logged an exception. In that case the
            // whole Group stage is skipped.
            if (indexModel != null && LoadTypes != null && LoadTypes.Contains(EDataType.Group))
            {
                // These plans matched the plan search themselves, so every group under them is
                // loaded.
                if (indexModel.PlanSelfIndex != null && indexModel.PlanSelfIndex.Count > 0)
                {
                    List<long> planSelfIndexs = indexModel.PlanSelfIndex.Values.ToList();
                    TreeView_LoadTreeNode_PlanLevel(planSelfIndexs, aLoadingModel);
                }

                // These plans are present only because one of their groups matched, so only
                // matching groups are loaded. LoadTreeViewIndex removes self keys from this set,
                // so the two sets are disjoint and no plan is filled twice.
                if (indexModel.PlanRelateIndex != null && indexModel.PlanRelateIndex.Count > 0)
                {
                    List<long> aPlanRelateIndexs = indexModel.PlanRelateIndex.Values.ToList();
                    TreeView_LoadTreeNode_GroupLevel(aPlanRelateIndexs, aLoadingModel);
                }

            }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("搜索框加载树出错", ex);
            }
            finally
            {
                LoadCompleted = true;
                if (TaskLoadingComplete != null)
                {
                    TaskLoadingComplete(aLoadingModel);
                }
            }
        }

        /// <summary>
        /// 加载树的根节点
        /// </summary>
        private void LoadTreeRootAccount(TreeViewSearchTask Key)
        {
            try
            {
                if (TaskClearIndex != null)
                {
                    TaskClearIndex();
                }

                // Key.Key.Key is converted to a long account ID. If the lookup returns null, the
                // tree stays cleared with no root, yet the plan list is still added under parent
                // key -1.
                ResGetAccList aAccount = BLL.Factory.AccountManager.GetAccountByID(Pro.Common.MyConvert.ToLong(Key.Key.Key));
                if (aAccount != null)
                {
                    TreeViewIndexData aRootData = new TreeViewIndexData();
                    // -1 is the parent key that LoadTreeViewIndex passes with the plan list, so
                    // plans attach to this node.
                    aRootData.UUID = -1;
                    aRootData.Name = aAccount.AccName;
                    aRootData.Pause = -1;
                    aRootData.ItemType = EDataType.Account;
                    aRootData.ID = aAccount.AccID;

                    if (TaskAddRoot != null)
                    {
                        TaskAddRoot(aRootData);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 获取索引集合
        /// </summary>
        private GetTreeViewIndexModel LoadTreeViewIndex(TreeViewSearchTask aLoadingModel)
        {
            try
            {
                // Returns the two plan UUID sets used by the Group stage. As a side effect it
                // pushes the sorted plan list under the root. On any exception it logs and returns
                // null.
                GetTreeViewIndexModel aIndexRange = new GetTreeViewIndexModel();
                List<TreeViewIndexData> aIndexDatas = new List<TreeViewIndexData>();
                DbConnection aConn = BLL.Factory.DalFactory.DBManager.DBConn.GetConn(aLoadingModel.Key);

                var planSelectColumn = new List<SqlColumn>()
                {
                    new SqlColumn(){ ColumnName="ID"},
                    new SqlColumn(){ ColumnName="UUID"},
                    new SqlColumn(){ ColumnName="Name" },
                    new SqlColumn(){ ColumnName="Pause"}
                };

                // The plan query and the group-owner query run concurrently on the same
                // connection. Each branch writes only its own collections: aIndexDatas and
                // PlanSelfIndex in the first, PlanRelateIndex in the second. Parallel.Invoke
                // returns only after both finish, so the code below sees complete results.
                System.Threading.Tasks.Parallel.Invoke(() =>
                {
                    //获取计划集合
                    List<SqlWhere> planWheres = BPlan.GetPlanSearchWheres(aLoadingModel);
                    BPlan.GetDataReader(aConn, planWheres, null, null, (reader) =>
                    {
                        //计划
                        while (reader.Read())
                        {
                            var planUUID = MyConvert.ToLong(reader["UUID"]);
                            long planID = MyConvert.ToLong(reader["ID"]);
                            string planName = reader["Name"].ToString();
                            int planPause = MyConvert.ToInt(reader["Pause"]);

                            var indexModel = new TreeViewIndexData();
                            indexModel.Name = planName;
                            indexModel.Pause = planPause;
                            indexModel.ID = planID;
                            indexModel.UUID = planUUID;
                            indexModel.ItemType = EDataType.Plan;

                            aIndexDatas.Add(indexModel);

                            // Keyed by UUID rather than ID. TreeViewTask later compares these
                            // keys with the groups' PlanUUID, so the two must use the same
                            // values.
                            aIndexRange.PlanSelfIndex[planUUID] = planUUID;
                        }

                    }, planSelectColumn.ToArray());
                },
                () =>
                {
                    if (LoadTypes != null && LoadTypes.Contains(EDataType.Group))
                    {
                        //获取到拥有符合搜索条件组的计划
                        List<SqlWhere> WheresNew = BGroup.GetGroupSearchWheres(aLoadingModel);
                        // A null or empty condition list skips the query and leaves
                        // PlanRelateIndex empty. That in turn keeps
                        // TreeView_LoadTreeNode_GroupLevel, which appends to a fresh copy of these
                        // conditions, from being called.
                        if (WheresNew != null && WheresNew.Count > 0)
                        {
                            List<SqlColumn> sqlColumnNew = new List<SqlColumn>();  //索引（组中关联的计划）
                            sqlColumnNew.Add(new SqlColumn() { ColumnName = "PlanUUID" });

                            BGroup.GetDataReader(aConn, WheresNew, null, null, (reader) =>
                            {
                                while (reader.Read())
                                {
                                    var planBriefIndex2 = MyConvert.ToLong(reader["PlanUUID"]);
                                    // Many groups can share a plan, so each owner UUID is recorded
                                    // once. The dictionary is used as a set.
                                    if (!aIndexRange.PlanRelateIndex.ContainsKey(planBriefIndex2))
                                        aIndexRange.PlanRelateIndex[planBriefIndex2] = planBriefIndex2;
                                }
                            }, sqlColumnNew.ToArray());
                        }
                    }
                });

                //移除属于自身计划的关联索引
                if (aIndexRange.PlanSelfIndex != null && aIndexRange.PlanSelfIndex.Count > 0)
                {
                    // Suppose plan 10 matched the plan search, and matching groups belong to plans
                    // 10 and 20. Then PlanSelfIndex is {10} and PlanRelateIndex is {10, 20}. After
                    // this loop PlanRelateIndex is {20}, so only plan 20 is fetched below and
                    // filled with matching groups only.
                    foreach (var PlanBriefIndex1 in aIndexRange.PlanSelfIndex)
                    {
                        if (aIndexRange.PlanRelateIndex.ContainsKey(PlanBriefIndex1.Key))
                        {
                            aIndexRange.PlanRelateIndex.Remove(PlanBriefIndex1.Key);
                        }
                    }
                }

                //使用PlanRelateIndex从数据库查出计划列表
                if (aIndexRange.PlanRelateIndex.Count > 0)
                {
                    // These plans did not match the plan search, so they are fetched by UUID here.
                    // They are appended to the same list to form one combined plan level.
                    List<long> aPlanSelfIndex = aIndexRange.PlanRelateIndex.Values.ToList();
                    List<SqlWhere> tPlanWheres = new List<SqlWhere>()
                    {
                        BLL.Factory.DalFactory.EditorDB.Plan.GetWhereContain(ESqlConnectionSign.And,
                            "UUID", aPlanSelfIndex)
                    };


                    BPlan.GetDataReader(aConn, tPlanWheres, null, null, (_Reader) =>
                    {
                        while (_Reader.Read())
                        {
                            long _PlanUUID = MyConvert.ToLong(_Reader["UUID"]);
                            long _PlanID = MyConvert.ToLong(_Reader["ID"]);
                            string _PlanName = _Reader["Name"].ToString();
                            int _PlanPause = MyConvert.ToInt(_Reader["Pause"]);

                            TreeViewIndexData _NewData = new TreeViewIndexData();
                            _NewData.Name = _PlanName;
                            _NewData.Pause = _PlanPause;
                            _NewData.ID = _PlanID;
                            _NewData.UUID = _PlanUUID;
                            _NewData.ItemType = EDataType.Plan;

                            aIndexDatas.Add(_NewData);
                        }
                    }, planSelectColumn.ToArray());
                }

                //按名称排序
                if (aIndexDatas != null && aIndexDatas.Count > 0)
                {
                    // string.Compare without options is a culture-sensitive comparison. Plans
                    // matched directly and plans pulled in by their groups end up interleaved by
                    // name.
                    aIndexDatas.Sort((x, y) => { return string.Compare(x.Name, y.Name); });

                    if (TaskAddChilds != null)
                    {
                        // -1 is the root UUID set in LoadTreeRootAccount.
                        TaskAddChilds(-1, aIndexDatas);
                    }
                }

                return aIndexRange;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // TreeLoading treats this null as "skip the Group stage". A partial result is
                // discarded even if the plan list was already pushed.
                return null;
            }
        }

        /// <summary>
        /// 加载树的计划节点下的组。自身索引符合的计划，查找计划下的所有组
        /// </summary>
        /// <param name="aPlanSelfIndex">符合条件的计划自身索引列表</param>
        /// <param name="Key">帐户的Key</param>
        private void TreeView_LoadTreeNode_PlanLevel(List<long> aPlanSelfIndex, TreeViewSearchTask Key)
        {
            try
            {
                DbConnection aConn = BLL.Factory.DalFactory.DBManager.DBConn.GetConn(Key.Key);
                List<SqlWhere> Wheres = new List<SqlWhere>();

                // This selects every group of the given plans with no group search condition,
                // unlike TreeView_LoadTreeNode_GroupLevel.
                SqlWhere AddWhere1 = BLL.Factory.DalFactory.EditorDB.Group.GetWhereContain(ESqlConnectionSign.And,
                    "PlanUUID", aPlanSelfIndex);
                Wheres.Add(AddWhere1);
                var sqlColumn = new List<SqlColumn>()
                {
                    new SqlColumn(){ ColumnName="ID"},
                    new SqlColumn(){ ColumnName="UUID"},
                    new SqlColumn(){ ColumnName="PlanUUID" },
                    new SqlColumn(){ ColumnName="Name" },
                    new SqlColumn(){ ColumnName="Pause" }
                };
                // Groups are bucketed by their parent campaign's PlanUUID, so each campaign gets
                // its children in one call instead of one call per group.
                var DicPlanData = new Dictionary<long, List<TreeViewIndexData>>();
                BGroup.GetDataReader(aConn, Wheres, null, null, (_Reader) =>
                {
                    while (_Reader.Read())
                    {
                        // The bucket key is the plan's UUID, which is the key the plan node was
                        // added under. It becomes the parent key passed to TaskAddChilds.
                        long _ParentPlanID = MyConvert.ToLong(_Reader["PlanUUID"]);  //计划的"简略索引"
                        long _GroupUUID = MyConvert.ToLong(_Reader["UUID"]);
                        long _GroupID = MyConvert.ToLong(_Reader["ID"]);
                        string _GroupName = _Reader["Name"].ToString();
                        int _GroupPause = MyConvert.ToInt(_Reader["Pause"]);

                        var aIndexModel = new TreeViewIndexData();
                        aIndexModel.Name = _GroupName;
                        aIndexModel.Pause = _GroupPause;
                        aIndexModel.ID = _GroupID;
                        aIndexModel.UUID = _GroupUUID;
                        aIndexModel.ItemType = EDataType.Group;

                        if (!DicPlanData.ContainsKey(_ParentPlanID))
                        {
                            DicPlanData[_ParentPlanID] = new List<TreeViewIndexData>();
                        }

                        DicPlanData[_ParentPlanID].Add(aIndexModel);
                    }
                },
                  sqlColumn.ToArray());

                // Buckets are pushed in dictionary enumeration order, not in plan-name order; only
                // the groups within each bucket are sorted. Plans with no groups produce no call.
                if (DicPlanData != null && DicPlanData.Count > 0 && TaskAddChilds != null)
                {
                    foreach (var KEY in DicPlanData)
                    {
                        var ListValue = KEY.Value;
                        // A bucket is created only on its first Add, so each list reaching here
                        // holds at least one group.
                        if (ListValue != null && ListValue.Count > 0)
                        {
                            ListValue.Sort((x, y) => { return string.Compare(x.Name, y.Name); });
                        }
                        TaskAddChilds(KEY.Key, ListValue);
                        DoEventHelper.DoEventPro();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("TreeView_LoadTreeNode_PlanLevel方法出错", ex);
            }
        }

        /// <summary>
        /// 加载树的计划下的组级别节点。关联计划下符合搜索条件的组。
        /// </summary>
        /// <param name="aPlanRelateIndex">符合条件的计划关联索引列表</param>
        /// <param name="Key">帐户的Key</param>
        private void TreeView_LoadTreeNode_GroupLevel(List<long> aPlanRelateIndex, TreeViewSearchTask Key)
        {
            try
            {
                DbConnection aConn = BLL.Factory.DalFactory.DBManager.DBConn.GetConn(Key.Key);
                // Starts from the same group search conditions that found these plans in
                // LoadTreeViewIndex, then narrows them to the given plan UUIDs. Only groups that
                // matched the search are shown under these plans.
                var aWheres = BGroup.GetGroupSearchWheres(Key);

                var aWhereInPlan = BLL.Factory.DalFactory.EditorDB.Group.GetWhereContain(ESqlConnectionSign.And,
                    "PlanUUID", aPlanRelateIndex);
                // If the returned list were null, this Add would throw, and the catch below would
                // log the error with no groups added.
                aWheres.Add(aWhereInPlan);

                var sqlColumn = new List<SqlColumn>()
                {
                    new SqlColumn(){ ColumnName="ID"},
                    new SqlColumn(){ ColumnName="UUID"},
                    new SqlColumn(){ ColumnName="PlanUUID" },
                    new SqlColumn(){ ColumnName="Name" },
                    new SqlColumn(){ ColumnName="Pause" }
                };
                var DicPlanData = new Dictionary<long, List<TreeViewIndexData>>();
                // Rows are bucketed by PlanUUID exactly as in TreeView_LoadTreeNode_PlanLevel. The
                // result is one TaskAddChilds call per plan, with its groups sorted by name.
                BGroup.GetDataReader(aConn, aWheres, null, null, (_Reader) =>
                {
                    while (_Reader.Read())
                    {
                        long _ParentPlanID = MyConvert.ToLong(_Reader["PlanUUID"]);  //计划的"简略索引"
                        long _GroupUUID = MyConvert.ToLong(_Reader["UUID"]);
                        long _GroupID = MyConvert.ToLong(_Reader["ID"]);
                        string _GroupName = _Reader["Name"].ToString();
                        int _GroupPause = MyConvert.ToInt(_Reader["Pause"]);

                        var aIndexModel = new TreeViewIndexData();
                        aIndexModel.Name = _GroupName;
                        aIndexModel.Pause = _GroupPause;
                        aIndexModel.ID = _GroupID;
                        aIndexModel.UUID = _GroupUUID;
                        aIndexModel.ItemType = EDataType.Group;

                        if (!DicPlanData.ContainsKey(_ParentPlanID))
                        {
                            DicPlanData[_ParentPlanID] = new List<TreeViewIndexData>();
                        }

                        DicPlanData[_ParentPlanID].Add(aIndexModel);
                    }
                },
                  sqlColumn.ToArray());

                if (DicPlanData != null && DicPlanData.Count > 0 && TaskAddChilds != null)
                {
                    foreach (var KEY in DicPlanData)
                    {
                        var ListValue = KEY.Value;
                        if (ListValue != null && ListValue.Count > 0)
                        {
                            ListValue.Sort((x, y) => { return string.Compare(x.Name, y.Name); });
                        }
                        TaskAddChilds(KEY.Key, ListValue);
                        DoEventHelper.DoEventPro();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("TreeView_LoadTreeNode_GroupLevel方法出错", ex);
            }
        }
    }
}
