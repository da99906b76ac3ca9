// Stands in for the certificate verification service (certificados/Validacion) and the CA records
// (certificados: a certificate's chain) behind WFirmaSQL. The CAs are the CA certificates in
// stubs/certs (made by make-certs.sh); the revoked serials come from data/revocados.txt.
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509;

namespace FirmadocStub;

public class Certificates
{
    /// <summary>A CA of the stand-in: root (IdTipoTitularCertificado 1) or issuing (2).</summary>
    record Ca(int Id, string File, X509Certificate Cert, Ca Issuer)
    {
        public bool IsRoot => Issuer == null;
    }

    record Revocation(DateTime Fecha, string Razon);

    readonly List<Ca> cas = new();
    readonly Dictionary<string, Revocation> revoked = new();
    readonly Dictionary<string, (X509Certificate Cert, Ca Issuer)> known = new();   // by decimal serial
    int lastVerification;

    public Certificates(string certsDir, string revokedFile)
    {
        var files = Directory.GetFiles(certsDir, "*.cer").OrderBy(f => f)
            .Select(f => (File: Path.GetFileName(f), Cert: Read(File.ReadAllBytes(f)))).Where(x => x.Cert != null).ToList();
        // Roots first (self-signed CAs), then CAs issued by a CA already known, until none is added.
        foreach (var (file, cert) in files.Where(x => x.Cert.GetBasicConstraints() >= 0 && SignedBy(x.Cert, x.Cert)))
            cas.Add(new Ca(cas.Count + 1, file, cert, null));
        for (bool added = true; added;)
        {
            added = false;
            foreach (var (file, cert) in files.Where(x => x.Cert.GetBasicConstraints() >= 0 && cas.All(c => !c.Cert.Equals(x.Cert))))
                if (IssuerOf(cert) is Ca issuer) { cas.Add(new Ca(cas.Count + 1, file, cert, issuer)); added = true; }
        }
        if (cas.Count == 0) throw new InvalidOperationException($"No CA certificate in {certsDir}: run stubs/certs/make-certs.sh");

        foreach (var line in File.Exists(revokedFile) ? File.ReadAllLines(revokedFile) : Array.Empty<string>())
        {
            var p = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0 || p[0].StartsWith('#')) continue;
            revoked[p[0]] = new Revocation(p.Length > 1 && DateTime.TryParse(p[1], out var f) ? f : DateTime.MinValue, p.Length > 2 ? p[2] : "unspecified");
        }

        // The CA's records already know every end certificate it issued that lies in stubs/certs.
        foreach (var (file, cert) in files.Where(x => x.Cert.GetBasicConstraints() < 0))
        {
            var issuer = IssuerOf(cert);
            if (issuer != null) known[Serial(cert)] = (cert, issuer);
            Console.WriteLine($"cert {file}: serial {Serial(cert)}, {(issuer == null ? "unknown issuer" : "issued by " + Cn(issuer.Cert.SubjectDN))}, " +
                              $"{cert.NotBefore:yyyy-MM-dd}..{cert.NotAfter:yyyy-MM-dd}{(revoked.ContainsKey(Serial(cert)) ? ", revoked" : "")}: {cert.SubjectDN}");
        }
        foreach (var ca in cas) Console.WriteLine($"CA {ca.File} ({(ca.IsRoot ? "root" : "issuing")}): {ca.Cert.SubjectDN}");
    }

    static X509Certificate Read(byte[] data)
    {
        try { return new X509CertificateParser().ReadCertificate(data); }   // DER or PEM
        catch { return null; }
    }

    /// <summary>The serial as BouncyCastle's BigInteger.ToString() writes it (decimal), as the program reads it.</summary>
    public static string Serial(X509Certificate c) => c.SerialNumber.ToString();

    static bool SignedBy(X509Certificate c, X509Certificate issuer)
    {
        if (!issuer.SubjectDN.Equivalent(c.IssuerDN)) return false;
        try { c.Verify(issuer.GetPublicKey()); return true; }
        catch { return false; }
    }

    Ca IssuerOf(X509Certificate c) => cas.FirstOrDefault(ca => SignedBy(c, ca.Cert));

    static string Attr(X509Name n, DerObjectIdentifier oid) => n.GetValueList(oid).FirstOrDefault();
    static string Cn(X509Name n) => Attr(n, X509Name.CN);

    /// <summary>Checks an uploaded certificate and answers a ValidacionCertificado.</summary>
    public object Validate(byte[] data, string fileName, Store store)
    {
        var now = DateTime.Now;
        int id = Interlocked.Increment(ref lastVerification);
        var cert = data == null ? null : Read(data);
        if (cert == null)
            return Answer(fileName, now, id, 2000, new List<string> { "El archivo no contiene un certificado X.509 legible" }, null);

        var reasons = new List<string>();
        int code = 1000;
        void Fail(int c, string why) { if (code == 1000) code = c; reasons.Add(why); }

        var issuer = IssuerOf(cert);
        if (issuer == null) Fail(2001, "El certificado no fue emitido por una autoridad certificadora reconocida");
        if (now.ToUniversalTime() < cert.NotBefore) Fail(2002, $"El certificado aún no es vigente: su vigencia inicia el {cert.NotBefore:dd/MM/yyyy}");
        if (now.ToUniversalTime() > cert.NotAfter) Fail(2002, $"El certificado expiró el {cert.NotAfter:dd/MM/yyyy}");
        string serial = Serial(cert);
        revoked.TryGetValue(serial, out var revocation);
        if (revocation != null) Fail(2003, $"El certificado fue revocado el {revocation.Fecha:dd/MM/yyyy} ({revocation.Razon})");
        string curp = Attr(cert.SubjectDN, X509Name.SerialNumber), rfc = Attr(cert.SubjectDN, X509Name.UniqueIdentifier);
        var user = store.ByCurpOrRfc(curp, rfc);
        if (user == null) Fail(2004, $"El titular del certificado (CURP {curp ?? "-"}, RFC {rfc ?? "-"}) no está en el directorio");

        lock (known) known[serial] = (cert, issuer);
        var root = issuer;
        while (root?.Issuer != null) root = root.Issuer;

        var firmante = new
        {
            tipoCertificado = "FIRMA ELECTRONICA AVANZADA",
            algoritmo = cert.SigAlgName,
            idAlgoritmo = cert.SigAlgOid,
            version = cert.Version,
            sujeto = cert.SubjectDN.ToString(),
            rfcTitularCertificado = rfc,
            curpTitularCertificado = curp,
            puestoTitularCertificado = user?.Puesto,
            unidadTitularCertificado = user?.Unidad,
            nombreTitularCertificado = user?.DisplayName ?? Cn(cert.SubjectDN),
            numEmpleadoTitularCertificado = user?.EmployeeId ?? 0,
            correoElectronicoTitularCertificado = Attr(cert.SubjectDN, X509Name.EmailAddress),
            correoElectronicoLannotia = user?.Email,
            empleadoLannotiaAlFirmar = user != null,
            rfcEmisor = Attr(cert.IssuerDN, X509Name.UniqueIdentifier),
            emitidoSAT = false,
            vigenciaInicial = cert.NotBefore.ToLocalTime(),
            vigenciaFinal = cert.NotAfter.ToLocalTime(),
            numeroSerie = serial,
            rutaCertificacionValida = issuer != null,
            verificacionOCSP = issuer != null,
            verificacionOCSPExitosa = issuer != null,
            respuestaOCSP = new
            {
                certACValido = issuer != null,
                certVerificarValido = reasons.Count == 0,
                status = issuer == null ? 2 : revocation != null ? 1 : 0,
                descripcionEstatus = issuer == null ? "UNKNOWN" : revocation != null ? "REVOKED" : "GOOD",
                revocado = revocation != null,
                datosRevocacion = new
                {
                    fechaRevocacion = revocation?.Fecha,
                    existeRazonRevocacion = revocation != null,
                    idRazonRevocacion = revocation == null ? (int?)null : 1,
                    descripcionRazonRevocacion = revocation?.Razon,
                },
            },
            autoridadCertificadora = Cn(cert.IssuerDN),
            autoridadCertificadoraRaiz = root == null ? null : Cn(root.Cert.SubjectDN),
        };
        return Answer(fileName, now, id, code, reasons, firmante);
    }

    static object Answer(string fileName, DateTime now, int id, int code, List<string> reasons, object firmante)
    {
        bool ok = reasons.Count == 0;
        return new
        {
            nombreArchivoCertificado = fileName,
            estado = new
            {
                categoria = new
                {
                    codigoCategoria = ok ? 1 : 2,
                    descripcionCategoria = ok ? "Válido" : "No válido",
                    prefijoMensaje = ok ? "CERTIFICADO VÁLIDO" : "CERTIFICADO NO VÁLIDO",
                },
                codigoMensaje = code,
                textoMensaje = ok ? "El certificado es válido" : string.Join("; ", reasons),
                descripcionMensaje = ok ? "na" : reasons[0],
            },
            fechaVerificacion = now,
            idRegistro = id,
            certificadoSimplificadoFirmante = firmante,
        };
    }

    /// <summary>The chain of a known certificate: its issuing CA (2), then the root (1); empty when unknown.</summary>
    public List<object> Chain(string serial)
    {
        var chain = new List<object>();
        Ca ca;
        lock (known) ca = known.TryGetValue(serial?.Trim() ?? "", out var k) ? k.Issuer : null;
        for (; ca != null; ca = ca.Issuer)
            chain.Add(new
            {
                IdCertificado = ca.Id,
                NombreArchivoPEM = ca.File,
                ArchivoPEM = ca.Cert.GetEncoded(),
                VigenciaIni = ca.Cert.NotBefore.ToLocalTime(),
                VigeniciaFin = ca.Cert.NotAfter.ToLocalTime(),
                Hash = (int?)null,
                NumSerie = Serial(ca.Cert),
                IdDesdeCertificadoEmitido = (int?)null,
                Institucion = Attr(ca.Cert.SubjectDN, X509Name.O),
                IdTipoTitularCertificado = ca.IsRoot ? 1 : 2,
                RFCTitular = Attr(ca.Cert.SubjectDN, X509Name.UniqueIdentifier),
                IdCertificadoEmisor = (ca.Issuer ?? ca).Id,
            });
        return chain;
    }
}
