namespace FirmaDigital.Views.FirmaDoc
{
    partial class FirmaDocUnitaria
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FirmaDocUnitaria));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.btnRecargar = new System.Windows.Forms.Button();
            this.btnAgregarPdf = new System.Windows.Forms.Button();
            this.btnFirmar1 = new System.Windows.Forms.Button();
            this.checkSeleccionFirma = new System.Windows.Forms.CheckBox();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.lblSinArchivos = new System.Windows.Forms.Label();
            this.gvFirmaUnitaria = new System.Windows.Forms.DataGridView();
            this.oFilePdf = new System.Windows.Forms.OpenFileDialog();
            this.imgEstatusFirma = new System.Windows.Forms.ImageList(this.components);
            this.dataGridViewDisableCheckBoxColumn1 = new FirmaDigital.Models.extender.DataGridViewDisableCheckBoxColumn();
            this.colFirmar = new FirmaDigital.Models.extender.DataGridViewDisableCheckBoxColumn();
            this.colNombre = new System.Windows.Forms.DataGridViewLinkColumn();
            this.colRuta = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNumFIrmas = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDetalle = new System.Windows.Forms.DataGridViewImageColumn();
            this.colEstatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEstatusText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlHeader.SuspendLayout();
            this.pnlBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvFirmaUnitaria)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.btnRecargar);
            this.pnlHeader.Controls.Add(this.btnAgregarPdf);
            this.pnlHeader.Controls.Add(this.btnFirmar1);
            this.pnlHeader.Controls.Add(this.checkSeleccionFirma);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Margin = new System.Windows.Forms.Padding(4);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Padding = new System.Windows.Forms.Padding(0, 30, 0, 0);
            this.pnlHeader.Size = new System.Drawing.Size(1284, 70);
            this.pnlHeader.TabIndex = 0;
            // 
            // btnRecargar
            // 
            this.btnRecargar.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnRecargar.FlatAppearance.BorderSize = 0;
            this.btnRecargar.Image = global::FirmaDigital.Properties.Resources.recargar_24px;
            this.btnRecargar.Location = new System.Drawing.Point(744, 30);
            this.btnRecargar.Name = "btnRecargar";
            this.btnRecargar.Size = new System.Drawing.Size(180, 40);
            this.btnRecargar.TabIndex = 6;
            this.btnRecargar.Text = "Limpiar tabla";
            this.btnRecargar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRecargar.UseVisualStyleBackColor = true;
            this.btnRecargar.Click += new System.EventHandler(this.btnRecargar_Click);
            // 
            // btnAgregarPdf
            // 
            this.btnAgregarPdf.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnAgregarPdf.FlatAppearance.BorderSize = 0;
            this.btnAgregarPdf.Image = global::FirmaDigital.Properties.Resources.pdf_24px;
            this.btnAgregarPdf.Location = new System.Drawing.Point(924, 30);
            this.btnAgregarPdf.Name = "btnAgregarPdf";
            this.btnAgregarPdf.Size = new System.Drawing.Size(180, 40);
            this.btnAgregarPdf.TabIndex = 5;
            this.btnAgregarPdf.Text = "Agregar nuevo PDF";
            this.btnAgregarPdf.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAgregarPdf.UseVisualStyleBackColor = true;
            this.btnAgregarPdf.Click += new System.EventHandler(this.btnAgregarPdf_Click);
            // 
            // btnFirmar1
            // 
            this.btnFirmar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnFirmar1.FlatAppearance.BorderSize = 0;
            this.btnFirmar1.Image = global::FirmaDigital.Properties.Resources.firma_24px;
            this.btnFirmar1.Location = new System.Drawing.Point(1104, 30);
            this.btnFirmar1.Name = "btnFirmar1";
            this.btnFirmar1.Size = new System.Drawing.Size(180, 40);
            this.btnFirmar1.TabIndex = 3;
            this.btnFirmar1.Text = "Firmar PDF";
            this.btnFirmar1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnFirmar1.UseVisualStyleBackColor = true;
            this.btnFirmar1.Click += new System.EventHandler(this.btnFirmar_Click);
            // 
            // checkSeleccionFirma
            // 
            this.checkSeleccionFirma.AutoSize = true;
            this.checkSeleccionFirma.Checked = true;
            this.checkSeleccionFirma.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkSeleccionFirma.Location = new System.Drawing.Point(22, 41);
            this.checkSeleccionFirma.Name = "checkSeleccionFirma";
            this.checkSeleccionFirma.Size = new System.Drawing.Size(136, 21);
            this.checkSeleccionFirma.TabIndex = 3;
            this.checkSeleccionFirma.Text = "Seleccionar todo";
            this.checkSeleccionFirma.UseVisualStyleBackColor = true;
            this.checkSeleccionFirma.CheckedChanged += new System.EventHandler(this.checkSeleccionFirma_CheckedChanged);
            // 
            // pnlBody
            // 
            this.pnlBody.Controls.Add(this.lblSinArchivos);
            this.pnlBody.Controls.Add(this.gvFirmaUnitaria);
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBody.Location = new System.Drawing.Point(0, 70);
            this.pnlBody.Margin = new System.Windows.Forms.Padding(4);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(1284, 491);
            this.pnlBody.TabIndex = 1;
            // 
            // lblSinArchivos
            // 
            this.lblSinArchivos.BackColor = System.Drawing.Color.Gainsboro;
            this.lblSinArchivos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSinArchivos.Font = new System.Drawing.Font("Arial", 27.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSinArchivos.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblSinArchivos.Location = new System.Drawing.Point(0, 0);
            this.lblSinArchivos.Name = "lblSinArchivos";
            this.lblSinArchivos.Size = new System.Drawing.Size(1284, 491);
            this.lblSinArchivos.TabIndex = 1;
            this.lblSinArchivos.Text = "Ningún documento cargado para firmar";
            this.lblSinArchivos.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSinArchivos.Visible = false;
            // 
            // gvFirmaUnitaria
            // 
            this.gvFirmaUnitaria.AllowUserToAddRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gvFirmaUnitaria.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gvFirmaUnitaria.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gvFirmaUnitaria.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.gvFirmaUnitaria.BackgroundColor = System.Drawing.Color.White;
            this.gvFirmaUnitaria.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gvFirmaUnitaria.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.gvFirmaUnitaria.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(41, 126, 230);
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 11.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvFirmaUnitaria.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.gvFirmaUnitaria.ColumnHeadersHeight = 40;
            this.gvFirmaUnitaria.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFirmar,
            this.colNombre,
            this.colRuta,
            this.colNumFIrmas,
            this.colDetalle,
            this.colEstatus,
            this.colEstatusText});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 11.25F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gvFirmaUnitaria.DefaultCellStyle = dataGridViewCellStyle3;
            this.gvFirmaUnitaria.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvFirmaUnitaria.EnableHeadersVisualStyles = false;
            this.gvFirmaUnitaria.Location = new System.Drawing.Point(0, 0);
            this.gvFirmaUnitaria.Name = "gvFirmaUnitaria";
            this.gvFirmaUnitaria.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Sunken;
            this.gvFirmaUnitaria.RowHeadersVisible = false;
            this.gvFirmaUnitaria.RowTemplate.DividerHeight = 1;
            this.gvFirmaUnitaria.RowTemplate.Height = 30;
            this.gvFirmaUnitaria.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.gvFirmaUnitaria.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvFirmaUnitaria.Size = new System.Drawing.Size(1284, 491);
            this.gvFirmaUnitaria.TabIndex = 0;
            this.gvFirmaUnitaria.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvFirmaUnitaria_CellContentClick);
            // 
            // oFilePdf
            // 
            this.oFilePdf.Filter = "Archivos PDF (*.pdf)|*.pdf";
            this.oFilePdf.Multiselect = true;
            // 
            // imgEstatusFirma
            // 
            this.imgEstatusFirma.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgEstatusFirma.ImageStream")));
            this.imgEstatusFirma.TransparentColor = System.Drawing.Color.Transparent;
            this.imgEstatusFirma.Images.SetKeyName(0, "Logo_LANNOTIA_h_a.jpg");
            this.imgEstatusFirma.Images.SetKeyName(1, "ok_v2_512px.png");
            // 
            // dataGridViewDisableCheckBoxColumn1
            // 
            this.dataGridViewDisableCheckBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewDisableCheckBoxColumn1.FillWeight = 126.9036F;
            this.dataGridViewDisableCheckBoxColumn1.HeaderText = "FIRMAR";
            this.dataGridViewDisableCheckBoxColumn1.Name = "dataGridViewDisableCheckBoxColumn1";
            // 
            // colFirmar
            // 
            this.colFirmar.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.NullValue = false;
            this.colFirmar.DefaultCellStyle = dataGridViewCellStyle4;
            this.colFirmar.FillWeight = 126.9036F;
            this.colFirmar.HeaderText = "SELECCIONAR";
            this.colFirmar.Name = "colFirmar";
            this.colFirmar.Width = 117;
            // 
            // colNombre
            // 
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            this.colNombre.DefaultCellStyle = dataGridViewCellStyle5;
            this.colNombre.FillWeight = 73.2868F;
            this.colNombre.HeaderText = "NOMBRE";
            this.colNombre.LinkColor = System.Drawing.Color.Black;
            this.colNombre.Name = "colNombre";
            this.colNombre.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colNombre.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colNombre.VisitedLinkColor = System.Drawing.Color.Black;
            // 
            // colRuta
            // 
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colRuta.DefaultCellStyle = dataGridViewCellStyle6;
            this.colRuta.FillWeight = 73.2868F;
            this.colRuta.HeaderText = "UBICACIÓN";
            this.colRuta.Name = "colRuta";
            // 
            // colNumFIrmas
            // 
            this.colNumFIrmas.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Arial", 9.75F);
            this.colNumFIrmas.DefaultCellStyle = dataGridViewCellStyle7;
            this.colNumFIrmas.FillWeight = 60F;
            this.colNumFIrmas.HeaderText = "FIRMAS INCLUIDAS";
            this.colNumFIrmas.Name = "colNumFIrmas";
            this.colNumFIrmas.Width = 149;
            // 
            // colDetalle
            // 
            this.colDetalle.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colDetalle.FillWeight = 93.27411F;
            this.colDetalle.HeaderText = "DETALLES";
            this.colDetalle.Name = "colDetalle";
            this.colDetalle.Width = 86;
            // 
            // colEstatus
            // 
            this.colEstatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colEstatus.DefaultCellStyle = dataGridViewCellStyle8;
            this.colEstatus.HeaderText = "ESTATUS";
            this.colEstatus.Name = "colEstatus";
            this.colEstatus.ReadOnly = true;
            this.colEstatus.Width = 96;
            // 
            // colEstatusText
            // 
            this.colEstatusText.HeaderText = "Estatus";
            this.colEstatusText.Name = "colEstatusText";
            this.colEstatusText.ReadOnly = true;
            this.colEstatusText.Visible = false;
            // 
            // FirmaDocUnitaria
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1284, 561);
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.pnlHeader);
            this.Font = new System.Drawing.Font("Arial", 11.25F);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FirmaDocUnitaria";
            this.Text = "FirmaUnitaria";
            this.Load += new System.EventHandler(this.FirmaDocUnitaria_Load);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlBody.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvFirmaUnitaria)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.CheckBox checkSeleccionFirma;
        private System.Windows.Forms.DataGridView gvFirmaUnitaria;
        private System.Windows.Forms.OpenFileDialog oFilePdf;
        private System.Windows.Forms.ImageList imgEstatusFirma;
        private System.Windows.Forms.Button btnFirmar1;
        private System.Windows.Forms.Button btnRecargar;
        private System.Windows.Forms.Button btnAgregarPdf;
        private FirmaDigital.Models.extender.DataGridViewDisableCheckBoxColumn dataGridViewDisableCheckBoxColumn1;
        private System.Windows.Forms.Label lblSinArchivos;
        private FirmaDigital.Models.extender.DataGridViewDisableCheckBoxColumn colFirmar;
        private System.Windows.Forms.DataGridViewLinkColumn colNombre;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRuta;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNumFIrmas;
        private System.Windows.Forms.DataGridViewImageColumn colDetalle;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEstatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEstatusText;
    }
}
