/*
 * Opens a PDF with iText and builds one EstatusFirma for each signature field. Each signature is
 * checked for integrity. A failed check becomes an error entry. A passing one gets the signer's
 * certificate, its subject, issuer, serial number and validity dates, the signature attributes,
 * and a visibility flag. The class also tracks whether any signature exists and whether the
 * checked signatures' reasons name this app. Callers then query the list by signer identity or for
 * any error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Org.BouncyCastle.X509;
using FirmaDigital.Exceptions;
using FirmaDigital.Models.llave;

namespace FirmaDigital.Models
{
    class FirmasPDF
    {

        private List<EstatusFirma> estatus;
        private Boolean firmado;
        /// <summary>
        /// It starts true, so a document with no valid signatures still reports true. It turns
        /// false at the first checked reason that lacks the app name.
        /// </summary>
        private bool firmadoPorFirmadoc = true;

        public FirmasPDF()
        {
            estatus = new List<EstatusFirma>();
            firmado = false;
        }

        public FirmasPDF(String src)
            : this()
        {
            iText.Kernel.Pdf.PdfReader reader = null;
            try
            {
                FileInfo file = new FileInfo(src);

                reader = new iText.Kernel.Pdf.PdfReader(file);
                iText.Kernel.Pdf.PdfDocument pdfDoc = new iText.Kernel.Pdf.PdfDocument(reader);

                iText.Signatures.SignatureUtil signatureUtil = new iText.Signatures.SignatureUtil(pdfDoc);

                //SE OBTIENEN LAS FIRMAS
                foreach (string name in signatureUtil.GetSignatureNames())
                {
                    // This becomes true as soon as any signature field exists, even one that later
                    // fails its integrity check.
                    firmado = true;
                    EstatusFirma estat = new EstatusFirma(name);

                    iText.Signatures.PdfPKCS7 pkcs7 = signatureUtil.ReadSignatureData(name);
                    // On failure, setting Mensaje also sets Error. The entry keeps its empty
                    // AtrCer and AtrSig and has no Certificado.
                    if (!pkcs7.VerifySignatureIntegrityAndAuthenticity())
                        estat.Mensaje = "Una de las firmas presenta un problema en su integridad.";
                    else
                    {
                        iText.Kernel.Pdf.PdfDictionary SignatureDictionary = signatureUtil.GetSignatureDictionary(name);

                        X509Certificate certificate = pkcs7.GetSigningCertificate();

                        iText.Signatures.PdfSignature signature = new iText.Signatures.PdfSignature(SignatureDictionary);

                        // A signature counts as visible when its dictionary has a non-empty
                        // location entry.
                        bool visible = !string.IsNullOrEmpty(signature.GetLocation());
                        estat.IsVisible = visible;

                        // Once the flag is false, later signatures are not tested again.
                        // Signatures that fail integrity never reach this test.
                        if (firmadoPorFirmadoc)
                        {
                            // Any " des" substring is dropped from the folder name before it is
                            // searched for in the signature's reason. A null reason is treated as
                            // empty, so it never matches.
                            string nameFolder = IdAppSettings.FIRMA_NOMBRE_RUTA.Replace(" des", "");
                            firmadoPorFirmadoc = (signature.GetReason() ?? string.Empty).Contains(nameFolder);
                        }

                        estat.AtrCer = new AtributoCertificado(
                            certificate.SubjectDN.ToString(),
                            certificate.IssuerDN.ToString(),
                            certificate.SerialNumber.ToString(),
                            certificate.NotBefore,
                            certificate.NotAfter);
                        estat.AtrSig = new AtributoSignature(SignatureDictionary, name);
                        estat.Certificado = certificate;
                    }

                    estatus.Add(estat);
                }

                // Closing the PdfDocument also releases the reader and the file.
                pdfDoc.Close();
            }
            catch (Exception  e)
            {
                // Any failure while reading, including a damaged PDF, closes the file and comes out
                // as a KeyException with the cause inside.
                reader?.Close();
                throw new KeyException("Error al comprobar las firmas de un documento.", e);
            }
        }

        /// <summary>
        /// Needs the same Name and then either the same Curp or the same Rfc as the key's data. The
        /// first such entry ends the search.
        /// </summary>
        public bool validaContieneFirma(PublicKey publicKey)
        {
            foreach (EstatusFirma estat in estatus)
            {
                if (estat.AtrCer.Name == publicKey.Datos.Name )
                {
                    if(estat.AtrCer.Curp == publicKey.Datos.Curp || estat.AtrCer.Rfc == publicKey.Datos.Rfc)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Unlike validaContieneFirma, this matches on Curp or Rfc alone, without comparing names.
        /// </summary>
        public bool ContieneFirma(String curp , String rfc) => estatus.Exists(c => c.AtrCer.Curp.Equals(curp) || c.AtrCer.Rfc.Equals(rfc));

        /// <summary>
        /// Returns false when the list is empty.
        /// </summary>
        public Boolean ComprobarError() => estatus.Exists(c => c.Error);

        public Boolean Firmado { get => firmado; set => firmado = value; }

        public List<EstatusFirma> Estatus { get => estatus; set => estatus = value; }
        public bool FirmadoPorFirmadoc { get => firmadoPorFirmadoc; set => firmadoPorFirmadoc = value; }
    }
}
