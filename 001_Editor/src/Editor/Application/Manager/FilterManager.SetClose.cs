/*
 * Maintains the per-data-type filter state held in MainFilter and mirrors each change to the UI
 * through MainManager. The Set methods store header, text and template filters under an EDataType
 * and push a description. The Close methods clear or reset those entries and collapse the matching
 * UI element, and CloseAll runs all three closes for one type or for a fixed list of types.
 * GetDelRepeatKeywordWhere builds extra SQL conditions for keyword data from the saved
 * duplicate-keyword setting, choosing how wide the duplicate search is and which columns must
 * match. Every public method except CloseAll(type) catches and logs its own exceptions instead of
 * propagating them, so a failure can leave state partly updated.
 */
using Editor.BLL.Factory;
using Editor.Domain;
using Editor.Domain.Common.Filter;
using Editor.Domain.Common.Report;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Editor.Domain.Setting;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;

namespace Editor.Application.Manager
{
    /// <summary>
    /// 过滤器管理
    /// </summary>
    public partial class FilterManager
    {
        #region 附带SQL条件语句
        /// <summary>
        ///     重复设置的条件语句
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private static List<SqlWhere> GetDelRepeatKeywordWhere(EDataType type)
        {
            // Only keyword data gets extra conditions; for any other type the empty list carries
            // neither the duplicate check nor the Tag exclusion added at the end.
            if (!type.Equals(EDataType.Keyword))
                return new List<SqlWhere>();

            // Filled in order: at most one duplicate-check expression from the switch, then the
            // Tag condition, which is added whenever this point is reached.
            var where = new List<SqlWhere>();
            // Column names spliced into the SQL text. CellRowNo is compared with <> in every
            // subquery, and Tag chooses the CASE result once a match exists.
            const string tagName = "Tag";
            const string cellRowNo = "CellRowNo";

            #region 关键词

            // When no setting is saved, the defaults give target Plan with the mode and phrase
            // flags off, so the first kind below, scoped by CampaignId and AdgroupId, is used.
            var setting = EditorSettingManager.LoadDelRepeatKeywordSetting();
            if (setting == null)
            {
                setting = new DelRepeatKeywordSetting
                {
                    IsSameMode = false,
                    IsSamePhrash = false,
                    TargetType = EDataType.Plan,
                    IsUnShowDeleatedKeyword = false,
                    IsUnShowPausedKeyword = false
                };
            }

            // TargetType sets how wide the duplicate search is: Plan matches within the same
            // CampaignId and AdgroupId, Group within the same CampaignId, Keyword across the whole
            // table. Any other value adds no expression, leaving only the Tag condition.
            switch (setting.TargetType)
            {
                case EDataType.Plan:
                    string stringWhere = string.Empty;
                    // IsSameMode adds a [Keyword] equality to the subquery; without it the first
                    // kind checks only the scope columns and CellRowNo.
                    if (setting.IsSameMode)
                    {
                        // When both the mode flag and the phrase flag are set, the comparison also
                        // requires an equal MatchType. The first expression's Tag-based branches
                        // return 4, 3 or 2, so "1=" is never true for it; the second expression,
                        // like the mode-only one below, returns 3, 2 or 1.
                        if (setting.IsSamePhrash)
                        {
                            //第三种
                            stringWhere = " 1=(case " +
                                          "    when (not exists(select * from " + JW_Keyword.TableName + " where CampaignId= " + JW_Keyword.TableName +
                                          ".CampaignId and AdgroupId=" + JW_Keyword.TableName + ".AdgroupId and [Keyword]= " + JW_Keyword.TableName +
                                          ".[Keyword] and [MatchType]= " + JW_Keyword.TableName + ".[MatchType] and [" + cellRowNo + "]<> " + JW_Keyword.TableName +
                                          ".[" + cellRowNo + "]" + ")" +
                                          "        ) " +
                                          "      then 0 " +
                                          "     when (" + JW_Keyword.TableName + ".[" + tagName + "]=2) " +
                                          "     then 4 " +
                                          "     when (" + JW_Keyword.TableName + ".[" + tagName + "]=1) " +
                                          "     then 3 " +
                                          "     else 2" +
                                          "    end)";
                            // " and 1<>0" is appended with no separator, and sortStr is appended
                            // later after " or". Both must keep their leading space, or the
                            // pieces run together into one token.
                            stringWhere = stringWhere + " and 1<>0";
                            // Trace of this expression: a row with a match and Tag=2 gives 3,
                            // Tag=1 gives 2 and any other Tag gives 1. So only matched rows whose
                            // Tag is neither 1 nor 2 satisfy 1=(...), and a row with no match
                            // gives 0 and fails.
                            string sortStr = " 1=(case " +
                                             "    when (not exists(select * from " + JW_Keyword.TableName + " where CampaignId= " + JW_Keyword.TableName +
                                             ".CampaignId and AdgroupId=" + JW_Keyword.TableName + ".AdgroupId and [Keyword]= " + JW_Keyword.TableName +
                                             ".[Keyword] and [MatchType]= " + JW_Keyword.TableName + ".[MatchType] and [" + cellRowNo + "]<> " + JW_Keyword.TableName +
                                             ".[" + cellRowNo + "]" + ")" +
                                             "        ) " +
                                             "      then 0 " +
                                             "     when (" + JW_Keyword.TableName + ".[" + tagName + "]=2) " +
                                             "     then 3 " +
                                             "     when (" + JW_Keyword.TableName + ".[" + tagName + "]=1) " +
                                             "     then 2 " +
                                             "     else 1" +
                                             "    end)";
                            // The first expression and this one are joined with " or " between
                            // "1<>0" and " 1=". Any change here must keep the concatenated
                            // SQL valid.
                            stringWhere = stringWhere + " or" + sortStr;
                        }
                        else
                        {
                            //第二种
                            stringWhere = " 1=(case " +
                                          "    when (not exists(select * from " + JW_Keyword.TableName + " where CampaignId= " + JW_Keyword.TableName +
                                          ".CampaignId and AdgroupId=" + JW_Keyword.TableName + ".AdgroupId and [Keyword]= " + JW_Keyword.TableName +
                                          ".[Keyword] and [" + cellRowNo + "]<> " + JW_Keyword.TableName + ".[" + cellRowNo + "]" +
                                          ")" + @") 
      then 0 
     when (" + JW_Keyword.TableName + @".[" + tagName + @"]=2) 
     then 3 
     when (" + JW_Keyword.TableName + @".[" + tagName + @"]=1) 
     then 2 
     else 1
    end)";
                        }
                    }
                    else
                    {
                        //第一种
                        stringWhere = @" 1=(case 
    when (not exists(select * from " + JW_Keyword.TableName + " where CampaignId= " + JW_Keyword.TableName +
             ".CampaignId and AdgroupId=" + JW_Keyword.TableName + ".AdgroupId and " + JW_Keyword.TableName + ".[" + cellRowNo + "]<> " + JW_Keyword.TableName +
             ".[" + cellRowNo + "]" + ")" + @") 
    then 0 
     else 1
    end)";
                    }

                    // Whichever kind was built, the single string is wrapped as one custom
                    // condition joined with And. In the first kind a row with a match gives 1 and
                    // passes, and a row without one gives 0 and is dropped.
                    SqlWhere filterKeywordSameWhere = DalFactory.EditorDB.Keyword.GetWhereCustom(ESqlConnectionSign.And, stringWhere);
                    where.Add(filterKeywordSameWhere);
                    break;
                // Same three kinds as the Plan case, but the subqueries drop the AdgroupId
                // equality, so a match can come from any ad group of the same campaign.
                case EDataType.Group:
                    string stringWhere1 = string.Empty;
                    // Same flag logic as for Plan: IsSameMode adds the [Keyword] equality, and
                    // IsSamePhrash adds [MatchType] on top of it.
                    if (setting.IsSameMode)
                    {
                        if (setting.IsSamePhrash)
                        {
                            //第三种
                            stringWhere1 = " 1=(case " +
                                           "    when (not exists(select * from " + JW_Keyword.TableName + " where CampaignId= " + JW_Keyword.TableName +
                                           ".CampaignId and [Keyword]= " + JW_Keyword.TableName + ".[Keyword] and [MatchType]= " + JW_Keyword.TableName +
                                           ".[MatchType] and [" + cellRowNo + "]<> " + JW_Keyword.TableName + ".[" + cellRowNo + "]" + ")" +
                                           "        ) " +
                                           "      then 0 " +
                                           "     when (" + JW_Keyword.TableName + ".[" + tagName + "]=2) " +
                                           "     then 4 " +
                                           "     when (" + JW_Keyword.TableName + ".[" + tagName + "]=1) " +
                                           "     then 3 " +
                                           "     else 2" +
                                           "    end)";
                            // Appended with its leading space so the text stays separated from the
                            // closing "end)" of the first expression.
                            stringWhere1 = stringWhere1 + " and 1<>0";
                            string sortStr = " 1=(case " +
                                             "    when (not exists(select * from " + JW_Keyword.TableName + " where CampaignId= " + JW_Keyword.TableName +
                                             ".CampaignId and [Keyword]= " + JW_Keyword.TableName + ".[Keyword] and [MatchType]= " + JW_Keyword.TableName +
                                             ".[MatchType] and [" + cellRowNo + "]<> " + JW_Keyword.TableName + ".[" + cellRowNo + "]" + ")" +
                                             "        ) " +
                                             "      then 0 " +
                                             "     when (" + JW_Keyword.TableName + ".[" + tagName + "]=2) " +
                                             "     then 3 " +
                                             "     when (" + JW_Keyword.TableName + ".[" + tagName + "]=1) " +
                                             "     then 2 " +
                                             "     else 1" +
                                             "    end)";
                            // AND binds tighter than OR in SQL, so the result reads as (first and
                            // 1<>0) or second. The first expression only yields 0, 2, 3 or 4, so
                            // rows pass through the second one.
                            stringWhere1 = stringWhere1 + " or" + sortStr;
                        }
                        else
                        {
                            //第二种
                            stringWhere1 = " 1=(case " +
                                           "    when (not exists(select * from " + JW_Keyword.TableName + " where CampaignId= " + JW_Keyword.TableName +
                                           ".CampaignId and [Keyword]= " + JW_Keyword.TableName + ".[Keyword] and [" + cellRowNo + "]<> " + JW_Keyword.TableName + ".[" + cellRowNo + "]" +
                                           ")" + @") 
      then 0 
     when (" + JW_Keyword.TableName + @".[" + tagName + @"]=2) 
     then 3 
     when (" + JW_Keyword.TableName + @".[" + tagName + @"]=1) 
     then 2 
     else 1
    end)";
                        }
                    }
                    else
                    {
                        //第一种
                        stringWhere1 = @" 1=(case 
    when (not exists(select * from " + JW_Keyword.TableName + " where CampaignId= " + JW_Keyword.TableName + ".CampaignId and " +
                       JW_Keyword.TableName + @".[" + cellRowNo + "]<> " + JW_Keyword.TableName + ".[" + cellRowNo + "]" + ")" + @") 
    then 0 
     else 1
    end)";
                    }

                    // Wrapped and joined with And exactly as in the Plan case.
                    SqlWhere filterKeywordSameWhere1 = DalFactory.EditorDB.Keyword.GetWhereCustom(ESqlConnectionSign.And, stringWhere1);
                    where.Add(filterKeywordSameWhere1);
                    break;
                // Keyword target: the subqueries carry no CampaignId or AdgroupId equality, so a
                // match can come from any row in the table.
                case EDataType.Keyword:
                    string stringWhere2 = string.Empty;
                    // Same flag logic again: the first kind compares only CellRowNo, the second
                    // adds [Keyword], and the third adds [MatchType] as well.
                    if (setting.IsSameMode)
                    {
                        if (setting.IsSamePhrash)
                        {
                            //第三种
                            stringWhere2 = " 1=(case " +
                                           "    when (not exists(select * from " + JW_Keyword.TableName + " where [Keyword]= " + JW_Keyword.TableName +
                                           ".[Keyword] and [MatchType]= " + JW_Keyword.TableName + ".[MatchType] and [" + cellRowNo + "]<> " + JW_Keyword.TableName +
                                           ".[" + cellRowNo + "]" + ")" +
                                           "        ) " +
                                           "      then 0 " +
                                           "     when (" + JW_Keyword.TableName + ".[" + tagName + "]=2) " +
                                           "     then 4 " +
                                           "     when (" + JW_Keyword.TableName + ".[" + tagName + "]=1) " +
                                           "     then 3 " +
                                           "     else 2" +
                                           "    end)";
                            stringWhere2 = stringWhere2 + " and 1<>0";
                            string sortStr = " 1=(case " +
                                             "    when (not exists(select * from " + JW_Keyword.TableName + " where [Keyword]= " + JW_Keyword.TableName +
                                             ".[Keyword] and [MatchType]= " + JW_Keyword.TableName + ".[MatchType] and [" + cellRowNo + "]<> " + JW_Keyword.TableName +
                                             ".[" + cellRowNo + "]" + ")" +
                                             "        ) " +
                                             "      then 0 " +
                                             "     when (" + JW_Keyword.TableName + ".[" + tagName + "]=2) " +
                                             "     then 3 " +
                                             "     when (" + JW_Keyword.TableName + ".[" + tagName + "]=1) " +
                                             "     then 2 " +
                                             "     else 1" +
                                             "    end)";
                            // Trace: a matched row with Tag=2 gives 4 in the first expression and
                            // 3 in the second, so 1=4 and 1=3 both fail and the row is excluded. A
                            // matched row whose Tag is neither 1 nor 2 gives 1 in the second
                            // expression and passes.
                            stringWhere2 = stringWhere2 + " or" + sortStr;
                        }
                        else
                        {
                            //第二种
                            stringWhere2 = " 1=(case " +
                                           "    when (not exists(select * from " + JW_Keyword.TableName + " where [Keyword]= " + JW_Keyword.TableName + ".[Keyword] and [" + cellRowNo + "]<> " +
                                           JW_Keyword.TableName + ".[" + cellRowNo + "]" +
                                           ")" + @") 
      then 0 
     when (" + JW_Keyword.TableName + @".[" + tagName + @"]=2) 
     then 3 
     when (" + JW_Keyword.TableName + @".[" + tagName + @"]=1) 
     then 2 
     else 1
    end)";
                        }
                    }
                    else
                    {
                        //第一种
                        stringWhere2 = @" 1=(case 
    when (not exists(select * from " + JW_Keyword.TableName + " where " + JW_Keyword.TableName + ".[" + cellRowNo + "]<> " + JW_Keyword.TableName +
                       ".[" + cellRowNo + "]" + ")" + @") 
    then 0 
     else 1
    end)";
                    }

                    // Wrapped and joined with And exactly as in the other two cases.
                    SqlWhere filterKeywordSameWhere2 = DalFactory.EditorDB.Keyword.GetWhereCustom(ESqlConnectionSign.And, stringWhere2);
                    where.Add(filterKeywordSameWhere2);
                    break;
            }

            #endregion

            // Added after the switch for every target, so keyword rows whose Tag equals
            // ETagType.Del are excluded even when no duplicate expression was built.
            SqlWhere filterTagTypeWhere = DalFactory.EditorDB.Keyword.GetWhereNotEqual(
                ESqlConnectionSign.And, nameof(JW_Keyword.Tag), ETagType.Del);

            where.Add(filterTagTypeWhere);
            // Holds two conditions for Plan, Group and Keyword targets and one for any other
            // target.
            return where;
        }

        #endregion
        /// <summary>
        /// 关闭标题筛选
        /// </summary>
        /// <param name="type"></param>
        /// <param name="aIndexFlag"></param>
        public static void CloseHeaderSearch(EDataType type, string aIndexFlag)
        {
            // Exceptions are logged, not rethrown; if anything before the visibility call throws,
            // the UI is not collapsed.
            try
            {
                ConcurrentDictionary<string, MHeaderSearch> searchs = new ConcurrentDictionary<string, MHeaderSearch>();
                // When the type has no header filters yet, nothing is removed, but the visibility
                // call below still runs.
                if (MainFilter.HeaderSearch.TryGetValue(type, out searchs))
                {
                    // A null aIndexFlag means every header filter of the type; CloseAll(type)
                    // passes null.
                    if (aIndexFlag == null)
                    {
                        searchs.Clear();
                    }
                    else
                    {
                        MHeaderSearch vuale = null;
                        // TryRemove just returns false when no filter is stored under aIndexFlag,
                        // so closing an already closed column filter changes nothing.
                        searchs.TryRemove(aIndexFlag, out vuale);
                    }
                }
                // The same aIndexFlag, null included, is passed on so MainManager collapses the
                // matching header display.
                MainManager.SetHeaderSearchVisibility(type, aIndexFlag, Visibility.Collapsed);

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 禁用文本过滤
        /// </summary>
        /// <param name="type"></param>
        public static void CloseTextSearch(EDataType type)
        {
            try
            {
                var search = new MTextSearch();
                // Text filters are reset in place rather than removed, so after a normal return
                // the type has an MTextSearch entry with an empty list, an empty string and
                // SearchIsAccurate false.
                if (MainFilter.TextSearch.TryGetValue(type, out search))
                {
                    search.SearchIsAccurate = false;
                    search.SearchText = new List<string>();
                    search.SearchTextString = "";
                }
                else
                {
                    // For a type never filtered before, an empty entry is created and stored, so
                    // later lookups in TextSearch find one.
                    search = new MTextSearch();
                    search.SearchIsAccurate = false;
                    search.SearchText = new List<string>();
                    search.SearchTextString = "";
                    MainFilter.TextSearch[type] = search;
                }
                // Runs on both paths, whether the entry was reset or newly created.
                MainManager.SetTextSearchVisibility(type, Visibility.Collapsed);

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 禁用模板过滤
        /// </summary>
        /// <param name="type"></param>
        public static void CloseTemplateSearch(EDataType type)
        {
            try
            {
                var search = new MTemplateSearch();

                // Unlike text filters, the template entry is removed outright; TryRemove returns
                // false without error when the type has none.
                MainFilter.TemplateSearch.TryRemove(type, out search);

                MainManager.SetTemplateSearchVisibility(type, Visibility.Collapsed);

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 关闭所有过滤
        /// </summary>
        public static void CloseAll()
        {
            try
            {
                // The three close methods inside each CloseAll(type) catch their own exceptions,
                // so a failure for one type does not stop the remaining types; the outer catch
                // only sees what escapes them.
                CloseAll(EDataType.Group);
                CloseAll(EDataType.Keyword);
                CloseAll(EDataType.Idea);
                CloseAll(EDataType.Android);
                CloseAll(EDataType.IOS);
                CloseAll(EDataType.Phone);
                CloseAll(EDataType.Sublink);
                CloseAll(EDataType.Highlight);
                CloseAll(EDataType.SeniorCss);
                CloseAll(EDataType.SeniorAndroid);
                CloseAll(EDataType.SeniorImgLink);
                CloseAll(EDataType.SeniorGolden);
                CloseAll(EDataType.SeniorAndroidMulti);
                CloseAll(EDataType.SeniorBooth);
                CloseAll(EDataType.SeniorBanner);
                CloseAll(EDataType.SeniorBooking);
                CloseAll(EDataType.SeniorDetail);
                CloseAll(EDataType.SeniorIos);
                CloseAll(EDataType.SeniorIosMulti);
                CloseAll(EDataType.SeniorHunter);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// Clears all header filters (null flag), resets the text filter and removes the template
        /// filter for one type, collapsing each UI element in that order; each step logs its own
        /// errors.
        /// </summary>
        public static void CloseAll(EDataType type)
        {
            CloseHeaderSearch(type, null);
            CloseTextSearch(type);
            CloseTemplateSearch(type);
        }
        /// <summary>
        /// 设置标题筛选
        /// </summary>
        /// <param name="aDataType"></param>
        /// <param name="aSearchs"></param>
        public static void SetHeaderSearch(EDataType aDataType, MHeaderSearch aSearchs, string aIndexFlag, string aDesc)
        {
            try
            {

                // Creates the per-type dictionary the first time a header filter is set for that
                // type.
                if (!MainFilter.HeaderSearch.ContainsKey(aDataType))
                {
                    MainFilter.HeaderSearch[aDataType] = new ConcurrentDictionary<string, MHeaderSearch>();
                }

                // Overwrites any earlier filter stored under the same aIndexFlag. A null
                // aIndexFlag makes the ConcurrentDictionary indexer throw ArgumentNullException,
                // which is logged below, and the description update is then skipped.
                MainFilter.HeaderSearch[aDataType][aIndexFlag] = aSearchs;

                // Reached only after the store succeeds.
                MainManager.SetHeaderSearchDesc(aDataType, aIndexFlag, aDesc);

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }
        /// <summary>
        /// 设置文本筛选
        /// </summary>
        /// <param name="aDataType"></param>
        /// <param name="searchTexts"></param>
        /// <param name="isAccurate"></param>
        public static void SetTextSearch(EDataType aDataType, List<string> searchTexts, bool isAccurate)
        {
            try
            {
                var lsearch = new MTextSearch();
                // An existing entry is updated in place, so any holder of that MTextSearch sees
                // the change; otherwise a new entry is built and stored.
                if (MainFilter.TextSearch.TryGetValue(aDataType, out lsearch))
                {
                    // Null or empty input keeps the list as given, possibly null, sets an empty
                    // SearchTextString and still records isAccurate.
                    if (searchTexts == null || searchTexts.Count == 0)
                    {
                        lsearch.SearchIsAccurate = isAccurate;
                        lsearch.SearchText = searchTexts;
                        lsearch.SearchTextString = "";
                    }
                    else
                    {
                        lsearch.SearchIsAccurate = isAccurate;
                        lsearch.SearchText = searchTexts;
                        lsearch.SearchTextString = string.Join(",", searchTexts.ToArray());
                    }
                }
                else
                {
                    lsearch = new MTextSearch();
                    if (searchTexts == null || searchTexts.Count == 0)
                    {
                        lsearch.SearchIsAccurate = isAccurate;
                        lsearch.SearchText = searchTexts;
                        lsearch.SearchTextString = "";
                    }
                    else
                    {
                        lsearch.SearchIsAccurate = isAccurate;
                        lsearch.SearchText = searchTexts;
                        lsearch.SearchTextString = string.Join("~", searchTexts.ToArray());
                    }
                    // Stores the new entry so that later calls take the in-place update path.
                    MainFilter.TextSearch[aDataType] = lsearch;
                }
                // Called on both paths with the object that TextSearch now holds for the type.
                MainManager.SetTextSearchDesc(aDataType, lsearch);

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 设置模板过滤
        /// </summary>
        /// <param name="aDataType"></param>
        /// <param name="aSearchType"></param>
        /// <param name="aTemplateName"></param>
        public static void SetTemplateSearch(EDataType aDataType, ETemplateSearch aSearchType, string aTemplateName)
        {
            try
            {
                // A fresh MTemplateSearch replaces any existing entry for the type instead of
                // editing it in place; aTemplateName is stored as given, null included.
                var search = new MTemplateSearch();
                search.SearchType = aSearchType;
                search.TemplateName = aTemplateName;
                MainFilter.TemplateSearch[aDataType] = search;

                // Receives the same object that was just stored in TemplateSearch.
                MainManager.SetTemplateSearchDesc(aDataType, search);

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
