namespace FirmaDigital.Views
{
    partial class DetallesFirmaUnitaria
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetallesFirmaUnitaria));
            this.tvFirmantesPdf = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // tvFirmantesPdf
            // 
            this.tvFirmantesPdf.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvFirmantesPdf.Location = new System.Drawing.Point(0, 0);
            this.tvFirmantesPdf.Margin = new System.Windows.Forms.Padding(4);
            this.tvFirmantesPdf.Name = "tvFirmantesPdf";
            this.tvFirmantesPdf.Size = new System.Drawing.Size(704, 311);
            this.tvFirmantesPdf.TabIndex = 1;
            // 
            // DetallesFirmaUnitaria
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(704, 311);
            this.Controls.Add(this.tvFirmantesPdf);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "DetallesFirmaUnitaria";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Firmadoc - Detalles del documento";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView tvFirmantesPdf;
    }
}
