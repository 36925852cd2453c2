/*
 * Collects the fields of an advanced Android lead-promotion ad and assembles them into an
 * MSeniorAndroid model. InitControl passes the DBKey and owner window on to the child controls,
 * and gives the three text boxes delegates that read the current key and owner whenever they are
 * called. GetDataModel copies the trimmed texts and the two URLs. It then takes the download URL
 * and image from the manual tab or, when the auto tab is selected, from the chosen app and
 * package, which also adds a one-entry AppLibRelations JSON list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;

using Pro.Common;
using Editor.Application.Operate.TemplateControls.Common;
using Editor.Application.CustomControls.SyteNor;
using Privonex.shenmaapi.Model;

namespace Editor.Application.Operate.TemplateControls
{
    /// <summary>
    /// SeniorAndroidAdd.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorAndroidAdd : UserControl
    {
        public DBKey mKey;
        public Window mOwner;

        public SeniorAndroidAdd()
        {
            // Until InitControl replaces it, GetDBKey returns this empty default rather than null.
            mKey = new DBKey();
            InitializeComponent();
        }

        /// <summary>
        /// 传入数据库、窗体
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aOwner"></param>
        public void InitControl(DBKey aKey, Window aOwner)
        {
            mKey = aKey;
            mOwner = aOwner;


            // The text boxes get delegates rather than values, so they see mKey and mOwner as they
            // are at call time, not as they were here.
            TextBox_Title.GetDBKey = GetDBKey;
            TextBox_Title.GetOwner = GetOwner;
            TextBox_AppnameH1.GetDBKey = GetDBKey;
            TextBox_AppnameH1.GetOwner = GetOwner;
            TextBox_AppdescText.GetDBKey = GetDBKey;
            TextBox_AppdescText.GetOwner = GetOwner;


            UrlItem_ShowUrl.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl.InitControl(aKey, aOwner);

            SeniorAndroidManual1.InitControl(aKey, aOwner);
            // The auto control receives only the key, not the owner.
            AndroidAuto1.InitControl(aKey);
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
        /// 组装成SeniorAndroid的数据模型
        /// </summary>
        /// <returns></returns>
        public MSeniorAndroid GetDataModel()
        {
            try
            {
                MSeniorAndroid md = new MSeniorAndroid();
                md.Title = TextBox_Title.GetTextTrim();
                md.AppnameH1 = TextBox_AppnameH1.GetTextTrim();
                md.AppdescText = TextBox_AppdescText.GetTextTrim();
                md.ShowUrl = UrlItem_ShowUrl.GetUrl();
                md.TargetUrl = HttpUrlItem_VisitUrl.GetUrl();


                // Only the selected tab's data is used; if neither tab is selected, the download
                // URL and image stay unset.
                if (TabItemManual.IsSelected)
                {
                    MSeniorAndroidManual manualModel = SeniorAndroidManual1.GetDataModel();
                    if (manualModel != null)
                    {
                        md.AndroiddownloadUrl = manualModel.DownloadUrl;
                        md.PicImg = manualModel.ImagePath;
                    }
                }
                if (TabItemAuto.IsSelected)
                {
                    AndroidAutoModel reqData = AndroidAuto1.GetDataModel();
                    // Both an app and a package must be chosen; otherwise the model is returned
                    // without a download URL, image or relations.
                    if (reqData.App != null && reqData.Package != null)
                    {
                        md.AndroiddownloadUrl = reqData.Package.channelDownUrl;
                        md.PicImg = reqData.App.appLogo;

                        //  选定的应用的关系
                        AppLibRelation relation = new AppLibRelation();
                        relation.appId = reqData.App.appId;
                        relation.appSourceId = reqData.Package.channelId;
                        // The relation ties the app to the chosen channel; for example, app 7 with
                        // channel 3 serializes as the single relation {appId 7, appSourceId 3,
                        // index 1}.
                        relation.index = 1;
                        List<AppLibRelation> list = new List<AppLibRelation>() { relation };
                        md.AppLibRelations = JsonHelper.SerializeObject(list);
                    }
                }
                return md;
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error("高级安卓线索推广详情数据模型出错", e);
                // Any exception yields null, so callers must handle a missing model.
                return null;
            }
        }



    }
}
