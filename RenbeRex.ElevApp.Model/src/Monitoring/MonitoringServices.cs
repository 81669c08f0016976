/*
 * Empty class with no state and no data contract, only a constructor.
 */
namespace RenbeRex.ElevApp.Model.Monitoring
{
    public class MonitoringServices
    {
        public MonitoringServices()
        {
        }
    }
}
