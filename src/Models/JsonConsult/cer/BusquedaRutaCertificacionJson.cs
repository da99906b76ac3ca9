/*
 * Carries a single serial number string as its only payload.
 */
namespace FirmaDigital.Models.JsonConsult.cer
{
    internal class BusquedaRutaCertificacionJson
    {
        public string NumeroSerie { get; set; }
    }
}
