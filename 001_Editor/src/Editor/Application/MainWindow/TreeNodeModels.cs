using Editor.Domain.CommEnum;

namespace Editor.Application.MainWindow
{
    /// <summary> A tree node's new name. </summary>
    public class TreeUpdateNameModel
    {
        public long Index { get; set; }
        public string Name { get; set; }
    }

    /// <summary> A tree node's new pause state. </summary>
    public class TreeUpdatePauseModel
    {
        public long Index { get; set; }
        public EPause Pause { get; set; }
    }

    /// <summary> A node to add under ParentIndex. </summary>
    public class TreeFactoryAddModel
    {
        public long ParentIndex { get; set; }
        public EDataType ItemType { get; set; }
        public long UUID { get; set; }
        public long ID { get; set; }
        public string Name { get; set; }
        public EPause Pause { get; set; }
    }
}
