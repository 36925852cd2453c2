namespace Editor.Domain.Common.TaskQueue
{
    /// <summary> One request put on a LIFO queue; TaskCancel turns true once a newer one arrives. </summary>
    public class LIFOTaskState
    {
        public LIFOTaskState(params object[] aTaskParam)
        {
            TaskParam = aTaskParam;
        }

        public object[] TaskParam { get; private set; }

        public bool TaskCancel { get; set; }
    }
}
