/*
 * Carries a category read from JSON: an integer code, its description and a message prefix, each
 * bound to a camelCase key by System.Text.Json attributes.
 */
using System.Text.Json.Serialization;

namespace FirmaDigital.Models.ServicioVerificacion
{
    class Categoria
    {
        [JsonPropertyName("codigoCategoria")]
        public int CodigoCategoria { get; set; }

        [JsonPropertyName("descripcionCategoria")]
        public string DescripcionCategoria { get; set; }

        [JsonPropertyName("prefijoMensaje")]
        public string PrefijoMensaje { get; set; }
    }
}
