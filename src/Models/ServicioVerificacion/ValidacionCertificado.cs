using System;
using System.Text.Json.Serialization;

namespace FirmaDigital.Models.ServicioVerificacion
{
    /// <summary>
    /// Root of the verification answer. FechaVerificacion and IdRegistro are non-nullable: when
    /// absent they read as DateTime.MinValue and 0, and a JSON null throws.
    /// </summary>
    class ValidacionCertificado //Propiedades de clase ValidacionCertificado
    {



        /// <summary>
        /// Nombre del archivo del certificado
        /// </summary>
        [JsonPropertyName("nombreArchivoCertificado")]
        public string NombreArchivoCertificado { get; set; }

        /// <summary>
        /// Estado de la verificación del certificado
        /// </summary>
        [JsonPropertyName("estado")]
        public EstadoCertificado Estado { get; set; }


        /// <summary>
        /// Fecha y hora de la verificación del certificado
        /// </summary>
        [JsonPropertyName("fechaVerificacion")]
        public DateTime FechaVerificacion { get; set; }

        /// <summary>
        /// Número de registro que se almacena en los logs de la SEGURIDAD TI
        /// </summary>
        [JsonPropertyName("idRegistro")]
        public int IdRegistro { get; set; }

        /// <summary>
        /// Certificado del firmante
        /// </summary>
        [JsonPropertyName("certificadoSimplificadoFirmante")]
        public CertificadoSimplificadoFirmante CertificadoSimplificadoFirmante { get; set; }

    }
}
