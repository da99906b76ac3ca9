/*
 * Windows Forms dialog that sets up a multi-signer flow for a PDF. The user picks an unsigned PDF,
 * which is previewed in an embedded browser, chooses a hierarchical or parallel flow, searches
 * users through the web API client and builds an ordered signer list in gvFirmantes. The
 * constructor loads the signed-in user's record and seeds that person as the first signer. On
 * Crear, ObtenerFirmantes turns the grid into FirmanteOrden objects. If the creator is due to sign
 * first, the form asks for the private-key password, then passes everything to
 * FirmaController.generarDocumento. Grid rows are cloned from Rows[0] and counted with the grid's
 * trailing new-row placeholder included, and the order numbers and bounds checks depend on that.
 */
namespace FirmaDigital.Views.Master
{
    using FirmaDigital.Controllers;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class CrearDocumento : Form
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Loading dialog that CargaShow creates and CargaHide closes; it is replaced on every
        /// CargaShow call.
        /// </summary>
        private DialogCarga carga;
        /// <summary>
        /// The signed-in user, looked up by CURP and RFC. It supplies the seeded first row, the
        /// email that cannot be removed, and the user name that ObtenerFirmantes compares to decide
        /// PrimeraFirma.
        /// </summary>
        private Models.JsonConsult.FirmanteView firmante;
        private readonly FirmaController firmaController;
        /// <summary>
        /// Web API client used for the initial user lookup and for user searches.
        /// </summary>
        private readonly Models.WebApi.DBWebApiClient WFirmaDoc;
        /// <summary>
        /// nameFolder is the root folder name placed under the user's Personal folder when output
        /// is saved; the temp folder and XML names locate the VariablesTemp settings.
        /// </summary>
        private string nameFolder, nameFolderTemp, nameTempXml;
        /// <summary>
        /// Settings read from the temp XML: paths of the .cer and .key files, and the flag that
        /// decides whether the new-flow notice is shown.
        /// </summary>
        Models.xml.VariablesTemp temp;

        private System.Windows.Forms.Button btnCrearDocumento;
        private System.Windows.Forms.Button btnCancelar;
        private System.Windows.Forms.Button btnCargarArchivo;
        private FlowLayoutPanel pnlPie;
        private TextBox txtCargarArchivo;
        private GroupBox gPaso1;
        private TableLayoutPanel pnlFormulario;
        private GroupBox gPaso2;
        private RadioButton rBtnTipoFirmaParalela;
        private RadioButton rBtnTipoFirmaSecuencial;
        private GroupBox gPaso3;
        private Label lblPaso3Descripcion;
        private TableLayoutPanel pnlGeneral;
        private TableLayoutPanel pnlPaso3Opciones;
        private TableLayoutPanel pnlPaso3BuscarFirmante;
        private TextBox txtBuscarFirmante;
        private Button btnBuscarFirmante;
        private DataGridView gvMostrarUsuarios;
        private Panel pnlScroll;
        private GroupBox gPaso4;
        private DataGridView gvFirmantes;
        private TableLayoutPanel pnlPaso1SeleccionarPdf;
        private OpenFileDialog oFilePdf;
        private DataGridViewButtonColumn dataGridViewButtonColumn1;
        private DataGridViewButtonColumn dataGridViewButtonColumn2;
        private DataGridViewButtonColumn dataGridViewButtonColumn3;
        private DataGridViewButtonColumn dataGridViewButtonColumn4;
        private DataGridViewTextBoxColumn ColNombre;
        private DataGridViewTextBoxColumn colUserPrincipalName;
        private DataGridViewButtonColumn colAgregar;
        private DataGridViewTextBoxColumn colOrdenFirmante;
        private DataGridViewTextBoxColumn colNombreFirmantes;
        private DataGridViewTextBoxColumn colEmailFirmantes;
        private DataGridViewButtonColumn colUp;
        private DataGridViewButtonColumn colDown;
        private DataGridViewButtonColumn colEliminar;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel pnlPaso1SeleccionarNombreArchivo;
        private Label lblPaso2NombreArchivo;
        private TextBox txtNombreArchivo;
        private WebBrowser webBrowser1;

        /// <summary>
        /// The order of steps matters: firmante must be loaded before cargarFirmante, which reads
        /// its name and email. The unqualified nameFolder and nameFolderTemp used in
        /// ArchivosTemp.temp and MessageCheckBox are the constructor parameters, which shadow the
        /// fields set just above. The notice dialog opens modally before the form itself is shown,
        /// and only while temp.MostarMensajeNuevoFlujo is false.
        /// </summary>
        public CrearDocumento(string url, string nombrePdf, string curp, string rfc, string nameFolder, string nameFolderTemp, string nameTempXml)
        {
            InitializeComponent();
            txtNombreArchivo.Text = nombrePdf;
            txtCargarArchivo.Text = url;
            webBrowser1.Navigate(url);
            WFirmaDoc = new Models.WebApi.DBWebApiClient();
            firmante = WFirmaDoc.GetFirmanteView(new Models.JsonConsult.fir.FirmanteJson { EmployeeNumber = curp, RFC = rfc });
            
            // Hierarchical flow is the default selection.
            rBtnTipoFirmaSecuencial.Checked = true;
            cargarFirmante();
            this.nameFolder = Models.ArchivosTemp.GenerarDirectorioRaiz();
            this.nameFolderTemp = Models.ArchivosTemp.GenerarDirectorioTemp();
            this.nameTempXml = nameTempXml;
            temp = Models.ArchivosTemp.temp(nameFolderTemp, nameTempXml);
            firmaController = new FirmaController();
            if (!temp.MostarMensajeNuevoFlujo)
            {
                using (MessageCheckBox f = new MessageCheckBox(nameFolder, nameFolderTemp, nameTempXml))
                    f.ShowDialog();
            }
        }


        /// <summary>
        /// Disposes the designer container and then the form's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. A left scrollable column holds the four step groups and the footer
        /// buttons, and a right column holds the WebBrowser preview. The buttons and both grids'
        /// CellContentClick events are wired to this form's handlers. Both grids are read-only, and
        /// only their button columns react to clicks.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CrearDocumento));
            this.btnCrearDocumento = new System.Windows.Forms.Button();
            this.btnCancelar = new System.Windows.Forms.Button();
            this.btnCargarArchivo = new System.Windows.Forms.Button();
            this.pnlPie = new System.Windows.Forms.FlowLayoutPanel();
            this.txtCargarArchivo = new System.Windows.Forms.TextBox();
            this.gPaso1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlPaso1SeleccionarNombreArchivo = new System.Windows.Forms.TableLayoutPanel();
            this.lblPaso2NombreArchivo = new System.Windows.Forms.Label();
            this.txtNombreArchivo = new System.Windows.Forms.TextBox();
            this.pnlPaso1SeleccionarPdf = new System.Windows.Forms.TableLayoutPanel();
            this.pnlFormulario = new System.Windows.Forms.TableLayoutPanel();
            this.gPaso2 = new System.Windows.Forms.GroupBox();
            this.rBtnTipoFirmaParalela = new System.Windows.Forms.RadioButton();
            this.rBtnTipoFirmaSecuencial = new System.Windows.Forms.RadioButton();
            this.gPaso3 = new System.Windows.Forms.GroupBox();
            this.pnlPaso3Opciones = new System.Windows.Forms.TableLayoutPanel();
            this.lblPaso3Descripcion = new System.Windows.Forms.Label();
            this.gvMostrarUsuarios = new System.Windows.Forms.DataGridView();
            this.ColNombre = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUserPrincipalName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAgregar = new System.Windows.Forms.DataGridViewButtonColumn();
            this.pnlPaso3BuscarFirmante = new System.Windows.Forms.TableLayoutPanel();
            this.txtBuscarFirmante = new System.Windows.Forms.TextBox();
            this.btnBuscarFirmante = new System.Windows.Forms.Button();
            this.gPaso4 = new System.Windows.Forms.GroupBox();
            this.gvFirmantes = new System.Windows.Forms.DataGridView();
            this.colOrdenFirmante = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNombreFirmantes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEmailFirmantes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUp = new System.Windows.Forms.DataGridViewButtonColumn();
            this.colDown = new System.Windows.Forms.DataGridViewButtonColumn();
            this.colEliminar = new System.Windows.Forms.DataGridViewButtonColumn();
            this.pnlGeneral = new System.Windows.Forms.TableLayoutPanel();
            this.pnlScroll = new System.Windows.Forms.Panel();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.oFilePdf = new System.Windows.Forms.OpenFileDialog();
            this.dataGridViewButtonColumn1 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewButtonColumn2 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewButtonColumn3 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewButtonColumn4 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.pnlPie.SuspendLayout();
            this.gPaso1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlPaso1SeleccionarNombreArchivo.SuspendLayout();
            this.pnlPaso1SeleccionarPdf.SuspendLayout();
            this.pnlFormulario.SuspendLayout();
            this.gPaso2.SuspendLayout();
            this.gPaso3.SuspendLayout();
            this.pnlPaso3Opciones.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvMostrarUsuarios)).BeginInit();
            this.pnlPaso3BuscarFirmante.SuspendLayout();
            this.gPaso4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvFirmantes)).BeginInit();
            this.pnlGeneral.SuspendLayout();
            this.pnlScroll.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCrearDocumento
            // 
            this.btnCrearDocumento.Location = new System.Drawing.Point(539, 3);
            this.btnCrearDocumento.Name = "btnCrearDocumento";
            this.btnCrearDocumento.Size = new System.Drawing.Size(104, 35);
            this.btnCrearDocumento.TabIndex = 1;
            this.btnCrearDocumento.Text = "Crear";
            this.btnCrearDocumento.UseVisualStyleBackColor = true;
            this.btnCrearDocumento.Click += new System.EventHandler(this.btnCrearDocumento_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.Location = new System.Drawing.Point(649, 3);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(104, 35);
            this.btnCancelar.TabIndex = 2;
            this.btnCancelar.Text = "Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = true;
            this.btnCancelar.Click += new System.EventHandler(this.btnCancelar_Click);
            // 
            // btnCargarArchivo
            // 
            this.btnCargarArchivo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCargarArchivo.Location = new System.Drawing.Point(569, 3);
            this.btnCargarArchivo.Name = "btnCargarArchivo";
            this.btnCargarArchivo.Size = new System.Drawing.Size(172, 27);
            this.btnCargarArchivo.TabIndex = 3;
            this.btnCargarArchivo.Text = "Cambiar documento";
            this.btnCargarArchivo.UseVisualStyleBackColor = true;
            this.btnCargarArchivo.Click += new System.EventHandler(this.btnCargarArchivo_Click);
            // 
            // pnlPie
            // 
            this.pnlPie.Controls.Add(this.btnCancelar);
            this.pnlPie.Controls.Add(this.btnCrearDocumento);
            this.pnlPie.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPie.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnlPie.Location = new System.Drawing.Point(3, 557);
            this.pnlPie.Name = "pnlPie";
            this.pnlPie.Size = new System.Drawing.Size(756, 313);
            this.pnlPie.TabIndex = 4;
            // 
            // txtCargarArchivo
            // 
            this.txtCargarArchivo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCargarArchivo.Enabled = false;
            this.txtCargarArchivo.Location = new System.Drawing.Point(3, 3);
            this.txtCargarArchivo.Name = "txtCargarArchivo";
            this.txtCargarArchivo.Size = new System.Drawing.Size(560, 25);
            this.txtCargarArchivo.TabIndex = 5;
            // 
            // gPaso1
            // 
            this.gPaso1.Controls.Add(this.tableLayoutPanel1);
            this.gPaso1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gPaso1.Location = new System.Drawing.Point(3, 3);
            this.gPaso1.Name = "gPaso1";
            this.gPaso1.Size = new System.Drawing.Size(756, 100);
            this.gPaso1.TabIndex = 0;
            this.gPaso1.TabStop = false;
            this.gPaso1.Text = "Paso 1: seleccionar PDF";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.pnlPaso1SeleccionarNombreArchivo, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.pnlPaso1SeleccionarPdf, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 21);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 52.25225F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 47.74775F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(750, 76);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // pnlPaso1SeleccionarNombreArchivo
            // 
            this.pnlPaso1SeleccionarNombreArchivo.ColumnCount = 2;
            this.pnlPaso1SeleccionarNombreArchivo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.99725F));
            this.pnlPaso1SeleccionarNombreArchivo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 74.00275F));
            this.pnlPaso1SeleccionarNombreArchivo.Controls.Add(this.lblPaso2NombreArchivo, 0, 0);
            this.pnlPaso1SeleccionarNombreArchivo.Controls.Add(this.txtNombreArchivo, 1, 0);
            this.pnlPaso1SeleccionarNombreArchivo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPaso1SeleccionarNombreArchivo.Location = new System.Drawing.Point(3, 42);
            this.pnlPaso1SeleccionarNombreArchivo.Name = "pnlPaso1SeleccionarNombreArchivo";
            this.pnlPaso1SeleccionarNombreArchivo.RowCount = 1;
            this.pnlPaso1SeleccionarNombreArchivo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlPaso1SeleccionarNombreArchivo.Size = new System.Drawing.Size(744, 31);
            this.pnlPaso1SeleccionarNombreArchivo.TabIndex = 4;
            // 
            // lblPaso2NombreArchivo
            // 
            this.lblPaso2NombreArchivo.BackColor = System.Drawing.Color.White;
            this.lblPaso2NombreArchivo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPaso2NombreArchivo.Location = new System.Drawing.Point(3, 0);
            this.lblPaso2NombreArchivo.Name = "lblPaso2NombreArchivo";
            this.lblPaso2NombreArchivo.Size = new System.Drawing.Size(187, 31);
            this.lblPaso2NombreArchivo.TabIndex = 7;
            this.lblPaso2NombreArchivo.Text = "Nombre del archivo:";
            // 
            // txtNombreArchivo
            // 
            this.txtNombreArchivo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtNombreArchivo.Location = new System.Drawing.Point(196, 3);
            this.txtNombreArchivo.Name = "txtNombreArchivo";
            this.txtNombreArchivo.Size = new System.Drawing.Size(545, 25);
            this.txtNombreArchivo.TabIndex = 6;
            // 
            // pnlPaso1SeleccionarPdf
            // 
            this.pnlPaso1SeleccionarPdf.ColumnCount = 2;
            this.pnlPaso1SeleccionarPdf.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 76.12551F));
            this.pnlPaso1SeleccionarPdf.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 23.87449F));
            this.pnlPaso1SeleccionarPdf.Controls.Add(this.btnCargarArchivo, 1, 0);
            this.pnlPaso1SeleccionarPdf.Controls.Add(this.txtCargarArchivo, 0, 0);
            this.pnlPaso1SeleccionarPdf.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPaso1SeleccionarPdf.Location = new System.Drawing.Point(3, 3);
            this.pnlPaso1SeleccionarPdf.Name = "pnlPaso1SeleccionarPdf";
            this.pnlPaso1SeleccionarPdf.RowCount = 1;
            this.pnlPaso1SeleccionarPdf.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlPaso1SeleccionarPdf.Size = new System.Drawing.Size(744, 33);
            this.pnlPaso1SeleccionarPdf.TabIndex = 0;
            // 
            // pnlFormulario
            // 
            this.pnlFormulario.ColumnCount = 1;
            this.pnlFormulario.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlFormulario.Controls.Add(this.gPaso1, 0, 0);
            this.pnlFormulario.Controls.Add(this.gPaso2, 0, 1);
            this.pnlFormulario.Controls.Add(this.gPaso3, 0, 2);
            this.pnlFormulario.Controls.Add(this.pnlPie, 0, 4);
            this.pnlFormulario.Controls.Add(this.gPaso4, 0, 3);
            this.pnlFormulario.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFormulario.Location = new System.Drawing.Point(0, 0);
            this.pnlFormulario.Name = "pnlFormulario";
            this.pnlFormulario.RowCount = 5;
            this.pnlFormulario.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 106F));
            this.pnlFormulario.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 83F));
            this.pnlFormulario.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 229F));
            this.pnlFormulario.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 136F));
            this.pnlFormulario.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 319F));
            this.pnlFormulario.Size = new System.Drawing.Size(762, 602);
            this.pnlFormulario.TabIndex = 5;
            // 
            // gPaso2
            // 
            this.gPaso2.Controls.Add(this.rBtnTipoFirmaParalela);
            this.gPaso2.Controls.Add(this.rBtnTipoFirmaSecuencial);
            this.gPaso2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gPaso2.Location = new System.Drawing.Point(3, 109);
            this.gPaso2.Name = "gPaso2";
            this.gPaso2.Size = new System.Drawing.Size(756, 77);
            this.gPaso2.TabIndex = 1;
            this.gPaso2.TabStop = false;
            this.gPaso2.Text = "Paso 2: tipo de flujo";
            // 
            // rBtnTipoFirmaParalela
            // 
            this.rBtnTipoFirmaParalela.AutoSize = true;
            this.rBtnTipoFirmaParalela.Location = new System.Drawing.Point(24, 51);
            this.rBtnTipoFirmaParalela.Name = "rBtnTipoFirmaParalela";
            this.rBtnTipoFirmaParalela.Size = new System.Drawing.Size(553, 21);
            this.rBtnTipoFirmaParalela.TabIndex = 1;
            this.rBtnTipoFirmaParalela.TabStop = true;
            this.rBtnTipoFirmaParalela.Text = "Heterárquico - los usuarios pueden firmar mientras el documento esté disponible.";
            this.rBtnTipoFirmaParalela.UseVisualStyleBackColor = true;
            // 
            // rBtnTipoFirmaSecuencial
            // 
            this.rBtnTipoFirmaSecuencial.AutoSize = true;
            this.rBtnTipoFirmaSecuencial.Location = new System.Drawing.Point(24, 24);
            this.rBtnTipoFirmaSecuencial.Name = "rBtnTipoFirmaSecuencial";
            this.rBtnTipoFirmaSecuencial.Size = new System.Drawing.Size(349, 21);
            this.rBtnTipoFirmaSecuencial.TabIndex = 0;
            this.rBtnTipoFirmaSecuencial.TabStop = true;
            this.rBtnTipoFirmaSecuencial.Text = "Jerárquico - los usuarios llevan un orden de firma.";
            this.rBtnTipoFirmaSecuencial.UseVisualStyleBackColor = true;
            // 
            // gPaso3
            // 
            this.gPaso3.Controls.Add(this.pnlPaso3Opciones);
            this.gPaso3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gPaso3.Location = new System.Drawing.Point(3, 192);
            this.gPaso3.Name = "gPaso3";
            this.gPaso3.Size = new System.Drawing.Size(756, 223);
            this.gPaso3.TabIndex = 2;
            this.gPaso3.TabStop = false;
            this.gPaso3.Text = "Paso 3: agregar personas firmantes";
            // 
            // pnlPaso3Opciones
            // 
            this.pnlPaso3Opciones.ColumnCount = 1;
            this.pnlPaso3Opciones.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlPaso3Opciones.Controls.Add(this.lblPaso3Descripcion, 0, 0);
            this.pnlPaso3Opciones.Controls.Add(this.gvMostrarUsuarios, 0, 2);
            this.pnlPaso3Opciones.Controls.Add(this.pnlPaso3BuscarFirmante, 0, 1);
            this.pnlPaso3Opciones.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPaso3Opciones.Location = new System.Drawing.Point(3, 21);
            this.pnlPaso3Opciones.Name = "pnlPaso3Opciones";
            this.pnlPaso3Opciones.RowCount = 3;
            this.pnlPaso3Opciones.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.pnlPaso3Opciones.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.pnlPaso3Opciones.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlPaso3Opciones.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.pnlPaso3Opciones.Size = new System.Drawing.Size(750, 199);
            this.pnlPaso3Opciones.TabIndex = 33;
            // 
            // lblPaso3Descripcion
            // 
            this.lblPaso3Descripcion.BackColor = System.Drawing.Color.White;
            this.lblPaso3Descripcion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPaso3Descripcion.Location = new System.Drawing.Point(3, 0);
            this.lblPaso3Descripcion.Name = "lblPaso3Descripcion";
            this.lblPaso3Descripcion.Size = new System.Drawing.Size(744, 40);
            this.lblPaso3Descripcion.TabIndex = 0;
            this.lblPaso3Descripcion.Text = "Busque individualmente coincidencias por nombre o dirección de correo y haga clic" +
    " en agregar. Repita el proceso hasta concluir la lista.";
            // 
            // gvMostrarUsuarios
            // 
            this.gvMostrarUsuarios.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gvMostrarUsuarios.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(119)))), ((int)(((byte)(200)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvMostrarUsuarios.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvMostrarUsuarios.ColumnHeadersHeight = 35;
            this.gvMostrarUsuarios.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColNombre,
            this.colUserPrincipalName,
            this.colAgregar});
            this.gvMostrarUsuarios.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvMostrarUsuarios.EnableHeadersVisualStyles = false;
            this.gvMostrarUsuarios.Location = new System.Drawing.Point(3, 81);
            this.gvMostrarUsuarios.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gvMostrarUsuarios.MultiSelect = false;
            this.gvMostrarUsuarios.Name = "gvMostrarUsuarios";
            this.gvMostrarUsuarios.ReadOnly = true;
            this.gvMostrarUsuarios.RowHeadersVisible = false;
            this.gvMostrarUsuarios.RowHeadersWidth = 50;
            this.gvMostrarUsuarios.RowTemplate.DividerHeight = 1;
            this.gvMostrarUsuarios.RowTemplate.Height = 30;
            this.gvMostrarUsuarios.Size = new System.Drawing.Size(744, 114);
            this.gvMostrarUsuarios.TabIndex = 32;
            this.gvMostrarUsuarios.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvMostrarUsuarios_CellContentClick);
            // 
            // ColNombre
            // 
            this.ColNombre.FillWeight = 45F;
            this.ColNombre.HeaderText = "Nombre";
            this.ColNombre.Name = "ColNombre";
            this.ColNombre.ReadOnly = true;
            // 
            // colUserPrincipalName
            // 
            this.colUserPrincipalName.FillWeight = 45F;
            this.colUserPrincipalName.HeaderText = "Correo";
            this.colUserPrincipalName.Name = "colUserPrincipalName";
            this.colUserPrincipalName.ReadOnly = true;
            // 
            // colAgregar
            // 
            this.colAgregar.FillWeight = 10F;
            this.colAgregar.HeaderText = "+";
            this.colAgregar.Name = "colAgregar";
            this.colAgregar.ReadOnly = true;
            this.colAgregar.Text = "Agregar";
            this.colAgregar.UseColumnTextForButtonValue = true;
            // 
            // pnlPaso3BuscarFirmante
            // 
            this.pnlPaso3BuscarFirmante.ColumnCount = 2;
            this.pnlPaso3BuscarFirmante.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlPaso3BuscarFirmante.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.pnlPaso3BuscarFirmante.Controls.Add(this.txtBuscarFirmante, 0, 0);
            this.pnlPaso3BuscarFirmante.Controls.Add(this.btnBuscarFirmante, 1, 0);
            this.pnlPaso3BuscarFirmante.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPaso3BuscarFirmante.Location = new System.Drawing.Point(3, 43);
            this.pnlPaso3BuscarFirmante.Name = "pnlPaso3BuscarFirmante";
            this.pnlPaso3BuscarFirmante.RowCount = 1;
            this.pnlPaso3BuscarFirmante.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlPaso3BuscarFirmante.Size = new System.Drawing.Size(744, 31);
            this.pnlPaso3BuscarFirmante.TabIndex = 33;
            // 
            // txtBuscarFirmante
            // 
            this.txtBuscarFirmante.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBuscarFirmante.Location = new System.Drawing.Point(3, 3);
            this.txtBuscarFirmante.Name = "txtBuscarFirmante";
            this.txtBuscarFirmante.Size = new System.Drawing.Size(628, 25);
            this.txtBuscarFirmante.TabIndex = 6;
            // 
            // btnBuscarFirmante
            // 
            this.btnBuscarFirmante.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnBuscarFirmante.Location = new System.Drawing.Point(637, 3);
            this.btnBuscarFirmante.Name = "btnBuscarFirmante";
            this.btnBuscarFirmante.Size = new System.Drawing.Size(104, 25);
            this.btnBuscarFirmante.TabIndex = 6;
            this.btnBuscarFirmante.Text = "Buscar";
            this.btnBuscarFirmante.UseVisualStyleBackColor = true;
            this.btnBuscarFirmante.Click += new System.EventHandler(this.btnBuscarFirmante_Click);
            // 
            // gPaso4
            // 
            this.gPaso4.Controls.Add(this.gvFirmantes);
            this.gPaso4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gPaso4.Location = new System.Drawing.Point(3, 421);
            this.gPaso4.Name = "gPaso4";
            this.gPaso4.Size = new System.Drawing.Size(756, 130);
            this.gPaso4.TabIndex = 34;
            this.gPaso4.TabStop = false;
            this.gPaso4.Text = "Paso 4: ordenar firmantes";
            // 
            // gvFirmantes
            // 
            this.gvFirmantes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gvFirmantes.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(119)))), ((int)(((byte)(200)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvFirmantes.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.gvFirmantes.ColumnHeadersHeight = 35;
            this.gvFirmantes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colOrdenFirmante,
            this.colNombreFirmantes,
            this.colEmailFirmantes,
            this.colUp,
            this.colDown,
            this.colEliminar});
            this.gvFirmantes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvFirmantes.EnableHeadersVisualStyles = false;
            this.gvFirmantes.Location = new System.Drawing.Point(3, 21);
            this.gvFirmantes.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gvFirmantes.MultiSelect = false;
            this.gvFirmantes.Name = "gvFirmantes";
            this.gvFirmantes.ReadOnly = true;
            this.gvFirmantes.RowHeadersVisible = false;
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.gvFirmantes.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.gvFirmantes.RowTemplate.DividerHeight = 1;
            this.gvFirmantes.RowTemplate.Height = 30;
            this.gvFirmantes.Size = new System.Drawing.Size(750, 106);
            this.gvFirmantes.TabIndex = 33;
            this.gvFirmantes.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvFirmantes_CellContentClick);
            // 
            // colOrdenFirmante
            // 
            this.colOrdenFirmante.FillWeight = 9F;
            this.colOrdenFirmante.HeaderText = "Orden";
            this.colOrdenFirmante.Name = "colOrdenFirmante";
            this.colOrdenFirmante.ReadOnly = true;
            // 
            // colNombreFirmantes
            // 
            this.colNombreFirmantes.FillWeight = 29F;
            this.colNombreFirmantes.HeaderText = "Nombre";
            this.colNombreFirmantes.Name = "colNombreFirmantes";
            this.colNombreFirmantes.ReadOnly = true;
            // 
            // colEmailFirmantes
            // 
            this.colEmailFirmantes.FillWeight = 29F;
            this.colEmailFirmantes.HeaderText = "Correo";
            this.colEmailFirmantes.Name = "colEmailFirmantes";
            this.colEmailFirmantes.ReadOnly = true;
            // 
            // colUp
            // 
            this.colUp.FillWeight = 8F;
            this.colUp.HeaderText = "";
            this.colUp.Name = "colUp";
            this.colUp.ReadOnly = true;
            this.colUp.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colUp.Text = "Subir";
            this.colUp.UseColumnTextForButtonValue = true;
            // 
            // colDown
            // 
            this.colDown.FillWeight = 8F;
            this.colDown.HeaderText = "";
            this.colDown.Name = "colDown";
            this.colDown.ReadOnly = true;
            this.colDown.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colDown.Text = "Bajar";
            this.colDown.UseColumnTextForButtonValue = true;
            // 
            // colEliminar
            // 
            this.colEliminar.FillWeight = 8F;
            this.colEliminar.HeaderText = "";
            this.colEliminar.Name = "colEliminar";
            this.colEliminar.ReadOnly = true;
            this.colEliminar.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colEliminar.Text = "Eliminar";
            this.colEliminar.UseColumnTextForButtonValue = true;
            // 
            // pnlGeneral
            // 
            this.pnlGeneral.AutoScroll = true;
            this.pnlGeneral.ColumnCount = 2;
            this.pnlGeneral.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 59.89096F));
            this.pnlGeneral.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40.10904F));
            this.pnlGeneral.Controls.Add(this.pnlScroll, 0, 0);
            this.pnlGeneral.Controls.Add(this.webBrowser1, 1, 0);
            this.pnlGeneral.Location = new System.Drawing.Point(0, 0);
            this.pnlGeneral.Name = "pnlGeneral";
            this.pnlGeneral.RowCount = 1;
            this.pnlGeneral.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlGeneral.Size = new System.Drawing.Size(1284, 611);
            this.pnlGeneral.TabIndex = 6;
            // 
            // pnlScroll
            // 
            this.pnlScroll.AutoScroll = true;
            this.pnlScroll.Controls.Add(this.pnlFormulario);
            this.pnlScroll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlScroll.Location = new System.Drawing.Point(3, 3);
            this.pnlScroll.Name = "pnlScroll";
            this.pnlScroll.Size = new System.Drawing.Size(762, 605);
            this.pnlScroll.TabIndex = 6;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(771, 3);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(510, 605);
            this.webBrowser1.TabIndex = 7;
            // 
            // oFilePdf
            // 
            this.oFilePdf.Filter = "Archivos PDF (*.pdf)|*.pdf";
            // 
            // dataGridViewButtonColumn1
            // 
            this.dataGridViewButtonColumn1.FillWeight = 10F;
            this.dataGridViewButtonColumn1.HeaderText = "+";
            this.dataGridViewButtonColumn1.Name = "dataGridViewButtonColumn1";
            this.dataGridViewButtonColumn1.ReadOnly = true;
            this.dataGridViewButtonColumn1.Text = "Agregar";
            this.dataGridViewButtonColumn1.UseColumnTextForButtonValue = true;
            this.dataGridViewButtonColumn1.Width = 70;
            // 
            // dataGridViewButtonColumn2
            // 
            this.dataGridViewButtonColumn2.FillWeight = 8F;
            this.dataGridViewButtonColumn2.HeaderText = "";
            this.dataGridViewButtonColumn2.Name = "dataGridViewButtonColumn2";
            this.dataGridViewButtonColumn2.ReadOnly = true;
            this.dataGridViewButtonColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewButtonColumn2.Text = "Subir";
            this.dataGridViewButtonColumn2.UseColumnTextForButtonValue = true;
            this.dataGridViewButtonColumn2.Width = 63;
            // 
            // dataGridViewButtonColumn3
            // 
            this.dataGridViewButtonColumn3.FillWeight = 8F;
            this.dataGridViewButtonColumn3.HeaderText = "";
            this.dataGridViewButtonColumn3.Name = "dataGridViewButtonColumn3";
            this.dataGridViewButtonColumn3.ReadOnly = true;
            this.dataGridViewButtonColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewButtonColumn3.Text = "Bajar";
            this.dataGridViewButtonColumn3.UseColumnTextForButtonValue = true;
            this.dataGridViewButtonColumn3.Width = 64;
            // 
            // dataGridViewButtonColumn4
            // 
            this.dataGridViewButtonColumn4.FillWeight = 8F;
            this.dataGridViewButtonColumn4.HeaderText = "";
            this.dataGridViewButtonColumn4.Name = "dataGridViewButtonColumn4";
            this.dataGridViewButtonColumn4.ReadOnly = true;
            this.dataGridViewButtonColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewButtonColumn4.Text = "Eliminar";
            this.dataGridViewButtonColumn4.UseColumnTextForButtonValue = true;
            this.dataGridViewButtonColumn4.Width = 64;
            // 
            // CrearDocumento
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1284, 611);
            this.Controls.Add(this.pnlGeneral);
            this.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "CrearDocumento";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Firmadoc - Nuevo flujo de firmas";
            this.pnlPie.ResumeLayout(false);
            this.gPaso1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pnlPaso1SeleccionarNombreArchivo.ResumeLayout(false);
            this.pnlPaso1SeleccionarNombreArchivo.PerformLayout();
            this.pnlPaso1SeleccionarPdf.ResumeLayout(false);
            this.pnlPaso1SeleccionarPdf.PerformLayout();
            this.pnlFormulario.ResumeLayout(false);
            this.gPaso2.ResumeLayout(false);
            this.gPaso2.PerformLayout();
            this.gPaso3.ResumeLayout(false);
            this.pnlPaso3Opciones.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvMostrarUsuarios)).EndInit();
            this.pnlPaso3BuscarFirmante.ResumeLayout(false);
            this.pnlPaso3BuscarFirmante.PerformLayout();
            this.gPaso4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvFirmantes)).EndInit();
            this.pnlGeneral.ResumeLayout(false);
            this.pnlScroll.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Stops the preview load before closing. DialogResult is not set to OK here, unlike the
        /// two success paths in btnCrearDocumento_Click.
        /// </summary>
        private void btnCancelar_Click(object sender, System.EventArgs e)
        {
            webBrowser1.Stop();
            this.Close();
        }

        /// <summary>
        /// Each call creates a new dialog, and CargaHide closes only the most recent one, so calls
        /// must be paired one to one.
        /// </summary>
        public void CargaShow()
        {
            carga = new DialogCarga();
            carga.Show();
        }

        /// <summary>
        /// Does nothing until the first CargaShow, because carga starts as null; the field keeps
        /// its reference after the dialog closes.
        /// </summary>
        public void CargaHide()
        {
            if (carga != null)
            {
                carga.Close();
            }
        }

        /// <summary>
        /// Searches users by the text typed. Each result becomes a row in gvMostrarUsuarios holding
        /// the name and the user principal name, which acts as the email.
        /// </summary>
        private void btnBuscarFirmante_Click(object sender, System.EventArgs e)
        {
            // Text shorter than three characters is rejected before any web call; exactly three
            // characters passes.
            if (txtBuscarFirmante.Text.Length < 3)
            {
                MessageBox.Show("Por favor escribe mas de tres caracteres para continuar con la búsqueda.", "Problemas al iniciar la búsqueda", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CargaHide();
                return;
            }

            CargaShow();
            try
            {
                // Clearing leaves the grid's new-row placeholder, so Rows[0] still exists for the
                // clone below even when the grid is empty.
                gvMostrarUsuarios.Rows.Clear();
                IList<Models.JsonConsult.FirmanteView> listUsuarios = WFirmaDoc.BuscarUsuarios(txtBuscarFirmante.Text);
                foreach (Models.JsonConsult.FirmanteView u in listUsuarios)
                {
                    // The clone gives a row with the grid's column layout; Rows.Add inserts it
                    // before the placeholder.
                    var row = (DataGridViewRow)gvMostrarUsuarios.Rows[0].Clone();
                    row.Cells[gvMostrarUsuarios.Columns["ColNombre"].Index].Value = u.Nombre;
                    row.Cells[gvMostrarUsuarios.Columns["colUserPrincipalName"].Index].Value = u.Usuario;
                    gvMostrarUsuarios.Rows.Add(row);
                    // Because this reset sits inside the loop, the search box is emptied only when
                    // at least one result came back.
                    txtBuscarFirmante.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                // Hides the loading dialog before the error box so it does not sit over the
                // message.
                CargaHide();
                MessageBox.Show(ex.Message, "Problemas al iniciar la búsqueda", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            CargaHide();
        }

        /// <summary>
        /// Adds a search result to the signer list when its Agregar button is clicked. Clicks on
        /// the placeholder row, whose email cell is null, are ignored.
        /// </summary>
        private void gvMostrarUsuarios_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (gvMostrarUsuarios.Rows[e.RowIndex].Cells[gvMostrarUsuarios.Columns["colUserPrincipalName"].Index].Value == null) return;
            switch (gvMostrarUsuarios.Columns[e.ColumnIndex].Name)
            {
                case "colAgregar":
                    bool bandera = false;
                    foreach (DataGridViewRow fila in gvFirmantes.Rows)
                    {
                        // Duplicate check compares emails with exact, case-sensitive string
                        // equality against every filled signer row.
                        if (fila.Cells[gvFirmantes.Columns["colEmailFirmantes"].Index].Value != null && fila.Cells[gvFirmantes.Columns["colEmailFirmantes"].Index].Value.ToString().Equals(gvMostrarUsuarios.Rows[e.RowIndex].Cells[gvMostrarUsuarios.Columns["colUserPrincipalName"].Index].Value.ToString()))
                            bandera = true;
                    }
                    if (!bandera)
                    {
                        var nFila = (DataGridViewRow)gvFirmantes.Rows[0].Clone();
                        // Rows.Count includes the placeholder, so this is the next position.
                        // Example: with only the creator listed, Count is 2 and the new signer
                        // gets order 2.
                        nFila.Cells[gvFirmantes.Columns["colOrdenFirmante"].Index].Value = gvFirmantes.Rows.Count;
                        nFila.Cells[gvFirmantes.Columns["colNombreFirmantes"].Index].Value = gvMostrarUsuarios.Rows[e.RowIndex].Cells[gvMostrarUsuarios.Columns["ColNombre"].Index].Value;
                        nFila.Cells[gvFirmantes.Columns["colEmailFirmantes"].Index].Value = gvMostrarUsuarios.Rows[e.RowIndex].Cells[gvMostrarUsuarios.Columns["colUserPrincipalName"].Index].Value;
                        gvFirmantes.Rows.Add(nFila);
                        break;
                    }
                    else
                        MessageBox.Show("Este usuario ya está agregado a los firmantes.", "Error al agregar un nuevo firmante", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
            }
        }

        private void btnCargarArchivo_Click(object sender, System.EventArgs e)
        {
            if (oFilePdf.ShowDialog() == DialogResult.OK)
            {
                Models.FirmasPDF f = new Models.FirmasPDF(oFilePdf.FileName);
                if (!f.Firmado)
                {
                    txtCargarArchivo.Text = oFilePdf.FileName;
                    webBrowser1.Navigate(oFilePdf.FileName);
                }
                else
                    MessageBox.Show("Este documento ya contiene una o mas firmas.", "Problemas en la consulta", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Handles the Subir, Bajar and Eliminar buttons in the signer list. The placeholder row,
        /// whose name cell is null, is ignored.
        /// </summary>
        private void gvFirmantes_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (gvFirmantes.Rows[e.RowIndex].Cells[gvFirmantes.Columns["colNombreFirmantes"].Index].Value == null) return;
            switch (gvFirmantes.Columns[e.ColumnIndex].Name)
            {
                case "colEliminar":
                    // The creator's email is compared case-insensitively, so the creator can never
                    // be removed from the list.
                    if (firmante.Correo.ToLower().Equals(gvFirmantes.Rows[e.RowIndex].Cells[gvFirmantes.Columns["colEmailFirmantes"].Index].Value.ToString().ToLower()))
                    {
                        MessageBox.Show("No puedes eliminarte como firmante al crear un nuevo flujo de firma.", "Problemas al eliminar", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    }
                    // Only Yes removes the row; No and Cancel both leave the list unchanged.
                    DialogResult f = MessageBox.Show("¿Deseas eliminar el usuario como firmante para este documento?", "Eliminar usuario", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (f == DialogResult.Yes)
                    {
                        gvFirmantes.Rows.RemoveAt(e.RowIndex);

                        // Renumbers the remaining rows from their positions. Example: after
                        // deleting order 2 of 1, 2, 3, the last row becomes 2.
                        foreach (DataGridViewRow fila in gvFirmantes.Rows)
                        {
                            if (fila.Cells[gvFirmantes.Columns["colEmailFirmantes"].Index].Value != null)
                            {
                                fila.Cells[gvFirmantes.Columns["colOrdenFirmante"].Index].Value = (fila.Index + 1);
                            }
                        }
                    }
                    break;
                case "colUp":
                    // Swaps name and email with the row above, using a cloned row as scratch
                    // space. The order column is copied out and written back to the same row, so
                    // each row keeps its number while the people change places. Example: rows 1 A
                    // and 2 B become 1 B and 2 A.
                    if (e.RowIndex > 0)
                    {
                        var aux = (DataGridViewRow)gvFirmantes.Rows[0].Clone();

                        aux.Cells[gvFirmantes.Columns["colOrdenFirmante"].Index].Value = gvFirmantes.Rows[e.RowIndex].Cells[gvFirmantes.Columns["colOrdenFirmante"].Index].Value;
                        aux.Cells[gvFirmantes.Columns["colNombreFirmantes"].Index].Value = gvFirmantes.Rows[e.RowIndex - 1].Cells[gvFirmantes.Columns["colNombreFirmantes"].Index].Value;
                        aux.Cells[gvFirmantes.Columns["colEmailFirmantes"].Index].Value = gvFirmantes.Rows[e.RowIndex - 1].Cells[gvFirmantes.Columns["colEmailFirmantes"].Index].Value;

                        gvFirmantes.Rows[e.RowIndex - 1].Cells[gvFirmantes.Columns["colNombreFirmantes"].Index].Value = gvFirmantes.Rows[e.RowIndex].Cells[gvFirmantes.Columns["colNombreFirmantes"].Index].Value;
                        gvFirmantes.Rows[e.RowIndex - 1].Cells[gvFirmantes.Columns["colEmailFirmantes"].Index].Value = gvFirmantes.Rows[e.RowIndex].Cells[gvFirmantes.Columns["colEmailFirmantes"].Index].Value;

                        gvFirmantes.Rows[e.RowIndex].Cells[gvFirmantes.Columns["colOrdenFirmante"].Index].Value = aux.Cells[gvFirmantes.Columns["colOrdenFirmante"].Index].Value;
                        gvFirmantes.Rows[e.RowIndex].Cells[gvFirmantes.Columns["colNombreFirmantes"].Index].Value = aux.Cells[gvFirmantes.Columns["colNombreFirmantes"].Index].Value;
                        gvFirmantes.Rows[e.RowIndex].Cells[gvFirmantes.Columns["colEmailFirmantes"].Index].Value = aux.Cells[gvFirmantes.Columns["colEmailFirmantes"].Index].Value;
                    }
                    break;
                case "colDown":
                    // Count includes the placeholder, so Count - 2 is the last filled row's index,
                    // and that row cannot move down. Example: with three signers Count is 4, so
                    // only rows 0 and 1 can move down.
                    if (e.RowIndex < gvFirmantes.Rows.Count - 2)
                    {
                        // Mirror of the Subir swap with the row below; order numbers again stay in
                        // place.
                        var aux = (DataGridViewRow)gvFirmantes.Rows[0].Clone();

                        aux.Cells[gvFirmantes.Columns["colOrdenFirmante"].Index].Value = gvFirmantes.Rows[e.RowIndex].Cells[gvFirmantes.Columns["colOrdenFirmante"].Index].Value;
                        aux.Cells[gvFirmantes.Columns["colNombreFirmantes"].Index].Value = gvFirmantes.Rows[e.RowIndex + 1].Cells[gvFirmantes.Columns["colNombreFirmantes"].Index].Value;
                        aux.Cells[gvFirmantes.Columns["colEmailFirmantes"].Index].Value = gvFirmantes.Rows[e.RowIndex + 1].Cells[gvFirmantes.Columns["colEmailFirmantes"].Index].Value;

                        gvFirmantes.Rows[e.RowIndex + 1].Cells[gvFirmantes.Columns["colNombreFirmantes"].Index].Value = gvFirmantes.Rows[e.RowIndex].Cells[gvFirmantes.Columns["colNombreFirmantes"].Index].Value;
                        gvFirmantes.Rows[e.RowIndex + 1].Cells[gvFirmantes.Columns["colEmailFirmantes"].Index].Value = gvFirmantes.Rows[e.RowIndex].Cells[gvFirmantes.Columns["colEmailFirmantes"].Index].Value;

                        gvFirmantes.Rows[e.RowIndex].Cells[gvFirmantes.Columns["colOrdenFirmante"].Index].Value = aux.Cells[gvFirmantes.Columns["colOrdenFirmante"].Index].Value;
                        gvFirmantes.Rows[e.RowIndex].Cells[gvFirmantes.Columns["colNombreFirmantes"].Index].Value = aux.Cells[gvFirmantes.Columns["colNombreFirmantes"].Index].Value;
                        gvFirmantes.Rows[e.RowIndex].Cells[gvFirmantes.Columns["colEmailFirmantes"].Index].Value = aux.Cells[gvFirmantes.Columns["colEmailFirmantes"].Index].Value;
                    }
                    break;
            }
        }

        /// <summary>
        /// Validates the form, then creates the flow. The flow is signed immediately only when the
        /// creator's entry has PrimeraFirma.
        /// </summary>
        private void btnCrearDocumento_Click(object sender, System.EventArgs e)
        {
            List<Models.DB.FirmanteOrden> firmantes = ObtenerFirmantes(rBtnTipoFirmaSecuencial.Checked);
            // A null result means ObtenerFirmantes found the same email twice, compared
            // case-insensitively.
            if (firmantes == null)
            {
                MessageBox.Show("Algunos de los firmantes se encuentran repetidos. Asegúrese que ningún firmante aparezca mas de dos veces en la lista.", "Problemas con los firmantes", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Count > 1 means at least one real signer row besides the placeholder.
            if (!string.IsNullOrEmpty(txtCargarArchivo.Text) && !string.IsNullOrEmpty(txtNombreArchivo.Text) && (rBtnTipoFirmaSecuencial.Checked || rBtnTipoFirmaParalela.Checked) && gvFirmantes.Rows.Count > 1)
            {
                MessageInputBox messageInput = null;
                // The password prompt is created only when the creator signs first; it decides
                // which generarDocumento overload runs below.
                if (firmantes.Exists(f => f.PrimeraFirma == true))
                    messageInput = new MessageInputBox("Teclee la contraseña de la llave privada:", "Contraseña");
                

                try
                {
                    webBrowser1.Stop();
                    // Output goes to nameFolder under the user's Personal folder. The folder is
                    // created if missing, and the path is passed on with a trailing backslash.
                    string folderName = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), nameFolder);
                    System.IO.Directory.CreateDirectory(folderName);
                    string nombreArchivoDescarga = folderName + "\\";

                    // Flow type code sent to the controller and in error reports: 1000 for
                    // hierarchical, 1001 for parallel.
                    int tipoClave = rBtnTipoFirmaSecuencial.Checked ? 1000 : 1001;

                    // Both the certificate and the private-key files must exist, even on the path
                    // that does not sign.
                    if (System.IO.File.Exists(temp.Certificado) && System.IO.File.Exists(temp.ClavePrivada))
                    {
                        // Creator does not sign first: the flow is created with only the
                        // certificate and no password.
                        if (messageInput == null)
                        {
                            CargaShow();
                            firmaController.generarDocumento(txtNombreArchivo.Text, txtCargarArchivo.Text, tipoClave, nombreArchivoDescarga, temp.Certificado, firmantes);
                            CargaHide();
                            MessageBox.Show("Un nuevo flujo de firmas se creó correctamente. Puede revisar el estatus del documento en la sección de Firma múltiple.", "Documento creado", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.DialogResult = DialogResult.OK;
                            this.Close();
                        }
                        else if (messageInput.ShowDialog() != DialogResult.Cancel && !string.IsNullOrEmpty(messageInput.Respuesta))
                        {
                            CargaShow();
                            firmaController.generarDocumento(txtNombreArchivo.Text, txtCargarArchivo.Text, tipoClave, nombreArchivoDescarga, temp.Certificado, temp.ClavePrivada, messageInput == null ? null : messageInput.Respuesta, firmantes);
                            CargaHide();
                            MessageBox.Show("El documento se firmó correctamente. Puede revisar el estatus del documento en la sección de Firma múltiple.", "Documento firmado", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.DialogResult = DialogResult.OK;
                            this.Close();
                        }
                        else
                        {
                            MessageBox.Show("La contraseña de la llave privada no fue capturada correctamente. Por favor inténtelo nuevamente. ", "Problemas con la firma", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Asegúrese que los archivos “.cer” y “.key” estén en la ruta especificada.", "Problemas con la firma", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                catch (Exception ex)
                {
                    // Reloads the preview, which was stopped before generation.
                    webBrowser1.Navigate(txtCargarArchivo.Text);
                    string certificadoName = string.Empty;
                    if (System.IO.File.Exists(temp.Certificado))
                    {
                        try
                        {
                            // Reads the certificate subject name for the error report. Any failure
                            // leaves the name empty and is ignored.
                            FirmaDigital.Models.llave.PublicKey publicKeySelected = new Models.llave.PublicKey(temp.Certificado);
                            certificadoName = publicKeySelected.Datos.Name;
                        }
                        catch { }
                    }
                    try
                    {
                        // Declares a separate client that shadows the field; reporting failures
                        // are swallowed so the user still sees the error.
                        Models.WebApi.DBWebApiClient WFirmaDoc = new Models.WebApi.DBWebApiClient();
                        // Reports the failure with the flow code. If the message contains '|', the
                        // text after the first '|' is used, so "X|Bad key" gives "ERROR: Bad key".
                        // The whole exception is also sent as JSON.
                        WFirmaDoc.EstatusAplicacion(rBtnTipoFirmaSecuencial.Checked ? 1000 : 1001, certificadoName, "ERROR: " + (ex.Message.Contains("|") ? ex.Message.Split('|')[1] : "Problemas al generar un nuevo flujo"), Newtonsoft.Json.JsonConvert.SerializeObject(ex));
                    }
                    catch { }
                    CargaHide();
                    // This message text marks a PDF with owner-password restrictions and gets its
                    // own explanation; other errors show the raw message.
                    if (ex.Message.Contains("PdfReader is not opened with owner password"))
                    {
                        MessageBox.Show("El documento se encuentra protegido por el autor y no es posible incluir firmas en el.", "Problemas al generar un nuevo flujo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show(ex.Message, "Problemas al generar un nuevo flujo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                MessageBox.Show("Faltan datos por capturar antes de firmar el documento.", "Problemas con la firma", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Turns the filled grid rows into FirmanteOrden objects with zero-based order, or returns
        /// null on the first email already seen, compared case-insensitively. PrimeraFirma is true
        /// only for the row whose email equals firmante.Usuario, and only if it is at order 0 or
        /// the flow is parallel. Example: in a hierarchical flow, the creator at order 1 gives
        /// index 0 and true, but moved to order 2 gives false; in a parallel flow it is true at any
        /// position.
        /// </summary>
        private List<Models.DB.FirmanteOrden> ObtenerFirmantes(bool flujoJeraquico)
        {
            List<Models.DB.FirmanteOrden> firmantes = new List<Models.DB.FirmanteOrden>();
            foreach (DataGridViewRow fila in gvFirmantes.Rows)
            {
                if (fila.Cells[gvFirmantes.Columns["colEmailFirmantes"].Index].Value != null)
                {
                    if (firmantes.Exists(f => f.UserPrincipalName.ToLower().Equals(fila.Cells[gvFirmantes.Columns["colEmailFirmantes"].Index].Value.ToString().ToLower())))
                        return null;
                    // The order is parsed from the cell text, so the cell must hold an integer.
                    var firmanteOrden = new Models.DB.FirmanteOrden(fila.Cells[gvFirmantes.Columns["colEmailFirmantes"].Index].Value.ToString(), int.Parse(fila.Cells[gvFirmantes.Columns["colOrdenFirmante"].Index].Value.ToString()) - 1, false, firmante.Usuario.ToLower().Equals(fila.Cells[gvFirmantes.Columns["colEmailFirmantes"].Index].Value.ToString().ToLower()) && ((int.Parse(fila.Cells[gvFirmantes.Columns["colOrdenFirmante"].Index].Value.ToString()) - 1) == 0 || !flujoJeraquico));
                    firmantes.Add(firmanteOrden);
                }
            }
            return firmantes;
        }

        /// <summary>
        /// Seeds the creator as a signer. On the empty grid, Count is 1 because of the placeholder,
        /// so the creator gets order 1.
        /// </summary>
        private void cargarFirmante()
        {
            var row = (DataGridViewRow)gvFirmantes.Rows[0].Clone();
            row.Cells[gvFirmantes.Columns["colOrdenFirmante"].Index].Value = gvFirmantes.Rows.Count;
            row.Cells[gvFirmantes.Columns["colNombreFirmantes"].Index].Value = firmante.Nombre;
            row.Cells[gvFirmantes.Columns["colEmailFirmantes"].Index].Value = firmante.Correo;
            gvFirmantes.Rows.Add(row);
        }
    }
}
