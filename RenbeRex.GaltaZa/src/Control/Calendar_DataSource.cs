/*
 * Pairs an optional day with its total as text, which Calendar_Cel_Day converts from minutes to
 * hh:mm.
 */
using System;

namespace RenbeRex.GaltaZa.Control
{
    public class Calendar_DataSource
    {


        public Calendar_DataSource(string totaleOre, DateTime? day)
        {
            this.TotaleOre = totaleOre;
            Giorno = day;
        }
        public DateTime? Giorno { get; set; }

        public string TotaleOre { get; set; }

    }
}
