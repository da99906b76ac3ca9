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
            // Reason, Location and M are read outside the try, so only the date parse is allowed
            // to fail quietly.
            reason = pd.Get(PdfName.Reason).ToString();
            location = pd.Get(PdfName.Location).ToString();
            fechaMov = pd.Get(PdfName.M).ToString();
            try { 
                // The M value is expected as "D:yyyyMMddHHmmss-…". The text after ':' is cut at
                // '-'. A '+' or 'Z' offset leaves extra characters, the parse fails, and
                // FechaFirma keeps DateTime.Now from this().
                fechaFirma = DateTime.ParseExact(fechaMov.Split(':')[1].Split('-')[0].Trim(), "yyyyMMddHHmmss", null);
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
