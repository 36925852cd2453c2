/*
 * Builds the lists of SqlWhere conditions that FilterManager uses for its word-check filter. Each
 * condition is joined with ESqlConnectionSign.And. One overload maps a data type to a single
 * state-range condition on that type's own state column. A second helper narrows plans or groups
 * to the tree-selected items that carry an edit status. The two-type overload reads the
 * repeat-keyword setting and builds raw subqueries over the keyword table to find keyword content
 * repeated within a plan or group. It then always appends a condition that drops keywords in the
 * Del state. Each helper is static, builds a new list on every call and reads only settings, tree
 * selection and tree status, never writing them.
 */
using System.Collections.Generic;
using System.Linq;

using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

using Editor.BLL.Factory;

namespace Editor.Application.Manager
{
    /// <summary>
    /// 审词过滤命名空间
    /// </summary>
    public partial class FilterManager
    {
        /// <summary>
        /// 获取审词过滤的条件集合
        /// </summary>
        /// <param name="basisType"></param>
        /// <returns></returns>
        private static List<SqlWhere> GetCheckWordSqlWhereList(EDataType basisType)
        {
            // A new list is built on every call, so callers may modify the result. Any basisType
            // without a case below falls through the switch and yields an empty list.
            List<SqlWhere> sqlWhereList = new List<SqlWhere>();

            switch (basisType)
            {
                case EDataType.Plan:
                    // Every case follows one pattern: it asks the data-access object for its own
                    // type for a between condition on that type's state column, using the same
                    // bounds 1 and 3 and the And sign. Only the object and the column name change
                    // from case to case.
                    var planWhere = DalFactory.EditorDB.Plan.GetWhereBetweenAnd(ESqlConnectionSign.And, "plan_state", 1, 3);
                    sqlWhereList.Add(planWhere);
                    break;
                case EDataType.Group:
                    var groupWhere = DalFactory.EditorDB.Group.GetWhereBetweenAnd(ESqlConnectionSign.And, "group_state", 1, 3);
                    sqlWhereList.Add(groupWhere);
                    break;
                case EDataType.Keyword:
                    var keywordWhere = DalFactory.EditorDB.Keyword.GetWhereBetweenAnd(ESqlConnectionSign.And, "keyw_state", 1, 3);
                    sqlWhereList.Add(keywordWhere);
                    break;
                case EDataType.Idea:
                    var ideaWhere = DalFactory.EditorDB.Idea.GetWhereBetweenAnd(ESqlConnectionSign.And, "idea_state", 1, 3);
                    sqlWhereList.Add(ideaWhere);
                    break;
                case EDataType.Android:
                    var androidWhere = DalFactory.EditorDB.Android.GetWhereBetweenAnd(ESqlConnectionSign.And, "android_state", 1, 3);
                    sqlWhereList.Add(androidWhere);
                    break;
                case EDataType.IOS:
                    var iosWhere = DalFactory.EditorDB.Ios.GetWhereBetweenAnd(ESqlConnectionSign.And, "ios_state", 1, 3);
                    sqlWhereList.Add(iosWhere);
                    break;
                case EDataType.Phone:
                    var phoneWhere = DalFactory.EditorDB.Phone.GetWhereBetweenAnd(ESqlConnectionSign.And, "phone_state", 1, 3);
                    sqlWhereList.Add(phoneWhere);
                    break;
                case EDataType.Sublink:
                    var sublinkWhere = DalFactory.EditorDB.Sublink.GetWhereBetweenAnd(ESqlConnectionSign.And, "sublink_state", 1, 3);
                    sqlWhereList.Add(sublinkWhere);
                    break;
                case EDataType.Highlight:
                    // The highlight and senior cases build the same kind of condition as the plain
                    // types. They differ only in the data-access object and the state column they
                    // name.
                    var highlightWhere = DalFactory.EditorDB.Highlight.GetWhereBetweenAnd(ESqlConnectionSign.And, "highlight_state", 1, 3);

                    sqlWhereList.Add(highlightWhere);
                    break;
                case EDataType.SeniorCss:
                    var seniorCssWhere = DalFactory.EditorDB.SeniorCss.GetWhereBetweenAnd(ESqlConnectionSign.And, "seniorcss_state", 1, 3);

                    sqlWhereList.Add(seniorCssWhere);
                    break;
                case EDataType.SeniorAndroid:
                    var seniorAndroidWhere = DalFactory.EditorDB.SeniorAndroid.GetWhereBetweenAnd(ESqlConnectionSign.And, "seniorandroid_state", 1, 3);
                    sqlWhereList.Add(seniorAndroidWhere);
                    break;
                case EDataType.SeniorImgLink:
                    var seniorLandingWithLinkwhere = DalFactory.EditorDB.SeniorImgLink.GetWhereBetweenAnd(ESqlConnectionSign.And, "seniorimglink_state", 1, 3);
                    sqlWhereList.Add(seniorLandingWithLinkwhere);
                    break;
                case EDataType.SeniorGolden:
                    var seniorGlodenwhere = DalFactory.EditorDB.SeniorGolden.GetWhereBetweenAnd(ESqlConnectionSign.And, "seniorgolden_state", 1, 3);
                    sqlWhereList.Add(seniorGlodenwhere);
                    break;
                case EDataType.SeniorAndroidMulti:
                    var seniorAndroidMultiwhere = DalFactory.EditorDB.SeniorAndroidMulti.GetWhereBetweenAnd(ESqlConnectionSign.And, "seniorandroidmulti_state", 1, 3);
                    sqlWhereList.Add(seniorAndroidMultiwhere);
                    break;
                case EDataType.SeniorBooth:
                    var seniorBoothwhere = DalFactory.EditorDB.SeniorBooth.GetWhereBetweenAnd(ESqlConnectionSign.And, "seniorbooth_state", 1, 3);
                    sqlWhereList.Add(seniorBoothwhere);
                    break;
                case EDataType.SeniorBanner:
                    var seniorBannerwhere = DalFactory.EditorDB.SeniorBanner.GetWhereBetweenAnd(ESqlConnectionSign.And, "seniorbanner_state", 1, 3);
                    sqlWhereList.Add(seniorBannerwhere);
                    break;
                case EDataType.SeniorBooking:
                    var seniorBookingwhere = DalFactory.EditorDB.SeniorBooking.GetWhereBetweenAnd(ESqlConnectionSign.And, "seniorbooking_state", 1, 3);
                    sqlWhereList.Add(seniorBookingwhere);
                    break;
                case EDataType.SeniorDetail:
                    var seniorDetailwhere = DalFactory.EditorDB.SeniorDetail.GetWhereBetweenAnd(ESqlConnectionSign.And, "seniordetail_state", 1, 3);
                    sqlWhereList.Add(seniorDetailwhere);
                    break;
                case EDataType.SeniorIos:
                    var seniorIoswhere = DalFactory.EditorDB.SeniorIos.GetWhereBetweenAnd(ESqlConnectionSign.And, "seniorios_state", 1, 3);
                    sqlWhereList.Add(seniorIoswhere);
                    break;
                case EDataType.SeniorIosMulti:
                    var seniorIosMultiwhere = DalFactory.EditorDB.SeniorIosMulti.GetWhereBetweenAnd(ESqlConnectionSign.And, "senioriosmulti_state", 1, 3);
                    sqlWhereList.Add(seniorIosMultiwhere);
                    break;
                case EDataType.SeniorHunter:
                    var seniorHunterwhere = DalFactory.EditorDB.SeniorHunter.GetWhereBetweenAnd(ESqlConnectionSign.And, "seniorhunter_state", 1, 3);
                    sqlWhereList.Add(seniorHunterwhere);
                    break;
            }

            // The list holds at most one condition here, because each case adds one and then
            // breaks.
            return sqlWhereList;
        }

        /// <summary>
        /// 获取审词过滤的条件集合
        /// </summary>
        /// <param name="basisType"></param>
        /// <returns></returns>
        private static List<SqlWhere> GetCheckWordSqlIgnoreDelWhereList(EDataType basisType)
        {
            // Only Plan and Group are handled. Every other type reaches the default branch and
            // returns an empty list, which adds no restriction.
            List<SqlWhere> sqlWhereList = new List<SqlWhere>();

            switch (basisType)
            {
                case EDataType.Plan:
                    // The current tree selection comes from MainManager. A null result and an
                    // empty list are treated the same way, as no selection.
                    List<long> planIndexList = MainManager.GetTreeSelectPlanIndex();
                    if (planIndexList == null
                        || planIndexList.Count == 0)
                    {
                        // The custom text "1=1" always holds, so with nothing selected every plan
                        // passes this condition.
                        var rootPlanWhere = DalFactory.EditorDB.Plan.GetWhereCustom(ESqlConnectionSign.And, "1=1");
                        sqlWhereList.Add(rootPlanWhere);
                    }
                    else
                    {
                        // Only selected plans whose tree status for the current database key is
                        // not ETagType.None are kept. For example, if plans 5, 8 and 9 are
                        // selected and only 8 has a status, the list becomes {8}.
                        List<long> hasStatusPlanIndexList = new List<long>();
                        foreach (long curPlanId in planIndexList)
                        {
                            if (TreeEditStatusHelper.GetTreeStatus(MainManager.CurrentDBKey, EDataType.Plan, curPlanId) != ETagType.None)
                            {
                                hasStatusPlanIndexList.Add(curPlanId);
                            }
                        }
                        // The list is never null here because it was created just above, so only
                        // the count decides the branch. With ids kept, plan_id is limited to
                        // exactly those ids through a contains condition.
                        if (hasStatusPlanIndexList != null && hasStatusPlanIndexList.Count > 0)
                        {
                            var planWhere = DalFactory.EditorDB.Plan.GetWhereContain(ESqlConnectionSign.And, "plan_id",
                                hasStatusPlanIndexList);
                            sqlWhereList.Add(planWhere);
                        }
                        else
                        {
                            // 主要由于可能有计划选择而并未新增和删除
                            var rootPlanWhere = DalFactory.EditorDB.Plan.GetWhereCustom(ESqlConnectionSign.And, "plan_id=0");
                            // Unlike the no-selection case, which matches all plans, a selection
                            // where no plan has a status produces the condition plan_id=0. The
                            // outcome therefore differs between selecting nothing and selecting
                            // only unchanged plans.
                            sqlWhereList.Add(rootPlanWhere);
                        }
                    }
                    break;
                case EDataType.Group:
                    // The group branch mirrors the plan branch. It uses the group tree selection,
                    // EDataType.Group for the status lookup and the group_id column.
                    List<long> groupIndexList = MainManager.GetTreeSelectGroupIndex();
                    if (groupIndexList == null
                        || groupIndexList.Count == 0)
                    {
                        var rootGroupWhere = DalFactory.EditorDB.Group.GetWhereCustom(ESqlConnectionSign.And, "1=1");
                        sqlWhereList.Add(rootGroupWhere);
                    }
                    else
                    {
                        List<long> hasStatusGroupIndexList = new List<long>();
                        foreach (long curGroupId in groupIndexList)
                        {
                            // Groups whose status is ETagType.None are dropped, in the same way as
                            // plans above.
                            if (TreeEditStatusHelper.GetTreeStatus(MainManager.CurrentDBKey, EDataType.Group, curGroupId) != ETagType.None)
                            {
                                hasStatusGroupIndexList.Add(curGroupId);
                            }
                        }

                        if (hasStatusGroupIndexList != null && hasStatusGroupIndexList.Count > 0)
                        {
                            var groupWhere = DalFactory.EditorDB.Group.GetWhereContain(ESqlConnectionSign.And, "group_id",
                                hasStatusGroupIndexList);
                            sqlWhereList.Add(groupWhere);
                        }
                        else
                        {
                            // When no selected group has a status, the condition falls back to
                            // group_id=0, as plan_id=0 does for plans.
                            var rootGroupWhere = DalFactory.EditorDB.Group.GetWhereCustom(ESqlConnectionSign.And, "group_id=0");
                            sqlWhereList.Add(rootGroupWhere);
                        }
                    }
                    break;
                default:
                    break;
            }

            return sqlWhereList;
        }

        /// <summary>
        /// 获取审词过滤的条件集合
        /// </summary>
        /// <param name="basisType"></param>
        /// <param name="sectionType"></param>
        /// <returns></returns>
        private static List<SqlWhere> GetCheckWordSqlWhereList(EDataType basisType, EDataType sectionType)
        {
            // The result holds one condition chosen by sectionType, and it always ends with the
            // keyword-state condition added after the switch.
            List<SqlWhere> sqlWhereList = new List<SqlWhere>();

            // When no setting is stored, a default is built with every flag false, so each section
            // below takes its non-same-mode branch. Of these flags, only IsSameMode and
            // IsSamePhrash are read in this method.
            var setting = EditorSettingManager.LoadDelRepeatKeywordSetting();
            if (setting == null)
            {
                setting = new Domain.Setting.DelRepeatKeywordSetting();
                setting.IsSameMode = false;
                setting.IsSamePhrash = false;
                setting.TargetType = EDataType.Keyword;
                setting.IsUnShowDeleatedKeyword = false;
                setting.IsUnShowPausedKeyword = false;
            }

            // This matches keyword rows whose state differs from the integer value of
            // ETagType.None.
            string nokeyWhereStr = "keyw_state<>" + (int)ETagType.None;
            // The derived table jj counts keyword rows not in the ETagType.Del state, grouped by
            // basis_id, group_id and keyw_content. It keeps only groups with num>1, meaning the
            // same content appears more than once under one basis and group.
            string notigStr = "keyw_id in (select keyw_id from (select basis_id,group_id,keyw_content,count(*) as num from JW_Keyword where keyw_state <> " + (int)Domain.CommEnum.ETagType.Del + " group by basis_id,group_id,keyw_content) as jj where num>1)";

            // 根据配置设置搜索选项
            switch (sectionType)
            {
                // For the Group section, with both same-mode and same-phrase on, the text matches
                // groups that hold content repeated within the group, or plans holding repeated
                // content. It ties further subqueries to content repeated anywhere and to rows
                // picked out by notigStr.
                case EDataType.Group:
                    string groupWher = string.Empty;
                    if (setting.IsSameMode)
                    {
                        if (setting.IsSamePhrash)
                        {
                            groupWher = "group_id in(select group_id from " + JW_Keyword.TableName
                                + " where keyw_state<>3 GROUP BY group_id,keyw_content HAVING count(1)>1) or plan_id in(select plan_id from " + JW_Keyword.TableName
                                + " where keyw_state<>3 GROUP BY plan_id,keyw_content HAVING count(1)>1) and group_id in(select group_id from " + JW_Keyword.TableName
                                + " where keyw_content in(select keyw_content from " + JW_Keyword.TableName
                                + " where keyw_state<>3 GROUP BY keyw_content HAVING count(1)>1)) and group_id in(select group_id from " + JW_Keyword.TableName
                                + " where " + notigStr + ")";
                            // A second clause is appended after " or ". It covers rows with
                            // plan_id=0 and is built from the same kinds of subqueries.
                            groupWher += " or ";

                            string allPlanStr = "plan_id=0 and group_id in(select group_id from " + JW_Keyword.TableName
                                + " where keyw_state<>3 GROUP BY plan_id,keyw_content HAVING count(1)>1) and group_id in(select group_id from " + JW_Keyword.TableName
                                + " where keyw_content in(select keyw_content from " + JW_Keyword.TableName
                                + " where keyw_state<>3 GROUP BY keyw_content HAVING count(1)>1)) and group_id in(select group_id from " + JW_Keyword.TableName
                                + " where " + notigStr + ")";
                            groupWher += allPlanStr;
                        }
                        else
                        {
                            // With same-mode on and same-phrase off, three tests are joined by or.
                            // They match a plan with repeated content, a group with repeated
                            // content, or a group containing content that appears in rows whose
                            // state is not None.
                            groupWher = "plan_id in(select plan_id from " + JW_Keyword.TableName
                                + " where keyw_state<>3 GROUP BY plan_id,keyw_content HAVING count(1)>1) or group_id in(select group_id from " + JW_Keyword.TableName
                                + " where keyw_state<>3 GROUP BY group_id,keyw_content HAVING count(1)>1) or group_id in(select group_id from " + JW_Keyword.TableName
                                + " where keyw_content in(select keyw_content from " + JW_Keyword.TableName
                                + " where " + nokeyWhereStr + "))";
                        }
                    }
                    else
                    {
                        // When same-mode is off, the text selects groups that hold keyword rows
                        // with no plan (null or 0), rows with no group (null or 0), or rows whose
                        // state is not None.
                        groupWher = "group_id in(select group_id from " + JW_Keyword.TableName
                            + " where plan_id is null or plan_id=0) or group_id in(select group_id from " + JW_Keyword.TableName
                            + " where group_id is null or group_id=0) or group_id in(select group_id from " + JW_Keyword.TableName
                            + " where " + nokeyWhereStr + ")";
                    }

                    // For every section type, the custom condition is created through the Keyword
                    // data-access object. The assembled text is passed through unchanged as an And
                    // condition.
                    var groupWhere = DalFactory.EditorDB.Keyword.GetWhereCustom(ESqlConnectionSign.And, groupWher);
                    sqlWhereList.Add(groupWhere);
                    break;
                // For the Keyword section, with both flags on, a keyword matches in any of these
                // cases: its plan or group holds repeated content, its content repeats within some
                // plan, or its id is in the notigStr set.
                case EDataType.Keyword:
                    string keyWher = string.Empty;
                    if (setting.IsSameMode)
                    {
                        if (setting.IsSamePhrash)
                        {
                            keyWher = "plan_id in(select plan_id from " + JW_Keyword.TableName
                                + " where keyw_state<>3 GROUP BY plan_id,keyw_content HAVING count(1)>1) or group_id in(select group_id from " + JW_Keyword.TableName
                                + " where keyw_state<>3 GROUP BY group_id,keyw_content HAVING count(1)>1) or keyw_content in(select keyw_content from(select keyw_content,count(*) as num from " + JW_Keyword.TableName
                                + " where keyw_state<>3 group by plan_id,keyw_content) as jj where num>1) or keyw_id in(select keyw_id from " + JW_Keyword.TableName
                                + " where " + notigStr + ")";
                            keyWher += " or ";

                            // The extra clause appended after " or " targets keywords with
                            // group_id=0. It requires their plan to show repeated content per
                            // group and their content to match the notigStr rows.
                            string allGroupStr = "group_id=0 and plan_id in(select plan_id from " + JW_Keyword.TableName
                                + " where keyw_state<>3 GROUP BY group_id,keyw_content HAVING count(1)>1) and keyw_id in(select keyw_id from " + JW_Keyword.TableName
                                + " where keyw_content in(select keyw_content from " + JW_Keyword.TableName
                                + " where " + notigStr + "))";
                            keyWher += allGroupStr;
                        }
                        else
                        {
                            // Without same-phrase, a keyword matches if its plan or group holds
                            // repeated content or if its id belongs to a row whose state is not
                            // None.
                            keyWher = "plan_id in(select plan_id from " + JW_Keyword.TableName
                                + " where keyw_state<>3 GROUP BY plan_id,keyw_content HAVING count(1)>1) or group_id in(select group_id from " + JW_Keyword.TableName
                                + " where keyw_state<>3 GROUP BY group_id,keyw_content HAVING count(1)>1) or keyw_id in(select keyw_id from " + JW_Keyword.TableName
                                + " where " + nokeyWhereStr + ")";
                        }
                    }
                    else
                    {
                        // When same-mode is off, keywords match if they have no plan (null or 0),
                        // if their group_id is absent from the keyword table's group ids, or if
                        // their state is not None.
                        keyWher = "plan_id is null or plan_id=0 or group_id not in(select group_id from " + JW_Keyword.TableName
                            + ") or keyw_id in(select keyw_id from " + JW_Keyword.TableName
                            + " where " + nokeyWhereStr + ")";
                    }

                    var keyWhere = DalFactory.EditorDB.Keyword.GetWhereCustom(ESqlConnectionSign.And, keyWher);
                    sqlWhereList.Add(keyWhere);
                    break;
                // The Plan section follows the Group section, but every outer test is expressed on
                // plan_id instead of group_id.
                case EDataType.Plan:
                    string planWher = string.Empty;
                    if (setting.IsSameMode)
                    {
                        if (setting.IsSamePhrash)
                        {
                            planWher = "plan_id in(select plan_id from " + JW_Keyword.TableName
                                + " where keyw_state<>3 GROUP BY plan_id,keyw_content HAVING count(1)>1) or group_id in(select group_id from " + JW_Keyword.TableName
                                + " where keyw_state<>3 GROUP BY group_id,keyw_content HAVING count(1)>1) and plan_id in(select plan_id from " + JW_Keyword.TableName
                                + " where keyw_content in(select keyw_content from " + JW_Keyword.TableName
                                + " where keyw_state<>3 GROUP BY keyw_content HAVING count(1)>1)) and plan_id in(select plan_id from " + JW_Keyword.TableName
                                + " where " + notigStr + ")";
                            planWher += " or ";

                            // Like the group and keyword variants, this clause appended after " or
                            // " covers rows with group_id=0 and ends with the notigStr
                            // restriction.
                            string allGroupInPlanStr = "group_id=0 and plan_id in(select plan_id from " + JW_Keyword.TableName
                                + " where keyw_state<>3 GROUP BY group_id,keyw_content HAVING count(1)>1) and plan_id in(select plan_id from " + JW_Keyword.TableName
                                + " where keyw_content in(select keyw_content from " + JW_Keyword.TableName
                                + " where keyw_state<>3 GROUP BY keyw_content HAVING count(1)>1)) and plan_id in(select plan_id from " + JW_Keyword.TableName
                                + " where " + notigStr + ")";
                            planWher += allGroupInPlanStr;
                        }
                        else
                        {
                            planWher = "plan_id in(select plan_id from " + JW_Keyword.TableName
                                + " where keyw_state<>3 GROUP BY plan_id,keyw_content HAVING count(1)>1) or group_id in(select group_id from " + JW_Keyword.TableName
                                + " where keyw_state<>3 GROUP BY group_id,keyw_content HAVING count(1)>1) or plan_id in(select plan_id from " + JW_Keyword.TableName
                                + " where keyw_content in(select keyw_content from " + JW_Keyword.TableName
                                + " where " + nokeyWhereStr + "))";
                        }
                    }
                    else
                    {
                        // When same-mode is off, plans match if they hold keyword rows with no
                        // plan, rows with no group, or rows whose state is not None.
                        planWher = "plan_id in(select plan_id from " + JW_Keyword.TableName
                            + " where plan_id is null or plan_id=0) or plan_id in(select plan_id from " + JW_Keyword.TableName
                            + " where group_id is null or group_id=0) or plan_id in(select plan_id from " + JW_Keyword.TableName
                            + " where " + nokeyWhereStr + ")";
                    }

                    // Any other sectionType skips the switch entirely and adds no section
                    // condition, leaving only the state condition below.
                    var planWhere = DalFactory.EditorDB.Keyword.GetWhereCustom(ESqlConnectionSign.And, planWher);
                    sqlWhereList.Add(planWhere);
                    break;
            }

            // 将不显示已删除关键词和暂停关键词的条件放置到最后
            var resumeKeywordWhere = DalFactory.EditorDB.Keyword.GetWhereNotEqual(ESqlConnectionSign.And,
                "keyw_state", ETagType.Del);
            // The state condition is added on every path through this method, so the returned list
            // is never empty. It excludes keywords whose keyw_state equals ETagType.Del.
            sqlWhereList.Add(resumeKeywordWhere);

            // The returned list holds at most two conditions, with the section condition first and
            // the state condition last.
            return sqlWhereList;
        }
    }
}
