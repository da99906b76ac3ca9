/*
 * Tests single-document signing and signature reading end to end. Each test makes fresh PDFs in
 * its own folder and signs them through FirmaController.GenerarPrimeraFirma with the certificate,
 * key and password from Entorno. It then reads them back with FirmasPDF or the
 * DetallesFirmaUnitaria view. One helper signs copies with iTextSharp directly, so the reader is
 * checked against signatures the program did not write; another patches raw PDF bytes to break
 * integrity. xUnit builds a new instance per test, so carpeta and controller are never shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FirmaDigital.Controllers;
using FirmaDigital.Models;
using FirmaDigital.Models.llave;
using FirmaDigital.Views;
using Xunit;

namespace Firmadoc.Tests
{
    /// <summary>Firma unitaria and the certificate check, through FirmaController and FirmasPDF.</summary>
    public class FirmaControllerTests
    {
        private readonly string carpeta = Entorno.Carpeta();
        private readonly FirmaController controller = new FirmaController();

        /// <summary>
        /// Each path is split into file name and folder for ArchivoPdf, and all the given PDFs are
        /// signed in one call with the same credentials.
        /// </summary>
        private void Firmar(string usuario, params string[] pdfs) =>
            controller.GenerarPrimeraFirma(pdfs.Select(p => new ArchivoPdf(Path.GetFileName(p), Path.GetDirectoryName(p))).ToList(),
                Entorno.Cer(usuario), Entorno.Key(usuario), Entorno.Password, false);

        [Fact]
        public void FirmaUnitaria_FirmaVariosPdfYUnaFirmaPosteriorDejaValidasLasAnteriores()
        {
            string uno = Entorno.NuevoPdf(carpeta, "uno.pdf"), dos = Entorno.NuevoPdf(carpeta, "dos.pdf");

            // The second signer signs uno only, so uno ends with two signatures in signing order
            // and dos with one; the asserts below check both by name and by public key.
            Firmar("ana.lopez", uno, dos);
            Firmar("jose.hernandez", uno);

            FirmasPDF firmas = new FirmasPDF(uno);
            Assert.Equal(new[] { "ANA MARIA LOPEZ GARCIA", "JOSE LUIS HERNANDEZ MARTINEZ" }, firmas.Estatus.Select(f => f.AtrCer.Name));
            // ComprobarError false means the first signature still verifies after the second was
            // appended.
            Assert.False(firmas.ComprobarError());
            Assert.True(firmas.FirmadoPorFirmadoc);
            Assert.True(firmas.ContieneFirma("LOGA800115MDFPRN09", "LOGA800115K21"));
            EstatusFirma ana = firmas.Estatus[0];
            // The serial is compared as the decimal text of the BouncyCastle BigInteger read from
            // the .cer file.
            Assert.Equal(new PublicKey(Entorno.Cer("ana.lopez")).Cer.SerialNumber.ToString(), ana.AtrCer.SerialNumber);
            Assert.False(string.IsNullOrEmpty(ana.AtrCer.CnEmisor));
            Assert.True(ana.AtrCer.ValidoFinal > DateTime.Now);
            Assert.StartsWith("Firmadoc v3.", ana.AtrSig.Reason);
            Assert.False(ana.IsVisible);
            Assert.True(new FirmasPDF(dos).validaContieneFirma(new PublicKey(Entorno.Cer("ana.lopez"))));
            Assert.False(new FirmasPDF(dos).validaContieneFirma(new PublicKey(Entorno.Cer("jose.hernandez"))));
        }

        [Fact]
        public void FechaFirma_EsLaHoraEnQueSeFirmo()
        {
            string pdf = Entorno.NuevoPdf(carpeta, "uno.pdf");
            DateTime antes = DateTime.Now;
            Firmar("ana.lopez", pdf);
            DateTime despues = DateTime.Now;
            // A date that does not parse reads as the time of reading, past despues.
            System.Threading.Thread.Sleep(1100);

            // The lower bound is one second before antes because PDF signing dates keep whole
            // seconds.
            Assert.InRange(new FirmasPDF(pdf).Estatus.Single().AtrSig.FechaFirma, antes.AddSeconds(-1), despues);
        }

        /// <summary>Signs a copy of pdf with iTextSharp's own signing, which writes no /Reason or /Location when none is given.</summary>
        private string FirmarConOtroPrograma(string pdf, string usuario, string razon)
        {
            // The output is always otro.pdf in the test folder, so a second call in one test would
            // overwrite the first.
            string firmado = Path.Combine(carpeta, "otro.pdf");
            using (var salida = new FileStream(firmado, FileMode.Create))
            {
                // The '\0' keeps the PDF version, null keeps the work in memory, and true appends
                // the signature as an incremental update, so signatures already in the file stay
                // valid.
                var stamper = iTextSharp.text.pdf.PdfStamper.CreateSignature(new iTextSharp.text.pdf.PdfReader(pdf), salida, '\0', null, true);
                stamper.SignatureAppearance.SetCrypto(new PrivateKey(Entorno.Key(usuario), Entorno.Password).Parameters,
                    new[] { new PublicKey(Entorno.Cer(usuario)).Cer }, null, iTextSharp.text.pdf.PdfSignatureAppearance.WincerSigned);
                // A null razon leaves Reason unset, the case the next test reads back.
                stamper.SignatureAppearance.Reason = razon;
                // A zero-size rectangle on page 1 makes the field OtroPrograma invisible.
                stamper.SignatureAppearance.SetVisibleSignature(new iTextSharp.text.Rectangle(0, 0, 0, 0), 1, "OtroPrograma");
                stamper.Close();
            }
            return firmado;
        }

        [Fact]
        public void FirmasPDF_FirmaDeOtroProgramaSinRazonNiLugar_CuentaComoFirmadoPorOtros()
        {
            string firmado = FirmarConOtroPrograma(Entorno.NuevoPdf(carpeta, "uno.pdf"), "jose.hernandez", null);

            FirmasPDF firmas = new FirmasPDF(firmado);

            Assert.True(firmas.Firmado);
            Assert.False(firmas.ComprobarError());
            Assert.False(firmas.FirmadoPorFirmadoc);
            Assert.Equal("JOSE LUIS HERNANDEZ MARTINEZ", firmas.Estatus.Single().AtrCer.Name);
            // A signature without a reason reads back as an empty string, not null.
            Assert.Equal(string.Empty, firmas.Estatus.Single().AtrSig.Reason);
        }

        [Fact]
        public void DetallesFirmaUnitaria_LaRazonDeFirmadocNoBastaParaDarPorValidaLaIdentidad()
        {
            const string identidad = "La identidad del firmante era válida al momento de la firma.";
            string propia = Entorno.NuevoPdf(carpeta, "propia.pdf");
            Firmar("ana.lopez", propia);
            // desconocido's certificate was not issued by the back-end's CA.
            string forjada = FirmarConOtroPrograma(Entorno.NuevoPdf(carpeta, "uno.pdf"), "desconocido", "Firmadoc v3.0.0");

            Assert.Contains(identidad, NodosDeDetalles(propia));
            Assert.DoesNotContain(identidad, NodosDeDetalles(forjada));
            Assert.Contains("Firmado con firmadoc: Firmadoc v3.0.0", NodosDeDetalles(forjada));
        }

        private static List<string> NodosDeDetalles(string pdf)
        {
            // Find searches nested controls, and only the texts of third-level nodes are kept:
            // roots, then their children, then the children of those.
            using (var detalles = new DetallesFirmaUnitaria(pdf, 0))
                return ((TreeView)detalles.Controls.Find("tvFirmantesPdf", true).Single()).Nodes.Cast<TreeNode>()
                    .SelectMany(f => f.Nodes.Cast<TreeNode>()).SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => n.Text).ToList();
        }

        [Fact]
        public void FirmaUnitaria_CertificadoYLlaveAbiertosSoloParaLeer_Firma()
        {
            string pdf = Entorno.NuevoPdf(carpeta, "uno.pdf");
            // Another program that reads them lets others open them for reading only.
            using (new FileStream(Entorno.Cer("ana.lopez"), FileMode.Open, FileAccess.Read, FileShare.Read))
            using (new FileStream(Entorno.Key("ana.lopez"), FileMode.Open, FileAccess.Read, FileShare.Read))
                Firmar("ana.lopez", pdf);

            Assert.True(new FirmasPDF(pdf).Firmado);
        }

        [Fact]
        public void FirmaUnitaria_ContrasenaIncorrecta_NoFirma()
        {
            string pdf = Entorno.NuevoPdf(carpeta, "uno.pdf");

            // A wrong password surfaces as BouncyCastle's KeyException, not the program's own
            // KeyException that verificarCer throws below.
            var error = Assert.Throws<Org.BouncyCastle.Security.KeyException>(() =>
                controller.GenerarPrimeraFirma(new List<ArchivoPdf> { new ArchivoPdf("uno.pdf", carpeta) }, Entorno.Cer("ana.lopez"), Entorno.Key("ana.lopez"), "otra", false));

            Assert.Contains("contraseña de la llave privada no es correcta", error.Message);
            Assert.False(new FirmasPDF(pdf).Firmado);
        }

        [Fact]
        public void FirmaUnitaria_MismoFirmanteDosVeces_ElCampoFirmadoSeRechaza()
        {
            string pdf = Entorno.NuevoPdf(carpeta, "uno.pdf");
            Firmar("ana.lopez", pdf);

            // Signing again with the same certificate throws ArgumentException and leaves the file
            // with one signature.
            Assert.Throws<ArgumentException>(() => Firmar("ana.lopez", pdf));
            Assert.Single(new FirmasPDF(pdf).Estatus);
        }

        [Fact]
        public void FirmasPDF_DocumentoAlterado_ReportaErrorDeIntegridad()
        {
            string pdf = Entorno.NuevoPdf(carpeta, "uno.pdf");
            Firmar("ana.lopez", pdf);
            byte[] bytes = File.ReadAllBytes(pdf);
            // Lower-casing the letter after the slash of /Producer changes bytes covered by the
            // signature while the file still parses.
            int texto = IndexOf(bytes, "/Producer");
            bytes[texto + 1] = (byte)'p';
            File.WriteAllBytes(pdf, bytes);

            FirmasPDF firmas = new FirmasPDF(pdf);

            Assert.True(firmas.Firmado);
            Assert.True(firmas.ComprobarError());
        }

        [Fact]
        public void VerificarCer_ValidoSeRegistraYVencidoSeRechazaConElMotivo()
        {
            // A valid certificate is expected in category 1; the expired one must throw the
            // program's KeyException with a message that mentions the expiry.
            Assert.Equal(1, controller.verificarCer(Entorno.Cer("ana.lopez")).Estado.categoria.CodigoCategoria);

            var error = Assert.Throws<FirmaDigital.Exceptions.KeyException>(() => controller.verificarCer(Entorno.Cer("carlos.sanchez-expirado")));

            Assert.Contains("expiró", error.Message);
        }

        /// <summary>
        /// Scans for the first ASCII match and throws when the text is absent, so the test stops
        /// there instead of patching a wrong byte.
        /// </summary>
        private static int IndexOf(byte[] bytes, string texto)
        {
            byte[] buscado = System.Text.Encoding.ASCII.GetBytes(texto);
            for (int i = 0; i <= bytes.Length - buscado.Length; i++)
                if (buscado.Select((b, j) => bytes[i + j] == b).All(x => x))
                    return i;
            throw new InvalidOperationException(texto + " no está en el PDF");
        }
    }
}
