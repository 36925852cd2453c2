/*
 * Collects a title, a description, one heading, and display and target URLs from its child
 * controls into an MSeniorHunter model. InitControl passes the shared key and owner window to the
 * children, and GetDataModel reads them back, returning null if any read throws.
 */
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using System;
using System.Windows;

namespace Editor.Application.Operate.TemplateControls
{
    /// <summary>
    /// SeniorHunter.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorHunter : System.Windows.Controls.UserControl
    {
        #region Member
        /// <summary>
        /// 关键字
        /// </summary>
        public DBKey mKey;

        /// <summary>
        /// 容器窗口
        /// </summary>
        public System.Windows.Window mOwner;
        #endregion

        #region Public Function
        /// <summary>
        /// 构造函数
        /// </summary>
        public SeniorHunter()
        {
            // The key is non-null from construction; the owner stays null until InitControl runs.
            mKey = new DBKey();
            InitializeComponent();
        }

        /// <summary>
        /// 初始化关键字和容器窗口
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aOwner"></param>
        public void InitControl(DBKey aKey, Window aOwner)
        {
            mKey = aKey;
            mOwner = aOwner;

            // These delegates read the fields at call time, so they follow any later change to
            // mKey or mOwner, while the two URL items get the argument values once.
            TextBox_Title.GetDBKey = () => mKey;
            TextBox_Title.GetOwner = () => mOwner;

            TextBox_DescText.GetDBKey = () => mKey;
            TextBox_DescText.GetOwner = () => mOwner;

            TextBox_H11.GetDBKey = () => mKey;
            TextBox_H11.GetOwner = () => mOwner;

            UrlItem_ShowUrl.InitControl(aKey, aOwner);

            UrlItem_VisitUrl.InitControl(aKey, aOwner);
        }

        /// <summary>
        /// 获取模型数据
        /// </summary>
        /// <returns></returns>
        public MSeniorHunter GetDataModel()
        {
            // A failure in any read is logged under this method's name and yields null instead of
            // a partial model.
            try
            {
                MSeniorHunter Data = new MSeniorHunter();
                Data.Title = TextBox_Title.GetTextTrim();
                Data.DescText = TextBox_DescText.GetTextTrim();
                Data.ShowUrl = UrlItem_ShowUrl.GetUrl();
                Data.TargetUrl = UrlItem_VisitUrl.GetUrl();
                Data.H11 = TextBox_H11.GetTextTrim();
                return Data;
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error("SeniorHunter.GetDataModel", e);
                return null;
            }
        }
        #endregion
    }
}
