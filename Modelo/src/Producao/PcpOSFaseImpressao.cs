/*
 * Flattens a production phase and its product into one object of plain scalar properties for
 * printing. An explicit cast from PcpOSFase copies each phase field, and each product field under
 * a Produto-prefixed name, trimming strings and turning null strings into empty ones. XMLReport
 * then describes the shape of the result by listing every public property with its type, one
 * Column element per line, so a report layout can be built from the same class that carries the
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Modelo.Producao
{
    /// <summary>
    /// Has no constructor or defaults: every property is null, zero or DateTime.MinValue until the
    /// cast fills it.
    /// </summary>
    public class PcpOSFaseImpressao
    {
        /// <summary>
        /// Phase fields, copied one to one from PcpOSFase; CodFase arrives here as Codigo.
        /// </summary>
        public int Seq { get; set; }
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string Descricao { get; set; }
        public decimal Quantidade { get; set; }
        public decimal QuantidadeProduzida { get; set; }
        public decimal QuantidadeNaoConformidade { get; set; }
        public string MotivoNaoConformidade { get; set; }
        public string Ordem { get; set; }
        public string Status { get; set; }
        public string StatusNome { get; set; }
        public string CodCCusto { get; set; }
        /// <summary>
        /// Actual start and end dates are carried over as stored, so a phase that never started
        /// still shows the 1 January 1900 default set by the PcpOSFase constructor.
        /// </summary>
        public DateTime DataInicio { get; set; }
        public DateTime DataTermino { get; set; }
        public DateTime DataPrevistaInicio { get; set; }
        public DateTime DataPrevistaTermino { get; set; }
        public string Destino { get; set; }
        public string DestinoNome { get; set; }
        /// <summary>
        /// Posicao defaults to ND in PcpOSFase, so a phase left untouched prints ND here.
        /// </summary>
        public string Posicao { get; set; }
        /// <summary>
        /// From here on, each property mirrors a member of the phase's Produto, flattened so the
        /// report needs no nested object. A few take different source names, such as CodFornecedor
        /// for ProdutoFornecedorCodigo and DataUltVenda for ProdutoDataUltimaVenda.
        /// </summary>
        public string ProdutoCodigo { get; set; }
        public string ProdutoCodigoPrincipal { get; set; }
        public string ProdutoNome { get; set; }
        public string ProdutoNomePrincipal { get; set; }
        public string ProdutoNomeExtra { get; set; }
        public string ProdutoUnidade { get; set; }
        public string ProdutoUnidadePrincipal { get; set; }
        public string ProdutoUnidadeNome { get; set; }
        /// <summary>
        /// Money and stock figures are copied as they are, with no rounding.
        /// </summary>
        public decimal ProdutoCusto { get; set; }
        public decimal ProdutoUltPrecoEntrada { get; set; }
        public decimal ProdutoCustoVenda { get; set; }
        public decimal ProdutoXCustoVenda { get; set; }
        public decimal ProdutoCustoMedio { get; set; }
        public decimal ProdutoSaldo { get; set; }
        public decimal ProdutoSaldoTransito { get; set; }
        public decimal ProdutoMinimo { get; set; }
        public string ProdutoFornecedorCodigo { get; set; }
        public string ProdutoFornecedorNome { get; set; }
        public string ProdutoMarcaCodigo { get; set; }
        public int ProdutoPrazoEntrega { get; set; }
        /// <summary>
        /// Weight and volume are copied unchanged, with no unit conversion.
        /// </summary>
        public decimal ProdutoPeso { get; set; }
        public decimal ProdutoVolume { get; set; }
        public decimal ProdutoPesoBruto { get; set; }
        public decimal ProdutoPrecoVenda1 { get; set; }
        public decimal ProdutoPrecoVenda2 { get; set; }
        public decimal ProdutoPrecoVenda3 { get; set; }
        public decimal ProdutoPrecoVenda4 { get; set; }
        public string ProdutoMesmoPrecoNome { get; set; }
        public decimal ProdutoPrecoUnitTab { get; set; }
        public decimal ProdutoPrecoUnitTabMin { get; set; }
        public decimal ProdutoPrecoUnitTabMax { get; set; }
        public string ProdutoCategoriaCodigo { get; set; }
        public string ProdutoCategoriaNome { get; set; }
        public string ProdutoTipo { get; set; }
        public string ProdutoTipoNome { get; set; }
        public string ProdutoNCMCodigo { get; set; }
        public string ProdutoNCMNome { get; set; }
        public string ProdutoOrigemFiscal { get; set; }
        public string ProdutoNaturezaCodigo { get; set; }
        public string ProdutoNaturezaNome { get; set; }
        public string ProdutoEstocavel { get; set; }
        public string ProdutoGrade { get; set; }
        public string ProdutoSerie { get; set; }
        public string ProdutoLote { get; set; }
        public string ProdutoPecas { get; set; }
        public string ProdutoPesavel { get; set; }
        public string ProdutoWMS { get; set; }
        public string ProdutoGuelta { get; set; }
        public string ProdutoCurvaABC { get; set; }
        public string ProdutoStatus { get; set; }
        public string ProdutoStatusNome { get; set; }
        public string ProdutoTexto { get; set; }
        public decimal ProdutoXComissao { get; set; }
        /// <summary>
        /// Product dates keep their full DateTime, time included, with no formatting applied.
        /// </summary>
        public DateTime ProdutoDataUltimaVenda { get; set; }
        public DateTime ProdutoDataUltimaCompra { get; set; }
        public decimal ProdutoMultiplo { get; set; }
        public decimal ProdutoMarkup { get; set; }
        public string ProdutoGrafico { get; set; }
        public DateTime ProdutoDataUltimoPreco { get; set; }
        public string ProdutoGTIN { get; set; }
        public string ProdutoExtIPI { get; set; }
        public string ProdutoIsencaoST { get; set; }
        public string ProdutoOrgaoFiscalizador { get; set; }
        public string ProdutoServicoCodigo { get; set; }
        public string ProdutoEnquadramentoIPICodigo { get; set; }
        public int ProdutoDiasValidade { get; set; }
        public decimal ProdutoMVA { get; set; }
        public decimal ProdutoQuantidadePorEmbalagem { get; set; }
        public string ProdutoCestCodigo { get; set; }

        /// <summary>
        /// Precondition: fase, fase.Produto, fase.Produto.Categoria and fase.Produto.NCM must all
        /// be non-null, because the cast reads through them without checks and a null one raises
        /// NullReferenceException. Since the operator is explicit, callers must write
        /// (PcpOSFaseImpressao)fase, and a list of phases can be converted with Select(f =&gt;
        /// (PcpOSFaseImpressao)f).
        /// </summary>
        public static explicit operator PcpOSFaseImpressao(PcpOSFase fase)
        {
            // Each string goes through ?.Trim() ?? "", so null becomes empty and padding is
            // removed: a Nome of " Envase " prints as "Envase", and a null Descricao prints as an
            // empty string. Numbers, dates and Seq are copied unchanged. ProdutoCategoriaCodigo
            // takes Categoria.Id with no trimming and no null fallback, and
            // ProdutoEnquadramentoIPICodigo is always set to the empty string. Insumos, Operacoes
            // and ListaFaseModelos are not carried over, so the result holds only the phase's own
            // row.
            return new PcpOSFaseImpressao
            {
                Seq = fase.Seq,
                Codigo = fase.CodFase?.Trim() ?? "",
                Nome = fase.Nome?.Trim() ?? "",
                Descricao = fase.Descricao?.Trim() ?? "",
                Quantidade = fase.Quantidade,
                QuantidadeProduzida = fase.QuantidadeProduzida,
                QuantidadeNaoConformidade = fase.QuantidadeNaoConformidade,
                MotivoNaoConformidade = fase.MotivoNaoConformidade?.Trim() ?? "",
                Ordem = fase.Ordem?.Trim() ?? "",
                Status = fase.Status?.Trim() ?? "",
                StatusNome = fase.StatusNome?.Trim() ?? "",
                CodCCusto = fase.CodCCusto?.Trim() ?? "",
                DataInicio = fase.DataInicio,
                DataTermino = fase.DataTermino,
                DataPrevistaInicio = fase.DataPrevistaInicio,
                DataPrevistaTermino = fase.DataPrevistaTermino,
                Destino = fase.Destino?.Trim() ?? "",
                DestinoNome = fase.DestinoNome?.Trim() ?? "",
                Posicao = fase.Posicao?.Trim() ?? "",
                ProdutoCodigo = fase.Produto.Codigo?.Trim() ?? "",
                ProdutoCodigoPrincipal = fase.Produto.CodigoPrincipal?.Trim() ?? "",
                ProdutoNome = fase.Produto.Nome?.Trim() ?? "",
                ProdutoNomePrincipal = fase.Produto.NomePrincipal?.Trim() ?? "",
                ProdutoNomeExtra = fase.Produto.NomeExtra?.Trim() ?? "",
                ProdutoUnidade = fase.Produto.Unidade?.Trim() ?? "",
                ProdutoUnidadePrincipal = fase.Produto.UnidadePrincipal?.Trim() ?? "",
                ProdutoUnidadeNome = fase.Produto.UnidadeNome?.Trim() ?? "",
                ProdutoCusto = fase.Produto.Custo,
                ProdutoUltPrecoEntrada = fase.Produto.UltPrecoEntrada,
                ProdutoCustoVenda = fase.Produto.CustoVenda,
                ProdutoXCustoVenda = fase.Produto.XCustoVenda,
                ProdutoCustoMedio = fase.Produto.CustoMedio,
                ProdutoSaldo = fase.Produto.Saldo,
                ProdutoSaldoTransito = fase.Produto.SaldoTransito,
                ProdutoMinimo = fase.Produto.Minimo,
                ProdutoFornecedorCodigo = fase.Produto.CodFornecedor?.Trim() ?? "",
                ProdutoFornecedorNome = fase.Produto.FornecedorNome?.Trim() ?? "",
                ProdutoMarcaCodigo = fase.Produto.CodMarca?.Trim() ?? "",
                ProdutoPrazoEntrega = fase.Produto.PrazoEntrega,
                ProdutoPeso = fase.Produto.Peso,
                ProdutoVolume = fase.Produto.Volume,
                ProdutoPesoBruto = fase.Produto.PesoBruto,
                ProdutoPrecoVenda1 = fase.Produto.PrecoVenda1,
                ProdutoPrecoVenda2 = fase.Produto.PrecoVenda2,
                ProdutoPrecoVenda3 = fase.Produto.PrecoVenda3,
                ProdutoPrecoVenda4 = fase.Produto.PrecoVenda4,
                ProdutoMesmoPrecoNome = fase.Produto.MesmoPrecoNome?.Trim() ?? "",
                ProdutoPrecoUnitTab = fase.Produto.PrecoUnitTab,
                ProdutoPrecoUnitTabMin = fase.Produto.PrecoUnitTabMin,
                ProdutoPrecoUnitTabMax = fase.Produto.PrecoUnitTabMax,
                ProdutoCategoriaCodigo = fase.Produto.Categoria.Id,
                ProdutoCategoriaNome = fase.Produto.Categoria.Nome?.Trim() ?? "",
                ProdutoTipo = fase.Produto.Tipo?.Trim() ?? "",
                ProdutoTipoNome = fase.Produto.TipoNome?.Trim() ?? "",
                ProdutoNCMCodigo = fase.Produto.NCM.Codigo?.Trim() ?? "",
                ProdutoNCMNome = fase.Produto.NCM.Nome?.Trim() ?? "",
                ProdutoOrigemFiscal = fase.Produto.OrigemFiscal?.Trim() ?? "",
                ProdutoNaturezaCodigo = fase.Produto.Natureza?.Trim() ?? "",
                ProdutoNaturezaNome = fase.Produto.NaturezaNome?.Trim() ?? "",
                ProdutoEstocavel = fase.Produto.Estocavel?.Trim() ?? "",
                ProdutoGrade = fase.Produto.Grade?.Trim() ?? "",
                ProdutoSerie = fase.Produto.Serie?.Trim() ?? "",
                ProdutoLote = fase.Produto.Lote?.Trim() ?? "",
                ProdutoPecas = fase.Produto.Pecas?.Trim() ?? "",
                ProdutoPesavel = fase.Produto.Pesavel?.Trim() ?? "",
                ProdutoWMS = fase.Produto.WMS?.Trim() ?? "",
                ProdutoGuelta = fase.Produto.Guelta?.Trim() ?? "",
                ProdutoCurvaABC = fase.Produto.CurvaABC?.Trim() ?? "",
                ProdutoStatus = fase.Produto.Status?.Trim() ?? "",
                ProdutoStatusNome = fase.Produto.StatusNome?.Trim() ?? "",
                ProdutoTexto = fase.Produto.Texto?.Trim() ?? "",
                ProdutoXComissao = fase.Produto.XComissao,
                ProdutoDataUltimaVenda = fase.Produto.DataUltVenda,
                ProdutoDataUltimaCompra = fase.Produto.DataUltCompra,
                ProdutoMultiplo = fase.Produto.Multiplo,
                ProdutoMarkup = fase.Produto.Markup,
                ProdutoDataUltimoPreco = fase.Produto.DataUltPreco,
                ProdutoGTIN = fase.Produto.GTIN?.Trim() ?? "",
                ProdutoExtIPI = fase.Produto.ExtIPI?.Trim() ?? "",
                ProdutoIsencaoST = fase.Produto.IsencaoST?.Trim() ?? "",
                ProdutoOrgaoFiscalizador = fase.Produto.OrgaoFiscalizador?.Trim() ?? "",
                ProdutoServicoCodigo = fase.Produto.CodServico?.Trim() ?? "",
                ProdutoEnquadramentoIPICodigo = "",
                ProdutoDiasValidade = fase.Produto.DiasValidade,
                ProdutoMVA = fase.Produto.MVA,
                ProdutoQuantidadePorEmbalagem = fase.Produto.QPorEmbalagem,
                ProdutoCestCodigo = fase.Produto.CodCest?.Trim() ?? ""
            };
        }

        /// <summary>
        /// Describes the shape of this class, not its values, so the output is the same for every
        /// instance. Only public properties are listed, so methods such as this one don't appear.
        /// Reflection does not promise an order for GetProperties, so consumers should match
        /// columns by Name rather than by position.
        /// </summary>
        public string XMLReport()
        {
            var items = new List<string>();

            // Obtendo as propriedades deste registro, usando a reflection
            foreach (var prop in this.GetType().GetProperties())
            {
                // For Seq this gives <Column Name="Seq" DataType="System.Int32" />, and for
                // DataInicio the DataType is System.DateTime. Names and type names are inserted
                // without XML escaping; C# identifiers and these type names contain no quote or
                // angle bracket.
                items.Add($"<Column Name=\"{prop.Name}\" DataType=\"{prop.PropertyType.FullName}\" />");
            }

            // Lines are joined with Environment.NewLine, with no root element and no trailing
            // newline, so the result is a fragment that must be placed inside an enclosing element
            // to form a complete XML document.
            return string.Join(Environment.NewLine, items);
        }

    }
}
