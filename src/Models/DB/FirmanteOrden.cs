/*
 * Holds one signer's user principal name, that signer's position in the signing order, and two
 * flags, all readable and writable through properties.
 */
using System;

namespace FirmaDigital.Models.DB
{
    class FirmanteOrden
    {
        private String userPrincipalName;
        private int orden;
        private Boolean delegado;
        private bool primeraFirma;

        public FirmanteOrden()
        {
            userPrincipalName = String.Empty;
            // Orden stays at -1 and both flags stay false unless a constructor argument or setter
            // supplies them.
            orden = -1;
            delegado = false;
            primeraFirma = false;
        }

        /// <summary>
        /// Runs the default constructor first, so the two flags keep their false defaults here.
        /// </summary>
        public FirmanteOrden(String userPrincipalName, int orden)
        : this()
        {
            this.userPrincipalName = userPrincipalName;
            this.orden = orden;
        }

        public FirmanteOrden(String userPrincipalName, int orden, bool delegado, bool primeraFirma)
        : this()
        {
            this.userPrincipalName = userPrincipalName;
            this.orden = orden;
            this.delegado = delegado;
            this.primeraFirma = primeraFirma;
        }

        public String UserPrincipalName
        {
            get { return userPrincipalName; }
            set { this.userPrincipalName = value; }
        }

        public int Orden
        {
            get { return orden; }
            set { this.orden = value; }
        }

        public bool Delegado { get => delegado; set => delegado = value; }
        public bool PrimeraFirma { get => primeraFirma; set => primeraFirma = value; }
    }
}
