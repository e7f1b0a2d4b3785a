/*
 * Turns an account record into a flat row of display values for a grid. It accepts either
 * ContaImpressao or the richer Conta. Each explicit conversion builds a new instance and copies
 * fields one by one, joining code and name pairs with " - " into single text columns. The Converte
 * overloads only apply those casts. Properties that a conversion does not assign keep their
 * initial values.
 */
using System;

namespace Modelo.Financeiro
{
    public class ContaGrid
    {
        private decimal valor = default(decimal);
        private decimal valorPago = default(decimal);

        /// <summary>
        /// Neither conversion sets this, so every converted row starts unselected.
        /// </summary>
        public bool Selecionado { get; set; } = false;
        public string FilialCodigo { get; set; } = string.Empty;
        public int Conta { get; set; } = 0;
        public string Essencia { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to "1", but both conversions overwrite it.
        /// </summary>
        public string Parcela { get; set; } = "1";
        public string Situacao { get; set; } = string.Empty;
        public string Motivo { get; set; } = string.Empty;
        public string Posicao { get; set; } = string.Empty;
        /// <summary>
        /// Dates default to the moment of construction. Both conversions overwrite all three dates.
        /// </summary>
        public DateTime DataEmissao { get; set; } = DateTime.Now;
        public DateTime DataVencimento { get; set; } = DateTime.Now;
        public DateTime DataPagamento { get; set; } = DateTime.Now;
        public decimal Valor { get => valor; set => valor = value; }
        public decimal ValorPago { get => valorPago; set => valorPago = value; }
        public string Carteira { get; set; } = string.Empty;
        public string CarteiraCodigo { get; set; } = string.Empty;
        public string CarteiraNome { get; set; } = string.Empty;
        public string Sacado { get; set; } = string.Empty;
        public string SacadoCNPJ { get; set; } = string.Empty;
        public string NotaSeq { get; set; } = string.Empty;
        public string NotaSerieNumero { get; set; } = string.Empty;
        public string Especie { get; set; } = string.Empty;
        public string Natureza { get; set; } = string.Empty;
        public string CentroCusto { get; set; } = string.Empty;
        /// <summary>
        /// Unlike the other strings, this has no initial value and no conversion assigns it, so it
        /// stays null on converted rows.
        /// </summary>
        public string VendedorCodigo { get; set; }
        public int Atraso { get; set; } = 0;
        public int Prazo { get; set; } = 0;

        public ContaGrid()
        {
        }


        /// <summary>
        /// Forwards to the explicit operator. A null argument throws NullReferenceException when
        /// the operator reads its members.
        /// </summary>
        public static ContaGrid Converte(ContaImpressao v)
        {
            return (ContaGrid)v;
        }
        public static ContaGrid Converte(Conta v)
        {
            return (ContaGrid)v;
        }

        public static explicit operator ContaGrid(ContaImpressao v)
        {
            ContaGrid ret = new ContaGrid();
            ret.FilialCodigo = v.EmissorCodigo;
            ret.Conta = v.Numero;
            // Serie and number are joined into one column, so serie 1 and number 250 give "1 -
            // 250".
            ret.NotaSerieNumero = $"{v.MVSerie} - {v.MVNumero}";
            ret.NotaSeq = v.MVSeq.ToString();
            ret.DataEmissao = v.DataEmissao;
            ret.DataVencimento = v.DataVencimento;
            ret.DataPagamento = v.DataPagamento;
            ret.Parcela = v.Parcela;
            ret.Situacao = v.Situacao;
            ret.Essencia = v.Essencia;
            ret.Motivo = v.Motivo;
            ret.Posicao = v.Posicao;
            ret.SacadoCNPJ = v.SacadoCNPJ;
            // String concatenation turns a null part into empty text, so a missing code still
            // yields " - Nome".
            ret.Sacado = v.SacadoCodigo + " - " + v.SacadoNome;
            ret.CarteiraCodigo = v.CarteiraCodigo;
            ret.CarteiraNome = v.CarteiraNome;
            ret.Especie = v.EspecieCodigo + " - " + v.EspecieNome;
            ret.Natureza = v.NaturezaCodigo + " - " + v.NaturezaNome;
            ret.CentroCusto = v.CentroCustoCodigo + " - " + v.CentroCustoNome;
            ret.Valor = v.Valor;
            ret.ValorPago = v.ValorPago;
            ret.Atraso = v.Atraso;
            ret.Prazo = v.Prazo;
            // Repeats CarteiraCodigo and CarteiraNome as one joined string for display.
            ret.Carteira = v.CarteiraCodigo + " - " + v.CarteiraNome;
            return ret;
        }
        public static explicit operator ContaGrid(Conta v)
        {
            ContaGrid ret = new ContaGrid();
            // This source reaches through Filial, Clifor, Especie, Natureza and CCusto. Any of
            // these that is null throws NullReferenceException here.
            ret.FilialCodigo = v.Filial.Codigo;
            ret.Conta = v.Numero;
            ret.NotaSerieNumero = $"{v.MVSerie} - {v.MVNumero}";
            ret.NotaSeq = v.SeqMV.ToString();
            ret.DataEmissao = v.DataEmissao;
            ret.DataVencimento = v.DataVencimento;
            ret.DataPagamento = v.DataPagamento;
            // Conta's Parcela goes through ToString, while ContaImpressao supplies Parcela already
            // in the target form.
            ret.Parcela = v.Parcela.ToString();
            ret.Situacao = v.Situacao;
            ret.Essencia = v.Essencia;
            ret.Motivo = v.Motivo;
            ret.Posicao = v.Posicao;
            ret.SacadoCNPJ = v.Clifor.CNPJ;
            ret.Sacado = v.Clifor.Codigo + " - " + v.Clifor.Nome;
            ret.CarteiraCodigo = v.CodCarteira;
            ret.CarteiraNome = v.CarteiraNome;
            ret.Especie = v.Especie.Codigo + " - " + v.Especie.Nome;
            // Natureza is labelled by its Id, where the other pairs use a Codigo.
            ret.Natureza = v.Natureza.Id + " - " + v.Natureza.Nome;
            ret.CentroCusto = v.CCusto.Codigo + " - " + v.CCusto.Nome;
            ret.Valor = v.Valor;
            // The paid amount comes from VrPago on this source type.
            ret.ValorPago = v.VrPago;
            ret.Atraso = v.Atraso;
            ret.Prazo = v.Prazo;
            ret.Carteira = v.CodCarteira + " - " + v.CarteiraNome;
            return ret;
        }
    }
}
