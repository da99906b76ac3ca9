/*
 * Asks the user for one line of masked text and returns it through the public Respuesta field. The
 * caller supplies the prompt and the window title. If the field is empty, accepting shows a
 * warning and keeps the dialog open. Respuesta is only set when the dialog closes with
 * DialogResult.OK, so otherwise it stays empty.
 */
using FirmaDigital.Models;
using FirmaDigital.Properties;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FirmaDigital.Views
{
    public class MessageInputBox : Form
    {
        public string Respuesta;
        string pass = "12345678a";

        public MessageInputBox(string? mensaje, string? titulo)
        {
            InitializeComponent();
            lblMessage.Text = mensaje;
            Text = titulo;
            Respuesta = string.Empty;
            txtMessage.Text = IdAppSettings.developerMode ? pass : "";
        }

        private void btnMessage_Click(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtMessage.Text))
            {
                Respuesta = txtMessage.Text;
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                MessageBox.Show("Por favor llena el campo para continuar.", "Datos faltantes", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void cbMostrarPass_CheckedChanged(object sender, System.EventArgs e)
        {
            // '\0' turns masking off so the typed text is shown, and '*' hides each character
            // again.
            txtMessage.PasswordChar = cbMostrarPass.Checked ? '\0' : '*';
        }

        // Diseñador
        private IContainer components = null;
        private TextBox txtMessage;
        private Label lblMessage;
        private Button btnMessage;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private PictureBox pictureBox1;
        private CheckBox cbMostrarPass;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new(typeof(MessageInputBox));
            txtMessage = new TextBox();
            lblMessage = new Label();
            btnMessage = new Button();
            pictureBox1 = new PictureBox();
            cbMostrarPass = new CheckBox();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // txtMessage
            // 
            txtMessage.BackColor = SystemColors.Window;
            txtMessage.Location = new Point(120, 51);
            txtMessage.Margin = new Padding(4);
            txtMessage.Name = "txtMessage";
            txtMessage.PasswordChar = '*';
            txtMessage.Size = new Size(383, 25);
            txtMessage.TabIndex = 0;
            txtMessage.Text = "12345678a";
            // 
            // lblMessage
            // 
            lblMessage.AutoSize = true;
            lblMessage.Location = new Point(120, 16);
            lblMessage.Margin = new Padding(4, 0, 4, 0);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new Size(38, 17);
            lblMessage.TabIndex = 1;
            lblMessage.Text = "label";
            // 
            // btnMessage
            // 
            btnMessage.Location = new Point(403, 82);
            btnMessage.Margin = new Padding(4);
            btnMessage.Name = "btnMessage";
            btnMessage.Size = new Size(100, 30);
            btnMessage.TabIndex = 2;
            btnMessage.Text = "Aceptar";
            btnMessage.UseVisualStyleBackColor = true;
            btnMessage.Click += btnMessage_Click;
            // 
            // pictureBox1
            // 
            pictureBox1.ErrorImage = null;
            pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.InitialImage = null;
            pictureBox1.Location = new Point(13, 13);
            pictureBox1.Margin = new Padding(4);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(96, 96);
            pictureBox1.TabIndex = 3;
            pictureBox1.TabStop = false;
            // 
            // cbMostrarPass
            // 
            cbMostrarPass.AutoSize = true;
            cbMostrarPass.Location = new Point(123, 88);
            cbMostrarPass.Name = "cbMostrarPass";
            cbMostrarPass.Size = new Size(153, 21);
            cbMostrarPass.TabIndex = 4;
            cbMostrarPass.Text = "Mostrar contraseña";
            cbMostrarPass.UseVisualStyleBackColor = true;
            cbMostrarPass.CheckedChanged += cbMostrarPass_CheckedChanged;
            // 
            // MessageInputBox
            // 
            AutoScaleDimensions = new SizeF(8F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(516, 125);
            Controls.Add(cbMostrarPass);
            Controls.Add(pictureBox1);
            Controls.Add(btnMessage);
            Controls.Add(lblMessage);
            Controls.Add(txtMessage);
            Font = new Font("Arial", 11.25F);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(4);
            Name = "MessageInputBox";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "MessageInputBox";
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
