/*
 * Holds a service reply as raw JSON text, a status string and error text.
 */
namespace FirmaDigital.Models.JsonConsult
{
    internal class RespuestaServiceCertificado {
        public string Json { get; set; }
        public string Estatus { get; set; }
        public string Error { get; set; }
    }
}
