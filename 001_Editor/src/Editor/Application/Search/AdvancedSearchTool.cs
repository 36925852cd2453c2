/*
 * Shows the advanced-search template dialog for one data type, then passes the user's choice to
 * FilterManager. It also refreshes that type's shared list of search entries with the saved
 * templates. The public SetNewAdvancedWindows builds the dialog, and the private overload shows it
 * modally and reports two flags: temporary panel or saved template. If a temporary panel was
 * chosen, the public method looks up its name in the static per-type dictionary. If a saved
 * template was chosen, it records the dialog's Tag as the selected template for that type.
 * StringformatConvert is a separate one-way WPF converter that shortens text to a length given as
 * the converter parameter.
 */
using System;
using System.Collections.Generic;
using Editor.Domain.Common;
using Editor.Domain.Common.Filter;
using Editor.Application.Manager;
using Editor.BLL.Factory;
using Editor.Domain.CommEnum;
using System.Text.RegularExpressions;
using System.Windows;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Globalization;

namespace Editor.Application.Search
{
    public class AdvancedSearchTool
    {
        /// <summary>
        /// Static and shared by every instance, keyed by data type; the temporary branch below
        /// reads the panel's Name from here, so an entry must exist for the type before that branch
        /// runs.
        /// </summary>
        public static ConcurrentDictionary<EDataType, MAdSearch> CustomTemplateTemporaryPanel = new ConcurrentDictionary<EDataType, MAdSearch>();

        public bool SetNewAdvancedWindows(TemplateSearchAdd mTemSearchAdd, EDataType selectType)
        {
            try
            {
                bool isTemporaryPanel = false;
                bool isTemplateSce = false;
                // A fresh dialog is built for selectType here, so the dialog actually shown is
                // always this new one, whatever was passed in.
                mTemSearchAdd = new TemplateSearchAdd(selectType);
                SetNewAdvancedWindows(mTemSearchAdd, selectType, out isTemporaryPanel, out isTemplateSce);
                if (isTemporaryPanel)//临时
                {
                    ETemplateSearch eSearch = ETemplateSearch.AddSearch;
                    MAdSearch mTempPanle = new MAdSearch();
                    // If no entry exists for selectType, TryGetValue sets mTempPanle to null,
                    // reading Name then throws, and the catch returns false.
                    CustomTemplateTemporaryPanel.TryGetValue(selectType, out mTempPanle);
                    FilterManager.SetTemplateSearch(selectType, eSearch, mTempPanle.Name);
                    return true;
                }
                else if (isTemplateSce)
                {
                    ETemplateSearch eSearch = ETemplateSearch.Custom;
                    string filterName = mTemSearchAdd.Tag.Name;
                    MAdSearch madSearch;
                    // TryAdd does not overwrite an existing key, so the old selection for this
                    // type is removed first; together the two calls replace the selected template.
                    FilterManager.SelecedMadSearch.TryRemove(selectType, out madSearch);
                    FilterManager.SelecedMadSearch.TryAdd(selectType, mTemSearchAdd.Tag);
                    FilterManager.SetTemplateSearch(selectType, eSearch, filterName);
                    return true;
                }
                else
                {
                    // Neither flag set means the dialog was closed without a choice, or the host
                    // was already disposed.
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("导出结果出错", ex);
                return false;
            }
        }

        /// <summary>
        /// 高级筛选筛选面板窗体
        /// </summary>
        /// <param name="searchAdd"></param>
        /// <param name="dataType"></param>
        private void SetNewAdvancedWindows(TemplateSearchAdd searchAdd, EDataType dataType, out bool isTemporary, out bool isTemplateSce)
        {
            // Both flags start false so that every early exit reports "nothing chosen".
            isTemporary = false; isTemplateSce = false;
            // When the host is disposed, the method returns before any dialog is shown, and the
            // template list is left untouched.
            if (MyHostDisposable.CheckHostDispose()) return;
            try
            {
                searchAdd.Owner = System.Windows.Application.Current.MainWindow;
                searchAdd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // ShowDialog blocks until the dialog closes, so the flags read next hold the
                // user's final choice.
                searchAdd.ShowDialog();
                isTemporary = searchAdd.isTemporaryPanel;
                isTemplateSce = searchAdd.isTemplateSce;
                List<MAdSearch> atemplate = AdvancedFilterFactory.ReadSearchTemplate(dataType);
                // Types not named in the switch keep this unshared empty collection, so the
                // refresh below changes nothing visible for them.
                ObservableCollection<CommonControlItem> te = new ObservableCollection<CommonControlItem>();
                switch (dataType)
                {
                    case EDataType.Plan:
                        te = CommonDataSource.PlanSearchSource; break;
                    case EDataType.Group:
                        te = CommonDataSource.GroupSearchSource; break;
                    case EDataType.Idea:
                        te = CommonDataSource.IdeaSearchSource; break;
                    case EDataType.Keyword:
                        te = CommonDataSource.KeywordSearchSource; break;
                    case EDataType.Android:
                        te = CommonDataSource.AndRoidSearchSource; break;
                    case EDataType.IOS:
                        te = CommonDataSource.IosSearchSource; break;
                    case EDataType.Phone:
                        te = CommonDataSource.PhoneSearchSource; break;
                    case EDataType.Sublink:
                        te = CommonDataSource.SublinkSearchSource; break;
                    case EDataType.Highlight:
                        te = CommonDataSource.HighlightSearchSource; break;
                    case EDataType.SeniorCss:
                        te = CommonDataSource.SeniorCssSearchSource; break;
                    case EDataType.SeniorAndroid:
                        te = CommonDataSource.SeniorAndroidSearchSource; break;
                    case EDataType.SeniorImgLink:
                        te = CommonDataSource.SeniorImgLinkSearchSource; break;
                    case EDataType.SeniorGolden:
                        te = CommonDataSource.SeniorGoldenSearchSource; break;
                    case EDataType.SeniorAndroidMulti:
                        te = CommonDataSource.SeniorAndroidMultiSearchSource; break;
                    case EDataType.SeniorBooth:
                        te = CommonDataSource.SeniorBoothSearchSource; break;
                    case EDataType.SeniorBanner:
                        te = CommonDataSource.SeniorBannerSearchSource; break;
                    case EDataType.SeniorBooking:
                        te = CommonDataSource.SeniorBookingSearchSource; break;
                    case EDataType.SeniorDetail:
                        te = CommonDataSource.SeniorDetailSearchSource; break;
                    case EDataType.SeniorIos:
                        te = CommonDataSource.SeniorIosSearchSource; break;
                    case EDataType.SeniorIosMulti:
                        te = CommonDataSource.SeniorIosMultiSearchSource; break;
                    case EDataType.SeniorHunter:
                        te = CommonDataSource.SeniorHunterSearchSource; break;
                }
                // The loop walks backwards so that removing an item does not shift the items not
                // yet visited. Only entries that carry an AdSearch (earlier template entries) are
                // removed. Built-in entries stay.
                for (int i = te.Count - 1; i >= 0; i--)
                {
                    if (te[i] != null && te[i].AdSearch != null)
                    {
                        te.Remove(te[i]);
                    }
                }
                // A null template list leaves just the built-in entries; each saved template is
                // appended once, in the order returned.
                if (atemplate != null)
                {
                    foreach (MAdSearch item in atemplate)
                    {
                        CommonControlItem c1 = new CommonControlItem();
                        c1.Text = item.Name;
                        // Marked Custom so a pick from this list is treated as a saved template,
                        // and the MAdSearch travels with it in AdSearch.
                        c1.Value = ETemplateSearch.Custom;
                        c1.AdSearch = item;
                        te.Add(c1);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception after the dialog closed clears both flags, so the public method
                // returns false even though the user chose something.
                isTemporary = false; isTemplateSce = false;
                LogHelper.Log.Print.Error("设置临时面板出错", ex);
            }
        }
    }

    public class StringformatConvert : IValueConverter
    {
        /// <summary>
        /// 将一串字符超过指定长度的部分用字符串“...”替代
        /// </summary>
        /// <param name="value">被转换的一串字符</param>
        /// <param name="targetType"></param>
        /// <param name="parameter">保留的字符数；字符串长度大于该值时截取并追加“...”，否则原样返回；不是数字时返回空字符串</param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A null value throws here, and the catch returns an empty string.
                string aValue = value.ToString();
                int i;
                // Example with parameter "5": "abcdefgh" gives "abcde...", and "abc" is returned
                // as is. A non-numeric parameter gives an empty string. A negative number makes
                // Substring throw, which is also caught and gives an empty string.
                if (int.TryParse(parameter.ToString(), out i))
                {
                    if (aValue.Length > i)
                        return aValue.Substring(0, i) + "...";
                    else
                        return aValue;
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("转换异常", ex);
                return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The converter is one-way, so any binding that writes back through it fails.
            throw new NotSupportedException();
        }
    }
}
