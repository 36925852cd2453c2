namespace Report.Model.MHitline
{
    /// <summary> Row of a hitline report (AccountHitline). </summary>
    public class MAccountHitline
    {
    }
}
