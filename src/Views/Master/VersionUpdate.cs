/*
 * Acts as a startup gate that compares the installed product version with the version published in
 * a remote JSON file. If the remote version is newer, the form stays open with btnActualizar
 * enabled. Otherwise it opens FirmaDoc modally and closes itself once that window returns.
 * Pressing update downloads the installer asynchronously into an actualizaciones folder under the
 * user's personal folder. When the download completes, it writes and runs a batch script that
 * stops the app, installs the package, deletes it and restarts the app while this process exits.
 */
using FirmaDigital.Models;
using FirmaDigital.Models.AppJson;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace FirmaDigital.Views.Master
{
    public partial class VersionUpdate : Form
    {
        /// <summary>
        /// Control fields assigned by InitializeComponent in the designer part of this class.
        /// </summary>
        private Label lblTitulo;
        private Label lblVersionInstaladaTitulo;
        private Label lblVersionActualTitulo;
        private Label lblVersionInstalada;
        private Label lblVersionActual;
        private Button btnActualizar;
        private PictureBox pictureBox1;
        public VersionUpdate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The version check runs inside the Load event, so the whole main-window session runs
        /// within this handler.
        /// </summary>
        private void VersionUpdate_Load(object sender, EventArgs e)
        {
            checkUpdate();
        }

        private void checkUpdate()
        {
            var urlConfigMsi = IdAppSettings.FIRMA_APP_JSON;
            try
            {
                // The download is synchronous, so the UI thread waits until the JSON arrives or
                // the request fails.
                var wc = new WebClient();
                string configJson = wc.DownloadString(urlConfigMsi);
                AppConfigJson configApp = JsonConvert.DeserializeObject<AppConfigJson>(configJson);
                var productVersion = Application.ProductVersion;
                lblVersionInstalada.Text = productVersion; 
                lblVersionActual.Text = configApp.Version;
                // Versions are compared as System.Version, not as text, so "1.10.0" beats "1.9.0".
                // A malformed version string throws here and lands in the catch below.
                if (new Version(configApp.Version) > new Version(productVersion))
                {
                    btnActualizar.Enabled = true;
                    lblVersionActual.Show();
                    lblVersionActualTitulo.Show();
                }
                else
                {
                    // When up to date, FirmaDoc runs modally and this form closes only after
                    // FirmaDoc is closed.
                    FirmaDoc Fdoc = new FirmaDoc();
                    Fdoc.ShowDialog();
                    Close();
                }
            }
            catch (Exception exc)
            {
                // Only this one HResult gets the internet-access message and closes the form. Any
                // other error shows a warning and leaves this form open.
                if (exc.HResult == -2146233079)
                {
                    MessageBox.Show("Firmadoc requiere acceso a internet para su correcto funcionamiento. Favor de verificar su conexión.", "Problemas con la conexión a internet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Close();
                }
                else
                {
                    MessageBox.Show(string.Format("Verifique su conexión a internet (error: {0}, id: {1})", exc.Message, exc.HResult), "Ocurrió un error inesperado. ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        //ejecuto el update
        private void initScript(string rutaDescarga, string nombreArchivo)
        {
            // The script sits next to the downloaded installer; in the template, {0} is the
            // installer path and {1} the application folder used to restart the app.
            var ruta = Path.Combine(rutaDescarga, "update.bat");
            var contenido = "@echo off\r\nTaskkill /f /im Firmadoc.exe\r\n:exit\r\nmsiexec.exe /i \"{0}\" /norestart\r\ndel \"{0}\"\r\ncd \"{1}\"\r\nstart Firmadoc.exe";
            File.WriteAllText(ruta, string.Format(contenido, Path.Combine(rutaDescarga, nombreArchivo), Application.StartupPath));
            var process = new Process();
            process.StartInfo.FileName = ruta;
            process.StartInfo.Arguments = "";
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.Verb = "runas";
            process.Start();
            // Exiting right after launching the script frees the running executable for the
            // installer, and the script's Taskkill covers any copy still running.
            Environment.Exit(1);
        }

        private void btnActualizar_Click(object sender, EventArgs e)
        {
            // Nothing is downloaded unless the user answers Yes.
            DialogResult response = MessageBox.Show("Este proceso puede tardar varios minutos. ¿Deseas realizar esta acción ahora?", "Nueva actualización", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (response == DialogResult.Yes)
            {
                btnActualizar.Text = "Descargando . . .";
                btnActualizar.Enabled = false;
                var Web = new WebClient();
                // The installer folder is created if missing; CreateDirectory does nothing when it
                // already exists.
                var pathMSI = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), IdAppSettings.FIRMA_NOMBRE_RUTA, "actualizaciones");
                var nombreMSI = IdAppSettings.FIRMA_ARCHIVO_VERSION;
                Directory.CreateDirectory(pathMSI);
                var urlFile = Path.Combine(pathMSI, nombreMSI);
                // The completion handler is attached before the download starts, so both success
                // and failure reach Web_DownloadFileCompleted.
                Web.DownloadFileCompleted += Web_DownloadFileCompleted;
                // Leftovers from an earlier attempt, both installer and script, are removed first
                // so the new download and script start fresh.
                if (File.Exists(urlFile)) File.Delete(urlFile);
                if (File.Exists(Path.Combine(pathMSI, "update.bat"))) File.Delete(Path.Combine(pathMSI, "update.bat"));
                Web.DownloadFileAsync(new Uri(IdAppSettings.FIRMA_MSI), urlFile);
            }
        }

        /// <summary>
        /// On failure or cancellation, any partial installer is deleted, with IO and permission
        /// errors ignored. The reason is then shown and the button restored for a retry. On
        /// success, the same folder and file name are passed to initScript.
        /// </summary>
        private void Web_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Cancelled || e.Error != null)
            {
                var archivo = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), IdAppSettings.FIRMA_NOMBRE_RUTA, "actualizaciones", IdAppSettings.FIRMA_ARCHIVO_VERSION);
                try
                {
                    if (File.Exists(archivo)) File.Delete(archivo);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
                var mensaje = e.Error != null ? e.Error.Message : "Descarga cancelada";
                MessageBox.Show(string.Format("No fue posible descargar la actualización (error: {0})", mensaje), "Ocurrió un error inesperado. ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                btnActualizar.Text = "Actualizar";
                btnActualizar.Enabled = true;
                return;
            }
            initScript(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), IdAppSettings.FIRMA_NOMBRE_RUTA, "actualizaciones"), IdAppSettings.FIRMA_ARCHIVO_VERSION);
        }
    }
}
