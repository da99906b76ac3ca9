using System;
using System.Windows.Forms;
using FirmaDigital.Exceptions;
using FirmaDigital.Models.JsonConsult;
using FirmaDigital.Models.JsonConsult.doc;
using FirmaDigital.Models.WebApi;

namespace FirmaDigital.Views
{
    /// <summary>
    /// Details of a flow document: the signatures it holds, as DetallesFirmaUnitaria shows them,
    /// and the flow's signers. Its creator may cancel the flow or remind the signers; any other
    /// signer may ask the creator for more time. Closes with OK when the flow changed.
    /// </summary>
    public partial class DetallesFirma : DetallesFirmaUnitaria
    {
        private readonly int idDocumento;
        private readonly int employeeId;
        private readonly DBWebApiClient WFirmaDoc;

        public DetallesFirma(string pdf, int idDocumento, int employeeId, bool esCreador)
            : base(pdf, idDocumento)
        {
            InitializeComponent();
            this.idDocumento = idDocumento;
            this.employeeId = employeeId;
            WFirmaDoc = new DBWebApiClient();

            btnCancelarFlujo.Visible = esCreador;
            btnRecordatorio.Visible = esCreador;
            btnSolicitarTiempo.Visible = !esCreador;
            cargarFirmantes();
        }

        public void cargarFirmantes()
        {
            gvFirmantes.Rows.Clear();
            foreach (FirmaDocumento firmante in WFirmaDoc.GetListaFirmantes(idDocumento))
            {
                // Orders are kept from zero; the list shows them from one.
                gvFirmantes.Rows.Add(firmante.Orden + 1, firmante.DisplayName, firmante.Firmado ? "Sí" : "No",
                    firmante.FechaFirmado?.ToString("dd/MM/yyyy HH:mm:ss") ?? string.Empty);
            }
        }

        /// <summary>
        /// Revokes the document and tells every signer; answers what the mail service said.
        /// </summary>
        public string cancelarFlujo()
        {
            if (WFirmaDoc.CancelarDoc(idDocumento) == 0)
                throw new KeyException("El flujo no se pudo cancelar: ya concluyó, ya fue cancelado o no está disponible.");
            return new NotificacionWebApiClient().EnviarCancelacion(idDocumento);
        }

        /// <summary>
        /// Records the request for more time and sends it to the creator.
        /// </summary>
        public string solicitarTiempo(string notas)
        {
            DocSolicitudCaducidad solicitud = WFirmaDoc.ExtenderDoc(employeeId, idDocumento, notas);
            return new NotificacionWebApiClient().EnviarSolicitudCaducidad(solicitud.IdSolicitud, idDocumento, employeeId);
        }

        private void btnCancelarFlujo_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("¿Desea cancelar el flujo de firmas de este documento? Los firmantes recibirán un aviso.", "Cancelar flujo", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            try
            {
                MessageBox.Show(cancelarFlujo(), "Flujo cancelado", MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Problemas al cancelar el flujo", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnRecordatorio_Click(object sender, EventArgs e)
        {
            MessageBox.Show(new NotificacionWebApiClient().EnviarRecordatorio(idDocumento), "Recordatorio", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnSolicitarTiempo_Click(object sender, EventArgs e)
        {
            MessageInputBox input = new MessageInputBox("Escriba el motivo por el que necesita más tiempo:", "Solicitar más tiempo");
            if (input.ShowDialog() == DialogResult.Cancel || string.IsNullOrEmpty(input.Respuesta))
                return;
            try
            {
                MessageBox.Show(solicitarTiempo(input.Respuesta), "Solicitud enviada", MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Problemas al solicitar más tiempo", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
