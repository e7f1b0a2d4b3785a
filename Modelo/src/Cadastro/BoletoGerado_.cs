/*
 * Builds flat, print-ready records for a load. CargaImpressao.Converte walks a
 * Modelo.Comercial.Carga's notes and their items into CargaItemImpressao rows. If that yields
 * nothing, it builds the rows from the load's order lines instead. It then totals note value and
 * counts distinct documents, and copies the transporter and vehicle data. CargaComissaoImpressao
 * takes a finished CargaImpressao and a commission percentage and produces either one summary
 * record or one record per item, so CargaImpressao.Converte has to run first. CargaFiltros carries
 * filter values whose date ranges default to today.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Modelo.Cadastro
{
    /// <summary>
    /// Print record for a load's commission. Most fields start as an empty string, zero or
    /// MinValue, so unset values print blank or zero rather than null.
    /// </summary>
    public class CargaComissaoImpressao
    {
        #region Construtores

        public CargaComissaoImpressao() { }

        #endregion

        #region Propriedades

        public int Id { get; set; } = 0;
        public DateTime Data { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Captured when the instance is constructed, so each record holds its own creation time,
        /// and DataAtualExtenso renders that time.
        /// </summary>
        public DateTime DataAtual { get; set; } = DateTime.Now;
        /// <summary>
        /// Neither conversion method below sets DataInferior or DataSuperior, so they stay at
        /// MinValue unless a caller assigns them.
        /// </summary>
        public DateOnly DataInferior { get; set; } = DateOnly.MinValue;
        public DateOnly DataSuperior { get; set; } = DateOnly.MinValue;
        public string Status { get; set; } = "";
        /// <summary>
        /// None of the Cargas* strings is filled by Converte or ConverteLista; a caller has to set
        /// them.
        /// </summary>
        public string CargasIds { get; set; } = "";
        public string CargasDatas { get; set; } = "";
        public string CargasPesos { get; set; } = "";
        public string CargasVolumes { get; set; } = "";
        public string CargasValorTotais { get; set; } = "";
        /// <summary>
        /// Only ConverteLista fills the Nota* fields, from a single item. Converte leaves them
        /// empty and NotaValor at zero.
        /// </summary>
        public string NotaSerieNumero { get; set; } = string.Empty;
        public string NotaFato { get; set; } = string.Empty;
        public string NotaData { get; set; } = string.Empty;
        public string NotaClifor { get; set; } = string.Empty;

        public string DataAtualExtenso
        {
            get
            {
                // Writing "de" straight into the pattern would let the 'd' be read as a day
                // specifier, so {0} and {1} pass through the date formatting as literal text.
                // Under pt-br, a fifth of March formats as "05 {0} março {1}" followed by the
                // four-digit year.
                string data = this.DataAtual.ToString("dd {0} MMMM {1} yyyy", System.Globalization.CultureInfo.CreateSpecificCulture("pt-br"));
                // Both placeholders are filled with "de", so the example above becomes "05 de
                // março de" plus the year.
                return string.Format(data, "de", "de");
            }
        }

        public string TransportadorCodigo { get; set; } = "";
        public string TransportadorResponsavel { get; set; } = "";
        public string TransportadorNome { get; set; } = "";
        public string TransportadorPlaca { get; set; } = "";
        public string TransportadorCIFFOB { get; set; } = "";
        public string TransportadorTipoVeiculo { get; set; } = "";
        public string TransportadorMarcaVeiculo { get; set; } = "";
        public string TransportadorModeloVeiculo { get; set; } = "";
        public string TransportadorCorVeiculo { get; set; } = "";

        /// <summary>
        /// Converte and ConverteLista copy NumeroTotalDocumentosCarga from the source load, where
        /// it is the count of distinct item IDs. NumeroTotalDocumentosCargas is never set here.
        /// </summary>
        public int NumeroTotalDocumentosCarga { get; set; } = 0;
        public int NumeroTotalDocumentosCargas { get; set; } = 0;
        public string Texto { get; set; } = "";

        #region CÁLCULOS

        #region De Carga

        /// <summary>
        /// This and the other decimal properties in this class just read and write a private
        /// backing field, with no validation or rounding.
        /// </summary>
        public decimal Peso
        {
            get { return _Peso; }
            set { _Peso = value; }
        }

        public decimal Volume
        {
            get { return _Volume; }
            set { _Volume = value; }
        }

        public decimal NotaValor
        {
            get { return _NotaValor; }
            set { _NotaValor = value; }
        }

        #endregion

        #region De Transportador

        public decimal TransportadorCubagem
        {
            get { return _TransportadorCubagem; }
            set { _TransportadorCubagem = value; }
        }

        public decimal TransportadorVolumes
        {
            get { return _TransportadorVolumes; }
            set { _TransportadorVolumes = value; }
        }

        public decimal TransportadorPesoSuportado
        {
            get { return _TransportadorPesoSuportado; }
            set { _TransportadorPesoSuportado = value; }
        }

        #endregion

        #region De Comissão

        /// <summary>
        /// Set by both conversion methods to the whole load's commission, already rounded to two
        /// places.
        /// </summary>
        public decimal ValorComissaoCarga
        {
            get { return _ValorComissaoCarga; }
            set { _ValorComissaoCarga = value; }
        }

        public decimal PorcentagemComissaoCarga
        {
            get { return _PorcentagemComissaoCarga; }
            set { _PorcentagemComissaoCarga = value; }
        }

        public decimal ValorTotalCarga
        {
            get { return _ValorTotalCarga; }
            set { _ValorTotalCarga = value; }
        }

        #endregion

        #region Do Resumo

        /// <summary>
        /// ValorTotalComissaoCargas and ValorTotalCargas are not filled by the conversions; a
        /// caller aggregating several loads has to set them.
        /// </summary>
        public decimal ValorTotalComissaoCargas
        {
            get { return _ValorTotalComissaoCargas; }
            set { _ValorTotalComissaoCargas = value; }
        }

        public decimal ValorTotalCargas
        {
            get { return _ValorTotalCargas; }
            set { _ValorTotalCargas = value; }
        }

        #endregion

        #endregion

        #endregion

        #region Atributos Privados

        /// <summary>
        /// All backing fields start at zero, so a record built with the parameterless constructor
        /// reports zero weights and values.
        /// </summary>
        private decimal _Peso = 0;
        private decimal _Volume = 0;
        private decimal _TransportadorCubagem = 0;
        private decimal _TransportadorVolumes = 0;
        private decimal _TransportadorPesoSuportado = 0;
        private decimal _ValorTotalCarga = 0;
        private decimal _ValorComissaoCarga = 0;
        private decimal _PorcentagemComissaoCarga = 0;
        private decimal _ValorTotalComissaoCargas = 0;
        private decimal _ValorTotalCargas = 0;
        private decimal _NotaValor = 0;

        #endregion

        #region Métodos Estáticos

        /// <summary>
        /// Makes one summary record for a load. porcentagemComissao is a whole percent, not a
        /// fraction: 3.5 means 3.5%, so a 1200 load gives 1200 × 3.5 / 100 = 42.00, while passing
        /// 0.035 would give 0.42.
        /// </summary>
        public static CargaComissaoImpressao Converte(CargaImpressao cargaImpressao, decimal porcentagemComissao)
        {
            // Decimal arithmetic keeps the product exact, and only the final value is rounded to
            // two places by Util.Arredondar.
            decimal valorCalculoCarga = Modelo._Util.Util.Arredondar(cargaImpressao.ValorTotalCarga * (porcentagemComissao / 100), 2);

            // Texto is set to an empty string and the Nota* fields keep their defaults, so a
            // summary record never carries per-note data.
            return new CargaComissaoImpressao()
            {
                Id = cargaImpressao.Id,
                Data = cargaImpressao.Data,
                Peso = cargaImpressao.Peso,
                Volume = cargaImpressao.Volume,
                Status = cargaImpressao.Status,

                TransportadorCodigo = cargaImpressao.TransportadorCodigo,
                TransportadorResponsavel = cargaImpressao.TransportadorResponsavel,
                TransportadorNome = cargaImpressao.TransportadorNome,
                TransportadorPlaca = cargaImpressao.TransportadorPlaca,
                TransportadorCIFFOB = cargaImpressao.TransportadorCIFFOB,
                TransportadorTipoVeiculo = cargaImpressao.TransportadorTipoVeiculo,
                TransportadorMarcaVeiculo = cargaImpressao.TransportadorMarcaVeiculo,
                TransportadorModeloVeiculo = cargaImpressao.TransportadorModeloVeiculo,
                TransportadorCorVeiculo = cargaImpressao.TransportadorCorVeiculo,

                TransportadorCubagem = cargaImpressao.TransportadorCubagem,
                TransportadorVolumes = cargaImpressao.TransportadorVolumes,
                TransportadorPesoSuportado = cargaImpressao.TransportadorPesoSuportado,
                ValorTotalCarga = cargaImpressao.ValorTotalCarga,
                PorcentagemComissaoCarga = porcentagemComissao,
                ValorComissaoCarga = valorCalculoCarga,

                NumeroTotalDocumentosCarga = cargaImpressao.NumeroTotalDocumentosCarga,

                Texto = ""
            };
        }

        /// <summary>
        /// Makes one record per entry of ListaItens, and an empty ListaItens yields an empty list.
        /// Every row repeats the load-level data and the same load-level ValorComissaoCarga, not a
        /// share per note, plus the given textoComissao.
        /// </summary>
        public static List<CargaComissaoImpressao> ConverteLista(CargaImpressao cargaImpressao, decimal porcentagemComissao, string textoComissao)
        {
            // The commission depends only on the load total and the percentage, so it is computed
            // once before the loop and shared by every row.
            decimal valorCalculoCarga = Modelo._Util.Util.Arredondar(cargaImpressao.ValorTotalCarga * (porcentagemComissao / 100), 2);

            List<CargaComissaoImpressao> listaCargaComissaoImpressao = new List<CargaComissaoImpressao>();

            for (int i = 0; i < cargaImpressao.ListaItens.Count; i++)
            {
                // Supplies the per-note fields. Its DestinatarioNome becomes NotaClifor and its
                // NotaDataEmissao string becomes NotaData.
                CargaItemImpressao cii = cargaImpressao.ListaItens[i];
                CargaComissaoImpressao c = new CargaComissaoImpressao()
                {
                    Id = cargaImpressao.Id,
                    Data = cargaImpressao.Data,
                    Peso = cargaImpressao.Peso,
                    Volume = cargaImpressao.Volume,
                    Status = cargaImpressao.Status,

                    TransportadorCodigo = cargaImpressao.TransportadorCodigo,
                    TransportadorResponsavel = cargaImpressao.TransportadorResponsavel,
                    TransportadorNome = cargaImpressao.TransportadorNome,
                    TransportadorPlaca = cargaImpressao.TransportadorPlaca,
                    TransportadorCIFFOB = cargaImpressao.TransportadorCIFFOB,
                    TransportadorTipoVeiculo = cargaImpressao.TransportadorTipoVeiculo,
                    TransportadorMarcaVeiculo = cargaImpressao.TransportadorMarcaVeiculo,
                    TransportadorModeloVeiculo = cargaImpressao.TransportadorModeloVeiculo,
                    TransportadorCorVeiculo = cargaImpressao.TransportadorCorVeiculo,

                    TransportadorCubagem = cargaImpressao.TransportadorCubagem,
                    TransportadorVolumes = cargaImpressao.TransportadorVolumes,
                    TransportadorPesoSuportado = cargaImpressao.TransportadorPesoSuportado,
                    ValorTotalCarga = cargaImpressao.ValorTotalCarga,

                    NotaSerieNumero = cii.NotaSerieNumero,
                    NotaFato = cii.NotaFato,
                    NotaClifor = cii.DestinatarioNome,
                    NotaData = cii.NotaDataEmissao,
                    NotaValor = cii.NotaValorTotal,

                    PorcentagemComissaoCarga = porcentagemComissao,
                    ValorComissaoCarga = valorCalculoCarga,

                    NumeroTotalDocumentosCarga = cargaImpressao.NumeroTotalDocumentosCarga,

                    Texto = textoComissao
                };

                listaCargaComissaoImpressao.Add(c);
            }

            return listaCargaComissaoImpressao;
        }

        #endregion
    }

    /// <summary>
    /// Print model of one load. It holds header, transporter and vehicle data plus the item rows it
    /// was built from.
    /// </summary>
    public class CargaImpressao
    {
        #region Construtores

        public CargaImpressao() { }

        #endregion

        #region Propriedades

        public int Id { get; set; } = 0;
        public DateTime Data { get; set; } = DateTime.MinValue;

        public decimal Peso
        {
            get { return _Peso; }
            set { _Peso = value; }
        }

        public decimal Volume
        {
            get { return _Volume; }
            set { _Volume = value; }
        }

        public string Status { get; set; } = "";
        public string Rota { get; set; } = "";

        public string TransportadorCodigo { get; set; } = "";
        public string TransportadorResponsavel { get; set; } = "";
        public string TransportadorNome { get; set; } = "";
        public string TransportadorPlaca { get; set; } = "";
        public string TransportadorCIFFOB { get; set; } = "";
        public string TransportadorTipoVeiculo { get; set; } = "";
        public string TransportadorMarcaVeiculo { get; set; } = "";
        public string TransportadorModeloVeiculo { get; set; } = "";
        public string TransportadorCorVeiculo { get; set; } = "";

        public decimal TransportadorCubagem
        {
            get { return _TransportadorCubagem; }
            set { _TransportadorCubagem = value; }
        }

        public decimal TransportadorVolumes
        {
            get { return _TransportadorVolumes; }
            set { _TransportadorVolumes = value; }
        }

        public decimal TransportadorPesoSuportado
        {
            get { return _TransportadorPesoSuportado; }
            set { _TransportadorPesoSuportado = value; }
        }

        public decimal ValorTotalCarga
        {
            get { return _ValorTotalCarga; }
            set { _ValorTotalCarga = value; }
        }

        public int NumeroTotalDocumentosCarga { get; set; } = 0;
        /// <summary>
        /// Starts as an empty list, so callers can iterate it even on an instance not produced by
        /// Converte.
        /// </summary>
        public List<CargaItemImpressao> ListaItens { get; set; } = new List<CargaItemImpressao>();

        #endregion

        #region Atributos Privados

        private decimal _Peso = 0;
        private decimal _Volume = 0;
        private decimal _TransportadorCubagem = 0;
        private decimal _TransportadorVolumes = 0;
        private decimal _TransportadorPesoSuportado = 0;
        private decimal _ValorTotalCarga = 0;

        #endregion

        #region Métodos Estáticos

        /// <summary>
        /// The three flags are passed unchanged to each CargaItemImpressao.Converte call and do not
        /// affect anything else here.
        /// </summary>
        public static CargaImpressao Converte(
            Modelo.Comercial.Carga carga,
            bool usaEnderecoDeposito = false,
            bool usaNomeExtraSePreenchido = false,
            bool exibirObservacaoItem = false)
        {
            List<CargaItemImpressao> listaCargaItem = new List<CargaItemImpressao>();

            // Produces one row per item of every note on the load, in note order and then item
            // order.
            for (int i = 0; i < carga.CargaNotas.Count; i++)
            {
                MV n = carga.CargaNotas[i].Nota;
                for (int p = 0; p < n.Itens.Count; p++)
                {
                    var item = n.Itens[p];
                    // Finds the order line whose IdPedido string equals the item's SeqPedido as
                    // text and whose PedidoItem.Seq equals SeqPedidoItem. The result is that
                    // order's Id as a string. It becomes "" when there are no order lines, no line
                    // matches, or the match has no Pedido.
                    string CarPedSeq = carga.CargaPedidos != null && carga.CargaPedidos.Count > 0 ? carga.CargaPedidos.FirstOrDefault(x => x.IdPedido == item.SeqPedido.ToString() && x.PedidoItem.Seq == item.SeqPedidoItem)?.Pedido?.Id.ToString() ?? "" : "";
                    // Repeats the same lookup to get the order's Observacao, with "" in the same
                    // cases.
                    string ObsPedido = carga.CargaPedidos != null && carga.CargaPedidos.Count > 0 ? carga.CargaPedidos.FirstOrDefault(x => x.IdPedido == item.SeqPedido.ToString() && x.PedidoItem.Seq == item.SeqPedidoItem)?.Pedido?.Observacao ?? "" : "";

                    // Also passes the note's OrdemEntrega. A null result is skipped, so a note can
                    // contribute fewer rows than it has items.
                    var cargaItemImpressao = CargaItemImpressao.Converte(n, item, carga.CargaNotas[i].OrdemEntrega, CarPedSeq, ObsPedido, usaEnderecoDeposito, usaNomeExtraSePreenchido, exibirObservacaoItem);
                    if (cargaItemImpressao != null)
                        listaCargaItem.Add(cargaItemImpressao);
                }
            }

            // Falls back to building rows from the load's order lines only when the notes produced
            // no rows at all. That happens when there are no notes, when the notes have no items,
            // or when every item conversion returned null.
            if (listaCargaItem.Count == 0)
            {
                for (int p = 0; p < carga.CargaPedidos.Count; p++)
                {
                    Modelo.Comercial.CargaPedido pedido = carga.CargaPedidos[p];
                    var cargaItemImpressao = CargaItemImpressao.Converte(pedido, usaEnderecoDeposito, usaNomeExtraSePreenchido, exibirObservacaoItem);
                    if (cargaItemImpressao != null)
                        listaCargaItem.Add(cargaItemImpressao);
                }
            }

            // Items of the same note share its ID and note total, so grouping on the (ID,
            // NotaValorTotal) pair and taking one row per group counts each note once. For
            // example, note A with three items at 500 and note B with one item at 200 form groups
            // (A,500) and (B,200), giving 700 rather than 1700. If one ID appears with two
            // different totals, both totals are summed.
            decimal valorTotalCarga = listaCargaItem
                .GroupBy(g => new { ID = g.ID, ValorTotal = g.NotaValorTotal })
                .Select(f => f.First())
                .Sum(f => f.NotaValorTotal);

            // Counts the distinct item IDs, so the example above gives 2 documents no matter how
            // many items each note has.
            int numDocCarga = listaCargaItem.DistinctBy(D => D.ID).Count();

            // Peso and Volume come from the load itself, not from the item rows.
            // TransportadorPesoSuportado takes the transporter's PesoLiquido, and
            // TransportadorResponsavel takes the contact on the transporter's secondary supplier
            // data.
            return new CargaImpressao()
            {
                Id = carga.Id,
                Data = carga.Data,
                Peso = carga.Peso,
                Volume = carga.Volume,
                Status = carga.Status,
                Rota = carga.Rota.Nome,

                TransportadorCodigo = carga.Transportadora.Codigo,
                TransportadorResponsavel = carga.Transportadora.Fornecedor.Secundario.Contato,
                TransportadorNome = carga.Transportadora.Nome,
                TransportadorPlaca = carga.Transportadora.Placa,
                TransportadorCIFFOB = carga.Transportadora.Cifob,
                TransportadorTipoVeiculo = carga.Transportadora.TipoVeiculo,
                TransportadorMarcaVeiculo = carga.Transportadora.MarcaVeiculo,
                TransportadorModeloVeiculo = carga.Transportadora.ModeloVeiculo,
                TransportadorCorVeiculo = carga.Transportadora.CorVeiculo,

                TransportadorCubagem = carga.Transportadora.Cubagem,
                TransportadorVolumes = carga.Transportadora.Volumes,
                TransportadorPesoSuportado = carga.Transportadora.PesoLiquido,

                ValorTotalCarga = valorTotalCarga,

                NumeroTotalDocumentosCarga = numDocCarga,
                ListaItens = listaCargaItem
            };
        }

        #endregion
    }

    /// <summary>
    /// Filtros para gerenciamento da carga
    /// </summary>
    public class CargaFiltros
    {
        /// <summary>
        /// Each filter list is held as a single string and defaults to empty.
        /// </summary>
        public string IdLista { get; set; } = string.Empty;
        public string ClienteLista { get; set; } = string.Empty;
        public string FilialLista { get; set; } = string.Empty;
        public string RotaLista { get; set; } = string.Empty;
        public string FormaEntregaLista { get; set; } = string.Empty;
        public string TransportadoraLista { get; set; } = string.Empty;
        /// <summary>
        /// All four bounds default to today's date at midnight, taken when the object is built, so
        /// an untouched filter covers a single day for both issue date and delivery date.
        /// </summary>
        public DateTime DataEmissaoInf { get; set; } = DateTime.Now.Date;
        public DateTime DataEmissaoSup { get; set; } = DateTime.Now.Date;
        public DateTime DataEntregaInf { get; set; } = DateTime.Now.Date;
        public DateTime DataEntregaSup { get; set; } = DateTime.Now.Date;
    }
}
