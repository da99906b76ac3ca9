/*
 * Holds three application credential strings, named like the certificate upload form fields.
 */
namespace FirmaDigital.Models.JsonConsult.cer
{
    class Credenciales
    {
        public string nombreAplicacion  { get; set; }
        public string claveAplicacion   { get; set; }
        public string contraseniaAplicacion { get; set; }
    }
}
