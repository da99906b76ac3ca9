/*
 * Wraps the database web API. Each public method builds a small JSON or form payload and posts it
 * through a DBInfoRequest, to a path under the configured base URL, with the session token. The
 * constructor requests that token once and keeps it in VarSession.TokenDB, where every later call
 * reads it. Responses are read in three ways: plain Newtonsoft deserialization that throws on bad
 * text; catch blocks that return false, 0, null or an empty list; or mapearRespuestaServidor,
 * which throws with the HTTP status for a serialized error response. In developer mode, three
 * firmante lookups skip the server and answer from the local certificate.
 */
using FirmaDigital.Exceptions;
using FirmaDigital.Models.JsonConsult;
using FirmaDigital.Models.JsonConsult.cer;
using FirmaDigital.Models.JsonConsult.doc;
using FirmaDigital.Models.JsonConsult.fir;
using FirmaDigital.Models.JsonConsult.reg;
using FirmaDigital.Models.llave;
using FirmaDigital.Models.ServicioVerificacion;
using FirmaDigital.Models.xml;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Net.Http;
using System.Text;

namespace FirmaDigital.Models.WebApi
{
    internal class DBWebApiClient
    {
        /// <summary>
        /// Sends every request for this instance. The token it passes is not held here but shared
        /// through VarSession.
        /// </summary>
        private DBInfoRequest db;

        /// <summary>
        /// Read once when the type initializes. Endpoint paths such as "Documento/Nuevo" are
        /// appended to it with no separator, so the setting must carry its trailing slash.
        /// </summary>
        private static string url = IdAppSettings.WEB_API_DB;
        /// <summary>
        /// Identity values for the token request body. Like the URL, they are copied at type
        /// initialization, so a later change to IdAppSettings is not seen here.
        /// </summary>
        private static string upnToken = IdAppSettings.JWT_UPN;
        private static string userToken = IdAppSettings.JWT_USER;
        private static string nameToken = IdAppSettings.JWT_NAME;
        private static string idToken = IdAppSettings.JWT_ID;
        private static string urlToken = IdAppSettings.JWT_URL;

        public DBWebApiClient()
        {
            db = new DBInfoRequest();

            // The token is requested only once per session. Later instances reuse the string
            // stored in VarSession, so a stale token is not refreshed here.
            if (string.IsNullOrEmpty(VarSession.TokenDB))
            {
                // The JWT settings fill the token request. Its url field carries JWT_URL, not the
                // API base address that the request is posted to.
                TokenJson json = new TokenJson()
                {
                    UserPrincipalName = upnToken,
                    SamAccountName = userToken,
                    Name = nameToken,
                    Id = idToken,
                    url = urlToken
                };

                // The token request is sent with an empty token. A failed request stores nothing,
                // so the next instance asks again.
                try
                {
                    string respuesta = db.Send(url + "Token", json, "", "POST");

                    VarSession.TokenDB = respuesta;
                }
                catch (Exception) { }
            }

        }

        /// <summary>
        /// Searches signers by a free-text key.
        /// </summary>
        public List<FirmanteView> BuscarUsuarios(string clave)
        {
            BusquedaJson json = new BusquedaJson()
            {
                Clave = clave
            };

            string respuesta = db.Send(url + "firmante/BuscarUsuario", json, VarSession.TokenDB, "POST");
            // This skips mapearRespuestaServidor. If deserializarCadena returns an
            // HttpResponseMessage for an error text, the conversion from dynamic to the list fails
            // at run time instead of producing a mapped message.
            return (dynamic)deserializarCadena<List<FirmanteView>>(respuesta);
        }


        public FirmanteView GetFirmanteView(FirmanteJson firmante)
        {
            // With developerMode on, no request is made. The signer is built from the certificate
            // in the local temporary XML, with its name filling both Nombre and Nombres and
            // NumEmpleado fixed at 0.
            if (IdAppSettings.developerMode)
            {
                PublicKey k = getInfoCer();
                return new FirmanteView
                {
                    Curp = k.Datos.Curp,
                    Nombre = k.Datos.Name,
                    Nombres = k.Datos.Name,
                    Correo = IdAppSettings.JWT_UPN,
                    FechaConsulta = DateTime.Now,
                    NumEmpleado = 0
                };
            }

            // NewFirmante posts to the same "firmante" path. Here the body is a FirmanteJson, and
            // errors are reported with the text "obtener firmante".
            string respuestaServidor = db.Send(url + "firmante", firmante, VarSession.TokenDB, "POST");
            return mapearRespuestaServidor<FirmanteView>(respuestaServidor, "obtener firmante");
        }

        public Firmante GetFirmante(FirmanteJson json)
        {
            // Developer mode returns the local certificate's CURP as EmployeeNumber and the
            // configured UPN as Email, without contacting the server.
            if (IdAppSettings.developerMode)
            {
                PublicKey k = getInfoCer();
                return new Firmante
                {
                    EmployeeNumber = k.Datos.Curp,
                    DisplayName = k.Datos.Name,
                    Email = IdAppSettings.JWT_UPN
                };
            }
            string respuestaServidor = db.Send(url + "firmante/EsFirmante", json, VarSession.TokenDB, "POST");
            return mapearRespuestaServidor<Firmante>(respuestaServidor, "obtener si es firmante");

        }

        /// <summary>
        /// Sends the employee's certificate validity window and returns the updated signer. A
        /// serialized error response becomes an exception through mapearRespuestaServidor.
        /// </summary>
        public Firmante SaveCerFirmante(int employeeId, DateTime incio, DateTime fin)
        {
            var f = new FirmanteJson
            {
                EmployeeId = employeeId,
                InicioCer = incio,
                FinCer = fin
            };

            string respuestaServidor = db.Send(url + "firmante/ActualizaCer", f, VarSession.TokenDB, "POST");
            return mapearRespuestaServidor<Firmante>(respuestaServidor, "actualizar el certificado");
        }

        public Firmante NewFirmante(Firmante json)
        {
            string respuestaServidor = db.Send(url + "firmante", json, VarSession.TokenDB, "POST");
            return mapearRespuestaServidor<Firmante>(respuestaServidor, "crear nuevo firmante");
        }

        /// <summary>
        /// Unlike the mapped lookups, a response that is not valid JSON throws the Newtonsoft
        /// exception directly, and an error text is not turned into a status.
        /// </summary>
        public Documento GetDocumento(int idDocumento)
        {
            DocConsultaJson json = new DocConsultaJson()
            {
                IdDocumento = idDocumento
            };

            var res = db.Send(url + "Documento", json, VarSession.TokenDB, "POST");

            return JsonConvert.DeserializeObject<Documento>(res);
        }

        public DocFileConsultaJson GetDocumentoDisponible(int idDocumento)
        {
            DocConsultaJson json = new DocConsultaJson()
            {
                IdDocumento = idDocumento
            };

            var res = db.Send(url + "Documento/Disponible", json, VarSession.TokenDB, "POST");

            // A response that does not parse as DocFileConsultaJson becomes a KeyException that
            // carries the raw response text, so the server's message reaches the caller.
            try
            {
                return JsonConvert.DeserializeObject<DocFileConsultaJson>(res);
            }
            catch
            {
                throw new KeyException("Hubo un problema al leer el documento. Error: " + res);
            }
        }

        /// <summary>
        /// Uploads both files with form fields to create a document, and returns the new id parsed
        /// from the response.
        /// </summary>
        public int NewDocumento(string nombre, int tipoFlujo, string tipoFormato, string noValido, string valido, string creador)
        {
            try
            {
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("Nombre", nombre);
                parameters.Add("IdEstatusDoc", "1000"); //Nuevo
                parameters.Add("IdTipoFirma", tipoFlujo.ToString());
                parameters.Add("Formato", tipoFormato);
                parameters.Add("Creador", creador);

                // UploadFiles receives valido before noValido, the reverse of this method's
                // parameter order.
                string res = db.UploadFiles(url + "Documento/Nuevo", valido, noValido, parameters, VarSession.TokenDB, Method.POST);

                try
                {
                    return JsonConvert.DeserializeObject<int>(res);
                }
                catch
                {
                    // A non-integer response is thrown as its own text. The outer catch then
                    // catches this KeyException too, so the caller sees the connection message
                    // followed by its message, with this exception as the inner one.
                    throw new KeyException(res);
                }

            }
            catch (Exception e)
            {
                throw new KeyException("Hubo un problema de conexión. Vuelva a intentarlo más tarde. " + e.Message, e);
            }
        }

        /// <summary>
        /// Replaces a document's files. It returns the server's integer, or 0 when the response is
        /// not an integer. Exceptions from UploadFiles are not caught and reach the caller.
        /// </summary>
        public int EditPdf(int idDocumento, string noValido, string valido)
        {
            NameValueCollection parameters = new NameValueCollection();
            parameters.Add("IdDocumento", idDocumento.ToString());

            string res = db.UploadFiles(url + "Documento/ActualizaDoc", valido, noValido, parameters, VarSession.TokenDB, Method.POST);
            try
            {
                return JsonConvert.DeserializeObject<int>(res);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the document's lock state. Text that is not valid JSON for DocEstatusBloqueo
        /// throws.
        /// </summary>
        public DocEstatusBloqueo ComprobarEstatusBloqueo(int idDocumento)
        {
            DocConsultaJson json = new DocConsultaJson()
            {
                IdDocumento = idDocumento
            };

            var res = db.Send(url + "Documento/ComprobarBloqueo", json, VarSession.TokenDB, "POST");

            return JsonConvert.DeserializeObject<DocEstatusBloqueo>(res);
        }

        /// <summary>
        /// Marks the document as locked by sending the current local time as Bloqueo and Estatus
        /// false, then returns the server's boolean.
        /// </summary>
        public bool BloquearDoc(int idDocumento)
        {
            DocConsultaJson json = new DocConsultaJson()
            {
                IdDocumento = idDocumento,
                Bloqueo = DateTime.Now,
                Estatus = false
            };

            var res = db.Send(url + "Documento/ActualizaEstatus", json, VarSession.TokenDB, "POST");

            return JsonConvert.DeserializeObject<bool>(res);
        }

        /// <summary>
        /// Returns the integer the server sends back. A non-integer response throws.
        /// </summary>
        public int CancelarDoc(int idDocumento)
        {
            DocConsultaJson json = new DocConsultaJson()
            {
                IdDocumento = idDocumento
            };

            var res = db.Send(url + "Documento/CancelarDocumento", json, VarSession.TokenDB, "POST");

            return JsonConvert.DeserializeObject<int>(res);
        }

        /// <summary>
        /// Genera una solicitud de extensión de documento
        /// </summary>
        /// <param name="idDocumento">ID del documento a enviar solicitud de extensión</param>
        /// <param name="notas">Mensaje enviado por el solicitante al usuario final</param>
        /// <returns></returns>
        public DocSolicitudCaducidad ExtenderDoc(int employeeid, int idDocumento, string notas)
        {
            DocCaducidadJson json = new DocCaducidadJson()
            {
                EmployeeId = employeeid,
                IdDocumento = idDocumento,
                Notas = notas
            };

            // The created extension request comes back mapped like the firmante calls, so an error
            // response throws with the text "generar extención de caducidad".
            string res = db.Send(url + "Documento/ExtenderCaducidad", json, VarSession.TokenDB, "POST");
            return mapearRespuestaServidor<DocSolicitudCaducidad>(res, "generar extención de caducidad");
        }

        public List<DocSolicitudCaducidad> SolicitudesPorCaducidad(int idDocumento)
        {
            DocConsultaJson json = new DocConsultaJson()
            {
                IdDocumento = idDocumento
            };

            string res = db.Send(url + "Documento/SolicitudPorCaducidad", json, VarSession.TokenDB, "POST");
            return mapearRespuestaServidor<List<DocSolicitudCaducidad>>(res, "consulta las solicitudes por caducidad");
        }

        /// <summary>
        /// Looks up the same firmanteDoc path by employee id only, with no developer-mode branch
        /// and no error mapping.
        /// </summary>
        public FirmanteDoc GetFirmanteDocumentoId(int employeeId)
        {
            RegistroJson json = new RegistroJson()
            {
                EmployeeId = employeeId
            };

            var res = db.Send(url + "firmanteDoc", json, VarSession.TokenDB, "POST");

            return JsonConvert.DeserializeObject<FirmanteDoc>(res);
        }

        /// <summary>
        /// The payload is built before the developer-mode check. That branch returns the local
        /// certificate's signer with an empty document list.
        /// </summary>
        public FirmanteDoc GetFirmanteDocumentoCurp(string employeeNumber, string rfc)
        {
            RegistroJson json = new RegistroJson()
            {
                EmployeeNumber = employeeNumber,
                RFC = rfc
            };

            if (IdAppSettings.developerMode)
            {
                PublicKey k = getInfoCer();
                Firmante firmante = new Firmante
                {
                    EmployeeNumber = k.Datos.Curp,
                    DisplayName = k.Datos.Name,
                    Email = IdAppSettings.JWT_UPN
                };

                return new FirmanteDoc()
                {
                    Documentos = new List<FirmaDocumento>(),
                    FirmanteInfo = firmante
                };
            }

            string respuestaServidor = db.Send(url + "firmanteDoc", json, VarSession.TokenDB, "POST");
            return mapearRespuestaServidor<FirmanteDoc>(respuestaServidor, "obtener los documentos");
        }

        /// <summary>
        /// Lists the signers of a document. The response is parsed directly, so bad text throws.
        /// </summary>
        public List<FirmaDocumento> GetListaFirmantes(int idDocumento)
        {
            RegistroJson json = new RegistroJson()
            {
                IdDocumento = idDocumento
            };

            var res = db.Send(url + "firmanteDoc/ListFirmantes", json, VarSession.TokenDB, "POST");

            return JsonConvert.DeserializeObject<List<FirmaDocumento>>(res);
        }

        /// <summary>
        /// Any failure, in the request or in parsing, returns null, so a connection error looks the
        /// same as a bad response. FechaFirmado is always the current local time, whatever firmado
        /// is.
        /// </summary>
        public Registro EditRegistro(int employeeId, int idDocumento, bool firmado, DateTime inicio, DateTime fin)
        {
            try
            {
                RegistroJson json = new RegistroJson()
                {
                    EmployeeId = employeeId,
                    IdDocumento = idDocumento,
                    Firmado = firmado,
                    FechaFirmado = DateTime.Now,
                    FechaInicio = inicio,
                    FechaFin = fin
                };

                var res = db.Send(url + "Registro/Actualiza", json, VarSession.TokenDB, "POST");

                return JsonConvert.DeserializeObject<Registro>(res);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Only parsing is guarded. An exception from Send reaches the caller, while a response
        /// that is not a boolean gives false.
        /// </summary>
        public bool NewRegistro(List<RegistroJson> json)
        {
            var res = db.Send(url + "Registro/Nuevo", json, VarSession.TokenDB, "POST");
            try
            {
                return JsonConvert.DeserializeObject<bool>(res);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Logs a certificate verification result against a record. Every failure, including a
        /// connection error, returns false.
        /// </summary>
        public bool RegistroBitacora(int idRegistro, string respuesta, DateTime fecha)
        {
            try
            {
                BitacoraJson json = new BitacoraJson()
                {
                    IdRegistro = idRegistro,
                    Verificacion = respuesta,
                    FechaVerificacion = fecha
                };

                var res = db.Send(url + "Registro/BitacoraCertificados", json, VarSession.TokenDB, "POST");

                return JsonConvert.DeserializeObject<bool>(res);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same pattern for the signature log. idDocumento is nullable and is sent as given.
        /// </summary>
        public bool RegistroBitacoraFirma(int employeeId, int idRegistro, int idRegistroCerFirma, int idTipoFirma, int? idDocumento, string notas, DateTime fecha)
        {
            try
            {
                BitacoraFirmaJson json = new BitacoraFirmaJson()
                {
                    EmployeeId = employeeId,
                    IdRegistro = idRegistro,
                    IdRegistroCerFirma = idRegistroCerFirma,
                    IdTipoFirma = idTipoFirma,
                    IdDocumento = idDocumento,
                    Notas = notas,
                    FechaFirmado = fecha
                };

                var res = db.Send(url + "Registro/BitacoraFirmas", json, VarSession.TokenDB, "POST");

                return JsonConvert.DeserializeObject<bool>(res);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the certificate chain for a serial number. Any failure yields an empty list,
        /// which cannot be told apart from a chain with no entries.
        /// </summary>
        public List<Certificado> RutaCertificacion(string numSerie)
        {
            BusquedaRutaCertificacionJson json = new BusquedaRutaCertificacionJson()
            {
                NumeroSerie = numSerie
            };

            try
            {
                string res = db.Send(url + "certificados", json, VarSession.TokenDB, "POST");
                return JsonConvert.DeserializeObject<List<Certificado>>(res);
            }
            catch (Exception)
            {
                return new List<Certificado>();
            }
        }

        /// <summary>
        /// Uploads the certificate file for the server to validate, and returns its verdict.
        /// </summary>
        public ValidacionCertificado CertificadoDigital(string file)
        {
            try
            {
                string resp = db.UploadCert(
                   url + "certificados/Validacion",
                   file,
                   VarSession.TokenDB, Method.POST);

                try
                {
                    return JsonConvert.DeserializeObject<ValidacionCertificado>(resp);
                }
                catch(Exception ek)
                {
                    // The message carries a title after the '|' separator. The outer catch also
                    // catches this exception, so callers get the outer message with this one as
                    // the inner exception.
                    throw new KeyException("Hubo un problema al comprobar la validez de su certificado. Por favor verifique su conexión a internet.|Error de conexión", ek);
                }
                
            }
            catch (Exception e)
            {
                throw new KeyException("Hubo un problema al validar el certificado. Vuelva a intentarlo más tarde.", e);
            }
        }

        /// <summary>
        /// Builds a PublicKey from the certificate stored in the temporary XML named by
        /// FIRMA_TEMP_XML. Only the developer-mode branches call it.
        /// </summary>
        private PublicKey getInfoCer()
        {
            VariablesTemp variables = ArchivosTemp.temp(ArchivosTemp.GenerarDirectorioTemp(), IdAppSettings.FIRMA_TEMP_XML);
            PublicKey publicKey = new PublicKey(variables.Certificado);
            return publicKey;
        }

        /// <summary>
        /// Returns the parsed T, or throws when deserializarCadena hands back an
        /// HttpResponseMessage. A 500 status writes the content to the console and throws a fixed
        /// message about the firmante, whatever peticionServidor says. Any other status throws
        /// "Error al " plus peticionServidor and the content; for example, NotFound with "obtener
        /// los documentos" gives "Error al obtener los documentos: " followed by the content.
        /// </summary>
        private T mapearRespuestaServidor<T>(string respuestaServidor, string peticionServidor)
        {
            var resultado = deserializarCadena<T>(respuestaServidor);

            if (resultado is HttpResponseMessage responseResult)
            {
                switch (responseResult.StatusCode)
                {
                    case HttpStatusCode.InternalServerError:
                        Console.WriteLine("Error al obtener el firmante: "+ responseResult.Content.ReadAsStringAsync().Result);
                        throw new Exception("Error en el servicio al intentar obtener el firmante");
                    default:
                        break;
                }

                throw new Exception("Error al " + peticionServidor +": " + responseResult.Content.ReadAsStringAsync().Result);
            }

            // Reached only when the result is not an HttpResponseMessage, so this casts the value
            // Newtonsoft produced back to T.
            return (T)resultado;
        }

        /// <summary>
        /// Returns object rather than T so it can hand back either the parsed value or an
        /// HttpResponseMessage rebuilt from a serialized error text.
        /// </summary>
        private object deserializarCadena<T>(string cadena)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(cadena);
            }
            catch(Exception e)
            {
                //"System.Net.Http.HttpResponseMessage(InternalServerError)\r\nContent: System.Net.Http.StringContent\r\nHeaders:\r\n{\r\n  Date: Fri, 26 May 2023 18:15:44 GMT\r\n  Server: Kestrel\r\n  Connection: keep-alive\r\n  Transfer-Encoding: chunked\r\n  Content-Type: application/json; charset=utf-8\r\n}"
                var parteErrores = cadena.Split(new[] { '(', ')' }, StringSplitOptions.RemoveEmptyEntries);
                // Splitting on both parentheses, with empty entries removed, turns text like
                // "System.Net.Http.HttpResponseMessage(NotFound) Content: x" into
                // ["System.Net.Http.HttpResponseMessage", "NotFound", " Content: x"]. Part 1 is
                // the status, and part 2, if present, becomes the content.
                if(parteErrores.Length > 1)
                {
                    // The status may be given by name, such as "InternalServerError", or by
                    // number; any other text rethrows the original exception.
                    if (Enum.TryParse(parteErrores[1], out HttpStatusCode httpStatusCode) && Enum.IsDefined(typeof(HttpStatusCode), httpStatusCode))
                    {
                        // Only the text between the closing parenthesis and the next parenthesis
                        // is kept as content, so anything after that is dropped.
                        var resultado = new HttpResponseMessage()
                        {
                            StatusCode = httpStatusCode,
                            Content = new StringContent(parteErrores.Length > 2 ? parteErrores[2] : string.Empty, Encoding.UTF8)
                        };

                        return resultado;
                    }
                }

                throw e;
            }
        }


        /// <summary>
        /// Mensaje de error para cuando el webservice de certificados mande error
        /// </summary>
        /// <param name="respuesta">String que se regresa desde el webservice de certificados</param>
        /// <param name="estatus">exito o error, ya sea si fue exitoso o no</param>
        /// <param name="error">Código de error</param>
        /// <returns>true o false dependiendo si si guardó</returns>
        public bool ErrorServiceCertificado(string respuesta, string estatus, string error)
        {
            RespuestaServiceCertificado json = new RespuestaServiceCertificado()
            {
                Json = respuesta,
                Estatus = estatus,
                Error = error
            };
            // Send is outside the try, so connection errors reach the caller. Only a response that
            // is not a boolean gives false.
            var res = db.Send(url + "Historial/NuevoHistorial", json, VarSession.TokenDB, "POST");
            try
            {
                return JsonConvert.DeserializeObject<bool>(res);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Mensaje de error para cuando de manera local existe un error
        /// </summary>
        /// <param name="tipo">Tipo de error, donde: 1=API, 2=aplicación</param>
        /// <param name="cuenta">Cuenta de quien se fue el error. N/A si es firma y se necesita debido a dispositivo remoto donde no se tienen las credenciales</param>
        /// <param name="estatus">exito o error, ya sea si fue exitoso o no</param>
        /// <param name="error">Código de error</param>
        /// <returns>True o false dependiendo si se guardó</returns>
        public bool EstatusAplicacion(int tipo, string cuenta, string estatus, string error)
        {
            // The error text travels in the record's Json field, and IdTipo distinguishes API
            // errors from application errors.
            JsonConsult.his.ErrorAplicacion json = new JsonConsult.his.ErrorAplicacion()
            {
                IdTipo = tipo,
                Cuenta = cuenta,
                Estatus = estatus,
                Json = error
            };
            // As in ErrorServiceCertificado, only a non-boolean response is turned into false.
            var res = db.Send(url + "Historial/RegistroError", json, VarSession.TokenDB, "POST");
            try
            {
                return JsonConvert.DeserializeObject<bool>(res);
            }
            catch
            {
                return false;
            }
        }
    }
}
