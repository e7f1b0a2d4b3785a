/*
 * Carries one flat commission row with no behavior: code and name pairs for client, seller,
 * branch, portfolio and user, invoice totals and adjustment amounts, a Parcela number, invoice
 * identifiers and status text, three dates, the row value and the commission percentage and value.
 * Strings are nullable and start as null, and numeric fields start at zero.
 */
using System;

namespace Modelo.Comissao;

public class ComissaoSimplificada
{
    public string? Numero { get; set; }

    public string? CliforCodigo { get; set; }
    public string? CliforNome { get; set; }

    public string? VendedorCodigo { get; set; }
    public string? VendedorNome { get; set; }
    public string? VendedorNomeReduzido { get; set; }

    public string? FilialCodigo { get; set; }
    public string? FilialNome { get; set; }

    public string? CarteiraCodigo { get; set; }
    public string? CarteiraNome { get; set; }

    public string? UsuarioCodigo { get; set; }
    public string? UsuarioNome { get; set; }

    public decimal NotaValor { get; set; }
    public decimal NotaDespesas { get; set; }
    public decimal NotaDescontos { get; set; }
    public decimal NotaImpostos { get; set; }
    public int NotaParcelas { get; set; }

    public decimal ImpostoSubtrair { get; set; }
    public decimal DescontoSomar { get; set; }
    public decimal AcrescimosSubtrair { get; set; }

    public int Parcela { get; set; }

    public string? NotaId { get; set; }
    public string? NotaSerie { get; set; }
    public string? NotaNumero { get; set; }
    public string? Situacao { get; set; }
    public string? Posicao { get; set; }

    /// <summary>
    /// DataEmissao and DataVencimento are non-nullable, so an unset one holds DateOnly.MinValue;
    /// only DataPagamento can be null.
    /// </summary>
    public DateOnly DataEmissao { get; set; }
    public DateOnly DataVencimento { get; set; }
    public DateOnly? DataPagamento { get; set; }

    public decimal Valor { get; set; }
    public decimal ValorCalculado { get; set; }
    public decimal VrDesconto { get; set; }

    public decimal ComissaoPercentual { get; set; }
    public decimal ComissaoValor { get; set; }
}
