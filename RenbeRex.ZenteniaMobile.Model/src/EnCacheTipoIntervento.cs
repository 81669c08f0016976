/*
 * Names the cached kinds of intervention. Declaration order differs from numeric order, since
 * GiroAutomatico is 3 and GiroDinamico is 2, so compare by value, not position.
 */
namespace RenbeRex.ZenteniaMobile.Model
{
    public enum EnCacheTipoIntervento
    {
        nonValorizzato = 0,


        /// <summary>
        /// 1
        /// </summary>
        VisitaManutenzione = 1,

        /// <summary>
        /// 3
        /// </summary>
        VisitaManutenzione_GiroAutomatico = 3,

        /// <summary>
        /// 2
        /// </summary>
        VisitaManutenzione_GiroDinamico = 2,

        /// <summary>
        /// 4
        /// </summary>
        VisitaIspettiva = 4
    }
}
