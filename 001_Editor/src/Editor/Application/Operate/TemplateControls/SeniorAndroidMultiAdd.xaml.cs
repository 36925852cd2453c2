/*
 * Builds a data model for a three-app Android template from the editor's input controls.
 * InitControl hands the database key and owner window to each child control. GetDataModel later
 * reads the title and the two URLs, and for each of the three app slots it reads the manual tab or
 * the auto tab, whichever is selected. Each auto-selected slot also adds a relation entry carrying
 * the app id, the channel id and the slot index, and the collected relations are stored on the
 * model as serialized JSON. Any exception while reading is logged and turns into a null result.
 */
using Editor.Application.Operate.TemplateControls.Common;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Privonex.shenmaapi.Model;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.TemplateControls
{
    /// <summary>
    /// SeniorAndroidMultiAdd.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorAndroidMultiAdd : UserControl
    {
        /// <summary>
        /// Starts as a fresh key from the constructor and is replaced by InitControl; the title box
        /// reads it through GetDBKey at call time, so it sees the replaced value.
        /// </summary>
        public DBKey mKey;
        public Window mOwner;
        public SeniorAndroidMultiAdd()
        {
            mKey = new DBKey();
            InitializeComponent();
        }

        /// <summary>
        /// Must run before GetDataModel so the child controls have the key and owner; the three
        /// auto-picker controls receive only the key, not the owner window.
        /// </summary>
        public void InitControl(DBKey aKey, Window aOwner)
        {
            mKey = aKey;
            mOwner = aOwner;
            // These are delegates rather than values, so the text box gets the current mKey and
            // mOwner at the moment it calls them, even if they change after this call.
            TextBox_Title.GetDBKey = GetDBKey;
            TextBox_Title.GetOwner = GetOwner;

            UrlItem_ShowUrl.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl.InitControl(aKey, aOwner);

            SeniorAndroidMultiManual1.InitControl(aKey, aOwner);
            AndroidAuto1.InitControl(aKey);

            SeniorAndroidMultiManual2.InitControl(aKey, aOwner);
            AndroidAuto2.InitControl(aKey);

            SeniorAndroidMultiManual3.InitControl(aKey, aOwner);
            AndroidAuto3.InitControl(aKey);
        }

        private Window GetOwner()
        {
            return mOwner;
        }

        private DBKey GetDBKey()
        {
            return mKey;
        }

        /// <summary>
        /// Returns null rather than throwing when reading any child control fails, so callers must
        /// check the result before using it.
        /// </summary>
        public MSeniorAndroidMulti GetDataModel()
        {
            try
            {
                MSeniorAndroidMulti model = new MSeniorAndroidMulti();
                var relations = new List<AppLibRelation>();
                model.Title = TextBox_Title.GetTextTrim();
                model.ShowUrl = UrlItem_ShowUrl.GetUrl();
                model.TargetUrl = HttpUrlItem_VisitUrl.GetUrl();

                if (this.TabItemManual1.IsSelected)
                {
                    MSeniorAndroidMultiManual manual = SeniorAndroidMultiManual1.GetDataModel();
                    if (manual != null)
                    {
                        model.Appname1H1 = manual.AppName;
                        model.AndroiddownloadUrl1 = manual.DownloadUrl;
                        model.Pic1Img = manual.ImagePath;
                    }
                }
                // Checked after the manual tab, so if both tab items report selected, the auto
                // values overwrite the manual ones for slot 1; the same order holds for slots 2
                // and 3.
                if (this.TabItemAuto1.IsSelected)
                {
                    var addData = AndroidAuto1.GetDataModel();
                    // Both the app and its package must be present; otherwise slot 1 keeps the
                    // model's default values and no relation is recorded for it.
                    if (addData.App != null && addData.Package != null)
                    {
                        model.Appname1H1 = addData.App.appName;
                        model.AndroiddownloadUrl1 = addData.Package.channelDownUrl;
                        model.Pic1Img = addData.App.appLogo;
                        
                        // The index ties the relation to its slot, e.g. an app picked on the
                        // second auto tab is stored with index 2, matching the Appname2H1 and
                        // AndroiddownloadUrl2 fields it filled.
                        relations.Add(new AppLibRelation {
                             appId = addData.App.appId,
                             appSourceId = addData.Package.channelId,
                             index = 1
                        });
                    }
                }

                if (this.TabItemManual2.IsSelected)
                {
                    MSeniorAndroidMultiManual manual = SeniorAndroidMultiManual2.GetDataModel();
                    if (manual != null)
                    {
                        model.Appname2H1 = manual.AppName;
                        model.AndroiddownloadUrl2 = manual.DownloadUrl;
                        model.Pic2Img = manual.ImagePath;
                    }
                }
                if (this.TabItemAuto2.IsSelected)
                {
                    var addData = AndroidAuto2.GetDataModel();
                    if (addData.App != null && addData.Package != null)
                    {
                        model.Appname2H1 = addData.App.appName;
                        model.AndroiddownloadUrl2 = addData.Package.channelDownUrl;
                        model.Pic2Img = addData.App.appLogo;
                        relations.Add(new AppLibRelation
                        {
                            appId = addData.App.appId,
                            appSourceId = addData.Package.channelId,
                            index = 2
                        });
                    }
                }

                if (this.TabItemManual3.IsSelected)
                {
                    MSeniorAndroidMultiManual manual = SeniorAndroidMultiManual3.GetDataModel();
                    if (manual != null)
                    {
                        model.Appname3H1 = manual.AppName;
                        model.AndroiddownloadUrl3 = manual.DownloadUrl;
                        model.Pic3Img = manual.ImagePath;
                    }
                }
                if (this.TabItemAuto3.IsSelected)
                {
                    var addData = AndroidAuto3.GetDataModel();
                    if (addData.App != null && addData.Package != null)
                    {
                        model.Appname3H1 = addData.App.appName;
                        model.AndroiddownloadUrl3 = addData.Package.channelDownUrl;
                        model.Pic3Img = addData.App.appLogo;
                        relations.Add(new AppLibRelation
                        {
                            appId = addData.App.appId,
                            appSourceId = addData.Package.channelId,
                            index = 3
                        });
                    }
                }

                // Only auto-selected slots contribute entries, so when all three slots use the
                // manual tab the list is empty but is still serialized and assigned.
                model.AppLibRelations = JsonHelper.SerializeObject(relations);

                return model;
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error("新增高级图文错误：", e);
                return null;
            }
        }
    }
}
