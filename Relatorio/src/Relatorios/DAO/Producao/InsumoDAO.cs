/*
 * Flattens a production phase's inputs into report rows, where each row repeats the phase's fields
 * beside one input's fields so a report can group rows by phase. Converte(fase) walks fase.Insumos
 * in order and passes each input, together with the same phase, to the two-argument Converte.
 * Neither method reads the receiving instance's properties, and each returns new objects, so any
 * instance, even an empty one, can act as the converter.
 */
using Modelo;
using Modelo.Cadastro;
using Modelo.Financeiro;
using Modelo.Producao;
using System.Collections.Generic;

namespace Relatorios.DAO.Producao;

public class InsumoDAO
{
    public string? CodigoFase { get; set; }
    public string? NomeFase { get; set; }
    public string? CodigoProdutoFase { get;set; }
    public string? NomeProdutoFase { get; set; }
    public string? QuantidadeProdutoFase { get; set; }
    public string? PorcentagemProdutoFase { get; set; }
    public string? UnidadeProdutoFase { get; set; }
    public string? DescricaoFase { get; set; }
    public string? OrdemProduto { get; set; }
    public string? CodigoProduto { get; set; }
    public string? NomeProduto { get; set; }
    public string? NomeAlternativoProduto { get; set; }
    public string? UnidadeProduto { get; set; }
    public string? LoteProduto { get; set; }
    public decimal EstoqueProduto { get; set; }
    public decimal QuantidadePedida { get; set; }
    public string? OrigemNome { get; set; }
    public decimal PercPerda { get; set; }
    public string? CodCCusto { get; set; }
    public decimal QuantidadeConsumidaReal { get; set; }
    public decimal QuantidadeConsumidaPrevista { get; set; }

    /// <summary>
    /// Input text fields and the phase code are trimmed with no null check, so each of them must be
    /// non-null or Trim throws. Phase name, description and product fields are copied as they are.
    /// </summary>
    public InsumoDAO Converte(PcpOSInsumo insumo, PcpOSFase fase)
    {
        var dao = new InsumoDAO();

        dao.CodigoFase = fase.CodFase.Trim();
        dao.NomeFase = fase.Nome;
        dao.CodigoProdutoFase = fase.Produto.Codigo;
        dao.NomeProdutoFase = fase.Produto.Nome;
        // The percentage column is always blank for rows built here.
        dao.PorcentagemProdutoFase = string.Empty;
        // The phase quantity column is filled from the phase product's balance (Saldo), not from a
        // phase quantity.
        dao.QuantidadeProdutoFase = fase.Produto.Saldo.ToString();
        dao.UnidadeProdutoFase = fase.Produto.Unidade;
        dao.DescricaoFase = fase.Descricao;
        
        dao.OrdemProduto = insumo.Ordem.Trim();
        dao.CodigoProduto = insumo.Produto.Codigo.Trim();
        dao.NomeProduto = insumo.Produto.Nome.Trim();
        dao.UnidadeProduto = insumo.Produto.Unidade.Trim();
        dao.EstoqueProduto = insumo.Produto.Saldo;
        dao.OrigemNome = insumo.OrigemNome.Trim();
        dao.PercPerda = insumo.PercPerda;
        dao.CodCCusto = insumo.CodCCusto.Trim();
        dao.QuantidadeConsumidaReal = insumo.QuantidadeConsumidaReal;
        dao.QuantidadeConsumidaPrevista = insumo.QuantidadeConsumidaPrevista;

        return dao;
    }

    public List<InsumoDAO> Converte(PcpOSFase fase)
    {
        var lista = new List<InsumoDAO>();

        // An empty Insumos gives an empty list. For example, a phase with three inputs gives three
        // rows, all carrying the same phase columns.
        foreach(var insumo in fase.Insumos)
        {
            lista.Add(Converte(insumo, fase));
        }

        return lista;
    }
}
