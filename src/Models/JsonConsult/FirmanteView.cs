using System;

namespace FirmaDigital.Models.JsonConsult
{
    /// <summary>
    /// A user of the staff directory as the back-end shows it: name, account and mail.
    /// </summary>
    public class FirmanteView
    {
        public string Nombre { get; set; }
        public string Nombres { get; set; }
        public string Usuario { get; set; }
        public string Correo { get; set; }
        public string Curp { get; set; }
        public int NumEmpleado { get; set; }
        public DateTime FechaConsulta { get; set; }
    }
}
