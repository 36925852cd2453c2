/*
 * A WPF user control that lets the user pick a bmp, jpg or png image, copies it into a per-key
 * folder under the template image path, shows it as the background of Button_Image and reports the
 * new path through ValueChanged. Every user action first asks the host for a DBKey through
 * GetDBKey and does nothing when none is returned, so the host must assign that delegate before
 * the control is usable. The path can also be set from code, either at once through SetImagePath
 * or on a pool thread through SetImagePathAsyn. The async route relies on _resultImagePath holding
 * the newest request so that stale loads can be dropped. The four dependency properties only feed
 * the text of the tip block.
 */
using Editor.Application.CustomControls.MelviRix;
using Editor.BLL.Factory;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Microsoft.Win32;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Editor.Application.CustomControls.JwImageItem
{
    /// <summary>
    /// ImageItemPro.xaml 的交互逻辑
    /// </summary>
    public partial class ImageItemPro : UserControl
    {
        #region 私有字段

        #region 图片文件格式列表


        // 文件格式列表
        private List<string> fileExtensionList = new List<string>
          {
               "*.bmp",
           "*.jpg",
           "*.png"
           };
        #endregion

        private string _resultImagePath = "";

        /// <summary>
        /// Number of background loads that have started and not yet finished.
        /// </summary>
        private int _pendingLoads = 0;

        #endregion

        #region 公共委托类型

        /// <summary>
        /// Supplied by the host. Every click handler, the file dialog and GetImageFromPath return
        /// early or yield null when it is unassigned or returns null.
        /// </summary>
        public Func<DBKey> GetDBKey;
        /// <summary>
        /// Raised only after the user picks a file, with this.Tag and the copied file's path.
        /// SetImagePath, SetImagePathAsyn and ClearImagePath do not raise it.
        /// </summary>
        public Action<object, string> ValueChanged;

        #endregion

        #region 依赖性属性

        /// <summary>
        /// All four properties share ShowImageTip as their change callback, so setting any one of
        /// them rebuilds the whole tip text from the current values of all four.
        /// </summary>
        public static readonly DependencyProperty ImageFormatProperty =
            DependencyProperty.Register("ImageFormat", typeof(string), typeof(ImageItemPro)
          , new PropertyMetadata("", (a, b) => ShowImageTip(a, b))
          );

        public static readonly DependencyProperty ImageHighProperty =
           DependencyProperty.Register("ImageHigh", typeof(int), typeof(ImageItemPro)
         , new PropertyMetadata(0, (a, b) => ShowImageTip(a, b))
         );

        public static readonly DependencyProperty ImageSizeProperty =
           DependencyProperty.Register("ImageSize", typeof(string), typeof(ImageItemPro)
         , new PropertyMetadata("", (a, b) => ShowImageTip(a, b))
         );

        public static readonly DependencyProperty ImageWidthProperty =
           DependencyProperty.Register("ImageWidth", typeof(int), typeof(ImageItemPro)
         , new PropertyMetadata(0, (a, b) => ShowImageTip(a, b))
         );

        public String ImageFormat
        {
            get { return (String)GetValue(ImageFormatProperty); }
            set { SetValue(ImageFormatProperty, value); }
        }

        public Int32 ImageHigh
        {
            get { return (Int32)GetValue(ImageHighProperty); }
            set { SetValue(ImageHighProperty, value); }
        }

        public String ImageSize
        {
            get { return (String)GetValue(ImageSizeProperty); }
            set { SetValue(ImageSizeProperty, value); }
        }

        public Int32 ImageWidth
        {
            get { return (Int32)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }
        #endregion

        #region 初始化

        /// <summary>
        /// Button_Open and Button_Image both end up opening the same file dialog and take the same
        /// path afterwards. Only the text of the logged error differs between them.
        /// </summary>
        public ImageItemPro()
        {
            InitializeComponent();
            Button_Open.Click += new RoutedEventHandler(Button_Selector_Click);
            Button_Image.Click += new RoutedEventHandler(Button_Image_Click);
            Button_Example.Click += new RoutedEventHandler(Button_Example_Click);
        }

        #endregion

        #region 私有函数

        /// <summary>
        /// Clearing Text also removes the existing inlines, so the tip is rebuilt rather than
        /// appended to. It ends up as three lines: format, then width*height, then size. For
        /// example, ImageWidth 800 and ImageHigh 600 give a pixel line ending in 800*600.
        /// </summary>
        static void ShowImageTip(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            ImageItemPro item = obj as ImageItemPro;
            if (item != null)
            {
                item.TextBlock_Tip.Text = "";
                item.TextBlock_Tip.Inlines.Add(new Run(String.Format("图片格式：{0}", item.ImageFormat)));
                item.TextBlock_Tip.Inlines.Add(new LineBreak());
                item.TextBlock_Tip.Inlines.Add(new Run(String.Format("像素：{0}*{1}", item.ImageWidth, item.ImageHigh)));
                item.TextBlock_Tip.Inlines.Add(new LineBreak());
                item.TextBlock_Tip.Inlines.Add(new Run(String.Format("图片大小：{0}", item.ImageSize)));
            }
        }

        private void Button_Example_Click(Object sender, RoutedEventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(_resultImagePath))
                {
                    if (_resultImagePath.ToLower().StartsWith("http://"))
                    {
                        System.Diagnostics.Process.Start(_resultImagePath);
                    }
                    else if (System.IO.File.Exists(_resultImagePath))
                    {
                        System.Diagnostics.Process.Start(_resultImagePath);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("打开图片文件错误", ex);
            }
        }

        /// <summary>
        /// The preview is repainted only if the returned file exists. The path is still stored and
        /// reported whenever the dialog returned a non-empty path.
        /// </summary>
        private void Button_Image_Click(Object sender, RoutedEventArgs e)
        {
            try
            {
                DBKey key = null;
                if (GetDBKey != null)
                {
                    key = GetDBKey();
                }
                if (key != null)
                {
                    // OpenImageFileDialog returns the path of the copy it made, not the file the
                    // user chose, so the stored path points into the template image folder.
                    String localPath = OpenImageFileDialog();
                    if (!String.IsNullOrEmpty(localPath))
                    {
                        if (System.IO.File.Exists(localPath))
                        {
                            Button_Image.Background = new ImageBrush(GetImageFromPath(localPath));
                        }
                        _resultImagePath = localPath;
                        if (ValueChanged != null)
                        {
                            ValueChanged(this.Tag, _resultImagePath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("图片图定义单击错误", ex);
            }
        }

        /// <summary>
        /// Handler for Button_Open. It repeats the steps of Button_Image_Click: check the key, pick
        /// and copy a file, repaint the preview, store the path and raise ValueChanged.
        /// </summary>
        private void Button_Selector_Click(Object sender, RoutedEventArgs e)
        {
            try
            {
                DBKey key = null;
                if (GetDBKey != null)
                {
                    key = GetDBKey();
                }
                if (key != null)
                {
                    String localPath = OpenImageFileDialog();
                    if (!String.IsNullOrEmpty(localPath))
                    {
                        if (System.IO.File.Exists(localPath))
                        {
                            Button_Image.Background = new ImageBrush(GetImageFromPath(localPath));
                        }
                        _resultImagePath = localPath;
                        if (ValueChanged != null)
                        {
                            ValueChanged(this.Tag, _resultImagePath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("按钮单击错误", ex);
            }
        }

        /// <summary>
        /// 选择图片文件
        /// </summary>
        /// <returns></returns>
        private String OpenImageFileDialog()
        {
            try
            {
                DBKey key = null;
                if (GetDBKey != null)
                {
                    key = GetDBKey();
                }
                if (key == null)
                {
                    return "";
                }
                String str = "";
                OpenFileDialog _OpenFileDialog = new Microsoft.Win32.OpenFileDialog();
                _OpenFileDialog.DereferenceLinks = false;
                _OpenFileDialog.RestoreDirectory = true;
                String Capion = "*.bmp";
                String strFilter = "";
                String str1 = "";

                // With the three entries in the list, strFilter and str1 both become
                // *.bmp;*.jpg;*.png. The filter therefore reads that list, the same list in
                // parentheses, a bar, and the list again.
                if (fileExtensionList != null && fileExtensionList.Count > 0)
                {
                    Capion = "附件文件|" + fileExtensionList[0];
                    foreach (String s in fileExtensionList)
                    {
                        if (!String.IsNullOrEmpty(strFilter))
                            strFilter += ";";
                        strFilter += s;
                        if (!String.IsNullOrEmpty(str1))
                        {
                            str1 += ";";
                        }
                        str1 += s;
                    }
                }
                // These fallbacks apply only when the extension list is null or empty.
                if (String.IsNullOrEmpty(strFilter))
                {
                    strFilter = "所有图片文件";
                }
                if (String.IsNullOrEmpty(str1))
                {
                    str1 = "所有图片文件|*.*";
                }
                _OpenFileDialog.DefaultExt = Capion;
                _OpenFileDialog.Filter = String.Format("{0} ({1})|{1}", strFilter, str1);
                _OpenFileDialog.RestoreDirectory = true;
                if (_OpenFileDialog.ShowDialog() == true)
                {
                    str = _OpenFileDialog.FileName;
                    // Each key gets its own subfolder, named after key.Key, which is created on
                    // first use.
                    String desPath = System.IO.Path.Combine(EditorConfig.TemplateImagePath, key.Key);
                    if (!System.IO.Directory.Exists(desPath))
                    {
                        System.IO.Directory.CreateDirectory(desPath);
                    }
                    // A fresh GUID name plus the original extension keeps copies from colliding,
                    // and the copy overwrites if the name already exists.
                    String name = MyTools.NewGuid();
                    String desPath2 = System.IO.Path.Combine(desPath, name + System.IO.Path.GetExtension(str));
                    System.IO.File.Copy(str, desPath2, true);
                    str = desPath2;
                }
                else
                {
                    str = "";
                }
                return str;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return "";
            }
        }

        /// <summary>
        /// 清楚图片路径,手动
        /// </summary>
        public void ClearImagePath()
        {
            try
            {
                // The background is reset inside InvokeHelper.InvokeOnCheck, while the path is
                // cleared directly. The busy sign and the pending-load counter are left untouched.
                InvokeHelper.InvokeOnCheck(this.Button_Image, () =>
                {
                    Button_Image.Background = new ImageBrush(null);
                });
                _resultImagePath = "";
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("清除图片路径出错", ex);
            }
        }

        public string GetImagePath()
        {
            return _resultImagePath;
        }

        /// <summary>
        /// 设置图片路径,手动
        /// </summary>
        /// <param name="aPath"></param>
        public void SetImagePath(String aPath)
        {
            try
            {
                _resultImagePath = aPath;
                if (!String.IsNullOrEmpty(aPath))
                {
                    InvokeHelper.InvokeOnCheck(this.Button_Image, () =>
                    {
                        if (aPath.ToLower().StartsWith("http://"))
                        {
                            Button_Image.Background = new ImageBrush(GetImageFromPath(aPath));
                        }
                        else if (System.IO.File.Exists(aPath))
                        {
                            Button_Image.Background = new ImageBrush(GetImageFromPath(aPath));
                        }
                    });
                }
                else
                {
                    ClearImagePath();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("设置图片路径异常", ex);
            }
        }

        /// <summary>
        /// 设置图片路径,手动
        /// </summary>
        /// <param name="aPath"></param>
        public void SetImagePathAsyn(String aPath)
        {
            try
            {
                _resultImagePath = aPath;
                if (!String.IsNullOrEmpty(aPath))
                {
                    ThreadPool.QueueUserWorkItem(o =>
                    {
                        SetImagePathAseyn(aPath);
                    });
                }
                else
                {
                    ClearImagePath();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("设置图片路径异常", ex);
            }
        }

        /// <summary>
        /// 异步设置路径
        /// </summary>
        /// <param name="aPath"></param>
        private void SetImagePathAseyn(String aPath)
        {
            if (String.IsNullOrEmpty(aPath))
                return;
            BitmapImage _Image = null;
            try
            {
                // The counter is raised before any work that can throw, so the decrement in
                // finally always pairs with it.
                Interlocked.Increment(ref _pendingLoads);
                this.BusySign.Begin();
                // For any other path _Image stays null, so a matching request paints an empty
                // brush.
                if (aPath.ToLower().StartsWith("http://") || System.IO.File.Exists(aPath))
                {
                    _Image = GetImageFromPath(aPath);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("异步设置图片路径异常", ex);
            }
            finally
            {
                // Several background loads may be running at once. Only the one whose path still
                // equals _resultImagePath, the most recent request, updates the preview and ends
                // the busy sign. Older loads are dropped; if none matches, the last one to finish
                // ends the busy sign.
                lock (this)//相同的只保留最后面的那个
                {
                    // The decrement happens under the lock together with the path comparison, so
                    // the count and the current path are checked as one step.
                    bool last = Interlocked.Decrement(ref _pendingLoads) <= 0;
                    if (aPath == _resultImagePath)
                    {
                        InvokeHelper.Invoke(this, () =>
                        {
                            this.BusySign.End();
                            this.Button_Image.Background = new ImageBrush(_Image);
                        });
                    }
                    else if (last)
                    {
                        InvokeHelper.Invoke(this, () =>
                        {
                            this.BusySign.End();
                        });
                    }
                }
            }
        }

        /// <summary>
        /// 从路径获取图片
        /// </summary>
        /// <param name="imagePath">img格式路径，可以是HTTP开头的</param>
        /// <returns></returns>
        private BitmapImage GetImageFromPath(String imagePath)
        {
            // Returns null without a key, and ImageBrush(null) then gives an empty background.
            DBKey dbKey = null;
            if (GetDBKey != null)
            {
                dbKey = GetDBKey();
            }
            if (dbKey == null)
                return null;
            System.Windows.Media.Imaging.BitmapImage bmp = null;
            try
            {
                String localPath = imagePath;
                if (imagePath.ToLower().StartsWith("http://"))
                {
                    localPath = TempImageFactory.DownloadImage(dbKey, imagePath);
                }
                if (!String.IsNullOrEmpty(localPath))
                {
                    // The whole file is read into memory with FileShare.ReadWrite, and the bitmap
                    // is decoded from a MemoryStream over those bytes. As a result the bitmap does
                    // not read from the file stream, which is closed when the using block ends.
                    using (System.IO.FileStream fs = new System.IO.FileStream(localPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        byte[] byteData = new byte[fs.Length];
                        fs.Read(byteData, 0, byteData.Length);
                        InvokeHelper.InvokeOnCheck(this, () =>
                        {
                            bmp = new BitmapImage();
                            bmp.BeginInit();
                            bmp.StreamSource = new System.IO.MemoryStream(byteData);
                            bmp.EndInit();
                        });
                        fs.Close();
                    }
                }
                else
                {
                    // Reached when the download returned an empty path. The bitmap is then built
                    // straight from the original address as a Uri.
                    InvokeHelper.InvokeOnCheck(this, () =>
                    {
                        bmp = new BitmapImage(new Uri(imagePath, UriKind.RelativeOrAbsolute));
                    });
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and null is returned, so callers never see an exception
                // from here.
                LogHelper.Log.Print.Error("从路径获取图片出错, 加载默认图片", ex);
                bmp = null;
            }
            return bmp;
        }
        #endregion
    }
}
