/*
 * Control that shows a header and a content string with a close button, and reports clicks on that
 * button through its OnClosed event. When the template is applied, it finds the button part, moves
 * its Click subscription from any earlier button to the new one, and forwards each click to
 * OnClosed subscribers with the label itself as sender. Header, Content and ColumnName are string
 * dependency properties that the template or a handler can read. ColumnName is stored alongside
 * the other two with no behaviour of its own.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Pro.ExControls.Controls
{
    /// <summary>
    /// 显示并带有关闭按钮的标签
    /// </summary>
    public class FilterLabel : Control
    {
        /// <summary>
        /// 标头label部件
        /// </summary>
        private const string PART_HEADER_LABEL_TEMPLATE_NAME = "PART_Header_Label";
        /// <summary>
        /// 内容TextBlock部件
        /// </summary>
        private const string PART_CONTENT_TEXTBLOCK_TEMPLATE_NAME = "PART_Content_TextBlock";
        /// <summary>
        /// 删除按钮
        /// </summary>
        private const string PART_CLOSE_BUTTON_TEMPLATE_NAME = "PART_Close_Button";
        /// <summary>
        /// 标头
        /// </summary>
        public static readonly DependencyProperty HeaderProperty;
        /// <summary>
        /// 内容
        /// </summary>
        public static readonly DependencyProperty ContentProperty;
        /// <summary>
        /// 列名称
        /// </summary>
        public static readonly DependencyProperty ColumnNameProperty;
        /// <summary>
        /// 删除按钮部件
        /// </summary>
        private Button _ButtonPart;
        /// <summary>
        /// 删除事件
        /// </summary>
        private RoutedEventHandler _Closed;

        /// <summary>
        /// 静态普通构造函数
        /// </summary>
        static FilterLabel()
        {
            // String defaults are empty rather than null, so the getters return "" until a value
            // is set.
            HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(FilterLabel), new PropertyMetadata(""));
            ContentProperty = DependencyProperty.Register("Content", typeof(string), typeof(FilterLabel), new PropertyMetadata(""));
            ColumnNameProperty = DependencyProperty.Register("ColumnName", typeof(string), typeof(FilterLabel), new PropertyMetadata(""));
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(FilterLabel), new FrameworkPropertyMetadata(typeof(FilterLabel)));
        }

        /// <summary>
        /// 删除按钮事件
        /// </summary>
        public event RoutedEventHandler OnClosed
        {
            // These custom accessors keep subscribers in the private _Closed delegate. This is a
            // plain CLR event with a RoutedEventHandler signature, not a registered routed event,
            // so it does not bubble through the element tree.
            add { this._Closed = (RoutedEventHandler)Delegate.Combine(this._Closed, (Delegate)value); }
            remove { this._Closed = (RoutedEventHandler)Delegate.Remove(this._Closed, (Delegate)value); }
        }
        /// <summary>
        /// 标头
        /// </summary>
        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }
        /// <summary>
        /// 内容
        /// </summary>
        public string Content
        {
            get { return (string)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }
        /// <summary>
        /// 列名称
        /// </summary>
        public string ColumnName
        {
            get { return (string)GetValue(ColumnNameProperty); }
            set { SetValue(ColumnNameProperty, value); }
        }

        /// <summary>
        /// 应用模板
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Unhooks the previous template's button first, so re-applying a template neither
            // leaves the old button raising OnClosed nor stacks a second handler.
            if (this._ButtonPart != null)
            {
                _ButtonPart.Click -= OnPartButtonClick;
            }
            // The template must supply a Button named PART_Close_Button; the direct cast throws
            // for any other element type.
            this._ButtonPart = (Button)base.GetTemplateChild("PART_Close_Button");
            _ButtonPart.Click += OnPartButtonClick;
        }
      
        /// <summary>
        /// 删除click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnPartButtonClick(object sender, RoutedEventArgs e)
        {
            if (this._Closed != null)
            {
                // Passes the button's own RoutedEventArgs through, so e.Source still refers to the
                // button while sender is the label.
                this._Closed(this, e);
            }
        }
    }
}
