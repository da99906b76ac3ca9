/*
 * Holds a document's lock state: signature type, free flag, lock time, system time and a
 * time-release flag.
 */
using System;

namespace FirmaDigital.Models.JsonConsult.doc
{
    internal class DocEstatusBloqueo
    {
        public int IdDocumento { get; set; }
        public int IdTipoFirma { get; set; }
        public bool DocLibre { get; set; }
        public DateTime FechaBloqueo { get; set; }
        public DateTime FechaSistema { get; set; }
        public bool LiberarPorTiempo { get; set; }
    }
}
