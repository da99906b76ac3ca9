/*
 * Shares app-wide session state through static properties. InfoCer is written by UploadCert, and
 * pdfTemporals is null until assigned.
 */
using System.Collections.Generic;

namespace FirmaDigital.Models
{
    public static class VarSession
    {
        public static string InfoCer { get; set; }
        public static string TokenDB { get; set; }
        public static string TokenNotificacion { get; set; }
        public static List<PdfTemporal> pdfTemporals { get; set; }
    }
}
