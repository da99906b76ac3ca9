/*
 * Carries a certificate's revocation details as read from JSON under each JsonPropertyName;
 * FechaRevocacion and IdRazonRevocacion are nullable, so a missing or null JSON value leaves them
 * null.
 */
using System;
using System.Text.Json.Serialization;

namespace FirmaDigital.Models.ServicioVerificacion
{
    class DatosRevocacion //     Propiedades de clase DatosRevocacion
    {

    
     [JsonPropertyName("fechaRevocacion")]
        public DateTime? FechaRevocacion { get; set; }


        /// <summary>
        ///      Extiste razón de revocación
        /// </summary>
        [JsonPropertyName("existeRazonRevocacion")]
        public bool ExisteRazonRevocacion { get; set; }


        [JsonPropertyName("idRazonRevocacion")]
        public int? IdRazonRevocacion { get; set; }

        [JsonPropertyName("descripcionRazonRevocacion")]
        public string DescripcionRazonRevocacion { get; set; }

    }
}
