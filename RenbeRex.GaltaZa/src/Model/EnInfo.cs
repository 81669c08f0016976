/*
 * Three-member enum with implicit values RichiestaSupporto 0, SegnalaUnErrore 1 and sitoWeb 2.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnInfo
    {
        RichiestaSupporto,
        SegnalaUnErrore,
        sitoWeb
    }
}
