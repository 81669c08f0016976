/*
 * Contract exposing a settable ModalPage reference and a parameterless OnInit method for
 * implementers.
 */
using RenbeRex.GaltaZa.Pages;

namespace RenbeRex.GaltaZa.Base
{
    public interface IPageModal
    {
        ModalPage pageModalBase { get; set; }
        void OnInit();
    }
}
