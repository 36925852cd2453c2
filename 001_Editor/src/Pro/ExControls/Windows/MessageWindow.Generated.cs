#pragma warning disable 1591

namespace Pro.ExControls.Windows {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Media.TextFormatting;
    
    
    /// <summary>
    /// MessageWindow
    /// </summary>
    public partial class MessageWindow : Pro.ExControls.Windows.PopupWindow, System.Windows.Markup.IComponentConnector {
        
        
        #line 46 "..\..\MessageWindow.xaml"
        internal System.Windows.Controls.TextBlock TextBlock_Desc;
        
        #line default
        #line hidden
        
        #line 60 "..\..\MessageWindow.xaml"
        internal System.Windows.Controls.Button Button_OK;
        
        #line default
        #line hidden
        
        #line 66 "..\..\MessageWindow.xaml"
        internal System.Windows.Controls.Button Button_Yes;
        
        #line default
        #line hidden
        
        #line 72 "..\..\MessageWindow.xaml"
        internal System.Windows.Controls.Button Button_No;
        
        #line default
        #line hidden
        
        #line 78 "..\..\MessageWindow.xaml"
        internal System.Windows.Controls.Button Button_Cancel;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Pro.ExControls;component/messagewindow.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\MessageWindow.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.TextBlock_Desc = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 2:
            this.Button_OK = ((System.Windows.Controls.Button)(target));
            return;
            case 3:
            this.Button_Yes = ((System.Windows.Controls.Button)(target));
            return;
            case 4:
            this.Button_No = ((System.Windows.Controls.Button)(target));
            return;
            case 5:
            this.Button_Cancel = ((System.Windows.Controls.Button)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
