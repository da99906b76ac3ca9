/*
 * Shows a fixed warning dialog with a checkbox and saves the checkbox state back to a settings
 * file. The constructor loads a VariablesTemp object through ArchivosTemp.temp, using the folder
 * and file names it is given. Accepting copies the checkbox into MostarMensajeNuevoFlujo and calls
 * llenarXml, which serializes the object to that same folder and file. The form then closes with
 * DialogResult.OK.
 */
using FirmaDigital.Models;
using FirmaDigital.Models.xml;
using FirmaDigital.Properties;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace FirmaDigital.Views
{
    public class MessageCheckBox : Form
    {
        string nameFolder;
        string nameFolderTemp;
        string nameTempXml;
        VariablesTemp temp;

        // Diseñador

        private IContainer components = null;

        public MessageCheckBox(string? nameFolder, string? nameFolderTemp, string? nameTempXml)
        {
            InitializeComponent();
            this.nameFolder = nameFolder;
            this.nameFolderTemp = nameFolderTemp;
            this.nameTempXml = nameTempXml;

            // The loaded object is kept for the life of the form, so only the flag changes and
            // every other value read from the file is written back as it was.
            temp = ArchivosTemp.temp(nameFolderTemp, nameTempXml);
        }

        private void btnMessage_Click(object sender, System.EventArgs e)
        {
            temp.MostarMensajeNuevoFlujo = checkMostar.Checked;
            llenarXml(temp);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void llenarXml(VariablesTemp variables)
        {
            //creación del objeto que se usa para escritura
            StreamWriter XmlFile = new StreamWriter(Path.Combine(nameFolderTemp, nameTempXml));
            XmlDocument Document = new XmlDocument();
            XmlSerializer Serializer = new XmlSerializer(variables.GetType());

            using (MemoryStream ms = new MemoryStream())
            {
                Serializer.Serialize(ms, variables);
                // Serialize leaves the stream position at the end, so it must be reset before Load
                // can read the XML.
                ms.Position = 0;
                Document.Load(ms);
            }
            // The whole document goes out as one string plus a line break, and the StreamWriter
            // created on that path replaces the file's previous contents.
            XmlFile.WriteLine(Document.InnerXml);
            XmlFile.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private PictureBox imgAviso;
        private CheckBox checkMostar;
        private Button btnMessage;
        private Label lblMensaje;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new(typeof(MessageCheckBox));
            imgAviso = new PictureBox();
            checkMostar = new CheckBox();
            btnMessage = new Button();
            lblMensaje = new Label();
            ((ISupportInitialize)imgAviso).BeginInit();
            SuspendLayout();
            // 
            // imgAviso
            // 
            imgAviso.Image = Properties.Resources.aviso_128px;
            imgAviso.Location = new Point(12, 12);
            imgAviso.Name = "imgAviso";
            imgAviso.Size = new Size(128, 128);
            imgAviso.TabIndex = 0;
            imgAviso.TabStop = false;
            // 
            // checkMostar
            // 
            checkMostar.AutoSize = true;
            checkMostar.Location = new Point(12, 154);
            checkMostar.Name = "checkMostar";
            checkMostar.Size = new Size(233, 21);
            checkMostar.TabIndex = 1;
            checkMostar.Text = "Dejar de mostrar este mensaje.";
            checkMostar.UseVisualStyleBackColor = true;
            // 
            // btnMessage
            // 
            btnMessage.Location = new Point(403, 148);
            btnMessage.Margin = new Padding(4);
            btnMessage.Name = "btnMessage";
            btnMessage.Size = new Size(100, 30);
            btnMessage.TabIndex = 3;
            btnMessage.Text = "Aceptar";
            btnMessage.UseVisualStyleBackColor = true;
            btnMessage.Click += btnMessage_Click;
            // 
            // lblMensaje
            // 
            lblMensaje.Font = new Font("Arial", 11.25F);
            lblMensaje.Location = new Point(166, 24);
            lblMensaje.MaximumSize = new Size(337, 103);
            lblMensaje.MinimumSize = new Size(337, 103);
            lblMensaje.Name = "lblMensaje";
            lblMensaje.Size = new Size(337, 103);
            lblMensaje.TabIndex = 4;
            lblMensaje.Text = "Firmadoc no identifica si las personas firmantes cuentan con Firma Electrónica Avanzada, verifique lo anterior antes de iniciar un nuevo flujo.";
            lblMensaje.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // MessageCheckBox
            // 
            AutoScaleDimensions = new SizeF(8F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new Size(516, 187);
            Controls.Add(lblMensaje);
            Controls.Add(btnMessage);
            Controls.Add(checkMostar);
            Controls.Add(imgAviso);
            Font = new Font("Arial", 11.25F);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(4);
            Name = "MessageCheckBox";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "¡Aviso importante!";
            ((ISupportInitialize)imgAviso).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
