namespace FirmaDigital.Models.JsonConsult.fir
{
    /// <summary>
    /// A registered signer: the employee id used by the document calls, the CURP as employee
    /// number, and the account and mail.
    /// </summary>
    public class Firmante
    {
        public int EmployeeId { get; set; }
        public string EmployeeNumber { get; set; }
        public string DisplayName { get; set; }
        public string Email { get; set; }
        public string UserPrincipalName { get; set; }
    }
}
