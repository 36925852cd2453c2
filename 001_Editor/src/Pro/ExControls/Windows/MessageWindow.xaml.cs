/*
 * A modal message window whose text and visible buttons are set through properties and whose
 * answer is read from Result after it closes. Setting ButtonType shows the matching subset of four
 * buttons, and setting Desc queues the text onto the TextBlock through the dispatcher. Each button
 * click stores the matching MessageBoxResult and then sets DialogResult, which closes the modal
 * window and lets the caller read Result.
 */
using Pro.Common;
using Pro.Common.ExAttachedProperty;
using System;
using System.Windows;

namespace Pro.ExControls.Windows
{
    /// <summary>
    /// MessageWindow
    /// </summary>
    public partial class MessageWindow : PopupWindow
    {
        //显示文字
        String desc;
        //显示方式
        MessageBoxButton buttonType;
        MessageBoxImage imageType;
        //用户点击结果
        MessageBoxResult result;

        public MessageWindow()
        {
            // This must run before the handlers below are attached, because it loads the XAML that
            // fills the button and TextBlock_Desc fields.
            InitializeComponent();

            this.Loaded += MessageWindow_Loaded;

            Button_OK.Click += Button_OK_Click;
            Button_Cancel.Click += Button_Cancel_Click;
            Button_Yes.Click += Button_Yes_Click;
            Button_No.Click += Button_No_Click;

        }

        private void MessageWindow_Loaded(object sender, RoutedEventArgs e)
        {
        }

        #region 属性相关
        /// <summary>
        /// 显示文本内容
        /// </summary>
        public String Desc
        {
            get
            {
                return desc;
            }
            set
            {
                this.desc = value;
                // The field is set at once, so the getter returns the new text even before the
                // queued display update has run.
                this.TextBlock_Desc_Set(value);//赋值 显示文本
            }
        }

        /// <summary>
        /// 显示类型
        /// </summary>
        public MessageBoxButton ButtonType
        {
            get
            {
                return buttonType;
            }
            set
            {
                this.buttonType = value;

                // Button visibility changes immediately, unlike the Desc text, which is queued.
                this.ButtonShow(value);//调用函数 显示对应按钮
            }
        }


        /// <summary>
        /// 显示类型
        /// </summary>
        public MessageBoxImage ImageType
        {
            get
            {
                return imageType;
            }
            set
            {
                this.imageType = value;
            }
        }

        /// <summary>
        /// 返回结果
        /// </summary>
        public MessageBoxResult Result
        {
            // Starts as MessageBoxResult.None, and within this class only the four click handlers
            // change it, so closing the window any other way leaves None.
            get
            {
                return this.result;
            }
            set
            {
                this.result = value;
            }
        }
        #endregion

        #region 单击响应事件
        private void Button_No_Click(object sender, RoutedEventArgs e)
        {
            this.Result = MessageBoxResult.No;
            // Setting DialogResult on a window opened with ShowDialog closes it; No and Cancel map
            // to false, while Yes and OK map to true.
            this.DialogResult = false;
        }

        private void Button_Yes_Click(object sender, RoutedEventArgs e)
        {
            this.Result = MessageBoxResult.Yes;
            this.DialogResult = true;
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Result = MessageBoxResult.Cancel;
            this.DialogResult = false;
        }

        private void Button_OK_Click(object sender, RoutedEventArgs e)
        {
            this.Result = MessageBoxResult.OK;
            this.DialogResult = true;
        }
        #endregion

        /// <summary>
        /// 根据message赋值TextBlock
        /// </summary>
        /// <param name="value"></param>
        private void TextBlock_Desc_Set(String value)
        {
            // BeginInvoke queues the update instead of running it at once, so the text reaches the
            // TextBlock when the dispatcher next processes work, for example once ShowDialog's
            // message loop is running.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.TextBlock_Desc.Text = value;
                // Short texts are centered: a 10-character message is centered, while a
                // 40-character one keeps whatever alignment the TextBlock already had.
                if (this.TextBlock_Desc.Text.Length <= 25)
                {
                    this.TextBlock_Desc.TextAlignment = TextAlignment.Center;
                }
            }));
        }

        /// <summary>
        /// 根据MessageBoxButton值 显示对应按钮
        /// </summary>
        /// <param name="btn"></param>
        private void ButtonShow( MessageBoxButton btn)
        {
            // The cases use Hidden rather than Collapsed, so buttons that are not shown still keep
            // their layout space.
            switch (btn)
            {
                case MessageBoxButton.OK:
                    {
                        this.Button_OK.Visibility = Visibility.Visible;
                        this.Button_Cancel.Visibility = Visibility.Hidden;
                        this.Button_Yes.Visibility = Visibility.Hidden;
                        this.Button_No.Visibility = Visibility.Hidden;
                    }
                    break;
                case MessageBoxButton.OKCancel:
                    {
                        this.Button_OK.Visibility = Visibility.Visible;
                        this.Button_Cancel.Visibility = Visibility.Visible;
                        this.Button_Yes.Visibility = Visibility.Hidden;
                        this.Button_No.Visibility = Visibility.Hidden;
                    }
                    break;
                case MessageBoxButton.YesNo:
                    {
                        this.Button_OK.Visibility = Visibility.Hidden;
                        this.Button_Cancel.Visibility = Visibility.Hidden;
                        this.Button_Yes.Visibility = Visibility.Visible;
                        this.Button_No.Visibility = Visibility.Visible;
                    }
                    break;
                case MessageBoxButton.YesNoCancel:
                    {
                        this.Button_OK.Visibility = Visibility.Hidden;
                        this.Button_Cancel.Visibility = Visibility.Visible;
                        this.Button_Yes.Visibility = Visibility.Visible;
                        this.Button_No.Visibility = Visibility.Visible;
                    }
                    break;
            }
        }
    }
}
