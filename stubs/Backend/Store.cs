// Stands in for the WFirmaSQL database: the staff directory (loaded from data/directorio.json), the
// documents of the signing flows, one registration per signer, the expiry requests and the logs.
// Everything lives in memory; every answer is computed from this state.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FirmadocStub;

/// <summary>A failed request: the HTTP status and the text the server answers.</summary>
public class StubError(int status, string message) : Exception(message)
{
    public int Status { get; } = status;
}

public class User
{
    public int EmployeeId { get; set; }
    public string EmployeeNumber { get; set; }   // the CURP
    public string RFC { get; set; }
    public string DisplayName { get; set; }
    public string Nombres { get; set; }
    public string UserPrincipalName { get; set; }
    public string Email { get; set; }
    public string Puesto { get; set; }
    public string Unidad { get; set; }
    public DateTime? InicioCer { get; set; }     // the certificate window, set by firmante/ActualizaCer
    public DateTime? FinCer { get; set; }
}

public class Doc
{
    public int IdDocumento;
    public string Nombre, Formato, Creador;
    public int IdTipoFirma, IdEstatusDoc;
    public byte[] FileVal, FileNoVal;           // FileVal carries the signatures so far, FileNoVal is the original
    public DateTime FechaCreacion, FechaUltimoMovimiento, FechaCaducidad, FechaBloqueo;
    public bool DocLibre = true;
    public string BloqueadoPor;                 // the bearer token of the session holding the lock
}

public class Reg
{
    public int IdDocumento, EmployeeId, Orden;
    public bool Delegado, Firmado;
    public DateTime? FechaFirmado, FechaInicio, FechaFin;
}

public class Solicitud
{
    public int IdSolicitud, IdDocumento, EmployeeId;
    public string Notas;
    public DateTime FechaSolicitud, FechaCaducidad;
}

public class Store
{
    public const int Jerarquico = 1000, Heterarquico = 1001;                     // IdTipoFirma
    public const int Nuevo = 1000, EnProceso = 1001, Revocado = 1002, Concluido = 1003; // IdEstatusDoc
    public static readonly TimeSpan Vigencia = TimeSpan.FromDays(7);    // a document expires 7 days after its last movement
    public static readonly TimeSpan Bloqueo = TimeSpan.FromMinutes(5);  // a lock older than this may be taken over

    static readonly string[] TurnoTexto =
    {
        "En espera de que firmen los firmantes anteriores", "Es su turno de firmar", "Usted ya firmó este documento",
        "Su firma fue delegada", "El flujo de firmas concluyó", "El documento fue revocado",
    };

    public readonly object Gate = new();
    public List<User> Users { get; }
    readonly List<Doc> docs = new();
    readonly List<Reg> regs = new();
    readonly List<Solicitud> solicitudes = new();
    readonly List<(string Tipo, DateTime Fecha, JToken Datos)> logs = new();

    public Store(string directoryFile)
    {
        Users = JsonConvert.DeserializeObject<List<User>>(File.ReadAllText(directoryFile));
    }

    // ---- users ------------------------------------------------------------------------------

    static bool Same(string a, string b) => !string.IsNullOrWhiteSpace(a) && string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

    public User ByCurpOrRfc(string curp, string rfc) =>
        Users.FirstOrDefault(u => Same(u.EmployeeNumber, curp)) ?? Users.FirstOrDefault(u => Same(u.RFC, rfc));

    public User ById(int? id) => Users.FirstOrDefault(u => u.EmployeeId == id);

    /// <summary>A user named by account, mail or display name (registrations, Creador, reminders).</summary>
    public User ByName(string key) =>
        Users.FirstOrDefault(u => Same(u.UserPrincipalName, key) || Same(u.Email, key) || Same(u.DisplayName, key));

    public User Find(int? id, string curp, string rfc, string upn) =>
        (id is > 0 ? ById(id) : null) ?? ByCurpOrRfc(curp, rfc) ?? ByName(upn);

    public static object Firmante(User u) => u == null ? null : new
    {
        u.EmployeeId, u.EmployeeNumber, u.DisplayName, u.Email, u.UserPrincipalName,
    };

    public static object View(User u) => new
    {
        Nombre = u.DisplayName, u.Nombres, Usuario = u.UserPrincipalName, Correo = u.Email,
        Curp = u.EmployeeNumber, NumEmpleado = u.EmployeeId, FechaConsulta = DateTime.Now,
    };

    /// <summary>Users whose name or mail contains the text, ignoring case and accents.</summary>
    public List<User> Search(string text)
    {
        string t = Fold(text);
        if (t.Length == 0) return new List<User>();
        return Users.Where(u => Fold(u.DisplayName).Contains(t) || Fold(u.Email).Contains(t) || Fold(u.UserPrincipalName).Contains(t))
                    .OrderBy(u => u.DisplayName).ToList();
    }

    static string Fold(string s) => new string((s ?? "").Trim().Normalize(System.Text.NormalizationForm.FormD)
        .Where(c => System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c) != System.Globalization.UnicodeCategory.NonSpacingMark)
        .ToArray()).ToUpperInvariant();

    // ---- documents and registrations -----------------------------------------------------------

    public Doc Doc(int? id) => docs.FirstOrDefault(d => d.IdDocumento == id)
        ?? throw new StubError(404, $"No existe el documento {id}");

    public Doc NewDoc(string nombre, int tipo, int estatus, string formato, string creador, byte[] val, byte[] noVal)
    {
        if (string.IsNullOrWhiteSpace(nombre)) throw new StubError(400, "Falta el nombre del documento");
        if (tipo != Jerarquico && tipo != Heterarquico) throw new StubError(400, $"Tipo de firma desconocido: {tipo}");
        if (string.IsNullOrWhiteSpace(creador)) throw new StubError(400, "Falta el creador del documento");
        if (val == null || noVal == null) throw new StubError(400, "Faltan los archivos FileVal y FileNoVal");
        var now = DateTime.Now;
        var d = new Doc
        {
            IdDocumento = docs.Count == 0 ? 1 : docs.Max(x => x.IdDocumento) + 1,
            Nombre = nombre.Trim(), Formato = string.IsNullOrWhiteSpace(formato) ? "pdf" : formato.Trim(), Creador = creador.Trim(),
            IdTipoFirma = tipo, IdEstatusDoc = estatus == 0 ? Nuevo : estatus, FileVal = val, FileNoVal = noVal,
            FechaCreacion = now, FechaUltimoMovimiento = now, FechaCaducidad = now + Vigencia,
        };
        docs.Add(d);
        return d;
    }

    public List<Reg> RegsOf(Doc d) => regs.Where(r => r.IdDocumento == d.IdDocumento).OrderBy(r => r.Orden).ToList();

    /// <summary>Registers the signers of one document (all or none).</summary>
    public void Register(List<(int IdDocumento, string Usuario, int? Orden, bool Delegado)> items)
    {
        if (items == null || items.Count == 0) throw new StubError(400, "No se recibieron firmantes");
        var nuevos = new List<Reg>();
        foreach (var (idDoc, usuario, orden, delegado) in items)
        {
            var d = Doc(idDoc);
            if (d.IdEstatusDoc is Revocado or Concluido) throw new StubError(409, $"El documento {d.IdDocumento} ya no admite firmantes");
            var u = ByName(usuario) ?? throw new StubError(404, $"No existe el usuario {usuario}");
            if (regs.Concat(nuevos).Any(r => r.IdDocumento == d.IdDocumento && r.EmployeeId == u.EmployeeId))
                throw new StubError(409, $"{u.UserPrincipalName} ya es firmante del documento {d.IdDocumento}");
            nuevos.Add(new Reg { IdDocumento = d.IdDocumento, EmployeeId = u.EmployeeId, Orden = orden ?? RegsOf(d).Count + nuevos.Count, Delegado = delegado });
        }
        regs.AddRange(nuevos);
    }

    static bool Needed(Reg r) => !r.Delegado;

    /// <summary>0 EN ESPERA, 1 FIRMAR, 2 FIRMADO, 3 DELEGADO, 4 CONCLUIDO, 5 REVOCADO.</summary>
    public int Turno(Doc d, Reg r) =>
        d.IdEstatusDoc == Revocado ? 5
        : d.IdEstatusDoc == Concluido ? 4
        : r.Delegado ? 3
        : r.Firmado ? 2
        : d.IdTipoFirma == Jerarquico && RegsOf(d).Any(o => o.Orden < r.Orden && Needed(o) && !o.Firmado) ? 0
        : 1;

    /// <summary>0 flow ended; else by the days since the last movement (less any extension): 1 under 2, 2 under 5, 3 under 7, 4 older.</summary>
    public static int Nivel(Doc d)
    {
        if (d.IdEstatusDoc is Revocado or Concluido) return 0;
        double dias = (DateTime.Now - (d.FechaCaducidad - Vigencia)).TotalDays;
        return dias < 2 ? 1 : dias < 5 ? 2 : dias < 7 ? 3 : 4;
    }

    public static string NombreTipo(int t) => t == Jerarquico ? "Jerárquico" : t == Heterarquico ? "Heterárquico" : "Desconocido";
    public static string NombreEstatus(int e) => e switch { Nuevo => "Nuevo", EnProceso => "En proceso", Revocado => "Revocado", Concluido => "Concluido", _ => "Desconocido" };

    /// <summary>A FirmaDocumento row: one signer's registration joined with its document.</summary>
    public object Row(Doc d, Reg r)
    {
        var u = ById(r.EmployeeId);
        var all = RegsOf(d);
        int turno = Turno(d, r);
        return new
        {
            u.DisplayName, u.UserPrincipalName, u.Email, r.Orden, r.Firmado, r.Delegado, r.FechaFirmado, TurnoFirmante = turno,
            d.IdDocumento, d.Nombre, d.Formato, d.IdTipoFirma, NombreTipoFirma = NombreTipo(d.IdTipoFirma),
            d.IdEstatusDoc, NombreEstatusDoc = NombreEstatus(d.IdEstatusDoc), d.Creador,
            ConteoFirmantes = all.Count(Needed), ConteoFirmas = all.Count(x => Needed(x) && x.Firmado),
            d.FechaCreacion, d.FechaUltimoMovimiento,
            EsTurno = turno == 1, TurnoString = TurnoTexto[turno], Nivel = Nivel(d),
        };
    }

    public object FirmanteDoc(User u) => new
    {
        FirmanteInfo = Firmante(u),
        Documentos = u == null ? new List<object>() : regs.Where(r => r.EmployeeId == u.EmployeeId)
            .Select(r => (d: Doc(r.IdDocumento), r)).OrderByDescending(x => x.d.FechaUltimoMovimiento)
            .Select(x => Row(x.d, x.r)).ToList(),
    };

    public object Documento(Doc d)
    {
        var all = RegsOf(d);
        return new
        {
            d.IdDocumento, d.Nombre, d.Formato, DocumentoNoValido = d.FileNoVal, DocumentoValido = d.FileVal, d.Creador,
            d.FechaCreacion, d.DocLibre, d.FechaBloqueo, d.IdEstatusDoc, NombreEstatusDoc = NombreEstatus(d.IdEstatusDoc),
            d.IdTipoFirma, NombreTipoFirma = NombreTipo(d.IdTipoFirma),
            ConteoFirmantes = all.Count(Needed), ConteoFirmas = all.Count(x => Needed(x) && x.Firmado),
        };
    }

    public object EstatusBloqueo(Doc d) => new
    {
        d.IdDocumento, d.IdTipoFirma, d.DocLibre, d.FechaBloqueo, FechaSistema = DateTime.Now,
        LiberarPorTiempo = !d.DocLibre && DateTime.Now - d.FechaBloqueo > Bloqueo,
    };

    bool LockedByOther(Doc d, string token) => !d.DocLibre && d.BloqueadoPor != token && DateTime.Now - d.FechaBloqueo <= Bloqueo;

    /// <summary>Locks (libre false) or frees the document; false while another session holds a fresh lock.</summary>
    public bool SetLock(Doc d, bool libre, string token)
    {
        if (LockedByOther(d, token)) return false;
        if (!libre && d.IdEstatusDoc is Revocado or Concluido) return false;
        d.DocLibre = libre;
        d.FechaBloqueo = libre ? d.FechaBloqueo : DateTime.Now;
        d.BloqueadoPor = libre ? null : token;
        return true;
    }

    void Moved(Doc d)
    {
        d.FechaUltimoMovimiento = DateTime.Now;
        d.FechaCaducidad = d.FechaUltimoMovimiento + Vigencia;
    }

    /// <summary>Stores the new files of a document and frees its lock.</summary>
    public void UpdateFiles(Doc d, byte[] val, byte[] noVal, string token)
    {
        if (val == null || noVal == null) throw new StubError(400, "Faltan los archivos FileVal y FileNoVal");
        if (d.IdEstatusDoc == Revocado) throw new StubError(409, $"El documento {d.IdDocumento} fue revocado");
        if (LockedByOther(d, token)) throw new StubError(409, $"El documento {d.IdDocumento} está bloqueado por otra sesión");
        d.FileVal = val;
        d.FileNoVal = noVal;
        d.DocLibre = true;
        d.BloqueadoPor = null;
        Moved(d);
    }

    /// <summary>Marks one signer's registration; the document is concluded once every signer has signed.</summary>
    public object Sign(int? employeeId, int idDoc, bool firmado, DateTime? fecha, DateTime? inicio, DateTime? fin)
    {
        var d = Doc(idDoc);
        var r = regs.FirstOrDefault(x => x.IdDocumento == idDoc && x.EmployeeId == employeeId)
            ?? throw new StubError(404, $"El empleado {employeeId} no es firmante del documento {idDoc}");
        if (d.IdEstatusDoc is Revocado or Concluido) throw new StubError(409, $"El documento {idDoc} está {NombreEstatus(d.IdEstatusDoc).ToLower()}");
        if (firmado && !r.Firmado && Turno(d, r) != 1) throw new StubError(409, $"Aún no es el turno del empleado {employeeId} en el documento {idDoc}");
        r.Firmado = firmado;
        r.FechaFirmado = firmado ? fecha ?? DateTime.Now : null;
        r.FechaInicio = inicio;
        r.FechaFin = fin;
        var all = RegsOf(d).Where(Needed).ToList();
        d.IdEstatusDoc = all.All(x => x.Firmado) ? Concluido : all.Any(x => x.Firmado) ? EnProceso : Nuevo;
        Moved(d);
        return new { r.EmployeeId, r.IdDocumento, r.Orden, r.Firmado, r.Delegado, r.FechaFirmado };
    }

    public void Cancel(Doc d)
    {
        if (d.IdEstatusDoc == Concluido) throw new StubError(409, $"El documento {d.IdDocumento} ya concluyó");
        d.IdEstatusDoc = Revocado;
        d.DocLibre = true;
        d.BloqueadoPor = null;
        Moved(d);
    }

    /// <summary>A signer asks for more time: the request is recorded and the expiry moves by one period.</summary>
    public Solicitud Extend(int employeeId, int idDoc, string notas)
    {
        var d = Doc(idDoc);
        var u = ById(employeeId) ?? throw new StubError(404, $"No existe el empleado {employeeId}");
        if (!RegsOf(d).Any(r => r.EmployeeId == employeeId)) throw new StubError(403, $"{u.DisplayName} no es firmante del documento {idDoc}");
        if (d.IdEstatusDoc is Revocado or Concluido) throw new StubError(409, $"El flujo del documento {idDoc} ya terminó");
        d.FechaCaducidad = (d.FechaCaducidad > DateTime.Now ? d.FechaCaducidad : DateTime.Now) + Vigencia;
        var s = new Solicitud
        {
            IdSolicitud = solicitudes.Count + 1, IdDocumento = idDoc, EmployeeId = employeeId, Notas = notas,
            FechaSolicitud = DateTime.Now, FechaCaducidad = d.FechaCaducidad,
        };
        solicitudes.Add(s);
        return s;
    }

    public Solicitud SolicitudById(int id) => solicitudes.FirstOrDefault(s => s.IdSolicitud == id);

    public List<Solicitud> SolicitudesOf(Doc d) => solicitudes.Where(s => s.IdDocumento == d.IdDocumento).ToList();

    public object SolicitudView(Solicitud s)
    {
        var u = ById(s.EmployeeId);
        var d = Doc(s.IdDocumento);
        return new
        {
            s.IdSolicitud, s.FechaSolicitud, s.FechaCaducidad, s.EmployeeId, u.DisplayName, u.UserPrincipalName,
            s.IdDocumento, d.Nombre, d.Creador,
        };
    }

    // ---- logs ------------------------------------------------------------------------------------

    public bool Log(string tipo, JToken datos)
    {
        logs.Add((tipo, DateTime.Now, datos));
        Console.WriteLine($"[log {tipo} #{logs.Count(l => l.Tipo == tipo)}] {datos?.ToString(Formatting.None)}");
        return true;
    }
}
