using System;
using System.Collections.Generic;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;

namespace Editor.BLL.Factory
{
    /// <summary>
    /// Nodes an account's tree must drop (after an upload deleted their rows), handed together to
    /// whoever shows the tree on Commit.
    /// </summary>
    public class TreeNodeFactory
    {
        public static event Action<DBKey, List<long>> Removed;

        private readonly DBKey mKey;
        private readonly List<long> mRemoved = new List<long>();

        public TreeNodeFactory(DBKey aKey) { mKey = aKey; }

        public void Remove(long aUuid) { mRemoved.Add(aUuid); }

        public void Commit()
        {
            if (mRemoved.Count > 0) Removed?.Invoke(mKey, new List<long>(mRemoved));
            mRemoved.Clear();
        }
    }

    /// <summary> Tree nodes of an account to show as changed, by kind, handed over on Commit. </summary>
    public class TreeEditStatusFactory
    {
        public static event Action<DBKey, Dictionary<EDataType, List<long>>> Edited;

        private readonly DBKey mKey;
        private readonly Dictionary<EDataType, List<long>> mEdited = new Dictionary<EDataType, List<long>>();

        public TreeEditStatusFactory(DBKey aKey) { mKey = aKey; }

        public void Add(EDataType aType, long aUuid) { Add(aType, new List<long> { aUuid }); }

        public void Add(EDataType aType, List<long> aUuids)
        {
            if (!mEdited.ContainsKey(aType)) mEdited[aType] = new List<long>();
            mEdited[aType].AddRange(aUuids);
        }

        public void Commit()
        {
            if (mEdited.Count > 0) Edited?.Invoke(mKey, new Dictionary<EDataType, List<long>>(mEdited));
            mEdited.Clear();
        }
    }
}
