/*
 * Sends document email notifications through the notification web API. It authenticates with a
 * token kept apart from the database one, in VarSession.TokenNotificacion. The constructor
 * requests that token once per session. Each method then posts a small JSON with the document id
 * and its extra fields, passing 10000 as the last Send argument. If the response text contains
 * "MENSAJE ENVIADO", that text is returned unchanged. Every other outcome, including exceptions,
 * comes back as a string starting with "El correo no fue entregado.", so no send method throws to
 * its caller.
 */
using FirmaDigital.Models.JsonConsult;
using FirmaDigital.Models.JsonConsult.doc;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace FirmaDigital.Models.WebApi
{
    /// <summary>
    /// Este es el API donde se enviará la notificación por correo
    /// </summary>
    internal class NotificacionWebApiClient
    {
        /// <summary>
        /// Request sender for this instance. The token it uses is shared across instances through
        /// VarSession.
        /// </summary>
        private DBInfoRequest db;

        /// <summary>
        /// Notification base URL and identity values, read once at type initialization. Paths such
        /// as "Notificacion/EnviarDocumento" are appended to the URL directly.
        /// </summary>
        private static string url = IdAppSettings.WEB_API_NOTIFICACION;
        private static string upnToken = IdAppSettings.JWT_UPN;
        private static string userToken = IdAppSettings.JWT_USER;
        private static string nameToken = IdAppSettings.JWT_NAME;
        private static string idToken = IdAppSettings.JWT_ID;
        private static string urlToken = IdAppSettings.JWT_URL_NOTIFICACION;

        public NotificacionWebApiClient()
        {
            db = new DBInfoRequest();

            if (string.IsNullOrEmpty(VarSession.TokenNotificacion))
            {
                TokenJson json = new TokenJson()
                {
                    UserPrincipalName = upnToken,
                    SamAccountName = userToken,
                    Name = nameToken,
                    Id = idToken,
                    url = urlToken
                };

                // The token request uses the notification JWT URL setting, not the database one.
                // A failed request stores nothing, so the next instance asks again.
                try
                {
                    string respuesta = db.Send(url + "Token", json, "", "POST");

                    VarSession.TokenNotificacion = respuesta;
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Notificación de nuevo flujo
        /// </summary>
        public string EnviarNuevoFlujo(int idDocumento, int tipo)
        {
            try
            {
                DocNotificacionJson json = new DocNotificacionJson()
                {
                    IdDocumento = idDocumento,
                    Tipo = tipo
                };

                // A failure response is read as an Alerta. If it is not valid JSON for that type,
                // the catch returns the exception text instead. A null ErrorString leaves just the
                // prefix.
                string resp = db.Send(url + "Notificacion/EnviarNuevoFlujo", json, VarSession.TokenNotificacion, "POST", 10000);

                //Si es exitoso regresa el mensaje respuesta con información del correo
                if (resp.Contains("MENSAJE ENVIADO")) return resp;

                // Si hay error regresa un json Alerta
                Alerta a = JsonConvert.DeserializeObject<Alerta>(resp);
                return "El correo no fue entregado. " + a.ErrorString?.ToString();
            }
            catch (Exception e)
            {
                return "El correo no fue entregado. " + e.Message;
            }
        }

        public string EnviarDocumento(int idDocumento, int tipo)
        {
            try
            {
                DocNotificacionJson json = new DocNotificacionJson()
                {
                    IdDocumento = idDocumento,
                    Tipo = tipo
                };

                // Failure responses are returned raw inside braces; for example, a response
                // "timeout" becomes "El correo no fue entregado. {timeout}".
                string resp = db.Send(url + "Notificacion/EnviarDocumento", json, VarSession.TokenNotificacion, "POST", 10000);

                if (resp.Contains("MENSAJE ENVIADO")) return resp;

                return "El correo no fue entregado. {" + resp + "}";
            }
            catch(Exception e)
            {
                return "El correo no fue entregado. " + e.Message;
            }
        }

        public string EnviarSiguiente(int idDocumento, int tipo)
        {
            try
            {
                DocNotificacionJson json = new DocNotificacionJson()
                {
                    IdDocumento = idDocumento,
                    Tipo = tipo
                };

                // Same contract as EnviarDocumento, posted to the path for the next signer.
                string resp = db.Send(url + "Notificacion/EnviarSiguiente", json, VarSession.TokenNotificacion, "POST", 10000);

                if (resp.Contains("MENSAJE ENVIADO")) return resp;

                return "El correo no fue entregado. {" + resp + "}";
            }
            catch (Exception e)
            {
                return "El correo no fue entregado. " + e.Message;
            }
        }

        /// <summary>
        /// Reminds only the listed users. The single-argument overload posts to the global reminder
        /// path without a user list.
        /// </summary>
        public string EnviarRecordatorio(int idDocumento, List<string> usuario)
        {
            try
            {
                DocNotificacionJson json = new DocNotificacionJson()
                {
                    IdDocumento = idDocumento,
                    Usuario = usuario
                };

                string resp = db.Send(url + "Notificacion/EnviarRecordatorio", json, VarSession.TokenNotificacion, "POST", 10000);

                if (resp.Contains("MENSAJE ENVIADO")) return resp;

                return "El correo no fue entregado. {" + resp + "}";
            }
            catch (Exception e)
            {
                return "El correo no fue entregado. " + e.Message;
            }
        }

        /// <summary>
        /// Envía recordatorio a todos los firmantes que tengan estatus = null.
        /// </summary>
        /// <param name="idDocumento"></param>
        public string EnviarRecordatorio(int idDocumento)
        {
            try
            {
                DocNotificacionJson json = new DocNotificacionJson()
                {
                    IdDocumento = idDocumento
                };

                // Only the document id is sent, so the server picks the recipients.
                string resp = db.Send(url + "Notificacion/EnviarRecordatorioGlobal", json, VarSession.TokenNotificacion, "POST", 10000);

                if (resp.Contains("MENSAJE ENVIADO")) return resp;

                return "El correo no fue entregado. {" + resp + "}";
            }
            catch (Exception e)
            {
                // From this method on, the exception branch adds "Error: " before the message,
                // unlike the earlier senders.
                return "El correo no fue entregado. Error: " + e.Message;
            }
        }

        public string EnviarCancelacion(int idDocumento)
        {
            try
            {
                DocNotificacionJson json = new DocNotificacionJson()
                {
                    IdDocumento = idDocumento
                };

                string resp = db.Send(url + "Notificacion/EnviarCancelacion", json, VarSession.TokenNotificacion, "POST", 10000);

                if (resp.Contains("MENSAJE ENVIADO")) return resp;

                return "El correo no fue entregado. {" + resp + "}";
            }
            catch (Exception e)
            {
                return "El correo no fue entregado. Error: " + e.Message;
            }
        }

        public string EnviarSolicitudCaducidad(int idSolicitud, int idDocumento, int employeeId)
        {
            // Envía a secretario particular la solicitud de extensión de caducidad del documento

            try
            {
                // Carries the request id together with the document and employee ids in a
                // DocSolicitudJson.
                DocSolicitudJson json = new DocSolicitudJson()
                {
                    IdSolicitud = idSolicitud,
                    IdDocumento = idDocumento,
                    EmployeeId = employeeId
                };


                string resp = db.Send(url + "Notificacion/EnviarSolicitudCaducidad", json, VarSession.TokenNotificacion, "POST", 10000);

                if (resp.Contains("MENSAJE ENVIADO")) return resp;

                return "El correo no fue entregado. {" + resp + "}";
            }
            catch (Exception e)
            {
                // Like the others, any exception, including one from building the payload, becomes
                // a returned string.
                return "El correo no fue entregado. Error: " + e.Message;
            }
        }
    }
}
