/*
 * Holds one signing log entry: employee, record, certificate-signature record and signature-type
 * ids, plus notes and the signing time.
 */
using System;

namespace FirmaDigital.Models.JsonConsult
{
    internal class BitacoraFirmaJson
    {
        public int EmployeeId { get; set; }
        public int IdRegistro { get; set; }
        public int IdRegistroCerFirma { get; set; }
        public int IdTipoFirma { get; set; }
        /// <summary>
        /// Nullable, so an entry may carry no document id.
        /// </summary>
        public int? IdDocumento { get; set; }
        public string Notas { get; set; }
        public DateTime FechaFirmado { get; set; }

    }
}
