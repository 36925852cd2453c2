using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Editor.Domain.Common;
namespace Editor.Application.Operate.TemplateControls.Common
{
    /// <summary>
    /// TargetUrlItem.xaml 的交互逻辑
    /// </summary>
    public partial class TargetUrlItem : UserControl
    {
        public DBKey mKey;
        public Window mOwner;
        public TargetUrlItem()
        {
            // Default key, replaced by InitControl; until then GetDBKey returns this instance.
            mKey = new Domain.Common.DBKey();
            InitializeComponent();
        }

        public void InitControl(DBKey aKey, Window aOwner)
        {
            try
            {
                mKey = aKey;
                mOwner = aOwner;
                TextBox_Url.GetDBKey = GetDBKey;
                TextBox_Url.GetOwner = GetOwner;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("初始化SeniorIosMultiManual.InitControlTargetUrlItem异常", ex);
            }
        }

        Window GetOwner()
        {
            return mOwner;
        }

        DBKey GetDBKey()
        {
            return mKey;
        }

        public void HttpCheck(ref string aUrl)
        {
            try
            {
                if (!string.IsNullOrEmpty(aUrl))
                {
                    if (!aUrl.StartsWith("ftp://")
                        &&
                        !aUrl.StartsWith("https://")
                        &&
                        !aUrl.StartsWith("http://"))
                    {
                        aUrl = "http://" + aUrl;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        public string GetUrl()
        {
            string url = "";
            // The lambda writes into the captured local, which is returned once Invoke comes back.
            InvokeHelper.Invoke(TextBox_Url, () =>
            {
                url = TextBox_Url.GetTextTrim();
            }, DispatcherPriority.Normal);
            return url;
        }

        public void SetUrl(string aUrl)
        {
            string _Url = aUrl;
            // Null or empty input leaves the text box as it was.
            if (!string.IsNullOrEmpty(_Url))
            {
                // Runs on a local copy, so only the displayed text gains the scheme.
                HttpCheck(ref _Url);
                InvokeHelper.Invoke(TextBox_Url, () =>
                {
                    TextBox_Url.Text = _Url;
                }, DispatcherPriority.Normal);
            }
        }
    }
}
