/*
 * Defines plain data types for tax configuration: Tributacao and TributacaoPDV are Id and Nome
 * pairs, RegraTributacao holds a rule's scoping codes, defaults, decimal values and its Imposto
 * and MVImposto lists, and XY is a string and double pair. RegraTributacao starts fully non-null,
 * with both states "MG", each Lista "*" and Fato "SAI".
 */
using Modelo.Cadastro;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Modelo.Configuracao;

public class Tributacao
{
    public string Id { get; set; } = "";
    public string Nome { get; set; } = "";
}

public class RegraTributacao
{
    public int Id { get; set; } = 0;
    public string Descricao { get; set; } = "";

    public string EstadoOrigem { get; set; } = "MG";
    public string EstadoDestino { get; set; } = "MG";

    public string FilialLista { get; set; } = "*";
    public string CodFilial { get; set; } = "";

    public string CFOPLista { get; set; } = "*";
    public string CodCFOP { get; set; } = "";
    public string CFOPTributavel { get; set; } = "S";

    public string NCMLista { get; set; } = "*";
    public string CodNCM { get; set; } = "";

    public string CestLista { get; set; } = "*";
    public string CodCest { get; set; } = "";

    public string CodClifor { get; set; } = "";
    public string CodProduto { get; set; } = "";

    public string GrupoImpostoLista { get; set; } = "*";

    public string CodMunicipio { get; set; } = "";
    /// <summary>
    /// Read once per instance at construction, in local time rather than UTC.
    /// </summary>
    public DateTime Data { get; set; } = DateTime.Now;

    public string OrigemFiscal { get; set; } = "0";
    public string DestinacaoLista { get; set; } = "*";
    public string Destinacao { get; set; } = "C";

    public string CodGrupoImposto { get; set; } = "";
    public string TipoContribuinte { get; set; } = "1";

    public string Fato { get; set; } = "SAI";

    /// <summary>
    /// Pass-through properties over the zero-initialized fields below, with no validation.
    /// </summary>
    public decimal Valor { get => _valor; set => _valor = value; }
    public decimal Desconto { get => _desconto; set => _desconto = value; }
    public decimal MVA { get => _mva; set => _mva = value; }

    private decimal _valor = 0.00M;
    private decimal _desconto = 0.00M;
    private decimal _mva = 0.00M;

    public List<Imposto> Formulas { get; set; } = new();
    public List<MVImposto> Impostos { get; set; } = new();

}

public class TributacaoPDV
{
    /// <summary>
    /// Under a DataAnnotations validator, Required rejects the initial empty strings, so Id and
    /// Nome must be set; a Nome longer than 20 characters also fails.
    /// </summary>
    [Required]
    public string Id { get; set; } = "";
    [Required]
    [MaxLength(20)]
    public string Nome { get; set; } = "";
}

public class XY
{
    public string X { get; set; } = "";
    public double Y { get; set; } = 0;

    /// <summary>
    /// With no parameterless constructor, both values must be passed when creating an XY.
    /// </summary>
    public XY(string x, double y)
    {
        X = x;
        Y = y;
    }
}
