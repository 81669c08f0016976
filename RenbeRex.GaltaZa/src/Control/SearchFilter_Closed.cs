/*
 * Delegate for handlers that receive a List of ControlMenu_Filtri items as Source.
 */
using RenbeRex.GaltaZa.BL.Control;
using System.Collections.Generic;

namespace RenbeRex.GaltaZa.Control
{
    public delegate void SearchFilter_Closed(List<ControlMenu_Filtri> Source);
}
