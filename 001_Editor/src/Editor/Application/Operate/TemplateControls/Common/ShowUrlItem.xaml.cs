/*
 * Wraps a single URL text box that shows addresses without their http or https scheme. InitControl
 * stores the key and owner window and gives the text box delegates that return them. SetUrl strips
 * the scheme before writing the text. GetUrl returns the trimmed text as it stands. Both run their
 * text box access through InvokeHelper.Invoke at normal dispatcher priority.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Editor.Domain.Common;

namespace Editor.Application.Operate.TemplateControls.Common
{
    /// <summary>
    /// ShowUrlItem.xaml 的交互逻辑
    /// </summary>
    public partial class ShowUrlItem : UserControl
    {
        public DBKey mKey;
        public Window mOwner;

        public ShowUrlItem()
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
                LogHelper.Log.Print.Error("初始SeniorIosMultiManual.InitControlShowUrlItem异常.", ex);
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

        private void SafeCheck(ref string aUrl)
        {
            try
            {
                if (!string.IsNullOrEmpty(aUrl))
                {
                    if (aUrl.StartsWith("https://"))
                    {
                        aUrl = aUrl.Remove(0, 8);
                    }
                    if (aUrl.StartsWith("http://"))
                    {
                        aUrl = aUrl.Remove(0, 7);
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
            // Null or empty input leaves the box as it was rather than clearing it.
            if (!string.IsNullOrEmpty(_Url))
            {
                // Works on a copy, so the caller's string is not changed by the ref call.
                SafeCheck(ref _Url);
                InvokeHelper.Invoke(TextBox_Url, () =>
                {
                    TextBox_Url.Text = _Url;
                }, DispatcherPriority.Normal);
            }
        }
    }
}
