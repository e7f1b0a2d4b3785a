/*
 * Models a cash entry, such as a withdrawal or deposit on a cash account, plus two flat print
 * shapes built from it. CaixaLancamento carries the entry with its cash account, species, nature,
 * cost center and origin, and it has code tables for fact and origin.
 * CaixaLancamentoReciboImpressao.Converte merges an entry with a client and an order to fill a
 * receipt, including the value written out in words. CaixaLancamentoImpressao is a flat row of
 * text and date fields for listing entries, with no conversion code of its own.
 */
using Modelo.Cadastro;
using System;
using System.Collections.Generic;

namespace Modelo.Financeiro
{
    public class CaixaLancamento
    {
        public int Id { get; set; } = 0;
        /// <summary>
        /// DateTime.Now.Date is evaluated when each instance is created, so every date default is
        /// midnight of the creation day.
        /// </summary>
        public DateTime Data { get; set; } = DateTime.Now.Date;
        /// <summary>
        /// The default "SAQ" matches FatoNome "Saque" in Fatos. Changing one without the other
        /// leaves the code and name out of step.
        /// </summary>
        public string Fato { get; set; } = "SAQ";
        public string FatoNome { get; set; } = "Saque";
        public Caixa Caixa { get; set; } = new Modelo.Financeiro.Caixa();
        public decimal Valor { get; set; } = 0;
        public string Historico { get; set; } = "";
        public DateTime DataDoc { get; set; } = DateTime.Now.Date;
        public DateTime DataCompetencia { get; set; } = DateTime.Now.Date;
        public DateTime DataBatimento { get; set; } = DateTime.Now.Date;
        public DateTime DataCompensacao { get; set; } = DateTime.Now.Date;
        public string Documento { get; set; } = "";
        public Modelo.Cadastro.Especie Especie { get; set; } = new Modelo.Cadastro.Especie();
        public string CodEspecie { get; set; } = Generico.Especie;
        public string EspecieNome { get; set; } = Generico.Especie;
        public string Tic { get; set; } = "";
        public string CodNatureza { get; set; } = Generico.Natureza;
        public string NaturezaNome { get; set; } = Generico.Natureza;
        /// <summary>
        /// The default "MANUAL" is the first code in Origens. SeqOrigem 0 goes with it when there
        /// is no source document.
        /// </summary>
        public string CodOrigem { get; set; } = "MANUAL";
        public int SeqOrigem { get; set; } = 0;
        public int IdPedido { get; set; } = 0;
        public string CodCCusto { get; set; } = Generico.CCusto;
        public string CCustoNome { get; set; } = Generico.CCusto;
        public string CodClifor { get; set; } = "";
        public string CodUsuario { get; set; } = Comum.CodUsuario;

        /// <summary>
        /// Contas is a public field, unlike the surrounding properties, and holds a list of
        /// accounts. Conta below holds a single account.
        /// </summary>
        public List<Conta> Contas = new();

        public Conta Conta { get; set; } = new Conta();

        public CaixaLancamento() { }

        public static Modelo.Cadastro.Tupla[] Fatos = new Modelo.Cadastro.Tupla[]
        {
                new ("SAQ", "Saque"),
                new ("DEP", "Depósito"),
        };

        public static Modelo.Cadastro.Tupla[] Origens = new Modelo.Cadastro.Tupla[]
        {
                new ("MANUAL", "Manual"),
                new ("CPAGAR", "C Pagar"),
                new ("CRECEBER", "C Receber"),
                new ("RPA", "RPA"),
                new ("ADIANT", "Adiantamento")
        };
    }

    public class CaixaLancamentoReciboImpressao
    {
        public int Id { get; set; } = 0;
        public DateTime Data { get; set; } = DateTime.Now.Date;
        public string CaixaCodigo { get; set; } = Generico.ContaCaixa;
        public string CaixaNome { get; set; } = "";
        public decimal Valor { get; set; } = 0;
        public string ValorPorExtenso { get; set; } = "";
        public string Historico { get; set; } = "";
        public string EspecieCodigo { get; set; } = Generico.Especie;
        public string EspecieNome { get; set; } = Generico.Especie;
        public string Tic { get; set; } = "";
        public int IdPedido { get; set; } = 0;
        public string CliforCodigo { get; set; } = "";
        public string CliforNome { get; set; } = "";
        public string CliforCNPJ { get; set; } = "";
        public string FilialCodigo { get; set; } = "";
        public string FilialNome { get; set; } = "";
        public string FilialCNPJ { get; set; } = "";
        public string FilialCidade { get; set; } = "";
        public string UsuarioCodigo { get; set; } = Comum.CodUsuario;

        /// <summary>
        /// Returns null when the client or the order is missing, so callers must check the result.
        /// caixaLancamento itself is not checked. The filial data comes from the order, not from
        /// the cash entry. The order's Filial and its Endereco are dereferenced without checks.
        /// </summary>
        public static CaixaLancamentoReciboImpressao Converte(CaixaLancamento caixaLancamento, Cadastro.CliFor cliente, Cadastro.Pedido pedido)
        {
            if (cliente == null || pedido == null)  
                return null;
            CaixaLancamentoReciboImpressao caixaLancamentoRecibo = new CaixaLancamentoReciboImpressao();
            caixaLancamentoRecibo.Id = caixaLancamento.Id;
            caixaLancamentoRecibo.Data = caixaLancamento.Data;
            caixaLancamentoRecibo.CaixaCodigo = caixaLancamento.Caixa.Codigo;
            caixaLancamentoRecibo.CaixaNome = caixaLancamento.Caixa.Nome;
            caixaLancamentoRecibo.Historico = caixaLancamento.Historico;
            caixaLancamentoRecibo.EspecieCodigo = caixaLancamento.CodEspecie;
            caixaLancamentoRecibo.EspecieNome = caixaLancamento.EspecieNome;
            caixaLancamentoRecibo.Tic = caixaLancamento.Tic;
            caixaLancamentoRecibo.IdPedido = caixaLancamento.IdPedido;
            caixaLancamentoRecibo.CliforCodigo = cliente.Codigo;
            caixaLancamentoRecibo.CliforNome = cliente.Nome;
            caixaLancamentoRecibo.CliforCNPJ = cliente.CNPJ;
            caixaLancamentoRecibo.FilialCodigo = pedido.Filial.Codigo;
            // The filial name is built as the fiscal name, then " - ", then the short name.
            caixaLancamentoRecibo.FilialNome = pedido.Filial.RazaoFiscal + " - " + pedido.Filial.Nome;
            caixaLancamentoRecibo.FilialCNPJ = pedido.Filial.CNPJ;
            caixaLancamentoRecibo.FilialCidade = pedido.Filial.Endereco.Cidade;
            caixaLancamentoRecibo.UsuarioCodigo = caixaLancamento.CodUsuario;
            caixaLancamentoRecibo.Valor = caixaLancamento.Valor;
            // The words text is produced by the shared money-to-words helper from the same Valor
            // copied just above, so both always describe one amount.
            caixaLancamentoRecibo.ValorPorExtenso = Modelo._Util.Util.ConverteMoedaParaExtenso(caixaLancamento.Valor);
            return caixaLancamentoRecibo;
        }

        public CaixaLancamentoReciboImpressao() { }

    }

    /// <summary>
    /// Holds one entry as print-ready text. ContaNumero and Parcela are strings here, even though
    /// they are numbers elsewhere.
    /// </summary>
    public class CaixaLancamentoImpressao
    {

        public DateTime Data { get; set; } = DateTime.Now.Date;
        public int Numero { get; set; } = 0;
        public string SeqNota { get; set; } = "";
        public string NotaSerie { get; set; } = "";
        public string NotaNumero { get; set; } = "";
        /// <summary>
        /// These defaults repeat the withdrawal pair used by CaixaLancamento.
        /// </summary>
        public string Fato { get; set; } = "SAQ";
        public string FatoNome { get; set; } = "Saque";
        public string CaixaCodigo { get; set; } = Generico.ContaCaixa;
        public string CaixaNome { get; set; } = "";
        public decimal Valor { get; set; } = 0;
        public string Historico { get; set; } = "";
        public string ContaNumero { get; set; } = "";
        public string ContaTexto { get; set; } = "";
        public string CodigoFilial { get; set; } = "";
        public string Parcela { get; set; } = "";
        public DateTime DataDoc { get; set; } = DateTime.Now.Date;
        public DateTime DataBatimento { get; set; } = DateTime.Now.Date;
        public DateTime DataCompensacao { get; set; } = DateTime.Now.Date;
        public DateTime DataCompetencia { get; set; } = DateTime.Now.Date;
        public string Documento { get; set; } = "";
        public string EspecieCodigo { get; set; } = "";
        public string EspecieNome { get; set; } = "";
        public string Tic { get; set; } = "";
        public string NaturezaCodigo { get; set; } = "";
        public string NaturezaNome { get; set; } = "";
        public string CodOrigem { get; set; } = "";
        public int SeqOrigem { get; set; } = 0;
        public string CentroCustoCodigo { get; set; } = "";
        public string CentroCustoNome { get; set; } = "";
        public string Usuario { get; set; } = "";

        public CaixaLancamentoImpressao() { }

    }
}
