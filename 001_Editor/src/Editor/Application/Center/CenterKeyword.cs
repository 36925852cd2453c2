/*
 * Builds a WPF user control whose visual tree comes from its XAML markup; the constructor only
 * loads that markup.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Automation;
using System.Xaml;
using Editor.Application.CustomControls.MelviRix;
using log4net;
using System.Windows.Threading;
using Editor.BLL;
using Editor.Domain;
using System.Collections.Concurrent;
using Pro.Common;
using Privonex.Tracking;
using Privonex.shenmaapi;
using Editor.Domain.Common;
using LiveCharts;
using LiveCharts.Wpf;
using Microsoft.Win32;
using CsvHelper;

namespace Editor.Application.Center
{
    /// <summary>
    /// 左边：关键词列表的操作面板和右边-中间的交互功能实现
    /// </summary>
    public partial class CenterKeyword : UserControl
    {
        public CenterKeyword()
        {
            // Loads the XAML content and assigns the named elements; code that touches those
            // elements before this call finds them null.
            InitializeComponent();
        }
    }
}
