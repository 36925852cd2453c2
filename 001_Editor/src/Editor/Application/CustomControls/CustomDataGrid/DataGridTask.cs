/*
 * Runs grid index queries on a single background thread fed by a blocking queue, keeping only the
 * newest request. AddTask and ClearTask both bump a shared tag; a queued or running query compares
 * its own tag with the current one and stops once they differ. A current query first calls
 * TaskClearIndex, then calls TaskReadIndex with each row's key and false, and at the end calls
 * TaskReadIndex(-1, true). All three callbacks run on the worker thread, not on the caller's.
 */
using System;
using System.Linq;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Pro.Common;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Threading;
using System.Data.Common;


namespace Editor.Application.CustomControls.CustomDataGrid
{
    public class DataGridTask
    {

        /// <summary>
        /// Filled by AddTask and drained only by the thread started in the constructor.
        /// </summary>
        BlockingCollection<DataGridTaskItem> mQueue;
        /// <summary>
        /// Generation counter: a request is current only while its Tag equals this value.
        /// </summary>
        private int mTaskTag = 0;

        Thread mThread;

        public DataGridTask()
        {

            
            this.mQueue = new BlockingCollection<DataGridTaskItem>();


            if (mThread == null)
            {
                // The thread is marked as a background thread, so it does not keep the process
                // alive; it loops for as long as the process runs.
                mThread = new Thread(RunQueue);
                mThread.IsBackground = true;
                mThread.Start();
            }
        }

        private void RunQueue()
        {
            while (true)
            {
                try
                {
                    var data = this.mQueue.Take();

                    // If more requests are already waiting, this one is dropped without running,
                    // so a burst of AddTask calls executes only the last one.
                    if (this.mQueue.Count != 0)
                    {
                        continue;
                    }

                    this.ExecuteQuery(data);

                }
                catch (Exception e)
                {
                    // The error is logged and the loop goes on to take the next item.
                    LogHelper.Log.Print.Error(e);
                }
            }
        }

        public void AddTask(DBKey aKey, DbCommand comm)
        {
            // Bumping the tag first makes any earlier request stale, whether it is still queued or
            // already reading.
            this.mTaskTag++;
            DataGridTaskItem control= new DataGridTaskItem();

            control.SetCommand(comm);
            control.Key = aKey;
            control.Tag = this.mTaskTag;

            this.mQueue.Add(control);

        }

        public void ClearTask()
        {
            try
            {
                // Only invalidates: queued items stay in the queue but are skipped when their tag
                // no longer matches, and a running read stops at its next check.
                this.mTaskTag++;

            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error("DataGridTask ClearTask:" ,e);
            }

        }


        /// <summary>
        /// 正式的查询
        /// </summary>
        /// <param name="data"></param>
        private void ExecuteQuery(Object data)
        {
            try
            {
                // Pauses 100 ms before the tag check, so an AddTask or ClearTask call made during
                // the pause makes this request stale before its command runs.
                Thread.Sleep(100);

                DataGridTaskItem c = data as DataGridTaskItem;

                if (c.Tag != this.mTaskTag)
                {
                    return;
                }

                // The command is kept in a field, and its reader is disposed by the using block.
                this.mCommand = c.GetCommand();

                using (DbDataReader sReader = this.mCommand.ExecuteReader())
                {
                    if (sReader != null && c.Tag == this.mTaskTag)
                    {
                        try
                        {
                            {

                                if (c.Tag != this.mTaskTag)
                                {
                                    return;

                                }

                                if (sReader != null)
                                {
                                    // Called once before any row is reported, and only while the
                                    // request is still current.
                                    if (this.TaskClearIndex != null)
                                    {
                                        TaskClearIndex();
                                    }


                                    bool isExsitIndex = false;
                                    // Without an index column, every row is reported with key 0.
                                    if (!string.IsNullOrEmpty(this.TaskIndexColumn))
                                    {
                                        isExsitIndex = true;
                                    }

                                    int nn = 0;
                                    while (sReader.Read())
                                    {

                                        nn++;

                                        // DoEventHelper.DoEventPro is called once every
                                        // PerRefreshCount rows during the read, e.g. at rows 500,
                                        // 1000 and so on for a count of 500.
                                        if (nn % EditorConfig.PerRefreshCount == 0)
                                        {
                                            DoEventHelper.DoEventPro();
                                        }

                                        // The tag is checked again for each row, so a newer
                                        // request stops this read partway; rows already reported
                                        // are not taken back.
                                        if (c.Tag != this.mTaskTag)
                                        {
                                            break;

                                        }
                                        Int64 p1 = 0;
                                        if (isExsitIndex)
                                        {
                                            p1 = MyConvert.ToLong(sReader[this.TaskIndexColumn]);
                                        }

                                        Int64 uid = p1;

                                        if (c.Tag != this.mTaskTag)
                                        {
                                            break;

                                        }


                                        if (this.TaskReadIndex != null && c.Tag == this.mTaskTag)
                                        {
                                            TaskReadIndex(uid,false);
                                        }

                                    }

                                }


                            }
                        }
                        catch (Exception e)
                        {
                            LogHelper.Log.Print.Error("OnLoadOne:", e);
                        }
                        finally
                        {
                            // The end signal is sent only if the request is still current,
                            // including after a caught error; a read that was replaced ends
                            // without it.
                            if (c.Tag == this.mTaskTag)
                            {
                                TaskReadIndex(-1L,true);
                            }


                        }

                    }



                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error("Task3:", e);
            }


        }


        private DbCommand mCommand = null;

        public Action TaskClearIndex = null;

        /// <summary>
        /// Receives (row key, false) for each row and (-1, true) once when a current read ends.
        /// </summary>
        public Action<Int64,bool> TaskReadIndex = null;

        /// <summary>
        /// Name of the column read for each row's key; null or empty makes every key 0.
        /// </summary>
        public string TaskIndexColumn = null;
    }






}
