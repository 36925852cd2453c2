/*
 * Starts at most one background refresh per account ID at a time. The public entry points record a
 * Run status in a shared static dictionary under a lock, then queue the private worker on the
 * thread pool. The worker sets that status to End when it finishes, whether or not it succeeded.
 * It checks the account's login, then either marks the account's online status unknown or reloads
 * its info and edit data.
 */
using Editor.BLL;
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Editor.Application.Manager
{
    public class AccountInfoManager
    {
        /// <summary>
        /// Holds the task status for each account ID, read and written only inside a lock on this
        /// dictionary, so the presence check and the Run write happen as one step.
        /// </summary>
        static ConcurrentDictionary<long, Editor.Domain.CommEnum.ETaskStatus> m_TaskStatusCD;

        static AccountInfoManager()
        {
            m_TaskStatusCD = new ConcurrentDictionary<long, Domain.CommEnum.ETaskStatus>();
        }

        /// <summary>
        /// Without aForce, any ID already present returns at once, even after End; with aForce, it
        /// reruns only when the status is End. For example, with two calls for ID 5, the first
        /// queues work and the second returns while the status is Run.
        /// </summary>
        public static void ToGetInfo(long aAccountID,bool aForce = false)
        {
            try
            {

                lock (m_TaskStatusCD)
                {
                    if (m_TaskStatusCD.ContainsKey(aAccountID))
                    {
                        if (aForce == false)
                            return;
                        else
                        {
                            if (m_TaskStatusCD[aAccountID] != Domain.CommEnum.ETaskStatus.End)
                                return;
                        }
                    }
                    m_TaskStatusCD[aAccountID] = Domain.CommEnum.ETaskStatus.Run;
                }
                // ToGetInfo(aAccountID) binds to the private one-parameter overload, because C#
                // prefers it over the overload that needs a default argument.
                ThreadPool.QueueUserWorkItem((o) =>
                {
                    ToGetInfo(aAccountID);
                });
            }
            catch(Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        public static void ToGetInfo(Domain.Common.DBKey aKey, bool aForce = false)
        {
            try
            {
                if (aKey == null)
                    return;
                ToGetInfo(Pro.Common.MyConvert.ToLong(aKey.Key), aForce);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        private static void ToGetInfo(long a)
        {
            try
            {
                Pro.PlatformShenma.CheckLoginResult arg = Editor.BLL.Factory.AccountManager.CheckClientLoginStatus(a, false);

                Domain.Common.DBKey tKey = new Domain.Common.DBKey();
                tKey.DBType = Domain.CommEnum.EDBType.AccountDB;
                tKey.Key = a.ToString();
                // Only Success and TipInfo count as a usable login here.
                if (arg.ResultType != Pro.PlatformShenma.LoginResultType.Success && arg.ResultType != Pro.PlatformShenma.LoginResultType.TipInfo)
                {
                    MainManager.ToAccountSetStatus(tKey, Domain.CommEnum.EOnlineStatus.Unknow);
                }
                else
                {
                    Editor.BLL.EditorDB.BAccount.GetAccountInfo(a ,true );
                    MainManager.ToAccountLoadEditData(tKey);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                // This runs even after an exception, so a later forced call can start a new
                // refresh.
                lock (m_TaskStatusCD)
                {
                    m_TaskStatusCD[a] = Domain.CommEnum.ETaskStatus.End;
                }
            }
        }
    }
}
