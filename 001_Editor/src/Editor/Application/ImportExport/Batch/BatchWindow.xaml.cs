/*
 * Runs a three-step batch flow (edit, check, work) in a popup window for one database key and data
 * type. The constructor builds the XAML controls and then initialises three child panels, passing
 * each the key, the data type and the window itself. The edit and check panels also get one shared
 * StringReference. SetStep records the current step and updates the step markers, progress bar and
 * panel visibility, so that one panel shows for each known step. Exceptions during setup or step
 * changes are logged, not rethrown.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Editor.Domain.Common;
using Editor.Domain.Common.StringCache;
using Editor.Domain.CommEnum;
using Editor.Domain.Setting;
using Editor.DalInterface;
using Pro.ExControls.Windows;
namespace Editor.Application.ImportExport.Batch
{
	/// <summary>
	/// BatchWindow.xaml 的交互逻辑
	/// </summary>
	public partial class BatchWindow : PopupWindow
        {
            private DBKey m_DataBaseKey;
            private EDataType m_EDataType;
            /// <summary>
            /// Written by SetStep before the display is updated, even for a value that none of its
            /// branches handle.
            /// </summary>
            internal EBatchStep m_ECurrentBatchStep;
            /// <summary> The error of a batch transaction that failed for the whole window; null while none has. </summary>
            internal System.Exception GlobalTransactionError;
            /// <summary>
            /// Created once in InitEvent and handed to both the edit and check panels, so both hold
            /// the same instance.
            /// </summary>
            private StringReference m_SourceFileText;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public BatchWindow(DBKey aKey, EDataType aDataType)
            {
                this.m_DataBaseKey = aKey;
                this.m_EDataType = aDataType;
                // InitializeComponent must run first because it assigns the named XAML controls
                // that InitEvent uses.
                this.InitializeComponent();

                this.InitEvent();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void InitEvent()
            {
                try
                {
                    this.m_SourceFileText = new StringReference();

                    // Each panel is hidden before its InitControl call, and SetStep then reveals
                    // only the edit panel.
                    this.MyBatchEdit.Visibility = System.Windows.Visibility.Hidden;
                    this.MyBatchEdit.InitControl(this.m_DataBaseKey, this.m_EDataType, this.m_SourceFileText, this);

                    this.MyBatchCheck.Visibility = System.Windows.Visibility.Hidden;
                    this.MyBatchCheck.InitControl(this.m_DataBaseKey, this.m_EDataType, this.m_SourceFileText, this);

                    this.MyBatchWork.Visibility = System.Windows.Visibility.Hidden;
                    // Unlike the other two panels, the work panel is given no source text
                    // reference.
                    this.MyBatchWork.InitControl(this.m_DataBaseKey, this.m_EDataType, this);

                    // Runs only if all three panels initialised. On an exception the step is never
                    // set, and any panels already hidden stay hidden.
                    this.SetStep(EBatchStep.Edit);
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error("Error", ex);
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void SetStep(EBatchStep aStep)
            {
                try
                {
                    this.m_ECurrentBatchStep = aStep;
                    // The visual changes go through InvokeHelper.InvokeOnCheck at Normal
                    // dispatcher priority, while the step field above is set directly beforehand.
                    InvokeHelper.InvokeOnCheck(this, delegate {
                        // An EBatchStep value other than Edit, Check or Work matches no branch, so
                        // the markers, progress bar and visibility stay as they were.
                        if (EBatchStep.Edit == aStep)
                        {
                            this.Label_N1.IsChecked = new bool?(true);
                            this.Label_N2.IsChecked = new bool?(false);
                            this.Label_N3.IsChecked = new bool?(false);
                            this.aProgressBar.Value = 1.0;

                            this.MyBatchEdit.Visibility = System.Windows.Visibility.Visible;
                            this.MyBatchCheck.Visibility = System.Windows.Visibility.Hidden;
                            this.MyBatchWork.Visibility = System.Windows.Visibility.Hidden;
                        }
                        else if (EBatchStep.Check == aStep)
                        {
                            this.Label_N1.IsChecked = new bool?(true);
                            this.Label_N2.IsChecked = new bool?(true);
                            this.Label_N3.IsChecked = new bool?(false);
                            this.aProgressBar.Value = 2.0;

                            this.MyBatchEdit.Visibility = System.Windows.Visibility.Hidden;
                            this.MyBatchCheck.Visibility = System.Windows.Visibility.Visible;
                            this.MyBatchWork.Visibility = System.Windows.Visibility.Hidden;
                        }
                        else if (EBatchStep.Work == aStep)
                        {
                            this.Label_N1.IsChecked = new bool?(true);
                            this.Label_N2.IsChecked = new bool?(true);
                            this.Label_N3.IsChecked = new bool?(true);
                            this.aProgressBar.Value = 3.0;

                            this.MyBatchEdit.Visibility = System.Windows.Visibility.Hidden;
                            this.MyBatchCheck.Visibility = System.Windows.Visibility.Hidden;
                            this.MyBatchWork.Visibility = System.Windows.Visibility.Visible;
                        }
                    }, DispatcherPriority.Normal);
                }
                catch (Exception ex)
                {
                    // Failures are logged and swallowed, so callers of SetStep never see an
                    // exception.
                    LogHelper.Log.Print.Error("Error", ex);
                }
            }
        }
}
