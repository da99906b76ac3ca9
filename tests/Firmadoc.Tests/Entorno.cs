/*
 * Sets up the test environment once, before any program class runs. The static constructor fills
 * each FIRMADOC_* setting that is still unset with a path on a local port, then finds the
 * stubs/certs folder by walking up from the test binaries. The helpers build what the tests share:
 * fresh temporary folders, one-page PDFs, certificate and key paths per user, two-signer flows
 * created through FirmaController, the flow row the back end returns for an employee, and the
 * notices found in the outbox folder. Parallel runs are turned off for the whole assembly because
 * environment variables are process-wide.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FirmaDigital.Models.DB;
using FirmaDigital.Models.JsonConsult;
using FirmaDigital.Models.WebApi;
using FirmaDigital.Models.xml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Firmadoc.Tests
{
    /// <summary>
    /// Points the program at the back-end stand-in (FIRMADOC_* settings, port FIRMADOC_STUB_PORT)
    /// before any of its classes is used, and hands the tests the stand-in's users and files.
    /// </summary>
    static class Entorno
    {
        /// <summary>
        /// One password opens every user's private key in the certs folder; any other value makes
        /// signing throw, as FirmaUnitaria_ContrasenaIncorrecta_NoFirma checks.
        /// </summary>
        public const string Password = "Firmadoc2026";
        /// <summary>
        /// Employee ids of the two signers that NuevoFlujo registers, at order 0 and order 1; Fila
        /// and the flow views look rows up by these ids.
        /// </summary>
        public const int Ana = 1001, Jose = 1002;
        public static readonly string Certs;
        public static readonly string Outbox;

        /// <summary>
        /// A static constructor runs before the first use of any Entorno member, so a test that
        /// touches Entorno has these settings before it builds a program class that reads them.
        /// </summary>
        static Entorno()
        {
            // With FIRMADOC_STUB_PORT unset the port is 5080; each setting below is this local
            // base plus its own path.
            string servidor = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("FIRMADOC_STUB_PORT") ?? "5080") + "/";
            // Predeterminar fills only a variable that is still unset, so values exported before
            // the run win over these defaults.
            Predeterminar("FIRMADOC_WEB_API_DB", servidor + "WFirmaSQL/api/");
            Predeterminar("FIRMADOC_WEB_API_NOTIFICACION", servidor + "WFirmaNotificacion/api/");
            Predeterminar("FIRMADOC_FIRMA_APP_JSON", servidor + "update/app.txt");
            Predeterminar("FIRMADOC_FIRMA_MSI", servidor + "FirmadocInstaller.msi");
            string raiz = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs from the test output folder toward the root until a folder holding
            // stubs/certs appears; if none exists, GetDirectoryName of the root gives null,
            // Path.Combine throws, and every test fails in the type initializer.
            while (!Directory.Exists(Path.Combine(raiz, "stubs", "certs")))
                raiz = Path.GetDirectoryName(raiz);
            Certs = Path.Combine(raiz, "stubs", "certs");
            // Unlike the settings above, FIRMADOC_OUTBOX is only read here, never set, and falls
            // back to firmadoc-outbox in the temp directory.
            Outbox = Environment.GetEnvironmentVariable("FIRMADOC_OUTBOX") ?? Path.Combine(Path.GetTempPath(), "firmadoc-outbox");
        }

        private static void Predeterminar(string variable, string valor)
        {
            if (Environment.GetEnvironmentVariable(variable) == null)
                Environment.SetEnvironmentVariable(variable, valor);
        }

        /// <summary>
        /// Both paths come from the user name alone and are not checked, so a missing file fails
        /// only where the program opens it.
        /// </summary>
        public static string Cer(string usuario) => Path.Combine(Certs, usuario + ".cer");
        public static string Key(string usuario) => Path.Combine(Certs, usuario + ".key");

        /// <summary>
        /// Each call makes a new GUID-named folder under firmadoc-pruebas in the temp directory, so
        /// tests never share files; nothing here deletes it.
        /// </summary>
        public static string Carpeta()
        {
            string carpeta = Path.Combine(Path.GetTempPath(), "firmadoc-pruebas", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(carpeta);
            return carpeta;
        }

        /// <summary>An unsigned one-page PDF.</summary>
        public static string NuevoPdf(string carpeta, string nombre)
        {
            string ruta = Path.Combine(carpeta, nombre);
            var documento = new iTextSharp.text.Document();
            using (var archivo = new FileStream(ruta, FileMode.Create))
            {
                iTextSharp.text.pdf.PdfWriter.GetInstance(documento, archivo);
                // Open must come after GetInstance ties the writer to the document, and Close
                // finishes the PDF before the using block disposes the stream.
                documento.Open();
                documento.Add(new iTextSharp.text.Paragraph("Documento de prueba " + nombre));
                documento.Close();
            }
            return ruta;
        }

        /// <summary>The recipients of each notice that the stand-in wrote for a document, by kind.</summary>
        public static List<(string Tipo, string Para)> Avisos(int idDocumento)
        {
            // Without the outbox folder there are no notices, so an empty list comes back instead
            // of an exception.
            if (!Directory.Exists(Outbox)) return new List<(string, string)>();
            // A file belongs to the document when a line contains "(id N," so id 1 does not match
            // "(id 12,". The kind is the second word of the X-Firmadoc-Notificacion header and the
            // recipient is the To: line after its four characters. A matching file without either
            // header makes First throw.
            return Directory.GetFiles(Outbox)
                .Select(File.ReadAllLines)
                .Where(l => l.Any(x => x.Contains("(id " + idDocumento + ",")))
                .Select(l => (l.First(x => x.StartsWith("X-Firmadoc-Notificacion: ")).Split(' ')[1], l.First(x => x.StartsWith("To: ")).Substring(4)))
                .ToList();
        }

        /// <summary>The flow row that the back-end shows this employee for a document.</summary>
        public static FirmaDocumento Fila(int employeeId, int idDocumento) =>
            new DBWebApiClient().GetFirmanteDocumentoId(employeeId).Documentos.Single(d => d.IdDocumento == idDocumento);

        /// <summary>A flow of ana.lopez (first) and jose.hernandez, created without a signature.</summary>
        public static int NuevoFlujo(int tipoFlujo, string carpeta)
        {
            // Order 0 and 1 make the first user sign first in a type 1000 flow; in a type 1001
            // flow the tests expect both to have the turn at once.
            var firmantes = new List<FirmanteOrden> { new FirmanteOrden("ana.lopez@firmas.example", 0), new FirmanteOrden("jose.hernandez@firmas.example", 1) };
            // Eight hex characters of a GUID keep flow names apart across runs against one back
            // end. This overload receives the certificate but no key or password, and the flow
            // opens unsigned.
            return new FirmaDigital.Controllers.FirmaController().generarDocumento("Flujo " + Guid.NewGuid().ToString("N").Substring(0, 8), NuevoPdf(carpeta, "flujo.pdf"), tipoFlujo, carpeta + "\\", Cer("ana.lopez"), firmantes);
        }

        /// <summary>Saves the certificate and key paths as Configuración does.</summary>
        public static void Configurar(string cer, string key)
        {
            // Writes through the same VariablesTemp serializer into the program's temporary XML
            // file, so code that later reads that file finds this certificate and key.
            string temp = FirmaDigital.Models.ArchivosTemp.GenerarDirectorioTemp();
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(VariablesTemp));
            using (var escritor = new StreamWriter(Path.Combine(temp, FirmaDigital.Models.IdAppSettings.FIRMA_TEMP_XML)))
                serializer.Serialize(escritor, new VariablesTemp { Certificado = cer, ClavePrivada = key });
        }
    }
}
