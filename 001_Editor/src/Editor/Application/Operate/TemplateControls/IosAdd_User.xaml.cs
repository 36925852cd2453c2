/*
 * Combines a manual-entry child and an automatic-selection child into one iOS app model.
 * InitControl hands the key to both children and the owner window only to the manual one, and it
 * must run before GetDataModel. GetDataModel reads the selected tab and copies name, download URL
 * and image into a new MIos. It adds a serialized app-library link only on the automatic path.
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
    /// IosAdd_User.xaml 的交互逻辑
    /// </summary>
    public partial class IosAdd : UserControl
    {
        public IosAdd()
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
            IosManual1.InitControl(aKey, aOwner);
            IosAuto1.InitControl(aKey);
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns>数据</returns>
        public MIos GetDataModel()
        {
            try
            {
                // This model is returned with unset fields when neither tab supplies data; null
                // results only from a caught exception.
                MIos aModel = new MIos();

                //手动
                if (TabItemManual.IsSelected)
                {
                    MIosManual aManualModel = IosManual1.GetDataModel();
                    if (aManualModel != null)
                    {//组资料

                        aModel.AppnameH1 = aManualModel.AppName;
                        aModel.IosdownloadUrl = aManualModel.DownloadUrl;
                        aModel.PicImg = aManualModel.ImagePath;
                    }
                }

                //自动
                if (TabItemAuto.IsSelected)
                {
                    MIosAuto aAutoModel = IosAuto1.GetIosAutoInfo();
                    // The auto result itself is checked for null, and only App is required, with
                    // no package. The download URL therefore comes from the app rather than from a
                    // channel.
                    if (aAutoModel != null && aAutoModel.App!=null)
                    {
                        aModel.AppnameH1 = aAutoModel.App.appName;
                        aModel.IosdownloadUrl = aAutoModel.App.downloadUrl;
                        aModel.PicImg = aAutoModel.App.appLogo;

                        // The relation pairs the app's appId with AppSourceID as iosSourceId at
                        // index 1, stored as a one-element JSON list.
                        AppLibRelation relation = new AppLibRelation()
                        {
                            appId = aAutoModel.App.appId,
                            iosSourceId = aAutoModel.AppSourceID,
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
                LogHelper.Log.Print.Error("IosAdd.GetDataModel()", ex);
                return null;
            }
        }
    }
}
