/*
 * Loads an X.509 certificate from a file path, keeps it as the first element of a chain list, and
 * records its subject and issuer names in an AtributoCertificado. The constructor reads the file
 * through getFileBytes and parses the bytes with BouncyCastle. Read and parse failures are raised
 * as KeyException. generarRutaCertificacion can then append two more certificates taken from
 * Certificado records.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Security.Certificates;
using Org.BouncyCastle.X509;
using KeyException = FirmaDigital.Exceptions.KeyException;
using System.IO;
using FirmaDigital.Models.JsonConsult.cer;
using System.Linq;
namespace FirmaDigital.Models.llave
{

    /// <summary>
    /// Representa la clave pública para firmar.
    /// </summary>
    internal class PublicKey
    {

        private Org.BouncyCastle.X509.X509Certificate cer;
        /// <summary>
        /// Chain list. The loaded certificate sits at index 0, and generarRutaCertificacion appends
        /// after it.
        /// </summary>
        private List<Org.BouncyCastle.X509.X509Certificate> rutaCertificado;

        private AtributoCertificado datos;

        /// <summary>
        /// Path of the certificate file as given to the constructor.
        /// </summary>
        private string ruta;

        public PublicKey(string archivoCer)
        {
            ruta = archivoCer;
            // This call sits outside the try, so its own KeyException reaches the caller
            // unwrapped.
            byte[] arrayBytesSavedCertificate = getFileBytes(ruta);
            rutaCertificado = new List<Org.BouncyCastle.X509.X509Certificate>();
            try
            {
                cer =
                    new Org.BouncyCastle.X509.X509Certificate(arrayBytesSavedCertificate);
                rutaCertificado.Add(cer);
                // Built from the subject and issuer distinguished names as strings.
                datos = new AtributoCertificado(cer.SubjectDN.ToString(), cer.IssuerDN.ToString());

            }
            catch (CertificateException exception)
            {
                // Encoding errors get their own message. Any other failure falls to the general
                // message below, and both keep the cause as the inner exception.
                throw new KeyException("Error al obtener el certificado x.509. La codificación puede ser incorrecta.", exception);
            }
            catch (Exception e)
            {
                throw new KeyException("Hubo un problema con su certificado.", e);

            }

        }

        /// <summary>
        /// Only a list of exactly two entries changes the chain. It appends the entry with
        /// IdTipoTitularCertificado 2, then the one with 1, giving leaf, type 2, type 1. Lists of
        /// any other size leave the chain as it is.
        /// </summary>
        public void generarRutaCertificacion(List<Certificado> cerRuta) {
            if (cerRuta.Count == 2) {
                rutaCertificado.Add(
                DotNetUtilities.FromX509Certificate(
                        new X509Certificate2(cerRuta.Where(c=>c.IdTipoTitularCertificado==2).FirstOrDefault().ArchivoPEM))
                );

                rutaCertificado.Add(
                DotNetUtilities.FromX509Certificate(
                        new X509Certificate2(cerRuta.Where(c => c.IdTipoTitularCertificado == 1).FirstOrDefault().ArchivoPEM))
                );
            } 
        } 


        /// <summary>
        /// Reads the whole file into one array sized from the stream length cast to int.
        /// </summary>
        private byte[] getFileBytes(String f)
        {
            // A missing path fails early with the location message, before any stream is opened.
            if (!File.Exists(f))
                throw new KeyException("La ubicación del archivo de la llave pública es incorrecta.");
            try
            {

                Stream file = new FileStream(f, FileMode.Open, FileAccess.Read);

                int byteSize = (int)file.Length;

                byte[] bytes = new byte[byteSize];

                file.Seek(0, SeekOrigin.Begin);

                file.Read(bytes, 0, byteSize);

                file.Close();

                return bytes;

            }
            catch (FileNotFoundException e)
            {
                throw new KeyException("La ubicación del archivo de la llave pública es incorrecta.", e);
            }
            catch (Exception e)
            {
                throw new KeyException("Hubo un problema con su certificado.", e);

            }
        }

        public Org.BouncyCastle.X509.X509Certificate Cer
        {
            get
            {
                return this.cer;
            }
            set
            {
                this.cer = value;
            }
        }

        /// <summary>
        /// Setters replace the chain list and attributes outright, so callers can swap them after
        /// construction.
        /// </summary>
        public List<Org.BouncyCastle.X509.X509Certificate> RutaCertificado { get => rutaCertificado; set => rutaCertificado = value; }

        public AtributoCertificado Datos { get => datos; set => datos = value;}


  
    }
}
