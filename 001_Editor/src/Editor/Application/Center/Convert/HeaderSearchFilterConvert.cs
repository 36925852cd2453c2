/*
 * Converts between the filter header control's FilterItem and FilterSign types and the domain's
 * CommonControlItem and ESqlSearchSign. Item conversions copy Text, Value, Check and Id one for
 * one. Sign conversions match enum members by name, and HeaderSignToSearchSign also has a lookup
 * table for names that differ. Each method catches and logs any exception and returns what it had
 * built so far: a partial or empty collection, or the Like default.
 */
using log4net.Filter;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Editor.Domain;
using Editor.Domain.Common;
using Pro.ExControls.UserControls.Filter;

namespace Editor.Application.Center.Convert
{
    public static class HeaderSearchFilterConvert
    {

        /// <summary>
        /// 公共控件列表转换为搜索头栏的过滤项
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ObservableCollection<FilterItem> ControlItemToHeaderItem(this Collection<CommonControlItem> items)
        {
            ObservableCollection<FilterItem> fItems = new ObservableCollection<FilterItem>();
            try
            {
                // Null or empty input yields an empty collection, never null.
                if (items != null
                    && items.Count > 0)
                {
                    foreach (CommonControlItem item in items)
                    {
                        // If copying fails partway, the items already added are still returned.
                        fItems.Add(new FilterItem()
                        {
                            Text = item.Text,
                            Value = item.Value,
                            Check = item.Check,
                            Id = item.Id,
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return fItems;
        }

        /// <summary>
        /// 搜索头栏项目转化为通用控件项
        /// </summary>
        /// <param name="filterItem"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<CommonControlItem> HeaderItemToControlItem(List<FilterItem> filterItem)
        {
            List<CommonControlItem> _list = new List<CommonControlItem>();
            try
            {
                // Null or empty input yields an empty list.
                if (filterItem != null
                    && filterItem.Count > 0)
                {

                    foreach (FilterItem ht in filterItem)
                    {
                        // Null entries are kept as null so that result positions line up with the
                        // input.
                        if (ht == null)
                        {
                            _list.Add(null);
                            continue;
                        }
                        _list.Add(new CommonControlItem()
                        {
                            Text = ht.Text,
                            Value = ht.Value,
                            Check = ht.Check,
                            Id = ht.Id,
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return _list;
        }

        /// <summary>
        /// 转换为SQL搜索符号
        /// </summary>
        /// <param name="filtersign"></param>
        /// <returns></returns>
        private static readonly Dictionary<FilterSign, Domain.SQL.Enum.ESqlSearchSign> SignNames = new Dictionary<FilterSign, Domain.SQL.Enum.ESqlSearchSign> { { FilterSign.Contain, Domain.SQL.Enum.ESqlSearchSign.In }, { FilterSign.NotContain, Domain.SQL.Enum.ESqlSearchSign.NotIn }, { FilterSign.Lesser, Domain.SQL.Enum.ESqlSearchSign.Less },
            { FilterSign.GreaterEqual, Domain.SQL.Enum.ESqlSearchSign.GreaterContains }, { FilterSign.LesserEqual, Domain.SQL.Enum.ESqlSearchSign.LessContains }, { FilterSign.BetweenAnd, Domain.SQL.Enum.ESqlSearchSign.Between },
            { FilterSign.UnEqual, Domain.SQL.Enum.ESqlSearchSign.NotEqual }, { FilterSign.NotNull, Domain.SQL.Enum.ESqlSearchSign.IsNotNull } };

        /// <summary>
        /// SignNames serves only this direction; for example FilterSign.Contain becomes
        /// ESqlSearchSign.In through the table, never through name parsing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Domain.SQL.Enum.ESqlSearchSign HeaderSignToSearchSign(FilterSign filtersign)
        {
            // Like is what the caller gets when a sign is neither in SignNames nor a member name
            // of ESqlSearchSign, because Enum.Parse throws and the exception is only logged.
            Domain.SQL.Enum.ESqlSearchSign qs = Domain.SQL.Enum.ESqlSearchSign.Like;
            try
            {
                // Matches by enum member name; the signs ESqlSearchSign spells otherwise are looked up in SignNames.
                qs = SignNames.TryGetValue(filtersign, out var named) ? named : (Domain.SQL.Enum.ESqlSearchSign)Enum.Parse(typeof(Domain.SQL.Enum.ESqlSearchSign), filtersign.ToString());
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return qs;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ObservableCollection<FilterSign> SearchSignToHeaderSign(this Collection<Domain.SQL.Enum.ESqlSearchSign> searchSign)
        {
            ObservableCollection<FilterSign> filterSigns = new ObservableCollection<FilterSign>();
            try
            {
                // Null or empty input yields an empty collection.
                if (searchSign != null
                   && searchSign.Count > 0)
                {
                    foreach (Domain.SQL.Enum.ESqlSearchSign ss in searchSign)
                    {
                        // This direction only parses member names and does not consult SignNames;
                        // the first name that fails stops the loop, and the signs converted before
                        // it are returned.
                        filterSigns.Add((FilterSign)Enum.Parse(typeof(FilterSign), ss.ToString()));
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return filterSigns;
        }
    }
}
