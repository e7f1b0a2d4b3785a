/*
 * Holds process-wide settings in static auto-properties, so all readers share the value last
 * assigned. Until a value is assigned, readers get false, 0 or null.
 */
namespace Modelo.APIExternas.MercadoLivre
{
    public static class MercadoLivreConfiguracoes
    {
        private static string _codigoVendedor;
        public static bool ModoTeste { get; set; }

        public static string CodigoVendedor { get; set; }
        public static bool CanaisVendaMarketplace { get; set; }
        public static bool CanaisVendaMercadoShops { get; set; }
        public static string TipoAnuncio { get; set; }

        public static bool FreteGratis { get; set; }
        public static bool RetiradaLocal { get; set; }

        public static int DiasGarantia { get; set; }

        public static bool InativaProdutos { get; set; }

        public static string URLImagemPadrao { get; set; }

        /// <summary>
        /// Neither test user is created here, so both stay null until assigned.
        /// </summary>
        public static MercadoLivreUsuario UsuarioTesteVenda { get; set; }
        public static MercadoLivreUsuario UsuarioTesteCompra { get; set; }
    }
}
