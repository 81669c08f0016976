namespace RenbeRex.GaltaZa.BL.Model
{
    public enum EnTipo_PostIt
    {
        Amministratori = 0,
        Impianti = 1
    }
    //Enumeratore utilizzato per visualizzare lo stato dell'intervento (se confermato, non confermato, se da confermare)
    public enum EnConfermaNFC
    {
        Disabilitato = 0,
        Confermato=1,
        SaltoConferma = 2,
        NonConfermato=3,
        DaConfermare=4,
        nothing = 5
    }


        //Enumeratore utilizzato per recuperare la tipologia di lavori (eseguiti, suggeriti, prescritti...)
        public enum EnTipo_InterventiLavori
        {
            LavoriEseguiti_Chiamate = 1,
            LavoriSuggeriti_Chiamate = 2,
            LavoriEseguiti_VisiteManutenzione = 3,
            LavoriSuggeriti_VisiteManutenzione = 4,
            LavoriEseguiti_Riparazioni = 5,
            LavoriPrescritti_VisiteIspettive = 6
        }

    public enum EnArticoloModifica
    {
        Salva=0,
        Elimina=1
    }



    //Tipo di ricerca degli impianti: per indirizzo cerca dal secondo carattere digitato, come le altre ricerche
    public enum EnImpsearch
    {
        perindirizzo = 2
    }

    //Tipo di oggetto scritto su un tag NFC
    public enum EnumTipoOggettoLettoNfc
    {
        Impianto = 0
    }

    //Sezione dei parametri dispositivo, sommata al parametro
    public enum EnDeviceParameterSection
    {
        Misc = 0
    }
}
