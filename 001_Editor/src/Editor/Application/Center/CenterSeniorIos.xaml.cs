using Editor.Domain;
using Editor.Domain.META_MODEL;
using Editor.Domain.Meta;
using Editor.Domain.Tool.Channel;
using Editor.Domain.Trans;
using Privonex.DomainEx;
using Privonex.MainSDK.DataStore;
using Privonex.MainSDK.Events;
using Privonex.MainSDK.Objects;
using Privonex.MainSDK.Support;
using Privonex.MainSDK.UserData;
using log4net;
using Pro.ExControls.Controls;
using Pro.ExDomain.UserData;
using Pro.Interface;
using Pro.LanguageProvider;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Center
{
    /// <summary>
    /// CenterSeniorIos.xaml 的交互逻辑
    /// </summary>
    public partial class CenterSeniorIos : UserControl
    {
        /// <summary>
        /// Code-behind for the advanced iOS app ad list screen; the layout and all named parts
        /// (grid, filter, action bar, edit panel, search box) are declared in the XAML.
        /// </summary>
        public CenterSeniorIos()
        {
            // Must run first: it builds the XAML tree and assigns every x:Name field, which stays
            // null before this call.
            InitializeComponent();
        }
    }
}
