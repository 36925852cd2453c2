using System.Windows;
using System.Windows.Controls;
using Editor.Application.CustomControls.CustomDataGrid;
using Editor.BLL.Services;
using Editor.BLL.ShareMethods;
using Editor.BLL.TransferServices;
using Editor.Domain;
using Editor.Domain.EntityTypes;
using Pro.ExControls.UserControls.Filter;
using log4net;
using Pro.Common.Output;
using Pro.Common.Work;
using Pro.ExControls.Controls;
using Pro.PlatformShenma.BLL.Service;
using Pro.PlatformShenma.Domain.Dto;
using Ranker.Domain.DbDomain;

namespace Editor.Application.Center
{
    /// <summary>
    /// CenterSeniorImgLink.xaml 的交互逻辑
    /// </summary>
    public partial class CenterSeniorImgLink
    {
        public CenterSeniorImgLink()
        {
            // Every x:Name element, such as the grid, command bindings, scroll bar and busy sign,
            // is a null field until this call loads the XAML, so any wiring of them must come
            // after it.
            InitializeComponent();
        }
    }
}
