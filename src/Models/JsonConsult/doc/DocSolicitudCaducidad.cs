/*
 * Holds one expiry request: request id, request and expiry dates, the requesting employee's id and
 * names, and the document's id, name and creator.
 */
using System;

namespace FirmaDigital.Models.JsonConsult.doc
{
    internal class DocSolicitudCaducidad
    {
        public int IdSolicitud { get; set; }
        public DateTime FechaSolicitud { get; set; }
        public DateTime FechaCaducidad { get; set; }
        public int EmployeeId { get; set; }
        public string DisplayName { get; set; }
        public string UserPrincipalName { get; set; }
        public int IdDocumento { get; set; }
        public string Nombre { get; set; }
        public string Creador { get; set; }
    }
}
