/*
 * Carries an employee id, a document id and notes text.
 */
namespace FirmaDigital.Models.JsonConsult.doc
{
    internal class DocCaducidadJson
    {
        public int EmployeeId { get; set; }
        public int IdDocumento { get; set; }
        public string Notas { get; set; }
    }
}
