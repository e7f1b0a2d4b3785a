
/*
 * One trace row for a lot: the date, note and branch of a movement, the agent, fact and operation
 * involved, the product, lot, destination and quantity. Every field starts empty, at zero or at
 * today's date.
 */
namespace Modelo.Cadastro
{
    public class ProdutoLoteRastro
    {

        public System.DateTime Data { get; set; } = System.DateTime.Now.Date;
        public string Nota { get; set; } = "";
        public string Filial { get; set; } = "";
        public string Agente { get; set; } = "";
        public string Fato { get; set; } = "";
        public string Operacao { get; set; } = "";
        public string Produto { get; set; } = "";
        public string Lote { get; set; } = "";
        public string Destino { get; set; } = "";
        decimal quantidade = 0;
        public decimal Quantidade { get => quantidade; set => quantidade = value; }

    }
}
