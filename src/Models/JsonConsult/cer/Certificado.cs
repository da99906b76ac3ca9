/*
 * Describes one stored certificate: PEM file name and bytes, validity dates, serial number,
 * institution, holder type, holder RFC and issuer id.
 */
using System;

namespace FirmaDigital.Models.JsonConsult.cer
{ 
    internal class Certificado
    {
        public int IdCertificado { get; set; }
        public string NombreArchivoPEM { get; set; }
        /// <summary>
        /// PublicKey.generarRutaCertificacion passes these bytes straight to the X509Certificate2
        /// constructor.
        /// </summary>
        public byte[] ArchivoPEM { get; set; }
        public DateTime VigenciaIni { get; set; }
        public DateTime VigeniciaFin { get; set; }
        public int? Hash { get; set; }
        public string NumSerie { get; set; }
        public int? IdDesdeCertificadoEmitido { get; set; }
        public string Institucion { get; set; }
        /// <summary>
        /// PublicKey selects the entry with value 2 first and value 1 second when building the
        /// chain.
        /// </summary>
        public int IdTipoTitularCertificado { get; set; }
        public string RFCTitular { get; set; }
        public int IdCertificadoEmisor { get; set; }

    }
}
