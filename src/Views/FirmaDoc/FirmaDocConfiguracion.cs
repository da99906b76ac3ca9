/*
 * A Windows Forms screen for choosing a .cer certificate and a .key private key, whose paths are
 * saved to an XML settings file in a temporary folder through XmlSerializer. The saved paths are
 * read back into the form when it opens and again when the reload button is pressed. On save, the
 * certificate is parsed and its CURP and RFC are sent to a web API to look up the signer. If the
 * signer is found, the form writes the signer's name and a notification count into controls owned
 * by the caller and enables the caller's three buttons.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using FirmaDigital.Controllers;
using FirmaDigital.Models;
using FirmaDigital.Models.JsonConsult.fir;
using FirmaDigital.Models.llave;
using FirmaDigital.Models.WebApi;
using FirmaDigital.Models.xml;

namespace FirmaDigital.Views.FirmaDoc
{
    public class FirmaDocConfiguracion : Form
    {
        private string nameFolder;
        private string nameFolderTemp;
        /// <summary>
        /// File name of the settings XML; every read and write combines it with nameFolderTemp.
        /// </summary>
        private static string nameTempXml = IdAppSettings.FIRMA_TEMP_XML;

        /// <summary>
        /// These four controls belong to the calling screen; this form only changes them after a
        /// signer is found on save.
        /// </summary>
        private Label firmante;
        private Button notificacion;
        private Button unitaria;
        private Button multiple;
        DBWebApiClient WFirmaDoc;
        FirmaController firmaController;

        private Panel pnlHeader;
        private Panel pnlBody;
        private Panel pnlFormulario;
        private GroupBox gInfoRutaAccesoRapido;
        private TextBox txtRutaAccesoRapido;
        private Label lblRutaAccesoRapido;
        private GroupBox gInfoArchivos;
        private Label lblCertificado;
        private TextBox txtCertificado;
        private TextBox txtKey;
        private Label lblKey;
        private OpenFileDialog oFileCer;
        private OpenFileDialog oFileKey;
        private FolderBrowserDialog fRutaAccesoRapido;
        private Button btnCertificado;
        private Button btnRutaAccesoRapido;
        private Button btnKey;
        private Button btnCancelar;
        private Button btnGuardar;
        private IContainer components = null;

        /// <summary>
        /// InitializeComponent must run before CargarArchivos, because CargarArchivos writes into
        /// text boxes that InitializeComponent creates.
        /// </summary>
        public FirmaDocConfiguracion(Label firmante, Button notificacion, Button unitaria, Button multiple)
        {
            InitializeComponent();
            CargarArchivos();

            this.firmante = firmante;
            this.notificacion = notificacion;
            this.unitaria = unitaria;
            this.multiple = multiple;

            WFirmaDoc = new DBWebApiClient();
            firmaController = new FirmaController();
        }

        /// <summary>
        /// Refreshes both folder paths and copies the stored certificate and key paths into the
        /// text boxes; the reload button also uses it to throw away any file picks that were not
        /// saved.
        /// </summary>
        private void CargarArchivos()
        {
            nameFolder = ArchivosTemp.GenerarDirectorioRaiz();
            nameFolderTemp = ArchivosTemp.GenerarDirectorioTemp();
            VariablesTemp vt = ArchivosTemp.temp(nameFolderTemp, nameTempXml);
            this.txtCertificado.Text = vt.Certificado;
            this.txtKey.Text = vt.ClavePrivada;
        }

        private void btnCertificado_Click(object sender, EventArgs e)
        {
            if (oFileCer.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The certificate is checked before its path is shown, so if the check throws,
                    // the text box keeps its previous path.
                    firmaController.verificarCer(oFileCer.FileName);
                    this.txtCertificado.Text = oFileCer.FileName;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Problemas al comprobar el certificado", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void btnKey_Click(object sender, EventArgs e)
        {
            if (oFileKey.ShowDialog() == DialogResult.OK)
            {
                // Unlike the certificate, the key file is not checked here; only the dialog's .key
                // filter limits the choice.
                this.txtKey.Text = oFileKey.FileName;
            }
        }

        private void btnRutaAccesoRapido_Click(object sender, EventArgs e)
        {

        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // Both text boxes are disabled, so their values come only from the file dialogs or
            // from the XML loaded by CargarArchivos.
            if (!txtCertificado.Text.Equals("") && !txtKey.Text.Equals(""))
            {
                try
                {
                    VariablesTemp variablesTemp = new VariablesTemp();
                    // If no settings file exists yet, one is written from a new VariablesTemp so
                    // that the read below has a file to load.
                    if (!File.Exists(Path.Combine(nameFolderTemp, nameTempXml)))
                    {
                        llenarXml(variablesTemp);
                    }

                    string xmlContent = File.ReadAllText(Path.Combine(nameFolderTemp, nameTempXml));
                    XmlSerializer serializer = new XmlSerializer(typeof(VariablesTemp));
                    // The stored object is deserialized and only two fields are replaced, so any
                    // other values in the file are written back as they were.
                    variablesTemp = (VariablesTemp)serializer.Deserialize(new StringReader(xmlContent));
                    if (!string.IsNullOrEmpty(txtCertificado.Text))
                    {
                        variablesTemp.Certificado = txtCertificado.Text;
                    }
                    if (!string.IsNullOrEmpty(txtKey.Text))
                    {
                        variablesTemp.ClavePrivada = txtKey.Text;
                    }

                    llenarXml(variablesTemp);
                    nameFolder = ArchivosTemp.GenerarDirectorioRaiz();
                    nameFolderTemp = ArchivosTemp.GenerarDirectorioTemp();
                    // Reads back the file that was just written, so the signer lookup uses the
                    // persisted certificate path.
                    VariablesTemp vt = ArchivosTemp.temp(nameFolderTemp, nameTempXml);

                    PublicKey pbk = new PublicKey(vt.Certificado);
                    // The certificate's CURP is sent as the employee number, together with its
                    // RFC.
                    var fb = this.WFirmaDoc.GetFirmante(new FirmanteJson() { EmployeeNumber = pbk.Datos.Curp, RFC = pbk.Datos.Rfc });
                    if (fb != null)
                    {
                        var firmantedoc = this.WFirmaDoc.GetFirmanteDocumentoId(fb.EmployeeId);
                        firmante.Text = pbk.Datos.Name;
                        // Counts the signer's documents whose EsTurno is true; for example, 5
                        // documents with 2 flagged gives "2".
                        notificacion.Text = firmantedoc.Documentos.Where(c => c.EsTurno == true).ToList().Count.ToString();
                        notificacion.Enabled = true;
                        unitaria.Enabled = true;
                        multiple.Enabled = true;


                        MessageBox.Show("Datos guardados correctamente.", "Acceso rápido", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show("Este certificado no pertenece a ningún usuario de LANNOTIA.", "Acceso rápido", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error al cargar los archivos", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("Faltan datos por capturar. Todos los campos deben tener información para el acceso rápido de los archivos.", "Datos faltantes", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            CargarArchivos();
        }

        /// <summary>
        /// Serializes into memory, loads the result into an XmlDocument and writes its InnerXml as
        /// one line, overwriting the settings file.
        /// </summary>
        private void llenarXml(VariablesTemp variables)
        {
            StreamWriter writer = new StreamWriter(Path.Combine(nameFolderTemp, nameTempXml));

            XmlDocument xmlDocument = new XmlDocument();
            XmlSerializer serializer = new XmlSerializer(variables.GetType());
            using (MemoryStream memoryStream = new MemoryStream())
            {
                serializer.Serialize(memoryStream, variables);
                memoryStream.Position = 0;
                xmlDocument.Load(memoryStream);
            }
            writer.WriteLine(xmlDocument.InnerXml);
            writer.Close();
        }

        private void FirmaDocConfiguracion_Resize(object sender, EventArgs e)
        {
            // Centres the panel by integer halving; with a 1284×561 client area and an 850×345
            // panel, it lands at (217, 108) inside pnlBody.
            pnlFormulario.Location = new Point((this.ClientSize.Width / 2) - (pnlFormulario.Size.Width / 2), (this.ClientSize.Height / 2) - (pnlFormulario.Size.Height / 2));
            pnlFormulario.Anchor = AnchorStyles.None;
        }

        private string versionFirma()
        {
            var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            string buildVersion = "Firmadoc v" + version.Major.ToString()
                                        + "." + version.Minor.ToString()
                                        + "." + version.Build.ToString();
            return buildVersion;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The route group starts hidden, and the three path text boxes are
        /// disabled so they can only be filled by the dialogs or from the saved XML.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlHeader = new Panel();
            this.pnlBody = new Panel();
            this.pnlFormulario = new Panel();
            this.btnCancelar = new Button();
            this.btnGuardar = new Button();
            this.gInfoRutaAccesoRapido = new GroupBox();
            this.btnRutaAccesoRapido = new Button();
            this.txtRutaAccesoRapido = new TextBox();
            this.lblRutaAccesoRapido = new Label();
            this.gInfoArchivos = new GroupBox();
            this.btnKey = new Button();
            this.btnCertificado = new Button();
            this.lblKey = new Label();
            this.lblCertificado = new Label();
            this.txtKey = new TextBox();
            this.txtCertificado = new TextBox();
            this.oFileCer = new OpenFileDialog();
            this.oFileKey = new OpenFileDialog();
            this.fRutaAccesoRapido = new FolderBrowserDialog();
            this.pnlBody.SuspendLayout();
            this.pnlFormulario.SuspendLayout();
            this.gInfoRutaAccesoRapido.SuspendLayout();
            this.gInfoArchivos.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.Dock = DockStyle.Top;
            this.pnlHeader.Location = new Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new Size(1284, 70);
            this.pnlHeader.TabIndex = 0;
            // 
            // pnlBody
            // 
            this.pnlBody.Controls.Add(this.pnlFormulario);
            this.pnlBody.Dock = DockStyle.Fill;
            this.pnlBody.Location = new Point(0, 70);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new Size(1284, 491);
            this.pnlBody.TabIndex = 1;
            // 
            // pnlFormulario
            // 
            this.pnlFormulario.Controls.Add(this.btnCancelar);
            this.pnlFormulario.Controls.Add(this.btnGuardar);
            this.pnlFormulario.Controls.Add(this.gInfoRutaAccesoRapido);
            this.pnlFormulario.Controls.Add(this.gInfoArchivos);
            this.pnlFormulario.Location = new Point(206, 6);
            this.pnlFormulario.Name = "pnlFormulario";
            this.pnlFormulario.Size = new Size(850, 345);
            this.pnlFormulario.TabIndex = 0;
            // 
            // btnCancelar
            // 
            this.btnCancelar.Image = FirmaDigital.Properties.Resources.recargar_24px;
            this.btnCancelar.Location = new Point(678, 142);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new Size(165, 49);
            this.btnCancelar.TabIndex = 36;
            this.btnCancelar.Text = "Regresar datos";
            this.btnCancelar.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnCancelar.UseVisualStyleBackColor = true;
            this.btnCancelar.Click += new EventHandler(this.btnCancelar_Click);
            // 
            // btnGuardar
            // 
            this.btnGuardar.Image = FirmaDigital.Properties.Resources.guardar_24px;
            this.btnGuardar.Location = new Point(507, 142);
            this.btnGuardar.Name = "btnGuardar";
            this.btnGuardar.Size = new Size(165, 49);
            this.btnGuardar.TabIndex = 35;
            this.btnGuardar.Text = "Guardar";
            this.btnGuardar.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnGuardar.UseVisualStyleBackColor = true;
            this.btnGuardar.Click += new EventHandler(this.btnGuardar_Click);
            // 
            // gInfoRutaAccesoRapido
            // 
            this.gInfoRutaAccesoRapido.Controls.Add(this.btnRutaAccesoRapido);
            this.gInfoRutaAccesoRapido.Controls.Add(this.txtRutaAccesoRapido);
            this.gInfoRutaAccesoRapido.Controls.Add(this.lblRutaAccesoRapido);
            this.gInfoRutaAccesoRapido.Location = new Point(4, 198);
            this.gInfoRutaAccesoRapido.Margin = new Padding(4);
            this.gInfoRutaAccesoRapido.Name = "gInfoRutaAccesoRapido";
            this.gInfoRutaAccesoRapido.Padding = new Padding(4);
            this.gInfoRutaAccesoRapido.Size = new Size(839, 85);
            this.gInfoRutaAccesoRapido.TabIndex = 32;
            this.gInfoRutaAccesoRapido.TabStop = false;
            this.gInfoRutaAccesoRapido.Text = "Ruta de acceso rapido";
            this.gInfoRutaAccesoRapido.Visible = false;
            // 
            // btnRutaAccesoRapido
            // 
            this.btnRutaAccesoRapido.Image = FirmaDigital.Properties.Resources.cargar_16px;
            this.btnRutaAccesoRapido.Location = new Point(752, 43);
            this.btnRutaAccesoRapido.Name = "btnRutaAccesoRapido";
            this.btnRutaAccesoRapido.Size = new Size(70, 22);
            this.btnRutaAccesoRapido.TabIndex = 37;
            this.btnRutaAccesoRapido.UseVisualStyleBackColor = true;
            this.btnRutaAccesoRapido.Click += new EventHandler(this.btnRutaAccesoRapido_Click);
            // 
            // txtRutaAccesoRapido
            // 
            this.txtRutaAccesoRapido.Enabled = false;
            this.txtRutaAccesoRapido.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtRutaAccesoRapido.Location = new Point(225, 43);
            this.txtRutaAccesoRapido.Margin = new Padding(4);
            this.txtRutaAccesoRapido.Name = "txtRutaAccesoRapido";
            this.txtRutaAccesoRapido.Size = new Size(520, 21);
            this.txtRutaAccesoRapido.TabIndex = 24;
            // 
            // lblRutaAccesoRapido
            // 
            this.lblRutaAccesoRapido.AutoSize = true;
            this.lblRutaAccesoRapido.Location = new Point(55, 44);
            this.lblRutaAccesoRapido.Margin = new Padding(4, 0, 4, 0);
            this.lblRutaAccesoRapido.Name = "lblRutaAccesoRapido";
            this.lblRutaAccesoRapido.Size = new Size(162, 17);
            this.lblRutaAccesoRapido.TabIndex = 23;
            this.lblRutaAccesoRapido.Text = "Ruta (PDF para firmar):";
            // 
            // gInfoArchivos
            // 
            this.gInfoArchivos.Controls.Add(this.btnKey);
            this.gInfoArchivos.Controls.Add(this.btnCertificado);
            this.gInfoArchivos.Controls.Add(this.lblKey);
            this.gInfoArchivos.Controls.Add(this.lblCertificado);
            this.gInfoArchivos.Controls.Add(this.txtKey);
            this.gInfoArchivos.Controls.Add(this.txtCertificado);
            this.gInfoArchivos.Location = new Point(4, 4);
            this.gInfoArchivos.Margin = new Padding(4);
            this.gInfoArchivos.Name = "gInfoArchivos";
            this.gInfoArchivos.Padding = new Padding(4);
            this.gInfoArchivos.Size = new Size(839, 131);
            this.gInfoArchivos.TabIndex = 31;
            this.gInfoArchivos.TabStop = false;
            this.gInfoArchivos.Text = "Certificado y clave privada";
            // 
            // btnKey
            // 
            this.btnKey.Image = FirmaDigital.Properties.Resources.cargar_16px;
            this.btnKey.Location = new Point(752, 77);
            this.btnKey.Name = "btnKey";
            this.btnKey.Size = new Size(70, 22);
            this.btnKey.TabIndex = 36;
            this.btnKey.UseVisualStyleBackColor = true;
            this.btnKey.Click += new EventHandler(this.btnKey_Click);
            // 
            // btnCertificado
            // 
            this.btnCertificado.Image = FirmaDigital.Properties.Resources.cargar_16px;
            this.btnCertificado.Location = new Point(752, 41);
            this.btnCertificado.Name = "btnCertificado";
            this.btnCertificado.Size = new Size(70, 22);
            this.btnCertificado.TabIndex = 35;
            this.btnCertificado.UseVisualStyleBackColor = true;
            this.btnCertificado.Click += new EventHandler(this.btnCertificado_Click);
            // 
            // lblKey
            // 
            this.lblKey.AutoSize = true;
            this.lblKey.Location = new Point(77, 78);
            this.lblKey.Margin = new Padding(4, 0, 4, 0);
            this.lblKey.Name = "lblKey";
            this.lblKey.Size = new Size(140, 17);
            this.lblKey.TabIndex = 17;
            this.lblKey.Text = "Clave privada (.key):";
            // 
            // lblCertificado
            // 
            this.lblCertificado.AutoSize = true;
            this.lblCertificado.Location = new Point(55, 42);
            this.lblCertificado.Margin = new Padding(4, 0, 4, 0);
            this.lblCertificado.Name = "lblCertificado";
            this.lblCertificado.Size = new Size(162, 17);
            this.lblCertificado.TabIndex = 17;
            this.lblCertificado.Text = "Certificado digital (.cer):";
            // 
            // txtKey
            // 
            this.txtKey.Enabled = false;
            this.txtKey.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtKey.Location = new Point(225, 77);
            this.txtKey.Margin = new Padding(4);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new Size(520, 21);
            this.txtKey.TabIndex = 18;
            // 
            // txtCertificado
            // 
            this.txtCertificado.Enabled = false;
            this.txtCertificado.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtCertificado.Location = new Point(225, 41);
            this.txtCertificado.Margin = new Padding(4);
            this.txtCertificado.Name = "txtCertificado";
            this.txtCertificado.Size = new Size(520, 21);
            this.txtCertificado.TabIndex = 18;
            // 
            // oFileCer
            // 
            this.oFileCer.Filter = "Archivos CER (*.cer)|*.cer";
            // 
            // oFileKey
            // 
            this.oFileKey.Filter = "Archivos KEY (*.key)|*.key";
            // 
            // FirmaDocConfiguracion
            // 
            this.AutoScaleDimensions = new SizeF(8F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(1284, 561);
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.pnlHeader);
            this.Font = new Font("Arial", 11.25F);
            this.Margin = new Padding(4);
            this.Name = "FirmaDocConfiguracion";
            this.Text = "FirmaDocConfiguracion";
            this.Resize += new EventHandler(this.FirmaDocConfiguracion_Resize);
            this.pnlBody.ResumeLayout(false);
            this.pnlFormulario.ResumeLayout(false);
            this.gInfoRutaAccesoRapido.ResumeLayout(false);
            this.gInfoRutaAccesoRapido.PerformLayout();
            this.gInfoArchivos.ResumeLayout(false);
            this.gInfoArchivos.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
