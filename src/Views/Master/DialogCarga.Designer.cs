using System.Drawing;
using System.Windows.Forms;

namespace FirmaDigital.Views.Master
{
    partial class DialogCarga
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogCarga));
            lblTituloCarga = new Label();
            SuspendLayout();
            // 
            // lblTituloCarga
            // 
            lblTituloCarga.AutoSize = true;
            lblTituloCarga.Font = new Font("Lucida Console", 20.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblTituloCarga.ForeColor = Color.Gray;
            lblTituloCarga.Location = new Point(12, 35);
            lblTituloCarga.Name = "lblTituloCarga";
            lblTituloCarga.Size = new Size(233, 27);
            lblTituloCarga.TabIndex = 1;
            lblTituloCarga.Text = "Procesando...";
            // 
            // DialogCarga
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(224, 224, 224);
            ClientSize = new Size(262, 95);
            Controls.Add(lblTituloCarga);
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "DialogCarga";
            Opacity = 0.9D;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "DialogCarga";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private Label lblTituloCarga;
    }
}
