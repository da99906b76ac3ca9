/*
 * Keeps the app's working folders under the user's Personal special folder and a small XML
 * settings file inside one of them. Each directory method creates its folder if it is missing and
 * returns the full path. temp creates the named file with default values when it is absent, then
 * always reads it back and deserializes it as VariablesTemp. Nothing here writes changed values
 * back to the file.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace FirmaDigital.Models
{
    class ArchivosTemp
    {
        /// <summary>
        /// These three values are copied from IdAppSettings when this class is first used, so later
        /// reassignments of those settings don't change these paths.
        /// </summary>
        static string nameFolder = IdAppSettings.FIRMA_NOMBRE_RUTA;
        static string nameFolderTemp = IdAppSettings.FIRMA_TEMP;
        static string nameTempXml = IdAppSettings.FIRMA_TEMP_XML;
        public static string GenerarDirectorioRaiz()
        {
            string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), nameFolder);
            if (!Directory.Exists(filePath))
                Directory.CreateDirectory(filePath);
            return filePath;
        }
        public static string GenerarDirectorioTemp()
        {
            // CreateDirectory also creates any missing parent folders, so this works even if
            // GenerarDirectorioRaiz was never called.
            string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), nameFolder, nameFolderTemp);
            if (!Directory.Exists(filePath))
                Directory.CreateDirectory(filePath);
            return filePath;
        }

        public static xml.VariablesTemp temp(string ruta, string archivo)
        {
            //Guardar xml para guardar las rutas de los archivos seleccionados
            xml.VariablesTemp variablesTemp = new xml.VariablesTemp();

            // Only the file is created here, not ruta, so the folder must already exist. A new
            // file holds a default VariablesTemp (three empty strings and false), and that is what
            // the first call returns.
            if (!File.Exists(Path.Combine(ruta, archivo)))
            {
                StreamWriter streamWriter = new StreamWriter(Path.Combine(ruta, archivo));//path
                XmlDocument xmlDocument = new XmlDocument();

                XmlSerializer xmlSerializer = new XmlSerializer(variablesTemp.GetType());
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    xmlSerializer.Serialize(memoryStream, variablesTemp);
                    memoryStream.Position = 0;
                    xmlDocument.Load(memoryStream);
                }
                streamWriter.WriteLine(xmlDocument.InnerXml);
                streamWriter.Close();
            }

            //Obtener la variable
            string xml = File.ReadAllText(Path.Combine(ruta, archivo));
            // A file whose root element isn't Temp makes Deserialize throw.
            var serializer = new XmlSerializer(typeof(xml.VariablesTemp));
            variablesTemp = (xml.VariablesTemp)serializer.Deserialize(new StringReader(xml));

            return variablesTemp;
        }

    }
}
