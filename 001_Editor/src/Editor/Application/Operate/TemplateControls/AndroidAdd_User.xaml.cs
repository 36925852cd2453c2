/*
 * Combines two child editors, one for manual entry and one for automatic selection, into a single
 * Android app model. InitControl must run first so both children get the key; only the manual
 * child also receives the owner window. GetDataModel then reads the selected tab and copies that
 * child's name, detail URL, download URL and image into a new MAndroid. It adds a serialized
 * app-library link only on the automatic path.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Application.Properties;
using Editor.BLL;
using Editor.Application.Operate.TemplateControls.Common;
using EditorStore = Privonex.MainSDK;
using Privonex.shenmaapi.Model;

namespace Editor.Application.Operate.TemplateControls
{
    /// <summary>
    /// AndroidAdd_User.xaml 的交互逻辑
    /// </summary>
    public partial class AndroidAdd : UserControl
    {
        public AndroidAdd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        /// <param name="aKey">商户主键</param>
        /// <param name="aOwner">父窗口</param>
        public void InitControl(DBKey aKey, Window aOwner)
        {
            AndroidManual1.InitControl(aKey, aOwner);
            AndroidAuto1.InitControl(aKey);
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns>数据</returns>
        public MAndroid GetDataModel()
        {
            try
            {
                // The model is created up front and returned even when no tab supplies data, so
                // callers get a model with unset fields rather than null; null comes back only
                // when an exception is caught.
                MAndroid aModel = new MAndroid();

                //手动
                if (TabItemManual.IsSelected)
                {
                    MAndroidManual aManualModel = AndroidManual1.GetDataModel();
                    if (aManualModel != null)
                    {//组资料

                        aModel.AppnameH1 = aManualModel.AppName;
                        aModel.AndroiddetailUrl = aManualModel.DetailUrl;
                        aModel.AndroiddownloadUrl = aManualModel.DownloadUrl;
                        aModel.PicImg = aManualModel.ImagePath;
                    }
                }

                //自动
                if (TabItemAuto.IsSelected)
                {
                    AndroidAutoModel aAutoModel = AndroidAuto1.GetDataModel();
                    // Both App and Package must be present, or the auto path leaves the fields
                    // unset. Because this check runs after the manual one, auto values would
                    // overwrite manual ones if both tabs reported selected.
                    if (aAutoModel.App != null && aAutoModel.Package != null)
                    {

                        aModel.AppnameH1 = aAutoModel.App.appName;
                        aModel.AndroiddetailUrl = aAutoModel.Package.channelDetail;
                        aModel.AndroiddownloadUrl = aAutoModel.Package.channelDownUrl;
                        aModel.PicImg = aAutoModel.App.appLogo;

                        // The link is a one-element list, with appId from the chosen app,
                        // appSourceId from the package's channelId and index 1. It is serialized
                        // to JSON into AppLibRelations.
                        AppLibRelation relation = new AppLibRelation()
                        {
                            appId = aAutoModel.App.appId,
                            appSourceId = aAutoModel.Package.channelId,
                            index = 1
                        };
                        List<AppLibRelation> aList = new List<AppLibRelation>() { relation };
                        aModel.AppLibRelations = JsonHelper.SerializeObject(aList);
                    }
                }

                return aModel;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("AndroidAdd.GetDataModel()", ex);
                return null;
            }
        }
    }
}
