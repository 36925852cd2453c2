using System.Collections.Generic;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common
{
    /// <summary>
    /// 剪贴板: the editor's one copy/cut record. A copy or cut replaces it; a paste reads it, and
    /// after pasting a cut the caller clears it so the moved rows cannot be pasted again.
    /// </summary>
    public static class CopyCutPasteHelper
    {
        private static readonly object mLock = new object();
        private static CopyCutPasteModel mModel;

        public static void SetData(CopyCutPasteType aEditType, EDataType aDataType, DBKey aKey, List<long> aIndexs)
        {
            lock (mLock)
            {
                mModel = new CopyCutPasteModel
                {
                    EditType = aEditType,
                    DataType = aDataType,
                    Key = aKey,
                    Indexs = aIndexs == null ? new List<long>() : new List<long>(aIndexs)
                };
            }
        }

        /// <summary> The record, or null when nothing was copied or cut. </summary>
        public static CopyCutPasteModel GetModel()
        {
            lock (mLock)
            {
                return mModel;
            }
        }

        public static void Clear()
        {
            lock (mLock)
            {
                mModel = null;
            }
        }
    }
}
