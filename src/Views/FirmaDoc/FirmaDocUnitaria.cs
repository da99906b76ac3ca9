/*
 * Lists the PDFs held in the shared VarSession.pdfTemporals in a grid, checks each one's
 * signatures against the configured certificate, and signs the selected ones. The certificate and
 * private key paths come from ArchivosTemp.temp; without both files the list is neither shown nor
 * signed. cargarArhivos rebuilds every grid row from the shared list and marks each row as error,
 * already signed by this certificate, signed by others, or unsigned. Disabled checkboxes keep the
 * first two kinds out of signing. After signing, adding files or clearing, the grid is reloaded so
 * the rows reflect the files' new state.
 */
using FirmaDigital.Exceptions;
using FirmaDigital.Models;
using FirmaDigital.Models.extender;
using FirmaDigital.Models.llave;
using FirmaDigital.Models.WebApi;
using FirmaDigital.Models.xml;
using FirmaDigital.Views.Master;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FirmaDigital.Controllers;
using System.Linq;

namespace FirmaDigital.Views.FirmaDoc
{
    public partial class FirmaDocUnitaria : Form
    {
        /// <summary>
        /// Passed with nameFolderTemp to ArchivosTemp.temp each time the certificate and private
        /// key paths are needed.
        /// </summary>
        private static String nameTempXml = IdAppSettings.FIRMA_TEMP_XML;
        private string nameFolder;
        private string nameFolderTemp;

        private FirmaController firmaController;

        private DialogCarga carga;

        /// <summary>
        /// The PDF list lives in VarSession rather than on the form, so it is created only when
        /// missing and keeps its entries across instances of this form.
        /// </summary>
        public FirmaDocUnitaria()
        {
            InitializeComponent();

            if (VarSession.pdfTemporals == null)
                VarSession.pdfTemporals = new List<PdfTemporal>();

            // nameFolderTemp is the folder later handed to ArchivosTemp.temp to find the
            // certificate and key paths.
            nameFolder = ArchivosTemp.GenerarDirectorioRaiz();
            nameFolderTemp = ArchivosTemp.GenerarDirectorioTemp();
        }

        private void FirmaDocUnitaria_Load(object sender, EventArgs e)
        {
            // The controller must exist before any signing. It is created here rather than in the
            // constructor, and before the first grid load.
            firmaController = new FirmaController();
            cargarArhivos();
        }

        /// <summary>
        /// Each call creates a new dialog, and CargaHide closes only the most recent one. Show and
        /// hide calls need to be paired.
        /// </summary>
        public void CargaShow()
        {
            carga = new DialogCarga();
            carga.Show();
        }
        /// <summary>
        /// Does nothing if CargaShow was never called. Calling it again after a close calls Close
        /// on the same dialog.
        /// </summary>
        public void CargaHide()
        {
            if (carga != null)
            {
                carga.Close();
            }
        }

        /// <summary>
        /// limpiarTablaDocumentos must run first so the shared list is filtered before
        /// cargarArhivos rebuilds the grid from it.
        /// </summary>
        private void btnRecargar_Click(object sender, EventArgs e)
        {
            CargaShow();
            limpiarTablaDocumentos();
            cargarArhivos();
            CargaHide();
        }

        /// <summary>
        /// The dialog allows several PDFs at once, and each file is added only if its full path is
        /// not already in the shared list.
        /// </summary>
        private void btnAgregarPdf_Click(object sender, EventArgs e)
        {
            if (oFilePdf.ShowDialog() == DialogResult.OK)
            {
                for (int i = 0; i < oFilePdf.FileNames.Length; i++)
                {
                    if (VarSession.pdfTemporals.Exists(c => c.Ruta.Equals(oFilePdf.FileNames[i])) == false)
                    {
                        // The name and the directory are kept apart, and the grid later rebuilds
                        // the full path with Path.Combine(directory, name), so both must stay
                        // consistent with Ruta.
                        VarSession.pdfTemporals.Add(
                            new PdfTemporal(
                                oFilePdf.SafeFileNames[i],
                                oFilePdf.FileNames[i],
                                Path.GetDirectoryName(oFilePdf.FileNames[i])
                            )
                        );
                    }


                }

                CargaShow();
                cargarArhivos();
                CargaHide();
            }
        }

        /// <summary>
        /// The paths are read before the try block so the catch can still check the certificate
        /// when reporting an error.
        /// </summary>
        private void btnFirmar_Click(object sender, EventArgs e)
        {
            VariablesTemp var = ArchivosTemp.temp(nameFolderTemp, nameTempXml);
            try
            {
                CargaShow();
                List<ArchivoPdf> archivosPdf = new List<ArchivoPdf>();
                // Only rows with a name in column 1 are considered, which skips blank rows. A row
                // is signed only when it is checked, its checkbox is enabled (not error, not
                // already signed by this certificate), and the file still exists on disk.
                for (int i = 0; i < gvFirmaUnitaria.Rows.Count; i++)
                {
                    if (gvFirmaUnitaria.Rows[i].Cells[1].Value != null)
                    {
                        DataGridViewDisableCheckBoxCell checkCell = (DataGridViewDisableCheckBoxCell)gvFirmaUnitaria.Rows[i].Cells[0];
                        if (checkCell.Value != null && (bool)checkCell.Value && checkCell.Enabled)
                            if (File.Exists(Path.Combine(gvFirmaUnitaria.Rows[i].Cells[2].Value.ToString(), gvFirmaUnitaria.Rows[i].Cells[1].Value.ToString())))
                                archivosPdf.Add(new ArchivoPdf(gvFirmaUnitaria.Rows[i].Cells[1].Value.ToString(), gvFirmaUnitaria.Rows[i].Cells[2].Value.ToString()));
                    }
                }
                if (archivosPdf.Count > 0)
                {
                    // The loading dialog is closed before the modal password prompt and reopened
                    // only once a non-empty password is given.
                    CargaHide();
                    MessageInputBox input = new MessageInputBox("Teclee la contraseña de la llave privada:", "Contraseña");
                    if (input.ShowDialog() != DialogResult.Cancel && !String.IsNullOrEmpty(input.Respuesta))
                    {
                        CargaShow();
                        if (File.Exists(var.Certificado) && File.Exists(var.ClavePrivada))
                        {
                            // After signing, the grid is reloaded so newly signed documents show
                            // as containing this signature and get their checkboxes disabled.
                            firmaController.GenerarPrimeraFirma(archivosPdf, var.Certificado, var.ClavePrivada, input.Respuesta, false);
                            cargarArhivos();
                            CargaHide();
                            MessageBox.Show("Los documentos se firmaron correctamente.", "Resultado al firmar", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            CargaHide();
                            MessageBox.Show("Faltan datos por capturar por favor dirígete a Configuración y llena los campos faltantes.", "Problemas con la firma", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        // Reached both on Cancel and on an empty answer, so either one ends the
                        // attempt without signing.
                        MessageBox.Show("La contraseña de la llave privada no fue capturada correctamente. Por favor inténtelo nuevamente. ", "Problemas con la firma", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    CargaHide();
                    MessageBox.Show("No hay ningun documento seleccionado para firmar.", "Datos faltantes", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                // The certificate name is only used in the status report below and stays empty if
                // the file is missing or unreadable.
                String certificadoName = String.Empty;
                if (File.Exists(var.Certificado))
                {
                    // Reading the certificate name is best effort. A failure here leaves it empty
                    // rather than hiding the original signing error.
                    try
                    {
                        PublicKey publicKey = new PublicKey(var.Certificado);
                        certificadoName = publicKey.Datos.Name;
                    }
                    catch (Exception) { }
                }
                // The report is sent before the message box. Any failure while reporting is
                // swallowed so the user still sees the original error.
                try
                {
                    DBWebApiClient DWac = new DBWebApiClient();
                    // Messages may have the form "text|title". For "Clave incorrecta|Error de
                    // llave", the report uses "ERROR: Error de llave". Without a '|', it uses the
                    // generic title.
                    DWac.EstatusAplicacion(1002, certificadoName, $"ERROR: {(ex.Message.Contains("|") ? ex.Message.Split('|')[1] : "Problemas al firmar el documento")}", JsonConvert.SerializeObject(ex));
                }
                catch (Exception) { }

                CargaHide();
                // This message text is matched to show a friendlier explanation for PDFs that
                // refuse changes without the owner password.
                if (ex.Message.Contains("PdfReader is not opened with owner password"))
                {
                    MessageBox.Show("El documento se encuentra protegido por el autor y no fue posible incluir firmas en el.", "Problemas al firmar el documento", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Split on '|' so the part before goes in the body and the part after becomes
                    // the caption. A message with no '|' is shown whole, with the default caption.
                    MessageBox.Show($"{ex.Message.Split('|')[0]}", $"{(ex.Message.Contains("|") ? ex.Message.Split('|')[1] : "Problemas al firmar el documento")}", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }

        }

        /// <summary>
        /// Sets every listed row's value, disabled ones included. Signing still skips those because
        /// it also checks Enabled.
        /// </summary>
        private void checkSeleccionFirma_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < gvFirmaUnitaria.Rows.Count; i++)
            {
                if (gvFirmaUnitaria.Rows[i].Cells[1].Value != null)
                    gvFirmaUnitaria.Rows[i].Cells[0].Value = checkSeleccionFirma.Checked;
            }
        }

        /// <summary>
        /// Rebuilds the grid from VarSession.pdfTemporals. With an empty list only the placeholder
        /// label shows, and with a missing certificate or key the grid is left as it was.
        /// </summary>
        public void cargarArhivos()
        {
            if (VarSession.pdfTemporals.Count == 0)
            {
                lblSinArchivos.Visible = true;
                gvFirmaUnitaria.Visible = false;
            }
            else
            {
                VariablesTemp var = ArchivosTemp.temp(nameFolderTemp, nameTempXml);
                if (File.Exists(var.Certificado) && File.Exists(var.ClavePrivada))
                {
                    lblSinArchivos.Visible = false;
                    gvFirmaUnitaria.Visible = true;
                    // Clearing and then allowing the add row leaves exactly one new row at index
                    // 0, which serves as the template cloned for each document. It is switched off
                    // again after the loop.
                    gvFirmaUnitaria.Rows.Clear();
                    gvFirmaUnitaria.AllowUserToAddRows = true;
                    // Its Curp and Rfc decide whether a document already carries this
                    // certificate's signature. It is also used by the error report inside the
                    // loop.
                    PublicKey publicKey = new PublicKey(var.Certificado);

                    bool pdfErrorRuta = false;
                    bool pdfReaderError = false;
                    List<PdfTemporal> pdfsRutaError = new List<PdfTemporal>();
                    List<PdfTemporal> pdfsReaderError = new List<PdfTemporal>();

                    // Files that are missing or fail to read are collected here and removed from
                    // the shared list only after the loop, because removing while enumerating it
                    // would throw.
                    foreach (PdfTemporal pdf in VarSession.pdfTemporals)
                    {
                        try
                        {
                            if (File.Exists(pdf.Ruta))
                            {
                                DataGridViewRow row = (DataGridViewRow)gvFirmaUnitaria.Rows[0].Clone();

                                row.MinimumHeight = 30;

                                FirmasPDF firmasPDF = new FirmasPDF(pdf.Ruta);
                                // Signature errors take precedence: such rows cannot be selected
                                // and get status code 999, which the default branch of turnoString
                                // and turnoStyle shows as a red "ERROR". Column 6 keeps a hidden
                                // text state that the details click reads.
                                if (firmasPDF.ComprobarError())
                                {
                                    ((DataGridViewDisableCheckBoxCell)row.Cells[0]).Enabled = false;
                                    row.Cells[3].Value = firmasPDF.Estatus.Count.ToString() + " firma(s)";
                                    row.Cells[4].ToolTipText = "Error en alguna firma";
                                    row.Cells[4].Value = Properties.Status.warning_24px;
                                    row.Cells[5].Value = turnoString(999);
                                    row.Cells[5].Style = turnoStyle(999);
                                    row.Cells[6].Value = "error";
                                }
                                else if (firmasPDF.ContieneFirma(publicKey.Datos.Curp, publicKey.Datos.Rfc) == true)
                                {
                                    ((DataGridViewDisableCheckBoxCell)row.Cells[0]).Enabled = false;
                                    row.Cells[3].Value = firmasPDF.Estatus.Count.ToString() + " (contiene su firma)";
                                    row.Cells[4].ToolTipText = "Ver detalles de las firmas";
                                    row.Cells[4].Value = Properties.Status.ver_24px;
                                    row.Cells[5].Value = turnoString(2);
                                    row.Cells[5].Style = turnoStyle(2);
                                    row.Cells[6].Value = "firmado";
                                }
                                else
                                {
                                    ((DataGridViewDisableCheckBoxCell)row.Cells[0]).Value = checkSeleccionFirma.Checked;
                                    ((DataGridViewDisableCheckBoxCell)row.Cells[0]).Enabled = true;
                                    // Signed by others gives code 6, "CON FIRMAS". With no
                                    // signatures it gives code 1, "SIN FIRMA". Both use the same
                                    // color.
                                    if (firmasPDF.Firmado == true)
                                    {
                                        row.Cells[3].Value = firmasPDF.Estatus.Count.ToString() + " firma(s)";
                                        row.Cells[4].ToolTipText = "Ver detalles de las firmas";
                                        row.Cells[4].Value = Properties.Status.ver_24px;
                                        row.Cells[5].Value = turnoString(6);
                                        row.Cells[5].Style = turnoStyle(6);
                                        row.Cells[6].Value = "firmado";
                                    }
                                    else
                                    {
                                        row.Cells[3].Value = "Ninguna firma";
                                        row.Cells[4].ToolTipText = "El documento aún no está firmado";
                                        row.Cells[4].Value = Properties.Status.warning_24px;
                                        row.Cells[5].Value = turnoString(1);
                                        row.Cells[5].Style = turnoStyle(1);
                                        row.Cells[6].Value = "noFirma";
                                    }

                                }
                                // Name and directory are set last for every branch. Other handlers
                                // treat a non-null column 1 as the mark of a real document row.
                                row.Cells[1].Value = pdf.Nombre;
                                row.Cells[2].Value = pdf.Directorio;
                                gvFirmaUnitaria.Rows.Add(row);
                            }
                            else
                            {
                                pdfErrorRuta = true;
                                pdfsRutaError.Add(pdf);
                            }

                        }
                        catch (Exception e1)
                        {
                            // The document is dropped from the list after the loop and a status
                            // report is attempted with the exception serialized to JSON.
                            pdfReaderError = true;
                            pdfsReaderError.Add(pdf);
                            // A failed status report is swallowed so the rest of the list still
                            // loads.
                            try
                            {
                                DBWebApiClient DWEX = new DBWebApiClient();
                                DWEX.EstatusAplicacion(1000, publicKey.Datos.Name, $"ERROR: {e1.Message} # {e1.HResult}", JsonConvert.SerializeObject(e1));
                            }
                            catch (Exception) { }
                        }
                    }
                    gvFirmaUnitaria.AllowUserToAddRows = false;

                    // The column header style is replaced on every load, using the palette's first
                    // color as the header background.
                    DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
                    dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    dataGridViewCellStyle.BackColor = ColorTranslator.FromHtml(Resources.PaletaColor.Col1);
                    dataGridViewCellStyle.Font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Point, 0);
                    dataGridViewCellStyle.ForeColor = Color.White;
                    dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
                    dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
                    dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
                    this.gvFirmaUnitaria.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;

                    // Both groups are removed from the shared list, so a later reload does not
                    // report the same files again.
                    if (pdfErrorRuta)
                    {
                        pdfsRutaError.ForEach(pdf => {
                            VarSession.pdfTemporals.Remove(pdf);
                        });
                        MessageBox.Show("Algunos de los documentos cambiaron de ubicación o fueron eliminados de la ruta especificada.", "Problema en la ruta de los documentos", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    if (pdfReaderError)
                    {
                        pdfsReaderError.ForEach(pdf => {
                            VarSession.pdfTemporals.Remove(pdf);
                        });
                        MessageBox.Show("Algunos de los documentos no fue posible leerlos, esto puede deberse a inconsistencias en las firmas o en el archivo.", "Problema en la ruta de los documentos", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }
                else
                {
                    // Closes a loading dialog the caller may have opened, since the warning box is
                    // modal.
                    CargaHide();
                    MessageBox.Show("Faltan datos por capturar por favor dirígete a Configuración y llena los campos faltantes.", "Problemas con la firma", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }


        /// <summary>
        /// Narrows the shared list to documents that still exist, read without signature errors and
        /// lack this certificate's signature. Signed, errored and missing files are all dropped.
        /// </summary>
        public void limpiarTablaDocumentos()
        {
            if (VarSession.pdfTemporals.Count == 0)
            {
                lblSinArchivos.Visible = true;
                gvFirmaUnitaria.Visible = false;
            }
            else
            {

                VariablesTemp var = ArchivosTemp.temp(nameFolderTemp, nameTempXml);
                if (File.Exists(var.Certificado) && File.Exists(var.ClavePrivada))
                {
                    // Unlike cargarArhivos, this loop has no per-file catch.
                    PublicKey publicKey = new PublicKey(var.Certificado);
                    List<PdfTemporal> listTemp = new List<PdfTemporal>();
                    bool pdfError = false;
                    List<PdfTemporal> pdfsRutaError = new List<PdfTemporal>();

                    foreach (PdfTemporal pdf in VarSession.pdfTemporals)
                    {
                        if (File.Exists(pdf.Ruta))
                        {
                            FirmasPDF firmasPDF = new FirmasPDF(pdf.Ruta);
                            if (firmasPDF.ComprobarError() == false && firmasPDF.ContieneFirma(publicKey.Datos.Curp, publicKey.Datos.Rfc) == false)
                            {
                                listTemp.Add(pdf);
                            }
                        }
                        else
                        {
                            pdfError = true;
                            pdfsRutaError.Add(pdf);
                        }

                    }
                    if (pdfError)
                    {
                        // The missing files are listed by name, separated by blank lines, so the
                        // user can see which ones will be dropped.
                        String pdfsRepeat = string.Join("\n\n", pdfsRutaError.Select(c => c.Nombre));
                        pdfsRutaError.ForEach(pdf => {
                            VarSession.pdfTemporals.Remove(pdf);
                        });
                        MessageBox.Show($"Los documentos siguientes no se pudieron firmar ya que cambiaron de ubicación o fueron eliminados:\n\n{pdfsRepeat}\n\nSerán removidos de la lista de documentos.", "Problema en la ruta de los documentos", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    }
                    // Replacing the list as a whole drops every document not kept in listTemp,
                    // including the missing ones removed just above.
                    VarSession.pdfTemporals = listTemp;

                }
                else
                {
                    CargaHide();
                    MessageBox.Show("Faltan datos por capturar por favor dirígete a Configuración y llena los campos faltantes.", "Problemas con la firma", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Row index -1 is the header and a null name marks a blank row. Both are ignored.
        /// </summary>
        private void gvFirmaUnitaria_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            int row = e.RowIndex;
            int column = e.ColumnIndex;
            try
            {
                if (row >= 0 && gvFirmaUnitaria.Rows[row].Cells[1].Value != null)
                {
                    switch (column)
                    {
                        case 1: //Ver pdf
                            try
                            {
                                // The full path is rebuilt from the directory and name columns.
                                // Viewer failures are rethrown as KeyException so the outer catch
                                // shows a single message.
                                VisualizarPDF vPDF = new VisualizarPDF(gvFirmaUnitaria.Rows[row].Cells[1].Value.ToString(), Path.Combine(gvFirmaUnitaria.Rows[row].Cells[2].Value.ToString(), gvFirmaUnitaria.Rows[row].Cells[1].Value.ToString()), false);
                                vPDF.ShowDialog();
                            }
                            catch (Exception ex)
                            {
                                // This HResult gets a message asking the user to install a PDF
                                // reader. Any other failure passes its own message through.
                                if (ex.HResult == -2147221164)
                                    throw new KeyException("Para visualizar archivos PDF es necesario instalar Adobe PDF Reader.");
                                else
                                    throw new KeyException(ex.Message);
                            }

                            break;
                        case 4: //Mostrar detalles
                            // Only rows marked "firmado" open the details. Rows in "error" or
                            // "noFirma" do nothing on click even though the icon is shown.
                            if (gvFirmaUnitaria.Rows[row].Cells[6].Value.ToString().Equals("firmado"))
                            {
                                DetallesFirmaUnitaria detallesFirmaUnitaria = new DetallesFirmaUnitaria(Path.Combine(gvFirmaUnitaria.Rows[row].Cells[2].Value.ToString(), gvFirmaUnitaria.Rows[row].Cells[1].Value.ToString()), 0);
                                detallesFirmaUnitaria.ShowDialog();
                            }
                            break;
                    }
                }
            }
            catch (Exception eX)
            {
                MessageBox.Show(eX.Message, "Error al agregar un nuevo firmante", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Maps a status code to its label. Null and any code outside 0–6, such as the 999 used for
        /// errors, give "ERROR".
        /// </summary>
        private String turnoString(int? turno)
        {
            switch (turno)
            {
                case 0: return "EN ESPERA";
                case 1: return "SIN FIRMA";
                case 2: return "FIRMADO";
                case 3: return "DELEGADO";
                case 4: return "CONCLUIDO";
                case 5: return "REVOCADO";
                case 6: return "CON FIRMAS";
                default: return "ERROR";
            }
        }
        /// <summary>
        /// Returns a new style each call, with the selection background equal to the background so
        /// a selected row keeps its status color. Codes 2 and 4 share green, 1 and 6 share one
        /// color, and 5 and any unknown code share red.
        /// </summary>
        private DataGridViewCellStyle turnoStyle(int? turno)
        {

            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            dataGridViewCellStyle.ForeColor = Color.White;
            dataGridViewCellStyle.SelectionForeColor = Color.White;
            dataGridViewCellStyle.Font = new Font("Arial", 12, FontStyle.Bold);
            switch (turno)
            {
                case 0:
                    dataGridViewCellStyle.BackColor = Color.FromArgb(255, 133, 27);
                    dataGridViewCellStyle.SelectionBackColor = Color.FromArgb(255, 133, 27);
                    break;
                case 1:
                    dataGridViewCellStyle.BackColor = Color.FromArgb(23, 162, 184);
                    dataGridViewCellStyle.SelectionBackColor = Color.FromArgb(23, 162, 184);
                    break;
                case 2:
                    dataGridViewCellStyle.BackColor = Color.FromArgb(40, 167, 69);
                    dataGridViewCellStyle.SelectionBackColor = Color.FromArgb(40, 167, 69);
                    break;
                case 3:
                    dataGridViewCellStyle.BackColor = Color.FromArgb(1, 255, 112);
                    dataGridViewCellStyle.SelectionBackColor = Color.FromArgb(1, 255, 112);
                    break;
                case 4:
                    dataGridViewCellStyle.BackColor = Color.FromArgb(40, 167, 69);
                    dataGridViewCellStyle.SelectionBackColor = Color.FromArgb(40, 167, 69);
                    break;
                case 5:
                    dataGridViewCellStyle.BackColor = Color.FromArgb(220, 53, 69);
                    dataGridViewCellStyle.SelectionBackColor = Color.FromArgb(220, 53, 69);
                    break;
                case 6:
                    dataGridViewCellStyle.BackColor = Color.FromArgb(23, 162, 184);
                    dataGridViewCellStyle.SelectionBackColor = Color.FromArgb(23, 162, 184);
                    break;
                default:
                    dataGridViewCellStyle.BackColor = Color.FromArgb(220, 53, 69);
                    dataGridViewCellStyle.SelectionBackColor = Color.FromArgb(220, 53, 69);
                    break;
            }

            return dataGridViewCellStyle;
        }
    }
}
