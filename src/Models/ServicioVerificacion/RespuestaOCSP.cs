using System.Text.Json.Serialization;

namespace FirmaDigital.Models.ServicioVerificacion
{
    /// <summary>
    /// OCSP answer nested in the signer certificate. Its bools read false when absent, so a missing
    /// "revocado" looks the same as not revoked.
    /// </summary>
    class RespuestaOCSP //Propiedades de clase RespuestaOCSP
    {


        /// <summary>
        /// Certificado de la AC válido, su una AC no soporta OCSP se considera como TRUE
        /// </summary>
        [JsonPropertyName("certACValido")]
        public bool CertACValido { get; set; }

        /// <summary>
        /// Certificado  válido 
        /// </summary>
        [JsonPropertyName("certVerificarValido")]
        public bool CertVerificarValido { get; set; }

        /// <summary>
        /// El estatus encontrado en la respuesta
        /// </summary>
        [JsonPropertyName("status")]
        public int? Status { get; set; }

        /// <summary>
        /// Descripción del estatus
        /// </summary>
        [JsonPropertyName("descripcionEstatus")]
        public string DescripcionEstatus { get; set; }

        /// <summary>
        /// Verdadero si el certificado se encuentra revocado
        /// </summary>
        [JsonPropertyName("revocado")]
        public bool Revocado { get; set; }

        [JsonPropertyName("datosRevocacion")]
        public DatosRevocacion datosRevocacion { get; set; }


    }
}
