using System.Text.Json.Serialization;

namespace FirmaDigital.Models.ServicioVerificacion
{
    class EstadoCertificado
    {
        /// <summary>
        /// The lowercase property is mapped by the attribute. CodigoMensaje is non-nullable, so a
        /// JSON null there throws during deserialization.
        /// </summary>
        [JsonPropertyName("categoria")]
        public Categoria categoria { get; set; }

        /// <summary>
        /// Código del mensaje
        /// </summary>
        [JsonPropertyName("codigoMensaje")]
        public int CodigoMensaje { get; set; }

        /// <summary>
        /// Texto del mensaje
        /// </summary>
        [JsonPropertyName("textoMensaje")]
        public string TextoMensaje { get; set; }

        /// <summary>
        /// Descripción del mensaje, un valor na en otro estado
        /// </summary>
        [JsonPropertyName("descripcionMensaje")]
        public string DescripcionMensaje { get; set; }

    }
}
