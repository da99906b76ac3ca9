/*
 * Maps JSON with a "server" list of strings and a single "ruta" string onto two properties.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace FirmaDigital.Models.AppJson
{
    public class Servers
    {
        [JsonPropertyName("server")]
        public List<string> Server { get; set; }

        [JsonPropertyName("ruta")]
        public string Ruta { get; set; }
    }
}
