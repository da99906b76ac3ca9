/*
 * Holds the name, status id, signature type id, format and creator for a new document record.
 */
namespace FirmaDigital.Models.JsonConsult.doc
{
    internal class DocNuevoJson
    {
        public string Nombre { get; set; }
        public int IdEstatusDoc { get; set; }
        public int IdTipoFirma { get; set; }
        public string Formato { get; set; }
        public string Creador { get; set; }
    }
}
