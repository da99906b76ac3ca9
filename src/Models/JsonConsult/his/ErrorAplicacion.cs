/*
 * Holds an error entry: type id, account, status and a JSON text payload.
 */
namespace FirmaDigital.Models.JsonConsult.his
{
    internal class ErrorAplicacion
    {
        public int IdTipo { get; set; }
        public string Cuenta { get; set; }
        public string Estatus { get; set; }
        public string Json { get; set; }

    }
}
