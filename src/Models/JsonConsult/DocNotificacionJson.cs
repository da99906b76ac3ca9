/*
 * Pairs a document id and an integer type with a list of user strings.
 */
using System.Collections.Generic;

namespace FirmaDigital.Models.JsonConsult
{
    internal class DocNotificacionJson
    {
        public int IdDocumento { get; set; }
        public int Tipo { get; set; }
        public List<string> Usuario { get; set; }
        }
}
