namespace Editor.Domain.EditorDB
{
    public class MSeniorBooking
    {
    }
}
