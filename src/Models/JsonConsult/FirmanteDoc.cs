/*
 * Groups one Firmante with a list of document rows. Each FirmaDocumento row carries per-signer
 * fields and per-document fields side by side in one flat object.
 */
using FirmaDigital.Models.JsonConsult.fir;
using System.Collections.Generic;

namespace FirmaDigital.Models.JsonConsult
{
    public class FirmanteDoc {
        public Firmante FirmanteInfo { get; set; }
        public List<FirmaDocumento> Documentos { get; set; } 

    }
    /// <summary>
    /// Signer fields come first, then document fields, then three display-related values at the
    /// end.
    /// </summary>
    public class FirmaDocumento { //DocumentByUser 
        //Firmante
        public string DisplayName { get; set; }
        public string UserPrincipalName { get; set; }
        public string Email { get; set; }
        public int Orden { get; set; }
        public bool Firmado { get; set; }
        public bool Delegado { get; set; }
        /// <summary>
        /// Null when the row carries no signing time.
        /// </summary>
        public System.DateTime? FechaFirmado { get; set; }
        /// <summary>
        /// Nullable turn number for this signer.
        /// </summary>
        public int? TurnoFirmante { get; set; }

        //Documento
        public int IdDocumento { get; set; }
        public string Nombre { get; set; }
        public string Formato { get; set; }
        public int IdTipoFirma { get; set; }
        public string NombreTipoFirma { get; set; }
        public int IdEstatusDoc { get; set; }
        public string NombreEstatusDoc { get; set; }
        public string Creador { get; set; }
        /// <summary>
        /// ConteoFirmantes and ConteoFirmas are two separate integer counts kept on the row.
        /// </summary>
        public int ConteoFirmantes { get; set; }
        public int ConteoFirmas { get; set; }
        public System.DateTime FechaCreacion { get; set; }
        public System.DateTime FechaUltimoMovimiento { get; set; }

        /// <summary>
        /// EsTurno, TurnoString and Nivel are plain settable values with no logic attached here.
        /// </summary>
        public bool EsTurno { get; set; }
        public string TurnoString { get; set; }
        public int Nivel { get; set; }
    }
}
