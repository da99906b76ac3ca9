/*
 * Shows a tree of the signers of the PDF at the given path. For each signature that FirmasPDF
 * reads, it adds a node with certificate and signature details. The identity line appears only
 * when the reason names Firmadoc v3, the issuing certificate returned by the web API verifies the
 * signer's certificate, and the signing date lies within that certificate's validity.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using FirmaDigital.Models;
using FirmaDigital.Models.JsonConsult.cer;
using FirmaDigital.Models.WebApi;
using Org.BouncyCastle.X509;

namespace FirmaDigital.Views
{
    public partial class DetallesFirmaUnitaria : Form
    {
        /// <summary>
        /// The tree is filled inside the constructor, so any exception from reading the PDF reaches
        /// the caller before the form can be shown.
        /// </summary>
        public DetallesFirmaUnitaria(string src, int IdDocumento)
        {
            InitializeComponent();

            cargarArbolFirmanate(src);
        }

        public void cargarArbolFirmanate(string src)
        {
            FirmasPDF infoFirmas = new FirmasPDF(src);

            foreach (EstatusFirma firma in infoFirmas.Estatus)
            {
                TreeNode firmante = tvFirmantesPdf.Nodes.Add(firma.AtrCer.Name);

                TreeNode cer = firmante.Nodes.Add("Datos del certificado");
                TreeNode sig = firmante.Nodes.Add("Datos de la firma");

                cer.Nodes.Add("Serial: " + firma.AtrCer.SerialNumber);
                cer.Nodes.Add("Válido desde: " + firma.AtrCer.ValidoInicio.ToString("dd/MM/yyyy HH:mm:ss"));
                cer.Nodes.Add("Válido hasta: " + firma.AtrCer.ValidoFinal.ToString("dd/MM/yyyy HH:mm:ss"));
                cer.Nodes.Add("CN: " + firma.AtrCer.CnEmisor);
                cer.Nodes.Add("OU: " + firma.AtrCer.OuEmisor);
                cer.Nodes.Add("O: " + firma.AtrCer.OEmisor);

                // Because of short-circuit evaluation, the web API is queried only for signatures
                // whose reason contains Firmadoc v3.
                if (firma.AtrSig.Reason.Contains("Firmadoc v3") && identidadVerificada(firma)) cer.Nodes.Add("La identidad del firmante era válida al momento de la firma.");

                sig.Nodes.Add("Fecha en que se firmó: " + firma.AtrSig.FechaFirma.ToString("dd/MM/yyyy HH:mm:ss"));
                sig.Nodes.Add("Firmado con firmadoc: " + (firma.AtrSig.Reason.Contains("Firmadoc v3") ? firma.AtrSig.Reason : "NO"));
            }
        }

        /// <summary>
        /// The reason alone can be written by anyone: the identity holds only when the issuing CA
        /// that the back-end keeps for the certificate's serial signed it, and the signature falls
        /// within the certificate's validity.
        /// </summary>
        private static bool identidadVerificada(EstatusFirma firma)
        {
            try
            {
                // Single throws unless exactly one certificate in the returned chain has holder
                // type 2. Verify throws on a signature mismatch. Either exception lands in the
                // catch and yields false.
                Certificado emisor = new DBWebApiClient().RutaCertificacion(firma.AtrCer.SerialNumber).Single(c => c.IdTipoTitularCertificado == 2);
                firma.Certificado.Verify(new X509CertificateParser().ReadCertificate(emisor.ArchivoPEM).GetPublicKey());
                return firma.Certificado.IsValid(firma.AtrSig.FechaFirma);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
