/*
 * Opens a modal upload window for one kind of editor data, but only after checking that the
 * account behind a DBKey is logged in. Each method follows the same path. It converts aKey.Key to
 * a long and asks AccountManager.CheckClientLoginStatus about that account. It stops quietly
 * unless the result is Success or auth0Success. Otherwise it passes a lambda to
 * InvokeHelper.InvokeOnCheck, which builds an UploadWindow, makes the main window its owner and
 * shows it as a dialog. The methods differ only in the EDataType put into UploadSelectInfo and in
 * whether an id list is passed on; no state is kept between calls.
 */
using Editor.BLL.Factory;
using Editor.Domain.Common;
using Editor.Domain.Common.Upload;
using Editor.Domain.CommEnum;
using Pro.Common;
using System;
using System.Collections.Generic;


namespace Editor.Application.Command
{
    /// <summary>
    /// Holds only static entry points and no fields. The caller picks the method whose EDataType
    /// fits the data. The ids in aUUIDs go to the window without any check here against the account
    /// in aKey.
    /// </summary>
    public class UploadCommand
    {
      		/// <summary>
		/// 微调上传关系
		/// </summary>
		internal static void UploadKeyword(Editor.Domain.Common.DBKey aKey)
		{
			// The whole body is inside one try block. A failure in the key conversion, the login
			// check or the dispatch call therefore ends the method with a log entry instead of an
			// exception. For example, a null aKey fails at aKey.Key and is only logged.
			try
			{
				// The login check runs synchronously on the calling thread, before anything is
				// dispatched, so no window is built for an account that fails it. The second
				// argument, true, is read by whatever delegate AccountManager has put behind
				// CheckClientLoginStatus.
				Pro.PlatformShenma.CheckLoginResult loginResult = AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
				// Two results count as logged in. Tracing auth0Success: the first comparison (not
				// Success) is true and the second (not auth0Success) is false, so the && is false
				// and execution goes on. For any other value both comparisons are true, so the
				// method returns.
				if (loginResult.ResultType != Pro.PlatformShenma.LoginResultType.Success && loginResult.ResultType != Pro.PlatformShenma.LoginResultType.auth0Success)
				{
					// A rejected login ends the call with no window and no log entry. The caller
					// gets no signal either, because the method returns void.
					return;
				}
				// The window is built inside the lambda because a WPF window belongs to the thread
				// that creates it. InvokeOnCheck receives the application object and
				// DispatcherPriority.Normal so it can run the lambda through that application's
				// dispatcher.
				InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
				{
					// This is the only method here that sets just DataType (Account) and no UUID.
					// The window therefore gets whatever UUID UploadSelectInfo holds by default,
					// since this method has no id list to pass.
					Editor.Application.Online.Upload.UploadWindow window = new Editor.Application.Online.Upload.UploadWindow(aKey,
								new UploadSelectInfo()
								{
									DataType = EDataType.Account,
								});

					// Owner must be set before ShowDialog. It keeps the dialog above the main
					// window and is the window that CenterOwner centers on.
					window.Owner = System.Windows.Application.Current.MainWindow;
					window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					// ShowDialog returns only after the user closes the window, so the lambda does
					// not finish until then. Whether the caller waits too depends on how
					// InvokeOnCheck runs the lambda. The dialog result is ignored.
					window.ShowDialog();

				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception e)
			{
				// The exception is logged and swallowed. A caller cannot tell a failure apart from
				// a rejected login or a finished upload.
				LogHelper.Log.Print.Error(e);
			}

		}

		/// <summary>
		/// 赛马计划上传关系
		/// </summary>
		internal static void UploadBuild(Editor.Domain.Common.DBKey aKey, List<long> aUUIDs)
		{
			// Same login gate and dialog as UploadKeyword, but the window gets the Plan data type
			// together with the caller's ids.
			try
			{
				Pro.PlatformShenma.CheckLoginResult loginResult = AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
				if (loginResult.ResultType != Pro.PlatformShenma.LoginResultType.Success && loginResult.ResultType != Pro.PlatformShenma.LoginResultType.auth0Success)
				{
					return;
				}
				InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
				{
					// The lambda captures aUUIDs and assigns it to UUID, so what the window
					// receives is the caller's list as it stands when the lambda runs. An empty or
					// null list is passed on unchanged, since nothing here checks it.
					Editor.Application.Online.Upload.UploadWindow window = new Editor.Application.Online.Upload.UploadWindow(aKey,
								new UploadSelectInfo()
								{
									DataType = EDataType.Plan,
									UUID = aUUIDs
								});

					window.Owner = System.Windows.Application.Current.MainWindow;
					window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					window.ShowDialog();

				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception e)
			{
				// A null or non-numeric aKey.Key that makes the conversion or the login check
				// throw ends up here. The window is then never created.
				LogHelper.Log.Print.Error(e);
			}

		}

		/// <summary>
		/// 修改计划上传关系
		/// </summary>
		internal static void UploadIdeal(Editor.Domain.Common.DBKey aKey, List<long> aUUIDs)
		{
			// Opens the window for EDataType.Group with the given ids, using the same login gate
			// and error handling as the methods above.
			try
			{
				Pro.PlatformShenma.CheckLoginResult loginResult = AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
				// With a ResultType of Success, the first comparison is already false, so the &&
				// short-circuits and the window is shown.
				if (loginResult.ResultType != Pro.PlatformShenma.LoginResultType.Success && loginResult.ResultType != Pro.PlatformShenma.LoginResultType.auth0Success)
				{
					return;
				}
				InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
				{
					// A fresh UploadWindow is built on every call because a WPF window that has
					// been closed cannot be shown again. Reusing one instance would make the
					// second upload fail.
					Editor.Application.Online.Upload.UploadWindow window = new Editor.Application.Online.Upload.UploadWindow(aKey,
								new UploadSelectInfo()
								{
									DataType = EDataType.Group,
									UUID = aUUIDs
								});

					window.Owner = System.Windows.Application.Current.MainWindow;
					window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					window.ShowDialog();

				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}

		/// <summary>
		/// 计划上传关系
		/// </summary>
		internal static void UploadPlan(Editor.Domain.Common.DBKey aKey, List<long> aUUIDs)
		{
			// The window is opened for EDataType.Idea with the given ids. The data type comes from
			// the initializer below, not from the method name.
			try
			{
				Pro.PlatformShenma.CheckLoginResult loginResult = AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
				if (loginResult.ResultType != Pro.PlatformShenma.LoginResultType.Success && loginResult.ResultType != Pro.PlatformShenma.LoginResultType.auth0Success)
				{
					return;
				}
				// Normal priority puts the lambda in the dispatcher queue with ordinary priority,
				// so input and rendering already queued at higher priority are handled first.
				InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
				{
					Editor.Application.Online.Upload.UploadWindow window = new Editor.Application.Online.Upload.UploadWindow(aKey,
								new UploadSelectInfo()
								{
									DataType = EDataType.Idea,
									UUID = aUUIDs
								});

					// WPF applies WindowStartupLocation only when the window is first shown, so it
					// has to be set before ShowDialog. Setting it later would not move the window.
					window.Owner = System.Windows.Application.Current.MainWindow;
					window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					window.ShowDialog();

				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}

		/// <summary>
		/// 创意上传关系
		/// </summary>
		internal static void UploadCreative(Editor.Domain.Common.DBKey aKey, List<long> aUUIDs)
		{
			// Opens the window for EDataType.Keyword with the given ids, after the usual login
			// check.
			try
			{
				// CheckClientLoginStatus is called through Invoke as a delegate, so the result
				// comes from whatever implementation AccountManager currently holds. The account
				// id is the converted aKey.Key.
				Pro.PlatformShenma.CheckLoginResult loginResult = AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
				if (loginResult.ResultType != Pro.PlatformShenma.LoginResultType.Success && loginResult.ResultType != Pro.PlatformShenma.LoginResultType.auth0Success)
				{
					return;
				}
				InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
				{
					Editor.Application.Online.Upload.UploadWindow window = new Editor.Application.Online.Upload.UploadWindow(aKey,
								new UploadSelectInfo()
								{
									DataType = EDataType.Keyword,
									UUID = aUUIDs
								});

					// The owner is the application's main window at the moment the lambda runs,
					// which may differ from the window that started the upload.
					window.Owner = System.Windows.Application.Current.MainWindow;
					window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					window.ShowDialog();

				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}

		/// <summary>
		/// 单词小流量过滤词上传关系
		/// </summary>
		internal static void UploadLittleFlowUnmout(Editor.Domain.Common.DBKey aKey, List<long> aUUIDs)
		{
			// Opens the window for EDataType.Android with the given ids. The gate, threading and
			// logging match the other methods.
			try
			{
				Pro.PlatformShenma.CheckLoginResult loginResult = AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
				if (loginResult.ResultType != Pro.PlatformShenma.LoginResultType.Success && loginResult.ResultType != Pro.PlatformShenma.LoginResultType.auth0Success)
				{
					return;
				}
				InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
				{
					// The data type and the ids travel to the window only through
					// UploadSelectInfo. The key itself goes in as the first constructor argument.
					Editor.Application.Online.Upload.UploadWindow window = new Editor.Application.Online.Upload.UploadWindow(aKey,
								new UploadSelectInfo()
								{
									DataType = EDataType.Android,
									UUID = aUUIDs
								});

					window.Owner = System.Windows.Application.Current.MainWindow;
					window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					window.ShowDialog();

				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception e)
			{
				// Logging here replaces any error report to the caller, which has no way to check
				// the outcome.
				LogHelper.Log.Print.Error(e);
			}

		}

		/// <summary>
		/// 单元小流量过滤词上传关系
		/// </summary>
		internal static void UploadUnit(Editor.Domain.Common.DBKey aKey, List<long> aUUIDs)
		{
			// Opens the window for EDataType.IOS with the given ids.
			try
			{
				Pro.PlatformShenma.CheckLoginResult loginResult = AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
				// Only the two accepted result types reach the dialog. Every other login outcome
				// takes the early return below without logging.
				if (loginResult.ResultType != Pro.PlatformShenma.LoginResultType.Success && loginResult.ResultType != Pro.PlatformShenma.LoginResultType.auth0Success)
				{
					return;
				}
				InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
				{
					Editor.Application.Online.Upload.UploadWindow window = new Editor.Application.Online.Upload.UploadWindow(aKey,
								new UploadSelectInfo()
								{
									DataType = EDataType.IOS,
									UUID = aUUIDs
								});

					window.Owner = System.Windows.Application.Current.MainWindow;
					window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					// The dialog is modal, so it blocks input to the main window until it closes.
					window.ShowDialog();

				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}

		/// <summary>
		/// 推广组全局过滤词上传关系
		/// </summary>
		internal static void UploadPromoteUnmout(Editor.Domain.Common.DBKey aKey, List<long> aUUIDs)
		{
			// Opens the window for EDataType.Phone with the given ids.
			try
			{
				Pro.PlatformShenma.CheckLoginResult loginResult = AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
				if (loginResult.ResultType != Pro.PlatformShenma.LoginResultType.Success && loginResult.ResultType != Pro.PlatformShenma.LoginResultType.auth0Success)
				{
					return;
				}
				InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
				{
					// The lambda captures aKey as well as aUUIDs, so the key checked above is the
					// same key handed to the window.
					Editor.Application.Online.Upload.UploadWindow window = new Editor.Application.Online.Upload.UploadWindow(aKey,
								new UploadSelectInfo()
								{
									DataType = EDataType.Phone,
									UUID = aUUIDs
								});

					window.Owner = System.Windows.Application.Current.MainWindow;
					window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					window.ShowDialog();

				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}

		/// <summary>
		/// 计划否定词上传关系
		/// </summary>
		internal static void UploadIdealNegativeKeyword(Editor.Domain.Common.DBKey aKey, List<long> aUUIDs)
		{
			// Opens the window for EDataType.Sublink with the given ids.
			try
			{
				Pro.PlatformShenma.CheckLoginResult loginResult = AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
				if (loginResult.ResultType != Pro.PlatformShenma.LoginResultType.Success && loginResult.ResultType != Pro.PlatformShenma.LoginResultType.auth0Success)
				{
					return;
				}
				InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
				{
					// Each method builds a new UploadSelectInfo, so the selections made by
					// different calls never share one object.
					Editor.Application.Online.Upload.UploadWindow window = new Editor.Application.Online.Upload.UploadWindow(aKey,
								new UploadSelectInfo()
								{
									DataType = EDataType.Sublink,
									UUID = aUUIDs
								});

					window.Owner = System.Windows.Application.Current.MainWindow;
					window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					window.ShowDialog();

				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}

		/// <summary>
		/// Opens the upload window for EDataType.Highlight with the ids in aUUIDs, after
		/// the same login check as the other methods.
		/// </summary>
		internal static void UploadPlanNegativeKeyword(Editor.Domain.Common.DBKey aKey, List<long> aUUIDs)
		{
			// The account id is computed from aKey.Key separately in each method. A key that
			// converts to an id whose login fails stops here, before the dispatch.
			try
			{
				Pro.PlatformShenma.CheckLoginResult loginResult = AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
				if (loginResult.ResultType != Pro.PlatformShenma.LoginResultType.Success && loginResult.ResultType != Pro.PlatformShenma.LoginResultType.auth0Success)
				{
					return;
				}
				InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
				{
					Editor.Application.Online.Upload.UploadWindow window = new Editor.Application.Online.Upload.UploadWindow(aKey,
								new UploadSelectInfo()
								{
									DataType = EDataType.Highlight,
									UUID = aUUIDs
								});

					window.Owner = System.Windows.Application.Current.MainWindow;
					window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					// The lambda returns once the user closes this Highlight upload dialog.
					window.ShowDialog();

				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}

		/// <summary>
		/// 组否定词上传关系
		/// </summary>
		internal static void UploadUnitNegativeKeyword(Editor.Domain.Common.DBKey aKey, List<long> aUUIDs)
		{
			// Opens the window for EDataType.SeniorCss with the given ids.
			try
			{
				Pro.PlatformShenma.CheckLoginResult loginResult = AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
				if (loginResult.ResultType != Pro.PlatformShenma.LoginResultType.Success && loginResult.ResultType != Pro.PlatformShenma.LoginResultType.auth0Success)
				{
					return;
				}
				InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
				{
					// Only this initializer sets the data type, so changing the kind of data this
					// method uploads means changing just this line.
					Editor.Application.Online.Upload.UploadWindow window = new Editor.Application.Online.Upload.UploadWindow(aKey,
								new UploadSelectInfo()
								{
									DataType = EDataType.SeniorCss,
									UUID = aUUIDs
								});

					window.Owner = System.Windows.Application.Current.MainWindow;
					window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					window.ShowDialog();

				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception e)
			{
				// An exception thrown while building the window is caught here only if
				// InvokeOnCheck runs the lambda on this call's stack and lets the error through.
				LogHelper.Log.Print.Error(e);
			}

		}

		/// <summary>
		/// 关键词上传关系
		/// </summary>
		internal static void UploadUnitPlanKeyword(Editor.Domain.Common.DBKey aKey, List<long> aUUIDs)
		{
			// Opens the window for EDataType.SeniorAndroid with the given ids.
			try
			{
				Pro.PlatformShenma.CheckLoginResult loginResult = AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
				if (loginResult.ResultType != Pro.PlatformShenma.LoginResultType.Success && loginResult.ResultType != Pro.PlatformShenma.LoginResultType.auth0Success)
				{
					return;
				}
				InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
				{
					Editor.Application.Online.Upload.UploadWindow window = new Editor.Application.Online.Upload.UploadWindow(aKey,
								new UploadSelectInfo()
								{
									DataType = EDataType.SeniorAndroid,
									UUID = aUUIDs
								});

					// Owner and startup location are set in this order, before the dialog is
					// shown, in every method.
					window.Owner = System.Windows.Application.Current.MainWindow;
					window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					window.ShowDialog();

				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}

		/// <summary>
		/// 否定词写入/更新
		/// </summary>
		internal static void UploadNegativeKeyword(Editor.Domain.Common.DBKey aKey, List<long> aUUIDs)
		{
			// Opens the window for EDataType.SeniorImgLink with the given ids.
			try
			{
				Pro.PlatformShenma.CheckLoginResult loginResult = AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
				if (loginResult.ResultType != Pro.PlatformShenma.LoginResultType.Success && loginResult.ResultType != Pro.PlatformShenma.LoginResultType.auth0Success)
				{
					return;
				}
				InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
				{
					// The ids are passed as they are, with no de-duplication. A list such as 5, 5,
					// 7 reaches the window as three entries.
					Editor.Application.Online.Upload.UploadWindow window = new Editor.Application.Online.Upload.UploadWindow(aKey,
								new UploadSelectInfo()
								{
									DataType = EDataType.SeniorImgLink,
									UUID = aUUIDs
								});

					window.Owner = System.Windows.Application.Current.MainWindow;
					window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					window.ShowDialog();

				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}

		/// <summary>
		/// 否定词上传关系
		/// </summary>
		internal static void UploadUnitKeywordLimit(Editor.Domain.Common.DBKey aKey, List<long> aUUIDs)
		{
			// Opens the window for EDataType.SeniorGolden with the given ids.
			try
			{
				Pro.PlatformShenma.CheckLoginResult loginResult = AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
				if (loginResult.ResultType != Pro.PlatformShenma.LoginResultType.Success && loginResult.ResultType != Pro.PlatformShenma.LoginResultType.auth0Success)
				{
					return;
				}
				InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
				{
					// UploadSelectInfo is built with object-initializer syntax, so its
					// parameterless constructor runs before DataType and UUID are assigned.
					Editor.Application.Online.Upload.UploadWindow window = new Editor.Application.Online.Upload.UploadWindow(aKey,
								new UploadSelectInfo()
								{
									DataType = EDataType.SeniorGolden,
									UUID = aUUIDs
								});

					window.Owner = System.Windows.Application.Current.MainWindow;
					window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					window.ShowDialog();

				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}

		/// <summary>
		/// Opens the upload window for EDataType.SeniorAndroidMulti with the ids in aUUIDs,
		/// after the same login check.
		/// </summary>
		internal static void UploadPlanNegativeLimitMap(Editor.Domain.Common.DBKey aKey, List<long> aUUIDs)
		{
			// If the login result is neither Success nor auth0Success, the SeniorAndroidMulti
			// dialog is never created.
			try
			{
				Pro.PlatformShenma.CheckLoginResult loginResult = AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
				if (loginResult.ResultType != Pro.PlatformShenma.LoginResultType.Success && loginResult.ResultType != Pro.PlatformShenma.LoginResultType.auth0Success)
				{
					return;
				}
				InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
				{
					// The caller's list goes to the window as is, and nothing in this method reads
					// or counts it.
					Editor.Application.Online.Upload.UploadWindow window = new Editor.Application.Online.Upload.UploadWindow(aKey,
								new UploadSelectInfo()
								{
									DataType = EDataType.SeniorAndroidMulti,
									UUID = aUUIDs
								});

					window.Owner = System.Windows.Application.Current.MainWindow;
					window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					window.ShowDialog();

				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}

		/// <summary>
		/// Opens the upload window for EDataType.SeniorBooth with the ids in aUUIDs, after the same
		/// login check.
		/// </summary>
		internal static void UploadBalance(Editor.Domain.Common.DBKey aKey, List<long> aUUIDs)
		{
			// The early return and the catch block both leave the method without a result, so
			// SeniorBooth callers see the same outcome either way.
			try
			{
				Pro.PlatformShenma.CheckLoginResult loginResult = AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
				if (loginResult.ResultType != Pro.PlatformShenma.LoginResultType.Success && loginResult.ResultType != Pro.PlatformShenma.LoginResultType.auth0Success)
				{
					return;
				}
				InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
				{
					Editor.Application.Online.Upload.UploadWindow window = new Editor.Application.Online.Upload.UploadWindow(aKey,
								new UploadSelectInfo()
								{
									DataType = EDataType.SeniorBooth,
									UUID = aUUIDs
								});

					// MainWindow is read inside the lambda, on the thread that runs it, instead of
					// before the dispatch.
					window.Owner = System.Windows.Application.Current.MainWindow;
					window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					window.ShowDialog();

				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}

		/// <summary>
		/// Opens the upload window for EDataType.SeniorBanner with the ids in aUUIDs, after the same
		/// login check.
		/// </summary>
		internal static void UploadStabilize(Editor.Domain.Common.DBKey aKey, List<long> aUUIDs)
		{
			// The login check here uses the same flag value, true, as every other method.
			try
			{
				Pro.PlatformShenma.CheckLoginResult loginResult = AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
				if (loginResult.ResultType != Pro.PlatformShenma.LoginResultType.Success && loginResult.ResultType != Pro.PlatformShenma.LoginResultType.auth0Success)
				{
					return;
				}
				InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
				{
					Editor.Application.Online.Upload.UploadWindow window = new Editor.Application.Online.Upload.UploadWindow(aKey,
								new UploadSelectInfo()
								{
									DataType = EDataType.SeniorBanner,
									UUID = aUUIDs
								});

					window.Owner = System.Windows.Application.Current.MainWindow;
					window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					// The dialog blocks until closed. Another upload started meanwhile opens its
					// own separate window.
					window.ShowDialog();

				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}

		/// <summary>
		/// Opens the upload window for EDataType.SeniorBooking with the ids in aUUIDs, after the same
		/// login check.
		/// </summary>
		internal static void UploadRedLine(Editor.Domain.Common.DBKey aKey, List<long> aUUIDs)
		{
			// Opens the window for EDataType.SeniorBooking with the given ids.
			try
			{
				Pro.PlatformShenma.CheckLoginResult loginResult = AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
				if (loginResult.ResultType != Pro.PlatformShenma.LoginResultType.Success && loginResult.ResultType != Pro.PlatformShenma.LoginResultType.auth0Success)
				{
					return;
				}
				InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
				{
					// The key and the selection are fixed when the window is built and are not
					// changed by this method afterwards.
					Editor.Application.Online.Upload.UploadWindow window = new Editor.Application.Online.Upload.UploadWindow(aKey,
								new UploadSelectInfo()
								{
									DataType = EDataType.SeniorBooking,
									UUID = aUUIDs
								});

					window.Owner = System.Windows.Application.Current.MainWindow;
					window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					window.ShowDialog();

				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}

		/// <summary>
		/// Opens the upload window for EDataType.SeniorDetail with the ids in aUUIDs, after the same
		/// login check.
		/// </summary>
		internal static void UploadPromote(Editor.Domain.Common.DBKey aKey, List<long> aUUIDs)
		{
			// Opens the window for EDataType.SeniorDetail with the given ids.
			try
			{
				Pro.PlatformShenma.CheckLoginResult loginResult = AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
				if (loginResult.ResultType != Pro.PlatformShenma.LoginResultType.Success && loginResult.ResultType != Pro.PlatformShenma.LoginResultType.auth0Success)
				{
					return;
				}
				InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
				{
					Editor.Application.Online.Upload.UploadWindow window = new Editor.Application.Online.Upload.UploadWindow(aKey,
								new UploadSelectInfo()
								{
									DataType = EDataType.SeniorDetail,
									UUID = aUUIDs
								});

					window.Owner = System.Windows.Application.Current.MainWindow;
					window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					// The ShowDialog result is discarded, so whether the user confirmed or
					// cancelled is not reported back.
					window.ShowDialog();

				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}

		/// <summary>
		/// Opens the upload window for EDataType.SeniorIos with the ids in aUUIDs, after
		/// the same login check.
		/// </summary>
		internal static void UploadCreativeAccelerate(Editor.Domain.Common.DBKey aKey, List<long> aUUIDs)
		{
			// The SeniorIos upload follows the same sequence: convert the key, check the login,
			// dispatch, build the window, set the owner, show.
			try
			{
				Pro.PlatformShenma.CheckLoginResult loginResult = AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
				if (loginResult.ResultType != Pro.PlatformShenma.LoginResultType.Success && loginResult.ResultType != Pro.PlatformShenma.LoginResultType.auth0Success)
				{
					return;
				}
				InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
				{
					Editor.Application.Online.Upload.UploadWindow window = new Editor.Application.Online.Upload.UploadWindow(aKey,
								new UploadSelectInfo()
								{
									DataType = EDataType.SeniorIos,
									UUID = aUUIDs
								});

					window.Owner = System.Windows.Application.Current.MainWindow;
					window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					// Because the dialog is modal, control comes back to the lambda only after the
					// user closes it.
					window.ShowDialog();

				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}

		/// <summary>
		/// Opens the upload window for EDataType.SeniorIosMulti with the ids in aUUIDs,
		/// after the same login check.
		/// </summary>
		internal static void UploadCreativeAccelerateLimit(Editor.Domain.Common.DBKey aKey, List<long> aUUIDs)
		{
			// The SeniorIosMulti window receives the same list object the caller passed. Any
			// filtering of the ids has to happen before the call.
			try
			{
				Pro.PlatformShenma.CheckLoginResult loginResult = AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
				if (loginResult.ResultType != Pro.PlatformShenma.LoginResultType.Success && loginResult.ResultType != Pro.PlatformShenma.LoginResultType.auth0Success)
				{
					return;
				}
				InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
				{
					Editor.Application.Online.Upload.UploadWindow window = new Editor.Application.Online.Upload.UploadWindow(aKey,
								new UploadSelectInfo()
								{
									DataType = EDataType.SeniorIosMulti,
									UUID = aUUIDs
								});

					window.Owner = System.Windows.Application.Current.MainWindow;
					window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					// This shows the dialog centered on the main window set as owner just above.
					window.ShowDialog();

				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}

		/// <summary>
		/// Opens the upload window for EDataType.SeniorHunter with the ids in
		/// aUUIDs, after the same login check.
		/// </summary>
		internal static void UploadUnitAccelerateStaticsCreative(Editor.Domain.Common.DBKey aKey, List<long> aUUIDs)
		{
			// The SeniorHunter window opens only if the converted account id passes the login
			// check.
			try
			{
				Pro.PlatformShenma.CheckLoginResult loginResult = AccountManager.CheckClientLoginStatus.Invoke(MyConvert.ToLong(aKey.Key), true);
				if (loginResult.ResultType != Pro.PlatformShenma.LoginResultType.Success && loginResult.ResultType != Pro.PlatformShenma.LoginResultType.auth0Success)
				{
					return;
				}
				InvokeHelper.InvokeOnCheck(System.Windows.Application.Current, () =>
				{
					// Like the other methods, this one hands the caller's aKey and aUUIDs to a new
					// window. Only the data type differs.
					Editor.Application.Online.Upload.UploadWindow window = new Editor.Application.Online.Upload.UploadWindow(aKey,
								new UploadSelectInfo()
								{
									DataType = EDataType.SeniorHunter,
									UUID = aUUIDs
								});

					window.Owner = System.Windows.Application.Current.MainWindow;
					window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					window.ShowDialog();

				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception e)
			{
				// Errors from the conversion, the login check or the dispatch are written to the
				// log, and the method then returns normally.
				LogHelper.Log.Print.Error(e);
			}

		}
    }
}
