// Stands in for iText 7's iText.Signatures (not served by any registry here): only the members
// Firmadoc calls, each handing the work to iTextSharp.LGPLv2.Core.
using System;
using System.Collections.Generic;
using System.IO;
using iText.Kernel.Pdf;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Sharp = iTextSharp.text.pdf;
using SharpSecurity = iTextSharp.text.pdf.security;

namespace iText.Signatures
{
    /// <summary>Marker only: revocation data is not supported, so pass null.</summary>
    public interface ICrlClient { }

    /// <summary>Marker only: OCSP is not supported, so pass null.</summary>
    public interface IOcspClient { }

    /// <summary>Marker only: time stamps are not supported, so pass null.</summary>
    public interface ITSAClient { }

    public static class DigestAlgorithms
    {
        public const string SHA256 = "SHA-256";
    }

    public interface IExternalSignature
    {
        /// <summary>The digest name, e.g. "SHA256".</summary>
        string GetHashAlgorithm();

        /// <summary>"RSA" or "DSA".</summary>
        string GetEncryptionAlgorithm();

        /// <summary>Hashes the message and signs the hash.</summary>
        byte[] Sign(byte[] message);
    }

    /// <summary>Signs with a BouncyCastle private key (RSA or DSA).</summary>
    public class PrivateKeySignature : IExternalSignature
    {
        private readonly ICipherParameters privateKey;
        private readonly string hashAlgorithm;
        private readonly string encryptionAlgorithm;

        public PrivateKeySignature(ICipherParameters privateKey, string hashAlgorithm)
        {
            this.privateKey = privateKey ?? throw new ArgumentNullException(nameof(privateKey));
            string oid = SharpSecurity.DigestAlgorithms.GetAllowedDigests(hashAlgorithm)
                ?? throw new ArgumentException("Unknown hash algorithm: " + hashAlgorithm);
            this.hashAlgorithm = SharpSecurity.DigestAlgorithms.GetDigest(oid);
            if (privateKey is RsaKeyParameters)
                encryptionAlgorithm = "RSA";
            else if (privateKey is DsaKeyParameters)
                encryptionAlgorithm = "DSA";
            else
                throw new ArgumentException("Unsupported key algorithm: " + privateKey.GetType().Name);
        }

        public string GetHashAlgorithm() => hashAlgorithm;

        public string GetEncryptionAlgorithm() => encryptionAlgorithm;

        public byte[] Sign(byte[] message)
        {
            ISigner signer = SignerUtilities.GetSigner(hashAlgorithm + "with" + encryptionAlgorithm);
            signer.Init(true, privateKey);
            signer.BlockUpdate(message, 0, message.Length);
            return signer.GenerateSignature();
        }
    }

    /// <summary>Reason and location written into the signature dictionary. Both default to "".</summary>
    public class PdfSignatureAppearance
    {
        internal Sharp.PdfSignatureAppearance Inner { get; }

        internal PdfSignatureAppearance(Sharp.PdfSignatureAppearance inner)
        {
            Inner = inner;
            Inner.Reason = "";
            Inner.Location = "";
        }

        public PdfSignatureAppearance SetReason(string reason)
        {
            Inner.Reason = reason ?? "";
            return this;
        }

        public PdfSignatureAppearance SetLocation(string location)
        {
            Inner.Location = location ?? "";
            return this;
        }
    }

    /// <summary>
    /// Signs one document once, with an invisible signature on page 1 unless the field named
    /// already exists as an empty signature field.
    /// </summary>
    public class PdfSigner
    {
        public enum CryptoStandard { CMS, CADES }

        private readonly PdfReader reader;
        private readonly Sharp.PdfStamper stamper;
        private readonly PdfSignatureAppearance appearance;

        public PdfSigner(PdfReader reader, Stream outputStream, StampingProperties properties)
        {
            this.reader = reader;
            stamper = Sharp.PdfStamper.CreateSignature(reader.Inner, outputStream, '\0', null, properties.AppendMode);
            appearance = new PdfSignatureAppearance(stamper.SignatureAppearance);
        }

        public PdfSignatureAppearance GetSignatureAppearance() => appearance;

        /// <summary>
        /// Throws ArgumentException when the name has a dot, or a field of that name exists and is
        /// not a signature field or is already signed.
        /// </summary>
        public void SetFieldName(string fieldName)
        {
            if (fieldName == null)
                return;
            if (fieldName.Contains("."))
                throw new ArgumentException("Field names cannot contain a dot.");
            Sharp.AcroFields.Item item = reader.Inner.AcroFields.GetFieldItem(fieldName);
            if (item == null)
            {
                appearance.Inner.SetVisibleSignature(new iTextSharp.text.Rectangle(0, 0, 0, 0), 1, fieldName);
                return;
            }
            Sharp.PdfDictionary merged = item.GetMerged(0);
            if (!Sharp.PdfName.Sig.Equals(Sharp.PdfReader.GetPdfObject(merged.Get(Sharp.PdfName.Ft))))
                throw new ArgumentException("Field type is not a signature field: " + fieldName);
            if (Sharp.PdfReader.GetPdfObject(merged.Get(Sharp.PdfName.V)) != null)
                throw new ArgumentException("Field has been already signed: " + fieldName);
            appearance.Inner.SetVisibleSignature(fieldName);
        }

        /// <summary>
        /// Writes a detached CMS signature (adbe.pkcs7.detached, or ETSI.CAdES.detached for CADES)
        /// with the chain embedded, then closes the reader. crlList, ocspClient and tsaClient must
        /// be null or empty. estimatedSize 0 reserves 8192 bytes.
        /// </summary>
        public void SignDetached(IExternalSignature externalSignature, X509Certificate[] chain,
            ICollection<ICrlClient> crlList, IOcspClient ocspClient, ITSAClient tsaClient,
            int estimatedSize, CryptoStandard sigtype)
        {
            if ((crlList != null && crlList.Count > 0) || ocspClient != null || tsaClient != null)
                throw new NotSupportedException("CRL, OCSP and time stamp clients are not supported.");
            try
            {
                SharpSecurity.MakeSignature.SignDetached(
                    appearance.Inner, new SharpSignature(externalSignature), chain, null, null, null,
                    estimatedSize,
                    sigtype == CryptoStandard.CADES ? SharpSecurity.CryptoStandard.Cades : SharpSecurity.CryptoStandard.Cms);
            }
            finally
            {
                reader.Close();
            }
        }

        private sealed class SharpSignature : SharpSecurity.IExternalSignature
        {
            private readonly IExternalSignature inner;

            public SharpSignature(IExternalSignature inner)
            {
                this.inner = inner;
            }

            public string GetHashAlgorithm() => inner.GetHashAlgorithm();

            public string GetEncryptionAlgorithm() => inner.GetEncryptionAlgorithm();

            public byte[] Sign(byte[] message) => inner.Sign(message);
        }
    }

    /// <summary>One signature read from a document.</summary>
    public class PdfPKCS7
    {
        private readonly Sharp.PdfPkcs7 inner;

        internal PdfPKCS7(Sharp.PdfPkcs7 inner)
        {
            this.inner = inner;
        }

        /// <summary>
        /// True when the signed bytes hash to the signed digest and the signature matches the
        /// signing certificate; false otherwise, including when the check itself fails.
        /// </summary>
        public bool VerifySignatureIntegrityAndAuthenticity()
        {
            try
            {
                return inner.Verify();
            }
            catch (Exception)
            {
                return false;
            }
        }

        public X509Certificate GetSigningCertificate() => inner.SigningCertificate;
    }

    /// <summary>Reads the signatures of a document.</summary>
    public class SignatureUtil
    {
        private readonly Sharp.AcroFields fields;

        public SignatureUtil(PdfDocument document)
        {
            fields = document.Reader.Inner.AcroFields;
        }

        /// <summary>Names of the signed signature fields, earliest revision first.</summary>
        public IList<string> GetSignatureNames() => new List<string>(fields.GetSignatureNames());

        /// <summary>The signature of the field, with its digest over the signed bytes computed; null if the field is not signed.</summary>
        public PdfPKCS7 ReadSignatureData(string name)
        {
            Sharp.PdfPkcs7 pkcs7 = fields.VerifySignature(name);
            return pkcs7 == null ? null : new PdfPKCS7(pkcs7);
        }

        /// <summary>The /V dictionary of the field, or null if the field is not signed.</summary>
        public PdfDictionary GetSignatureDictionary(string name)
        {
            Sharp.PdfDictionary dictionary = fields.GetSignatureDictionary(name);
            return dictionary == null ? null : new PdfDictionary(dictionary);
        }
    }

    /// <summary>Reads reason and location from a signature dictionary.</summary>
    public class PdfSignature
    {
        private readonly PdfDictionary dictionary;

        public PdfSignature(PdfDictionary dictionary)
        {
            this.dictionary = dictionary;
        }

        /// <summary>The /Reason text, or null when absent.</summary>
        public string GetReason() => dictionary.Get(PdfName.Reason)?.ToString();

        /// <summary>The /Location text, or null when absent.</summary>
        public string GetLocation() => dictionary.Get(PdfName.Location)?.ToString();
    }
}
