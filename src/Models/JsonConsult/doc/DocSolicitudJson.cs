/*
 * Links a request id to a document id and an employee id.
 */
namespace FirmaDigital.Models.JsonConsult.doc
{
    internal class DocSolicitudJson
    {
        public int IdSolicitud { get; set; }
        public int IdDocumento { get; set; }
        public int EmployeeId { get; set; }
    }
}
