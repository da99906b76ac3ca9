// Stands in for the mail service behind WFirmaNotificacion: works out who must be told what about a
// document from the stand-in's state, and writes each message as one file into the outbox folder
// (FIRMADOC_OUTBOX) instead of mailing it.
using System.Text;

namespace FirmadocStub;

public class Outbox(string dir, Store store)
{
    public string Dir { get; } = dir;
    int count;

    /// <summary>The notification kinds the program sends, each answering "MENSAJE ENVIADO a ...".</summary>
    public string Send(string kind, int idDocumento, int tipo, List<string> usuarios, int idSolicitud, int employeeId)
    {
        var d = store.Doc(idDocumento);
        var regs = store.RegsOf(d);
        List<User> signers(Func<Reg, bool> which) => regs.Where(which).Select(r => store.ById(r.EmployeeId)).ToList();
        var creator = store.ByName(d.Creador);
        string link = $"Documento \"{d.Nombre}.{d.Formato}\" (id {d.IdDocumento}, flujo {Store.NombreTipo(d.IdTipoFirma)}, " +
                      $"{regs.Count(r => r.Firmado)}/{regs.Count(r => !r.Delegado)} firmas), creado por {d.Creador}.";
        void ended(bool must, string why) { if (must) throw new StubError(409, why); }

        List<User> to;
        string subject, body;
        switch (kind)
        {
            case "EnviarNuevoFlujo":   // whose turn it is now: the first in order (1000), every unsigned signer (1001)
                ended(d.IdEstatusDoc is Store.Revocado or Store.Concluido, $"El flujo del documento {d.IdDocumento} ya terminó");
                to = signers(r => store.Turno(d, r) == 1);
                subject = $"Nuevo flujo de firma: {d.Nombre}";
                body = $"Se le agregó como firmante de un nuevo flujo de firma y es su turno de firmar.\n{link}\nFirme desde Firmadoc, Firma múltiple.";
                break;
            case "EnviarSiguiente":
                ended(d.IdEstatusDoc is Store.Revocado or Store.Concluido, $"El flujo del documento {d.IdDocumento} ya terminó");
                to = signers(r => store.Turno(d, r) == 1);
                subject = $"Es su turno de firmar: {d.Nombre}";
                body = $"El firmante anterior ya firmó; ahora es su turno.\n{link}\nFirme desde Firmadoc, Firma múltiple.";
                break;
            case "EnviarDocumento":    // the flow ended: every signer and the creator
                ended(d.IdEstatusDoc != Store.Concluido, $"El flujo del documento {d.IdDocumento} aún no concluye");
                to = signers(_ => true).Append(creator).Where(u => u != null).DistinctBy(u => u.EmployeeId).ToList();
                subject = $"Flujo de firma concluido: {d.Nombre}";
                body = $"Todos los firmantes firmaron el documento; puede descargarlo desde Firmadoc, Firma múltiple.\n{link}";
                break;
            case "EnviarRecordatorio": // the listed users, who must be signers of the document
                ended(d.IdEstatusDoc is Store.Revocado or Store.Concluido, $"El flujo del documento {d.IdDocumento} ya terminó");
                to = new List<User>();
                foreach (var name in usuarios ?? new List<string>())
                {
                    var u = store.ByName(name) ?? throw new StubError(404, $"No existe el usuario {name}");
                    if (!regs.Any(r => r.EmployeeId == u.EmployeeId)) throw new StubError(409, $"{name} no es firmante del documento {d.IdDocumento}");
                    to.Add(u);
                }
                subject = $"Recordatorio de firma: {d.Nombre}";
                body = $"Le recordamos que tiene pendiente firmar este documento.\n{link}";
                break;
            case "EnviarRecordatorioGlobal": // every signer who has not signed
                ended(d.IdEstatusDoc is Store.Revocado or Store.Concluido, $"El flujo del documento {d.IdDocumento} ya terminó");
                to = signers(r => !r.Firmado && !r.Delegado);
                subject = $"Recordatorio de firma: {d.Nombre}";
                body = $"Le recordamos que tiene pendiente firmar este documento.\n{link}";
                break;
            case "EnviarCancelacion":  // every signer
                ended(d.IdEstatusDoc != Store.Revocado, $"El documento {d.IdDocumento} no está revocado");
                to = signers(_ => true);
                subject = $"Flujo de firma cancelado: {d.Nombre}";
                body = $"El creador canceló el flujo de firma de este documento; ya no es necesario firmarlo.\n{link}";
                break;
            case "EnviarSolicitudCaducidad": // a signer asks the creator for more time
                var s = store.SolicitudById(idSolicitud);
                if (s == null || s.IdDocumento != d.IdDocumento) throw new StubError(404, $"No existe la solicitud {idSolicitud} del documento {d.IdDocumento}");
                var who = store.ById(s.EmployeeId);
                to = new List<User> { creator ?? throw new StubError(404, $"No se encontró el correo del creador {d.Creador}") };
                subject = $"Solicitud de extensión de caducidad: {d.Nombre}";
                body = $"{who.DisplayName} ({who.Email}) solicitó extender la caducidad del documento hasta el {s.FechaCaducidad:dd/MM/yyyy HH:mm}.\n" +
                       $"Notas: {s.Notas}\n{link}";
                break;
            default:
                throw new StubError(404, $"Notificación desconocida: {kind}");
        }
        if (to.Count == 0) throw new StubError(409, $"No hay destinatarios para {kind} del documento {d.IdDocumento}");
        return Write(kind, to.Select(u => u.Email).Distinct().ToList(), subject, body, tipo);
    }

    string Write(string kind, List<string> to, string subject, string body, int tipo)
    {
        Directory.CreateDirectory(Dir);
        int n = Interlocked.Increment(ref count);
        string file = Path.Combine(Dir, $"{DateTime.Now:yyyyMMdd-HHmmss}-{n:D3}-{kind}.eml");
        var text = new StringBuilder()
            .Append("From: notificaciones.firma@firmas.example\n")
            .Append($"To: {string.Join(", ", to)}\n")
            .Append($"Subject: {subject}\n")
            .Append($"Date: {DateTime.UtcNow:R}\n")
            .Append($"X-Firmadoc-Notificacion: {kind} (Tipo {tipo})\n\n")
            .Append(body).Append('\n');
        File.WriteAllText(file, text.ToString());
        Console.WriteLine($"[outbox] {Path.GetFileName(file)} -> {string.Join(", ", to)}: {subject}");
        return "MENSAJE ENVIADO a " + string.Join(", ", to);
    }
}
