/*
 * Keeps one process-wide registry of TaskCommand objects, keyed by the string form of a DBKey, so
 * that at most one registered command exists per key. CreateCommand returns the command already
 * stored for a key or builds a new one, stores it and subscribes Cmd_CompleteEvent to it. When
 * that command raises CompleteEvent, the handler drops it from mDicCmd, which frees the key for a
 * new command. GetCommand only looks up, and RemoveCommand only cancels an unfinished command, so
 * an entry leaves mDicCmd only through Cmd_CompleteEvent. Every dictionary access runs under
 * mThreadLock, and each failure is logged and reported as null or ignored.
 */
using System;
using System.Collections.Concurrent;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Pro.Common;

namespace Editor.Application.Manager
{
    /// <summary>
    /// 任务委托管理类
    /// </summary>
    public class CommandManager
    {
        #region Start ---> 字段属性
        /// <summary>
        /// 字典
        /// </summary>
        public static ConcurrentDictionary<string, TaskCommand> mDicCmd = new ConcurrentDictionary<string, TaskCommand>();
        /// <summary>
        /// 线程锁
        /// </summary>
        private static object mThreadLock = MyTools.NewGuid();
        #endregion

        /// <summary>
        /// 构建一个委托任务
        /// </summary>
        /// <param name="aKey">键</param>
        /// <param name="aTaskName">委托获取的名字</param>
        /// <param name="aWorkFun">事件</param>
        /// <param name="aTaskType">任务类型</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static TaskCommand CreateCommand(DBKey aKey, 
            string aTaskName, 
            TaskCommand.WorkEventHandler aWorkFun,
            ETaskType aTaskType = ETaskType.KeyWord,
            bool? aIsAutoClose = true
            )
        {
            // Any exception, including one thrown by aKey.ToString() or the TaskCommand
            // constructor, is logged and turned into a null result instead of reaching the caller.
            try
            {
                // A null key returns null silently, while a key whose string form is empty falls
                // through to the error log further down.
                if (aKey == null)
                {
                    return null;
                }
                TaskCommand lRes = null;
                // Commands are identified by aKey.ToString(), so two different DBKey instances
                // with the same text share one entry.
                if (aKey != null && !string.IsNullOrEmpty(aKey.ToString()))
                {
                    // Holding the lock across the check and the insert makes them one step, so two
                    // threads creating the same key at once both receive the same instance.
                    lock (mThreadLock)
                    {
                        if (mDicCmd.ContainsKey(aKey.ToString()))
                        {
                            // For an existing key the stored command is returned as is: this
                            // call's aTaskName, aWorkFun, aTaskType and aIsAutoClose are ignored
                            // and no second handler is attached.
                            return mDicCmd[aKey.ToString()];
                        }
                        lRes = new TaskCommand(aKey, aTaskName, aWorkFun, aTaskType, aIsAutoClose);
                        // This subscription is the only path by which the entry later leaves
                        // mDicCmd; without it the key would stay occupied and later CreateCommand
                        // calls would keep returning the finished command.
                        lRes.CompleteEvent += Cmd_CompleteEvent;
                        mDicCmd[aKey.ToString()] = lRes;
                        return lRes;
                    }
                }
                // Reached only when the key's string form is null or empty; the stack trace is
                // logged so the caller can be found.
                LogHelper.Log.Print.Error("创建指令键错误:" + new System.Diagnostics.StackTrace().ToString());
                return null;
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
                return null;
            }
        }

        /// <summary>
        /// 查询指令
        /// </summary>
        /// <param name="aKey">指令键</param>
        /// <returns>指令</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static TaskCommand GetCommand(DBKey aKey)
        {
            try
            {
                // Null comes back for a null or empty key, for an unregistered key and after an
                // exception, and callers cannot tell these cases apart.
                TaskCommand lRes = null;
                if (aKey != null && !string.IsNullOrEmpty(aKey.ToString()))
                {
                    // The lock keeps this lookup from interleaving with CreateCommand or with
                    // removal in Cmd_CompleteEvent.
                    lock (mThreadLock)
                    {
                        if (mDicCmd.ContainsKey(aKey.ToString()))
                        {
                            lRes = mDicCmd[aKey.ToString()];
                        }
                    }
                }
                return lRes;
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
                return null;
            }
        }

        /// <summary>
        /// 移除指令
        /// </summary>
        /// <param name="aKey">指令键</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void RemoveCommand(DBKey aKey)
        {
            try
            {
                TaskCommand lRes = null;
                if (aKey != null && !string.IsNullOrEmpty(aKey.ToString()))
                {
                    lock (mThreadLock)
                    {
                        // A key that is not registered, for example one already removed on
                        // completion, makes the call a no-op.
                        if (mDicCmd.ContainsKey(aKey.ToString()))
                        {
                            lRes = mDicCmd[aKey.ToString()];
                            // Only an unfinished command is cancelled; the entry itself stays in
                            // mDicCmd here and is dropped only by Cmd_CompleteEvent.
                            if (!lRes.IsComplate)
                            {
                                lRes.Cancel();
                            }
                        }
                    }
                }
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        #region Start ---> 事件
        /// <summary>
        /// 完成事件
        /// </summary>
        /// <param name="aCommand"></param>
        /// <param name="aRes"></param>
        ///  <param name="aWorkMsg"></param>
        ///   <param name="aWorkData"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        private static void Cmd_CompleteEvent(TaskCommand aCommand, bool? aRes, string aWorkMsg, object aWorkData)
        {
            try
            {
                // Only the command's key is used; aRes, aWorkMsg and aWorkData are ignored by this
                // handler.
                if (aCommand != null && aCommand.Key != null && !string.IsNullOrEmpty(aCommand.Key.ToString()))
                {
                    lock (mThreadLock)
                    {
                        if (mDicCmd.ContainsKey(aCommand.Key.ToString()))
                        {
                            TaskCommand lMsgCommand = null;
                            // Removal is by key text, so it takes out whatever command is stored
                            // under that text.
                            mDicCmd.TryRemove(aCommand.Key.ToString(), out lMsgCommand);
                        }
                    }
                }
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }
        #endregion
    }
}
