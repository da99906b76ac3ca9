/*
 * Holds a signer assignment with optional employee id and order, alternative identifiers, signing
 * state and an optional date range.
 */
using System;

namespace FirmaDigital.Models.JsonConsult.reg
{
    public class RegistroJson {
        /// <summary>
        /// Nullable employee id and order; EmployeeNumber, RFC or UserPrincipalName can identify
        /// the signer instead.
        /// </summary>
        public int? EmployeeId { get; set; }
        public int IdDocumento { get; set; }
        public int? Orden { get; set; }
        public string EmployeeNumber { get; set; }
        public String RFC { get; set; }
        public string UserPrincipalName { get; set; }
        public bool Firmado { get; set; }
        public bool Delegado { get; set; }
        public DateTime? FechaFirmado { get; set; }

        /// <summary>
        /// Optional start and end of a date range, both nullable.
        /// </summary>
        public DateTime? FechaInicio { get; set; }
        public DateTime? FechaFin { get; set; }
}
}
