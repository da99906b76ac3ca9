/*
 * Wraps the app's HTTP calls and sends a Bearer token with each request. Send serializes any
 * object to JSON, writes it as the body of a WebRequest, and returns the response text. The two
 * upload methods send multipart requests through RestSharp with a five-minute timeout. They return
 * the response body, or the exception message when a call throws. UploadCert also stores its
 * result in VarSession.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Threading;
using static System.Net.Mime.MediaTypeNames;

namespace FirmaDigital.Models
{
    class DBInfoRequest
    {
        /// <summary>
        /// The timeout is in milliseconds. A request that fails (no connection, a timeout or an
        /// error status) throws to the caller; only the server's body comes back as the string.
        /// </summary>
        public string Send<T>(string url, T objectRequest, string token, string method, int time)
        {
            string response = string.Empty;
            // The request stream is always opened, so method has to be one that carries a body,
            // such as POST or PUT.
            var httpRequest = WebRequest.Create(url);
            httpRequest.Method = method;
            httpRequest.ContentType = "application/json;charset=utf-8";
            httpRequest.Timeout = time;

            // With a null or empty token, no Authorization header is added at all.
            if (!string.IsNullOrEmpty(token))
                httpRequest.Headers.Add("Authorization", "Bearer " + token);

            string jsonObject = Newtonsoft.Json.JsonConvert.SerializeObject(objectRequest);

            using (var streamWriter = new StreamWriter(httpRequest.GetRequestStream()))
            {
                streamWriter.Write(jsonObject);
                streamWriter.Flush();
            }

            var httpResponse = (HttpWebResponse)httpRequest.GetResponse();
            using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
            {
                response = streamReader.ReadToEnd();
            }
            
            return response;
        }

        public string Send<T>(string url, T objectRequest, string token, string method)
        {
            // The default timeout is 30000 ms, which is 30 seconds.
            return Send(url, objectRequest, token, method, 30000);
        }

        /// <summary>
        /// Sends the two files under the form names FileVal and FileNoVal, plus one parameter for
        /// each key in nvc.
        /// </summary>
        public string UploadFiles(
            string url, string fileValido, string fileNoValido, NameValueCollection nvc, string token, Method method)
        {
            string retorno = string.Empty;
            try
            {

                var client = new RestClient(url);
                var request = new RestRequest();

                request.AddHeader("Authorization", "Bearer " + token); //agregar encabezado
                // 300000 ms is five minutes, long enough for large uploads.
                request.Timeout= 300000;

                request.Method = method;
                request.AddFile("FileVal", fileValido);
                request.AddFile("FileNoVal", fileNoValido);
                foreach (string key in nvc.Keys)
                {
                    request.AddParameter(key, nvc[key]);
                }

                IRestResponse response = client.Execute(request);
                retorno = response.Content;
            }
            catch (Exception ex)
            {
                // The caller gets the exception text in the same string it would get a response
                // body, so the return value alone doesn't show whether the call failed.
                retorno = ex.Message;
            }
            return retorno;
        }

        public string UploadCert(string url, string file, string token, Method method)
        {
            string retorno = string.Empty;
            try
            {

                var client = new RestClient(url);
                var request = new RestRequest();

                request.AddHeader("Authorization", "Bearer " + token); //agregar encabezado
                request.Timeout = 300000;

                request.Method = method;
                request.AddFile("CertificadoSinValidar", file);

                IRestResponse response = client.Execute(request);
                retorno = response.Content;
                // This runs only if Execute returns. If something throws earlier, InfoCer keeps
                // its previous value.
                VarSession.InfoCer = retorno;
            }
            catch (Exception ex)
            {
                retorno = ex.Message;
            }
            return retorno;
        }

    }

}
