/*
 * Carries one queued query request: the command to run, the key passed to AddTask, and the
 * generation Tag that DataGridTask compares with its current tag to decide whether the request is
 * stale.
 */
using log4net.Repository.Hierarchy;
using Editor.Domain.Common;
using System.Data.Common;

namespace Editor.Application.CustomControls.CustomDataGrid
{
    class DataGridTaskItem
    {
        private int mTag = 0;
        private DbCommand mCommand;
        private DBKey mKey;

        public int Tag
        {
         get
            {
                return mTag;
            }

            set
            {
                mTag = value;
            }
        }

        internal DbCommand GetCommand()
        {
            return mCommand;
        }

        internal void SetCommand(DbCommand a)
        {
            mCommand = a;
        }

        internal DBKey Key
        {
            get
            {
                return mKey;
            }

            set
            {
                mKey = value;
            }
        }
    }
}
