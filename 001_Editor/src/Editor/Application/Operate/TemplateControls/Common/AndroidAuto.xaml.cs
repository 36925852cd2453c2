/*
 * Lets the user pick an Android app and one of its channel packages from the library that
 * LibRelationFactory holds for mKey. It shows the chosen app's name, logo, download URL and detail
 * text in read-only boxes, and returns the choice as an AndroidAutoModel. InitControl stores the
 * key, wires the handlers and calls RefreshView, which fills the app combo. Selecting an app fills
 * the channel combo and selects its first channel, which then fills the boxes. The refresh button
 * reloads the library on a pool thread and repopulates both combos, so InitControl must run first
 * to set mKey.
 */
using System;
using System.Windows;
using Editor.Domain.Common;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using Editor.BLL.Factory;
using Privonex.shenmaapi.Model;
using System.Collections.ObjectModel;
using Editor.Application.CustomControls;
using System.Threading;

namespace Editor.Application.Operate.TemplateControls.Common
{
	/// <summary>
	/// The AndroidAuto.xaml 的交互逻辑
	/// </summary>
	public partial class AndroidAuto : System.Windows.Controls.UserControl {
		/// <summary>
		/// Key used for both GetAndroidAppRelation and Load; it stays null until InitControl sets
		/// it.
		/// </summary>
		public DBKey mKey;

		public AndroidAuto() {
			InitializeComponent();
		}

		/// <summary>
		///  窗口初始化
		/// </summary>
		public void InitControl(DBKey aKey) {
			// When Check fails, nothing is wired, not even the refresh handler. Errors are logged,
			// not thrown, so a failure partway leaves the later handlers unattached.
			if(Obfuscator.Hidden.Check(568)) {
				try {
					mKey = aKey;

					TextBox_App.IsReadOnly = true;
					TextBox_Download.IsReadOnly = true;
					TextBox_Detail.IsReadOnly = true;
					Button_Refresh.Click += Button_Refresh_Click;

					ComboBox_Channel.SelectedValuePath = Obfuscator.Hidden.Text(31430);
					ComboBox_Channel.DisplayMemberPath = Obfuscator.Hidden.Text(31444);

					ComboBox_App.SelectedValuePath = Obfuscator.Hidden.Text(31456);
					ComboBox_App.DisplayMemberPath = Obfuscator.Hidden.Text(31470);
					// Handlers are attached before RefreshView so that its SelectedIndex = 0
					// cascades into the channel list and the detail boxes.
					ComboBox_App.SelectionChanged += ComboBox_App_SelectionChanged;
					ComboBox_Channel.SelectionChanged += ComboBox_Channel_SelectionChanged;

					RefreshView();
				} catch(Exception ex) {
					LogHelper.Log.Print.Error(Obfuscator.Hidden.Text(31482), ex);
				}
			}
		}

		/// <summary>
		///  刷新UI显示
		/// </summary>
		private void RefreshView() {
			// InvokeHelper.Invoke runs the body against ComboBox_App, which lets the pool-thread
			// worker in Button_Refresh_Click call RefreshView.
			InvokeHelper.Invoke(ComboBox_App, () => {
				if(!Obfuscator.Hidden.Check(580)) {
					return;
				}

				try {
					var appLibModels = LibRelationFactory.GetAndroidAppRelation(mKey);
					// Both combos are cleared only after the lookup succeeds, so a null result
					// leaves them empty. If GetAndroidAppRelation throws, the old items stay.
					ComboBox_App.ItemsSource = null;
					ComboBox_App.SelectedIndex = -1;
					ComboBox_Channel.ItemsSource = null;
					ComboBox_Channel.SelectedIndex = -1;

					if(appLibModels != null) {
						var appItems = new ObservableCollection<Editor.Domain.Common.CommonControlItem>();
						foreach(var item in appLibModels) {
							var appItem = new Editor.Domain.Common.CommonControlItem();
							appItem.Text = item.appName;
							appItem.Value = item;
							appItems.Add(appItem);
						}
						ComboBox_App.ItemsSource = appItems;
						// Selecting the first app raises ComboBox_App_SelectionChanged, which
						// builds that app's channel list.
						ComboBox_App.SelectedIndex = 0;
					}
				} catch(Exception ex) {
					LogHelper.Log.Print.Error(Obfuscator.Hidden.Text(31888), ex);
				}
			});
		}

		/// <summary>
		///  获取选中的应用和渠道
		/// </summary>
		internal AndroidAutoModel GetDataModel() {
			try {
				// The defaults are fresh objects, so with no selection the model holds empty App
				// and Package instead of null. Null is returned only after a caught exception.
				AndroidAppLibItem appLibModel = new AndroidAppLibItem();
				ChannelPackage channelModel = new ChannelPackage();

				// The lambda writes the captured locals, and the model below reads them after
				// Invoke returns.
				InvokeHelper.Invoke(ComboBox_App, () => {
					if(ComboBox_App.SelectedItem != null) {
						var appItem = ComboBox_App.SelectedItem as Editor.Domain.Common.CommonControlItem;
						appLibModel = appItem.Value as AndroidAppLibItem;
					}

					if(ComboBox_Channel.SelectedItem != null) {
						var channelItem = ComboBox_Channel.SelectedItem as Editor.Domain.Common.CommonControlItem;
						channelModel = channelItem.Value as ChannelPackage;
					}
				});

				var model = new AndroidAutoModel();
				model.App = appLibModel;
				model.Package = channelModel;
				return model;
			} catch(Exception ex) {
				LogHelper.Log.Print.Error(Obfuscator.Hidden.Text(31508), ex);
				return null;
			}
		}

		void Button_Refresh_Click(object sender, RoutedEventArgs e) {
			try {
				// Locking the combos and the button stops selection changes and a second reload
				// while Load runs.
				ComboBox_App.IsEnabled = false;
				ComboBox_Channel.IsEnabled = false;
				Button_Refresh.IsEnabled = false;
				Button_Refresh.Content = Obfuscator.Hidden.Text(31536);

				// Load and RefreshView run on a thread-pool thread, and RefreshView handles its
				// own marshalling to the UI.
				ThreadPool.QueueUserWorkItem((arg) => {
					try {
						LibRelationFactory.Load(mKey);
						RefreshView();
					} catch(Exception ex) {
						LogHelper.Log.Print.Error(ex);
					} finally {
						// Runs whether Load succeeds or fails, and re-enables the controls on the
						// UI thread.
						InvokeHelper.Invoke(Button_Refresh, () => {
							ComboBox_App.IsEnabled = true;
							ComboBox_Channel.IsEnabled = true;
							Button_Refresh.IsEnabled = true;
							Button_Refresh.Content = Obfuscator.Hidden.Text(31912);
						});
					}
				});
			} catch(Exception ex) {
				// Covers only the setup and queueing; exceptions in the worker are logged by its
				// inner catch.
				LogHelper.Log.Print.Error(Obfuscator.Hidden.Text(31552), ex);
			}
		}

		void ComboBox_Channel_SelectionChanged(object sender, SelectionChangedEventArgs e) {
			if(Obfuscator.Hidden.Check(572)) {
				try {
					// Both selections are required, so while either combo is being cleared the
					// boxes keep their previous values.
					if(ComboBox_Channel.SelectedItem != null && ComboBox_App.SelectedItem != null) {
						var app = (ComboBox_App.SelectedItem as Editor.Domain.Common.CommonControlItem).Value as AndroidAppLibItem;
						var channel = (ComboBox_Channel.SelectedItem as Editor.Domain.Common.CommonControlItem).Value as ChannelPackage;
						TextBox_App.Text = app.appName;
						// If app.appLogo is null or not an absolute URI, the Uri constructor
						// throws. The app name is already updated, but the download and detail
						// boxes keep old text.
						Image_Logo.Source = new BitmapImage(new System.Uri(app.appLogo));
						TextBox_Download.Text = channel.channelDownUrl;
						TextBox_Detail.Text = channel.channelDetail;
					}
				} catch(Exception ex) {
					LogHelper.Log.Print.Error(Obfuscator.Hidden.Text(31596), ex);
				}
			}
		}

		void ComboBox_App_SelectionChanged(object sender, SelectionChangedEventArgs e) {
			if(!Obfuscator.Hidden.Check(576)) {
				return;
			}

			try {
				if(ComboBox_App.SelectedItem != null) {
					// Despite its name, this holds the selected AndroidAppLibItem, whose
					// channelPackages list feeds the channel combo.
					var channelPackages = (ComboBox_App.SelectedItem as Editor.Domain.Common.CommonControlItem).Value as AndroidAppLibItem;
					// The channel list is cleared first, so an app with no channel list leaves
					// the channel combo empty instead of showing the previous app's channels.
					ComboBox_Channel.ItemsSource = null;
					if(channelPackages.channelPackages != null) {
						var channels = new ObservableCollection<Editor.Domain.Common.CommonControlItem>();
						foreach(var item in channelPackages.channelPackages) {
							var channelItem = new Editor.Domain.Common.CommonControlItem();
							channelItem.Text = item.channelName;
							channelItem.Value = item;
							channels.Add(channelItem);
						}
						ComboBox_Channel.ItemsSource = channels;
						// Selecting the first channel raises ComboBox_Channel_SelectionChanged,
						// which fills the detail boxes.
						ComboBox_Channel.SelectedIndex = 0;
					}
				}
			} catch(Exception ex) {
				LogHelper.Log.Print.Error(Obfuscator.Hidden.Text(31666), ex);
			}
		}
	}
}
