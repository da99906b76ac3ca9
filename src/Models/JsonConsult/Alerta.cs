/*
 * Collects error state: the constructor sets the flag to false and creates an empty message list.
 */
using System.Collections.Generic;

namespace FirmaDigital.Models.JsonConsult
{
    internal class Alerta
    {
        public Alerta()
        {
            Error = false;
            ErrorString = new List<string>();
        }
        public bool Error { get; set; }
        public List<string> ErrorString { get; set; }
     

    }
}
