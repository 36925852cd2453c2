/*
 * Shows a weekly schedule as seven day rows of 24 hour cells and keeps ScheduleSource, a grid of
 * 0/1 values, in step with the cell backgrounds and with per-day and per-hour checkboxes. The
 * constructor builds the labels and then syncs the checkboxes. After that, clicks, left-button
 * drags and checkbox clicks all write through UpdateSource, which stores the value and recolours
 * the label. They then call UpdateCheckBox to work out again which day and hour checkboxes are
 * fully set. Code that changes ScheduleSource values directly calls Refresh to repaint and resync.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Editor.Application.CustomControls.CustomScheduleSelector
{
    /// <summary>
    /// ScheduleSelector.xaml 的交互逻辑
    /// </summary>
    public partial class ScheduleSelector : UserControl
    {
        #region 属性
        /// <summary>
        /// These brushes are static, so every instance shares them; UpdateSource swaps EnableBrush
        /// and DisableBrush as cell backgrounds, and every label draws its hour number with
        /// ForegroundBrush.
        /// </summary>
        public static Brush EnableBrush;
        public static Brush DisableBrush;
        public static Brush ForegroundBrush;
        /// <summary>
        /// Indexed [day, hour]; the loops here use days 1 to 7 and hours 0 to 23, so
        /// InitializeComponentLabelAndData never fills row 0 or column 24. A value of 1 marks the
        /// hour as selected.
        /// </summary>
        public ScheduleValue[,] ScheduleSource;
        //存储所有的label
        private Label[,] lblArr;
        //存储前一个经过的单元格标记
        private string strPreTag;
        #endregion

        #region 构造、初始化
        /// <summary>
        /// 静态构造函数
        /// </summary>
        static ScheduleSelector()
        {
            EnableBrush = new SolidColorBrush("".ToColorRGB());
            DisableBrush = new SolidColorBrush("".ToColorRGB());
            ForegroundBrush = new SolidColorBrush("".ToColorRGB());
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ScheduleSelector()
        {
           
            // InitializeComponent must run before the label-building method so that Grid_Content
            // and the style1 resource can be found.
            ScheduleSource = new ScheduleValue[8, 25];
            lblArr = new Label[8, 25];
            strPreTag = "";
            InitializeComponent();
            InitializeComponentLabelAndData();
            // At this point every cell is 0, so this leaves all day and hour checkboxes unchecked.
            RefreshCheckBox();
        }

        /// <summary>
        /// 初始化完成所有的组件及数据
        /// </summary>
        private void InitializeComponentLabelAndData()
        {
            try
            {
                // Builds one horizontal StackPanel per day and places it in Grid_Content column 1
                // at row i, so day 1 lands in grid row 1.
                for (int i = 1; i < 8; i++)
                {
                    StackPanel stackPanelContainer = new StackPanel();
                    stackPanelContainer.Orientation = System.Windows.Controls.Orientation.Horizontal;
                    for (int j = 0; j < 24; j++)
                    {
                        Label lblBlock = new Label();
                        lblBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // Hours 0, 6, 12 and 18 get a 10-unit left gap and the rest get 2, which
                        // splits each day into four visible six-hour blocks.
                        switch (j)
                        {
                            case 0:
                            case 6:
                            case 12:
                            case 18:
                                lblBlock.Margin = new Thickness(10, 0, 0, 0);
                                break;
                            default:
                                lblBlock.Margin = new Thickness(2, 0, 0, 0);
                                break;

                        }
                        lblBlock.Width = 18;
                        lblBlock.Height = 18;
                        lblBlock.Content = j;
                        lblBlock.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                        lblBlock.Background = DisableBrush;
                        lblBlock.Foreground = ForegroundBrush;
                        // The Tag packs day and hour with no separator, so day 3, hour 15 gives
                        // "315". The mouse handlers read the first character back as the day,
                        // which works only because days are single digits.
                        lblBlock.Tag = i + "" + j;
                        lblBlock.MouseEnter += new System.Windows.Input.MouseEventHandler(box_MouseEnter);
                        lblBlock.MouseDown += new System.Windows.Input.MouseButtonEventHandler(box_MouseDown);
                        // FindResource throws if style1 is missing; the catch below then logs the
                        // error and building stops at that point.
                        lblBlock.Style = this.FindResource("style1") as Style;
                        lblArr[i, j] = lblBlock;
                        ScheduleSource[i, j] = new ScheduleValue();
                        ScheduleSource[i, j].Value = 0;
                        stackPanelContainer.Children.Add(lblBlock);

                    }
                    Grid_Content.Children.Add(stackPanelContainer);
                    Grid.SetColumn(stackPanelContainer, 1);
                    Grid.SetRow(stackPanelContainer, i);
                } 
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void Refresh()
        {
            try
            {
                for (int i = 1; i < 8; i++)
                {
                    for (int j = 0; j < 24; j++)
                    {
                        // Writes each cell's own value back through UpdateSource just to repaint
                        // its background, then updates the checkbox for that day and that hour.
                        UpdateSource(i, j, ScheduleSource[i, j].Value);
                        UpdateCheckBox(i, j);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void RefreshCheckBox()
        {
            try
            {
                // Passing -1 for one axis makes UpdateCheckBox recompute every checkbox on that
                // axis. Each call in this loop therefore also rebuilds all 24 hour checkboxes, and
                // each call in the next loop rebuilds all seven day checkboxes.
                for (int i = 1; i < 8; i++)
                {
                    UpdateCheckBox(i, -1);
                }
                for (int j = 0; j < 24; j++)
                {
                    UpdateCheckBox(-1, j);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 函数
        /// <summary>
        /// 更新控件数据源
        /// </summary>
        /// <param name="i"></param>
        /// <param name="j"></param>
        /// <param name="value"></param>
        private void UpdateSource(int i, int j, int value)
        {
            try
            {
                // Creates a missing entry so that a cell which was never initialized can still be
                // written.
                if (ScheduleSource[i, j] == null)
                    ScheduleSource[i, j] = new ScheduleValue();
                ScheduleSource[i, j].Value = value; 
                // Only 1 paints EnableBrush. Any other number is stored as given but painted with
                // DisableBrush, so 2 stays 2 and looks unselected.
                if (value == 1)
                {
                    lblArr[i, j].Background = EnableBrush;
                }
                else
                {
                    lblArr[i, j].Background = DisableBrush;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 更改小时按钮的状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_Hour_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckBox oCkb = e.OriginalSource as CheckBox;
                // The hour checkbox Tag is parsed whole as the hour, so "9" means hour 9.
                int j = int.Parse(oCkb.Tag.ToString());
                int flag = oCkb.IsChecked.Value ? 1 : 0;
                for (int i = 1; i < 8; i++)
                {
                    UpdateSource(i, j, flag);
                }
                // The -1 day argument also recomputes all seven day checkboxes, because filling or
                // clearing a column can complete or break any day.
                UpdateCheckBox(-1, j);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 按下后状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void box_MouseDown(object sender, RoutedEventArgs args)
        {
            try
            {
                lock (this)
                {
                    string attr = (sender as Label).Tag.ToString();
                    // For the tag "315", the first character gives day 3 and the rest gives hour
                    // 15.
                    int i = int.Parse(attr.Substring(0, 1));
                    int j = int.Parse(attr.Substring(1, attr.Length - 1));
                    // A click flips the cell. Any non-zero value, including 2, becomes 0.
                    if (ScheduleSource[i, j].Value == 0)
                    {
                        UpdateSource(i, j, 1);
                    }
                    else
                    {
                        UpdateSource(i, j, 0);
                    }
                    // Updates only this day's and this hour's checkboxes, the only two a single
                    // flip can change.
                    UpdateCheckBox(i, j);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }


        /// <summary>
        /// 经过后状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void box_MouseEnter(object sender, MouseEventArgs args)
        {
            try
            {
                // Cells toggle on enter only while the left button is held, so a drag flips each
                // cell it crosses.
                if (args.LeftButton == MouseButtonState.Pressed)
                {
                    lock (this)
                    {
                        string attr = (sender as Label).Tag.ToString();
                        int i = int.Parse(attr.Substring(0, 1));
                        int j = int.Parse(attr.Substring(1, attr.Length - 1));
                        // This key is only compared with strPreTag. A second enter on the cell
                        // toggled last, with no other cell toggled in between, does not flip it
                        // back.
                        string strTmpTag = i + "_" + j;
                        if (strTmpTag != strPreTag)
                        {
                            strPreTag = strTmpTag;
                            if (ScheduleSource[i, j].Value == 0)
                            {
                                UpdateSource(i, j, 1);
                            }
                            else
                            {
                                UpdateSource(i, j, 0);
                            }
                            UpdateCheckBox(i, j);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 更改复选框状态
        /// </summary>
        private void UpdateCheckBox(int i, int j)
        {
            try
            {
                // A day checkbox is checked only when all 24 of its hours are non-zero, and an
                // hour checkbox only when all seven days at that hour are. A -1 on either axis
                // recomputes every checkbox on that axis instead of one.
                bool flag2 = true;
                bool flag3 = true;
                if (i != -1)
                {
                    flag2 = true;
                    for (int k = 0; k < 24; k++)
                    {
                        // Stops at the first 0. If day 2 has only hour 5 at 0, CheckBox_Week_2
                        // ends up unchecked.
                        if (ScheduleSource[i, k].Value == 0)
                        {
                            flag2 = false;
                            break;
                        }
                    }
                    (Grid_Content.FindName("CheckBox_Week_" + i) as CheckBox).IsChecked = flag2;
                }
                else
                {
                    for (int l = 1; l < 8; l++)
                    {
                        flag2 = true;
                        for (int k = 0; k < 24; k++)
                        {
                            if (ScheduleSource[l, k].Value == 0)
                            {
                                flag2 = false;
                                break;
                            }
                        }
                        (Grid_Content.FindName("CheckBox_Week_" + l) as CheckBox).IsChecked = flag2;
                    }
                }
                if (j != -1)
                {
                    flag3 = true;
                    for (int k = 1; k < 8; k++)
                    {
                        if (ScheduleSource[k, j].Value == 0)
                        {
                            flag3 = false;
                            break;
                        }
                    }
                    (StackPanel_Grid_Header.FindName("CheckBox_Hour_" + j) as CheckBox).IsChecked = flag3;
                }
                else
                {
                    for (int l = 0; l < 24; l++)
                    {
                        flag3 = true;
                        for (int k = 1; k < 8; k++)
                        {
                            if (ScheduleSource[k, l].Value == 0)
                            {
                                flag3 = false;
                                break;
                            }
                        }
                        (StackPanel_Grid_Header.FindName("CheckBox_Hour_" + l) as CheckBox).IsChecked = flag3;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }  

        /// <summary>
        /// 更改星期按钮的状态  
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_Week_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckBox oCkb = e.OriginalSource as CheckBox;
                // Only the first character of the Tag is read as the day, so "3" gives day 3.
                int i = int.Parse(oCkb.Tag.ToString().Substring(0, 1));
                int flag = oCkb.IsChecked.Value ? 1 : 0;
                for (int j = 0; j < 24; j++)
                {
                    UpdateSource(i, j, flag);
                }
                // The -1 also recomputes all 24 hour checkboxes, since setting a whole day changes
                // every column.
                UpdateCheckBox(i, -1); 
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion
    }

    /// <summary>
    /// Turns a hex colour string into a Color, taking bytes from high to low as alpha, red, green
    /// and blue.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// 将字符串格式的颜色转换成Color
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Color ToColorRGB(this string value)
        {
            if (value.StartsWith("#"))
            {
                // Removes every '#' in the string, not only a leading one.
                value = value.Replace("#", string.Empty);
            }
            // Any non-hex character makes int.Parse throw, and nothing in this method catches it.
            int red = int.Parse(value, System.Globalization.NumberStyles.HexNumber);

            // "FF336699" gives A 255, R 51, G 102 and B 153. With only six digits, such as
            // "336699", the alpha byte is 0, so the colour is fully transparent.
            return new Color
            {
                A = Convert.ToByte((red >> 24) & 255),
                R = Convert.ToByte((red >> 16) & 255),
                G = Convert.ToByte((red >> 8) & 255),
                B = Convert.ToByte((red >> 0) & 255)
            };

        }
    }
}
