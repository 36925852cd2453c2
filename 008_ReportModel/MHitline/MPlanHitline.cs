namespace Report.Model.MHitline
{
    /// <summary> Row of a hitline report (PlanHitline). </summary>
    public class MPlanHitline
    {
    }
}
