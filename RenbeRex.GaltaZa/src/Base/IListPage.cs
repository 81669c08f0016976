/*
 * Contract for list pages whose resources are released through Dispose.
 */
namespace RenbeRex.GaltaZa.Base

{
    public interface IListPage
    {
        void Dispose();
    }
}
