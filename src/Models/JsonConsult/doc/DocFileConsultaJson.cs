/*
 * Pairs a file name with its raw byte content.
 */
namespace FirmaDigital.Models.JsonConsult.doc
{
    internal class DocFileConsultaJson
    {
        public string Nombre { get; set; }
        public byte[] Archivo { get; set; }
    }
}
