/*
 * Shows a document in an embedded WebBrowser, maximized, loaded from the path or address given to
 * the constructor. An optional button saves a copy to a location picked in a SaveFileDialog,
 * suggesting the window title as the file name. Success or failure is reported in a message box.
 * On closing, the browser stops loading and navigates to a blank page.
 */
using FirmaDigital.Properties;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace FirmaDigital.Views
{
    public class VisualizarPDF : Form
    {
        private readonly string Url;
        private readonly string Titulo;

        public VisualizarPDF(string? titulo, string? url, bool barHerramientas)
        {
            InitializeComponent();
            Url = url;
            Titulo = titulo;
            Text = titulo;
            btnGuardarArchivo.Visible = barHerramientas;
            // new(url) builds a Uri, so a null or malformed argument throws here, while the form
            // is being constructed.
            wbPdfView.Url = new(url);
            WindowState = FormWindowState.Maximized;
        }

        private void btnGuardarArchivo_Click(object sender, System.EventArgs e)
        {
            sFilePdf.FileName = Titulo;
            if (sFilePdf.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // File.Copy works only when Url is a file path, not a web address. The true
                    // argument overwrites any existing file at the chosen location, and any
                    // exception becomes the warning below.
                    File.Copy(Url, sFilePdf.FileName, true);
                    MessageBox.Show("El archivo se guardó correctamente.", "Archivo guardado", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch
                {
                    MessageBox.Show("Hubo un problema al guardar el archivo en la ruta especificada, por favor intente cambiar la ruta.", "Problemas al guardar el archivo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void VisualizarPDF_FormClosed(object sender, FormClosedEventArgs e)
        {
            wbPdfView.Stop();
            wbPdfView.Url = new("about:blank");
        }

        // Diseñador
        private IContainer components = null;
        private SaveFileDialog sFilePdf;
        private WebBrowser wbPdfView;
        private Button btnGuardarArchivo;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new(typeof(VisualizarPDF));
            sFilePdf = new SaveFileDialog();
            wbPdfView = new WebBrowser();
            btnGuardarArchivo = new Button();
            SuspendLayout();
            // 
            // sFilePdf
            // 
            sFilePdf.DefaultExt = "pdf";
            resources.ApplyResources(sFilePdf, "sFilePdf");
            // 
            // wbPdfView
            // 
            resources.ApplyResources(wbPdfView, "wbPdfView");
            wbPdfView.Name = "wbPdfView";
            // 
            // btnGuardarArchivo
            // 
            btnGuardarArchivo.BackColor = Color.White;
            btnGuardarArchivo.Cursor = Cursors.Hand;
            resources.ApplyResources(btnGuardarArchivo, "btnGuardarArchivo");
            btnGuardarArchivo.Image = Properties.Resources.guardar_24px;
            btnGuardarArchivo.Name = "btnGuardarArchivo";
            btnGuardarArchivo.UseVisualStyleBackColor = false;
            btnGuardarArchivo.Click += btnGuardarArchivo_Click;
            // 
            // VisualizarPDF
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(btnGuardarArchivo);
            Controls.Add(wbPdfView);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "VisualizarPDF";
            FormClosed += VisualizarPDF_FormClosed;
            ResumeLayout(false);
        }
    }
}
