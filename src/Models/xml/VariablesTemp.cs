/*
 * Defines the shape of the temporary XML settings file read and created by ArchivosTemp.temp. The
 * root element is Temp.
 */
using System;
using System.Xml.Serialization;

namespace FirmaDigital.Models.xml
{
    [XmlRoot(ElementName = "Temp")]
    public class VariablesTemp
    {

        /// <summary>
        /// XmlSerializer calls this constructor and then sets only the elements present in the
        /// file, so any missing element keeps these defaults.
        /// </summary>
        public VariablesTemp()
        {
            Certificado = string.Empty;
            ClavePrivada = string.Empty;
            RutaAccesoRapido = string.Empty;
            MostarMensajeNuevoFlujo = false;
        }

        [XmlElement(ElementName = "Certificado")]
        public String Certificado { get; set; }
        [XmlElement(ElementName = "ClavePrivada")]
        public String ClavePrivada { get; set; }
        [XmlElement(ElementName = "RutaAccesoRapido")]
        public String RutaAccesoRapido { get; set; }
        [XmlElement(ElementName = "MostarMensajeNuevoFlujo")]
        public Boolean MostarMensajeNuevoFlujo { get; set; }
    }
}
