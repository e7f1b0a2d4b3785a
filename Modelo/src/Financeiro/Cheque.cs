/*
 * Models a cheque with its bank data, value, issuer, status and the cash account that holds it,
 * plus a list of occurrences recorded against it. The static tables map the ownership and status
 * codes to their display names. ChequeOcorrencia records each event through its own number, cash
 * entry and cheque numbers, with its date kept as text.
 */
using Modelo.Cadastro;
using System;
namespace Modelo.Financeiro
{
    public class Cheque
    {
        public int Id { get; set; } = 0;
        public string CodBanco { get; set; } = "";
        public string BancoNome { get; set; } = "";
        public string Agencia { get; set; } = "";
        public string Conta { get; set; } = "";
        public string Numeracao { get; set; } = "";
        public decimal Valor { get; set; } = 0;
        public string Emitente { get; set; } = "";
        public string CNPJ { get; set; } = "";
        public string Documento { get; set; } = "";
        public string Telefone { get; set; } = "";
        public DateTime BomPara { get; set; } = DateTime.Now.Date;
        /// <summary>
        /// The default status "A" matches StatusNome "Em Mãos" in Statuss, so the two should be
        /// changed together.
        /// </summary>
        public string Status { get; set; } = "A";
        public string StatusNome { get; set; } = "Em Mãos";
        /// <summary>
        /// "T" marks a third-party cheque in Propriedades, so new cheques default to third-party.
        /// </summary>
        public string Propriedade { get; set; } = "T";
        public string CodCaixa { get; set; } = Generico.ContaCaixa;
        public string CaixaNome { get; set; } = "";
        public string Observacao { get; set; } = "";
        public string Marcado { get; set; } = "N";
        public int NumConta { get; set; } = 0;
        public int SeqNota { get; set; } = 0;

        /// <summary>
        /// A public field, initialized empty, so it is never null after construction.
        /// </summary>
        public System.Collections.Generic.List<ChequeOcorrencia> Ocorrencias = new();

        public Cheque() { }

        public static Modelo.Cadastro.Tupla[] Propriedades = new Modelo.Cadastro.Tupla[]{
                new ("P", "Próprio"),
                new ("T", "De Terceiros"),
        };

        public static Modelo.Cadastro.Tupla[] Statuss = new Modelo.Cadastro.Tupla[]{
                new ("A", "Em Mãos"),
                new ("X", "Cancelado"),
                new ("L", "Com Terceiros"),
                new ("C", "Compensado"),
        };
    }

    public class ChequeOcorrencia
    {
        public int Numero { get; set; } = 0;
        public int NumCaixaLancamento { get; set; } = 0;
        public int NumCheque { get; set; } = 0;
        public string Alinea { get; set; } = "";
        public string Caixa { get; set; } = "";
        public string Referencia { get; set; } = "";
        public string Historico { get; set; } = "";
        public string Fato { get; set; } = "";
        /// <summary>
        /// The date is stored as a string, so any parsing or formatting happens outside this class.
        /// </summary>
        public string Data { get; set; } = "";

        public ChequeOcorrencia() { }

    }
}
