namespace Editor.Application.Center
{
    /// <summary> Keys of the senior booking grid's header filters and sorts (the name is the key). </summary>
    public enum FilterColumns
    {
        Name,
        PlacementID,
        PlacementId,
        BookingDate,
        Budget,
        Cost,
        Impression,
        Click,
        Interaction,
        Criteo,
        DspCriteo,
        Platform,
        Brand,
        Product,
        PlacementName,
        Creative,
        Etl,
        Tracking,
        Account,
        SearchCreateTime,
    }
}
