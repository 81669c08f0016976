/*
 * Delegate for handlers that receive a registrationId string and return nothing.
 */
namespace RenbeRex.GaltaZa.MasterDetail
{
    public delegate void Notifications(string registrationId);
}
