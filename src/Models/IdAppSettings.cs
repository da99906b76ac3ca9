/*
 * Holds the app's global settings as public static fields: display name, folder and file names,
 * update locations, certificate-service and notification settings, and web API bases. They are set
 * when the class is first used, and any code can reassign them afterwards.
 */
namespace FirmaDigital.Models
{
    class IdAppSettings
    {
        /// <summary>
        /// Static fields initialize in the order they are written, so this must stay above
        /// FIRMA_NOMBRE_APLICACION. Changing it at runtime doesn't update the name chosen at
        /// startup.
        /// </summary>
        public static bool developerMode = false;
        public static string FIRMA_NOMBRE_APLICACION = developerMode ? "Firmadoc - Desarrollo - Firma electrónica avanzada" : "Firmadoc - Firma electrónica avanzada";
        /// <summary>
        /// Used as the folder name under the Personal folder. With " des" removed, it is also the
        /// text FirmasPDF looks for in signature reasons.
        /// </summary>
        public static string FIRMA_NOMBRE_RUTA = "Firmadoc v3";
        public static string FIRMA_TEMP = "Temp";
        public static string FIRMA_TEMP_XML = "Temp.xml";
        /// <summary>
        /// When the environment variable is not set, GetEnvironmentVariable returns null and the
        /// built-in default is used. The same holds for the other fields that read the environment.
        /// </summary>
        public static string FIRMA_APP_JSON = System.Environment.GetEnvironmentVariable("FIRMADOC_FIRMA_APP_JSON") ?? "https://firmas.example/update/app.txt";
        public static string FIRMA_MSI = System.Environment.GetEnvironmentVariable("FIRMADOC_FIRMA_MSI") ?? "https://firmas.example/FirmadocInstaller.msi";
        public static string FIRMA_ARCHIVO_VERSION = "firmadocInstaller.msi";

        public static string CER_URL = "https://servicios.example/servicios/firmaElectronica/verificaCertificadoDigital";
        public static string CER_PROYECTO = "FIRMADOC";
        public static string CER_CLAVE = "<CER_CLAVE>";
        public static string CER_PASS = "<CER_PASS>";

        public static string JWT_UPN = "notificaciones.firma@firmas.example";
        public static string JWT_USER = "notificaciones.firma";
        public static string JWT_NAME = "FIRMA ELECTRÓNICA INSTITUCIONAL";
        public static string JWT_ID = "<JWT_ID>";
        public static string JWT_URL = "https://firmas.example/firmadoc";
        public static string JWT_URL_NOTIFICACION = "https://firmas.example/notificacion";
        public static string WEB_API_DB = System.Environment.GetEnvironmentVariable("FIRMADOC_WEB_API_DB") ?? "https://firmas.example/WFirmaSQL/api/";
        public static string WEB_API_NOTIFICACION = System.Environment.GetEnvironmentVariable("FIRMADOC_WEB_API_NOTIFICACION") ?? "https://firmas.example/WFirmaNotificacion/api/";

    }
}
