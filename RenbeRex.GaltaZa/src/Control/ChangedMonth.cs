/*
 * Delegate for handlers that receive a DateTime and an untyped datasource object.
 */
using System;

namespace RenbeRex.GaltaZa.Control
{
    public delegate void ChangedMonthevent(DateTime day,object datasource);
}
