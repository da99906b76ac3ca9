/*
 * Holds one certificate of a chain as read from JSON. System.Text.Json attributes map each
 * camelCase key, such as "numeroSerie", onto a property, and the validity period is carried as two
 * DateTime bounds.
 */
using System;
using System.Text.Json.Serialization;

namespace FirmaDigital.Models.ServicioVerificacion
{
    class CadenaCertificadosGeneradaDesdeBD
    {
        [JsonPropertyName("tipoCertificado")]
        public string TipoCertificado { get; set; }

        [JsonPropertyName("algoritmo")]
        public string Algoritmo { get; set; }

        [JsonPropertyName("idAlgoritmo")]
        public string IdAlgoritmo { get; set; }

        [JsonPropertyName("sujeto")]
        public string Sujeto { get; set; }

        /// <summary>
        /// Start and end of the validity window. Both are parsed from the JSON date values into
        /// DateTime, so a missing key leaves DateTime's default value.
        /// </summary>
        [JsonPropertyName("vigenciaInicial")]
        public DateTime VigenciaInicial { get; set; }

        [JsonPropertyName("vigenciaFinal")]
        public DateTime VigenciaFinal { get; set; }

        [JsonPropertyName("numeroSerie")]
        public string NumeroSerie { get; set; }

        [JsonPropertyName("emisor")]
        public string Emisor { get; set; }
    }
}
