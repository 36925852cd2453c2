/*
 * Routes the editor's center area to one of twenty-two per-type helpers, one for each panel of
 * CenterGrid. The three tab controls' handlers record the current data type in DataTypeCenter,
 * with DataTypeSearch and DataTypeSenior remembering the last sub-tab of the two nested groups.
 * Most public methods then switch on DataTypeCenter, or on an EDataType argument, and forward the
 * work to the matching helper and panel: binding rows, displaying, clearing, reload marks, and
 * filter-bar labels. The constructor must run first, because it builds every helper from its panel
 * and hooks the tab, report-button and date-range events. Report settings are shared through
 * FilterManager.ReportFilter, and control changes are passed through InvokeHelper.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Editor.Application.Center;
using Editor.Application.Command;
using Editor.Application.Manager;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Filter;
using Editor.Domain.SQL.Model;
using System.Windows.Threading;
using static Obfuscator.Hidden;

namespace Editor.Application.MainWindow {
    public partial class CenterGridHelper {
        /// <summary>
        /// Starts true. SetOptionShowController writes it, and two readers decide EditorRightAd
        /// from it. option_ShowControllerChangedInvode shows the panel whenever this is false.
        /// MyEditorTabControl_SelectionChanged shows it only when this is false and the current
        /// type is Account. Both readers collapse the panel when this is true, so a true value
        /// hides the ad panel on every path.
        /// </summary>
        private bool option_ShowController = true;
        /// <summary>
        /// The data type whose panel the center area currently targets. ToDisplayCenter,
        /// ToClearCenter, ToDisplayKeywordCenter, the export button and the three ToAccount methods
        /// read it, and the three tab handlers write it. It starts at Account, so before any tab
        /// change those calls go to the account helper. It is a plain field with no lock, while the
        /// ToAccount methods only read it before queuing work.
        /// </summary>
        private EDataType DataTypeCenter = EDataType.Account;
        /// <summary>
        /// Remembers the last sub-type chosen in ExpandIdeaTabControl, starting at Android. When
        /// MyEditorTabControl selects the tab matched by its sixth comparison, DataTypeCenter is
        /// restored from this field. That reopens the sub-type last used rather than resetting to a
        /// fixed one.
        /// </summary>
        private EDataType DataTypeSearch = EDataType.Android;
        /// <summary>
        /// Same role for SeniorIdeaTabControl, starting at SeniorAndroid. MyEditorTabControl copies
        /// it into DataTypeCenter when its seventh name comparison matches, and
        /// SeniorIdeaTabControl_SelectionChanged updates it on each sub-tab change.
        /// </summary>
        private EDataType DataTypeSenior = EDataType.SeniorAndroid;

        /// <summary>
        /// The control this helper drives, set once in the constructor. Every panel, tab control,
        /// button and date control is reached through it, so each method assumes it is non-null.
        /// InvokeHelper also uses it to reach the dispatcher for control changes.
        /// </summary>
        private CenterGrid CenterGrid;
        /// <summary>
        /// Current mobile-select mode, starting false. It is written only inside SetIsMobileSelect
        /// under the instance lock. IsMobileSelectChangedInvode reads it when it runs to choose,
        /// for each search and senior panel, between the panel and its _AD twin.
        /// </summary>
        private bool isMobileSelect = false;

        /// <summary>
        /// Helpers for the five top-level types, each wrapping the matching CenterGrid panel given
        /// in InitializeComponent. The export button covers Plan, Group, Keyword and Idea among
        /// these. The account helper has no case in SetNeedReload, SetNeedReloadAll or any
        /// filter-bar setter.
        /// </summary>
        private CenterAccountHelper CenterAccountHelper;
        private CenterGroupHelper CenterGroupHelper;
        private CenterIdeaHelper CenterIdeaHelper;
        private CenterKeywordHelper CenterKeywordHelper;
        private CenterPlanHelper CenterPlanHelper;

        /// <summary>
        /// Helpers for the five types selected through ExpandIdeaTabControl: Android, IOS, Phone,
        /// Sublink and Highlight. DataTypeSearch picks among them when the outer tab returns to
        /// that group. Each of their panels also has an _AD twin that IsMobileSelectChangedInvode
        /// swaps with it.
        /// </summary>
        private CenterAndroidHelper CenterAndroidHelper;
        private CenterIosHelper CenterIosHelper;
        private CenterPhoneHelper CenterPhoneHelper;
        private CenterSublinkHelper CenterSublinkHelper;
        private CenterHighlightHelper CenterHighlightHelper;

        /// <summary>
        /// Helpers for the twelve types selected through SeniorIdeaTabControl, chosen by
        /// DataTypeSenior. Each wraps one CenterGrid senior panel, and each panel has an _AD twin
        /// toggled by IsMobileSelectChangedInvode. Adding a senior type means a field here, a
        /// construction in InitializeComponent and a case in every switch below.
        /// </summary>
        private CenterSeniorCssHelper CenterSeniorCssHelper;
        private CenterSeniorAndroidHelper CenterSeniorAndroidHelper;
        private CenterSeniorImgLinkHelper CenterSeniorImgLinkHelper;
        private CenterSeniorGoldenHelper CenterSeniorGoldenHelper;
        private CenterSeniorAndroidMultiHelper CenterSeniorAndroidMultiHelper;
        private CenterSeniorBoothHelper CenterSeniorBoothHelper;
        private CenterSeniorBannerHelper CenterSeniorBannerHelper;
        private CenterSeniorBookingHelper CenterSeniorBookingHelper;
        private CenterSeniorDetailHelper CenterSeniorDetailHelper;
        private CenterSeniorIosHelper CenterSeniorIosHelper;
        private CenterSeniorIosMultiHelper CenterSeniorIosMultiHelper;
        private CenterSeniorHunterHelper CenterSeniorHunterHelper;

        /// <summary>
        /// Stores the grid before InitializeComponent runs, because every helper is built from one
        /// of its panels and every event is hooked on one of its controls. If aControl is null, the
        /// first panel access inside InitializeComponent throws. The exception is caught and logged
        /// there, and the instance is left with all helpers null and no handlers attached.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CenterGridHelper(CenterGrid aControl) {
            CenterGrid = aControl;
            InitializeComponent();
        }

        /// <summary>
        /// Builds one helper per panel, then subscribes the three tab handlers, the two report
        /// buttons and the date-range change. It sets the range control's end date to today's date
        /// at midnight and hides the report buttons. Everything sits in one try, so an exception
        /// part way leaves the later helpers null and the later events unhooked; it is logged, not
        /// rethrown. Handlers are added with +=, so each run of this method attaches them again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent() {
            try {
                CenterAccountHelper = new Center.CenterAccountHelper(CenterGrid.AccountPanel);
                CenterGroupHelper = new Center.CenterGroupHelper(CenterGrid.GroupPanel);
                CenterIdeaHelper = new Center.CenterIdeaHelper(CenterGrid.IdeaPanel);
                CenterKeywordHelper = new Center.CenterKeywordHelper(CenterGrid.KeywordPanel);
                CenterPlanHelper = new Center.CenterPlanHelper(CenterGrid.PlanPanel);

                CenterAndroidHelper = new Center.CenterAndroidHelper(CenterGrid.AndroidPanel);
                CenterIosHelper = new Center.CenterIosHelper(CenterGrid.IosPanel);
                CenterPhoneHelper = new Center.CenterPhoneHelper(CenterGrid.PhonePanel);
                CenterSublinkHelper = new Center.CenterSublinkHelper(CenterGrid.SublinkPanel);
                CenterHighlightHelper = new Center.CenterHighlightHelper(CenterGrid.HighlightPanel);

                CenterSeniorCssHelper = new Center.CenterSeniorCssHelper(CenterGrid.SeniorCssPanel);
                CenterSeniorAndroidHelper = new Center.CenterSeniorAndroidHelper(CenterGrid.SeniorAndroidPanel);
                CenterSeniorImgLinkHelper = new Center.CenterSeniorImgLinkHelper(CenterGrid.SeniorImgLinkPanel);
                CenterSeniorGoldenHelper = new Center.CenterSeniorGoldenHelper(CenterGrid.SeniorGoldenPanel);
                CenterSeniorAndroidMultiHelper = new Center.CenterSeniorAndroidMultiHelper(CenterGrid.SeniorAndroidMultiPanel);
                CenterSeniorBoothHelper = new Center.CenterSeniorBoothHelper(CenterGrid.SeniorBoothPanel);
                CenterSeniorBannerHelper = new Center.CenterSeniorBannerHelper(CenterGrid.SeniorBannerPanel);
                CenterSeniorBookingHelper = new Center.CenterSeniorBookingHelper(CenterGrid.SeniorBookingPanel);
                CenterSeniorDetailHelper = new Center.CenterSeniorDetailHelper(CenterGrid.SeniorDetailPanel);
                CenterSeniorIosHelper = new Center.CenterSeniorIosHelper(CenterGrid.SeniorIosPanel);
                CenterSeniorIosMultiHelper = new Center.CenterSeniorIosMultiHelper(CenterGrid.SeniorIosMultiPanel);
                CenterSeniorHunterHelper = new Center.CenterSeniorHunterHelper(CenterGrid.SeniorHunterPanel);

                CenterGrid.MyEditorTabControl.SelectionChanged += MyEditorTabControl_SelectionChanged;
                CenterGrid.ExpandIdeaTabControl.SelectionChanged += ExpandIdeaTabControl_SelectionChanged;
                CenterGrid.SeniorIdeaTabControl.SelectionChanged += SeniorIdeaTabControl_SelectionChanged;

                CenterGrid.Button_ReportRefresh.Click += Button_ReportRefresh_Click;
                CenterGrid.Button_ReportExport.Click += Button_ReportExport_Click;

                CenterGrid.DateFrame_ReportRange.SelectedDateChanged += DateFrame_ReportRange_SelectedDateChanged;
                CenterGrid.DateFrame_ReportRange.EndDate = DateTime.Now.Date;

                ShowReportControl(false);
            } catch (Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Keeps FilterManager.ReportFilter in step with the range control whenever its selection
        /// changes. EReportDate.None turns reports off: both dates become the current time, the
        /// report buttons and report columns are hidden, and no request is made. Any other choice
        /// copies the selected start and end, shows buttons and columns, and asks
        /// ReportCommand.Editor_Report for that range on MainManager.CurrentDBKey. Example:
        /// choosing a range sets IsShowReport true and then requests exactly the stored StartDate
        /// and EndDate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void DateFrame_ReportRange_SelectedDateChanged(object sender, RoutedEventArgs e) {
            try {
                // The None choice is the only way this handler switches reports off. Every other
                // EReportDate value, whatever range it stands for, takes the same path through the
                // selected start and end.
                if (CenterGrid.DateFrame_ReportRange.SelectedDateType == Pro.ExControls.Controls.Date.EReportDate.None) {
                    FilterManager.ReportFilter.IsShowReport = false;
                    // These timestamps are what Button_ReportRefresh_Click sends if it is pressed
                    // while reporting is off, because that handler reads ReportFilter without
                    // checking IsShowReport.
                    FilterManager.ReportFilter.StartDate = System.DateTime.Now;
                    FilterManager.ReportFilter.EndDate = System.DateTime.Now;
                    ShowReportControl(false);
                    // This hides the report columns on the Plan, Group, Idea and Keyword grids and
                    // the keyword grid's ShowRepeatKeywordFilter toggle in one call.
                    ShowReportColumn(false);
                } else {
                    FilterManager.ReportFilter.IsShowReport = true;
                    // Storing the range in the shared filter before the request lets the refresh
                    // button resend the same range later, and lets other readers of ReportFilter
                    // see the active period.
                    FilterManager.ReportFilter.StartDate = CenterGrid.DateFrame_ReportRange.SelectedStartDate;
                    FilterManager.ReportFilter.EndDate = CenterGrid.DateFrame_ReportRange.SelectedEndDate;
                    // The controls are shown before the request is made. ShowReportControl passes
                    // its change through InvokeHelper, while ShowReportColumn calls the helpers
                    // directly on this event's thread.
                    ShowReportControl(true);
                    ShowReportColumn(true);
                    // The final false is the argument that Button_ReportRefresh_Click sets to
                    // true. Here the request follows a range change rather than a refresh press.
                    ReportCommand.Editor_Report(MainManager.CurrentDBKey, FilterManager.ReportFilter.StartDate, FilterManager.ReportFilter.EndDate, false);
                }
            } catch (Exception ex) {
                // Exceptions are logged and swallowed, so a failure in the filter update or the
                // request does not escape the routed-event handler into the dispatcher.
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Resends the report request for the range already stored in FilterManager.ReportFilter,
        /// with true as its last argument. CheckManager.GeneralCheck gates it, so when that returns
        /// false nothing is sent. Example: after a range change stored a start and end, pressing
        /// refresh sends that same start and end again for the current database key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void Button_ReportRefresh_Click(object sender, RoutedEventArgs e) {
            try {
                // The check runs before anything else, so a failed check leaves the filter and the
                // grids untouched and writes no log entry.
                if (!CheckManager.GeneralCheck()) return;
                ReportCommand.Editor_Report(MainManager.CurrentDBKey, FilterManager.ReportFilter.StartDate, FilterManager.ReportFilter.EndDate, true);
            } catch (Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Exports report data for the current center type, gated by CheckManager.GeneralCheck like
        /// the refresh button. Only Plan, Group, Keyword and Idea have an export call, each through
        /// that helper's own method. For Account and every search or senior type the switch matches
        /// nothing, and the click does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void Button_ReportExport_Click(object sender, RoutedEventArgs e) {
            try {
                if (!CheckManager.GeneralCheck()) return;
                // DataTypeCenter decides the export, not the visible tab control. So if a sub-tab
                // handler last set the type, that type is what the switch sees.
                switch (DataTypeCenter) {
                    case EDataType.Plan: CenterPlanHelper.PlanExportCsv(); break;
                    case EDataType.Group: CenterGroupHelper.ExportReport(); break;
                    case EDataType.Keyword: CenterKeywordHelper._Menu_Export_Click(); break;
                    case EDataType.Idea: CenterIdeaHelper.Handle_DataGridExport(); break;
                }
            } catch (Exception ex) {
                // Exceptions from any of the export methods end here and are logged, not shown.
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Maps the newly selected senior sub-tab to its EDataType by comparing the TabItem's Name
        /// with twelve strings returned by Text, then makes that type current. Only the first added
        /// item counts, and an item that is not a TabItem is ignored. A name matching none of the
        /// strings leaves DataTypeSenior unchanged. DataTypeCenter is still set from it, so the
        /// center moves to the last senior type chosen, or SeniorAndroid if none has been chosen
        /// yet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void SeniorIdeaTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            try {
                // AddedItems is empty when a selection is only cleared, and in that case nothing
                // changes.
                if (e.AddedItems.Count > 0) {
                    // The as-cast gives null for anything that is not a TabItem. SelectionChanged
                    // bubbles as a routed event, so selections made in item controls inside the
                    // tab pages can arrive here too, and this check drops them.
                    TabItem myTabItem = e.AddedItems[0] as TabItem;
                    if (myTabItem != null) {
                        // Tabs are matched by their Name, not by header or position. Renaming a
                        // TabItem therefore needs the string that Text returns for its branch to
                        // change with it.
                        string itemName = myTabItem.Name;
                        // The comparisons run in order and stop at the first match, so at most one
                        // assignment happens and a duplicate name would always take the earlier
                        // branch.
                        if (itemName == Text(99206)) {
                            DataTypeSenior = EDataType.SeniorCss;
                        } else if (itemName == Text(99242)) {
                            DataTypeSenior = EDataType.SeniorAndroid;
                        } else if (itemName == Text(99286)) {
                            DataTypeSenior = EDataType.SeniorImgLink;
                        } else if (itemName == Text(99330)) {
                            DataTypeSenior = EDataType.SeniorGolden;
                        } else if (itemName == Text(99372)) {
                            DataTypeSenior = EDataType.SeniorAndroidMulti;
                        } else if (itemName == Text(99426)) {
                            DataTypeSenior = EDataType.SeniorBooth;
                        } else if (itemName == Text(99466)) {
                            DataTypeSenior = EDataType.SeniorBanner;
                        } else if (itemName == Text(99508)) {
                            DataTypeSenior = EDataType.SeniorBooking;
                        } else if (itemName == Text(99552)) {
                            DataTypeSenior = EDataType.SeniorDetail;
                        } else if (itemName == Text(99594)) {
                            DataTypeSenior = EDataType.SeniorIos;
                        } else if (itemName == Text(99630)) {
                            DataTypeSenior = EDataType.SeniorIosMulti;
                        } else if (itemName == Text(99676)) {
                            DataTypeSenior = EDataType.SeniorHunter;
                        }
                        // This sits outside the if-chain, so every TabItem selection, matched or
                        // not, makes the senior type the current center type.
                        DataTypeCenter = DataTypeSenior;
                    }
                }
            } catch (Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Does the same for the five search sub-tabs: Android, IOS, Phone, Sublink and Highlight.
        /// The TabItem's Name is compared with strings from Text, the result is kept in
        /// DataTypeSearch, and it is then made current. An unmatched name keeps the previous search
        /// type, Android at first, and still assigns it to DataTypeCenter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ExpandIdeaTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            try {
                // Same guards as the senior handler: no added item means no change, and a
                // non-TabItem that bubbled up from inside a page is skipped by the cast below.
                if (e.AddedItems.Count > 0) {
                    TabItem myTabItem = e.AddedItems[0] as TabItem;
                    if (myTabItem != null) {
                        string itemName = myTabItem.Name;
                        // Five branches, checked in order. The first equal name wins, and the
                        // string for each comes from Text, so the branch a tab takes depends on
                        // that lookup.
                        if (itemName == Text(99718)) {
                            DataTypeSearch = EDataType.Android;
                        } else if (itemName == Text(99750)) {
                            DataTypeSearch = EDataType.IOS;
                        } else if (itemName == Text(99774)) {
                            DataTypeSearch = EDataType.Phone;
                        } else if (itemName == Text(99802)) {
                            DataTypeSearch = EDataType.Sublink;
                        } else if (itemName == Text(99834)) {
                            DataTypeSearch = EDataType.Highlight;
                        }
                        // This runs after the chain for any TabItem, which is why returning to
                        // this sub-tab group always restores a search type rather than leaving the
                        // previous outer type.
                        DataTypeCenter = DataTypeSearch;
                    }
                }
            } catch (Exception ex) {
                // A failure here is logged, and DataTypeCenter keeps whatever value it had reached
                // before the exception.
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Handles the top-level tab switch. Five names map to fixed types (Account, Plan, Group,
        /// Idea, Keyword), and two restore the remembered sub-type from DataTypeSearch or
        /// DataTypeSenior, so going back to those groups reopens the sub-tab last used. The handler
        /// then decides EditorRightAd from the new type and option_ShowController, and finally
        /// calls MainManager.ToSelectTabControl once DataTypeCenter is settled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void MyEditorTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            try {
                // As in the sub-tab handlers, an empty AddedItems or a non-TabItem makes the whole
                // handler a no-op, including the ad panel and ToSelectTabControl steps.
                if (e.AddedItems.Count > 0) {
                    TabItem myTabItem = e.AddedItems[0] as TabItem;
                    if (myTabItem != null) {
                        string itemName = myTabItem.Name;
                        // A name matching none of these branches leaves DataTypeCenter as it was.
                        // The ad-panel and ToSelectTabControl steps below still run for it.
                        if (itemName == Text(99870)) {
                            DataTypeCenter = EDataType.Account;
                        } else if (itemName == Text(99902)) {
                            DataTypeCenter = EDataType.Plan;
                        } else if (itemName == Text(99928)) {
                            DataTypeCenter = EDataType.Group;
                        } else if (itemName == Text(99956)) {
                            DataTypeCenter = EDataType.Idea;
                        } else if (itemName == Text(99982)) {
                            DataTypeCenter = EDataType.Keyword;
                        } else if (itemName == Text(100014)) {
                            // Uses the search sub-type remembered by
                            // ExpandIdeaTabControl_SelectionChanged. Before any sub-tab change
                            // that is Android.
                            DataTypeCenter = DataTypeSearch;
                        } else if (itemName == Text(100052)) {
                            // Uses the senior sub-type remembered by
                            // SeniorIdeaTabControl_SelectionChanged. Before any senior sub-tab
                            // change that is SeniorAndroid.
                            DataTypeCenter = DataTypeSenior;
                        }
                        // The ad panel shows only for Account while option_ShowController is
                        // false; every other combination collapses it. Example: option false with
                        // Plan chosen gives Collapsed, and option false with Account chosen gives
                        // Visible. option_ShowControllerChangedInvode tests the option alone, so
                        // the two paths can disagree until the next tab change.
                        if (DataTypeCenter == EDataType.Account && !option_ShowController) {
                            CenterGrid.EditorRightAd.Visibility = Visibility.Visible;
                        } else {
                            CenterGrid.EditorRightAd.Visibility = Visibility.Collapsed;
                        }
                        // Called last, after DataTypeCenter and the ad panel are set, so whatever
                        // ToSelectTabControl reads from this helper already reflects the new tab.
                        MainManager.ToSelectTabControl();
                    }
                }
            } catch (Exception ex) {
                // Exceptions from ToSelectTabControl are caught here too, so a tab switch never
                // throws back into WPF's selection handling.
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Wraps one index in a one-element list and passes it as the second argument of the target
        /// helper's ToBindingDataAddDelete, with null as the third. ToBindingDataByUuids fills the
        /// third argument instead. The target comes from dt, not the current tab, so a panel that
        /// is not on screen can be updated. Example: dt Keyword and aIndex 42 call the keyword
        /// helper with the list [42] and null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ToBindingData(Editor.Domain.Common.DBKey aKey, EDataType dt, long aIndex) {
            try {
                // A new list per call, so the helper receives a list no other caller shares.
                List<long> itemUuids = new List<long>();
                long tempData = aIndex;
                itemUuids.Add(tempData);
                // All twenty-two helper types have a case, including Account. Any other EDataType
                // value matches nothing and the call is silently ignored.
                switch (dt) {
                    case EDataType.Account:
                        // Account is reachable here even though SetNeedReload has no Account case.
                        // Binding calls can therefore reach the account panel, while reload marks
                        // cannot.
                        CenterAccountHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.Plan:
                        CenterPlanHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.Group:
                        CenterGroupHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.Idea:
                        CenterIdeaHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.Keyword:
                        CenterKeywordHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.Android:
                        CenterAndroidHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.IOS:
                        CenterIosHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.Phone:
                        CenterPhoneHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.Sublink:
                        CenterSublinkHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.Highlight:
                        CenterHighlightHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorCss:
                        CenterSeniorCssHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorAndroid:
                        CenterSeniorAndroidHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorImgLink:
                        CenterSeniorImgLinkHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorGolden:
                        CenterSeniorGoldenHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorAndroidMulti:
                        CenterSeniorAndroidMultiHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorBooth:
                        CenterSeniorBoothHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorBanner:
                        CenterSeniorBannerHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorBooking:
                        CenterSeniorBookingHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorDetail:
                        CenterSeniorDetailHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorIos:
                        CenterSeniorIosHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorIosMulti:
                        CenterSeniorIosMultiHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorHunter:
                        CenterSeniorHunterHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                }
            } catch (Exception ex) {
                // An exception from any helper's binding call is logged, and the caller gets no
                // signal of it.
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Same dispatch as the single-index overload, but first copies every value of aIndexs into
        /// a new list. A null list returns at once, while an empty list is still passed on as an
        /// empty list. Example: aIndexs [3, 7] reaches the helper as a separate list [3, 7], so
        /// later changes to the caller's list do not reach it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ToBindingData(Editor.Domain.Common.DBKey aKey, EDataType dt, List<long> aIndexs) {
            try {
                // Null returns before any helper is touched and before the try's logging, so
                // nothing is recorded.
                if (aIndexs == null) return;
                List<long> itemUuids = new List<long>();
                // Element-by-element copy, so the helper never holds the caller's list object.
                for (int i = 0; i < aIndexs.Count; i++) {
                    long tempData = aIndexs[i];
                    itemUuids.Add(tempData);
                }
                // The case list matches the single-index overload exactly. A new helper type needs
                // a case in both overloads and in ToBindingDataByUuids.
                switch (dt) {
                    case EDataType.Account:
                        CenterAccountHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.Plan:
                        CenterPlanHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.Group:
                        CenterGroupHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.Idea:
                        CenterIdeaHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.Keyword:
                        CenterKeywordHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.Android:
                        CenterAndroidHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.IOS:
                        CenterIosHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.Phone:
                        CenterPhoneHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.Sublink:
                        CenterSublinkHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.Highlight:
                        CenterHighlightHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorCss:
                        CenterSeniorCssHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorAndroid:
                        CenterSeniorAndroidHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorImgLink:
                        CenterSeniorImgLinkHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorGolden:
                        CenterSeniorGoldenHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorAndroidMulti:
                        CenterSeniorAndroidMultiHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorBooth:
                        CenterSeniorBoothHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorBanner:
                        CenterSeniorBannerHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorBooking:
                        CenterSeniorBookingHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorDetail:
                        CenterSeniorDetailHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorIos:
                        CenterSeniorIosHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorIosMulti:
                        CenterSeniorIosMultiHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                    case EDataType.SeniorHunter:
                        CenterSeniorHunterHelper.ToBindingDataAddDelete(aKey, itemUuids, null);
                        break;
                }
            } catch (Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Passes aUuids as the third argument of ToBindingDataAddDelete and null as the second,
        /// the reverse of both ToBindingData overloads. The list is handed over as is, with no copy
        /// and no null check. A null aUuids therefore reaches the helper with both list arguments
        /// null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ToBindingDataByUuids(Editor.Domain.Common.DBKey aKey, EDataType dt, List<long> aUuids) {
            try {
                // Same twenty-two cases as ToBindingData, chosen by dt rather than by the current
                // tab.
                switch (dt) {
                    case EDataType.Account:
                        CenterAccountHelper.ToBindingDataAddDelete(aKey, null, aUuids);
                        break;
                    case EDataType.Plan:
                        CenterPlanHelper.ToBindingDataAddDelete(aKey, null, aUuids);
                        break;
                    case EDataType.Group:
                        CenterGroupHelper.ToBindingDataAddDelete(aKey, null, aUuids);
                        break;
                    case EDataType.Idea:
                        CenterIdeaHelper.ToBindingDataAddDelete(aKey, null, aUuids);
                        break;
                    case EDataType.Keyword:
                        CenterKeywordHelper.ToBindingDataAddDelete(aKey, null, aUuids);
                        break;
                    case EDataType.Android:
                        CenterAndroidHelper.ToBindingDataAddDelete(aKey, null, aUuids);
                        break;
                    case EDataType.IOS:
                        CenterIosHelper.ToBindingDataAddDelete(aKey, null, aUuids);
                        break;
                    case EDataType.Phone:
                        CenterPhoneHelper.ToBindingDataAddDelete(aKey, null, aUuids);
                        break;
                    case EDataType.Sublink:
                        CenterSublinkHelper.ToBindingDataAddDelete(aKey, null, aUuids);
                        break;
                    case EDataType.Highlight:
                        CenterHighlightHelper.ToBindingDataAddDelete(aKey, null, aUuids);
                        break;
                    case EDataType.SeniorCss:
                        CenterSeniorCssHelper.ToBindingDataAddDelete(aKey, null, aUuids);
                        break;
                    case EDataType.SeniorAndroid:
                        CenterSeniorAndroidHelper.ToBindingDataAddDelete(aKey, null, aUuids);
                        break;
                    case EDataType.SeniorImgLink:
                        CenterSeniorImgLinkHelper.ToBindingDataAddDelete(aKey, null, aUuids);
                        break;
                    case EDataType.SeniorGolden:
                        CenterSeniorGoldenHelper.ToBindingDataAddDelete(aKey, null, aUuids);
                        break;
                    case EDataType.SeniorAndroidMulti:
                        CenterSeniorAndroidMultiHelper.ToBindingDataAddDelete(aKey, null, aUuids);
                        break;
                    case EDataType.SeniorBooth:
                        CenterSeniorBoothHelper.ToBindingDataAddDelete(aKey, null, aUuids);
                        break;
                    case EDataType.SeniorBanner:
                        CenterSeniorBannerHelper.ToBindingDataAddDelete(aKey, null, aUuids);
                        break;
                    case EDataType.SeniorBooking:
                        CenterSeniorBookingHelper.ToBindingDataAddDelete(aKey, null, aUuids);
                        break;
                    case EDataType.SeniorDetail:
                        CenterSeniorDetailHelper.ToBindingDataAddDelete(aKey, null, aUuids);
                        break;
                    case EDataType.SeniorIos:
                        CenterSeniorIosHelper.ToBindingDataAddDelete(aKey, null, aUuids);
                        break;
                    case EDataType.SeniorIosMulti:
                        CenterSeniorIosMultiHelper.ToBindingDataAddDelete(aKey, null, aUuids);
                        break;
                    case EDataType.SeniorHunter:
                        CenterSeniorHunterHelper.ToBindingDataAddDelete(aKey, null, aUuids);
                        break;
                }
            } catch (Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Redisplays only the panel of the current type, DataTypeCenter, for aKey. With
        /// aNeedReload true the helper is first marked through SetNeedReload, so the mark is in
        /// place before its ToDisplayCenter runs. Account is the one case without the mark, so
        /// aNeedReload has no effect on it. Example: ToDisplayCenter(key, true) on the Plan tab
        /// marks the plan helper and then displays it; with false it only displays.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToDisplayCenter(Editor.Domain.Common.DBKey aKey, bool aNeedReload = false) {
            try {
                switch (DataTypeCenter) {
                    case EDataType.Account:
                        CenterAccountHelper.ToDisplayCenter(aKey);
                        break;
                    case EDataType.Plan:
                        // Mark first, then display. Swapping the two lines would let the display
                        // run before this call's reload request is recorded.
                        if (aNeedReload) CenterPlanHelper.SetNeedReload();
                        CenterPlanHelper.ToDisplayCenter(aKey);
                        break;
                    case EDataType.Group:
                        if (aNeedReload) CenterGroupHelper.SetNeedReload();
                        CenterGroupHelper.ToDisplayCenter(aKey);
                        break;
                    case EDataType.Idea:
                        if (aNeedReload) CenterIdeaHelper.SetNeedReload();
                        CenterIdeaHelper.ToDisplayCenter(aKey);
                        break;
                    case EDataType.Keyword:
                        if (aNeedReload) CenterKeywordHelper.SetNeedReload();
                        CenterKeywordHelper.ToDisplayCenter(aKey);
                        break;
                    case EDataType.Android:
                        if (aNeedReload) CenterAndroidHelper.SetNeedReload();
                        CenterAndroidHelper.ToDisplayCenter(aKey);
                        break;
                    case EDataType.IOS:
                        if (aNeedReload) CenterIosHelper.SetNeedReload();
                        CenterIosHelper.ToDisplayCenter(aKey);
                        break;
                    case EDataType.Phone:
                        if (aNeedReload) CenterPhoneHelper.SetNeedReload();
                        CenterPhoneHelper.ToDisplayCenter(aKey);
                        break;
                    case EDataType.Sublink:
                        if (aNeedReload) CenterSublinkHelper.SetNeedReload();
                        CenterSublinkHelper.ToDisplayCenter(aKey);
                        break;
                    case EDataType.Highlight:
                        if (aNeedReload) CenterHighlightHelper.SetNeedReload();
                        CenterHighlightHelper.ToDisplayCenter(aKey);
                        break;
                    case EDataType.SeniorCss:
                        if (aNeedReload) CenterSeniorCssHelper.SetNeedReload();
                        CenterSeniorCssHelper.ToDisplayCenter(aKey);
                        break;
                    case EDataType.SeniorAndroid:
                        if (aNeedReload) CenterSeniorAndroidHelper.SetNeedReload();
                        CenterSeniorAndroidHelper.ToDisplayCenter(aKey);
                        break;
                    case EDataType.SeniorImgLink:
                        if (aNeedReload) CenterSeniorImgLinkHelper.SetNeedReload();
                        CenterSeniorImgLinkHelper.ToDisplayCenter(aKey);
                        break;
                    case EDataType.SeniorGolden:
                        if (aNeedReload) CenterSeniorGoldenHelper.SetNeedReload();
                        CenterSeniorGoldenHelper.ToDisplayCenter(aKey);
                        break;
                    case EDataType.SeniorAndroidMulti:
                        if (aNeedReload) CenterSeniorAndroidMultiHelper.SetNeedReload();
                        CenterSeniorAndroidMultiHelper.ToDisplayCenter(aKey);
                        break;
                    case EDataType.SeniorBooth:
                        if (aNeedReload) CenterSeniorBoothHelper.SetNeedReload();
                        CenterSeniorBoothHelper.ToDisplayCenter(aKey);
                        break;
                    case EDataType.SeniorBanner:
                        if (aNeedReload) CenterSeniorBannerHelper.SetNeedReload();
                        CenterSeniorBannerHelper.ToDisplayCenter(aKey);
                        break;
                    case EDataType.SeniorBooking:
                        if (aNeedReload) CenterSeniorBookingHelper.SetNeedReload();
                        CenterSeniorBookingHelper.ToDisplayCenter(aKey);
                        break;
                    case EDataType.SeniorDetail:
                        if (aNeedReload) CenterSeniorDetailHelper.SetNeedReload();
                        CenterSeniorDetailHelper.ToDisplayCenter(aKey);
                        break;
                    case EDataType.SeniorIos:
                        if (aNeedReload) CenterSeniorIosHelper.SetNeedReload();
                        CenterSeniorIosHelper.ToDisplayCenter(aKey);
                        break;
                    case EDataType.SeniorIosMulti:
                        if (aNeedReload) CenterSeniorIosMultiHelper.SetNeedReload();
                        CenterSeniorIosMultiHelper.ToDisplayCenter(aKey);
                        break;
                    case EDataType.SeniorHunter:
                        if (aNeedReload) CenterSeniorHunterHelper.SetNeedReload();
                        CenterSeniorHunterHelper.ToDisplayCenter(aKey);
                        break;
                }
            } catch (Exception ex) {
                // If the mark or the display throws, the exception is logged. The panel stays as
                // it was left by whichever step failed.
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Shows keyword rows matching aWhere through CenterKeywordHelper.DisplayDataByUuids, but
        /// only while Keyword is the current type. On any other tab the call does nothing, and this
        /// method does not keep the conditions for later.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToDisplayKeywordCenter(Editor.Domain.Common.DBKey aKey, List<SqlWhere> aWhere) {
            try {
                switch (DataTypeCenter) {
                    case EDataType.Keyword:
                        CenterKeywordHelper.DisplayDataByUuids(aKey, aWhere);
                        break;
                }
            } catch (Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Marks every helper except the account helper for reload, without redisplaying anything.
        /// A later ToDisplayCenter call displays only the current type's panel. One try covers all
        /// twenty-one calls, so an exception from one helper skips the marks after it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetNeedReloadAll() {
            try {
                // The order follows the field declarations. It matters only when a call throws,
                // since every later helper then keeps its old reload state.
                CenterPlanHelper.SetNeedReload();
                CenterGroupHelper.SetNeedReload();
                CenterIdeaHelper.SetNeedReload();
                CenterKeywordHelper.SetNeedReload();
                CenterAndroidHelper.SetNeedReload();
                CenterIosHelper.SetNeedReload();
                CenterPhoneHelper.SetNeedReload();
                CenterSublinkHelper.SetNeedReload();
                CenterHighlightHelper.SetNeedReload();
                CenterSeniorCssHelper.SetNeedReload();
                CenterSeniorAndroidHelper.SetNeedReload();
                CenterSeniorImgLinkHelper.SetNeedReload();
                CenterSeniorGoldenHelper.SetNeedReload();
                CenterSeniorAndroidMultiHelper.SetNeedReload();
                CenterSeniorBoothHelper.SetNeedReload();
                CenterSeniorBannerHelper.SetNeedReload();
                CenterSeniorBookingHelper.SetNeedReload();
                CenterSeniorDetailHelper.SetNeedReload();
                CenterSeniorIosHelper.SetNeedReload();
                CenterSeniorIosMultiHelper.SetNeedReload();
                CenterSeniorHunterHelper.SetNeedReload();
            } catch (Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// The remote remark of some rows of aType changed: that grid reloads and shows it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ToStandardRemarkChanged(Editor.Domain.Common.DBKey aKey, EDataType aType, List<long> aUuids) {
            // The mark goes to aType while ToDisplayCenter displays DataTypeCenter. So the change
            // appears at once only when aType is the current type; otherwise the current panel is
            // redisplayed and aType's panel keeps the mark. This method has no try, but both
            // callees catch and log their own exceptions. For Account, SetNeedReload matches no
            // case and only the redisplay happens.
            SetNeedReload(aType);
            ToDisplayCenter(aKey);
        }

        /// <summary>
        /// The remote default bid of some rows of aType changed: that grid reloads and shows it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ToStandardDefaultBidChanged(Editor.Domain.Common.DBKey aKey, EDataType aType, List<long> aUuids) {
            // Same two steps as ToStandardRemarkChanged. ToDisplayCenter is called with
            // aNeedReload false, so the only reload mark comes from the line above.
            SetNeedReload(aType);
            ToDisplayCenter(aKey);
        }

        /// <summary>
        /// Marks the helper of aType for reload without touching the screen. Twenty-one types have
        /// a case; Account and any other value are ignored. ToStandardRemarkChanged and
        /// ToStandardDefaultBidChanged rely on this method to mark a type that may not be current.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetNeedReload(EDataType aType) {
            try {
                switch (aType) {
                    case EDataType.Plan:
                        CenterPlanHelper.SetNeedReload();
                        break;
                    case EDataType.Group:
                        CenterGroupHelper.SetNeedReload();
                        break;
                    case EDataType.Idea:
                        CenterIdeaHelper.SetNeedReload();
                        break;
                    case EDataType.Keyword:
                        CenterKeywordHelper.SetNeedReload();
                        break;
                    case EDataType.Android:
                        CenterAndroidHelper.SetNeedReload();
                        break;
                    case EDataType.IOS:
                        CenterIosHelper.SetNeedReload();
                        break;
                    case EDataType.Phone:
                        CenterPhoneHelper.SetNeedReload();
                        break;
                    case EDataType.Sublink:
                        CenterSublinkHelper.SetNeedReload();
                        break;
                    case EDataType.Highlight:
                        CenterHighlightHelper.SetNeedReload();
                        break;
                    case EDataType.SeniorCss:
                        CenterSeniorCssHelper.SetNeedReload();
                        break;
                    case EDataType.SeniorAndroid:
                        CenterSeniorAndroidHelper.SetNeedReload();
                        break;
                    case EDataType.SeniorImgLink:
                        CenterSeniorImgLinkHelper.SetNeedReload();
                        break;
                    case EDataType.SeniorGolden:
                        CenterSeniorGoldenHelper.SetNeedReload();
                        break;
                    case EDataType.SeniorAndroidMulti:
                        CenterSeniorAndroidMultiHelper.SetNeedReload();
                        break;
                    case EDataType.SeniorBooth:
                        CenterSeniorBoothHelper.SetNeedReload();
                        break;
                    case EDataType.SeniorBanner:
                        CenterSeniorBannerHelper.SetNeedReload();
                        break;
                    case EDataType.SeniorBooking:
                        CenterSeniorBookingHelper.SetNeedReload();
                        break;
                    case EDataType.SeniorDetail:
                        CenterSeniorDetailHelper.SetNeedReload();
                        break;
                    case EDataType.SeniorIos:
                        CenterSeniorIosHelper.SetNeedReload();
                        break;
                    case EDataType.SeniorIosMulti:
                        CenterSeniorIosMultiHelper.SetNeedReload();
                        break;
                    case EDataType.SeniorHunter:
                        CenterSeniorHunterHelper.SetNeedReload();
                        break;
                }
            } catch (Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Only when Account is the current type, it queues
        /// CenterAccountHelper.ToLoadEditData(aKey) on a thread-pool thread and returns at once.
        /// The load therefore runs off the calling thread, after this method has returned. Any
        /// exception it throws is outside this try, whose catch covers only the type check and the
        /// queuing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToAccountLoadEditData(Editor.Domain.Common.DBKey aKey) {
            try {
                if (DataTypeCenter == EDataType.Account) {
                    // DataTypeCenter is read when the item is queued. If the user switches tabs
                    // before the item runs, the account load still happens.
                    System.Threading.ThreadPool.QueueUserWorkItem((o) => {
                        CenterAccountHelper.ToLoadEditData(aKey);
                    });
                }
            } catch (Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Same pattern for the online status: when Account is current, ToSetStatus is queued with
        /// aKey and aStatus, both captured by the lambda. The queued call uses the values given
        /// here even if later calls pass others. On any other tab the status update is dropped, not
        /// deferred.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToAccountSetStatus(Editor.Domain.Common.DBKey aKey, EOnlineStatus aStatus) {
            try {
                if (DataTypeCenter == EDataType.Account) {
                    System.Threading.ThreadPool.QueueUserWorkItem((o) => {
                        CenterAccountHelper.ToSetStatus(aKey, aStatus);
                    });
                }
            } catch (Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Same pattern for report data, passing aReload (default false) to
        /// CenterAccountHelper.ToLoadReportData on a pool thread, and only while Account is
        /// current.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToAccountLoadReportData(Editor.Domain.Common.DBKey aKey, bool aReload = false) {
            try {
                if (DataTypeCenter == EDataType.Account) {
                    System.Threading.ThreadPool.QueueUserWorkItem((o) => {
                        CenterAccountHelper.ToLoadReportData(aReload);
                    });
                }
            } catch (Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// One flag drives the report columns of the four grids that have them (Plan, Group, Idea
        /// and Keyword) and the keyword grid's ShowRepeatKeywordFilter toggle. There is no try and
        /// no InvokeHelper step, so calls run on the caller's thread and exceptions go back to the
        /// caller. The date-range handler calls it inside its own try.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowReportColumn(bool aShow) {
            CenterPlanHelper.ShowReportColumn(aShow);
            CenterGroupHelper.ShowReportColumn(aShow);
            CenterIdeaHelper.ShowReportColumn(aShow);
            CenterKeywordHelper.ShowReportColumn(aShow);
            CenterKeywordHelper.ShowRepeatKeywordFilter(aShow);
        }

        /// <summary>
        /// Shows or collapses the report button strip through InvokeHelper.InvokeOnCheck at Normal
        /// priority. InitializeComponent calls it with false, so the strip starts hidden until a
        /// range other than None is chosen. Failures are logged, not rethrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowReportControl(bool b) {
            try {
                InvokeHelper.InvokeOnCheck(CenterGrid, () => {
                    // Collapsed rather than Hidden, so the strip also gives up its layout space
                    // when reports are off.
                    if (b) CenterGrid.StackPanel_ReportButton.Visibility = System.Windows.Visibility.Visible;
                    else CenterGrid.StackPanel_ReportButton.Visibility = System.Windows.Visibility.Collapsed;
                }, DispatcherPriority.Normal);
            } catch (Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Changes the mobile-select mode and posts IsMobileSelectChangedInvode only when the value
        /// really changes. The lock on this instance makes the compare and the store one step, so
        /// two threads passing the same new value cause one panel update. Example: false then true
        /// posts once; a second true is ignored. There is no try, so an exception from
        /// InvokeHelper.Invoke reaches the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetIsMobileSelect(bool aMobileSelect) {
            lock (this) {
                if (isMobileSelect != aMobileSelect) {
                    isMobileSelect = aMobileSelect;
                    // This goes through MainManager.Main rather than CenterGrid. The posted method
                    // reads isMobileSelect when it runs, so it applies the latest value.
                    InvokeHelper.Invoke(MainManager.Main, () => {
                        IsMobileSelectChangedInvode();
                    }, DispatcherPriority.Normal);
                }
            }
        }

        /// <summary>
        /// Stores the option and then applies it to EditorRightAd on CenterGrid's dispatcher.
        /// Unlike SetIsMobileSelect it posts on every call, even when the value is unchanged, and
        /// takes no lock. The field is written before the post, so the posted method always sees
        /// this call's value or a later one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetOptionShowController(bool aShowController) {
            try {
                option_ShowController = aShowController;
                InvokeHelper.Invoke(CenterGrid, () => {
                    option_ShowControllerChangedInvode();
                }, DispatcherPriority.Normal);
            } catch (Exception ex) {
                // The error is logged together with the string returned by Text, which the
                // mobile-select update also does with its own lookup.
                LogHelper.Log.Print.Error(Text(100090), ex);
            }
        }

        /// <summary>
        /// For each of the seventeen search and senior panels, it shows either the panel or its _AD
        /// twin and collapses the other: mobile select on shows the _AD twins, off shows the normal
        /// panels. The five top-level panels are untouched. It writes to controls, which is why
        /// SetIsMobileSelect runs it through InvokeHelper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void IsMobileSelectChangedInvode() {
            try {
                Visibility aCompatibleVisibility = Visibility.Hidden;    
                Visibility aNormalVisibility = Visibility.Visible;       
                // Each branch sets both values, so every pair below ends with exactly one Visible
                // and one Collapsed member, and the two never share space.
                if (isMobileSelect) {
                    aCompatibleVisibility = Visibility.Visible;     
                    aNormalVisibility = Visibility.Collapsed;       
                } else {
                    aCompatibleVisibility = Visibility.Collapsed;    
                    aNormalVisibility = Visibility.Visible;         
                }
                // Writes go in panel and twin pairs, in the order of the helper fields. A new
                // search or senior type needs both of its lines here.
                CenterGrid.AndroidPanel_AD.Visibility = aCompatibleVisibility;
                CenterGrid.AndroidPanel.Visibility = aNormalVisibility;
                CenterGrid.IosPanel_AD.Visibility = aCompatibleVisibility;
                CenterGrid.IosPanel.Visibility = aNormalVisibility;
                CenterGrid.PhonePanel_AD.Visibility = aCompatibleVisibility;
                CenterGrid.PhonePanel.Visibility = aNormalVisibility;
                CenterGrid.SublinkPanel_AD.Visibility = aCompatibleVisibility;
                CenterGrid.SublinkPanel.Visibility = aNormalVisibility;
                CenterGrid.HighlightPanel_AD.Visibility = aCompatibleVisibility;
                CenterGrid.HighlightPanel.Visibility = aNormalVisibility;
                CenterGrid.SeniorCssPanel_AD.Visibility = aCompatibleVisibility;
                CenterGrid.SeniorCssPanel.Visibility = aNormalVisibility;
                CenterGrid.SeniorAndroidPanel_AD.Visibility = aCompatibleVisibility;
                CenterGrid.SeniorAndroidPanel.Visibility = aNormalVisibility;
                CenterGrid.SeniorImgLinkPanel_AD.Visibility = aCompatibleVisibility;
                CenterGrid.SeniorImgLinkPanel.Visibility = aNormalVisibility;
                CenterGrid.SeniorGoldenPanel_AD.Visibility = aCompatibleVisibility;
                CenterGrid.SeniorGoldenPanel.Visibility = aNormalVisibility;
                CenterGrid.SeniorAndroidMultiPanel_AD.Visibility = aCompatibleVisibility;
                CenterGrid.SeniorAndroidMultiPanel.Visibility = aNormalVisibility;
                CenterGrid.SeniorBoothPanel_AD.Visibility = aCompatibleVisibility;
                CenterGrid.SeniorBoothPanel.Visibility = aNormalVisibility;
                CenterGrid.SeniorBannerPanel_AD.Visibility = aCompatibleVisibility;
                CenterGrid.SeniorBannerPanel.Visibility = aNormalVisibility;
                CenterGrid.SeniorBookingPanel_AD.Visibility = aCompatibleVisibility;
                CenterGrid.SeniorBookingPanel.Visibility = aNormalVisibility;
                CenterGrid.SeniorDetailPanel_AD.Visibility = aCompatibleVisibility;
                CenterGrid.SeniorDetailPanel.Visibility = aNormalVisibility;
                CenterGrid.SeniorIosPanel_AD.Visibility = aCompatibleVisibility;
                CenterGrid.SeniorIosPanel.Visibility = aNormalVisibility;
                CenterGrid.SeniorIosMultiPanel_AD.Visibility = aCompatibleVisibility;
                CenterGrid.SeniorIosMultiPanel.Visibility = aNormalVisibility;
                CenterGrid.SeniorHunterPanel_AD.Visibility = aCompatibleVisibility;
                CenterGrid.SeniorHunterPanel.Visibility = aNormalVisibility;
            } catch (Exception ex) {
                // A failure part way leaves the earlier pairs switched and the later ones as they
                // were; the error is logged with a string from Text.
                LogHelper.Log.Print.Error(Text(100132), ex);
            }
        }

        /// <summary>
        /// Applies option_ShowController to EditorRightAd: true collapses it and false shows it,
        /// whichever tab is current. The next top-level tab change narrows this to the Account
        /// case. It has no try of its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void option_ShowControllerChangedInvode() {
            if (option_ShowController) {
                CenterGrid.EditorRightAd.Visibility = Visibility.Collapsed;
            } else {
                CenterGrid.EditorRightAd.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Clears only the panel of the current type, dispatching on DataTypeCenter like
        /// ToDisplayCenter, so the other panels keep their contents. The inner catch logs any
        /// exception from the helper, which means the outer catch is reached only if that logging
        /// throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToClearCenter() {
            try {
                try {
                    // All twenty-two types have a case here, including Account. Unknown values
                    // clear nothing.
                    switch (DataTypeCenter) {
                        case EDataType.Account:
                            CenterAccountHelper.ToClearCenter();
                            break;
                        case EDataType.Plan:
                            CenterPlanHelper.ToClearCenter();
                            break;
                        case EDataType.Group:
                            CenterGroupHelper.ToClearCenter();
                            break;
                        case EDataType.Idea:
                            CenterIdeaHelper.ToClearCenter();
                            break;
                        case EDataType.Keyword:
                            CenterKeywordHelper.ToClearCenter();
                            break;
                        case EDataType.Android:
                            CenterAndroidHelper.ToClearCenter();
                            break;
                        case EDataType.IOS:
                            CenterIosHelper.ToClearCenter();
                            break;
                        case EDataType.Phone:
                            CenterPhoneHelper.ToClearCenter();
                            break;
                        case EDataType.Sublink:
                            CenterSublinkHelper.ToClearCenter();
                            break;
                        case EDataType.Highlight:
                            CenterHighlightHelper.ToClearCenter();
                            break;
                        case EDataType.SeniorCss:
                            CenterSeniorCssHelper.ToClearCenter();
                            break;
                        case EDataType.SeniorAndroid:
                            CenterSeniorAndroidHelper.ToClearCenter();
                            break;
                        case EDataType.SeniorImgLink:
                            CenterSeniorImgLinkHelper.ToClearCenter();
                            break;
                        case EDataType.SeniorGolden:
                            CenterSeniorGoldenHelper.ToClearCenter();
                            break;
                        case EDataType.SeniorAndroidMulti:
                            CenterSeniorAndroidMultiHelper.ToClearCenter();
                            break;
                        case EDataType.SeniorBooth:
                            CenterSeniorBoothHelper.ToClearCenter();
                            break;
                        case EDataType.SeniorBanner:
                            CenterSeniorBannerHelper.ToClearCenter();
                            break;
                        case EDataType.SeniorBooking:
                            CenterSeniorBookingHelper.ToClearCenter();
                            break;
                        case EDataType.SeniorDetail:
                            CenterSeniorDetailHelper.ToClearCenter();
                            break;
                        case EDataType.SeniorIos:
                            CenterSeniorIosHelper.ToClearCenter();
                            break;
                        case EDataType.SeniorIosMulti:
                            CenterSeniorIosMultiHelper.ToClearCenter();
                            break;
                        case EDataType.SeniorHunter:
                            CenterSeniorHunterHelper.ToClearCenter();
                            break;
                    }
                } catch (Exception ex) {
                    LogHelper.Log.Print.Error(ex);
                }
            } catch (Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Shows or hides filter-header labels on the panel of aDataType, on CenterGrid's
        /// dispatcher, and marks that helper for reload. A null or empty aIndexFlag applies
        /// aVisibility to every header label through FilterHeaderVisibilityAll; otherwise only the
        /// label keyed by aIndexFlag changes. Account has no case, so calls for it do nothing. The
        /// target is aDataType, not the current tab, so panels that are not shown are updated too.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetHeaderSearchVisibility(EDataType aDataType, string aIndexFlag, Visibility aVisibility) {
            try {
                InvokeHelper.Invoke(CenterGrid, () => {
                    switch (aDataType) {
                        case EDataType.Plan:
                            // Example: a null or empty flag with Collapsed hides every header
                            // label of the plan filter bar. A non-empty flag with Visible shows
                            // that one label only.
                            if (aIndexFlag == null || aIndexFlag == string.Empty) {
                                CenterGrid.PlanPanel.Filter_LabelControl.FilterHeaderVisibilityAll(aVisibility);
                            } else {
                                CenterGrid.PlanPanel.Filter_LabelControl.FilterHeaderVisibility(aVisibility, aIndexFlag);
                            }
                            // The reload mark comes after the label change, inside the same
                            // dispatched action, whichever branch ran. The next display of this
                            // panel therefore picks up the changed filter.
                            CenterPlanHelper.SetNeedReload();
                            break;
                        case EDataType.Group:
                            if (aIndexFlag == null || aIndexFlag == string.Empty) {
                                CenterGrid.GroupPanel.Filter_LabelControl.FilterHeaderVisibilityAll(aVisibility);
                            } else {
                                CenterGrid.GroupPanel.Filter_LabelControl.FilterHeaderVisibility(aVisibility, aIndexFlag);
                            }
                            CenterGroupHelper.SetNeedReload();
                            break;
                        case EDataType.Idea:
                            if (aIndexFlag == null || aIndexFlag == string.Empty) {
                                CenterGrid.IdeaPanel.Filter_LabelControl.FilterHeaderVisibilityAll(aVisibility);
                            } else {
                                CenterGrid.IdeaPanel.Filter_LabelControl.FilterHeaderVisibility(aVisibility, aIndexFlag);
                            }
                            CenterIdeaHelper.SetNeedReload();
                            break;
                        case EDataType.Keyword:
                            if (aIndexFlag == null || aIndexFlag == string.Empty) {
                                CenterGrid.KeywordPanel.Filter_LabelControl.FilterHeaderVisibilityAll(aVisibility);
                            } else {
                                CenterGrid.KeywordPanel.Filter_LabelControl.FilterHeaderVisibility(aVisibility, aIndexFlag);
                            }
                            CenterKeywordHelper.SetNeedReload();
                            break;
                        case EDataType.Android:
                            if (aIndexFlag == null || aIndexFlag == string.Empty) {
                                CenterGrid.AndroidPanel.Filter_LabelControl.FilterHeaderVisibilityAll(aVisibility);
                            } else {
                                CenterGrid.AndroidPanel.Filter_LabelControl.FilterHeaderVisibility(aVisibility, aIndexFlag);
                            }
                            CenterAndroidHelper.SetNeedReload();
                            break;
                        case EDataType.IOS:
                            if (aIndexFlag == null || aIndexFlag == string.Empty) {
                                CenterGrid.IosPanel.Filter_LabelControl.FilterHeaderVisibilityAll(aVisibility);
                            } else {
                                CenterGrid.IosPanel.Filter_LabelControl.FilterHeaderVisibility(aVisibility, aIndexFlag);
                            }
                            CenterIosHelper.SetNeedReload();
                            break;
                        case EDataType.Phone:
                            if (aIndexFlag == null || aIndexFlag == string.Empty) {
                                CenterGrid.PhonePanel.Filter_LabelControl.FilterHeaderVisibilityAll(aVisibility);
                            } else {
                                CenterGrid.PhonePanel.Filter_LabelControl.FilterHeaderVisibility(aVisibility, aIndexFlag);
                            }
                            CenterPhoneHelper.SetNeedReload();
                            break;
                        case EDataType.Sublink:
                            if (aIndexFlag == null || aIndexFlag == string.Empty) {
                                CenterGrid.SublinkPanel.Filter_LabelControl.FilterHeaderVisibilityAll(aVisibility);
                            } else {
                                CenterGrid.SublinkPanel.Filter_LabelControl.FilterHeaderVisibility(aVisibility, aIndexFlag);
                            }
                            CenterSublinkHelper.SetNeedReload();
                            break;
                        case EDataType.Highlight:
                            if (aIndexFlag == null || aIndexFlag == string.Empty) {
                                CenterGrid.HighlightPanel.Filter_LabelControl.FilterHeaderVisibilityAll(aVisibility);
                            } else {
                                CenterGrid.HighlightPanel.Filter_LabelControl.FilterHeaderVisibility(aVisibility, aIndexFlag);
                            }
                            CenterHighlightHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorCss:
                            if (aIndexFlag == null || aIndexFlag == string.Empty) {
                                CenterGrid.SeniorCssPanel.Filter_LabelControl.FilterHeaderVisibilityAll(aVisibility);
                            } else {
                                CenterGrid.SeniorCssPanel.Filter_LabelControl.FilterHeaderVisibility(aVisibility, aIndexFlag);
                            }
                            CenterSeniorCssHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorAndroid:
                            if (aIndexFlag == null || aIndexFlag == string.Empty) {
                                CenterGrid.SeniorAndroidPanel.Filter_LabelControl.FilterHeaderVisibilityAll(aVisibility);
                            } else {
                                CenterGrid.SeniorAndroidPanel.Filter_LabelControl.FilterHeaderVisibility(aVisibility, aIndexFlag);
                            }
                            CenterSeniorAndroidHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorImgLink:
                            if (aIndexFlag == null || aIndexFlag == string.Empty) {
                                CenterGrid.SeniorImgLinkPanel.Filter_LabelControl.FilterHeaderVisibilityAll(aVisibility);
                            } else {
                                CenterGrid.SeniorImgLinkPanel.Filter_LabelControl.FilterHeaderVisibility(aVisibility, aIndexFlag);
                            }
                            CenterSeniorImgLinkHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorGolden:
                            if (aIndexFlag == null || aIndexFlag == string.Empty) {
                                CenterGrid.SeniorGoldenPanel.Filter_LabelControl.FilterHeaderVisibilityAll(aVisibility);
                            } else {
                                CenterGrid.SeniorGoldenPanel.Filter_LabelControl.FilterHeaderVisibility(aVisibility, aIndexFlag);
                            }
                            CenterSeniorGoldenHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorAndroidMulti:
                            if (aIndexFlag == null || aIndexFlag == string.Empty) {
                                CenterGrid.SeniorAndroidMultiPanel.Filter_LabelControl.FilterHeaderVisibilityAll(aVisibility);
                            } else {
                                CenterGrid.SeniorAndroidMultiPanel.Filter_LabelControl.FilterHeaderVisibility(aVisibility, aIndexFlag);
                            }
                            CenterSeniorAndroidMultiHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorBooth:
                            if (aIndexFlag == null || aIndexFlag == string.Empty) {
                                CenterGrid.SeniorBoothPanel.Filter_LabelControl.FilterHeaderVisibilityAll(aVisibility);
                            } else {
                                CenterGrid.SeniorBoothPanel.Filter_LabelControl.FilterHeaderVisibility(aVisibility, aIndexFlag);
                            }
                            CenterSeniorBoothHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorBanner:
                            if (aIndexFlag == null || aIndexFlag == string.Empty) {
                                CenterGrid.SeniorBannerPanel.Filter_LabelControl.FilterHeaderVisibilityAll(aVisibility);
                            } else {
                                CenterGrid.SeniorBannerPanel.Filter_LabelControl.FilterHeaderVisibility(aVisibility, aIndexFlag);
                            }
                            CenterSeniorBannerHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorBooking:
                            if (aIndexFlag == null || aIndexFlag == string.Empty) {
                                CenterGrid.SeniorBookingPanel.Filter_LabelControl.FilterHeaderVisibilityAll(aVisibility);
                            } else {
                                CenterGrid.SeniorBookingPanel.Filter_LabelControl.FilterHeaderVisibility(aVisibility, aIndexFlag);
                            }
                            CenterSeniorBookingHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorDetail:
                            if (aIndexFlag == null || aIndexFlag == string.Empty) {
                                CenterGrid.SeniorDetailPanel.Filter_LabelControl.FilterHeaderVisibilityAll(aVisibility);
                            } else {
                                CenterGrid.SeniorDetailPanel.Filter_LabelControl.FilterHeaderVisibility(aVisibility, aIndexFlag);
                            }
                            CenterSeniorDetailHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorIos:
                            if (aIndexFlag == null || aIndexFlag == string.Empty) {
                                CenterGrid.SeniorIosPanel.Filter_LabelControl.FilterHeaderVisibilityAll(aVisibility);
                            } else {
                                CenterGrid.SeniorIosPanel.Filter_LabelControl.FilterHeaderVisibility(aVisibility, aIndexFlag);
                            }
                            CenterSeniorIosHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorIosMulti:
                            if (aIndexFlag == null || aIndexFlag == string.Empty) {
                                CenterGrid.SeniorIosMultiPanel.Filter_LabelControl.FilterHeaderVisibilityAll(aVisibility);
                            } else {
                                CenterGrid.SeniorIosMultiPanel.Filter_LabelControl.FilterHeaderVisibility(aVisibility, aIndexFlag);
                            }
                            CenterSeniorIosMultiHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorHunter:
                            if (aIndexFlag == null || aIndexFlag == string.Empty) {
                                CenterGrid.SeniorHunterPanel.Filter_LabelControl.FilterHeaderVisibilityAll(aVisibility);
                            } else {
                                CenterGrid.SeniorHunterPanel.Filter_LabelControl.FilterHeaderVisibility(aVisibility, aIndexFlag);
                            }
                            CenterSeniorHunterHelper.SetNeedReload();
                            break;
                    }
                }, DispatcherPriority.Normal);
            } catch (Exception ex) {
                // Only exceptions raised while posting are logged here. Whether an exception
                // thrown inside the dispatched action also lands here depends on how
                // InvokeHelper.Invoke runs it.
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Writes aDesc into the header label keyed by aIndexFlag on aDataType's panel, then marks
        /// the helper for reload. The flag goes to FilterHeaderContext as given, without the
        /// null-or-empty branch that SetHeaderSearchVisibility uses. As in the other filter
        /// setters, Account is ignored and the target need not be the current tab.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetHeaderSearchDesc(EDataType aDataType, string aIndexFlag, string aDesc) {
            try {
                // The label writes run on CenterGrid's dispatcher because they change controls,
                // and aIndexFlag and aDesc are captured by the lambda as they were at the call.
                InvokeHelper.Invoke(CenterGrid, () => {
                    switch (aDataType) {
                        case EDataType.Plan:
                            CenterGrid.PlanPanel.Filter_LabelControl.FilterHeaderContext(aIndexFlag, aDesc);
                            CenterPlanHelper.SetNeedReload();
                            break;
                        case EDataType.Group:
                            CenterGrid.GroupPanel.Filter_LabelControl.FilterHeaderContext(aIndexFlag, aDesc);
                            CenterGroupHelper.SetNeedReload();
                            break;
                        case EDataType.Idea:
                            CenterGrid.IdeaPanel.Filter_LabelControl.FilterHeaderContext(aIndexFlag, aDesc);
                            CenterIdeaHelper.SetNeedReload();
                            break;
                        case EDataType.Keyword:
                            CenterGrid.KeywordPanel.Filter_LabelControl.FilterHeaderContext(aIndexFlag, aDesc);
                            CenterKeywordHelper.SetNeedReload();
                            break;
                        case EDataType.Android:
                            CenterGrid.AndroidPanel.Filter_LabelControl.FilterHeaderContext(aIndexFlag, aDesc);
                            CenterAndroidHelper.SetNeedReload();
                            break;
                        case EDataType.IOS:
                            CenterGrid.IosPanel.Filter_LabelControl.FilterHeaderContext(aIndexFlag, aDesc);
                            CenterIosHelper.SetNeedReload();
                            break;
                        case EDataType.Phone:
                            CenterGrid.PhonePanel.Filter_LabelControl.FilterHeaderContext(aIndexFlag, aDesc);
                            CenterPhoneHelper.SetNeedReload();
                            break;
                        case EDataType.Sublink:
                            CenterGrid.SublinkPanel.Filter_LabelControl.FilterHeaderContext(aIndexFlag, aDesc);
                            CenterSublinkHelper.SetNeedReload();
                            break;
                        case EDataType.Highlight:
                            CenterGrid.HighlightPanel.Filter_LabelControl.FilterHeaderContext(aIndexFlag, aDesc);
                            CenterHighlightHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorCss:
                            CenterGrid.SeniorCssPanel.Filter_LabelControl.FilterHeaderContext(aIndexFlag, aDesc);
                            CenterSeniorCssHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorAndroid:
                            CenterGrid.SeniorAndroidPanel.Filter_LabelControl.FilterHeaderContext(aIndexFlag, aDesc);
                            CenterSeniorAndroidHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorImgLink:
                            CenterGrid.SeniorImgLinkPanel.Filter_LabelControl.FilterHeaderContext(aIndexFlag, aDesc);
                            CenterSeniorImgLinkHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorGolden:
                            CenterGrid.SeniorGoldenPanel.Filter_LabelControl.FilterHeaderContext(aIndexFlag, aDesc);
                            CenterSeniorGoldenHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorAndroidMulti:
                            CenterGrid.SeniorAndroidMultiPanel.Filter_LabelControl.FilterHeaderContext(aIndexFlag, aDesc);
                            CenterSeniorAndroidMultiHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorBooth:
                            CenterGrid.SeniorBoothPanel.Filter_LabelControl.FilterHeaderContext(aIndexFlag, aDesc);
                            CenterSeniorBoothHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorBanner:
                            CenterGrid.SeniorBannerPanel.Filter_LabelControl.FilterHeaderContext(aIndexFlag, aDesc);
                            CenterSeniorBannerHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorBooking:
                            CenterGrid.SeniorBookingPanel.Filter_LabelControl.FilterHeaderContext(aIndexFlag, aDesc);
                            CenterSeniorBookingHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorDetail:
                            CenterGrid.SeniorDetailPanel.Filter_LabelControl.FilterHeaderContext(aIndexFlag, aDesc);
                            CenterSeniorDetailHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorIos:
                            CenterGrid.SeniorIosPanel.Filter_LabelControl.FilterHeaderContext(aIndexFlag, aDesc);
                            CenterSeniorIosHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorIosMulti:
                            CenterGrid.SeniorIosMultiPanel.Filter_LabelControl.FilterHeaderContext(aIndexFlag, aDesc);
                            CenterSeniorIosMultiHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorHunter:
                            CenterGrid.SeniorHunterPanel.Filter_LabelControl.FilterHeaderContext(aIndexFlag, aDesc);
                            CenterSeniorHunterHelper.SetNeedReload();
                            break;
                    }
                }, DispatcherPriority.Normal);
            } catch (Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Writes the template name into the filter bar of aDataType's panel and marks that helper
        /// for reload. TemplateName is read before the dispatch, so a null aTemplateSearch throws
        /// on the calling thread and is logged here. The label gets the name as it was at the call.
        /// Only the keyword case does more: after the reload mark it calls
        /// SetButtonDelKeywordVisibilityByFilterTemplate. Idea's case comes last, which has no
        /// effect because only one case runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTemplateSearchDesc(EDataType aDataType, MTemplateSearch aTemplateSearch) {
            try {
                // Copying into a local means the dispatched lambda does not read aTemplateSearch
                // later, so a change to that object after the call does not alter the label.
                string TemplateName = aTemplateSearch.TemplateName;
                InvokeHelper.Invoke(CenterGrid, () => {
                    switch (aDataType) {
                        case EDataType.Plan:
                            CenterGrid.PlanPanel.Filter_LabelControl.FilterTemplateContext = TemplateName;
                            CenterPlanHelper.SetNeedReload();
                            break;
                        case EDataType.Group:
                            CenterGrid.GroupPanel.Filter_LabelControl.FilterTemplateContext = TemplateName;
                            CenterGroupHelper.SetNeedReload();
                            break;
                        case EDataType.Keyword:
                            CenterGrid.KeywordPanel.Filter_LabelControl.FilterTemplateContext = TemplateName;
                            CenterKeywordHelper.SetNeedReload();
                            // This runs after FilterTemplateContext is set, so the keyword panel
                            // already holds the new name when the button's visibility is decided
                            // from the template filter.
                            CenterKeywordHelper.SetButtonDelKeywordVisibilityByFilterTemplate();
                            break;
                        case EDataType.Android:
                            CenterGrid.AndroidPanel.Filter_LabelControl.FilterTemplateContext = TemplateName;
                            CenterAndroidHelper.SetNeedReload();
                            break;
                        case EDataType.IOS:
                            CenterGrid.IosPanel.Filter_LabelControl.FilterTemplateContext = TemplateName;
                            CenterIosHelper.SetNeedReload();
                            break;
                        case EDataType.Phone:
                            CenterGrid.PhonePanel.Filter_LabelControl.FilterTemplateContext = TemplateName;
                            CenterPhoneHelper.SetNeedReload();
                            break;
                        case EDataType.Sublink:
                            CenterGrid.SublinkPanel.Filter_LabelControl.FilterTemplateContext = TemplateName;
                            CenterSublinkHelper.SetNeedReload();
                            break;
                        case EDataType.Highlight:
                            CenterGrid.HighlightPanel.Filter_LabelControl.FilterTemplateContext = TemplateName;
                            CenterHighlightHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorCss:
                            CenterGrid.SeniorCssPanel.Filter_LabelControl.FilterTemplateContext = TemplateName;
                            CenterSeniorCssHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorAndroid:
                            CenterGrid.SeniorAndroidPanel.Filter_LabelControl.FilterTemplateContext = TemplateName;
                            CenterSeniorAndroidHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorImgLink:
                            CenterGrid.SeniorImgLinkPanel.Filter_LabelControl.FilterTemplateContext = TemplateName;
                            CenterSeniorImgLinkHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorGolden:
                            CenterGrid.SeniorGoldenPanel.Filter_LabelControl.FilterTemplateContext = TemplateName;
                            CenterSeniorGoldenHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorAndroidMulti:
                            CenterGrid.SeniorAndroidMultiPanel.Filter_LabelControl.FilterTemplateContext = TemplateName;
                            CenterSeniorAndroidMultiHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorBooth:
                            CenterGrid.SeniorBoothPanel.Filter_LabelControl.FilterTemplateContext = TemplateName;
                            CenterSeniorBoothHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorBanner:
                            CenterGrid.SeniorBannerPanel.Filter_LabelControl.FilterTemplateContext = TemplateName;
                            CenterSeniorBannerHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorBooking:
                            CenterGrid.SeniorBookingPanel.Filter_LabelControl.FilterTemplateContext = TemplateName;
                            CenterSeniorBookingHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorDetail:
                            CenterGrid.SeniorDetailPanel.Filter_LabelControl.FilterTemplateContext = TemplateName;
                            CenterSeniorDetailHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorIos:
                            CenterGrid.SeniorIosPanel.Filter_LabelControl.FilterTemplateContext = TemplateName;
                            CenterSeniorIosHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorIosMulti:
                            CenterGrid.SeniorIosMultiPanel.Filter_LabelControl.FilterTemplateContext = TemplateName;
                            CenterSeniorIosMultiHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorHunter:
                            CenterGrid.SeniorHunterPanel.Filter_LabelControl.FilterTemplateContext = TemplateName;
                            CenterSeniorHunterHelper.SetNeedReload();
                            break;
                        case EDataType.Idea:
                            CenterGrid.IdeaPanel.Filter_LabelControl.FilterTemplateContext = TemplateName;
                            CenterIdeaHelper.SetNeedReload();
                            break;
                    }
                }, DispatcherPriority.Normal);
            } catch (Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Shows or hides the template label of aDataType's panel, resets that panel's search combo
        /// box to its first entry, and marks the helper for reload. The reset happens for every
        /// visibility value, so showing and hiding both return the combo box to index 0. Account
        /// has no case, and Idea is handled last.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTemplateSearchVisibility(EDataType aDataType, Visibility aVisibility) {
            try {
                InvokeHelper.Invoke(CenterGrid, () => {
                    switch (aDataType) {
                        case EDataType.Plan:
                            CenterGrid.PlanPanel.Filter_LabelControl.FilterTemplateVisibility = aVisibility;
                            // Setting SelectedIndex raises the combo box's SelectionChanged only
                            // when the index actually changes. If that routed event bubbles up to
                            // a tab control, the TabItem check in the tab handlers drops it.
                            CenterGrid.PlanPanel.ActionPanel_Plan.comboBox_Search.SelectedIndex = 0;
                            CenterPlanHelper.SetNeedReload();
                            break;
                        case EDataType.Group:
                            CenterGrid.GroupPanel.Filter_LabelControl.FilterTemplateVisibility = aVisibility;
                            CenterGrid.GroupPanel.ActionPanel_Group.comboBox_Search.SelectedIndex = 0;
                            CenterGroupHelper.SetNeedReload();
                            break;
                        case EDataType.Keyword:
                            CenterGrid.KeywordPanel.Filter_LabelControl.FilterTemplateVisibility = aVisibility;
                            CenterGrid.KeywordPanel.ActionPanel_Keyword.comboBox_Search.SelectedIndex = 0;
                            CenterKeywordHelper.SetNeedReload();
                            break;
                        case EDataType.Android:
                            CenterGrid.AndroidPanel.Filter_LabelControl.FilterTemplateVisibility = aVisibility;
                            CenterGrid.AndroidPanel.ActionPanel_Android.comboBox_Search.SelectedIndex = 0;
                            CenterAndroidHelper.SetNeedReload();
                            break;
                        case EDataType.IOS:
                            CenterGrid.IosPanel.Filter_LabelControl.FilterTemplateVisibility = aVisibility;
                            CenterGrid.IosPanel.ActionPanel_Ios.comboBox_Search.SelectedIndex = 0;
                            CenterIosHelper.SetNeedReload();
                            break;
                        case EDataType.Phone:
                            CenterGrid.PhonePanel.Filter_LabelControl.FilterTemplateVisibility = aVisibility;
                            CenterGrid.PhonePanel.ActionPanel_Phone.comboBox_Search.SelectedIndex = 0;
                            CenterPhoneHelper.SetNeedReload();
                            break;
                        case EDataType.Sublink:
                            CenterGrid.SublinkPanel.Filter_LabelControl.FilterTemplateVisibility = aVisibility;
                            CenterGrid.SublinkPanel.ActionPanel_Sublink.comboBox_Search.SelectedIndex = 0;
                            CenterSublinkHelper.SetNeedReload();
                            break;
                        case EDataType.Highlight:
                            CenterGrid.HighlightPanel.Filter_LabelControl.FilterTemplateVisibility = aVisibility;
                            CenterGrid.HighlightPanel.ActionPanel_Highlight.comboBox_Search.SelectedIndex = 0;
                            CenterHighlightHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorCss:
                            CenterGrid.SeniorCssPanel.Filter_LabelControl.FilterTemplateVisibility = aVisibility;
                            CenterGrid.SeniorCssPanel.ActionPanel_SeniorCss.comboBox_Search.SelectedIndex = 0;
                            CenterSeniorCssHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorAndroid:
                            CenterGrid.SeniorAndroidPanel.Filter_LabelControl.FilterTemplateVisibility = aVisibility;
                            CenterGrid.SeniorAndroidPanel.ActionPanel_SeniorAndroid.comboBox_Search.SelectedIndex = 0;
                            CenterSeniorAndroidHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorImgLink:
                            CenterGrid.SeniorImgLinkPanel.Filter_LabelControl.FilterTemplateVisibility = aVisibility;
                            CenterGrid.SeniorImgLinkPanel.ActionPanel_SeniorImgLink.comboBox_Search.SelectedIndex = 0;
                            CenterSeniorImgLinkHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorGolden:
                            CenterGrid.SeniorGoldenPanel.Filter_LabelControl.FilterTemplateVisibility = aVisibility;
                            CenterGrid.SeniorGoldenPanel.ActionPanel_SeniorGolden.comboBox_Search.SelectedIndex = 0;
                            CenterSeniorGoldenHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorAndroidMulti:
                            CenterGrid.SeniorAndroidMultiPanel.Filter_LabelControl.FilterTemplateVisibility = aVisibility;
                            CenterGrid.SeniorAndroidMultiPanel.ActionPanel_SeniorAndroidMulti.comboBox_Search.SelectedIndex = 0;
                            CenterSeniorAndroidMultiHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorBooth:
                            CenterGrid.SeniorBoothPanel.Filter_LabelControl.FilterTemplateVisibility = aVisibility;
                            CenterGrid.SeniorBoothPanel.ActionPanel_SeniorBooth.comboBox_Search.SelectedIndex = 0;
                            CenterSeniorBoothHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorBanner:
                            CenterGrid.SeniorBannerPanel.Filter_LabelControl.FilterTemplateVisibility = aVisibility;
                            CenterGrid.SeniorBannerPanel.ActionPanel_SeniorBanner.comboBox_Search.SelectedIndex = 0;
                            CenterSeniorBannerHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorBooking:
                            CenterGrid.SeniorBookingPanel.Filter_LabelControl.FilterTemplateVisibility = aVisibility;
                            CenterGrid.SeniorBookingPanel.ActionPanel_SeniorBooking.comboBox_Search.SelectedIndex = 0;
                            CenterSeniorBookingHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorDetail:
                            CenterGrid.SeniorDetailPanel.Filter_LabelControl.FilterTemplateVisibility = aVisibility;
                            CenterGrid.SeniorDetailPanel.ActionPanel_SeniorDetail.comboBox_Search.SelectedIndex = 0;
                            CenterSeniorDetailHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorIos:
                            CenterGrid.SeniorIosPanel.Filter_LabelControl.FilterTemplateVisibility = aVisibility;
                            CenterGrid.SeniorIosPanel.ActionPanel_SeniorIos.comboBox_Search.SelectedIndex = 0;
                            CenterSeniorIosHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorIosMulti:
                            CenterGrid.SeniorIosMultiPanel.Filter_LabelControl.FilterTemplateVisibility = aVisibility;
                            CenterGrid.SeniorIosMultiPanel.ActionPanel_SeniorIosMulti.comboBox_Search.SelectedIndex = 0;
                            CenterSeniorIosMultiHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorHunter:
                            CenterGrid.SeniorHunterPanel.Filter_LabelControl.FilterTemplateVisibility = aVisibility;
                            CenterGrid.SeniorHunterPanel.ActionPanel_SeniorHunter.comboBox_Search.SelectedIndex = 0;
                            CenterSeniorHunterHelper.SetNeedReload();
                            break;
                        case EDataType.Idea:
                            CenterGrid.IdeaPanel.Filter_LabelControl.FilterTemplateVisibility = aVisibility;
                            CenterGrid.IdeaPanel.ActionPanel_Idea.comboBox_Search.SelectedIndex = 0;
                            CenterIdeaHelper.SetNeedReload();
                            break;
                    }
                }, DispatcherPriority.Normal);
            } catch (Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Updates the free-text filter label of aDataType's panel from aTextSearch. When
        /// SearchText is null or has no items, the text is emptied, the label collapsed and IsExact
        /// cleared. Otherwise the label gets SearchTextString and IsExact follows SearchIsAccurate,
        /// while visibility is left alone for SetTextSearchVisibility to set. The helper is marked
        /// for reload in both branches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTextSearchDesc(EDataType aDataType, MTextSearch aTextSearch) {
            try {
                InvokeHelper.Invoke(CenterGrid, () => {
                    switch (aDataType) {
                        case EDataType.Plan:
                            // Example: a SearchText with two entries copies SearchTextString and
                            // SearchIsAccurate into the label. A null or empty SearchText resets
                            // text, visibility and exactness together.
                            if (aTextSearch.SearchText == null || aTextSearch.SearchText.Count == 0) {
                                CenterGrid.PlanPanel.Filter_LabelControl.FilterTextContext = String.Empty;
                                CenterGrid.PlanPanel.Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
                                // All three are reset together, so a collapsed label keeps no old
                                // text or exact flag that could show when it is made visible
                                // again.
                                CenterGrid.PlanPanel.Filter_LabelControl.IsExact = false;
                            } else {
                                // Only text and exactness are written here. The label stays as
                                // visible or collapsed as it already was.
                                CenterGrid.PlanPanel.Filter_LabelControl.FilterTextContext = aTextSearch.SearchTextString;
                                CenterGrid.PlanPanel.Filter_LabelControl.IsExact = aTextSearch.SearchIsAccurate;
                            }
                            // The mark is set after the label update in either branch, so the next
                            // display uses the new text filter state.
                            CenterPlanHelper.SetNeedReload();
                            break;
                        case EDataType.Group:
                            if (aTextSearch.SearchText == null || aTextSearch.SearchText.Count == 0) {
                                CenterGrid.GroupPanel.Filter_LabelControl.FilterTextContext = String.Empty;
                                CenterGrid.GroupPanel.Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
                                CenterGrid.GroupPanel.Filter_LabelControl.IsExact = false;
                            } else {
                                CenterGrid.GroupPanel.Filter_LabelControl.FilterTextContext = aTextSearch.SearchTextString;
                                CenterGrid.GroupPanel.Filter_LabelControl.IsExact = aTextSearch.SearchIsAccurate;
                            }
                            CenterGroupHelper.SetNeedReload();
                            break;
                        case EDataType.Keyword:
                            if (aTextSearch.SearchText == null || aTextSearch.SearchText.Count == 0) {
                                CenterGrid.KeywordPanel.Filter_LabelControl.FilterTextContext = String.Empty;
                                CenterGrid.KeywordPanel.Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
                                CenterGrid.KeywordPanel.Filter_LabelControl.IsExact = false;
                            } else {
                                CenterGrid.KeywordPanel.Filter_LabelControl.FilterTextContext = aTextSearch.SearchTextString;
                                CenterGrid.KeywordPanel.Filter_LabelControl.IsExact = aTextSearch.SearchIsAccurate;
                            }
                            CenterKeywordHelper.SetNeedReload();
                            break;
                        case EDataType.Android:
                            if (aTextSearch.SearchText == null || aTextSearch.SearchText.Count == 0) {
                                CenterGrid.AndroidPanel.Filter_LabelControl.FilterTextContext = String.Empty;
                                CenterGrid.AndroidPanel.Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
                                CenterGrid.AndroidPanel.Filter_LabelControl.IsExact = false;
                            } else {
                                CenterGrid.AndroidPanel.Filter_LabelControl.FilterTextContext = aTextSearch.SearchTextString;
                                CenterGrid.AndroidPanel.Filter_LabelControl.IsExact = aTextSearch.SearchIsAccurate;
                            }
                            CenterAndroidHelper.SetNeedReload();
                            break;
                        case EDataType.IOS:
                            if (aTextSearch.SearchText == null || aTextSearch.SearchText.Count == 0) {
                                CenterGrid.IosPanel.Filter_LabelControl.FilterTextContext = String.Empty;
                                CenterGrid.IosPanel.Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
                                CenterGrid.IosPanel.Filter_LabelControl.IsExact = false;
                            } else {
                                CenterGrid.IosPanel.Filter_LabelControl.FilterTextContext = aTextSearch.SearchTextString;
                                CenterGrid.IosPanel.Filter_LabelControl.IsExact = aTextSearch.SearchIsAccurate;
                            }
                            CenterIosHelper.SetNeedReload();
                            break;
                        case EDataType.Phone:
                            if (aTextSearch.SearchText == null || aTextSearch.SearchText.Count == 0) {
                                CenterGrid.PhonePanel.Filter_LabelControl.FilterTextContext = String.Empty;
                                CenterGrid.PhonePanel.Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
                                CenterGrid.PhonePanel.Filter_LabelControl.IsExact = false;
                            } else {
                                CenterGrid.PhonePanel.Filter_LabelControl.FilterTextContext = aTextSearch.SearchTextString;
                                CenterGrid.PhonePanel.Filter_LabelControl.IsExact = aTextSearch.SearchIsAccurate;
                            }
                            CenterPhoneHelper.SetNeedReload();
                            break;
                        case EDataType.Sublink:
                            if (aTextSearch.SearchText == null || aTextSearch.SearchText.Count == 0) {
                                CenterGrid.SublinkPanel.Filter_LabelControl.FilterTextContext = String.Empty;
                                CenterGrid.SublinkPanel.Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
                                CenterGrid.SublinkPanel.Filter_LabelControl.IsExact = false;
                            } else {
                                CenterGrid.SublinkPanel.Filter_LabelControl.FilterTextContext = aTextSearch.SearchTextString;
                                CenterGrid.SublinkPanel.Filter_LabelControl.IsExact = aTextSearch.SearchIsAccurate;
                            }
                            CenterSublinkHelper.SetNeedReload();
                            break;
                        case EDataType.Highlight:
                            if (aTextSearch.SearchText == null || aTextSearch.SearchText.Count == 0) {
                                CenterGrid.HighlightPanel.Filter_LabelControl.FilterTextContext = String.Empty;
                                CenterGrid.HighlightPanel.Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
                                CenterGrid.HighlightPanel.Filter_LabelControl.IsExact = false;
                            } else {
                                CenterGrid.HighlightPanel.Filter_LabelControl.FilterTextContext = aTextSearch.SearchTextString;
                                CenterGrid.HighlightPanel.Filter_LabelControl.IsExact = aTextSearch.SearchIsAccurate;
                            }
                            CenterHighlightHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorCss:
                            if (aTextSearch.SearchText == null || aTextSearch.SearchText.Count == 0) {
                                CenterGrid.SeniorCssPanel.Filter_LabelControl.FilterTextContext = String.Empty;
                                CenterGrid.SeniorCssPanel.Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
                                CenterGrid.SeniorCssPanel.Filter_LabelControl.IsExact = false;
                            } else {
                                CenterGrid.SeniorCssPanel.Filter_LabelControl.FilterTextContext = aTextSearch.SearchTextString;
                                CenterGrid.SeniorCssPanel.Filter_LabelControl.IsExact = aTextSearch.SearchIsAccurate;
                            }
                            CenterSeniorCssHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorAndroid:
                            if (aTextSearch.SearchText == null || aTextSearch.SearchText.Count == 0) {
                                CenterGrid.SeniorAndroidPanel.Filter_LabelControl.FilterTextContext = String.Empty;
                                CenterGrid.SeniorAndroidPanel.Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
                                CenterGrid.SeniorAndroidPanel.Filter_LabelControl.IsExact = false;
                            } else {
                                CenterGrid.SeniorAndroidPanel.Filter_LabelControl.FilterTextContext = aTextSearch.SearchTextString;
                                CenterGrid.SeniorAndroidPanel.Filter_LabelControl.IsExact = aTextSearch.SearchIsAccurate;
                            }
                            CenterSeniorAndroidHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorImgLink:
                            if (aTextSearch.SearchText == null || aTextSearch.SearchText.Count == 0) {
                                CenterGrid.SeniorImgLinkPanel.Filter_LabelControl.FilterTextContext = String.Empty;
                                CenterGrid.SeniorImgLinkPanel.Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
                                CenterGrid.SeniorImgLinkPanel.Filter_LabelControl.IsExact = false;
                            } else {
                                CenterGrid.SeniorImgLinkPanel.Filter_LabelControl.FilterTextContext = aTextSearch.SearchTextString;
                                CenterGrid.SeniorImgLinkPanel.Filter_LabelControl.IsExact = aTextSearch.SearchIsAccurate;
                            }
                            CenterSeniorImgLinkHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorGolden:
                            if (aTextSearch.SearchText == null || aTextSearch.SearchText.Count == 0) {
                                CenterGrid.SeniorGoldenPanel.Filter_LabelControl.FilterTextContext = String.Empty;
                                CenterGrid.SeniorGoldenPanel.Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
                                CenterGrid.SeniorGoldenPanel.Filter_LabelControl.IsExact = false;
                            } else {
                                CenterGrid.SeniorGoldenPanel.Filter_LabelControl.FilterTextContext = aTextSearch.SearchTextString;
                                CenterGrid.SeniorGoldenPanel.Filter_LabelControl.IsExact = aTextSearch.SearchIsAccurate;
                            }
                            CenterSeniorGoldenHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorAndroidMulti:
                            if (aTextSearch.SearchText == null || aTextSearch.SearchText.Count == 0) {
                                CenterGrid.SeniorAndroidMultiPanel.Filter_LabelControl.FilterTextContext = String.Empty;
                                CenterGrid.SeniorAndroidMultiPanel.Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
                                CenterGrid.SeniorAndroidMultiPanel.Filter_LabelControl.IsExact = false;
                            } else {
                                CenterGrid.SeniorAndroidMultiPanel.Filter_LabelControl.FilterTextContext = aTextSearch.SearchTextString;
                                CenterGrid.SeniorAndroidMultiPanel.Filter_LabelControl.IsExact = aTextSearch.SearchIsAccurate;
                            }
                            CenterSeniorAndroidMultiHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorBooth:
                            if (aTextSearch.SearchText == null || aTextSearch.SearchText.Count == 0) {
                                CenterGrid.SeniorBoothPanel.Filter_LabelControl.FilterTextContext = String.Empty;
                                CenterGrid.SeniorBoothPanel.Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
                                CenterGrid.SeniorBoothPanel.Filter_LabelControl.IsExact = false;
                            } else {
                                CenterGrid.SeniorBoothPanel.Filter_LabelControl.FilterTextContext = aTextSearch.SearchTextString;
                                CenterGrid.SeniorBoothPanel.Filter_LabelControl.IsExact = aTextSearch.SearchIsAccurate;
                            }
                            CenterSeniorBoothHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorBanner:
                            if (aTextSearch.SearchText == null || aTextSearch.SearchText.Count == 0) {
                                CenterGrid.SeniorBannerPanel.Filter_LabelControl.FilterTextContext = String.Empty;
                                CenterGrid.SeniorBannerPanel.Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
                                CenterGrid.SeniorBannerPanel.Filter_LabelControl.IsExact = false;
                            } else {
                                CenterGrid.SeniorBannerPanel.Filter_LabelControl.FilterTextContext = aTextSearch.SearchTextString;
                                CenterGrid.SeniorBannerPanel.Filter_LabelControl.IsExact = aTextSearch.SearchIsAccurate;
                            }
                            CenterSeniorBannerHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorBooking:
                            if (aTextSearch.SearchText == null || aTextSearch.SearchText.Count == 0) {
                                CenterGrid.SeniorBookingPanel.Filter_LabelControl.FilterTextContext = String.Empty;
                                CenterGrid.SeniorBookingPanel.Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
                                CenterGrid.SeniorBookingPanel.Filter_LabelControl.IsExact = false;
                            } else {
                                CenterGrid.SeniorBookingPanel.Filter_LabelControl.FilterTextContext = aTextSearch.SearchTextString;
                                CenterGrid.SeniorBookingPanel.Filter_LabelControl.IsExact = aTextSearch.SearchIsAccurate;
                            }
                            CenterSeniorBookingHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorDetail:
                            if (aTextSearch.SearchText == null || aTextSearch.SearchText.Count == 0) {
                                CenterGrid.SeniorDetailPanel.Filter_LabelControl.FilterTextContext = String.Empty;
                                CenterGrid.SeniorDetailPanel.Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
                                CenterGrid.SeniorDetailPanel.Filter_LabelControl.IsExact = false;
                            } else {
                                CenterGrid.SeniorDetailPanel.Filter_LabelControl.FilterTextContext = aTextSearch.SearchTextString;
                                CenterGrid.SeniorDetailPanel.Filter_LabelControl.IsExact = aTextSearch.SearchIsAccurate;
                            }
                            CenterSeniorDetailHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorIos:
                            if (aTextSearch.SearchText == null || aTextSearch.SearchText.Count == 0) {
                                CenterGrid.SeniorIosPanel.Filter_LabelControl.FilterTextContext = String.Empty;
                                CenterGrid.SeniorIosPanel.Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
                                CenterGrid.SeniorIosPanel.Filter_LabelControl.IsExact = false;
                            } else {
                                CenterGrid.SeniorIosPanel.Filter_LabelControl.FilterTextContext = aTextSearch.SearchTextString;
                                CenterGrid.SeniorIosPanel.Filter_LabelControl.IsExact = aTextSearch.SearchIsAccurate;
                            }
                            CenterSeniorIosHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorIosMulti:
                            if (aTextSearch.SearchText == null || aTextSearch.SearchText.Count == 0) {
                                CenterGrid.SeniorIosMultiPanel.Filter_LabelControl.FilterTextContext = String.Empty;
                                CenterGrid.SeniorIosMultiPanel.Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
                                CenterGrid.SeniorIosMultiPanel.Filter_LabelControl.IsExact = false;
                            } else {
                                CenterGrid.SeniorIosMultiPanel.Filter_LabelControl.FilterTextContext = aTextSearch.SearchTextString;
                                CenterGrid.SeniorIosMultiPanel.Filter_LabelControl.IsExact = aTextSearch.SearchIsAccurate;
                            }
                            CenterSeniorIosMultiHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorHunter:
                            if (aTextSearch.SearchText == null || aTextSearch.SearchText.Count == 0) {
                                CenterGrid.SeniorHunterPanel.Filter_LabelControl.FilterTextContext = String.Empty;
                                CenterGrid.SeniorHunterPanel.Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
                                CenterGrid.SeniorHunterPanel.Filter_LabelControl.IsExact = false;
                            } else {
                                CenterGrid.SeniorHunterPanel.Filter_LabelControl.FilterTextContext = aTextSearch.SearchTextString;
                                CenterGrid.SeniorHunterPanel.Filter_LabelControl.IsExact = aTextSearch.SearchIsAccurate;
                            }
                            CenterSeniorHunterHelper.SetNeedReload();
                            break;
                        // Idea is handled last here as in the template setters. The order of cases
                        // has no effect, because each call runs exactly one of them.
                        case EDataType.Idea:
                            if (aTextSearch.SearchText == null || aTextSearch.SearchText.Count == 0) {
                                CenterGrid.IdeaPanel.Filter_LabelControl.FilterTextContext = String.Empty;
                                CenterGrid.IdeaPanel.Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
                                CenterGrid.IdeaPanel.Filter_LabelControl.IsExact = false;
                            } else {
                                CenterGrid.IdeaPanel.Filter_LabelControl.FilterTextContext = aTextSearch.SearchTextString;
                                CenterGrid.IdeaPanel.Filter_LabelControl.IsExact = aTextSearch.SearchIsAccurate;
                            }
                            CenterIdeaHelper.SetNeedReload();
                            break;
                    }
                }, DispatcherPriority.Normal);
            } catch (Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Shows or hides the text-filter label of aDataType's panel and marks the helper for
        /// reload. This method does not change the label's text or IsExact, so those stay as
        /// SetTextSearchDesc last wrote them. Account has no case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTextSearchVisibility(EDataType aDataType, Visibility aVisibility) {
            try {
                // The same twenty-one types as the other filter setters, run on CenterGrid's
                // dispatcher. The target is aDataType, not the current tab.
                InvokeHelper.Invoke(CenterGrid, () => {
                    switch (aDataType) {
                        case EDataType.Plan:
                            CenterGrid.PlanPanel.Filter_LabelControl.FilterTextVisibility = aVisibility;
                            CenterPlanHelper.SetNeedReload();
                            break;
                        case EDataType.Group:
                            CenterGrid.GroupPanel.Filter_LabelControl.FilterTextVisibility = aVisibility;
                            CenterGroupHelper.SetNeedReload();
                            break;
                        case EDataType.Keyword:
                            CenterGrid.KeywordPanel.Filter_LabelControl.FilterTextVisibility = aVisibility;
                            CenterKeywordHelper.SetNeedReload();
                            break;
                        case EDataType.Android:
                            CenterGrid.AndroidPanel.Filter_LabelControl.FilterTextVisibility = aVisibility;
                            CenterAndroidHelper.SetNeedReload();
                            break;
                        case EDataType.IOS:
                            CenterGrid.IosPanel.Filter_LabelControl.FilterTextVisibility = aVisibility;
                            CenterIosHelper.SetNeedReload();
                            break;
                        case EDataType.Phone:
                            CenterGrid.PhonePanel.Filter_LabelControl.FilterTextVisibility = aVisibility;
                            CenterPhoneHelper.SetNeedReload();
                            break;
                        case EDataType.Sublink:
                            CenterGrid.SublinkPanel.Filter_LabelControl.FilterTextVisibility = aVisibility;
                            CenterSublinkHelper.SetNeedReload();
                            break;
                        case EDataType.Highlight:
                            CenterGrid.HighlightPanel.Filter_LabelControl.FilterTextVisibility = aVisibility;
                            CenterHighlightHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorCss:
                            CenterGrid.SeniorCssPanel.Filter_LabelControl.FilterTextVisibility = aVisibility;
                            CenterSeniorCssHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorAndroid:
                            CenterGrid.SeniorAndroidPanel.Filter_LabelControl.FilterTextVisibility = aVisibility;
                            CenterSeniorAndroidHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorImgLink:
                            CenterGrid.SeniorImgLinkPanel.Filter_LabelControl.FilterTextVisibility = aVisibility;
                            CenterSeniorImgLinkHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorGolden:
                            CenterGrid.SeniorGoldenPanel.Filter_LabelControl.FilterTextVisibility = aVisibility;
                            CenterSeniorGoldenHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorAndroidMulti:
                            CenterGrid.SeniorAndroidMultiPanel.Filter_LabelControl.FilterTextVisibility = aVisibility;
                            CenterSeniorAndroidMultiHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorBooth:
                            CenterGrid.SeniorBoothPanel.Filter_LabelControl.FilterTextVisibility = aVisibility;
                            CenterSeniorBoothHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorBanner:
                            CenterGrid.SeniorBannerPanel.Filter_LabelControl.FilterTextVisibility = aVisibility;
                            CenterSeniorBannerHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorBooking:
                            CenterGrid.SeniorBookingPanel.Filter_LabelControl.FilterTextVisibility = aVisibility;
                            CenterSeniorBookingHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorDetail:
                            CenterGrid.SeniorDetailPanel.Filter_LabelControl.FilterTextVisibility = aVisibility;
                            CenterSeniorDetailHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorIos:
                            CenterGrid.SeniorIosPanel.Filter_LabelControl.FilterTextVisibility = aVisibility;
                            CenterSeniorIosHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorIosMulti:
                            CenterGrid.SeniorIosMultiPanel.Filter_LabelControl.FilterTextVisibility = aVisibility;
                            CenterSeniorIosMultiHelper.SetNeedReload();
                            break;
                        case EDataType.SeniorHunter:
                            CenterGrid.SeniorHunterPanel.Filter_LabelControl.FilterTextVisibility = aVisibility;
                            CenterSeniorHunterHelper.SetNeedReload();
                            break;
                        case EDataType.Idea:
                            // Every case ends with SetNeedReload for its own helper, so a
                            // visibility change on any panel is picked up the next time that panel
                            // is displayed.
                            CenterGrid.IdeaPanel.Filter_LabelControl.FilterTextVisibility = aVisibility;
                            CenterIdeaHelper.SetNeedReload();
                            break;
                    }
                }, DispatcherPriority.Normal);
            } catch (Exception ex) {
                // Posting errors are logged and swallowed, so callers of this setter, like the
                // other filter setters, get no exception back.
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
