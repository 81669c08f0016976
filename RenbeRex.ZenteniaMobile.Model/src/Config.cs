/*
 * Setting row holding a name and a value, scoped by the ditta field, with no serialization
 * attributes.
 */
using System;

namespace RenbeRex.ZenteniaMobile.Model
{
    public class Config
    {
        public Int32 id { get; set; }
        public String name { get; set; }
        public String value { get; set; }
        public String ditta { get; set; }
    }
}
