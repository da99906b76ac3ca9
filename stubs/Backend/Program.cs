// Stands in for all of Firmadoc's servers, on 127.0.0.1:
//   /WFirmaSQL/api/...          the document back-end (WEB_API_DB: DBWebApiClient, DBInfoRequest)
//   /WFirmaNotificacion/api/... the notification service (WEB_API_NOTIFICACION)
//   /update/app.txt             the update file (FIRMA_APP_JSON), from data/app.json
//   /FirmadocInstaller.msi      the installer (FIRMA_MSI), a placeholder from data/
// The contract is shared/BACKEND.md; README.md tells how to run it.
using System.Reflection;
using Microsoft.AspNetCore.Http.Features;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FirmadocStub;

string Env(string name) => Environment.GetEnvironmentVariable(name) is { Length: > 0 } v ? v : null;
string stubDir = typeof(Store).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "StubDirectory").Value;
string dataDir = Env("FIRMADOC_STUB_DATA") ?? Path.Combine(stubDir, "data");
string certsDir = Env("FIRMADOC_STUB_CERTS") ?? Path.GetFullPath(Path.Combine(stubDir, "..", "certs"));
string outboxDir = Env("FIRMADOC_OUTBOX") ?? Path.Combine(Path.GetTempPath(), "firmadoc-outbox");

var builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration["urls"]))
    builder.WebHost.UseUrls($"http://127.0.0.1:{Env("FIRMADOC_STUB_PORT") ?? "5080"}");
builder.WebHost.ConfigureKestrel(k => k.Limits.MaxRequestBodySize = 256L << 20);
builder.Services.Configure<FormOptions>(o => o.MultipartBodyLengthLimit = 256L << 20);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();

var store = new Store(Path.Combine(dataDir, "directorio.json"));
var certs = new Certificates(certsDir, Path.Combine(dataDir, "revocados.txt"));
var outbox = new Outbox(outboxDir, store);
var appJson = JObject.Parse(File.ReadAllText(Path.Combine(dataDir, "app.json")));   // comments are dropped
string installer = Path.Combine(dataDir, "FirmadocInstaller.msi");
var tokens = new System.Collections.Concurrent.ConcurrentDictionary<string, string>();   // token -> service
const string Db = "/WFirmaSQL/api/", Nt = "/WFirmaNotificacion/api/";

// Every call but Token must carry "Authorization: Bearer <token>" from that service's Token.
app.Use(async (ctx, next) =>
{
    string path = ctx.Request.Path.Value ?? "";
    string service = path.StartsWith(Db, StringComparison.OrdinalIgnoreCase) ? Db
                   : path.StartsWith(Nt, StringComparison.OrdinalIgnoreCase) ? Nt : null;
    if (service != null && !path.EndsWith("/Token", StringComparison.OrdinalIgnoreCase))
    {
        string h = ctx.Request.Headers.Authorization.ToString();
        string token = h.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? h[7..].Trim() : "";
        if (!tokens.TryGetValue(token, out var s) || s != service)
        {
            Console.WriteLine($"{ctx.Request.Method} {path} -> 401");
            await Reply(ctx, "Token ausente o no válido", 401);
            return;
        }
        ctx.Items["token"] = token;
    }
    // The program sees only the status of a failed call (DBInfoRequest keeps the exception text),
    // so the reason is also written to the console.
    string error = null;
    try { await next(); }
    catch (StubError e) { error = e.Message; await Reply(ctx, e.Message, e.Status); }
    catch (JsonException e) { error = "Cuerpo JSON no válido: " + e.Message; await Reply(ctx, error, 400); }
    Console.WriteLine($"{ctx.Request.Method} {path} -> {ctx.Response.StatusCode}{(error == null ? "" : ": " + error)}");
});

static async Task Reply(HttpContext ctx, object result, int status = 200)
{
    ctx.Response.StatusCode = status;
    if (result is string text) ctx.Response.ContentType = "text/plain; charset=utf-8";
    else { ctx.Response.ContentType = "application/json; charset=utf-8"; text = JsonConvert.SerializeObject(result); }
    await ctx.Response.WriteAsync(text);
}

// A JSON post: the body is one of the client's request classes (see Body below), the answer is
// computed under the store's lock.
void Post<T>(string route, Func<T, HttpContext, object> handle) => app.MapPost(route, async ctx =>
{
    string json = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
    var body = JsonConvert.DeserializeObject<T>(json) ?? throw new StubError(400, "Falta el cuerpo JSON");
    object result;
    lock (store.Gate) result = handle(body, ctx);
    await Reply(ctx, result);
});

// A multipart post from RestSharp (AddFile + AddParameter).
void Multipart(string route, Func<IFormCollection, HttpContext, object> handle) => app.MapPost(route, async ctx =>
{
    if (!ctx.Request.HasFormContentType) throw new StubError(400, "Se esperaba multipart/form-data");
    var form = await ctx.Request.ReadFormAsync();
    object result;
    lock (store.Gate) result = handle(form, ctx);
    await Reply(ctx, result);
});

static byte[] FileOf(IFormCollection form, string name)
{
    var f = form.Files[name];
    if (f == null) return null;
    using var ms = new MemoryStream();
    f.CopyTo(ms);
    return ms.ToArray();
}
static int IntOf(IFormCollection form, string name) => int.TryParse(form[name], out var n) ? n : 0;
static string TokenOf(HttpContext ctx) => ctx.Items["token"] as string;

// An int answer where the program reads 0 as failure: the reason goes in a header and the log.
static object ZeroOnError(HttpContext ctx, Func<int> f)
{
    try { return f(); }
    catch (StubError e)
    {
        ctx.Response.Headers["X-Stub-Error"] = Uri.EscapeDataString(e.Message);
        Console.WriteLine($"[{ctx.Request.Path}] 0: {e.Message}");
        return 0;
    }
}

// ---- tokens (both services) ---------------------------------------------------------------------
foreach (var service in new[] { Db, Nt })
    Post<Body>(service + "Token", (b, ctx) =>
    {
        if (string.IsNullOrWhiteSpace(b.UserPrincipalName)) throw new StubError(400, "Falta UserPrincipalName");
        string token = Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(24));
        tokens[token] = service;
        Console.WriteLine($"[token] {service}Token for {b.UserPrincipalName} ({b.url})");
        return token;
    });

// ---- signers --------------------------------------------------------------------------------------
Post<Body>(Db + "firmante/EsFirmante", (b, _) => Store.Firmante(store.ByCurpOrRfc(b.EmployeeNumber, b.RFC)));

Post<Body>(Db + "firmante", (b, _) =>
    Store.View(store.Find(b.EmployeeId, b.EmployeeNumber, b.RFC, b.UserPrincipalName) ?? throw new StubError(404, "No se encontró el firmante")));

Post<Body>(Db + "firmante/BuscarUsuario", (b, _) => store.Search(b.Clave ?? b.Nombre ?? b.Correo).Select(Store.View).ToList());

Post<Body>(Db + "firmante/ActualizaCer", (b, _) =>
{
    var u = store.Find(b.EmployeeId, b.EmployeeNumber, b.RFC, b.UserPrincipalName) ?? throw new StubError(404, "No se encontró el firmante");
    if (b.FinCer < b.InicioCer) throw new StubError(400, "La vigencia del certificado termina antes de empezar");
    (u.InicioCer, u.FinCer) = (b.InicioCer, b.FinCer);
    return Store.Firmante(u);
});

// ---- documents and registrations --------------------------------------------------------------
Multipart(Db + "Documento/Nuevo", (f, _) =>
    store.NewDoc(f["Nombre"], IntOf(f, "IdTipoFirma"), IntOf(f, "IdEstatusDoc"), f["Formato"], f["Creador"], FileOf(f, "FileVal"), FileOf(f, "FileNoVal")).IdDocumento);

Post<List<Body>>(Db + "Registro/Nuevo", (list, _) =>
{
    store.Register(list.Select(b => (b.IdDocumento ?? 0, b.UserPrincipalName, b.Orden, b.Delegado)).ToList());
    return true;
});

Post<Body>(Db + "firmanteDoc", (b, _) => store.FirmanteDoc(store.Find(b.EmployeeId, b.EmployeeNumber, b.RFC, b.UserPrincipalName)));

Post<Body>(Db + "firmanteDoc/ListFirmantes", (b, _) => { var d = store.Doc(b.IdDocumento); return store.RegsOf(d).Select(r => store.Row(d, r)).ToList(); });

Post<Body>(Db + "Documento", (b, _) => store.Documento(store.Doc(b.IdDocumento)));

Post<Body>(Db + "Documento/Disponible", (b, _) => { var d = store.Doc(b.IdDocumento); return new { d.Nombre, Archivo = d.FileVal }; });

Post<Body>(Db + "Documento/ComprobarBloqueo", (b, _) => store.EstatusBloqueo(store.Doc(b.IdDocumento)));

Post<Body>(Db + "Documento/ActualizaEstatus", (b, ctx) => store.SetLock(store.Doc(b.IdDocumento), b.Estatus, TokenOf(ctx)));

Multipart(Db + "Documento/ActualizaDoc", (f, ctx) => ZeroOnError(ctx, () =>
{
    var d = store.Doc(IntOf(f, "IdDocumento"));
    store.UpdateFiles(d, FileOf(f, "FileVal"), FileOf(f, "FileNoVal"), TokenOf(ctx));
    return d.IdDocumento;
}));

Post<Body>(Db + "Registro/Actualiza", (b, _) => store.Sign(b.EmployeeId, b.IdDocumento ?? 0, b.Firmado, b.FechaFirmado, b.FechaInicio, b.FechaFin));

Post<Body>(Db + "Documento/CancelarDocumento", (b, ctx) => ZeroOnError(ctx, () => { var d = store.Doc(b.IdDocumento); store.Cancel(d); return d.IdDocumento; }));

Post<Body>(Db + "Documento/ExtenderCaducidad", (b, _) => store.SolicitudView(store.Extend(b.EmployeeId ?? 0, b.IdDocumento ?? 0, b.Notas)));

Post<Body>(Db + "Documento/SolicitudPorCaducidad", (b, _) => store.SolicitudesOf(store.Doc(b.IdDocumento)).Select(store.SolicitudView).ToList());

// ---- certificates ---------------------------------------------------------------------------------
Multipart(Db + "certificados/Validacion", (f, _) =>
{
    var file = f.Files["CertificadoSinValidar"] ?? throw new StubError(400, "Falta el archivo CertificadoSinValidar");
    return certs.Validate(FileOf(f, "CertificadoSinValidar"), file.FileName, store);
});

Post<Body>(Db + "certificados", (b, _) => certs.Chain(b.NumeroSerie));

// ---- logs -----------------------------------------------------------------------------------------
foreach (var route in new[] { "Registro/BitacoraCertificados", "Registro/BitacoraFirmas", "Historial/NuevoHistorial", "Historial/RegistroError" })
    Post<JToken>(Db + route, (j, _) => store.Log(route, j));

// ---- notifications --------------------------------------------------------------------------------
foreach (var kind in new[] { "EnviarNuevoFlujo", "EnviarSiguiente", "EnviarDocumento", "EnviarRecordatorio",
                             "EnviarRecordatorioGlobal", "EnviarCancelacion", "EnviarSolicitudCaducidad" })
    Post<Body>(Nt + "Notificacion/" + kind, (b, _) =>
    {
        try { return outbox.Send(kind, b.IdDocumento ?? 0, b.Tipo, b.Usuario, b.IdSolicitud, b.EmployeeId ?? 0); }
        catch (StubError e)
        {
            Console.WriteLine($"[outbox] {kind} not sent: {e.Message}");
            return new { Error = true, ErrorString = new List<string> { e.Message } };   // an Alerta
        }
    });

// ---- update site ----------------------------------------------------------------------------------
app.MapGet("/update/app.txt", () => Results.Text(appJson.ToString(Formatting.None), "application/json"));
app.MapGet("/FirmadocInstaller.msi", () => Results.File(File.ReadAllBytes(installer), "application/octet-stream", "FirmadocInstaller.msi"));

app.Lifetime.ApplicationStarted.Register(() =>
    Console.WriteLine($"Firmadoc stand-in on {string.Join(", ", app.Urls)}\n  data {dataDir}\n  certs {certsDir}\n  outbox {outboxDir}\n" +
                      $"  users: {string.Join(", ", store.Users.Select(u => u.UserPrincipalName))}"));
app.Run();

/// <summary>
/// The union of the client's JSON request classes (TokenJson, FirmanteJson, BusquedaJson, RegistroJson,
/// DocConsultaJson, DocCaducidadJson, DocNotificacionJson, DocSolicitudJson, BusquedaRutaCertificacionJson):
/// Newtonsoft fills the fields a request carries, case-insensitively.
/// </summary>
class Body
{
    public string UserPrincipalName { get; set; }
    public string SamAccountName { get; set; }
    public string Name { get; set; }
    public string url { get; set; }
    public string Id { get; set; }
    public int? EmployeeId { get; set; }
    public string EmployeeNumber { get; set; }
    public string RFC { get; set; }
    public DateTime InicioCer { get; set; }
    public DateTime FinCer { get; set; }
    public string Nombre { get; set; }
    public string Correo { get; set; }
    public string Clave { get; set; }
    public int? IdDocumento { get; set; }
    public int? Orden { get; set; }
    public bool Firmado { get; set; }
    public bool Delegado { get; set; }
    public DateTime? FechaFirmado { get; set; }
    public DateTime? FechaInicio { get; set; }
    public DateTime? FechaFin { get; set; }
    public bool Estatus { get; set; }
    public DateTime Bloqueo { get; set; }
    public string Notas { get; set; }
    public int Tipo { get; set; }
    public List<string> Usuario { get; set; }
    public int IdSolicitud { get; set; }
    public string NumeroSerie { get; set; }
}
