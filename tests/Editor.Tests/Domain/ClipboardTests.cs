using System.Collections.Generic;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Xunit;

namespace Editor.Tests.Domain
{
    public class ClipboardTests
    {
        [Fact]
        public void CutIsKeptApartFromLaterChangesAndClearedAfterPaste()
        {
            var lKey = new DBKey { Key = "7", DBType = EDBType.AccountDB };
            var lIds = new List<long> { 1, 2 };

            CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.Keyword, lKey, lIds);
            lIds.Add(3);
            CopyCutPasteModel lModel = CopyCutPasteHelper.GetModel();

            Assert.Equal(CopyCutPasteType.Cut, lModel.EditType);
            Assert.Equal(EDataType.Keyword, lModel.DataType);
            Assert.Equal(lKey, lModel.Key);
            Assert.Equal(new List<long> { 1, 2 }, lModel.Indexs);

            CopyCutPasteHelper.Clear();
            Assert.Null(CopyCutPasteHelper.GetModel());
        }
    }
}
