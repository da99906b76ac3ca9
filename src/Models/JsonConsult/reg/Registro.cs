/*
 * Holds one signer assignment: employee, document, order, signed and delegated flags, and signing
 * time.
 */
using System;

namespace FirmaDigital.Models.JsonConsult.reg
{
    internal class Registro
    {
        public int EmployeeId { get; set; }
        public int IdDocumento { get; set; }
        public int Orden { get; set; }
        public bool Firmado { get; set; }
        public bool Delegado { get; set; }
        /// <summary>
        /// Null when the signer has no signing time.
        /// </summary>
        public DateTime? FechaFirmado { get; set; }
    }
}
