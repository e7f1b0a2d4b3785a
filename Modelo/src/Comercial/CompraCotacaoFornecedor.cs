/*
 * A supplier's entry in a purchase quotation, holding identification, tax ids, contact, address,
 * payment condition code and freight value. Tipo starts as "P", one of the two codes listed in the
 * static Tipos table, where each code also serves as its own display text. CodCPG starts as
 * Cadastro.Generico.CPG, read when each instance is constructed. Frete starts at zero.
 */
namespace Modelo.Comercial {
    public class CompraCotacaoFornecedor {
        public string CodFornecedor { get; set; } = "";
        public string Tipo { get; set; } = "P";
        public string Nome { get; set; } = "";
        public string CNPJ { get; set; } = "";
        public string IE { get; set; } = "";
        public string Contato { get; set; } = "";
        public string Telefone { get; set; } = "";
        public string EMail { get; set; } = "";
        public string Endereco { get; set; } = "";
        public string Numero { get; set; } = "";
        public string Bairro { get; set; } = "";
        public string Cidade { get; set; } = "";
        public string Estado { get; set; } = "";
        public string Pais { get; set; } = "";
        public string Cep { get; set; } = "";
        public string CodCPG { get; set; } = Cadastro.Generico.CPG;
        public decimal Frete { get; set; } = decimal.Zero;

        public static Cadastro.Tupla[] Tipos = { new("F", "F"), new("P", "P") };
    }
}
