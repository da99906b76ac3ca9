/*
 * Drives multi-signer flows through FirmaController and DBWebApiClient against the back end that
 * Entorno configures. A flow is created for two users and each signs in turn with GenerarFirma.
 * The tests then read back turns, document status, lock state, the final PDF and the notices in
 * the outbox. DetallesFirma is opened on a downloaded copy to list signers, cancel a flow or ask
 * for more time. The codes compared are the back end's: 1000 and 1001 are the hierarchical and
 * heterarchical flow types, and 1002 and 1003 the revoked and concluded states.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FirmaDigital.Controllers;
using FirmaDigital.Exceptions;
using FirmaDigital.Models;
using FirmaDigital.Models.DB;
using FirmaDigital.Models.JsonConsult.doc;
using FirmaDigital.Models.WebApi;
using FirmaDigital.Views;
using Xunit;

namespace Firmadoc.Tests
{
    /// <summary>Firma múltiple: flows created, signed in turn, and their details.</summary>
    public class FlujoTests
    {
        private readonly string carpeta = Entorno.Carpeta();
        private readonly FirmaController controller = new FirmaController();

        /// <summary>
        /// The user name becomes the account used at registration, and orden has to match the order
        /// NuevoFlujo gave that signer.
        /// </summary>
        private void FirmarTurno(string usuario, int idDocumento, int orden) =>
            controller.GenerarFirma(idDocumento, new FirmanteOrden(usuario + "@firmas.example", orden), carpeta + "\\",
                Entorno.Cer(usuario), Entorno.Key(usuario), Entorno.Password);

        [Fact]
        public void FlujoJerarquico_FirmanEnOrdenYConcluye()
        {
            int id = Entorno.NuevoFlujo(1000, carpeta);
            // In a type 1000 flow, Store.Turno keeps a later signer waiting while an earlier
            // signer that is not delegated has not signed, so only the order-0 signer has the turn
            // here.
            Assert.True(Entorno.Fila(Entorno.Ana, id).EsTurno);
            Assert.False(Entorno.Fila(Entorno.Jose, id).EsTurno);

            FirmarTurno("ana.lopez", id, 0);
            Assert.True(Entorno.Fila(Entorno.Jose, id).EsTurno);
            FirmarTurno("jose.hernandez", id, 1);

            // Once both have signed, the document is concluded and DocumentoValido holds both
            // signatures, which still verify.
            Documento documento = new DBWebApiClient().GetDocumento(id);
            Assert.Equal(1003, documento.IdEstatusDoc);
            string pdf = Path.Combine(carpeta, "final.pdf");
            File.WriteAllBytes(pdf, documento.DocumentoValido);
            FirmasPDF firmas = new FirmasPDF(pdf);
            Assert.Equal(2, firmas.Estatus.Count);
            Assert.False(firmas.ComprobarError());
            // Creating the flow notifies the first signer, and the first signature notifies the
            // next. The signed document goes to a recipient list, hence Contains on Para.
            var avisos = Entorno.Avisos(id);
            Assert.Contains(("EnviarNuevoFlujo", "ana.lopez@firmas.example"), avisos);
            Assert.Contains(("EnviarSiguiente", "jose.hernandez@firmas.example"), avisos);
            Assert.Contains(avisos, a => a.Tipo == "EnviarDocumento" && a.Para.Contains("jose.hernandez@firmas.example"));
        }

        [Fact]
        public void FlujoHeterarquico_FirmaYaIncluida_FirmaDuplicada()
        {
            // In a type 1001 flow no earlier signer blocks the turn, so the order-1 signer can
            // sign first.
            int id = Entorno.NuevoFlujo(1001, carpeta);
            Assert.True(Entorno.Fila(Entorno.Jose, id).EsTurno);
            FirmarTurno("jose.hernandez", id, 1);

            // The repeat throws a plain Exception carrying #FIRMA_DUPLICADA; the signature count
            // stays at 1 and the lock is left released.
            var error = Assert.Throws<Exception>(() => FirmarTurno("jose.hernandez", id, 1));

            Assert.Equal("#FIRMA_DUPLICADA", error.Message);
            Assert.Equal(1, new DBWebApiClient().GetDocumento(id).ConteoFirmas);
            Assert.True(new DBWebApiClient().ComprobarEstatusBloqueo(id).DocLibre);
        }

        [Fact]
        public void DocumentoBloqueadoPorOtroFirmante_SeRechaza()
        {
            int id = Entorno.NuevoFlujo(1001, carpeta);
            // A separate client locks the document first, and the signing call is expected to
            // refuse with KeyException and record no signature.
            new DBWebApiClient().BloquearDoc(id);

            Assert.Throws<KeyException>(() => FirmarTurno("ana.lopez", id, 0));
            Assert.False(Entorno.Fila(Entorno.Ana, id).Firmado);
        }

        [Fact]
        public void CrearFlujoConLaFirmaDelCreador_AbreConSuFirmaYTurnaAlSiguiente()
        {
            var firmantes = new List<FirmanteOrden> { new FirmanteOrden("ana.lopez@firmas.example", 0, false, true), new FirmanteOrden("jose.hernandez@firmas.example", 1) };

            int id = controller.generarDocumento("Creado y firmado", Entorno.NuevoPdf(carpeta, "creado.pdf"), 1000, carpeta + "\\",
                Entorno.Cer("ana.lopez"), Entorno.Key("ana.lopez"), Entorno.Password, firmantes);

            Assert.True(Entorno.Fila(Entorno.Ana, id).Firmado);
            Assert.True(Entorno.Fila(Entorno.Jose, id).EsTurno);
            string pdf = Path.Combine(carpeta, "descargado.pdf");
            File.WriteAllBytes(pdf, new DBWebApiClient().GetDocumento(id).DocumentoValido);
            Assert.True(new FirmasPDF(pdf).validaContieneFirma(new FirmaDigital.Models.llave.PublicKey(Entorno.Cer("ana.lopez"))));
            // Only the source PDF and the test's download remain, so creating a signed flow must
            // leave no working files in the folder.
            Assert.Equal(new[] { "creado.pdf", "descargado.pdf" }, Directory.GetFiles(carpeta).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void FirmaMultiple_UnTokenQueNoSeObtuvoSePideDeNuevo()
        {
            // The back-end address lives in the private static url field and is reached by
            // reflection so it can be swapped and restored.
            var url = typeof(DBWebApiClient).GetField("url", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            string servidor = (string)url.GetValue(null);
            // Clearing the shared static token makes the next client request one.
            VarSession.TokenDB = null;
            // The back-end does not answer when the session's first client asks for its token.
            url.SetValue(null, "http://127.0.0.1:9/WFirmaSQL/api/");
            // The try has no catch, so the test also needs a client whose token request fails to
            // be built without throwing; finally restores the address either way.
            try { new DBWebApiClient(); }
            finally { url.SetValue(null, servidor); }

            // A client built after the failed request must obtain the token again for this call to
            // succeed.
            Assert.Equal("JOSE LUIS HERNANDEZ MARTINEZ", new DBWebApiClient().GetFirmanteDocumentoId(Entorno.Jose).FirmanteInfo.DisplayName);
        }

        [Fact]
        public void DetallesFirma_ListaFirmantesYElCreadorCancela()
        {
            int id = Entorno.NuevoFlujo(1000, carpeta);
            FirmarTurno("ana.lopez", id, 0);
            string pdf = Path.Combine(carpeta, "detalle.pdf");
            // The current file is written to disk because DetallesFirma reads the signatures from
            // a path.
            File.WriteAllBytes(pdf, new DBWebApiClient().GetDocumentoDisponible(id).Archivo);

            using (var detalles = new DetallesFirma(pdf, id, Entorno.Ana, true))
            {
                var firmantes = (DataGridView)detalles.Controls.Find("gvFirmantes", true).Single();
                Assert.Equal(2, firmantes.Rows.Count);
                Assert.Equal("JOSE LUIS HERNANDEZ MARTINEZ", firmantes.Rows[1].Cells[1].Value);
                // Row 0 shows Sí because the order-0 signer has signed, and the PDF tree has one
                // root for that one signature.
                Assert.Equal("Sí", firmantes.Rows[0].Cells[2].Value);
                Assert.Single(((TreeView)detalles.Controls.Find("tvFirmantesPdf", true).Single()).Nodes);

                Assert.StartsWith("MENSAJE ENVIADO", detalles.cancelarFlujo());
            }

            // Cancelling revokes the document and sends a cancellation notice to the signer who
            // had not signed.
            Assert.Equal(1002, new DBWebApiClient().GetDocumento(id).IdEstatusDoc);
            Assert.Contains(Entorno.Avisos(id), a => a.Tipo == "EnviarCancelacion" && a.Para.Contains("jose.hernandez@firmas.example"));
        }

        [Fact]
        public void DetallesFirma_CancelarUnFlujoConcluido_FallaSinAvisar()
        {
            int id = Entorno.NuevoFlujo(1001, carpeta);
            FirmarTurno("ana.lopez", id, 0);
            FirmarTurno("jose.hernandez", id, 1);
            string pdf = Path.Combine(carpeta, "detalle.pdf");
            File.WriteAllBytes(pdf, new DBWebApiClient().GetDocumentoDisponible(id).Archivo);

            using (var detalles = new DetallesFirma(pdf, id, Entorno.Ana, true))
                Assert.Throws<KeyException>(() => detalles.cancelarFlujo());

            Assert.Equal(1003, new DBWebApiClient().GetDocumento(id).IdEstatusDoc);
            Assert.DoesNotContain(Entorno.Avisos(id), a => a.Tipo == "EnviarCancelacion");
        }

        [Fact]
        public void DetallesFirma_UnFirmantePideMasTiempoAlCreador()
        {
            int id = Entorno.NuevoFlujo(1000, carpeta);
            string pdf = Path.Combine(carpeta, "detalle.pdf");
            File.WriteAllBytes(pdf, new DBWebApiClient().GetDocumentoDisponible(id).Archivo);

            using (var detalles = new DetallesFirma(pdf, id, Entorno.Jose, false))
                Assert.StartsWith("MENSAJE ENVIADO a ana.lopez@firmas.example", detalles.solicitarTiempo("Estoy de viaje"));

            Assert.Equal(Entorno.Jose, new DBWebApiClient().SolicitudesPorCaducidad(id).Single().EmployeeId);
        }
    }
}
