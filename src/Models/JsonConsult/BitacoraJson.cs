/*
 * Holds a verification string and its timestamp for one record id.
 */
using System;

namespace FirmaDigital.Models.JsonConsult
{
    internal class BitacoraJson
    {
        public int IdRegistro { get; set; }
        public string Verificacion { get; set; }
        public DateTime FechaVerificacion { get; set; }

    }
}
