/*
 * Carries name, email and key strings as search criteria.
 */
namespace FirmaDigital.Models.JsonConsult.fir
{
    internal class BusquedaJson
    {
        public string Nombre { get; set; }
        public string Correo { get; set; }
        public string Clave { get; set; }
    }
}
