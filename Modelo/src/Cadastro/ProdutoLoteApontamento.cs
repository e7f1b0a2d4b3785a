/*
 * Records one event on a product lot: a sequence number, the lot, an event code, a timestamp, a
 * quantity and free-text reasons, with the constructor filling every field so none starts null.
 * Static Eventos pairs each label with its code, and EventosValidos repeats those codes in the
 * same order.
 */
namespace Modelo.Cadastro
{

    public class ProdutoLoteApontamento
    {

        public int Seq { get; set; }
        public string CodProduto { get; set; }
        public string ProdutoNome { get; set; }
        public string CodLote { get; set; }
        public string Evento { get; set; }
        public System.DateTime Data { get; set; }
        public decimal Quantidade { get; set; }
        public string Descricao { get; set; }
        public string MotivoNConformidade { get; set; }


        /// <summary>
        /// Six of the codes join the first letters of the two states named in their labels
        /// (liberado, quarentena, bloqueado); IN and LD don't follow that pattern.
        /// </summary>
        public static object Eventos = new Tupla<string, string>[]
        {
            new Tupla<string, string>( "Liberado para Quarentena", "LQ" ),
            new Tupla<string, string>( "Liberado para Bloqueado", "LB" ),
            new Tupla<string, string>( "Quarentena para Liberado", "QL" ),
            new Tupla<string, string>( "Quarentena para Bloqueado", "QB" ),
            new Tupla<string, string>( "Bloqueado para Liberado", "BL" ),
            new Tupla<string, string>( "Bloqueado para Quarentena", "BQ" ),
            new Tupla<string, string>( "Bloqueado para Incineração", "IN" ),
            new Tupla<string, string>( "Laudo", "LD" )
        };

        public static string[] EventosValidos = new string[] { "LQ", "LB", "QL", "QB", "BL", "BQ", "IN", "LD" };

        public ProdutoLoteApontamento()
        {

            Seq = 0;
            CodProduto = "";
            ProdutoNome= "";
            CodLote = "00001";
            Evento = "LQ";
            // Keeps the time of day, unlike the lot dates, which default to the date alone.
            Data = System.DateTime.Now;
            Quantidade = 0;
            Descricao = "";
            MotivoNConformidade = "";

        }

    }
}
