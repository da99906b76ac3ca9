/*
 * Describes one temporary PDF by its name, path and directory. All three start as empty strings.
 */
namespace FirmaDigital.Models
{
    public class PdfTemporal
    {
        private string nombre;
        private string ruta;
        private string directorio;

        public PdfTemporal()
        {
            // Strings start empty rather than null, so callers can compare or combine them before
            // any value is set.
            nombre = string.Empty;
            ruta = string.Empty;
            directorio = string.Empty;
        }

        public PdfTemporal(string nombre, string ruta, string directorio)
        : this()
        {
            this.nombre = nombre;
            this.ruta = ruta;
            this.directorio = directorio;
        }

        public string Nombre { get => nombre; set => nombre = value; }
        public string Ruta { get => ruta; set => ruta = value; }
        public string Directorio { get => directorio; set => directorio = value; }
    }
}
