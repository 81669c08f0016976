/*
 * Internal and attribute-free, so it is visible only inside this assembly.
 */
namespace RenbeRex.AppMag.Model
{
    internal class AziRisDitta
    {
        public string codDitta { get; set; }
    }
}
