/*
 * Gives a user control for editing one detail-page entry. InitControl must run first: it ties the
 * child text boxes and image item to the control's key and owner window and initializes the three
 * URL items. GetDataModel then reads trimmed text, the image path and the URLs from those child
 * controls into a new MSeniorDetail.
 */
using Editor.Application.CustomControls.JwImageItem;
using Editor.Application.CustomControls.SyteNor;
using Editor.Application.Operate.TemplateControls.Common;
using Editor.Domain;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.TemplateControls
{
    /// <summary>
    /// 优质页详情
    /// </summary>
    public partial class SeniorDetail : UserControl
    {
        /// <summary>
        /// Starts as a new DBKey from the constructor, so it holds a value even before InitControl
        /// assigns the real key.
        /// </summary>
        public DBKey mKey;
        public Window mOwner;

        public SeniorDetail()
        {
            mKey = new DBKey();
            this.InitializeComponent();
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        /// <param name="aKey">要显示元素的标识</param>
        /// <param name="aOwner">所属窗口</param>
        public void InitControl(DBKey aKey, Window aOwner)
        {
            mKey = aKey;
            mOwner = aOwner;

            
            // Each lambda reads mKey or mOwner when it is called, not when it is assigned, so a
            // later change to these fields is seen by every text box.
            TextBox_Title.GetDBKey       = () => { return mKey;};
            TextBox_Title.GetOwner       = () => { return mOwner; };
            TextBox_DescText.GetDBKey    = () => { return mKey; };
            TextBox_DescText.GetOwner    = () => { return mOwner; };

            TextBox_SubpathH11.GetDBKey = () => { return mKey; };
            TextBox_SubpathH11.GetOwner = () => { return mOwner; };
            TextBox_SubpathH1Des1.GetDBKey = () => { return mKey; };
            TextBox_SubpathH1Des1.GetOwner = () => { return mOwner; };
            TextBox_SubpathH12.GetDBKey = () => { return mKey; };
            TextBox_SubpathH12.GetOwner = () => { return mOwner; };
            TextBox_SubpathH1Des2.GetDBKey = () => { return mKey; };
            TextBox_SubpathH1Des2.GetOwner = () => { return mOwner; };
            TextBox_SubpathH13.GetDBKey = () => { return mKey; };
            TextBox_SubpathH13.GetOwner = () => { return mOwner; };
            TextBox_SubpathH1Des3.GetDBKey = () => { return mKey; };
            TextBox_SubpathH1Des3.GetOwner = () => { return mOwner; };

            // The image item gets only a key getter; it is given no owner getter.
            ImageItem_PicImg.GetDBKey    = () => { return mKey; };

            //推广链接
            UrlItem_ShowUrl.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl.InitControl(aKey, aOwner);            
            HttpUrlItem_ProductVisitUrl.InitControl(aKey, aOwner);
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        public MSeniorDetail GetDataModel()
        {
            // Any exception thrown while reading a child control abandons the whole model; no
            // partly filled model is returned.
            try
            {
                MSeniorDetail tModel = new MSeniorDetail();

                tModel.Title = TextBox_Title.GetTextTrim();
                tModel.DescText = TextBox_DescText.GetTextTrim();

                tModel.PicImg = ImageItem_PicImg.GetImagePath();
                tModel.ShowUrl = UrlItem_ShowUrl.GetUrl();
                tModel.TargetUrl = HttpUrlItem_VisitUrl.GetUrl();

                // The URL read from HttpUrlItem_ProductVisitUrl is stored as SubpathUrl.
                tModel.SubpathUrl = HttpUrlItem_ProductVisitUrl.GetUrl();

                // Three numbered pairs follow, each a heading (H1n) with its description (H1Desn),
                // for n from 1 to 3.
                tModel.SubpathH11 = TextBox_SubpathH11.GetTextTrim();
                tModel.SubpathH1Des1 = TextBox_SubpathH1Des1.GetTextTrim();

                tModel.SubpathH12 = TextBox_SubpathH12.GetTextTrim();
                tModel.SubpathH1Des2 = TextBox_SubpathH1Des2.GetTextTrim();

                tModel.SubpathH13 = TextBox_SubpathH13.GetTextTrim();
                tModel.SubpathH1Des3 = TextBox_SubpathH1Des3.GetTextTrim();



                return tModel;
            }
            catch (Exception ex)
            {
                //记录异常信息
                LogHelper.Log.Print.Error("获取单元详情信息异常:", ex);

                // A null result means reading failed and the error was logged, so callers must
                // check for null before using the model.
                return null;
            }
        }
    }
}
