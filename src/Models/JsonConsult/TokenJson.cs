/*
 * Holds identity strings for one user: principal name, account name, display name, a url and an
 * id.
 */
namespace FirmaDigital.Models.JsonConsult
{
    internal class TokenJson
    {
        public string UserPrincipalName { get; set; }
        public string SamAccountName { get; set; }
        public string Name { get; set; }
        public string url { get; set; }
        public string Id { get; set; }
    }
}
