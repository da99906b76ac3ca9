namespace FirmaDigital.Models.AppJson
{
    /// <summary>
    /// The update file: the newest published version and the servers.
    /// </summary>
    public class AppConfigJson
    {
        public string Version { get; set; }
        public Servers Servers { get; set; }
    }
}
