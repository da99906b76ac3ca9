/*
 * Holds a certificate's subject and issuer attributes with a serial number and validity range,
 * given field by field or parsed from distinguished-name text. Every constructor chains back to
 * the parameterless one, so any field not given or not found ends as empty text or
 * DateTime.MinValue. The DN constructors map subject CN, SERIALNUMBER, UniqueIdentifier, C and E
 * to name, curp, rfc, c and e, and issuer CN, O and OU to the three issuer fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FirmaDigital.Models.llave
{
    class AtributoCertificado
    {
        private string variable;
        private string dato;

        private string name;
        private string curp;
        private string rfc;
        private string c;
        private string e;
        private string cnEmisor;
        private string oEmisor;
        private string ouEmisor;
        private string serialNumber;
        private DateTime validoInicio;
        private DateTime validoFinal;
        //CN=Name curp rfc, SERIALNUMBER=CURP, UniqueIdentifier=RFC, E=mail 
        public AtributoCertificado()
        {
            // Strings start empty rather than null, so a DN missing a key leaves empty text;
            // variable and dato are not set here and stay null.
            name = string.Empty;
            curp = string.Empty;
            rfc = string.Empty;
            c = string.Empty;
            e = string.Empty;
            cnEmisor = string.Empty;
            oEmisor = string.Empty;
            ouEmisor = string.Empty;
            serialNumber = string.Empty;
            // new DateTime() is DateTime.MinValue, which the constructors that take no validity
            // dates keep.
            validoInicio = new DateTime();
            validoFinal = new DateTime();
        }
        /// <summary>
        /// this() runs first and these assignments then replace its defaults; a null argument is
        /// stored as null.
        /// </summary>
        public AtributoCertificado(string name, string curp, string rfc, string c, string e, string cnEmisor, string oEmisor, string ouEmisor)
            : this()
        {
            this.name = name;
            this.curp = curp;
            this.rfc = rfc;
            this.c = c;
            this.e = e;
            this.cnEmisor = cnEmisor;
            this.oEmisor = oEmisor;
            this.ouEmisor = ouEmisor;
           
        }
        /// <summary>
        /// Chains through the eight-argument constructor, then adds the serial and the validity
        /// start and end.
        /// </summary>
        public AtributoCertificado(string name, string curp, string rfc, string c, string e, string cnEmisor, string oEmisor, string ouEmisor,
                                   string serial, DateTime i, DateTime f):this (name, curp, rfc, c, e, cnEmisor, oEmisor, ouEmisor)
        {
            this.serialNumber = serial;
            this.validoInicio = i;
            this.validoFinal = f;
        }


        public AtributoCertificado(string subjectDN, string issuerDN) : this()
        {
            // Each comma starts a new piece and each piece is split on '='; only variable[1] is
            // kept, so "E=a=b" stores "a", and a piece with no '=' throws
            // ArgumentOutOfRangeException. A null subjectDN or issuerDN throws
            // NullReferenceException.
            List<string> atribSubject= subjectDN.Split(',').ToList();
            foreach (string cadena in atribSubject)
            {
                List<string> variable = cadena.Split('=').ToList();
                // Keys are matched exactly as split, case-sensitive and untrimmed; unknown keys
                // are skipped and a repeated key keeps its last value, so "C=MX,C=US" leaves c as
                // "US".
                switch (variable[0].ToString())
                {
                    case "CN":
                        this.name = variable[1].ToString();
                        break;
                    case "SERIALNUMBER":
                        this.curp = variable[1].ToString();
                        break;
                    case "UniqueIdentifier":
                        this.rfc = variable[1].ToString();
                        break;
                    case "C":
                        this.c = variable[1].ToString();
                        break;
                    case "E":
                        this.e = variable[1].ToString();
                        break;
                }          
               
            }
            // The issuer is parsed the same way but only CN, O and OU are read, so its CN fills
            // cnEmisor and never name.
            atribSubject = issuerDN.Split(',').ToList();
            foreach (string cadena in atribSubject)
            {
                List<string> variable = cadena.Split('=').ToList();
                switch (variable[0].ToString())
                {
                    case "CN":
                        this.cnEmisor = variable[1].ToString();
                        break;
                    case "O":
                        this.oEmisor = variable[1].ToString();
                        break;
                    case "OU":
                        this.ouEmisor = variable[1].ToString();
                        break;
                }

            }
        }
        /// <summary>
        /// Parses both DNs first, then sets the serial and validity dates, which DN text never
        /// supplies.
        /// </summary>
        public AtributoCertificado(string subjectDN, string issuerDN, string serial, DateTime i, DateTime f):this (subjectDN,issuerDN)
        {
            this.serialNumber = serial;
            this.validoInicio = i;
            this.validoFinal = f;
        }

        /// <summary>
        /// Variable and Dato are set by no constructor and stay null until assigned.
        /// </summary>
        public string Variable {
            get => variable;
            set => variable = value;
        }
        public string Dato
        {
            get => dato;
            set => dato = value;
        }
        public string Name
        {
            get => name;
            set => name = value;
        }
        public string Curp
        {
            get => curp;
            set => curp = value;
        }
        public string Rfc
        {
            get => rfc;
            set => rfc = value;
        }
        public string C
        {
            get => c;
            set => c = value;
        }
        public string E
        {
            get => e;
            set => e = value;
        }
        public string SerialNumber
        {
            get => serialNumber;
            set => serialNumber = value;
        }
        public DateTime ValidoInicio
        {
            get => validoInicio;
            set => validoInicio = value;
        }
        public DateTime ValidoFinal
        {
            get => validoFinal;
            set => validoFinal = value;
        }
        public string CnEmisor
        {
            get => cnEmisor;
            set => cnEmisor = value;
        }
        public string OEmisor
        {
            get => oEmisor;
            set => oEmisor = value;
        }
        public string OuEmisor
        {
            get => ouEmisor;
            set => ouEmisor = value;
        }
    }
}
