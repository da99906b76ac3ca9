/*
 * Holds a signer's identifiers (employee id and number, RFC, principal name) and the certificate
 * validity range.
 */
using System;

namespace FirmaDigital.Models.JsonConsult.fir
{
    public class FirmanteJson
    {
        /// <summary>
        /// Nullable, so the signer can be given by the other identifiers alone.
        /// </summary>
        public int? EmployeeId { get; set; }
        public string EmployeeNumber { get; set; }
        public string RFC { get; set; }
        public string UserPrincipalName { get; set; }
        public DateTime InicioCer { get; set; }
        public DateTime FinCer { get; set; }
    }
}
