namespace RenbeRex.GaltaZa.BL.Model
{
    /// <summary>
    /// The device's connection state as the platform reports it.
    /// </summary>
    public class NetworkInfo
    {
        public bool IsConnected { get; set; }
        public bool IsAvailable { get; set; }
        public string ExtraInfo { get; set; }
    }
}
