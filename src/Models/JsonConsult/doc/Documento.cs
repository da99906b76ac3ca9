/*
 * Holds a full document record: id, name, format, two separate content byte arrays, creator,
 * creation time, lock fields, status and signature type, each as an id plus a name, and the two
 * count fields.
 */
using System;

namespace FirmaDigital.Models.JsonConsult.doc
{
    internal class Documento
    {
        public int IdDocumento { get; set; }
        public string Nombre { get; set; }
        public string Formato { get; set; }
        /// <summary>
        /// DocumentoNoValido and DocumentoValido are independent byte arrays, and either may be set
        /// without the other.
        /// </summary>
        public byte[] DocumentoNoValido { get; set; }
        public byte[] DocumentoValido { get; set; }
        public string Creador { get; set; }
        public DateTime FechaCreacion { get; set; }
        public bool DocLibre { get; set; }
        public DateTime FechaBloqueo { get; set; }
        public int IdEstatusDoc { get; set; }
        public string NombreEstatusDoc { get; set; }
        public int IdTipoFirma { get; set; }
        public string NombreTipoFirma { get; set; }
        /// <summary>
        /// ConteoFirmantes and ConteoFirmas are two separate integer counts stored as plain values.
        /// </summary>
        public int ConteoFirmantes { get; set; }
        public int ConteoFirmas { get; set; }
    }
}
