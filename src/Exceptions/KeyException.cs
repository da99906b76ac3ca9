namespace FirmaDigital.Exceptions
{
 
    /// <summary>
    /// representa una excepcion al leer una llave
    /// </summary>
    internal class KeyException : System.SystemException
    {


        /// <summary>
        /// Inicia una nueva instancia de la clase KeyException
        /// </summary>
        public KeyException()
            : base() { }

        /// <summary>
        /// Inicia una nueva instancia de la clase KeyException  con un mensaje
        /// </summary>
        /// <param name="mensaje">descripcion del error</param>
        public KeyException(string mensaje)
            : base(mensaje) { }

        /// <summary>
        /// Inicia una nueva instancia de la clase KeyException  con un mensaje
        /// </summary>
        /// <param name="mensaje">descripcion del error</param>
        /// <param name="ex">excepcion que origino el error</param>
        public KeyException(string mensaje, System.Exception ex)
            : base(mensaje, ex) { }

    }


}
