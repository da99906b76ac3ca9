namespace FirmaDigital.Views.FirmaDoc
{
    partial class FirmaDocMultiple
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlHeander = new System.Windows.Forms.Panel();
            this.gbActividad = new System.Windows.Forms.GroupBox();
            this.lblNivelAlta = new System.Windows.Forms.Label();
            this.lblNivelMedio = new System.Windows.Forms.Label();
            this.lblNivelBajo = new System.Windows.Forms.Label();
            this.lblColorBajo = new System.Windows.Forms.Label();
            this.lblColorMedio = new System.Windows.Forms.Label();
            this.lblColorAlta = new System.Windows.Forms.Label();
            this.btnRecargar = new System.Windows.Forms.Button();
            this.btnCrearFlujo = new System.Windows.Forms.Button();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.gvFirmaMultiple = new System.Windows.Forms.DataGridView();
            this.oFilePdf = new System.Windows.Forms.OpenFileDialog();
            this.dataGridViewDisableButtonColumn1 = new FirmaDigital.Models.extender.DataGridViewDisableButtonColumn();
            this.ColNivel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNombre = new System.Windows.Forms.DataGridViewLinkColumn();
            this.colTipoFlujo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNumFirma = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCreador = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFechaCreacion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDetalle = new System.Windows.Forms.DataGridViewImageColumn();
            this.colEstatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFirmar = new FirmaDigital.Models.extender.DataGridViewDisableButtonColumn();
            this.colIdDocumento = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEstatusText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOrden = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFormato = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColIdEstatusDoc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColEmployeeId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlHeander.SuspendLayout();
            this.gbActividad.SuspendLayout();
            this.pnlBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvFirmaMultiple)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlHeander
            // 
            this.pnlHeander.Controls.Add(this.gbActividad);
            this.pnlHeander.Controls.Add(this.btnRecargar);
            this.pnlHeander.Controls.Add(this.btnCrearFlujo);
            this.pnlHeander.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeander.Location = new System.Drawing.Point(0, 0);
            this.pnlHeander.Margin = new System.Windows.Forms.Padding(4);
            this.pnlHeander.Name = "pnlHeander";
            this.pnlHeander.Padding = new System.Windows.Forms.Padding(0, 30, 0, 0);
            this.pnlHeander.Size = new System.Drawing.Size(1284, 70);
            this.pnlHeander.TabIndex = 0;
            // 
            // gbActividad
            // 
            this.gbActividad.Controls.Add(this.lblNivelAlta);
            this.gbActividad.Controls.Add(this.lblNivelMedio);
            this.gbActividad.Controls.Add(this.lblNivelBajo);
            this.gbActividad.Controls.Add(this.lblColorBajo);
            this.gbActividad.Controls.Add(this.lblColorMedio);
            this.gbActividad.Controls.Add(this.lblColorAlta);
            this.gbActividad.Location = new System.Drawing.Point(12, 23);
            this.gbActividad.Name = "gbActividad";
            this.gbActividad.Size = new System.Drawing.Size(535, 47);
            this.gbActividad.TabIndex = 9;
            this.gbActividad.TabStop = false;
            this.gbActividad.Text = "Actividad registrada";
            // 
            // lblNivelAlta
            // 
            this.lblNivelAlta.AutoSize = true;
            this.lblNivelAlta.Location = new System.Drawing.Point(36, 21);
            this.lblNivelAlta.Name = "lblNivelAlta";
            this.lblNivelAlta.Size = new System.Drawing.Size(103, 17);
            this.lblNivelAlta.TabIndex = 5;
            this.lblNivelAlta.Text = "Menor a 2 días";
            // 
            // lblNivelMedio
            // 
            this.lblNivelMedio.AutoSize = true;
            this.lblNivelMedio.Location = new System.Drawing.Point(168, 21);
            this.lblNivelMedio.Name = "lblNivelMedio";
            this.lblNivelMedio.Size = new System.Drawing.Size(103, 17);
            this.lblNivelMedio.TabIndex = 4;
            this.lblNivelMedio.Text = "Menor a 5 días";
            // 
            // lblNivelBajo
            // 
            this.lblNivelBajo.AutoSize = true;
            this.lblNivelBajo.Location = new System.Drawing.Point(303, 21);
            this.lblNivelBajo.Name = "lblNivelBajo";
            this.lblNivelBajo.Size = new System.Drawing.Size(220, 17);
            this.lblNivelBajo.TabIndex = 3;
            this.lblNivelBajo.Text = "Menor a 7 días (baja automática)";
            // 
            // lblColorBajo
            // 
            this.lblColorBajo.AutoSize = true;
            this.lblColorBajo.BackColor = System.Drawing.Color.White;
            this.lblColorBajo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(53)))), ((int)(((byte)(69)))));
            this.lblColorBajo.Location = new System.Drawing.Point(278, 21);
            this.lblColorBajo.Name = "lblColorBajo";
            this.lblColorBajo.Size = new System.Drawing.Size(19, 17);
            this.lblColorBajo.TabIndex = 2;
            this.lblColorBajo.Text = "█";
            // 
            // lblColorMedio
            // 
            this.lblColorMedio.AutoSize = true;
            this.lblColorMedio.BackColor = System.Drawing.Color.White;
            this.lblColorMedio.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(241)))), ((int)(((byte)(29)))));
            this.lblColorMedio.Location = new System.Drawing.Point(143, 21);
            this.lblColorMedio.Name = "lblColorMedio";
            this.lblColorMedio.Size = new System.Drawing.Size(19, 17);
            this.lblColorMedio.TabIndex = 1;
            this.lblColorMedio.Text = "█";
            // 
            // lblColorAlta
            // 
            this.lblColorAlta.AutoSize = true;
            this.lblColorAlta.BackColor = System.Drawing.Color.White;
            this.lblColorAlta.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(167)))), ((int)(((byte)(69)))));
            this.lblColorAlta.Location = new System.Drawing.Point(11, 21);
            this.lblColorAlta.Name = "lblColorAlta";
            this.lblColorAlta.Size = new System.Drawing.Size(19, 17);
            this.lblColorAlta.TabIndex = 0;
            this.lblColorAlta.Text = "█";
            // 
            // btnRecargar
            // 
            this.btnRecargar.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnRecargar.FlatAppearance.BorderSize = 0;
            this.btnRecargar.Image = global::FirmaDigital.Properties.Resources.recargar_24px;
            this.btnRecargar.Location = new System.Drawing.Point(924, 30);
            this.btnRecargar.Name = "btnRecargar";
            this.btnRecargar.Size = new System.Drawing.Size(180, 40);
            this.btnRecargar.TabIndex = 8;
            this.btnRecargar.Tag = "";
            this.btnRecargar.Text = "Recargar";
            this.btnRecargar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRecargar.UseVisualStyleBackColor = true;
            this.btnRecargar.Click += new System.EventHandler(this.btnRecargar_Click);
            // 
            // btnCrearFlujo
            // 
            this.btnCrearFlujo.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCrearFlujo.FlatAppearance.BorderSize = 0;
            this.btnCrearFlujo.Image = global::FirmaDigital.Properties.Resources.pdf_24px;
            this.btnCrearFlujo.Location = new System.Drawing.Point(1104, 30);
            this.btnCrearFlujo.Name = "btnCrearFlujo";
            this.btnCrearFlujo.Size = new System.Drawing.Size(180, 40);
            this.btnCrearFlujo.TabIndex = 7;
            this.btnCrearFlujo.Text = "Crear flujo de firma";
            this.btnCrearFlujo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCrearFlujo.UseVisualStyleBackColor = true;
            this.btnCrearFlujo.Click += new System.EventHandler(this.btnCrearFlujo_Click);
            // 
            // pnlBody
            // 
            this.pnlBody.Controls.Add(this.gvFirmaMultiple);
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBody.Location = new System.Drawing.Point(0, 70);
            this.pnlBody.Margin = new System.Windows.Forms.Padding(4);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(1284, 491);
            this.pnlBody.TabIndex = 1;
            // 
            // gvFirmaMultiple
            // 
            this.gvFirmaMultiple.AllowUserToAddRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gvFirmaMultiple.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gvFirmaMultiple.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gvFirmaMultiple.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.gvFirmaMultiple.BackgroundColor = System.Drawing.Color.White;
            this.gvFirmaMultiple.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gvFirmaMultiple.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.gvFirmaMultiple.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(126)))), ((int)(((byte)(230)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 11.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvFirmaMultiple.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.gvFirmaMultiple.ColumnHeadersHeight = 40;
            this.gvFirmaMultiple.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColNivel,
            this.colNombre,
            this.colTipoFlujo,
            this.colNumFirma,
            this.colCreador,
            this.colFechaCreacion,
            this.colDetalle,
            this.colEstatus,
            this.colFirmar,
            this.colIdDocumento,
            this.colUser,
            this.colDisplay,
            this.colEstatusText,
            this.colOrden,
            this.colFormato,
            this.ColIdEstatusDoc,
            this.ColEmployeeId});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 11.25F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gvFirmaMultiple.DefaultCellStyle = dataGridViewCellStyle3;
            this.gvFirmaMultiple.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvFirmaMultiple.EnableHeadersVisualStyles = false;
            this.gvFirmaMultiple.Location = new System.Drawing.Point(0, 0);
            this.gvFirmaMultiple.Name = "gvFirmaMultiple";
            this.gvFirmaMultiple.RowHeadersVisible = false;
            this.gvFirmaMultiple.RowTemplate.DividerHeight = 1;
            this.gvFirmaMultiple.RowTemplate.Height = 30;
            this.gvFirmaMultiple.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.gvFirmaMultiple.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvFirmaMultiple.Size = new System.Drawing.Size(1284, 491);
            this.gvFirmaMultiple.TabIndex = 1;
            this.gvFirmaMultiple.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvFirmaMultiple_CellContentClick);
            // 
            // oFilePdf
            // 
            this.oFilePdf.Filter = "Archivos PDF (*.pdf)|*.pdf";
            // 
            // dataGridViewDisableButtonColumn1
            // 
            this.dataGridViewDisableButtonColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewDisableButtonColumn1.HeaderText = "Firma";
            this.dataGridViewDisableButtonColumn1.Name = "dataGridViewDisableButtonColumn1";
            this.dataGridViewDisableButtonColumn1.ReadOnly = true;
            this.dataGridViewDisableButtonColumn1.Text = "Firmar";
            this.dataGridViewDisableButtonColumn1.UseColumnTextForButtonValue = true;
            // 
            // ColNivel
            // 
            this.ColNivel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColNivel.DefaultCellStyle = dataGridViewCellStyle4;
            this.ColNivel.HeaderText = "";
            this.ColNivel.Name = "ColNivel";
            this.ColNivel.ReadOnly = true;
            this.ColNivel.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColNivel.Width = 50;
            // 
            // colNombre
            // 
            this.colNombre.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Arial", 9.75F);
            this.colNombre.DefaultCellStyle = dataGridViewCellStyle5;
            this.colNombre.FillWeight = 73.2868F;
            this.colNombre.HeaderText = "NOMBRE";
            this.colNombre.LinkColor = System.Drawing.Color.Black;
            this.colNombre.Name = "colNombre";
            this.colNombre.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colNombre.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colNombre.Width = 230;
            // 
            // colTipoFlujo
            // 
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colTipoFlujo.DefaultCellStyle = dataGridViewCellStyle6;
            this.colTipoFlujo.HeaderText = "TIPO DE FLUJO";
            this.colTipoFlujo.Name = "colTipoFlujo";
            this.colTipoFlujo.ReadOnly = true;
            // 
            // colNumFirma
            // 
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Arial", 9.75F);
            this.colNumFirma.DefaultCellStyle = dataGridViewCellStyle7;
            this.colNumFirma.HeaderText = "FIRMAS CAPTURADAS";
            this.colNumFirma.Name = "colNumFirma";
            this.colNumFirma.ReadOnly = true;
            // 
            // colCreador
            // 
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Arial", 9.75F);
            this.colCreador.DefaultCellStyle = dataGridViewCellStyle8;
            this.colCreador.HeaderText = "CREADOR";
            this.colCreador.Name = "colCreador";
            this.colCreador.ReadOnly = true;
            // 
            // colFechaCreacion
            // 
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Arial", 9.75F);
            this.colFechaCreacion.DefaultCellStyle = dataGridViewCellStyle9;
            this.colFechaCreacion.HeaderText = "ÚLTIMA ACTIVIDAD REGISTRADA";
            this.colFechaCreacion.Name = "colFechaCreacion";
            this.colFechaCreacion.ReadOnly = true;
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
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colEstatus.DefaultCellStyle = dataGridViewCellStyle10;
            this.colEstatus.HeaderText = "ESTATUS";
            this.colEstatus.Name = "colEstatus";
            this.colEstatus.ReadOnly = true;
            // 
            // colFirmar
            // 
            this.colFirmar.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Arial", 9.75F);
            this.colFirmar.DefaultCellStyle = dataGridViewCellStyle11;
            this.colFirmar.HeaderText = "ACCIÓN";
            this.colFirmar.Name = "colFirmar";
            this.colFirmar.ReadOnly = true;
            this.colFirmar.Text = "Firmar";
            this.colFirmar.UseColumnTextForButtonValue = true;
            this.colFirmar.Width = 68;
            // 
            // colIdDocumento
            // 
            this.colIdDocumento.HeaderText = "Id_Documento";
            this.colIdDocumento.Name = "colIdDocumento";
            this.colIdDocumento.ReadOnly = true;
            this.colIdDocumento.Visible = false;
            // 
            // colUser
            // 
            this.colUser.HeaderText = "User";
            this.colUser.Name = "colUser";
            this.colUser.ReadOnly = true;
            this.colUser.Visible = false;
            // 
            // colDisplay
            // 
            this.colDisplay.HeaderText = "Display";
            this.colDisplay.Name = "colDisplay";
            this.colDisplay.ReadOnly = true;
            this.colDisplay.Visible = false;
            // 
            // colEstatusText
            // 
            this.colEstatusText.HeaderText = "Estatus";
            this.colEstatusText.Name = "colEstatusText";
            this.colEstatusText.ReadOnly = true;
            this.colEstatusText.Visible = false;
            // 
            // colOrden
            // 
            this.colOrden.HeaderText = "Orden";
            this.colOrden.Name = "colOrden";
            this.colOrden.ReadOnly = true;
            this.colOrden.Visible = false;
            // 
            // colFormato
            // 
            this.colFormato.HeaderText = "Formato";
            this.colFormato.Name = "colFormato";
            this.colFormato.ReadOnly = true;
            this.colFormato.Visible = false;
            // 
            // ColIdEstatusDoc
            // 
            this.ColIdEstatusDoc.HeaderText = "IdEstatusDoc";
            this.ColIdEstatusDoc.Name = "ColIdEstatusDoc";
            this.ColIdEstatusDoc.ReadOnly = true;
            this.ColIdEstatusDoc.Visible = false;
            // 
            // ColEmployeeId
            // 
            this.ColEmployeeId.HeaderText = "EmployeeId";
            this.ColEmployeeId.Name = "ColEmployeeId";
            this.ColEmployeeId.ReadOnly = true;
            this.ColEmployeeId.Visible = false;
            // 
            // FirmaDocMultiple
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1284, 561);
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.pnlHeander);
            this.Font = new System.Drawing.Font("Arial", 11.25F);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FirmaDocMultiple";
            this.Text = "FirmaMultiple";
            this.Load += new System.EventHandler(this.FirmaDocMultiple_Load);
            this.pnlHeander.ResumeLayout(false);
            this.gbActividad.ResumeLayout(false);
            this.gbActividad.PerformLayout();
            this.pnlBody.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvFirmaMultiple)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlHeander;
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.DataGridView gvFirmaMultiple;
        private System.Windows.Forms.OpenFileDialog oFilePdf;
        private FirmaDigital.Models.extender.DataGridViewDisableButtonColumn dataGridViewDisableButtonColumn1;
        private System.Windows.Forms.Button btnRecargar;
        private System.Windows.Forms.Button btnCrearFlujo;
        private System.Windows.Forms.GroupBox gbActividad;
        private System.Windows.Forms.Label lblColorAlta;
        private System.Windows.Forms.Label lblNivelAlta;
        private System.Windows.Forms.Label lblNivelMedio;
        private System.Windows.Forms.Label lblNivelBajo;
        private System.Windows.Forms.Label lblColorBajo;
        private System.Windows.Forms.Label lblColorMedio;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColNivel;
        private System.Windows.Forms.DataGridViewLinkColumn colNombre;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTipoFlujo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNumFirma;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCreador;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFechaCreacion;
        private System.Windows.Forms.DataGridViewImageColumn colDetalle;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEstatus;
        private FirmaDigital.Models.extender.DataGridViewDisableButtonColumn colFirmar;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIdDocumento;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUser;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEstatusText;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOrden;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFormato;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColIdEstatusDoc;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColEmployeeId;
    }
}
