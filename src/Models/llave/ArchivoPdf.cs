/*
 * Holds a PDF file's name and path as two plain strings; the parameterless constructor starts both
 * as empty text, while the other stores whatever it is given, null included.
 */
namespace FirmaDigital.Models.llave
{
    class ArchivoPdf
    {
        private string nombrePdf;
        private string ruta;

        public ArchivoPdf()
        {
            nombrePdf = string.Empty;
            ruta = string.Empty;
        }
        public ArchivoPdf(string nombrePdf, string ruta)
        {
            this.nombrePdf = nombrePdf;
            this.ruta = ruta;
        }

        public string NombrePdf
        {
            get => nombrePdf;
            set => nombrePdf = value;
        }
        public string Ruta
        {
            get => ruta;
            set =>ruta = value;
        }
    }
}
