/*
 * Validates a certificate by posting the file and the application credentials as form data to a
 * configured endpoint. The JSON reply is deserialized into a ValidacionCertificado, and the raw
 * text is also kept in VarSession.InfoCer. On any failure it logs the error, downloads a server
 * list from a configured JSON document and tries each server in turn with the same data. It
 * returns the first result that parses. If every attempt fails, it throws KeyException, with a
 * connection message when no reply was ever received.
 */
using FirmaDigital.Exceptions;
using FirmaDigital.Models.AppJson;
using FirmaDigital.Models.JsonConsult.cer;
using FirmaDigital.Models.ServicioVerificacion;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Specialized;
using System.Net;
using System.Net.Http.Headers;

namespace FirmaDigital.Models.WebApi
{
    class WebServiceFirmaElectronica
    {
        /// <summary>
        /// Read once from IdAppSettings when the type initializes, and shared by every instance.
        /// </summary>
        private static string url = IdAppSettings.CER_URL;
        private static string proyecto = IdAppSettings.CER_PROYECTO;
        private static string clave = IdAppSettings.CER_CLAVE;
        private static string pass = IdAppSettings.CER_PASS;

        DBInfoRequest db;
        public WebServiceFirmaElectronica()
        {
            db = new DBInfoRequest();
        }
        /// <summary>
        /// Last raw reply received; stays null until an upload on this instance returns, which the
        /// final null check relies on.
        /// </summary>
        public string json;

        public ValidacionCertificado CertificadoDigital(string file)
        {
            NameValueCollection data = new NameValueCollection();
            
            data.Add("nombreAplicacion", proyecto);
            data.Add("claveAplicacion", clave);
            data.Add("contraseniaAplicacion", pass);
            try
            {
                json = db.UploadFile(url, file, data, Environment.MachineName, Method.POST);
                VarSession.InfoCer = json;
                
                return JsonConvert.DeserializeObject<ValidacionCertificado>(json);
            }
            catch (Exception e)
            {
                // EN CASO DE ERROR EN LA API DE CERTIFICADO
                DBWebApiClient objServerError = new DBWebApiClient();
                // json is null here if the upload threw, or holds the reply if deserialization
                // failed.
                objServerError.ErrorServiceCertificado(json, "ERROR " + url, JsonConvert.SerializeObject(e));
                // LEE EL APP JSON
                string firmaAppJson = IdAppSettings.FIRMA_APP_JSON;
                WebClient cliente = new WebClient();
                string jsonResponse = cliente.DownloadString(firmaAppJson);

                // DESERIALIZA
                AppConfigJson appJson = JsonConvert.DeserializeObject<AppConfigJson>(jsonResponse);
                // RECORRE SERVIDORES
                foreach (string servidor in appJson.Servers.Server)
                {
                    try
                    {
                        // The fallback address is the server entry joined directly to the shared
                        // route, with no separator added.
                        json = db.UploadFile(servidor + appJson.Servers.Ruta, file, data, Environment.MachineName, Method.POST);
                        VarSession.InfoCer = json;
                        return JsonConvert.DeserializeObject<ValidacionCertificado>(json);
                    }
                    catch (Exception error)
                    {
                        // A failed server is logged and the loop moves on to the next one.
                        objServerError.ErrorServiceCertificado(json, "ERROR " + servidor, JsonConvert.SerializeObject(error));
                    }
                }//SERVIDORES
                // SI EL SERVIDOR NO RESPONDE 

                if (json == null)
                    throw new KeyException("Hubo un problema al comprobar la validez de su certificado. Por favor verifique su conexión a internet.|Error de conexión", e);


                throw new KeyException("Hubo un problema al validar el certificado. Vuelva a intentarlo más tarde.",e);
            }//CATCH
        }

    }
}
