/*
 * Hosts the main window, where header menu buttons swap signing screens into pnlBody one at a
 * time. On construction it looks for the user's certificate and private key in the temporary
 * folder. Without them, only the configuration screen is reachable. With them, the unitary screen
 * opens and the web API supplies a count of pending documents for btnNotificacion. Every screen
 * change goes through DesplegarVentana. It closes the previous embedded form, highlights the
 * pressed button through ActivarBtn and DesactivarBtn, and wraps the swap in the DialogCarga
 * overlay.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FirmaDigital.Models;
using FirmaDigital.Models.llave;
using FirmaDigital.Models.WebApi;
using FirmaDigital.Views.FirmaDoc;

namespace FirmaDigital.Views.Master
{
    public partial class FirmaDoc : Form
    {
        private static readonly string nameTempXml = IdAppSettings.FIRMA_TEMP_XML;
        private static readonly string NombreAplicacion = IdAppSettings.FIRMA_NOMBRE_APLICACION;

        /// <summary>
        /// Currently highlighted header button; ActivarBtn compares against it so pressing the same
        /// button again does not re-style anything.
        /// </summary>
        private Button btnActivo;
        /// <summary>
        /// Screen currently embedded in pnlBody; DesplegarVentana closes it before embedding the
        /// next one.
        /// </summary>
        private Form FmActivo;
        private string nameFolder;
        private string nameFolderTemp;
        private readonly DBWebApiClient WFirmaDoc;
        private DialogCarga carga;

        public FirmaDoc()
        {
            try
            {
                InitializeComponent();
                // Only Major.Minor.Build reach the footer label, so the assembly's revision number
                // is never shown.
                var Version = Assembly.GetExecutingAssembly().GetName().Version;
                lblVersion.Text = "V " + Version.Major + "." + Version.Minor + "." +
                                  Version.Build + " - LANNOTIA AGO 2025";
                Text = NombreAplicacion;
                nameFolder = ArchivosTemp.GenerarDirectorioRaiz();
                nameFolderTemp = ArchivosTemp.GenerarDirectorioTemp();
                // temps exposes the expected certificate and private-key paths; both files must
                // exist for the signing menus to be usable.
                var temps = ArchivosTemp.temp(nameFolderTemp, nameTempXml);
                WFirmaDoc = new DBWebApiClient();
                // Mono's ShowDialog disables every open form, the screen embedded here too: enable it again.
                Load += (s, e) => { if (FmActivo != null) FmActivo.Enabled = true; };
                // If either file is missing, the app starts on the configuration screen, and the
                // two signing menus and the notification button stay disabled.
                if (!File.Exists(temps.Certificado) || !File.Exists(temps.ClavePrivada))
                {
                    DesplegarVentana(new FirmaDocConfiguracion(lblFirmante, btnNotificacion, btnMenuUnitaria, btnMenuMultiple),
                        btnMenuConfig);
                    btnMenuUnitaria.Enabled = false;
                    btnMenuMultiple.Enabled = false;
                    btnNotificacion.Enabled = false;
                }
                else
                {
                    DesplegarVentana(new FirmaDocUnitaria(), btnMenuUnitaria);
                    // CURP, RFC and name come from the certificate. The pending count covers only
                    // documents whose EsTurno is true, so three such documents show "3" on
                    // btnNotificacion.
                    var userDatos = new PublicKey(temps.Certificado);
                    var firmantes = WFirmaDoc.GetFirmanteDocumentoCurp(userDatos.Datos.Curp, userDatos.Datos.Rfc);
                    btnNotificacion.Text = firmantes.Documentos.Where(c => c.EsTurno == true).ToList().Count().ToString();
                    lblFirmante.Text = userDatos.Datos.Name;
                }
            }
            catch (Exception ex)
            {
                // Any exception above is only reported: the constructor still finishes and the
                // window opens with whatever state was reached before the failure.
                MessageBox.Show("Ocurrió un error inesperado. Error:" + ex.Message + ". Code: " + ex.HResult,
                    "Problemas al abrir la aplicación", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Each call creates a fresh DialogCarga without closing an earlier one, so every call must
        /// be paired with CargaHide.
        /// </summary>
        public void CargaShow()
        {
            carga = new DialogCarga();
            carga.Show();
        }

        public void CargaHide()
        {
            if (carga != null) carga.Close();
        }

        /// <summary>
        /// Re-styles only when a different button is pressed; the sender must be a Button, or the
        /// cast throws.
        /// </summary>
        private void ActivarBtn(object btnSender)
        {
            if (btnSender != null)
                if (btnActivo != (Button)btnSender)
                {
                    DesactivarBtn();
                    var color = ColorTranslator.FromHtml(Resources.PaletaColor.Col2);
                    btnActivo = (Button)btnSender;
                    btnActivo.BackColor = color;
                    btnActivo.ForeColor = Color.White;
                    btnActivo.Font = new Font("Arial", 13F, FontStyle.Bold, GraphicsUnit.Point, 0);
                }
        }

        /// <summary>
        /// Resets every Button in pnlHeader, btnNotificacion included, to the Principal palette
        /// colour with Gainsboro text and the regular menu font.
        /// </summary>
        private void DesactivarBtn()
        {
            foreach (var btnMenu in pnlHeader.Controls)
                if (btnMenu.GetType() == typeof(Button))
                {
                    var menu = (Button)btnMenu;
                    menu.BackColor = ColorTranslator.FromHtml(Resources.PaletaColor.Principal);
                    menu.ForeColor = Color.Gainsboro;
                    menu.Font = new Font("Arial", 12.5F, FontStyle.Bold, GraphicsUnit.Point, 0);
                }
        }

        /// <summary>
        /// The old screen is closed before the new one is added, so pnlBody only ever holds one
        /// screen. TopLevel must be false before a Form can be placed in another control's
        /// collection.
        /// </summary>
        private void DesplegarVentana(Form FmPantalla, object btnSender)
        {
            CargaShow();
            if (FmActivo != null) FmActivo.Close();
            ActivarBtn(btnSender);
            FmActivo = FmPantalla;
            FmPantalla.TopLevel = false;
            FmPantalla.FormBorderStyle = FormBorderStyle.None;
            FmPantalla.Dock = DockStyle.Fill;
            pnlBody.Controls.Add(FmPantalla);
            // pnlBody.Tag mirrors FmActivo as the current screen.
            pnlBody.Tag = FmPantalla;
            FmPantalla.BringToFront();
            FmPantalla.Show();
            CargaHide();
        }

        private void btnMenuUnitaria_Click(object sender, EventArgs e)
        {
            DesplegarVentana(new FirmaDocUnitaria(), sender);
        }

        private void btnMenuMultiple_Click(object sender, EventArgs e)
        {
            DesplegarVentana(new FirmaDocMultiple(btnNotificacion), sender);
        }

        /// <summary>
        /// The notification button opens the same multiple-signature screen as btnMenuMultiple, but
        /// is highlighted itself instead.
        /// </summary>
        private void btnNotificacion_Click(object sender, EventArgs e)
        {
            DesplegarVentana(new FirmaDocMultiple(btnNotificacion), sender);
        }

        private void btnMenuConfig_Click(object sender, EventArgs e)
        {
            // A new configuration screen is built on every click and receives the footer label and
            // three header buttons.
            DesplegarVentana(new FirmaDocConfiguracion(lblFirmante, btnNotificacion, btnMenuUnitaria, btnMenuMultiple), sender);
        }
    }
}
