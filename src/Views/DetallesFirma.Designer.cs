namespace FirmaDigital.Views
{
    partial class DetallesFirma
    {
        /// <summary>
        /// Adds the signers and the flow's actions below the signature tree of the base form.
        /// </summary>
        private void InitializeComponent()
        {
            this.gvFirmantes = new System.Windows.Forms.DataGridView();
            this.colOrden = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNombre = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFirmado = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFechaFirmado = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlAcciones = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancelarFlujo = new System.Windows.Forms.Button();
            this.btnRecordatorio = new System.Windows.Forms.Button();
            this.btnSolicitarTiempo = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gvFirmantes)).BeginInit();
            this.pnlAcciones.SuspendLayout();
            this.SuspendLayout();
            // 
            // gvFirmantes
            // 
            this.gvFirmantes.AllowUserToAddRows = false;
            this.gvFirmantes.AllowUserToDeleteRows = false;
            this.gvFirmantes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gvFirmantes.BackgroundColor = System.Drawing.Color.White;
            this.gvFirmantes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colOrden,
            this.colNombre,
            this.colFirmado,
            this.colFechaFirmado});
            this.gvFirmantes.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gvFirmantes.Name = "gvFirmantes";
            this.gvFirmantes.ReadOnly = true;
            this.gvFirmantes.RowHeadersVisible = false;
            this.gvFirmantes.Size = new System.Drawing.Size(704, 180);
            // 
            // colOrden
            // 
            this.colOrden.FillWeight = 15F;
            this.colOrden.HeaderText = "Orden";
            this.colOrden.Name = "colOrden";
            // 
            // colNombre
            // 
            this.colNombre.FillWeight = 50F;
            this.colNombre.HeaderText = "Firmante";
            this.colNombre.Name = "colNombre";
            // 
            // colFirmado
            // 
            this.colFirmado.FillWeight = 15F;
            this.colFirmado.HeaderText = "Firmado";
            this.colFirmado.Name = "colFirmado";
            // 
            // colFechaFirmado
            // 
            this.colFechaFirmado.FillWeight = 35F;
            this.colFechaFirmado.HeaderText = "Fecha de firma";
            this.colFechaFirmado.Name = "colFechaFirmado";
            // 
            // pnlAcciones
            // 
            this.pnlAcciones.Controls.Add(this.btnCancelarFlujo);
            this.pnlAcciones.Controls.Add(this.btnRecordatorio);
            this.pnlAcciones.Controls.Add(this.btnSolicitarTiempo);
            this.pnlAcciones.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlAcciones.Name = "pnlAcciones";
            this.pnlAcciones.Size = new System.Drawing.Size(704, 44);
            // 
            // btnCancelarFlujo
            // 
            this.btnCancelarFlujo.Name = "btnCancelarFlujo";
            this.btnCancelarFlujo.Size = new System.Drawing.Size(200, 34);
            this.btnCancelarFlujo.Text = "Cancelar flujo";
            this.btnCancelarFlujo.Click += new System.EventHandler(this.btnCancelarFlujo_Click);
            // 
            // btnRecordatorio
            // 
            this.btnRecordatorio.Name = "btnRecordatorio";
            this.btnRecordatorio.Size = new System.Drawing.Size(200, 34);
            this.btnRecordatorio.Text = "Enviar recordatorio";
            this.btnRecordatorio.Click += new System.EventHandler(this.btnRecordatorio_Click);
            // 
            // btnSolicitarTiempo
            // 
            this.btnSolicitarTiempo.Name = "btnSolicitarTiempo";
            this.btnSolicitarTiempo.Size = new System.Drawing.Size(200, 34);
            this.btnSolicitarTiempo.Text = "Solicitar más tiempo";
            this.btnSolicitarTiempo.Click += new System.EventHandler(this.btnSolicitarTiempo_Click);
            // 
            // DetallesFirma
            // 
            this.ClientSize = new System.Drawing.Size(704, 535);
            this.Controls.Add(this.gvFirmantes);
            this.Controls.Add(this.pnlAcciones);
            this.Name = "DetallesFirma";
            ((System.ComponentModel.ISupportInitialize)(this.gvFirmantes)).EndInit();
            this.pnlAcciones.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataGridView gvFirmantes;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOrden;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNombre;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFirmado;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFechaFirmado;
        private System.Windows.Forms.FlowLayoutPanel pnlAcciones;
        private System.Windows.Forms.Button btnCancelarFlujo;
        private System.Windows.Forms.Button btnRecordatorio;
        private System.Windows.Forms.Button btnSolicitarTiempo;
    }
}
