/*
 * Delegate taking one DateTime; it shares SelectedDay's signature but is a separate type.
 */
using System;

namespace RenbeRex.GaltaZa.Control
{
    public delegate void dateChanged(DateTime day);
}
