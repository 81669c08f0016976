namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Holder imported with using static by the supervision page; it declares nothing the app uses.
    /// </summary>
    public static class DataContract_WS
    {
    }
}
