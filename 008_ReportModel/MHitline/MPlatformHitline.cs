namespace Report.Model.MHitline
{
    /// <summary> Row of a hitline report (PlatformHitline). </summary>
    public class MPlatformHitline
    {
    }
}
