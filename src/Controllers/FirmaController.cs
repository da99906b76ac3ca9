using FirmaDigital.Exceptions;
using FirmaDigital.Models;
using FirmaDigital.Models.DB;
using FirmaDigital.Models.JsonConsult;
using FirmaDigital.Models.JsonConsult.doc;
using FirmaDigital.Models.JsonConsult.fir;
using FirmaDigital.Models.JsonConsult.reg;
using FirmaDigital.Models.llave;
using FirmaDigital.Models.ServicioVerificacion;
using FirmaDigital.Models.WebApi;
using iText.Kernel.Pdf;
using iText.Signatures;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace FirmaDigital.Controllers
{
    /// <summary>
    /// Joins the keys, the back-end and the PDF signatures for the screens: certificate checks,
    /// signing one's own files and the multi-signer flows.
    /// </summary>
    class FirmaController
    {
        /// <summary>
        /// FirmasPDF and DetallesFirmaUnitaria look for the tool name and major version in the
        /// reason, as in "Firmadoc v3.0.0".
        /// </summary>
        private static readonly string razon = "Firmadoc v" + Assembly.GetExecutingAssembly().GetName().Version.ToString(3);

        /// <summary>
        /// Has the back-end validate the certificate and throws a KeyException with its reason
        /// when it is not valid. A valid one is logged, and its validity window is stored for its
        /// holder when the holder is a signer.
        /// </summary>
        public ValidacionCertificado verificarCer(string cer)
        {
            return validar(new PublicKey(cer), cer, out _);
        }

        /// <summary>
        /// Signs each file in place. enFlujo is true when the signature opens a flow, whose
        /// creator logs it with the new document's id.
        /// </summary>
        public ValidacionCertificado GenerarPrimeraFirma(List<ArchivoPdf> archivos, string cer, string key, string password, bool enFlujo)
        {
            PrivateKey privateKey = new PrivateKey(key, password);
            PublicKey publicKey = new PublicKey(cer);
            ValidacionCertificado validacion = validar(publicKey, cer, out Firmante firmante);
            DBWebApiClient db = new DBWebApiClient();
            publicKey.generarRutaCertificacion(db.RutaCertificacion(publicKey.Cer.SerialNumber.ToString()));

            foreach (ArchivoPdf archivo in archivos)
            {
                string ruta = Path.Combine(archivo.Ruta, archivo.NombrePdf);
                string temporal = ruta + ".firma.tmp";
                try
                {
                    firmar(ruta, temporal, publicKey, privateKey);
                    File.Copy(temporal, ruta, true);
                }
                finally
                {
                    File.Delete(temporal);
                }
                if (!enFlujo)
                    db.RegistroBitacoraFirma(firmante?.EmployeeId ?? 0, validacion.IdRegistro, validacion.IdRegistro, 0, null, archivo.NombrePdf, DateTime.Now);
            }
            return validacion;
        }

        /// <summary>
        /// The turn of a signer in a flow: locks the document once it holds no signature of the
        /// signer, signs its current version, uploads it, marks the registration signed and
        /// notifies whoever comes next.
        /// </summary>
        public void GenerarFirma(int idDocumento, FirmanteOrden firmanteOrden, string directorio, string cer, string key, string password)
        {
            PrivateKey privateKey = new PrivateKey(key, password);
            PublicKey publicKey = new PublicKey(cer);
            ValidacionCertificado validacion = validar(publicKey, cer, out Firmante firmante);
            DBWebApiClient db = new DBWebApiClient();
            publicKey.generarRutaCertificacion(db.RutaCertificacion(publicKey.Cer.SerialNumber.ToString()));

            DocEstatusBloqueo bloqueo = db.ComprobarEstatusBloqueo(idDocumento);
            if (!bloqueo.DocLibre && !bloqueo.LiberarPorTiempo)
                throw new KeyException("Otro firmante está firmando este documento. Vuelva a intentarlo en unos minutos.");

            Documento documento = db.GetDocumento(idDocumento);
            string carpeta = directorio.TrimEnd('\\', '/');
            string original = Path.Combine(carpeta, idDocumento + "_original.pdf");
            string actual = Path.Combine(carpeta, idDocumento + ".pdf");
            string firmado = Path.Combine(carpeta, idDocumento + "_firmado.pdf");
            try
            {
                File.WriteAllBytes(original, documento.DocumentoNoValido);
                File.WriteAllBytes(actual, documento.DocumentoValido);
                if (new FirmasPDF(actual).validaContieneFirma(publicKey))
                    throw new Exception("#FIRMA_DUPLICADA");
                db.BloquearDoc(idDocumento);

                firmar(actual, firmado, publicKey, privateKey);
                if (db.EditPdf(idDocumento, original, firmado) == 0)
                    throw new KeyException("No fue posible guardar el documento firmado. Vuelva a intentarlo más tarde.");
                db.EditRegistro(firmante.EmployeeId, idDocumento, true, publicKey.Cer.NotBefore, publicKey.Cer.NotAfter);
                db.RegistroBitacoraFirma(firmante.EmployeeId, validacion.IdRegistro, validacion.IdRegistro, documento.IdTipoFirma, idDocumento, documento.Nombre, DateTime.Now);
            }
            finally
            {
                File.Delete(original);
                File.Delete(actual);
                File.Delete(firmado);
            }

            // The flow ends when every signer has signed; otherwise a flow in order tells the next.
            NotificacionWebApiClient notificacion = new NotificacionWebApiClient();
            if (db.GetListaFirmantes(idDocumento).All(f => f.Firmado))
                notificacion.EnviarDocumento(idDocumento, documento.IdTipoFirma);
            else if (documento.IdTipoFirma == 1000)
                notificacion.EnviarSiguiente(idDocumento, documento.IdTipoFirma);
        }

        /// <summary>
        /// Creates a flow without the creator's signature: the original goes as both files.
        /// </summary>
        public int generarDocumento(string nombre, string rutaPdf, int tipoFlujo, string directorio, string cer, List<FirmanteOrden> firmantes)
        {
            DBWebApiClient db = new DBWebApiClient();
            int idDocumento = crearFlujo(nombre, rutaPdf, rutaPdf, tipoFlujo, new PublicKey(cer), firmantes, db);
            new NotificacionWebApiClient().EnviarNuevoFlujo(idDocumento, tipoFlujo);
            return idDocumento;
        }

        /// <summary>
        /// Creates a flow that opens with the creator's signature on a copy in directorio.
        /// </summary>
        public int generarDocumento(string nombre, string rutaPdf, int tipoFlujo, string directorio, string cer, string key, string password, List<FirmanteOrden> firmantes)
        {
            string carpeta = directorio.TrimEnd('\\', '/');
            string copia = Path.GetFileNameWithoutExtension(rutaPdf) + "_firmado.pdf";
            File.Copy(rutaPdf, Path.Combine(carpeta, copia), true);
            try
            {
                ValidacionCertificado validacion = GenerarPrimeraFirma(new List<ArchivoPdf> { new ArchivoPdf(copia, carpeta) }, cer, key, password, true);
                PublicKey publicKey = new PublicKey(cer);
                DBWebApiClient db = new DBWebApiClient();
                int idDocumento = crearFlujo(nombre, rutaPdf, Path.Combine(carpeta, copia), tipoFlujo, publicKey, firmantes, db);
                Firmante creador = db.GetFirmante(new FirmanteJson { EmployeeNumber = publicKey.Datos.Curp, RFC = publicKey.Datos.Rfc });
                db.EditRegistro(creador.EmployeeId, idDocumento, true, publicKey.Cer.NotBefore, publicKey.Cer.NotAfter);
                db.RegistroBitacoraFirma(creador.EmployeeId, validacion.IdRegistro, validacion.IdRegistro, tipoFlujo, idDocumento, nombre, DateTime.Now);
                new NotificacionWebApiClient().EnviarNuevoFlujo(idDocumento, tipoFlujo);
                return idDocumento;
            }
            finally
            {
                File.Delete(Path.Combine(carpeta, copia));
            }
        }

        private ValidacionCertificado validar(PublicKey publicKey, string cer, out Firmante firmante)
        {
            DBWebApiClient db = new DBWebApiClient();
            ValidacionCertificado validacion = db.CertificadoDigital(cer);
            if (validacion?.Estado?.categoria?.CodigoCategoria != 1)
                throw new KeyException(validacion?.Estado?.TextoMensaje ?? "El certificado no es válido.");

            db.RegistroBitacora(validacion.IdRegistro, VarSession.InfoCer, DateTime.Now);
            firmante = db.GetFirmante(new FirmanteJson { EmployeeNumber = publicKey.Datos.Curp, RFC = publicKey.Datos.Rfc });
            if (firmante != null)
                db.SaveCerFirmante(firmante.EmployeeId, publicKey.Cer.NotBefore, publicKey.Cer.NotAfter);
            return validacion;
        }

        /// <summary>
        /// A detached CMS signature in append mode, so the signatures already there stay valid.
        /// The field is named after the signer: a field already signed throws ArgumentException.
        /// </summary>
        private void firmar(string origen, string destino, PublicKey publicKey, PrivateKey privateKey)
        {
            PdfReader reader = new PdfReader(origen);
            using (FileStream os = new FileStream(destino, FileMode.Create))
            {
                PdfSigner signer = new PdfSigner(reader, os, new StampingProperties().UseAppendMode());
                signer.GetSignatureAppearance().SetReason(razon).SetLocation(string.Empty);
                signer.SetFieldName(publicKey.Datos.Name);
                IExternalSignature pks = new PrivateKeySignature(privateKey.Parameters, DigestAlgorithms.SHA256);
                signer.SignDetached(pks, publicKey.RutaCertificado.ToArray(), null, null, null, 0, PdfSigner.CryptoStandard.CMS);
            }
        }

        private int crearFlujo(string nombre, string noValido, string valido, int tipoFlujo, PublicKey publicKey, List<FirmanteOrden> firmantes, DBWebApiClient db)
        {
            FirmanteView creador = db.GetFirmanteView(new FirmanteJson { EmployeeNumber = publicKey.Datos.Curp, RFC = publicKey.Datos.Rfc });
            int idDocumento = db.NewDocumento(nombre, tipoFlujo, "pdf", noValido, valido, creador.Nombre);
            List<RegistroJson> registros = firmantes.Select(f => new RegistroJson { IdDocumento = idDocumento, UserPrincipalName = f.UserPrincipalName, Orden = f.Orden, Delegado = f.Delegado }).ToList();
            if (!db.NewRegistro(registros))
                throw new KeyException("No fue posible registrar a los firmantes del documento. Vuelva a intentarlo más tarde.");
            return idDocumento;
        }
    }
}
