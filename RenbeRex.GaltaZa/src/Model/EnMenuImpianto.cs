/*
 * Twelve-member enum from PostIt 0 to FermoImpianto 11; shared names such as Tempi carry different
 * numbers than in EnMenuChiamata.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnMenuImpianto
    {
        PostIt,
        DatiTecnici,
        Mappa,
        PreventiviOrdini,
        StoricoInterventi,
        DatiUltimaVisitaIspettiva,
        ScritturaNFC,
        Tempi,
        AnagraficaCliente,
        AnagraficaImpianto,
        ImpiantiVicini,
        FermoImpianto
    }
}
