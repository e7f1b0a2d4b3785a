/*
 * Describes a fiscal operation and publishes the code tables used to label it. A new instance
 * starts as an outgoing operation: Fato is "SAI" with the name "Saída", the commission multiplier
 * is 1 and both nature fields are empty. Id and Nome start from Modelo.Cadastro.Generico.Operacao.
 * Fatos lists the fact codes. Transacoes lists the transactions, and each one is tied through its
 * third element to one of those fact codes.
 */
namespace Modelo.Configuracao
{
    public class Operacao
    {
        /// <summary>
        /// Both initializers read the shared Generico.Operacao value every time an Operacao is
        /// constructed, so instances created later get whatever value it holds at that moment.
        /// </summary>
        public string Id { get; set; } = Modelo.Cadastro.Generico.Operacao;
        public string Nome { get; set; } = Modelo.Cadastro.Generico.Operacao;
        /// <summary>
        /// Fato and FatoNome are independent properties, and setting one leaves the other
        /// unchanged. Code that changes Fato therefore has to set FatoNome from the matching Fatos
        /// entry as well.
        /// </summary>
        public string Fato { get; set; } = "SAI";
        public string FatoNome { get; set; } = "Saída";
        public decimal XComissao { get; set; } = 1;

        public string Transacao { get; set; } = "VendaRev";
        public string NaturezaOperacao { get; set; } = "";
        public string NaturezaFinanceira { get; set; } = "";

        /// <summary>
        /// These are code/description pairs: ENT and SAI for external movement, EIN and SIN for
        /// internal movement, and ETF and STF for transfers. Within each pair, the code starting
        /// with E is the entry and the one starting with S is the exit.
        /// </summary>
        public static Modelo.Cadastro.Tupla[] Fatos = {
            new Modelo.Cadastro.Tupla("ENT","Entrada"),
            new Modelo.Cadastro.Tupla("SAI","Saída"),
            new Modelo.Cadastro.Tupla("EIN","Entrada Interna"),
            new Modelo.Cadastro.Tupla("SIN","Saída Interna"),
            new Modelo.Cadastro.Tupla("ETF","Entrada Transferência"),
            new Modelo.Cadastro.Tupla("STF","Saída Transferência"),
        };

        /// <summary>
        /// The third argument of every entry is one of the codes in Fatos, so the list can be
        /// filtered by direction. Entries are mostly grouped by that code, but ENTRADANEUTRA and
        /// SAIDANEUTRA come last, after the internal and transfer entries. Filtering has to test
        /// the code rather than rely on position.
        /// </summary>
        public static Modelo.Cadastro.Tupla[] Transacoes =
        {
            new Modelo.Cadastro.Tupla("COMPRAREV","Compra para Revenda","ENT"),
            new Modelo.Cadastro.Tupla("COMPRAIND","Compra para Industrialização","ENT"),
            new Modelo.Cadastro.Tupla("COMPRAUSO","Compra para Uso e Consumo","ENT"),
            new Modelo.Cadastro.Tupla("COMPRASER","Compra de Serviço","ENT"),
            new Modelo.Cadastro.Tupla("COMPRASERIND","Compra de Serviço de Industrialização","ENT"),
            new Modelo.Cadastro.Tupla("VENDADEV","Devolução de Venda","ENT"),
            new Modelo.Cadastro.Tupla("RETORNOIND","Retorno de Remessa para Industrialização","ENT"),
            new Modelo.Cadastro.Tupla("RETORNOCONSERTO","Retorno de Remessa para Conserto","ENT"),
            new Modelo.Cadastro.Tupla("RECEBIND","Recebimento para Industrialização","ENT"),
            new Modelo.Cadastro.Tupla("RECEBCONSERTO","Recebimento para Conserto","ENT"),
            new Modelo.Cadastro.Tupla("RECEBCONSIG","Recebimento em Consignação","ENT"),
            new Modelo.Cadastro.Tupla("RETORNOREMESSACONSIG","Retorno de Remetido em Consignação","ENT"),
            new Modelo.Cadastro.Tupla("COMPRACONSIG","Compra de Recebido em Consignação","ENT"),
            new Modelo.Cadastro.Tupla("BONIFENTRADA","Bonificação, Amostra ou Brinde Entrada","ENT"),
            new Modelo.Cadastro.Tupla("VENDAREV","Venda Para Revenda","SAI"),
            new Modelo.Cadastro.Tupla("VENDAIND","Venda para Industrialização","SAI"),
            new Modelo.Cadastro.Tupla("VENDAUSO","Venda para Uso ou Consumo","SAI"),
            new Modelo.Cadastro.Tupla("VENDASERV","Venda de Serviço","SAI"),
            new Modelo.Cadastro.Tupla("VENDASERVIND","Venda de Serviço de Industrialização","SAI"),
            new Modelo.Cadastro.Tupla("COMPRADEV","Devolução de Compra","SAI"),
            new Modelo.Cadastro.Tupla("REMESSAIND","Remessa para Industrialização","SAI"),
            new Modelo.Cadastro.Tupla("REMESSACONSERTO","Remessa para Conserto","SAI"),
            new Modelo.Cadastro.Tupla("RETORNORECEBIND","Devolução de Recebido para Industrialização","SAI"),
            new Modelo.Cadastro.Tupla("RETORNORECEBCONSERTO","Devolução de Recebido para Conserto","SAI"),
            new Modelo.Cadastro.Tupla("REMESSACONSIG","Remessa em Consignação","SAI"),
            new Modelo.Cadastro.Tupla("RETORNORECEBCONSIG","Retorno de Remetido em Consignação","SAI"),
            new Modelo.Cadastro.Tupla("VENDACONSIG","Venda de Remetido em Consignação","SAI"),
            new Modelo.Cadastro.Tupla("BONIFSAIDA","Bonificação, Amostra ou Brinde Saída","SAI"),
            new Modelo.Cadastro.Tupla("ACERTOENTRADA","Acerto de Estoque Entrada","EIN"),
            new Modelo.Cadastro.Tupla("PRODUCAO","Produção","EIN"),
            new Modelo.Cadastro.Tupla("DEVCONSUMO","Devolução de Consumo","EIN"),
            new Modelo.Cadastro.Tupla("CONSUMO","Consumo Próprio","SIN"),
            new Modelo.Cadastro.Tupla("CONSUMOIND","Consumo na Produção","SIN"),
            new Modelo.Cadastro.Tupla("ACERTOSAIDA","Acerto de Estoque Saída","SIN"),
            new Modelo.Cadastro.Tupla("TRANSFSAIDA","Transferência de Saída","STF"),
            new Modelo.Cadastro.Tupla("TRANSFENTRADA","Transferência de Chegada","ETF"),
            new Modelo.Cadastro.Tupla("ENTRADANEUTRA","Entrada Neutra","ENT"),
            new Modelo.Cadastro.Tupla("SAIDANEUTRA","Saída Neutra","SAI"),
        };
    }
}
