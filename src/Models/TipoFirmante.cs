/*
 * Lists four signer roles, numbered zero to three in declaration order.
 */
namespace FirmaDigital.Models
{
    public enum TipoFirmante {

        FIRMANTE_ELABORO,
        FIRMANTE_REVISO,
        FIRMANTE_VISTO_BUENO,
        FIRMANTE_AUTORIZO

    }
}
