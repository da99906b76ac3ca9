using System;

namespace FirmaDigital.Models.JsonConsult.doc
{
    /// <summary>
    /// Document lookup result; IdDocumento is null when no document matched.
    /// </summary>
    internal class DocConsultaJson
    {
        public Nullable<Int32> IdDocumento { get; set; }
        public bool Estatus { get; set; }
        public DateTime Bloqueo { get; set; }
    }
}
