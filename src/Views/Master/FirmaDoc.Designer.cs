using System.Drawing;
using System.Windows.Forms;

namespace FirmaDigital.Views.Master
{
    partial class FirmaDoc
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Button btnMenuUnitaria;
        private System.Windows.Forms.Button btnMenuMultiple;
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Label lblFirmante;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Button btnMenuConfig;
        private System.Windows.Forms.Button btnNotificacion;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FirmaDoc));
            pnlHeader = new Panel();
            btnNotificacion = new Button();
            btnMenuConfig = new Button();
            btnMenuMultiple = new Button();
            btnMenuUnitaria = new Button();
            pnlBody = new Panel();
            pnlFooter = new Panel();
            lblFirmante = new Label();
            lblVersion = new Label();
            pnlHeader.SuspendLayout();
            pnlFooter.SuspendLayout();
            SuspendLayout();
            // 
            // pnlHeader
            // 
            pnlHeader.BackColor = Color.FromArgb(16, 48, 88);
            pnlHeader.Controls.Add(btnNotificacion);
            pnlHeader.Controls.Add(btnMenuConfig);
            pnlHeader.Controls.Add(btnMenuMultiple);
            pnlHeader.Controls.Add(btnMenuUnitaria);
            pnlHeader.Dock = DockStyle.Top;
            pnlHeader.Location = new Point(0, 0);
            pnlHeader.Name = "pnlHeader";
            pnlHeader.Size = new Size(1284, 40);
            pnlHeader.TabIndex = 0;
            // 
            // btnNotificacion
            // 
            btnNotificacion.BackColor = Color.FromArgb(16, 48, 88);
            btnNotificacion.Dock = DockStyle.Right;
            btnNotificacion.FlatAppearance.BorderSize = 0;
            btnNotificacion.FlatStyle = FlatStyle.Flat;
            btnNotificacion.Font = new Font("Arial", 12.5F, FontStyle.Bold);
            btnNotificacion.ForeColor = Color.Red;
            btnNotificacion.Image = Properties.Resources.campana_24px;
            btnNotificacion.ImageAlign = ContentAlignment.MiddleLeft;
            btnNotificacion.Location = new Point(1164, 0);
            btnNotificacion.Name = "btnNotificacion";
            btnNotificacion.Padding = new Padding(10, 0, 0, 0);
            btnNotificacion.Size = new Size(70, 40);
            btnNotificacion.TabIndex = 9;
            btnNotificacion.Text = "0";
            btnNotificacion.TextAlign = ContentAlignment.TopCenter;
            btnNotificacion.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnNotificacion.UseVisualStyleBackColor = false;
            btnNotificacion.Click += btnNotificacion_Click;
            // 
            // btnMenuConfig
            // 
            btnMenuConfig.BackColor = Color.FromArgb(16, 48, 88);
            btnMenuConfig.Dock = DockStyle.Right;
            btnMenuConfig.FlatAppearance.BorderSize = 0;
            btnMenuConfig.FlatStyle = FlatStyle.Flat;
            btnMenuConfig.Font = new Font("Arial", 12.5F, FontStyle.Bold);
            btnMenuConfig.ForeColor = Color.Gainsboro;
            btnMenuConfig.Image = Properties.Resources.Config_24px;
            btnMenuConfig.ImageAlign = ContentAlignment.MiddleLeft;
            btnMenuConfig.Location = new Point(1234, 0);
            btnMenuConfig.Name = "btnMenuConfig";
            btnMenuConfig.Padding = new Padding(10, 0, 0, 0);
            btnMenuConfig.Size = new Size(50, 40);
            btnMenuConfig.TabIndex = 8;
            btnMenuConfig.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnMenuConfig.UseVisualStyleBackColor = false;
            btnMenuConfig.Click += btnMenuConfig_Click;
            // 
            // btnMenuMultiple
            // 
            btnMenuMultiple.BackColor = Color.FromArgb(16, 48, 88);
            btnMenuMultiple.Dock = DockStyle.Left;
            btnMenuMultiple.FlatAppearance.BorderSize = 0;
            btnMenuMultiple.FlatStyle = FlatStyle.Flat;
            btnMenuMultiple.Font = new Font("Arial", 12.5F, FontStyle.Bold);
            btnMenuMultiple.ForeColor = Color.Gainsboro;
            btnMenuMultiple.Image = Properties.Resources.usuarios_24px;
            btnMenuMultiple.ImageAlign = ContentAlignment.MiddleLeft;
            btnMenuMultiple.Location = new Point(183, 0);
            btnMenuMultiple.Name = "btnMenuMultiple";
            btnMenuMultiple.Padding = new Padding(10, 0, 0, 0);
            btnMenuMultiple.Size = new Size(183, 40);
            btnMenuMultiple.TabIndex = 7;
            btnMenuMultiple.Text = "Firma Múltiple";
            btnMenuMultiple.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnMenuMultiple.UseVisualStyleBackColor = false;
            btnMenuMultiple.Click += btnMenuMultiple_Click;
            // 
            // btnMenuUnitaria
            // 
            btnMenuUnitaria.BackColor = Color.FromArgb(16, 48, 88);
            btnMenuUnitaria.Dock = DockStyle.Left;
            btnMenuUnitaria.FlatAppearance.BorderSize = 0;
            btnMenuUnitaria.FlatStyle = FlatStyle.Flat;
            btnMenuUnitaria.Font = new Font("Arial", 12.5F, FontStyle.Bold);
            btnMenuUnitaria.ForeColor = Color.Gainsboro;
            btnMenuUnitaria.Image = Properties.Resources.usuario_24px;
            btnMenuUnitaria.ImageAlign = ContentAlignment.MiddleLeft;
            btnMenuUnitaria.Location = new Point(0, 0);
            btnMenuUnitaria.Name = "btnMenuUnitaria";
            btnMenuUnitaria.Padding = new Padding(10, 0, 0, 0);
            btnMenuUnitaria.Size = new Size(183, 40);
            btnMenuUnitaria.TabIndex = 0;
            btnMenuUnitaria.Text = "Firma Unitaria";
            btnMenuUnitaria.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnMenuUnitaria.UseVisualStyleBackColor = false;
            btnMenuUnitaria.Click += btnMenuUnitaria_Click;
            // 
            // pnlBody
            // 
            pnlBody.Dock = DockStyle.Fill;
            pnlBody.Location = new Point(0, 40);
            pnlBody.Name = "pnlBody";
            pnlBody.Size = new Size(1284, 521);
            pnlBody.TabIndex = 1;
            // 
            // pnlFooter
            // 
            pnlFooter.BackColor = Color.FromArgb(224, 224, 224);
            pnlFooter.Controls.Add(lblFirmante);
            pnlFooter.Controls.Add(lblVersion);
            pnlFooter.Dock = DockStyle.Bottom;
            pnlFooter.Location = new Point(0, 531);
            pnlFooter.Name = "pnlFooter";
            pnlFooter.Size = new Size(1284, 30);
            pnlFooter.TabIndex = 2;
            // 
            // lblFirmante
            // 
            lblFirmante.BackColor = Color.Transparent;
            lblFirmante.Dock = DockStyle.Left;
            lblFirmante.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblFirmante.Location = new Point(0, 0);
            lblFirmante.Margin = new Padding(0);
            lblFirmante.Name = "lblFirmante";
            lblFirmante.Size = new Size(645, 30);
            lblFirmante.TabIndex = 1;
            lblFirmante.Text = "Firmante no identificado";
            lblFirmante.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblVersion
            // 
            lblVersion.Dock = DockStyle.Right;
            lblVersion.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblVersion.Location = new Point(648, 0);
            lblVersion.Name = "lblVersion";
            lblVersion.Size = new Size(636, 30);
            lblVersion.TabIndex = 0;
            lblVersion.Text = "label1";
            lblVersion.TextAlign = ContentAlignment.MiddleRight;
            // 
            // FirmaDoc
            // 
            AutoScaleDimensions = new SizeF(8F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(1284, 561);
            Controls.Add(pnlFooter);
            Controls.Add(pnlBody);
            Controls.Add(pnlHeader);
            Font = new Font("Arial", 11.25F);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(4);
            MinimumSize = new Size(900, 300);
            Name = "FirmaDoc";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Firmadoc - Firma electrónica avanzada";
            pnlHeader.ResumeLayout(false);
            pnlFooter.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
