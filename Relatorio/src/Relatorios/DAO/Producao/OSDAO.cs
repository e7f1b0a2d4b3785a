/*
 * Builds the header of a production-order report. OSDAO.Converte merges the order with an optional
 * lot, quality-control report and form, formats dates as short-date text and replaces missing text
 * with empty strings. It turns each of the report's exams into a row through
 * OSLaudoExamesDAO.Converte. OSLaudoDAO converts a report on its own and does not blank 1900
 * dates. Each single-item converter returns null for null input, while ConverteLista returns an
 * empty list.
 */
namespace Relatorios.DAO.Producao;
using Modelo;
using Modelo.Cadastro;
using Modelo.Producao;
using Relatorios.DAO;
using System.Collections.Generic;
using System.Linq;

public class OSDAO

{
    public string? Nome { get; set; }
    public string? Codigo { get; set; }
    public string? Descricao { get; set; }
    public string? Status { get; set; }
    public decimal Quantidade { get; set; }
    public string? DataPrevistaInicio { get; set; }
    public string? DataPrevistaTermino { get; set; }
    public string? DataInicio { get; set; }
    public string? DataTermino { get; set; }
    public string? ProdutoNome { get; set; }
    public string? ProdutoCodigo { get; set; }
    public string? ProdutoSaldo { get; set; }
    public string? ProdutoUnidade { get; set; }
    public string? Lote { get; set; }

    public string? ElaboradoPor { get; set; }
    public string? ElaboradoData { get; set; }
    public string? RevisadoPor { get; set; }
    public string? RevisadoData { get; set; }
    public string? RevisaoNumero { get; set; }
    public string? AprovadoPor { get; set; }
    public string? AprovadoData { get; set; }
    public string? Texto { get; set; }

    public string? LoteDescricao { get; set; }
    public string? LoteFabricante { get; set; }
    public string? LoteFornecedor { get; set; }
    public string? LoteDataFabricacao { get; set; }
    public string? LoteDataValidade { get; set; }

    public string? LaudoId { get; set; }
    public string? LaudoNumeracao { get; set; }
    public string? LaudoData { get; set; }
    public string? LaudoDataLiberacao { get; set; }
    public string? LaudoDataAnalise { get; set; }
    public string? LaudoDescricao { get; set; }
    public string? LaudoResponsavel { get; set; }
    public string? LaudoAnalista { get; set; }
    public string? LaudoRevisor { get; set; }
    public string? LaudoResultado { get; set; }

    /// <summary>
    /// Starts as an empty list so a report can iterate exams without a null check. Converte also
    /// substitutes an empty list when there are no exams.
    /// </summary>
    public List<OSLaudoExamesDAO> Exames {get;set; } = new List<OSLaudoExamesDAO>();

    /// <summary>
    /// Only os is required. os.Produto is dereferenced without a check, so it must be set. When
    /// lote or formulario is omitted, their columns come out as empty strings. When laudo is
    /// omitted, its text columns stay null, but its dates still come out empty.
    /// </summary>
    public static OSDAO? Converte(PcpOS? os, ProdutoLote? lote = null, PcpCQLaudo? laudo = null, PcpCQFormularios? formulario = null)
    {
        if (os == null)
            return null;

        // Short-date text follows the current culture. Any date whose text contains "1900" is
        // treated as unset and blanked. For example, a DataPrevistaInicio of 1 Jan 1900 becomes
        // "", while 5 Mar 2021 keeps its formatted text.
        string dataPrevistaInicio = os.DataPrevistaInicio.ToShortDateString();
        dataPrevistaInicio = dataPrevistaInicio.Contains("1900") ? "" : dataPrevistaInicio;

        string dataPrevistaTermino = os.DataPrevistaTermino.ToShortDateString();
        dataPrevistaTermino = dataPrevistaTermino.Contains("1900") ? "" : dataPrevistaTermino;

        string dataInicio = os.DataInicio.ToShortDateString();
        dataInicio = dataInicio.Contains("1900") ? "" : dataInicio;

        string dataTermino = os.DataTermino.ToShortDateString();
        dataTermino = dataTermino.Contains("1900") ? "" : dataTermino;
        
        // With no lot, ?. yields null and ?? turns it into "", which passes the 1900 check
        // unchanged. The lot and report dates below follow the same pattern.
        string loteDataFabricacao = lote?.DataFabricacao.ToShortDateString() ?? "";
        loteDataFabricacao = loteDataFabricacao.Contains("1900") ? "" : loteDataFabricacao;

        string loteDataValidade = lote?.DataValidade.ToShortDateString() ?? "";
        loteDataValidade = loteDataValidade.Contains("1900") ? "" : loteDataValidade;

        string laudoData = laudo?.Data.ToShortDateString() ?? "";
        laudoData = laudoData.Contains("1900") ? "" : laudoData;

        string laudoDataLiberacao = laudo?.DataLiberacao.ToShortDateString() ?? "";
        laudoDataLiberacao = laudoDataLiberacao.Contains("1900") ? "" : laudoDataLiberacao;

        string laudoDataAnalise = laudo?.DataAnalise.ToShortDateString() ?? "";
        laudoDataAnalise = laudoDataAnalise.Contains("1900") ? "" : laudoDataAnalise;

        // Codigo joins Id and the trimmed Ordem, so Id 15 with Ordem " 3 " gives "15-3", and a
        // null Ordem gives "15-". Form names are copied untrimmed. Texto is always blank, and the
        // Elaborado/Revisado/Aprovado date columns are not set here, so they stay null. The exam
        // list falls back to empty when either the report or its Exames is null.
        var osDAO = new OSDAO
        {
            Nome = os.Nome?.Trim() ?? "",
            Codigo = $"{os.Id}-{os.Ordem?.Trim() ?? ""}",
            Descricao = os.Descricao?.Trim() ?? "",
            Status = os.Status?.Trim() ?? "",
            Quantidade = os.Quantidade,
            DataPrevistaInicio = dataPrevistaInicio,
            DataPrevistaTermino = dataPrevistaTermino,
            DataInicio = dataInicio,
            DataTermino = dataTermino,
            ProdutoNome = os.Produto.Nome?.Trim() ?? "",
            ProdutoCodigo = os.Produto.Codigo?.Trim() ?? "",
            ProdutoSaldo = os.Produto.Saldo.ToString(),
            ProdutoUnidade = os.Produto.Unidade?.Trim() ?? "",
            Lote = os.CodLote?.Trim() ?? "",
            ElaboradoPor = formulario?.Elaborado ?? "",
            RevisadoPor = formulario?.Revisado ?? "",
            AprovadoPor = formulario?.Aprovado ?? "",
            RevisaoNumero = formulario?.Versao ?? "", 
            Texto = "",
            LoteDescricao = lote?.Descricao ?? "",
            LoteFabricante = lote?.LoteFabricante ?? "",
            LoteFornecedor = lote?.Fornecedor ?? "",
            LoteDataFabricacao = loteDataFabricacao,
            LoteDataValidade = loteDataValidade,
            LaudoId = laudo?.Id.ToString(),
            LaudoNumeracao = laudo?.Numeracao,
            LaudoData = laudoData,
            LaudoDataLiberacao = laudoDataLiberacao,
            LaudoDataAnalise = laudoDataAnalise,
            LaudoDescricao = laudo?.Descricao,
            LaudoResponsavel = laudo?.Responsavel,
            LaudoAnalista = laudo?.Analista,
            LaudoRevisor = laudo?.Revisor,
            LaudoResultado = laudo?.Resultado,
            Exames = laudo?.Exames?.Select(x => OSLaudoExamesDAO.Converte(x)).ToList() ?? new List<OSLaudoExamesDAO>()
        };

        return osDAO;
    }
}

/// <summary>
/// Report-only view of a quality-control report with all fields as text.
/// </summary>
public class OSLaudoDAO 
{
    public string? Id { get; set; }
    public string? Numeracao { get; set; }
    public string? Data { get; set; }
    public string? DataLiberacao { get; set; }
    public string? DataAnalise { get; set; }
    public string? Descricao { get; set; }
    public string? Responsavel { get; set; }
    public string? Analista { get; set; }
    public string? Revisor { get; set; }
    public string? Resultado { get; set; }
    
    /// <summary>
    /// Returns null for a null report. Unlike OSDAO.Converte, dates are formatted without blanking
    /// 1900 placeholders, so an unset date shows as its formatted text.
    /// </summary>
    public static OSLaudoDAO? Converte(PcpCQLaudo? laudoConverter) 
    {
        var dao = new OSLaudoDAO();

        if (laudoConverter == null) return null;

        dao.Id = laudoConverter.Id.ToString();
        dao.Numeracao = laudoConverter.Numeracao;
        dao.Data = laudoConverter.Data.ToShortDateString();
        dao.DataLiberacao = laudoConverter.DataLiberacao.ToShortDateString();
        dao.DataAnalise = laudoConverter.DataAnalise.ToShortDateString();
        dao.Descricao = laudoConverter.Descricao;
        dao.Responsavel = laudoConverter.Responsavel;
        dao.Analista = laudoConverter.Analista;
        dao.Revisor = laudoConverter.Revisor;
        dao.Resultado = laudoConverter.Resultado;

        return dao;
    }
}

/// <summary>
/// One exam row of a quality-control report: analysis, method, specification and result.
/// </summary>
public class OSLaudoExamesDAO
{
    public string? Analise  { get; set; }
    public string? Metodologia  { get; set; }
    public string? Especificacao  { get; set; }
    public string? Resultado  { get; set; }
    
    /// <summary>
    /// Analise is taken from the exam's Descricao, and Resultado from ResultadoDescritivo. A null
    /// exam gives null instead of an empty row.
    /// </summary>
    public static OSLaudoExamesDAO? Converte(PcpCQLaudoExame? laudoExame)
    {
        var dao = new OSLaudoExamesDAO();

        if (laudoExame == null) return null;

        dao.Analise = laudoExame.Descricao;
        dao.Metodologia = laudoExame.Metodologia;
        dao.Resultado = laudoExame.ResultadoDescritivo;
        dao.Especificacao = laudoExame.Especificacao;

        return dao;
    }

    /// <summary>
    /// A null list gives an empty list. Otherwise items are converted in order, one row per item,
    /// and a null item becomes a null entry. OSDAO.Converte builds its exam rows through LINQ and
    /// does not call this method.
    /// </summary>
    public static List<OSLaudoExamesDAO> ConverteLista(List<PcpCQLaudoExame>? listaExamesConverter) 
    {
        var lista = new List<OSLaudoExamesDAO>();

        if (listaExamesConverter == null) 
            return lista;

        foreach (var item in listaExamesConverter)
        {
            lista.Add(Converte(item));
        }

        return lista;
    }
}
