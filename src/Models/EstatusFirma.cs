/*
 * Records the outcome of checking one PDF signature: its field name, an error flag and message,
 * whether it is visible, and the certificate and signature details that FirmasPDF fills in when
 * the integrity check passes.
 */
using System;
using FirmaDigital.Models.llave;

namespace FirmaDigital.Models
{
    class EstatusFirma
    {

        private String etiqueta;
        private String mensaje;
        private Boolean error;
        /// <summary>
        /// It is not set in the constructor, so it starts as false.
        /// </summary>
        private bool isVisible;
        private AtributoCertificado atrCer;
        private AtributoSignature atrSig;
        private Org.BouncyCastle.X509.X509Certificate certificado;

        public EstatusFirma()
        {
            etiqueta = string.Empty;
            mensaje = string.Empty;
            error = false;

            // Both are created here, so AtrCer and AtrSig are non-null even for a signature that
            // failed its check and got no details.
            atrCer = new AtributoCertificado();
            atrSig = new AtributoSignature();
        }

        public EstatusFirma(String etiqueta)
            : this()
        {
            this.etiqueta = etiqueta;
        }

        public String Mensaje
        {
            get { return mensaje; }
            set
            {
                this.mensaje = value;
                // Any message assignment also raises the error flag. To keep a message without an
                // error, set Error back to false afterwards.
                this.error = true;
            }
        }

        public Boolean Error
        {
            get { return error; }
            set { this.error = value; }
        }

        public AtributoCertificado AtrCer { get => atrCer; set => atrCer = value; }
        public AtributoSignature AtrSig { get => atrSig; set => atrSig = value; }
        public bool IsVisible { get => isVisible; set => isVisible = value; }
        /// <summary>
        /// The signing certificate; null when the signature failed its integrity check.
        /// </summary>
        public Org.BouncyCastle.X509.X509Certificate Certificado { get => certificado; set => certificado = value; }
    }
}
