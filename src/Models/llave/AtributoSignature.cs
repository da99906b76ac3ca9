using iText.Kernel.Pdf;
using System;

namespace FirmaDigital.Models.llave
{
    /// <summary>
    /// Signature data read from a PDF signature dictionary, plus the caller-supplied cadena.
    /// </summary>
    class AtributoSignature
    {
        string reason;
        string location;
        string cadena;

        string fechaMov;
        string fechaCreacion;
        DateTime fechaFirma;

        public AtributoSignature()
        {
            reason = String.Empty;
            location = String.Empty;
            cadena = String.Empty;
            fechaMov = String.Empty;
            fechaCreacion = String.Empty;
            fechaFirma = DateTime.Now;
        }
        public AtributoSignature(PdfDictionary pd, String cadena):this()
        {
            // A missing Reason, Location or M stays the empty text from this(); only the date
            // parse is allowed to fail quietly.
            reason = pd.Get(PdfName.Reason)?.ToString() ?? reason;
            location = pd.Get(PdfName.Location)?.ToString() ?? location;
            fechaMov = pd.Get(PdfName.M)?.ToString() ?? fechaMov;
            try { 
                // The M value is expected as "D:yyyyMMddHHmmss" and an offset ("-06'00'",
                // "+00'00'" or "Z"). The text after ':' is cut at the offset; a value that still
                // does not parse leaves FechaFirma at DateTime.Now from this().
                fechaFirma = DateTime.ParseExact(fechaMov.Split(':')[1].Split('-', '+', 'Z')[0].Trim(), "yyyyMMddHHmmss", null);
            }
            catch{
            }
            this.cadena = cadena;
        }
        public String Reason
        {
            get => reason;
            set => reason = value;
        }
        public String Location
        {
            get => location;
            set => location = value;
        }
        public String Cadena
        {
            get => cadena;
            set => cadena = value;
        }
        public String FechaMov
        {
            get => fechaMov;
            set => fechaMov = value;
        }
        public String FechaCreacion
        {
            get => fechaCreacion;
            set => fechaCreacion = value;
        }
        public DateTime FechaFirma
        {
            get => fechaFirma;
            set => fechaFirma = value;
        }
    }
}
