namespace SelbeRio.Events
{
    public enum MouseEventType
    {
        CLICK,
        OVER,
        EXIT
    }
}
