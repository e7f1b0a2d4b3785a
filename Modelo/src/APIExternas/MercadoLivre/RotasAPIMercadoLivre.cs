namespace Modelo.APIExternas.MercadoLivre
{
    /* https://developers.mercadolibre.com.br/en_us/create-and-modify-products#Update-or-Delete-products */

    public class RotasAPIMercadoLivre
    {
    }
}
