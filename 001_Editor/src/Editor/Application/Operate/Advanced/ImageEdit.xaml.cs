/*
 * A modal popup lets the user pick a local image and a range of component columns, then hands both
 * back through the public ReturnData and ReturnResult fields. One instance is created lazily and
 * owned by the main window; ToShowDialog resets the per-call state, reloads the range choices only
 * when the data type changes, and shows the dialog. Picking an image copies the file into a folder
 * named by the edited key under the template image path and shows it on the button. Save requires
 * an image, builds ReturnData from the combo selection and the copied path, sets ReturnResult and
 * hides. Cancel and the window's own close both hide rather than close, so the same window is
 * shown again on later calls.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Domain.Config;
using Microsoft.Win32;
using Pro.Common;
using Pro.ExControls.Windows;
using System;
using System.IO;
using System.Windows.Media.Imaging;


namespace Editor.Application.Operate.Advanced
{
    /// <summary>
    /// ImageEdit.xaml 的交互逻辑
    /// </summary>
    public partial class ImageEdit : PopupWindow
    {
        /// <summary>
        /// Private so that the only way to get a window is GetInstance, which keeps a single shared
        /// instance.
        /// </summary>
        private ImageEdit()
        {
            InitializeComponent();
            Init();
        }
        /// <summary>
        /// 控件返回数据
        /// </summary>
        public ImageEditModel ReturnData;
        /// <summary>
        /// 管理返回状态
        /// </summary>
        public bool ReturnResult = false;
        /// <summary>
        /// 属性变量
        /// </summary>
        private EDataType mDataType;
        /// <summary>
        /// 编辑的Key
        /// </summary>
        private DBKey mDbKey = null;

        /// <summary>
        /// Holds the one window; it is never closed, only hidden, so this reference stays usable
        /// across calls.
        /// </summary>
        private static ImageEdit _instance;

        /// <summary>
        /// 选中的图片路径
        /// </summary>
        private static string mImagePath;
     
        /// <summary>
        /// 实例化
        /// </summary>
        public static ImageEdit GetInstance()
        {
            // Owner and centring are set once, on first creation only.
            if (_instance == null)
            {
                _instance = new ImageEdit();
                _instance.Owner = System.Windows.Application.Current.MainWindow;
                _instance.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            return _instance;
        }
        /// <summary>
        /// 打开编辑窗口
        /// </summary>
        public void ToShowDialog(EDataType aDataType, DBKey aKey)
        {
            try
            {
                mDbKey = aKey;
                mImagePath = null;
                ReturnResult = false;
                ReturnData = null;
                // The range list is reloaded only when the type differs from the previous call;
                // otherwise the combo keeps whatever selection was left from the last showing.
                if (mDataType != aDataType)
                {
                    mDataType = aDataType;
                    LoadImageEditChangeData(mDataType);
                }
                // The dialog is shown through InvokeHelper at Normal dispatcher priority.
                InvokeHelper.Invoke(this, () => ShowDialog(), DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

       
        /// <summary>
        /// 获取界面值
        /// </summary>
        private ImageEditModel GetViewDatas()
        {
            // Created before the try, so an exception still returns a model, possibly with fields
            // unset, rather than null.
            ImageEditModel returnData = new ImageEditModel();
            try
            {
                CommonControlItem aItem = null;
                List<string> selectedComponentIds = null;
                aItem = ComboBox_Range.SelectedItem as CommonControlItem;
                if (aItem != null)
                {
                    // Items are expected to carry a List<string> in Value; any other type makes
                    // the cast yield null, and Coloums is then null.
                    selectedComponentIds = aItem.Value as List<string>;
                }
                returnData.Coloums = selectedComponentIds;
                returnData.ImagePath = mImagePath;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return returnData;
        }



        #region 初始化

        private void Init()
        {
            try
            {
                Button_Save.Click += Save_Click;
                Button_Cancel.Click += Cancel_Click;
                Closing += new CancelEventHandler(Window_Closing);
                // Items display their Text and carry their Value, matching the CommonControlItem
                // properties that GetViewDatas reads.
                ComboBox_Range.SelectedValuePath = "Value";
                ComboBox_Range.DisplayMemberPath = "Text";
                ComboBox_Range.SelectedIndex = 0;                
                Button_ChangeImage.Click += new RoutedEventHandler(Button_ChangeImage_Event);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 加载图片编辑配置
        /// </summary>
        private void LoadImageEditChangeData(EDataType aDataType)
        {
            // Each listed EDataType maps to its own source; a type not listed leaves the previous
            // ItemsSource in place.
            Action action = delegate
            {
                if (aDataType == EDataType.Android)
                {
                    ComboBox_Range.ItemsSource = CommonDataSource.AndroidImageEditSource;
                }
                else if (aDataType == EDataType.IOS)
                {
                    ComboBox_Range.ItemsSource = CommonDataSource.IosImageEditSource;
                }
                else if (aDataType == EDataType.SeniorCss)
                {
                    ComboBox_Range.ItemsSource = CommonDataSource.SeniorCssImageEditSource;
                }
                else if (aDataType == EDataType.SeniorAndroid)
                {
                    ComboBox_Range.ItemsSource = CommonDataSource.SeniorAndroidImageEditSource;
                }
                else if (aDataType == EDataType.SeniorImgLink)
                {
                    ComboBox_Range.ItemsSource = CommonDataSource.SeniorImgLinkImageEditSource;
                }                
                else if (aDataType == EDataType.SeniorGolden)
                {
                    ComboBox_Range.ItemsSource = CommonDataSource.SeniorGoldenImageEditSource;
                } 
                else if (aDataType == EDataType.SeniorAndroidMulti)
                {
                    ComboBox_Range.ItemsSource = CommonDataSource.SeniorAndroidMultiImageEditSource;
                }
                else if (aDataType == EDataType.SeniorBooth)
                {
                    ComboBox_Range.ItemsSource = CommonDataSource.SeniorBoothImageEditSource;
                }
                else if (aDataType == EDataType.SeniorBanner)
                {
                    ComboBox_Range.ItemsSource = CommonDataSource.SeniorBannerImageEditSource;
                }
                else if (aDataType == EDataType.SeniorBooking)
                {
                    ComboBox_Range.ItemsSource = CommonDataSource.SeniorBookingImageEditSource;
                }
                else if (aDataType == EDataType.SeniorDetail)
                {
                    ComboBox_Range.ItemsSource = CommonDataSource.SeniorDetailImageEditSource;
                }
                else if (aDataType == EDataType.SeniorIos)
                {
                    ComboBox_Range.ItemsSource = CommonDataSource.SeniorIosImageEditSource;
                }
                else if (aDataType == EDataType.SeniorIosMulti)
                {
                    ComboBox_Range.ItemsSource = CommonDataSource.SeniorIosMultiImageEditSource;
                }
                // Resets the selection to the first entry of whichever source is now bound.
                ComboBox_Range.SelectedIndex = 0;
            };
            InvokeHelper.Invoke(this, action, DispatcherPriority.Normal);
        }

        #endregion


        #region 按钮

        /// <summary>
        /// 选择本地图片并拷贝至模板图片目录
        /// </summary>
        private string LocalImage()
        {
            try
            {
                // An empty string means no image: the caller ignores it, and it is returned both
                // on a cancelled dialog and on any exception.
                string aReturnPatch = "";
                OpenFileDialog aOpenFileDialog = new OpenFileDialog();
                aOpenFileDialog.DereferenceLinks = false;
                aOpenFileDialog.RestoreDirectory = true;
                aOpenFileDialog.DefaultExt = ".jpg";
                aOpenFileDialog.Filter = "常用图片格式|*.jpg;*.jpeg;*.png;*.gif;*.bmp";
                aOpenFileDialog.RestoreDirectory = true;
                System.Nullable<bool> aIsSuccess = aOpenFileDialog.ShowDialog();
                // ShowDialog returns a nullable bool; only an explicit true counts as a chosen
                // file.
                if (aIsSuccess != null && (bool)aIsSuccess)
                {
                    aReturnPatch = aOpenFileDialog.FileName;
                    //保存当前图片 
                    string aStoreDirectory = Path.Combine(EditorConfig.TemplateImagePath, mDbKey.Key);
                    if (!Directory.Exists(aStoreDirectory))
                    {
                        Directory.CreateDirectory(aStoreDirectory);
                    }
                    string aFileName = MyTools.NewGuid();
                    string aNewPath = Path.Combine(aStoreDirectory, aFileName);
                    //拷贝至内部路径
                    File.Copy(aReturnPatch, aNewPath, true);
                    aReturnPatch = aNewPath;
                }
                else
                {
                    aReturnPatch = "";
                }
                return aReturnPatch;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return "";
            }
        }

        /// <summary>
        /// 更改图片事件
        /// </summary>
        private void Button_ChangeImage_Event(object sender, RoutedEventArgs args)
        {
            try
            {
                string ImagePath = LocalImage();
                if (!String.IsNullOrEmpty(ImagePath))
                {
                    // The button background previews the copied file, and mImagePath is updated
                    // only after the brush is built, so a failed load leaves the earlier path.
                    Button_ChangeImage.Background = new ImageBrush(new BitmapImage(new Uri(ImagePath, UriKind.RelativeOrAbsolute)));
                    mImagePath = ImagePath;
                }
            }
            catch (Exception ex)
            {
                // The logged message is looked up from the application resources under the key
                // SavePic_Fail.
                LogHelper.Log.Print.Error(System.Windows.Application.Current.TryFindResource("SavePic_Fail"), ex);
            }
        }

        /// <summary>
        /// 取消Click事件
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs args)
        {
            try
            {
                // Clears the result so a caller reading the fields after the dialog sees a
                // cancelled call.
                ReturnResult = false;
                ReturnData = null;
                Hide();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 保存Click事件
        /// </summary>
        private void Save_Click(object sender, RoutedEventArgs args)
        {
            try
            {
                // Blocks saving without an image; the dialog stays open and nothing is returned.
                if (string.IsNullOrEmpty(mImagePath))
                {
                    MessageDialog.Show("请选择一张图片！");
                    return;
                }
                // ReturnData is filled before ReturnResult is set, so a true result always comes
                // with a model.
                ReturnData = GetViewDatas();
                ReturnResult = true;
                Hide();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion


        #region 私有方法

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps the window alive for reuse by GetInstance; the close
            // button then behaves like hiding, with ReturnResult left at whatever it was.
            e.Cancel = true;
            Hide();
        }

        #endregion
    }
}
