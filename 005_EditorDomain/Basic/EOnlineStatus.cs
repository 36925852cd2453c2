namespace Editor.Domain.CommEnum
{
    /// <summary> The state of a row on the platform; a copy made locally is OnlineAdd until uploaded. </summary>
    public enum EOnlineStatus
    {
        Normal,
        OnlineAdd
    }
}
