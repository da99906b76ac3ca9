/*
 * Tests the program's WinForms screens by building each form, running its loading step (through
 * reflection when that step is private), and reading named controls to check what the form shows.
 * Entorno supplies the shared setup: a working folder, the configured certificate and key,
 * generated PDFs and signature flows. IdAppSettings and VarSession are static, so each test sets
 * them before it creates a form, and the version test puts back the setting it changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FirmaDigital.Controllers;
using FirmaDigital.Models;
using FirmaDigital.Models.extender;
using FirmaDigital.Models.llave;
using FirmaDigital.Views.FirmaDoc;
using FirmaDigital.Views.Master;
using Xunit;

namespace Firmadoc.Tests
{
    /// <summary>The screens as the program opens them, against the back-end stand-in.</summary>
    public class PantallasTests
    {
        /// <summary>
        /// Read once per test-class instance, and xUnit creates a new instance for every test.
        /// </summary>
        private readonly string carpeta = Entorno.Carpeta();

        /// <summary>
        /// Searches nested containers too, and Single throws when the name is missing or repeated,
        /// so a renamed control fails the test instead of matching a different one.
        /// </summary>
        private static T Control<T>(Control padre, string nombre) where T : Control => (T)padre.Controls.Find(nombre, true).Single();

        /// <summary>
        /// Finds only non-public instance methods and passes no arguments, so a public or
        /// misspelled name gives a null method and Invoke fails; errors raised inside arrive
        /// wrapped in TargetInvocationException.
        /// </summary>
        private static void Invocar(object objeto, string metodo) =>
            objeto.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objeto, null);

        [Fact]
        public void VersionUpdate_UnaVersionNuevaHabilitaActualizar()
        {
            string anterior = IdAppSettings.FIRMA_APP_JSON;
            string actualizacion = Path.Combine(carpeta, "app.txt");
            File.WriteAllText(actualizacion, "{\"Version\": \"3.1.0.0\", \"Servers\": {\"server\": [], \"ruta\": \"\"}}");
            // A file URI points the setting at the local JSON written just above.
            IdAppSettings.FIRMA_APP_JSON = new Uri(actualizacion).AbsoluteUri;
            try
            {
                using (var version = new VersionUpdate())
                {
                    Invocar(version, "checkUpdate");

                    Assert.True(Control<Button>(version, "btnActualizar").Enabled);
                    Assert.Equal("3.1.0.0", Control<Label>(version, "lblVersionActual").Text);
                }
            }
            finally
            {
                // Restored even when an assertion fails, because the static setting is shared with
                // later tests.
                IdAppSettings.FIRMA_APP_JSON = anterior;
            }
        }

        [Fact]
        public void FirmaDoc_SinConfiguracionSoloConfiguracion_ConElCertificadoElNombreYLosTurnos()
        {
            // With an empty certificate and key, the unitary signing menu starts disabled.
            Entorno.Configurar(string.Empty, string.Empty);
            using (var ventana = new FirmaDoc())
                Assert.False(Control<Button>(ventana, "btnMenuUnitaria").Enabled);

            Entorno.Configurar(Entorno.Cer("ana.lopez"), Entorno.Key("ana.lopez"));
            // The expected badge number is the count of EsTurno documents read for Ana, not a
            // fixed value.
            int turnos = new FirmaDigital.Models.WebApi.DBWebApiClient().GetFirmanteDocumentoId(Entorno.Ana).Documentos.Count(d => d.EsTurno);
            using (var ventana = new FirmaDoc())
            {
                Assert.True(Control<Button>(ventana, "btnMenuUnitaria").Enabled);
                Assert.Equal("ANA MARIA LOPEZ GARCIA", Control<Label>(ventana, "lblFirmante").Text);
                Assert.Equal(turnos.ToString(), Control<Button>(ventana, "btnNotificacion").Text);
            }
        }

        [Fact]
        public void FirmaUnitaria_ListaElEstadoDeCadaPdf()
        {
            Entorno.Configurar(Entorno.Cer("ana.lopez"), Entorno.Key("ana.lopez"));
            string sinFirma = Entorno.NuevoPdf(carpeta, "sin.pdf"), propia = Entorno.NuevoPdf(carpeta, "propia.pdf"), ajena = Entorno.NuevoPdf(carpeta, "ajena.pdf");
            var controller = new FirmaController();
            // One copy is signed by Ana, the configured signer, and another by Jose, so the grid
            // has to tell them apart.
            controller.GenerarPrimeraFirma(new List<ArchivoPdf> { new ArchivoPdf("propia.pdf", carpeta) }, Entorno.Cer("ana.lopez"), Entorno.Key("ana.lopez"), Entorno.Password, false);
            controller.GenerarPrimeraFirma(new List<ArchivoPdf> { new ArchivoPdf("ajena.pdf", carpeta) }, Entorno.Cer("jose.hernandez"), Entorno.Key("jose.hernandez"), Entorno.Password, false);
            VarSession.pdfTemporals = new[] { sinFirma, propia, ajena }.Select(p => new PdfTemporal(Path.GetFileName(p), p, Path.GetDirectoryName(p))).ToList();

            using (var unitaria = new FirmaDocUnitaria())
            {
                unitaria.cargarArhivos();

                var filas = Control<DataGridView>(unitaria, "gvFirmaUnitaria").Rows.Cast<DataGridViewRow>().ToList();
                Assert.Equal(new[] { "sin.pdf", "propia.pdf", "ajena.pdf" }, filas.Select(f => f.Cells[1].Value));
                // Column 6 holds the signature state, and both signed files report "firmado".
                Assert.Equal(new[] { "noFirma", "firmado", "firmado" }, filas.Select(f => f.Cells[6].Value));
                // Only the file already signed by the configured signer has its checkbox disabled;
                // the unsigned file and Jose's file can still be selected.
                Assert.Equal(new[] { true, false, true }, filas.Select(f => ((DataGridViewDisableCheckBoxCell)f.Cells[0]).Enabled));
            }
        }

        [Fact]
        public void FirmaMultiple_ListaLosDocumentosDelFirmanteConSuTurno()
        {
            Entorno.Configurar(Entorno.Cer("jose.hernandez"), Entorno.Key("jose.hernandez"));
            int id = Entorno.NuevoFlujo(1000, carpeta);
            var campana = new Button();

            using (var multiple = new FirmaDocMultiple(campana))
            {
                Invocar(multiple, "cargarArhivos");

                // Picks the row by the new flow's id, so documents left by other tests do not
                // affect the assertions.
                DataGridViewRow fila = Control<DataGridView>(multiple, "gvFirmaMultiple").Rows.Cast<DataGridViewRow>().Single(f => (int)f.Cells["colIdDocumento"].Value == id);
                Assert.Equal("0/2 firmantes", fila.Cells[3].Value);
                Assert.Equal("ANA MARIA LOPEZ GARCIA", fila.Cells[4].Value);
                // For this flow, Jose's sign button is disabled while Ana is the name shown in
                // column 4.
                Assert.False(((DataGridViewDisableButtonCell)fila.Cells["colFirmar"]).Enabled);
                Assert.Equal(Entorno.Jose, fila.Cells["ColEmployeeId"].Value);
            }
        }
    }
}
