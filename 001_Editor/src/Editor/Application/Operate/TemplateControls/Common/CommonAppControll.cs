/*
 * Holds three template-editing controls and two data holders for the values they produce.
 * HttpUrlItem edits a URL and adds the HTTP head when no scheme is given. ImageItem lets the user
 * pick a picture, copies it into a folder named after its DBKey and previews the copy. IosAuto
 * looks up an iOS app by numeric ID on a thread-pool thread, shows its name, logo and download
 * link, and hands back an MIosAuto. Each control expects InitControl to run before use, because
 * the key it stores feeds the image folder path or the app lookup, and UI updates are routed
 * through InvokeHelper.Invoke.
 */
using System;
using System.IO;
using Pro.Common;
using Pro.ExControls.Windows;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Editor.BLL.Factory;
using Editor.Domain;
using Editor.Domain.Common;
using Editor.Domain.Config;

namespace Editor.Application.Operate.TemplateControls.Common
{
    public class MAndroidManual
    {
        public string AppName { get; set; }
        public string ImagePath { get; set; }
        public string DownloadUrl { get; set; }
        public string DetailUrl { get; set; }
    }

    /// <summary>
    /// HttpUrlItem.xaml 的交互逻辑
    /// </summary>
    public partial class HttpUrlItem : UserControl
    {
        public DBKey mKey;
        public Window mOwner;
        public HttpUrlItem()
        {
            // A fresh DBKey is assigned so mKey is not null even if InitControl is never called.
            mKey = new DBKey();
            InitializeComponent();
        }
        public void InitControl(DBKey aKey, Window aOwner)
        {
            try
            {
                mKey = aKey;
                mOwner = aOwner;
                // The text box gets getters rather than values, so it sees the current mKey and
                // mOwner each time it asks, including later reassignments.
                TextBox_Url.GetDBKey = () => mKey;
                TextBox_Url.GetOwner = () => mOwner;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error((string)this.Resources["editor9"], ex);
            }
        }
        /// <summary>
        /// Rewrites the argument in place; null or empty input is left as is, and a value already
        /// starting with HTTP_HEAD or HTTPS_HEAD is kept, so "example.com" becomes HTTP_HEAD +
        /// "example.com".
        /// </summary>
        public void HttpCheck(ref string aUrl)
        {
            try
            {
                if (string.IsNullOrEmpty(aUrl) == false)
                {
                    if (aUrl.StartsWith(StringHelper.HTTP_HEAD) == false &&
                        aUrl.StartsWith(StringHelper.HTTPS_HEAD) == false)
                    {
                        aUrl = StringHelper.HTTP_HEAD + aUrl;
                    }
                }
            }
            catch(Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        public string GetUrl()
        {
            string url = "";
            // The read is routed through InvokeHelper.Invoke for the text box, and the lambda
            // stores the trimmed text in the captured local that is returned.
            InvokeHelper.Invoke(TextBox_Url, (()=> 
            {
                url = TextBox_Url.GetTextTrim();
            }));
            return url;
        }
        /// <summary>
        /// Null or empty input leaves the text box as it is rather than clearing it, and any other
        /// value is given a scheme before display.
        /// </summary>
        public void SetUrl(string aUrl)
        {
            string _Url = aUrl;
            if (string.IsNullOrEmpty(_Url) == false)
            {
                HttpCheck(ref _Url);
                InvokeHelper.Invoke(TextBox_Url, (() => 
                {
                    TextBox_Url.Text = _Url;
                }));
            }
        }
    }
    /// <summary>
    /// 图片模版表示控件
    /// </summary>
    public partial class ImageItem : UserControl
    {
        public DBKey mKey;
        /// <summary>
        /// Holds the path of the copied file, not the file the user picked; it stays empty until a
        /// picture is chosen or set.
        /// </summary>
        public string ImagePath;
        public ImageItem()
        {
            ImagePath = "";
            InitializeComponent();
        }
        public void InitControl(DBKey aKey)
        {
            try
            {
                mKey = aKey;
                // The picker copies into a folder named after mKey.Key, so this method must run
                // before the button is used.
                Button_Image.Click += new RoutedEventHandler(Button_Image_Click);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error((string)this.Resources["editor10"], ex);
            }
            
        }
        private void Button_Image_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string path = ChoseImageFile();
                // An empty path means the dialog was cancelled or the copy failed, and then both
                // the preview and ImagePath keep their previous values.
                if (string.IsNullOrEmpty(path) == false)
                {
                    Button_Image.Background = new ImageBrush(new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute)));
                    ImagePath = path;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error((string)this.Resources["editor11"], ex);
            }
            
        }
        /// <summary>
        /// Returns the path of a copy made at TemplateImagePath/&lt;mKey.Key&gt;/&lt;new GUID&gt;,
        /// or "" when the dialog is cancelled or any step throws (the exception is logged).
        /// </summary>
        private string ChoseImageFile()
        {
            try
            {
                string mPath = "";
                Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();
                fileDialog.DereferenceLinks = false;
                fileDialog.RestoreDirectory = true;
                fileDialog.DefaultExt = ".jpg";
                fileDialog.Filter = "JPG Files|*.jpg|PNG Files|*.png|All files (*.*)|*.*";
                fileDialog.RestoreDirectory = true;
                bool? result = fileDialog.ShowDialog();
                if (result == true)
                {
                    mPath = fileDialog.FileName;
                    string dirPath = Path.Combine(EditorConfig.TemplateImagePath, mKey.Key);
                    if (Directory.Exists(dirPath) == false)
                    {
                        Directory.CreateDirectory(dirPath);
                    }
                    // The name comes only from MyTools.NewGuid; the source file's extension is not
                    // appended here, and File.Copy overwrites any file of the same name.
                    string fileName = MyTools.NewGuid();
                    string filePath = Path.Combine(dirPath, fileName);
                    File.Copy(mPath, filePath, true);
                    mPath = filePath;

                }
                else
                {
                    mPath = "";
                }
                return mPath;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return "";
            }
        }
        public string GetImagePath()
        {
            return ImagePath;
        }
        /// <summary>
        /// Null or empty paths are ignored; the background change goes through InvokeHelper while
        /// ImagePath is set on the calling thread.
        /// </summary>
        public void SetImagePath(string aPath)
        {
            string path = aPath;
            if (string.IsNullOrEmpty(path) == false)
            {
                InvokeHelper.Invoke(Button_Image, (() => 
                {
                    Button_Image.Background = new ImageBrush(new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute)));
                }));
                ImagePath = path;
            }
        }
    }
    public partial class IosAuto : UserControl
    {
        public DBKey mKey;
        public IosAuto()
        {
            InitializeComponent();
        }

        public void InitControl(DBKey aKey)
        {
            try
            {
                mKey = aKey;
                // Both boxes are read-only because ReFresh fills them from the lookup result.
                TextBox_App.IsReadOnly = true;
                TextBox_Download.IsReadOnly = true;
                Button_Refresh.Click += new RoutedEventHandler(Button_Refresh_Click);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error((string)this.Resources["editor12"], ex);
            }

        }
        private void Button_Refresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string _AAA = TextBox_AppID.Text.Trim();
                // An empty ID returns before the button is disabled, so nothing needs restoring.
                if (string.IsNullOrEmpty(_AAA))
                {
                    return;
                }
                long _AppID = MyConvert.ToLong(_AAA);
                // The button is disabled and relabelled before queueing, which blocks repeat
                // clicks while the request runs; the finally block below restores it.
                Button_Refresh.IsEnabled = false;
                Button_Refresh.Content = (string)this.Resources["editor13"];
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(delegate(Object o)
                {
                    try
                    {
                        // Runs on the thread-pool thread; on success the app item goes to ReFresh,
                        // otherwise the response header is turned into a message that is shown
                        // only when it is non-empty.
                        Privonex.shenmaapi.ApiResult<Privonex.shenmaapi.Model.IosAppRspInfo> _Result = LibRelationFactory.GetIosApp(mKey, _AppID);
                        if (_Result.status == Privonex.shenmaapi.ResultStatus.Success)
                        {
                            ReFresh(_Result.body.iosApp);
                        }
                        else
                        {
                            string _ErrorMessage = APIFailureHelper.GetFailureMessage(_Result.header);
                            if (string.IsNullOrEmpty(_ErrorMessage) == false)
                            {
                                InvokeHelper.Invoke(Button_Refresh, (() =>
                                {
                                    MessageDialog.Show(_ErrorMessage);
                                }));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log.Print.Error(ex);
                    }
                    finally
                    {
                        // Runs after success, failure and exceptions alike, so the button is
                        // always re-enabled with its normal caption.
                        InvokeHelper.Invoke(Button_Refresh, (()=> 
                        {
                            Button_Refresh.IsEnabled = true;
                            Button_Refresh.Content = (string)this.Resources["editor14"];
                        }));
                    }
                }));
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error((string)this.Resources["editor15"], ex);
            }
        }
        /// <summary>
        /// The last successful lookup result; it is written from the worker thread in ReFresh and
        /// stays null until a lookup succeeds.
        /// </summary>
        private Privonex.shenmaapi.Model.IosAppLibItem _AppInfo { get; set; }
        private void ReFresh(Privonex.shenmaapi.Model.IosAppLibItem aData)
        {
            _AppInfo = aData;
            InvokeHelper.Invoke(Button_Refresh, (() =>
            {
                TextBox_App.Text = aData.appName;
                // new Uri(string) needs an absolute URI, so appLogo must be a full address.
                Image_Logo.Source = new BitmapImage(new Uri(aData.appLogo));
                TextBox_Download.Text = aData.downloadUrl;
            }));
        }
        /// <summary>
        /// After a successful lookup, pairs the stored app with the ID currently in TextBox_AppID,
        /// which may have been edited since. Without one, it returns an empty app item with
        /// AppSourceID -1, and it returns null if anything throws.
        /// </summary>
        internal MIosAuto GetIosAutoInfo()
        {
            try
            {
                if (_AppInfo != null)
                {
                    long _AppSourceId = MyConvert.ToLong(TextBox_AppID.Text.Trim());
                    return new MIosAuto()
                    {
                        App = _AppInfo,
                        AppSourceID = _AppSourceId,
                    };
                }
                else
                {
                    return new MIosAuto()
                    {
                        App = new Privonex.shenmaapi.Model.IosAppLibItem(),
                        AppSourceID = -1,
                    };
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error((string)this.Resources["editor16"], ex);
                return null;
            }
        }
    }
    /// <summary>
    /// Produced by IosAuto.GetIosAutoInfo; an AppSourceID of -1 marks that no lookup has succeeded.
    /// </summary>
    public class MIosAuto
    {
        public long AppSourceID { get; set; }
        public Privonex.shenmaapi.Model.IosAppLibItem App { get; set; }
    }
}
