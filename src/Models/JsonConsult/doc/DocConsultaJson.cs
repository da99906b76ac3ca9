/*
 * Holds an optional document id, a boolean status and a lock timestamp.
 */
using System;

namespace FirmaDigital.Models.JsonConsult.doc
{
    internal class DocConsultaJson
    {
        public int? IdDocumento { get; set; }
        public bool Estatus { get; set; }
        public DateTime Bloqueo { get; set; }
    }
}
