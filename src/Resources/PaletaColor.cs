/*
 * Holds HTML hex colour strings that FirmaDoc converts with ColorTranslator to style its header
 * menu buttons.
 */
namespace FirmaDigital.Resources
{
    public static class PaletaColor
    {
        public static string Principal = "#103058";
        public static string Col1 = "#297EE6";
        public static string Col2 = "#1E5BA6";
        public static string Col3 = "#123866";
        public static string Col4 = "#0B2340";
    }
}
