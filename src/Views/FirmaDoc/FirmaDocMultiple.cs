/*
 * Shows every document a signer takes part in, read from the web API with the CURP and RFC of the
 * certificate named in the temporary settings XML, and lets the user open, inspect and sign those
 * documents or start a new signing flow from a local PDF. cargarArhivos rebuilds the grid by
 * cloning the new-row template, filling visible cells for level, status and action plus hidden
 * cells that the click handler later reads back by column name. The click handler downloads a
 * document to a file under the user's Personal folder, shows it in a modal viewer or details
 * dialog, and deletes the file afterwards. Signing asks for the private key password and hands the
 * certificate, key and row data to FirmaController. A new flow, a details dialog closed with OK,
 * and a signature attempt that succeeds or is reported as already included all reload the grid.
 * The caller's notification button shows how many listed documents are at the user's turn.
 */
using FirmaDigital.Controllers;
using FirmaDigital.Exceptions;
using FirmaDigital.Models;
using FirmaDigital.Models.DB;
using FirmaDigital.Models.extender;
using FirmaDigital.Models.JsonConsult;
using FirmaDigital.Models.JsonConsult.doc;
using FirmaDigital.Models.llave;
using FirmaDigital.Models.WebApi;
using FirmaDigital.Models.xml;
using FirmaDigital.Properties;
using FirmaDigital.Views.Master;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FirmaDigital.Views.FirmaDoc
{
    public partial class FirmaDocMultiple : Form
    {
        /// <summary>
        /// Folder name from ArchivosTemp.GenerarDirectorioRaiz; the click handler combines it with
        /// the Personal folder to place downloaded copies, and it is also passed to CrearDocumento.
        /// </summary>
        private string nameFolder;

        /// <summary>
        /// Folder that holds the temporary settings XML; ArchivosTemp.temp reads it again on every
        /// load, flow creation and signature, so configuration changes take effect without
        /// reopening the form.
        /// </summary>
        private string nameFolderTemp;

        private List<PdfTemporal> pdfTemporals;

        /// <summary>
        /// Settings file name shared by every instance of this form and passed with nameFolderTemp
        /// to ArchivosTemp.temp.
        /// </summary>
        private static string nameTempXml = IdAppSettings.FIRMA_TEMP_XML;

        /// <summary>
        /// Created only in FirmaDocMultiple_Load, so the signing branch of the click handler
        /// depends on Load having run first.
        /// </summary>
        private FirmaController firmaController;

        /// <summary>
        /// Web API client used to list documents; the click handler replaces it with a new client
        /// before each cell click is handled.
        /// </summary>
        private DBWebApiClient WFirmaDoc;

        /// <summary>
        /// The loading dialog most recently opened by CargaShow; CargaHide closes this instance.
        /// </summary>
        private DialogCarga carga;

        /// <summary>
        /// Button owned by the caller; cargarArhivos overwrites its Text with the number of
        /// documents whose EsTurno is true.
        /// </summary>
        private Button notificacion;

        /// <summary>
        /// Builds the designer controls first, because the header style assigned at the end of this
        /// constructor targets gvFirmaMultiple, which InitializeComponent creates.
        /// </summary>
        public FirmaDocMultiple(Button notificacion)
        {
            InitializeComponent();
            pdfTemporals = new List<PdfTemporal>();
            nameFolder = ArchivosTemp.GenerarDirectorioRaiz();
            nameFolderTemp = ArchivosTemp.GenerarDirectorioTemp();
            this.notificacion = notificacion;
            WFirmaDoc = new DBWebApiClient();
            // Replaces the designer header style with the palette color from Resources and a bold
            // 12-point Arial; cargarArhivos assigns an identical style again after every reload.
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle.BackColor = System.Drawing.ColorTranslator.FromHtml(Resources.PaletaColor.Col1);
            dataGridViewCellStyle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
            gvFirmaMultiple.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
        }

        /// <summary>
        /// Creates the signing controller and then fills the grid, so the list appears as soon as
        /// the form loads.
        /// </summary>
        private void FirmaDocMultiple_Load(object sender, EventArgs e)
        {
            firmaController = new FirmaController();
            cargarArhivos();
        }

        /// <summary>
        /// Opens a new non-modal loading dialog each time it is called and keeps a reference to it
        /// for CargaHide.
        /// </summary>
        public void CargaShow()
        {
            carga = new DialogCarga();
            carga.Show();
        }

        /// <summary>
        /// Closes the dialog, which disposes it, and does nothing if none was ever shown.
        /// </summary>
        public void CargaHide()
        {
            if (carga != null)
            {
                carga.Close();
            }
        }

        /// <summary>
        /// Converts the signer's turn code into the ESTATUS cell text: codes 0 to 5 map to their
        /// labels, while null or any other value yields "ERROR".
        /// </summary>
        private string turnoString(int? turno)
        {
            if (turno.HasValue)
            {
                switch (turno)
                {
                    case 0:
                        return "EN ESPERA";

                    case 1:
                        return "FIRMAR";

                    case 2:
                        return "FIRMADO/ACTIVO";

                    case 3:
                        return "DELEGADO";

                    case 4:
                        return "CONCLUIDO";

                    case 5:
                        return "REVOCADO";
                }
            }
            return "ERROR";
        }

        /// <summary>
        /// Builds the ESTATUS cell style with white bold text and a background that matches the
        /// selection color, so a selected row keeps its status color; codes 2 and 4 share the same
        /// green, and code 5, null and unknown codes all use red.
        /// </summary>
        private DataGridViewCellStyle turnoStyle(int? turno)
        {
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            dataGridViewCellStyle.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            if (turno.HasValue)
            {
                switch (turno)
                {
                    case 0:
                        dataGridViewCellStyle.BackColor = System.Drawing.Color.FromArgb(255, 133, 27);
                        dataGridViewCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(255, 133, 27);
                        break;

                    case 1:
                        dataGridViewCellStyle.BackColor = System.Drawing.Color.FromArgb(23, 162, 184);
                        dataGridViewCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(23, 162, 184);
                        break;

                    case 2:
                        dataGridViewCellStyle.BackColor = System.Drawing.Color.FromArgb(40, 167, 69);
                        dataGridViewCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(40, 167, 69);
                        break;

                    case 3:
                        dataGridViewCellStyle.BackColor = System.Drawing.Color.FromArgb(1, 255, 112);
                        dataGridViewCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(1, 255, 112);
                        break;

                    case 4:
                        dataGridViewCellStyle.BackColor = System.Drawing.Color.FromArgb(40, 167, 69);
                        dataGridViewCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(40, 167, 69);
                        break;

                    case 5:
                        dataGridViewCellStyle.BackColor = System.Drawing.Color.FromArgb(220, 53, 69);
                        dataGridViewCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(220, 53, 69);
                        break;

                    default:
                        dataGridViewCellStyle.BackColor = System.Drawing.Color.FromArgb(220, 53, 69);
                        dataGridViewCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(220, 53, 69);
                        break;
                }
            }
            else
            {
                dataGridViewCellStyle.BackColor = System.Drawing.Color.FromArgb(220, 53, 69);
                dataGridViewCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(220, 53, 69);
            }
            return dataGridViewCellStyle;
        }

        /// <summary>
        /// Colors the text of the level swatch cell, whose value is a block glyph, so ForeColor
        /// alone shows the color; the green, yellow and red used for levels 0 to 3 are the ones in
        /// the designer's "Actividad registrada" legend, level 4 is dark red and any other value is
        /// gray.
        /// </summary>
        private DataGridViewCellStyle nivel(int nivel)
        {
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            dataGridViewCellStyle.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            switch (nivel)
            {
                case 0:
                    dataGridViewCellStyle.ForeColor = System.Drawing.Color.FromArgb(40, 167, 69);
                    dataGridViewCellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(40, 167, 69);
                    break;

                case 1:
                    dataGridViewCellStyle.ForeColor = System.Drawing.Color.FromArgb(40, 167, 69);
                    dataGridViewCellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(40, 167, 69);
                    break;

                case 2:
                    dataGridViewCellStyle.ForeColor = System.Drawing.Color.FromArgb(255, 241, 29);
                    dataGridViewCellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(255, 241, 29);
                    break;

                case 3:
                    dataGridViewCellStyle.ForeColor = System.Drawing.Color.FromArgb(220, 53, 69);
                    dataGridViewCellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(220, 53, 69);
                    break;

                case 4:
                    dataGridViewCellStyle.ForeColor = System.Drawing.Color.DarkRed;
                    dataGridViewCellStyle.SelectionForeColor = System.Drawing.Color.DarkRed;
                    break;

                default:
                    dataGridViewCellStyle.ForeColor = System.Drawing.Color.Gray;
                    dataGridViewCellStyle.SelectionForeColor = System.Drawing.Color.Gray;
                    break;
            }
            return dataGridViewCellStyle;
        }

        /// <summary>
        /// Tooltip text for the level swatch; level 4 and any unknown level share the same text.
        /// </summary>
        private string nivelString(int nivel)
        {
            switch (nivel)
            {
                case 0:
                    return "El flujo de este documento termino";

                case 1:
                    return "Este documento a sido modificado hace poco tiempo";

                case 2:
                    return "Este documento tiene mas de 3 días sin realizar modificaciones";

                case 3:
                    return "Este documento se eliminara pronto, se recomienda fírmalo de inmediato";

                case 4:
                    return "Este documento ya no esta disponible";

                default:
                    return "Este documento ya no esta disponible";
            }
        }

        /// <summary>
        /// Reports whether a path, once resolved, lies strictly inside the given directory; it is
        /// used to reject document names that would make the temporary file land elsewhere.
        /// </summary>
        private static bool EstaDentroDe(string ruta, string directorio)
        {
            // Normalizes the base to exactly one trailing separator so that a sibling such as
            // "Docs2\a.pdf" does not match "Docs", and GetFullPath resolves ".." segments first;
            // for example, with base "Docs", the path "Docs\..\a.pdf" resolves outside the base
            // and returns false, and the base directory itself also returns false.
            string baseCompleta = System.IO.Path.GetFullPath(directorio).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            return System.IO.Path.GetFullPath(ruta).StartsWith(baseCompleta, StringComparison.OrdinalIgnoreCase);
        }

        private void btnRecargar_Click(object sender, EventArgs e)
        {
            cargarArhivos();
        }

        /// <summary>
        /// Lets the user pick a local PDF and opens CrearDocumento for it, with the signer identity
        /// taken from the configured certificate; the grid reloads only if that dialog returns OK.
        /// </summary>
        private void btnCrearFlujo_Click(object sender, EventArgs e)
        {
            try
            {
                if (oFilePdf.ShowDialog() != DialogResult.OK)
                    return;
                var file = new FirmasPDF(oFilePdf.FileName);
                // A PDF that already carries any signature is refused before the settings or
                // certificate are read.
                if (file.Firmado)
                {
                    MessageBox.Show("Este documento ya contiene una o mas firmas.", "Problemas en el documento", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Reads the certificate path from the settings XML and parses it to get the
                // creator's CURP and RFC; errors here skip the inner catch and reach the outer one
                // directly.
                var variables = ArchivosTemp.temp(nameFolderTemp, nameTempXml);
                PublicKey publicKey = new PublicKey(variables.Certificado);
                try
                {
                    // The document name is the file name with every ".pdf" occurrence removed,
                    // case-sensitively: "a.pdf" becomes "a", "a.pdf.pdf" becomes "a", and "a.PDF"
                    // stays "a.PDF".
                    CrearDocumento form = new CrearDocumento(oFilePdf.FileName, oFilePdf.SafeFileName.Replace(".pdf", ""), publicKey.Datos.Curp, publicKey.Datos.Rfc, nameFolder, nameFolderTemp, nameTempXml);
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        cargarArhivos();
                    }
                }
                catch (Exception ex)
                {
                    // This particular HResult gets the message about installing Adobe PDF Reader;
                    // any other error is rewrapped as a KeyException that carries its message, and
                    // the outer catch shows both kinds.
                    if (ex.HResult == -2147221164)
                    {
                        throw new KeyException("Para visualizar archivos PDF es necesario instalar Adobe PDF Reader.");
                    }
                    throw new KeyException(ex.Message);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Problemas al cargar el documento", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Rebuilds the whole grid from the web API, and on any error shows its message while
        /// leaving the grid with whatever rows were added before the failure.
        /// </summary>
        private void cargarArhivos()
        {
            gvFirmaMultiple.Rows.Clear();
            // Turns on the new-row placeholder so that, after Clear, Rows[0] exists as a template
            // to clone; each clone gets the column-specific cell types, including the
            // disable-button cell in column 8.
            gvFirmaMultiple.AllowUserToAddRows = true;
            try
            {
                var variables = ArchivosTemp.temp(nameFolderTemp, nameTempXml);
                PublicKey publicKey = new PublicKey(variables.Certificado);
                FirmanteDoc firmanteInfo = WFirmaDoc.GetFirmanteDocumentoCurp(publicKey.Datos.Curp, publicKey.Datos.Rfc);
                // The badge count comes from Documentos before FirmanteInfo is checked, so it is
                // updated even when the list is then reported as empty.
                notificacion.Text = firmanteInfo.Documentos.Where(c => c.EsTurno).ToList().Count.ToString();
                // Without signer info no rows are added and the user is told there are no related
                // documents yet.
                if (firmanteInfo.FirmanteInfo != null)
                {
                    foreach (FirmaDocumento doc in firmanteInfo.Documentos)
                    {
                        // Cells are filled by position, and positions 0 to 16 follow the column
                        // order given to Columns.AddRange in InitializeComponent, so reordering
                        // the columns there requires changing these indexes.
                        DataGridViewRow fila = (DataGridViewRow)gvFirmaMultiple.Rows[0].Clone();
                        // Two block glyphs form a colored swatch whose color comes from nivel and
                        // whose meaning comes from nivelString.
                        fila.Cells[0].Value = "██";
                        fila.Cells[0].Style = nivel(doc.Nivel);
                        fila.Cells[0].ToolTipText = nivelString(doc.Nivel);
                        fila.Cells[1].Value = doc.Nombre;
                        fila.Cells[2].Value = doc.NombreTipoFirma;
                        // Shows captured signatures against total signers; for example,
                        // ConteoFirmas 3 and ConteoFirmantes 5 give "3/5 firmantes".
                        fila.Cells[3].Value = doc.ConteoFirmas.ToString() + "/" + doc.ConteoFirmantes.ToString() + " firmantes";
                        fila.Cells[4].Value = doc.Creador;
                        // Day/month/year with a 12-hour clock; the AM/PM designator follows the
                        // current culture.
                        fila.Cells[5].Value = doc.FechaUltimoMovimiento.ToString("dd/MM/yyyy h:mm:ss tt");
                        fila.Cells[6].Value = Status.ver_24px;
                        fila.Cells[6].ToolTipText = "Ver los detalles del documento";
                        fila.Cells[7].Value = turnoString(doc.TurnoFirmante);
                        fila.Cells[7].Style = turnoStyle(doc.TurnoFirmante);
                        ((DataGridViewDisableButtonCell)fila.Cells[8]).Enabled = doc.EsTurno;
                        // The button is enabled only when it is the user's turn, and the click
                        // handler checks that same Enabled flag before signing.
                        fila.Cells[8].ToolTipText = doc.TurnoString;
                        // Hidden cells 9 to 16 carry the data the click handler needs; it unboxes
                        // the id, order, status id and employee id with (int) casts, so those
                        // values must be stored as boxed ints or the cast throws.
                        fila.Cells[9].Value = doc.IdDocumento;
                        fila.Cells[10].Value = firmanteInfo.FirmanteInfo.UserPrincipalName;
                        fila.Cells[11].Value = doc.DisplayName;
                        fila.Cells[12].Value = doc.TurnoString;
                        fila.Cells[13].Value = doc.Orden;
                        fila.Cells[14].Value = doc.Formato;
                        fila.Cells[15].Value = doc.IdEstatusDoc;
                        fila.Cells[16].Value = firmanteInfo.FirmanteInfo.EmployeeId;
                        gvFirmaMultiple.Rows.Add(fila);
                    }
                }
                else
                {
                    MessageBox.Show("Aun no tiene documentos relacionados para firmar.", "Problemas con la firma", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Problemas con la firma", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // Removes the placeholder row again on both the success and the error path, so users
            // cannot add rows by hand.
            gvFirmaMultiple.AllowUserToAddRows = false;
            // Applies the same header style as the constructor after every reload.
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle.BackColor = System.Drawing.ColorTranslator.FromHtml(Resources.PaletaColor.Col1);
            dataGridViewCellStyle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
            gvFirmaMultiple.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
        }

        /// <summary>
        /// Handles clicks on the name link, details image and sign button; any other cell, the
        /// header row and rows without a name are ignored.
        /// </summary>
        private void gvFirmaMultiple_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            int indiceFila = e.RowIndex;
            int indiceColumna = e.ColumnIndex;
            // A new client replaces the field before each click is processed, and later
            // cargarArhivos calls also use it.
            WFirmaDoc = new DBWebApiClient();
            try
            {
                // The name check reads Cells[1], which is colNombre.
                if (indiceFila < 0 || gvFirmaMultiple.Rows[indiceFila].Cells[1].Value == null || (!gvFirmaMultiple.Columns[indiceColumna].Name.Equals("colNombre") && !gvFirmaMultiple.Columns[indiceColumna].Name.Equals("colDetalle") && !gvFirmaMultiple.Columns[indiceColumna].Name.Equals("colFirmar")))
                {
                    return;
                }
                // Downloaded copies go into nameFolder under the Personal folder; CreateDirectory
                // does nothing if the folder already exists.
                string directorioRaiz = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), nameFolder);
                System.IO.Directory.CreateDirectory(directorioRaiz);
                // The file name is the row's name plus its format; for example, name "Contrato"
                // and format "pdf" give "Contrato.pdf" in that folder, and a null format makes
                // ToString throw into the outer catch.
                string rutaPdfTemporal = System.IO.Path.Combine(directorioRaiz, gvFirmaMultiple.Rows[indiceFila].Cells["colNombre"].Value.ToString() + "." + gvFirmaMultiple.Rows[indiceFila].Cells["colFormato"].Value.ToString());
                switch (gvFirmaMultiple.Columns[indiceColumna].Name)
                {
                    case "colNombre":
                        {
                            // A name containing ".." or a rooted path could resolve outside the
                            // folder, so it is rejected before any file is written or deleted.
                            if (!EstaDentroDe(rutaPdfTemporal, directorioRaiz))
                            {
                                throw new KeyException("El nombre del documento no es válido.");
                            }
                            DocFileConsultaJson responseFile = WFirmaDoc.GetDocumentoDisponible((int)gvFirmaMultiple.Rows[indiceFila].Cells["colIdDocumento"].Value);
                            if (System.IO.File.Exists(rutaPdfTemporal))
                            {
                                System.IO.File.Delete(rutaPdfTemporal);
                            }
                            // Status id 1002 is handled as revoked, matching the message below;
                            // the file is fetched before this check, but only other statuses write
                            // it and open the viewer.
                            if ((int)gvFirmaMultiple.Rows[indiceFila].Cells["ColIdEstatusDoc"].Value != 1002)
                            {
                                System.IO.File.WriteAllBytes(rutaPdfTemporal, responseFile.Archivo);
                                try
                                {
                                    // The viewer is modal, so the temporary file is deleted only
                                    // after it closes.
                                    using (VisualizarPDF visualizador = new VisualizarPDF(gvFirmaMultiple.Rows[indiceFila].Cells["colNombre"].Value.ToString(), rutaPdfTemporal, true))
                                        visualizador.ShowDialog();
                                }
                                catch (Exception ex)
                                {
                                    if (ex.HResult == -2147221164)
                                    {
                                        throw new KeyException("Para visualizar archivos PDF es necesario instalar Adobe PDF Reader.");
                                    }
                                    throw new KeyException(ex.Message);
                                }
                                // A failed delete is ignored so that a locked file does not turn a
                                // successful view into an error.
                                try
                                {
                                    if (System.IO.File.Exists(rutaPdfTemporal))
                                    {
                                        System.IO.File.Delete(rutaPdfTemporal);
                                    }
                                }
                                catch
                                {
                                }
                            }
                            else
                            {
                                MessageBox.Show("Los documentos revocados no están disponibles para su visualización.", "Problemas con el documento", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            break;
                        }
                    case "colDetalle":
                        {
                            if (!EstaDentroDe(rutaPdfTemporal, directorioRaiz))
                            {
                                throw new KeyException("El nombre del documento no es válido.");
                            }
                            DocFileConsultaJson responseFile = WFirmaDoc.GetDocumentoDisponible((int)gvFirmaMultiple.Rows[indiceFila].Cells["colIdDocumento"].Value);
                            if (System.IO.File.Exists(rutaPdfTemporal))
                            {
                                System.IO.File.Delete(rutaPdfTemporal);
                            }
                            if ((int)gvFirmaMultiple.Rows[indiceFila].Cells["ColIdEstatusDoc"].Value != 1002)
                            {
                                System.IO.File.WriteAllBytes(rutaPdfTemporal, responseFile.Archivo);
                                try
                                {
                                    // The last argument is true when the row's display name equals
                                    // its creator name, ignoring case.
                                    using (DetallesFirma detalle = new DetallesFirma(rutaPdfTemporal, (int)gvFirmaMultiple.Rows[indiceFila].Cells["colIdDocumento"].Value, (int)gvFirmaMultiple.Rows[indiceFila].Cells["ColEmployeeId"].Value, gvFirmaMultiple.Rows[indiceFila].Cells["colDisplay"].Value.ToString().ToLower().Equals(gvFirmaMultiple.Rows[indiceFila].Cells["colCreador"].Value.ToString().ToLower())))
                                    {
                                        detalle.ShowDialog();
                                        // Only an OK result from the details dialog refreshes the
                                        // grid.
                                        if (detalle.DialogResult == DialogResult.OK)
                                            cargarArhivos();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    if (ex.HResult == -2147221164)
                                    {
                                        throw new KeyException("Para visualizar archivos PDF es necesario instalar Adobe PDF Reader.");
                                    }
                                    throw new KeyException(ex.Message);
                                }
                                // Unlike the name branch, a failed delete here is not swallowed
                                // and reaches the outer catch.
                                if (System.IO.File.Exists(rutaPdfTemporal))
                                {
                                    System.IO.File.Delete(rutaPdfTemporal);
                                }
                            }
                            else
                            {
                                MessageBox.Show("Los documentos revocados no están disponibles para su visualización.", "Problemas con el documento", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            break;
                        }
                    case "colFirmar":
                        {
                            // A disabled button, meaning it is not the user's turn, ignores the
                            // click without any message.
                            if (!((DataGridViewDisableButtonCell)gvFirmaMultiple.Rows[indiceFila].Cells["colFirmar"]).Enabled)
                            {
                                break;
                            }
                            MessageInputBox dialogo = new MessageInputBox("Teclee la contraseña de la llave privada:", "Contraseña");
                            DialogResult result = dialogo.ShowDialog();
                            // Signing starts only when the dialog was not cancelled and a
                            // non-empty password was typed.
                            bool startFirma = result != DialogResult.Cancel && !string.IsNullOrEmpty(dialogo.Respuesta);
                            if (!startFirma)
                            {
                                MessageBox.Show("La contraseña de la llave privada no fue capturada correctamente. Por favor inténtelo nuevamente. ", "Problemas con la firma", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                break;
                            }
                            VariablesTemp variables = ArchivosTemp.temp(nameFolderTemp, nameTempXml);
                            // Both the certificate and the private key files named in the settings
                            // must exist; otherwise the user is sent to Configuración.
                            if (System.IO.File.Exists(variables.Certificado) && System.IO.File.Exists(variables.ClavePrivada))
                            {
                                try
                                {
                                    // The loading dialog is non-modal, so it stays open while the
                                    // signature is generated and the grid reloads.
                                    CargaShow();
                                    System.IO.Directory.CreateDirectory(directorioRaiz);
                                    // GenerarFirma receives the folder with a trailing backslash
                                    // appended.
                                    string directorioFirma = directorioRaiz + "\\";
                                    // The document id, the signer's user principal name and order
                                    // from the hidden cells, the key files and the typed password
                                    // are passed to the controller.
                                    firmaController.GenerarFirma((int)gvFirmaMultiple.Rows[indiceFila].Cells["colIdDocumento"].Value, new FirmanteOrden(gvFirmaMultiple.Rows[indiceFila].Cells["colUser"].Value.ToString(), (int)gvFirmaMultiple.Rows[indiceFila].Cells["colOrden"].Value), directorioFirma, variables.Certificado, variables.ClavePrivada, dialogo.Respuesta);
                                    // The grid reloads before the loading dialog closes, so the
                                    // refreshed enabled state of the buttons is shown with the
                                    // success message.
                                    cargarArhivos();
                                    CargaHide();
                                    MessageBox.Show("El documento se firmó correctamente.", "Resultado al firmar", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                                catch (Exception ex)
                                {
                                    // The loading dialog is closed first so that the error message
                                    // is not hidden behind it.
                                    CargaHide();
                                    // One message per error: only an error none of these checks
                                    // knows is logged and shown as it is.
                                    if (ex.HResult == -2147024809)
                                    {
                                        MessageBox.Show("Esta firma ya está incluida en el documento", "Problemas con la firma", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        // Reloads so that the row shows its current signature
                                        // state.
                                        cargarArhivos();
                                    }
                                    else if (ex.HResult == -2147467261)
                                    {
                                        MessageBox.Show("Hubo un problema al incluir su firma en este documento, por favor inténtelo más tarde. Error: " + ex.HResult.ToString(), "Problemas con la firma", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    }
                                    else if (ex.Message.Equals("#FIRMA_DUPLICADA"))
                                    {
                                        MessageBox.Show("El certificado con el que intenta firma ya está incluido en el documento. Se actualizó el panel de firma múltiple.", "Problemas con la firma", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        cargarArhivos();
                                    }
                                    else
                                    {
                                        // The certificate name for the log entry is read on a
                                        // best-effort basis; if parsing fails it stays empty.
                                        string certificadoName = string.Empty;
                                        if (System.IO.File.Exists(variables.Certificado))
                                        {
                                            try
                                            {
                                                PublicKey publicKeyTemp = new PublicKey(variables.Certificado);
                                                certificadoName = publicKeyTemp.Datos.Name;
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        try
                                        {
                                            // Logging failures are swallowed so that the user
                                            // still sees the original error below.
                                            DBWebApiClient loggerSQL = new DBWebApiClient();
                                            loggerSQL.EstatusAplicacion(1000, certificadoName, "ERROR: " + ex.Message + " # " + ex.HResult.ToString(), JsonConvert.SerializeObject(ex));
                                        }
                                        catch
                                        {
                                        }
                                        // Shows the raw message with its HResult so that the user
                                        // can report the code.
                                        MessageBox.Show(ex.Message + " (Error: " + ex.HResult.ToString() + ")", "Problemas con la firma", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    }
                                }
                            }
                            else
                            {
                                CargaHide();
                                // Reached when either key file is missing; no signature is
                                // attempted.
                                MessageBox.Show("Faltan datos por capturar por favor dirígete a Configuración y llena los campos faltantes.", "Problemas con la firma", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Catches anything not handled above, including the KeyExceptions rethrown by the
                // viewer and details branches and invalid-name errors, and shows its message.
                MessageBox.Show(ex.Message, "Error al cargar el documento", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
