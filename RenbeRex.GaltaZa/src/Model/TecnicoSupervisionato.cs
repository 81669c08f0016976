/*
 * Holds data about a supervised technician: photo bytes, name, call summary, last position, user
 * id, and status as both code and text.
 */
namespace RenbeRex.GaltaZa.Model
{
    public class TecnicoSupervisionato
    {
        public byte[] Immagine { get; set; }
        public string DescrizioneChiamate { get; set; }
        public string Nome { get; set; }
        public string UltimaPosizione { get; set; }
        public string IdUser { get; set; }

        public int idStato { get; set; }

        public string Stato { get; set; }
    }
}
