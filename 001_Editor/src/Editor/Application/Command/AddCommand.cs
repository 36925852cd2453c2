/*
 * Starts "add" operations for plans, groups, ideas, keywords and the other entity kinds, and opens
 * the matching add windows. Each kind has three parts. The Add method records a tracking click,
 * asks CommandManager for a queued TaskCommand bound to a private Work method, and hands the
 * arguments to a TaskProgressBar dialog. The Show method opens the kind's add window modally over
 * the main window. The Work method reads the argument array by position, calls the business-layer
 * Add, refreshes the center and tree displays, completes the task and reports ids or null to the
 * caller's callback. The argument order passed to ShowDialog must match the index reads in the
 * paired Work method. Failures are logged, not rethrown.
 */
using Editor.Application.Manager;
using Editor.Application.Operate.Add;
using Editor.Application.Operate.TemplateControls.AddWindows;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using System;
using System.Collections.Generic;
using System.Windows;
using Editor.Application.CustomControls.CustomProgressBar;
using Privonex.Tracking;
using Privonex.Tracking.model;
using Pro.Common;
namespace Editor.Application.Command
{
    /// <summary>
    /// Has only static members and no fields, so nothing is shared between calls here. Each
    /// operation carries its own DBKey, and coordination happens through CommandManager,
    /// TaskProgressBar and MainManager.
    /// </summary>
    public class AddCommand
    {
        /// <summary>
        /// Shared by every Add method, and called before its command is created, so a click is
        /// recorded even when CreateCommand returns null or the dialog later fails. NoInlining
        /// keeps this and the other marked methods as separate frames rather than letting the JIT
        /// fold them into callers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void TrackingAdd(EDataType eDataType)
        {
            // The reported text is a numbered text joined with what GetAttachBinderData returns
            // for the given data type, so the data type decides the second half of the label. The
            // other arguments are fixed for every add.
            TrackingManager.Click(EModuleCode.新增, 168L, Obfuscator.Hidden.Text(115412) + eDataType.GetAttachBinderData(), EDepth.无, "");
        }

        /// <summary>
        /// Entry point for adding a plan. Unlike the other kinds, a plan takes no parent ids, so
        /// only the key, the plan and the callback travel to AddPlanWork. Any exception during
        /// tracking, command creation or the dialog is logged and swallowed, so the caller gets no
        /// error signal and the callback may never run.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddPlan(DBKey key, MPlan plan, Action<List<long>> aCallbackFun)
        {
            try
            {
                // Tracking runs first and sits inside the try, so a failure in the tracking call
                // is logged and stops the add before any command exists.
                TrackingAdd(EDataType.Plan);
                // Binds AddPlanWork as the work delegate under the task-queue type. CommandManager
                // may return null, and the check below then skips the dialog entirely, so neither
                // the work method nor the callback runs in that case.
                TaskCommand command = CommandManager.CreateCommand(key, Obfuscator.Hidden.Text(115420), AddPlanWork, ETaskType.任务队列, true);
                if (command != null)
                {
                    // The progress bar wraps the command. The three boolean flags are passed
                    // through unchanged and are the same for every entity kind here.
                    TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                    // The order key, plan, callback must match AddPlanWork's reads of args[0],
                    // args[1] and args[2]. If an argument is inserted or reordered here without
                    // changing the work method, its "as" casts quietly yield null instead of
                    // failing.
                    progressBar.ShowDialog(key, plan, aCallbackFun);
                }
            }
            catch (Exception ex)
            {
                // Only launch-stage failures land here. Failures inside AddPlanWork are handled by
                // its own catch, which also completes the task.
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Opens the plan-add window for the given key. The window is built and shown inside the
        /// lambda handed to InvokeHelper.Invoke with the current Application at Normal dispatcher
        /// priority, so construction happens wherever that helper runs the action, not necessarily
        /// on the caller's thread.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowPlanAdd(DBKey key)
        {
            InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
            {
                // Setting Owner to the main window with CenterOwner places the dialog over the
                // main window. ShowDialog makes it modal, so input to the owner is blocked until
                // it closes.
                new PlanAdd(key) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }
        #region 计划

        /// <summary>
        /// Work delegate run by the plan command. It returns no value. The outcome is reported
        /// twice: through task.Complate (true when BPlan.Add succeeded, false when it returned
        /// false, null for cancel or exception) and through the callback (a one-element id list, or
        /// null). Example: on success with plan.UUID 42, the task completes with true and the
        /// callback receives [42].
        /// </summary>
        private static void AddPlanWork(TaskCommand task, params object[] args)
        {
            try
            {
                // Cancellation is checked only once, before any work. A task cancelled here
                // completes with null and returns, and the callback is not invoked, so callers
                // must not depend on it firing. Later cancellation is left to BPlan.Add, which
                // receives the task.
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(115436));
                    return;
                }
                // The "as" casts give null when an element has another type. If args holds fewer
                // than three elements, indexing throws IndexOutOfRangeException, which the catch
                // below logs before completing the task with null.
                DBKey key = args[0] as DBKey;
                MPlan plan = args[1] as MPlan;
                Action<List<long>> callback = args[2] as Action<List<long>>;
                // The only call that changes data. Its boolean result picks the completion branch
                // below.
                bool added = BPlan.Add(task, key, plan);
                // Both displays are refreshed for the key whether or not the add succeeded, and
                // before the task completes, so views are redrawn even after a failed add.
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (added)
                {
                    // Completion comes before the callback. If the callback then throws, the catch
                    // below logs the error and calls Complate a second time, this time with null.
                    task.Complate(true, null, Obfuscator.Hidden.Text(115444));
                    if (callback != null)
                    {
                        // The UUID is read after BPlan.Add returns, so the callback reports
                        // whatever id the plan object holds at that moment. A null callback is
                        // simply skipped.
                        callback(new List<long>() { plan.UUID });
                    }
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(115452));
                    if (callback != null)
                    {
                        // A null list is how callers tell a rejected add from a successful one. An
                        // empty list is never sent on this path.
                        callback(null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures from argument reads, BPlan.Add, the display refreshes and the
                // callback. The task is always completed with null so the progress dialog is not
                // left waiting, but the callback is not told of the failure.
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(115460));
            }
        }
        #endregion
        #region 组
        /// <summary>
        /// Adds a group under the given parent ids. Same launch flow as AddPlan, except the parents
        /// list travels with the group and the callback receives the ids the business layer
        /// produced rather than the parents.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddGroup(DBKey key, List<long> aParents, MGroup group, Action<List<long>> aCallbackFun)
        {
            try
            {
                TrackingAdd(EDataType.Group);
                // If CreateCommand returns null, nothing below runs and the callback is never
                // called.
                TaskCommand command = CommandManager.CreateCommand(key, Obfuscator.Hidden.Text(115468), AddGroupWork, ETaskType.任务队列, true);
                if (command != null)
                {
                    TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                    // Order key, parents, group, callback matches AddGroupWork reading args[0]
                    // through args[3].
                    progressBar.ShowDialog(key, aParents, group, aCallbackFun);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// Opens the group-add window with the key and parent ids. The same list instance is handed
        /// to the window, so any change the window makes to it is seen by the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowGroupAdd(DBKey key, List<long> aParents)
        {
            InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
            {
                new GroupAdd(key, aParents) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }
        /// <summary>
        /// Group variant of the work delegate. It is the only one that collects ids from the
        /// business call through a ref list and reports those, not the parents it was given.
        /// </summary>
        private static void AddGroupWork(TaskCommand task, params object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(115484));
                    return;
                }
                DBKey key = args[0] as DBKey;
                List<long> parents = args[1] as List<long>;
                MGroup group = args[2] as MGroup;
                Action<List<long>> callback = args[3] as Action<List<long>>;
                // Starts as an empty list so the callback never receives null on success, even if
                // BGroup.Add adds nothing. Because it is passed by ref, BGroup.Add may also
                // replace it with a different list.
                List<long> newIds = new List<long>();
                // On success the list holds whatever BGroup.Add left in newIds; on failure its
                // contents are ignored.
                bool added = BGroup.Add(task, key, parents, group, ref newIds);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (added)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(115492));
                    if (callback != null)
                    {
                        // Example: parents [7] and a BGroup.Add that fills newIds with [101, 102]
                        // give the callback [101, 102], not [7].
                        callback(newIds);
                    }
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(115500));
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Same recovery as the plan path. An exception after a successful completion leads
                // to a second Complate call with null.
                task.Complate(null, null, Obfuscator.Hidden.Text(115508));
            }
        }
        #endregion
        #region 创意
        /// <summary>
        /// Adds an idea under the parent ids. It follows AddGroup's launch flow with BIdea behind
        /// AddIdeaWork, but the callback receives the parent ids back, not new idea ids.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddIdea(DBKey key, List<long> aParents, MIdea idea, Action<List<long>> aCallbackFun)
        {
            try
            {
                TrackingAdd(EDataType.Idea);
                TaskCommand command = CommandManager.CreateCommand(key, Obfuscator.Hidden.Text(115516), AddIdeaWork, ETaskType.任务队列, true);
                if (command != null)
                {
                    TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                    progressBar.ShowDialog(key, aParents, idea, aCallbackFun);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowIdeaAdd(DBKey key, List<long> aParents)
        {
            // Shows IdeaAdd modally over the main window through InvokeHelper.Invoke, like the
            // other Show methods.
            InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
            {
                new IdeaAdd(key, aParents) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }
        /// <summary>
        /// Idea work delegate. It reads args in the order key, parents, idea, callback, matching
        /// AddIdea's ShowDialog call.
        /// </summary>
        private static void AddIdeaWork(TaskCommand task, params object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(115532));
                    return;
                }
                DBKey key = args[0] as DBKey;
                List<long> parents = args[1] as List<long>;
                MIdea idea = args[2] as MIdea;
                Action<List<long>> callback = args[3] as Action<List<long>>;
                // BIdea.Add receives the same parents list the caller supplied. Any change it
                // makes to that list is visible in the callback below, because the same instance
                // is passed on.
                bool added = BIdea.Add(task, key, parents, idea);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (added)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(115540));
                    if (callback != null)
                    {
                        // Reports the input parents list, not new ids. Example: parents [3, 4]
                        // give the callback [3, 4] after a successful add. A null parents argument
                        // would arrive as null and look like the failure signal.
                        callback(parents);
                    }
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(115548));
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(115556));
            }
        }
        #endregion
        #region 关键词
        /// <summary>
        /// Adds keywords. It is the only add that carries an extra argument, the word list, so five
        /// values go to ShowDialog and AddKeywordWork reads indexes 0 through 4.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddKeyword(DBKey key, List<long> aParents, List<string> aWords, MKeyword keyword, Action<List<long>> aCallbackFun)
        {
            try
            {
                TrackingAdd(EDataType.Keyword);
                TaskCommand command = CommandManager.CreateCommand(key, Obfuscator.Hidden.Text(115564), AddKeywordWork, ETaskType.任务队列, true);
                if (command != null)
                {
                    TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                    // Order key, parents, words, keyword, callback. The words list sits at index
                    // 2, before the keyword, and must stay there for AddKeywordWork's casts to
                    // line up.
                    progressBar.ShowDialog(key, aParents, aWords, keyword, aCallbackFun);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// The optional aContinue flag, false by default, goes straight to the KeywordAdd window.
        /// It is the only Show method here with a parameter beyond key and parents.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowKeywordAdd(DBKey key, List<long> aParents, bool aContinue = false)
        {
            InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
            {
                new KeywordAdd(key, aParents, aContinue) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }
        /// <summary>
        /// Keyword work delegate. Same cancel check, refresh and completion pattern, with the word
        /// list added to the business call.
        /// </summary>
        private static void AddKeywordWork(TaskCommand task, params object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(115580));
                    return;
                }
                DBKey key = args[0] as DBKey;
                List<long> parents = args[1] as List<long>;
                // Read from index 2. Because the callback sits at index 4 here, not 3, copying
                // another kind's work method without adjusting the indexes would read the wrong
                // element.
                List<string> words = args[2] as List<string>;
                MKeyword keyword = args[3] as MKeyword;
                Action<List<long>> callback = args[4] as Action<List<long>>;
                // BKeyword.Add gets the words and the keyword model together. How the words map
                // onto keywords is decided there.
                bool added = BKeyword.Add(task, key, parents, words, keyword);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (added)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(115588));
                    if (callback != null)
                    {
                        // As with ideas, the callback gets the caller's parents list back on
                        // success, not ids of the created keywords.
                        callback(parents);
                    }
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(115596));
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(115604));
            }
        }
        #endregion
        #region 安卓
        /// <summary>
        /// Adds an Android entity under the parent ids via BAndroid, with the common launch flow
        /// and Android tracking type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddAndroid(DBKey key, List<long> aParents, MAndroid android, Action<List<long>> aCallbackFun)
        {
            try
            {
                TrackingAdd(EDataType.Android);
                TaskCommand command = CommandManager.CreateCommand(key, Obfuscator.Hidden.Text(115612), AddAndroidWork, ETaskType.任务队列, true);
                if (command != null)
                {
                    TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                    progressBar.ShowDialog(key, aParents, android, aCallbackFun);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Opens AndroidAddWindow with the key and parents, modal and centered on the main window.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowAndroidAdd(DBKey key, List<long> aParents)
        {
            InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
            {
                new AndroidAddWindow(key, aParents) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }
        /// <summary>
        /// Android work delegate. It reads key, parents, model and callback at indexes 0 to 3,
        /// calls BAndroid.Add, refreshes both displays, completes the task, and passes the parents
        /// or null to the callback.
        /// </summary>
        private static void AddAndroidWork(TaskCommand task, params object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(115628));
                    return;
                }
                DBKey key = args[0] as DBKey;
                List<long> parents = args[1] as List<long>;
                MAndroid android = args[2] as MAndroid;
                Action<List<long>> callback = args[3] as Action<List<long>>;
                // Result decides between the true and false completion branches. The refreshes
                // that follow run either way.
                bool added = BAndroid.Add(task, key, parents, android);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (added)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(115636));
                    if (callback != null)
                    {
                        callback(parents);
                    }
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(115644));
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(115652));
            }
        }
        #endregion
        #region IOS
        /// <summary>
        /// Adds an iOS entity via BIos. The tracking type is EDataType.IOS, and the launch and
        /// failure handling match the other kinds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddIos(DBKey key, List<long> aParents, MIos ios, Action<List<long>> aCallbackFun)
        {
            try
            {
                TrackingAdd(EDataType.IOS);
                TaskCommand command = CommandManager.CreateCommand(key, Obfuscator.Hidden.Text(115660), AddIosWork, ETaskType.任务队列, true);
                if (command != null)
                {
                    TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                    progressBar.ShowDialog(key, aParents, ios, aCallbackFun);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Opens IosAddWindow for the key and parent ids through InvokeHelper.Invoke at Normal
        /// priority.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowIosAdd(DBKey key, List<long> aParents)
        {
            InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
            {
                new IosAddWindow(key, aParents) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }
        /// <summary>
        /// iOS work delegate. A cancelled task completes with null and skips both the business call
        /// and the callback.
        /// </summary>
        private static void AddIosWork(TaskCommand task, params object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(115676));
                    return;
                }
                DBKey key = args[0] as DBKey;
                List<long> parents = args[1] as List<long>;
                MIos ios = args[2] as MIos;
                Action<List<long>> callback = args[3] as Action<List<long>>;
                // Only this call touches data. If it throws, the display refreshes below are
                // skipped, and the catch completes the task with null.
                bool added = BIos.Add(task, key, parents, ios);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (added)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(115684));
                    if (callback != null)
                    {
                        callback(parents);
                    }
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(115692));
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(115700));
            }
        }
        #endregion
        #region phone
        /// <summary>
        /// Adds a phone entity via BPhone. Phone tracking, task-queue command and progress dialog
        /// as for the other kinds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddPhone(DBKey key, List<long> aParents, MPhone phone, Action<List<long>> aCallbackFun)
        {
            try
            {
                TrackingAdd(EDataType.Phone);
                TaskCommand command = CommandManager.CreateCommand(key, Obfuscator.Hidden.Text(115708), AddPhoneWork, ETaskType.任务队列, true);
                if (command != null)
                {
                    TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                    progressBar.ShowDialog(key, aParents, phone, aCallbackFun);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Opens PhoneAddWindow modally for the key and parents.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowPhoneAdd(DBKey key, List<long> aParents)
        {
            InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
            {
                new PhoneAddWindow(key, aParents) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }
        /// <summary>
        /// Phone work delegate. Argument indexes 0 to 3 must match AddPhone's ShowDialog order.
        /// </summary>
        private static void AddPhoneWork(TaskCommand task, params object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(115724));
                    return;
                }
                DBKey key = args[0] as DBKey;
                List<long> parents = args[1] as List<long>;
                MPhone phone = args[2] as MPhone;
                Action<List<long>> callback = args[3] as Action<List<long>>;
                bool added = BPhone.Add(task, key, parents, phone);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (added)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(115732));
                    if (callback != null)
                    {
                        // A successful phone add hands back the same parents list the caller
                        // passed in.
                        callback(parents);
                    }
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(115740));
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(115748));
            }
        }
        #endregion
        #region Sub
        /// <summary>
        /// Adds a sublink via BSublink. Sublink tracking type, same launch flow and swallowed
        /// launch errors.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddSublink(DBKey key, List<long> aParents, MSublink sublink, Action<List<long>> aCallbackFun)
        {
            try
            {
                TrackingAdd(EDataType.Sublink);
                TaskCommand command = CommandManager.CreateCommand(key, Obfuscator.Hidden.Text(115756), AddSublinkWork, ETaskType.任务队列, true);
                if (command != null)
                {
                    TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                    progressBar.ShowDialog(key, aParents, sublink, aCallbackFun);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Opens SublinkAddWindow over the main window for the key and parents.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowSublinkAdd(DBKey key, List<long> aParents)
        {
            InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
            {
                new SublinkAddWindow(key, aParents) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }
        /// <summary>
        /// Sublink work delegate. It completes with true or false from BSublink.Add, or null on
        /// cancel or exception, and calls back with parents or null.
        /// </summary>
        private static void AddSublinkWork(TaskCommand task, params object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(115772));
                    return;
                }
                DBKey key = args[0] as DBKey;
                List<long> parents = args[1] as List<long>;
                MSublink sublink = args[2] as MSublink;
                Action<List<long>> callback = args[3] as Action<List<long>>;
                // Receives the command's task, so the business layer can use it during the add,
                // for example for progress or cancellation.
                bool added = BSublink.Add(task, key, parents, sublink);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (added)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(115780));
                    if (callback != null)
                    {
                        callback(parents);
                    }
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(115788));
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(115796));
            }
        }
        #endregion
        #region 高光线索
        /// <summary>
        /// Adds a highlight via BHighlight, tracked as EDataType.Highlight, then shows the progress
        /// dialog if a command was created.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddHighlight(DBKey key, List<long> aParents, MHighlight highlight, Action<List<long>> aCallbackFun)
        {
            try
            {
                TrackingAdd(EDataType.Highlight);
                TaskCommand command = CommandManager.CreateCommand(key, Obfuscator.Hidden.Text(115804), AddHighlightWork, ETaskType.任务队列, true);
                if (command != null)
                {
                    TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                    progressBar.ShowDialog(key, aParents, highlight, aCallbackFun);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Opens HighlightAddWindow modally for the key and parents.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowHighlightAdd(DBKey key, List<long> aParents)
        {
            InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
            {
                new HighlightAddWindow(key, aParents) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }
        /// <summary>
        /// Highlight work delegate. The displays refresh after BHighlight.Add regardless of its
        /// result, then the task completes and the callback runs.
        /// </summary>
        private static void AddHighlightWork(TaskCommand task, params object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(115820));
                    return;
                }
                DBKey key = args[0] as DBKey;
                List<long> parents = args[1] as List<long>;
                MHighlight highlight = args[2] as MHighlight;
                Action<List<long>> callback = args[3] as Action<List<long>>;
                bool added = BHighlight.Add(task, key, parents, highlight);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (added)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(115828));
                    if (callback != null)
                    {
                        callback(parents);
                    }
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(115836));
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(115844));
            }
        }
        #endregion
        #region 高级CSS
        /// <summary>
        /// Adds a senior CSS entity via BSeniorCss. Tracking, command creation and dialog follow
        /// the common pattern.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddSeniorCss(DBKey key, List<long> aParents, MSeniorCss seniorCss, Action<List<long>> aCallbackFun)
        {
            try
            {
                TrackingAdd(EDataType.SeniorCss);
                TaskCommand command = CommandManager.CreateCommand(key, Obfuscator.Hidden.Text(115852), AddSeniorCssWork, ETaskType.任务队列, true);
                if (command != null)
                {
                    TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                    progressBar.ShowDialog(key, aParents, seniorCss, aCallbackFun);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Opens SeniorCssAddWindow for the key and parents, centered on the main window.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowSeniorCssAdd(DBKey key, List<long> aParents)
        {
            InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
            {
                new SeniorCssAddWindow(key, aParents) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }
        /// <summary>
        /// Senior CSS work delegate. Index reads match AddSeniorCss's ShowDialog order: key,
        /// parents, model, callback.
        /// </summary>
        private static void AddSeniorCssWork(TaskCommand task, params object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(115868));
                    return;
                }
                DBKey key = args[0] as DBKey;
                List<long> parents = args[1] as List<long>;
                MSeniorCss seniorCss = args[2] as MSeniorCss;
                Action<List<long>> callback = args[3] as Action<List<long>>;
                // A false result completes the task with false and sends null to the callback. An
                // exception instead completes with null and sends nothing.
                bool added = BSeniorCss.Add(task, key, parents, seniorCss);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (added)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(115876));
                    if (callback != null)
                    {
                        callback(parents);
                    }
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(115884));
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(115892));
            }
        }
        #endregion
        #region 高级安卓
        /// <summary>
        /// Adds a senior Android entity via BSeniorAndroid, tracked as EDataType.SeniorAndroid.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddSeniorAndroid(DBKey key, List<long> aParents, MSeniorAndroid seniorAndroid, Action<List<long>> aCallbackFun)
        {
            try
            {
                TrackingAdd(EDataType.SeniorAndroid);
                TaskCommand command = CommandManager.CreateCommand(key, Obfuscator.Hidden.Text(115900), AddSeniorAndroidWork, ETaskType.任务队列, true);
                if (command != null)
                {
                    TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                    progressBar.ShowDialog(key, aParents, seniorAndroid, aCallbackFun);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Opens SeniorAndroidAddWindow modally over the main window.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowSeniorAndroidAdd(DBKey key, List<long> aParents)
        {
            InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
            {
                new SeniorAndroidAddWindow(key, aParents) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }
        /// <summary>
        /// Senior Android work delegate. It follows the shared cancel, add, refresh, complete and
        /// callback order.
        /// </summary>
        private static void AddSeniorAndroidWork(TaskCommand task, params object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(115916));
                    return;
                }
                DBKey key = args[0] as DBKey;
                List<long> parents = args[1] as List<long>;
                MSeniorAndroid seniorAndroid = args[2] as MSeniorAndroid;
                Action<List<long>> callback = args[3] as Action<List<long>>;
                bool added = BSeniorAndroid.Add(task, key, parents, seniorAndroid);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (added)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(115924));
                    if (callback != null)
                    {
                        // Success reports the caller's parents list unchanged, apart from anything
                        // BSeniorAndroid.Add did to that same instance.
                        callback(parents);
                    }
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(115932));
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(115940));
            }
        }
        #endregion
        #region 高级substibk
        /// <summary>
        /// Adds a senior image link via BSeniorImgLink, tracked as EDataType.SeniorImgLink.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddSeniorImgLink(DBKey key, List<long> aParents, MSeniorImgLink seniorImgLink, Action<List<long>> aCallbackFun)
        {
            try
            {
                TrackingAdd(EDataType.SeniorImgLink);
                TaskCommand command = CommandManager.CreateCommand(key, Obfuscator.Hidden.Text(115948), AddSeniorImgLinkWork, ETaskType.任务队列, true);
                if (command != null)
                {
                    TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                    progressBar.ShowDialog(key, aParents, seniorImgLink, aCallbackFun);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Opens SeniorImgLinkAddWindow for the key and parents through InvokeHelper.Invoke.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowSeniorImgLinkAdd(DBKey key, List<long> aParents)
        {
            InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
            {
                new SeniorImgLinkAddWindow(key, aParents) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }
        /// <summary>
        /// Senior image link work delegate. If args[2] is not an MSeniorImgLink, the cast yields
        /// null and that null is what BSeniorImgLink.Add receives.
        /// </summary>
        private static void AddSeniorImgLinkWork(TaskCommand task, params object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(115964));
                    return;
                }
                DBKey key = args[0] as DBKey;
                List<long> parents = args[1] as List<long>;
                MSeniorImgLink seniorImgLink = args[2] as MSeniorImgLink;
                Action<List<long>> callback = args[3] as Action<List<long>>;
                bool added = BSeniorImgLink.Add(task, key, parents, seniorImgLink);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (added)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(115972));
                    if (callback != null)
                    {
                        callback(parents);
                    }
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(115980));
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(115988));
            }
        }
        #endregion
        #region 高级黄金线索
        /// <summary>
        /// Adds a senior golden entity via BSeniorGolden, tracked as EDataType.SeniorGolden.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddSeniorGolden(DBKey key, List<long> aParents, MSeniorGolden seniorGolden, Action<List<long>> aCallbackFun)
        {
            try
            {
                TrackingAdd(EDataType.SeniorGolden);
                TaskCommand command = CommandManager.CreateCommand(key, Obfuscator.Hidden.Text(115996), AddSeniorGoldenWork, ETaskType.任务队列, true);
                if (command != null)
                {
                    TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                    progressBar.ShowDialog(key, aParents, seniorGolden, aCallbackFun);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Opens SeniorGoldenAddWindow modally for the key and parents.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowSeniorGoldenAdd(DBKey key, List<long> aParents)
        {
            InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
            {
                new SeniorGoldenAddWindow(key, aParents) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }
        /// <summary>
        /// Senior golden work delegate. It completes with true, false or null and calls back with
        /// parents, null, or not at all.
        /// </summary>
        private static void AddSeniorGoldenWork(TaskCommand task, params object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(116012));
                    return;
                }
                DBKey key = args[0] as DBKey;
                List<long> parents = args[1] as List<long>;
                MSeniorGolden seniorGolden = args[2] as MSeniorGolden;
                Action<List<long>> callback = args[3] as Action<List<long>>;
                bool added = BSeniorGolden.Add(task, key, parents, seniorGolden);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (added)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(116020));
                    if (callback != null)
                    {
                        callback(parents);
                    }
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(116028));
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(116036));
            }
        }
        #endregion
        #region 高级并列安卓
        /// <summary>
        /// Adds a senior Android multi entity via BSeniorAndroidMulti, with its own tracking type
        /// and work delegate.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddSeniorAndroidMulti(DBKey key, List<long> aParents, MSeniorAndroidMulti seniorAndroidMulti, Action<List<long>> aCallbackFun)
        {
            try
            {
                TrackingAdd(EDataType.SeniorAndroidMulti);
                TaskCommand command = CommandManager.CreateCommand(key, Obfuscator.Hidden.Text(116044), AddSeniorAndroidMultiWork, ETaskType.任务队列, true);
                if (command != null)
                {
                    TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                    progressBar.ShowDialog(key, aParents, seniorAndroidMulti, aCallbackFun);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Opens SeniorAndroidMultiAddWindow centered on the main window.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowSeniorAndroidMultiAdd(DBKey key, List<long> aParents)
        {
            InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
            {
                new SeniorAndroidMultiAddWindow(key, aParents) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }
        /// <summary>
        /// Senior Android multi work delegate. Argument positions 0 to 3 mirror
        /// AddSeniorAndroidMulti's ShowDialog call.
        /// </summary>
        private static void AddSeniorAndroidMultiWork(TaskCommand task, params object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(116060));
                    return;
                }
                DBKey key = args[0] as DBKey;
                List<long> parents = args[1] as List<long>;
                MSeniorAndroidMulti seniorAndroidMulti = args[2] as MSeniorAndroidMulti;
                Action<List<long>> callback = args[3] as Action<List<long>>;
                bool added = BSeniorAndroidMulti.Add(task, key, parents, seniorAndroidMulti);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (added)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(116068));
                    if (callback != null)
                    {
                        callback(parents);
                    }
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(116076));
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(116084));
            }
        }
        #endregion
        #region 高级并列窗口
        /// <summary>
        /// Adds a senior booth via BSeniorBooth, tracked as EDataType.SeniorBooth.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddSeniorBooth(DBKey key, List<long> aParents, MSeniorBooth seniorBooth, Action<List<long>> aCallbackFun)
        {
            try
            {
                TrackingAdd(EDataType.SeniorBooth);
                TaskCommand command = CommandManager.CreateCommand(key, Obfuscator.Hidden.Text(116092), AddSeniorBoothWork, ETaskType.任务队列, true);
                if (command != null)
                {
                    TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                    progressBar.ShowDialog(key, aParents, seniorBooth, aCallbackFun);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Opens SeniorBoothAddWindow modally for the key and parents.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowSeniorBoothAdd(DBKey key, List<long> aParents)
        {
            InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
            {
                new SeniorBoothAddWindow(key, aParents) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }
        /// <summary>
        /// Senior booth work delegate. Both displays refresh before completion whether
        /// BSeniorBooth.Add succeeds or fails.
        /// </summary>
        private static void AddSeniorBoothWork(TaskCommand task, params object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(116108));
                    return;
                }
                DBKey key = args[0] as DBKey;
                List<long> parents = args[1] as List<long>;
                MSeniorBooth seniorBooth = args[2] as MSeniorBooth;
                Action<List<long>> callback = args[3] as Action<List<long>>;
                bool added = BSeniorBooth.Add(task, key, parents, seniorBooth);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (added)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(116116));
                    if (callback != null)
                    {
                        callback(parents);
                    }
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(116124));
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(116132));
            }
        }
        #endregion
        #region 高级横幅
        /// <summary>
        /// Adds a senior banner via BSeniorBanner, tracked as EDataType.SeniorBanner.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddSeniorBanner(DBKey key, List<long> aParents, MSeniorBanner seniorBanner, Action<List<long>> aCallbackFun)
        {
            try
            {
                TrackingAdd(EDataType.SeniorBanner);
                TaskCommand command = CommandManager.CreateCommand(key, Obfuscator.Hidden.Text(116140), AddSeniorBannerWork, ETaskType.任务队列, true);
                if (command != null)
                {
                    TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                    progressBar.ShowDialog(key, aParents, seniorBanner, aCallbackFun);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Opens SeniorBannerAddWindow for the key and parents over the main window.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowSeniorBannerAdd(DBKey key, List<long> aParents)
        {
            InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
            {
                new SeniorBannerAddWindow(key, aParents) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }
        /// <summary>
        /// Senior banner work delegate. If the callback throws after a successful completion, the
        /// catch completes the task again with null.
        /// </summary>
        private static void AddSeniorBannerWork(TaskCommand task, params object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(116156));
                    return;
                }
                DBKey key = args[0] as DBKey;
                List<long> parents = args[1] as List<long>;
                MSeniorBanner seniorBanner = args[2] as MSeniorBanner;
                Action<List<long>> callback = args[3] as Action<List<long>>;
                bool added = BSeniorBanner.Add(task, key, parents, seniorBanner);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (added)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(116164));
                    if (callback != null)
                    {
                        callback(parents);
                    }
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(116172));
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(116180));
            }
        }
        #endregion
        #region 高级预约
        /// <summary>
        /// Adds a senior booking via BSeniorBooking, tracked as EDataType.SeniorBooking.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddSeniorBooking(DBKey key, List<long> aParents, MSeniorBooking seniorBooking, Action<List<long>> aCallbackFun)
        {
            try
            {
                TrackingAdd(EDataType.SeniorBooking);
                TaskCommand command = CommandManager.CreateCommand(key, Obfuscator.Hidden.Text(116188), AddSeniorBookingWork, ETaskType.任务队列, true);
                if (command != null)
                {
                    TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                    progressBar.ShowDialog(key, aParents, seniorBooking, aCallbackFun);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Opens SeniorBookingAddWindow modally through InvokeHelper.Invoke.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowSeniorBookingAdd(DBKey key, List<long> aParents)
        {
            InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
            {
                new SeniorBookingAddWindow(key, aParents) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }
        /// <summary>
        /// Senior booking work delegate. Cancellation before the add completes with null and skips
        /// the callback.
        /// </summary>
        private static void AddSeniorBookingWork(TaskCommand task, params object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(116204));
                    return;
                }
                DBKey key = args[0] as DBKey;
                List<long> parents = args[1] as List<long>;
                MSeniorBooking seniorBooking = args[2] as MSeniorBooking;
                Action<List<long>> callback = args[3] as Action<List<long>>;
                bool added = BSeniorBooking.Add(task, key, parents, seniorBooking);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (added)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(116212));
                    if (callback != null)
                    {
                        callback(parents);
                    }
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(116220));
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(116228));
            }
        }
        #endregion
        #region 高级详情
        /// <summary>
        /// Adds a senior detail via BSeniorDetail, tracked as EDataType.SeniorDetail.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddSeniorDetail(DBKey key, List<long> aParents, MSeniorDetail seniorDetail, Action<List<long>> aCallbackFun)
        {
            try
            {
                TrackingAdd(EDataType.SeniorDetail);
                TaskCommand command = CommandManager.CreateCommand(key, Obfuscator.Hidden.Text(116236), AddSeniorDetailWork, ETaskType.任务队列, true);
                if (command != null)
                {
                    TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                    progressBar.ShowDialog(key, aParents, seniorDetail, aCallbackFun);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Opens SeniorDetailAddWindow for the key and parents.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowSeniorDetailAdd(DBKey key, List<long> aParents)
        {
            InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
            {
                new SeniorDetailAddWindow(key, aParents) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }
        /// <summary>
        /// Senior detail work delegate. It reads key, parents, model and callback by position, then
        /// follows the shared add, refresh and complete order.
        /// </summary>
        private static void AddSeniorDetailWork(TaskCommand task, params object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(116252));
                    return;
                }
                DBKey key = args[0] as DBKey;
                List<long> parents = args[1] as List<long>;
                MSeniorDetail seniorDetail = args[2] as MSeniorDetail;
                Action<List<long>> callback = args[3] as Action<List<long>>;
                bool added = BSeniorDetail.Add(task, key, parents, seniorDetail);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (added)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(116260));
                    if (callback != null)
                    {
                        callback(parents);
                    }
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(116268));
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(116276));
            }
        }
        #endregion
        #region 高级IOS
        /// <summary>
        /// Adds a senior iOS entity via BSeniorIos, tracked as EDataType.SeniorIos.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddSeniorIos(DBKey key, List<long> aParents, MSeniorIos seniorIos, Action<List<long>> aCallbackFun)
        {
            try
            {
                TrackingAdd(EDataType.SeniorIos);
                TaskCommand command = CommandManager.CreateCommand(key, Obfuscator.Hidden.Text(116284), AddSeniorIosWork, ETaskType.任务队列, true);
                if (command != null)
                {
                    TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                    progressBar.ShowDialog(key, aParents, seniorIos, aCallbackFun);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Opens SeniorIosAddWindow modally, centered on the main window.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowSeniorIosAdd(DBKey key, List<long> aParents)
        {
            InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
            {
                new SeniorIosAddWindow(key, aParents) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }
        /// <summary>
        /// Senior iOS work delegate. A false result from BSeniorIos.Add completes with false and
        /// calls back with null.
        /// </summary>
        private static void AddSeniorIosWork(TaskCommand task, params object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(116300));
                    return;
                }
                DBKey key = args[0] as DBKey;
                List<long> parents = args[1] as List<long>;
                MSeniorIos seniorIos = args[2] as MSeniorIos;
                Action<List<long>> callback = args[3] as Action<List<long>>;
                bool added = BSeniorIos.Add(task, key, parents, seniorIos);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (added)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(116308));
                    if (callback != null)
                    {
                        callback(parents);
                    }
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(116316));
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(116324));
            }
        }
        #endregion
        #region 高级IOS并列
        /// <summary>
        /// Adds a senior iOS multi entity via BSeniorIosMulti, tracked as EDataType.SeniorIosMulti.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddSeniorIosMulti(DBKey key, List<long> aParents, MSeniorIosMulti seniorIosMulti, Action<List<long>> aCallbackFun)
        {
            try
            {
                TrackingAdd(EDataType.SeniorIosMulti);
                TaskCommand command = CommandManager.CreateCommand(key, Obfuscator.Hidden.Text(116332), AddSeniorIosMultiWork, ETaskType.任务队列, true);
                if (command != null)
                {
                    TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                    progressBar.ShowDialog(key, aParents, seniorIosMulti, aCallbackFun);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Opens SeniorIosMultiAddWindow for the key and parents.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowSeniorIosMultiAdd(DBKey key, List<long> aParents)
        {
            InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
            {
                new SeniorIosMultiAddWindow(key, aParents) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }
        /// <summary>
        /// Senior iOS multi work delegate, matching AddSeniorIosMulti's argument order.
        /// </summary>
        private static void AddSeniorIosMultiWork(TaskCommand task, params object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(116348));
                    return;
                }
                DBKey key = args[0] as DBKey;
                List<long> parents = args[1] as List<long>;
                MSeniorIosMulti seniorIosMulti = args[2] as MSeniorIosMulti;
                Action<List<long>> callback = args[3] as Action<List<long>>;
                bool added = BSeniorIosMulti.Add(task, key, parents, seniorIosMulti);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (added)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(116356));
                    if (callback != null)
                    {
                        callback(parents);
                    }
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(116364));
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                task.Complate(null, null, Obfuscator.Hidden.Text(116372));
            }
        }
        #endregion
        #region 高级猎人
        /// <summary>
        /// Adds a senior hunter through AddSeniorHunterWork and BSeniorHunter. The launch flow and
        /// swallowed launch errors are the same as for the other kinds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddSeniorHunter(DBKey key, List<long> aParents, MSeniorHunter seniorHunter, Action<List<long>> aCallbackFun)
        {
            try
            {
                TrackingAdd(EDataType.SeniorGolden);
                TaskCommand command = CommandManager.CreateCommand(key, Obfuscator.Hidden.Text(116380), AddSeniorHunterWork, ETaskType.任务队列, true);
                if (command != null)
                {
                    TaskProgressBar progressBar = new TaskProgressBar(command, true, false, false);
                    progressBar.ShowDialog(key, aParents, seniorHunter, aCallbackFun);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Opens SeniorHunterAddWindow modally over the main window for the key and parents.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowSeniorHunterAdd(DBKey key, List<long> aParents)
        {
            InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() =>
            {
                new SeniorHunterAddWindow(key, aParents) { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }
        /// <summary>
        /// Senior hunter work delegate. It completes with true, false or null and calls back with
        /// the parents list or null, like the other parent-based kinds.
        /// </summary>
        private static void AddSeniorHunterWork(TaskCommand task, params object[] args)
        {
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(116396));
                    return;
                }
                DBKey key = args[0] as DBKey;
                List<long> parents = args[1] as List<long>;
                MSeniorHunter seniorHunter = args[2] as MSeniorHunter;
                Action<List<long>> callback = args[3] as Action<List<long>>;
                // BSeniorHunter.Add result picks the branch. The refreshes below run for both
                // outcomes.
                bool added = BSeniorHunter.Add(task, key, parents, seniorHunter);
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);
                if (added)
                {
                    task.Complate(true, null, Obfuscator.Hidden.Text(116404));
                    if (callback != null)
                    {
                        callback(parents);
                    }
                }
                else
                {
                    task.Complate(false, null, Obfuscator.Hidden.Text(116412));
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Any failure here still completes the task with null, so the progress dialog is
                // not left waiting, though the callback is not informed.
                task.Complate(null, null, Obfuscator.Hidden.Text(116420));
            }
        }
        #endregion
    }
}
