using System.Collections.Generic;
using System.Linq;
using Editor.Application.CustomControls.CustomTreeView;
using Editor.Domain.CommEnum;
using Xunit;

namespace System.Windows.Controls
{
    // TreeView.cs names this WPF namespace without using a type from it.
}

namespace Editor.Application
{
    /// <summary> Stands in for the WPF application: the tree's loads stop once it closes. </summary>
    internal static class App
    {
        public static bool IsClosing = false;
    }
}

namespace Editor.Tests.Ui
{
    /// <summary> The account tree's index, driven as TreeViewHelper drives it on loading an account. </summary>
    public class TreeViewTests
    {
        private static TreeViewIndexData Data(long aUuid, EDataType aType)
        {
            return new TreeViewIndexData { UUID = aUuid, ID = aUuid, Name = aType + " " + aUuid, ItemType = aType };
        }

        private static List<long> Rows(TreeViewIndex aIndex)
        {
            return aIndex.GetRange(0, aIndex.Count - 1).Select(n => n.Data.UUID).ToList();
        }

        [Fact]
        public void TheAccountRowOpensOnItsPlansAndAPlanOnItsGroups()
        {
            var lIndex = new TreeViewIndex(TreeViewSelectType.Single);
            lIndex.AddRoot(Data(-1, EDataType.Account));
            lIndex.ExpandChanged(-1);
            lIndex.AddChilds(-1, new List<TreeViewIndexData> { Data(1, EDataType.Plan), Data(2, EDataType.Plan), Data(3, EDataType.Plan) });
            lIndex.AddChilds(1, new List<TreeViewIndexData> { Data(11, EDataType.Group), Data(12, EDataType.Group) });
            lIndex.AddChilds(2, new List<TreeViewIndexData> { Data(21, EDataType.Group) });
            Assert.Equal(new List<long> { -1, 1, 2, 3 }, Rows(lIndex));

            lIndex.ExpandChanged(1);
            Assert.Equal(new List<long> { -1, 1, 11, 12, 2, 3 }, Rows(lIndex));

            lIndex.Remove(1);
            Assert.Equal(new List<long> { -1, 2, 3 }, Rows(lIndex));
            Assert.Null(lIndex.GetNodeFromIndex(11));

            // The last plan goes while the plan before it is open: the account's last child is now that plan, not its
            // group, so the rows read back from the end (GetAt, GetRange past the middle) are right once the account reopens.
            lIndex.ExpandChanged(2);
            lIndex.Remove(3);
            lIndex.ExpandChanged(-1);
            lIndex.ExpandChanged(-1);
            Assert.Equal(new List<long> { -1, 2 }, Rows(lIndex));
            Assert.Equal(2, lIndex.GetAt(lIndex.Count - 1).Data.UUID);
        }
    }
}
