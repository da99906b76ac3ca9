using System;
using System.Text.Json.Serialization;

namespace FirmaDigital.Models.ServicioVerificacion
{
    /// <summary>
    /// Model for the signer-certificate section of a verification-service answer. The JSON names
    /// come from the attributes, so C# property names can be changed without changing what is read.
    /// </summary>
    class CertificadoSimplificadoFirmante //Propiedades de clase CertificadoSimplificadoFirmante, es un atributo de ValidacionCertificado
    {



        /// <summary>
        /// Tipo de certificado
        /// </summary>
        [JsonPropertyName("tipoCertificado")]
        public string TipoCertificado { get; set; }

        /// <summary>
        /// Algoritmo usado por el certificado para firmar
        /// </summary>
        [JsonPropertyName("algoritmo")]
        public string Algoritmo { get; set; }

        /// <summary>
        /// IdAlgoritmo usado por el certificado para firmar
        /// </summary>
        [JsonPropertyName("idAlgoritmo")]
        public string IdAlgoritmo { get; set; }

        /// <summary>
        /// Versión del certificado
        /// </summary>
        [JsonPropertyName("version")]
        public int? Version { get; set; }


        /// <summary>
        /// Nombre de la entidad asociada al certificado
        /// </summary>
        [JsonPropertyName("sujeto")]
        public string Sujeto { get; set; }


        /// <summary>
        /// Registro Federal de Contribuyente del firmante
        /// </summary>
        [JsonPropertyName("rfcTitularCertificado")]
        public string RfcTitularCertificado { get; set; }

        /// <summary>
        /// Clave Única de Registro de Población del firmante
        /// </summary>
        [JsonPropertyName("curpTitularCertificado")]
        public string CurpTitularCertificado { get; set; }

        /// <summary>
        /// Puesto oficial del firmante
        /// </summary>
        [JsonPropertyName("puestoTitularCertificado")]
        public string PuestoTitularCertificado { get; set; }

        /// <summary>
        /// Unidad de adscripción del firmante
        /// </summary>
        [JsonPropertyName("unidadTitularCertificado")]
        public string UnidadTitularCertificado { get; set; }

        /// <summary>
        /// Nombre completo del firmante
        /// </summary>
        [JsonPropertyName("nombreTitularCertificado")]
        public string NombreTitularCertificado { get; set; }

        /// <summary>
        /// Número de empleado del firmante
        /// </summary>
        [JsonPropertyName("numEmpleadoTitularCertificado")]
        public int NumEmpleadoTitularCertificado { get; set; }

        /// <summary>
        /// Correo electrónico del firmante
        /// </summary>
        [JsonPropertyName("correoElectronicoTitularCertificado")]
        public string CorreoElectronicoTitularCertificado { get; set; }

        /// <summary>
        /// Correo electrónico institucional
        /// </summary>
        [JsonPropertyName("correoElectronicoLannotia")]
        public string CorreoElectronicoLannotia { get; set; }


        /// <summary>
        /// Empleado en activo al momento de firmar
        /// </summary>
        [JsonPropertyName("empleadoLannotiaAlFirmar")]
        public bool EmpleadoLannotiaAlFirmar { get; set; }

        /// <summary>
        /// RFC de la autoridad certificadora
        /// </summary>
        [JsonPropertyName("rfcEmisor")]
        public string RfcEmisor { get; set; }

        /// <summary>
        /// Emitido por el Servicio de Administración Tributaria
        /// </summary>
        [JsonPropertyName("emitidoSAT")]
        public bool EmitidoSAT { get; set; }

        /// <summary>
        /// Fecha de vigencia del certificado
        /// </summary>
        [JsonPropertyName("vigenciaInicial")]
        public DateTime vigenciaInicial { get; set; }

        /// <summary>
        /// Fecha de que finaliza la vigencia del certificado
        /// </summary>
        [JsonPropertyName("vigenciaFinal")]
        public DateTime vigenciaFinal { get; set; }

        /// <summary>
        /// Número de serie del certificado de la E.firma con la ayuda de la SEGURIDAD TI
        /// </summary>
        [JsonPropertyName("numeroSerie")]
        public string NumeroSerie { get; set; }

        /// <summary>
        /// Verificación exitosa de la ruta de certificación de la entidad emisora del certificado
        /// </summary>
        [JsonPropertyName("rutaCertificacionValida")]
        public bool RutaCertificacionValida { get; set; }


        /// <summary>
        /// Verificación del estado del certificado
        /// </summary>
        [JsonPropertyName("verificacionOCSP")]
        public bool VerificacionOCSP { get; set; }

        /// <summary>
        /// Verificación correcta del estado del certificado
        /// </summary>
        [JsonPropertyName("verificacionOCSPExitosa")]
        public bool VerificacionOCSPExitosa { get; set; }

        /// <summary>
        /// Respuesta a la verificación del estado del certificado
        /// </summary>
        [JsonPropertyName("respuestaOCSP")]
        public RespuestaOCSP RespuestaOCSP { get; set; }

        /// <summary>
        /// Entidad que emitió el certificado
        /// </summary>
        [JsonPropertyName("autoridadCertificadora")]
        public string AutoridadCertificadora { get; set; }

        /// <summary>
        /// Entidad raíz que emitió el certificado
        /// </summary>
        [JsonPropertyName("autoridadCertificadoraRaiz")]
        public string AutoridadCertificadoraRaiz { get; set; }

    }
}
