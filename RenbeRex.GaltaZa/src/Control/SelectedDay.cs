/*
 * Delegate taking one DateTime; dateChanged has the same signature, but the two delegate types are
 * distinct and not implicitly convertible.
 */
using System;

namespace RenbeRex.GaltaZa.Control
{
    public delegate void SelectedDay(DateTime day);
}
