
/*
 * Product as held by a third party: the client with contact, phone and city, that party's own
 * product code, unit and proportion, and decimal amounts for saldo, consigned, minimum, own and
 * third-party stock plus a default IPI. Each of those decimals is a property over a private field,
 * and every one starts at zero; Proporcao, a plain property, starts at 1.
 */
namespace Modelo.Cadastro
{

    public class ProdutoTerceiro
    {
        
        public string CodProduto { get; set; } = "";
        decimal saldo = 0;
        public string Nome { get; set; } = "";
        public string CodClifor { get; set; } = "";
        public string NomeClifor { get; set; } = "";
        public string ContatoClifor { get; set; } = "";
        public string TelefoneClifor { get; set; } = "";
        public string CidadeClifor { get; set; } = "";
        public string CodProdutoTerceiro { get; set; } = "";
        decimal saldoConsignado = 0;
        decimal qMinima = 0;
        public string Unidade { get; set; } = "";
        public decimal Proporcao { get; set; } = 1;
        decimal iPIPadrao = 0;
        decimal saldoProprio = 0;
        decimal saldoTerceiro = 0;

        public decimal Saldo { get => saldo; set => saldo = value; }
        public decimal SaldoConsignado { get => saldoConsignado; set => saldoConsignado = value; }
        public decimal QMinima { get => qMinima; set => qMinima = value; }
        public decimal IPIPadrao { get => iPIPadrao; set => iPIPadrao = value; }
        public decimal SaldoProprio { get => saldoProprio; set => saldoProprio = value; }
        public decimal SaldoTerceiro { get => saldoTerceiro; set => saldoTerceiro = value; }
        
    }
}
