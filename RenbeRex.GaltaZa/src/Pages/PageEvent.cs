/*
 * Delegate for handlers that receive an untyped param, a saved flag and an Action callback.
 */
using System;

namespace RenbeRex.GaltaZa.Pages
{
    public delegate void PageEvent(object param, bool saved, Action callback);
}
