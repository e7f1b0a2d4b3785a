/*
 * Builds the visual layout of the nota fiscal entry form in one pass, without loading any rows. It
 * defines the columns of the item grid, the invoice-to-order grid and two tax grids, and it sets
 * the headers of the deductions, lots, serials and financial list views. It also fills every
 * lookup combo from data-access calls. Each combo is bound first, and only then given its default,
 * because SelectedValue and SelectedIndex are resolved against the bound list. Column Name and
 * MappingName values are the keys that cells and bound fields are matched by, so they must agree
 * with whatever later fills these grids.
 */
using DFe.Classes.Flags;
using NFe.Classes;
using NFe.Utils;
using Persistencia;
using Persistencia.Cadastro;
using Servico;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.Input;
using Modelo;
using Modelo.Cadastro;
using NFe.Utils.NFe;
using Servico.Fiscal;
using DFe.Utils;

namespace TortaVio.Movimentacao;
/// <summary>
/// Módulo de entrada de Nota Fiscal.
/// </summary>
public partial class FmMVEntradaXML : Form
{
    /// <summary>
    /// Montagem visual.
    /// </summary>
    private void Montagem()
    {
        // GridItens is a WinForms DataGridView whose columns are created in code, and each Name is
        // the key for Cells[...] lookups, so keep Names unique and unchanged. The first six
        // columns, Item through CESTFornec, are Frozen so the supplier's data stays in view while
        // scrolling right. DataGridView needs frozen columns to form one block on the left, so a
        // new frozen column belongs among these six, not after them.
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Item",
            Name = "Item",
            ValueType = typeof(string),
            Width = 60,
            ReadOnly = true,
            Frozen = true
        });
        // ValueType string keeps the supplier's code as given, leading zeros included, instead of
        // parsing it as a number.
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Cód Fornec",
            Name = "CodFornec",
            ValueType = typeof(string),
            Width = 60,
            ReadOnly = true,
            Frozen = true
        });
        // Widest frozen column. The six frozen widths add up to 60+60+200+70+70+70 = 530 pixels,
        // which is the fixed band to the left of the horizontal scroll.
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Descr do Fornecedor",
            Name = "DescFornec",
            ValueType = typeof(string),
            Width = 200,
            ReadOnly = true,
            Frozen = true
        });
        // The supplier's NCM, EAN/GTIN and CEST are read-only here; the NCM, GTIN and CEST columns
        // at the far right are their editable counterparts.
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "NCM Fornecedor",
            Name = "NCMFornec",
            ValueType = typeof(string),
            Width = 70,
            ReadOnly = true,
            Frozen = true
        });
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "EAN/GTIN Fornecedor",
            Name = "EANGTINFornec",
            ValueType = typeof(string),
            Width = 70,
            ReadOnly = true,
            Frozen = true
        });
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "CEST Fornecedor",
            Name = "CESTFornec",
            ValueType = typeof(string),
            Width = 70,
            ReadOnly = true,
            Frozen = true
        });
        // The columns from here on are not frozen and scroll horizontally; CodInterno and
        // DescInterna show the internal product side of the same row.
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Cód Interno",
            Name = "CodInterno",
            ValueType = typeof(string),
            Width = 60,
            ReadOnly = true
        });
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Descr Interna",
            Name = "DescInterna",
            ValueType = typeof(string),
            Width = 200,
            ReadOnly = true
        });
        // A decimal ValueType lets the grid format and sort these cells as numbers. In GridItens,
        // right alignment is given only to decimal columns.
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Quant Fornec",
            Name = "QuantFornec",
            ValueType = typeof(decimal),
            Width = 80,
            ReadOnly = true,
            DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight }
        });
        // Unit columns are 30 pixels wide, enough only for short unit codes.
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Un. Fornec",
            Name = "UnidadeFornec",
            ValueType = typeof(string),
            Width = 30,
            ReadOnly = true
        });
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Un. Lanç",
            Name = "UnidLancamento",
            ValueType = typeof(string),
            Width = 30,
            ReadOnly = true
        });
        // Proporcao sits between the launch unit and the moved quantity. A row therefore reads
        // from supplier quantity and unit, through the factor, to the quantity moved and the
        // internal unit.
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Proporção",
            Name = "Proporcao",
            ValueType = typeof(decimal),
            Width = 60,
            ReadOnly = true,
            DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight },
        });
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Qte Mov",
            Name = "QteMovimentada",
            ValueType = typeof(decimal),
            Width = 80,
            DefaultCellStyle = {Alignment = DataGridViewContentAlignment.MiddleRight },
            ReadOnly = true
        });
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Un. Interna",
            Name = "UnidInterna",
            ValueType = typeof(string),
            Width = 30,
            ReadOnly = true
        });
        // Supplier unit price, discount and total follow the quantities, and all are read-only.
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Preço Unit Fornec",
            Name = "PrecoUnitFornec",
            ValueType = typeof(decimal),
            Width = 80,
            DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight },
            ReadOnly = true
        });
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Desconto",
            Name = "Desconto",
            ValueType = typeof(decimal),
            Width = 80,
            DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight },
            ReadOnly = true
        });
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Preço Total",
            Name = "PrecoTotal",
            ValueType = typeof(decimal),
            Width = 80,
            DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight },
            ReadOnly = true
        });
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "CFOP",
            Name = "CFOP",
            Width = 60,
            ReadOnly = true
        });
        // Unit price by proportion, placed after CFOP and before the last entry price.
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Preço Unit Prop",
            Name = "PrecoUnitProp",
            ValueType = typeof(decimal),
            Width = 80,
            DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight },
            ReadOnly = true
        });
        // UltPrecoEntrada and the NCM, GTIN, CEST and CCT columns after it are the only GridItens
        // columns without ReadOnly, so at column level they are the cells the user may edit.
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Últ Preço Ent",
            Name = "UltPrecoEntrada",
            ValueType = typeof(decimal),
            Width = 80,
            DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight }
        });
        // NCM, GTIN and CEST have no ValueType, unlike the typed columns before them.
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "NCM",
            Name = "NCM",
            Width = 60
        });
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "GTIN",
            Name = "GTIN",
            Width = 60
        });
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "CEST",
            Name = "CEST",
            Width = 60
        });
        // Last column of GridItens.
        GridItens.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "CCT",
            Name = "CCT",
            Width = 60
        });
        // Reservation days start as the text "0".
        CmDiasReserva.Text = 0.ToString();
        // Items of the functions combo are anonymous objects. Their property names nome and codigo
        // are what DisplayMember and ValueMember refer to below, and a mismatch in spelling or
        // case breaks the binding. The first entry, with code ".", is the caption shown before any
        // function is picked, because a bound ComboBox starts on its first item.
        var tipos = new[] 
        { 
            new { nome = "+ Funções ", codigo = "." }, 
            new { nome = "Cancelar", codigo = "Cancelar" } ,
            new { nome = "Acertar", codigo = "Acertar" }
        };
        // DataSource is assigned before DisplayMember and ValueMember, the same order used for
        // every combo in this method.
        CbFuncoes.DataSource = tipos;
        CbFuncoes.DisplayMember = "nome";
        CbFuncoes.ValueMember = "codigo";
        // Each lookup combo follows one pattern: the DAL returns a DataSet, its first table
        // becomes the DataSource, Nome is displayed and Codigo is the value. Disposing the DataSet
        // afterwards does not clear its tables, so the bound DataTable keeps its rows.
        var dsFilial = FilialDAL.GetCombo();
        CmFilial.DataSource = dsFilial.Tables[0];
        CmFilial.DisplayMember = "Nome";
        CmFilial.ValueMember = "Codigo";
        dsFilial.Dispose();
        var dsVendedores = VendedorDAL.GetCombo();
        CmVendedores.DataSource = dsVendedores.Tables[0];
        CmVendedores.DisplayMember = "Nome";
        CmVendedores.ValueMember = "Codigo";
        dsVendedores.Dispose();
        // The "ENT" argument is also passed to CFOPDAL.GetCombo below, so both lists are requested
        // with the same code.
        var dsOperacao = OperacaoDAL.GetCombo("ENT");
        CmOperacao.DataSource = dsOperacao.Tables[0];
        CmOperacao.DisplayMember = "Nome";
        CmOperacao.ValueMember = "Codigo";
        dsOperacao.Dispose();
        // CbCCT is bound directly to the first table of the returned DataSet. It is the only combo
        // here whose value column is Id rather than Codigo.
        CbCCT.DataSource = CCTDAL.GetCombo().Tables[0];
        CbCCT.DisplayMember = "Nome";
        CbCCT.ValueMember = "Id";
        var dsNatureza = NaturezaDAL.GetCombo();
        CmNatureza.DataSource = dsNatureza.Tables[0];
        CmNatureza.DisplayMember = "Nome";
        CmNatureza.ValueMember = "Codigo";
        dsNatureza.Dispose();
        // Cost centres come from GetArmazenadores rather than from a GetCombo call, but they are
        // read through the same Nome and Codigo columns.
        var dsCCustos = CCustoDAL.GetArmazenadores("");
        CmCCustos.DataSource = dsCCustos.Tables[0];
        CmCCustos.DisplayMember = "Nome";
        CmCCustos.ValueMember = "Codigo";
        dsCCustos.Dispose();
        var dsCFOP = CFOPDAL.GetCombo("ENT", "");
        CmCFOP.DataSource = dsCFOP.Tables[0];
        CmCFOP.DisplayMember = "Nome";
        CmCFOP.ValueMember = "Codigo";
        dsCFOP.Dispose();
        // The unit list is bound only to CmUnidadeLanc.
        var dsUnidade = UnidadeDAL.GetCombo();
        CmUnidadeLanc.DataSource = dsUnidade.Tables[0];
        CmUnidadeLanc.DisplayMember = "Nome";
        CmUnidadeLanc.ValueMember = "Codigo";
        dsUnidade.Dispose();
        // MV.Tipos and MV.Emissoes are bound directly, without a DataSet, and their items are read
        // through members named nome and codigo, like the functions list.
        CmTipoNota.DataSource = MV.Tipos;
        CmTipoNota.DisplayMember = "nome";
        CmTipoNota.ValueMember = "codigo";
        CmTipoEmissao.DataSource = MV.Emissoes;
        CmTipoEmissao.DisplayMember = "nome";
        CmTipoEmissao.ValueMember = "codigo";
        // Defaults start here, after every combo is bound. Set earlier, SelectedValue would have
        // no list to match against. The filial starts on Comum.CodFilial.
        CmFilial.SelectedValue = Comum.CodFilial;
        // Series comes from Generico.SerieNFe and the number starts at "0".
        CmSerie.Text = Generico.SerieNFe;
        CmNumero.Text = "0";
        // Emission and competence use DateTime.Now.Date, which drops the time, so 14:35 on a day
        // becomes 00:00 of that day. The entry date at 282 keeps the full current time.
        CmDataEmissao.Value = DateTime.Now.Date;
        DtCompetencia.Value = DateTime.Now.Date;
        CmDataEntrada.Value = DateTime.Now;
        // Index 0 picks the first item of MV.Tipos. The emission type is chosen by value instead,
        // so "T" must be one of the codigo values in MV.Emissoes for it to be selected.
        CmTipoNota.SelectedIndex = 0;
        CmTipoEmissao.SelectedValue = "T";
        CmFornecedorTexto.Text = "";
        // Expense outside the note starts as the text "0".
        TbDespesaFora.Text = "0";
        // ListView.Clear removes both items and columns, so these headers are rebuilt from
        // nothing. The DataGridView and SfDataGrid columns in this method are appended without any
        // clear.
        CmDeducoes.Clear();
        CmDeducoes.Columns.Add("Deduções e Despesas", 200, HorizontalAlignment.Left);
        CmDeducoes.Columns.Add("Operação", 100, HorizontalAlignment.Left);
        CmDeducoes.Columns.Add("Valor", 100, HorizontalAlignment.Right);
        // Lots list: one row per lot, with item, product, name, lot and a right-aligned quantity,
        // 670 pixels wide in total.
        cmLotes.Clear();
        cmLotes.Columns.Add("Item", 100, HorizontalAlignment.Left);
        cmLotes.Columns.Add("Produto", 120, HorizontalAlignment.Left);
        cmLotes.Columns.Add("Nome", 250, HorizontalAlignment.Left);
        cmLotes.Columns.Add("Lote", 100, HorizontalAlignment.Left);
        cmLotes.Columns.Add("Quantidade", 100, HorizontalAlignment.Right);
        // Serials list: one row per serial, identified by item, product and name.
        cmSeriesProdutos.Clear();
        cmSeriesProdutos.Columns.Add("Item", 100, HorizontalAlignment.Left);
        cmSeriesProdutos.Columns.Add("Produto", 200, HorizontalAlignment.Left);
        cmSeriesProdutos.Columns.Add("Nome", 250, HorizontalAlignment.Left);
        cmSeriesProdutos.Columns.Add("Série", 200, HorizontalAlignment.Left);
        // CmFinanceiro and CmFinanceiroPedido get the same six columns and differ only in the
        // first header, so invoice and order instalments line up column by column.
        CmFinanceiro.Clear();
        CmFinanceiro.Columns.Add("Parcela NF", 100, HorizontalAlignment.Left);
        CmFinanceiro.Columns.Add("Espécie", 100, HorizontalAlignment.Left);
        CmFinanceiro.Columns.Add("Data", 100, HorizontalAlignment.Left);
        CmFinanceiro.Columns.Add("Valor", 100, HorizontalAlignment.Right);
        CmFinanceiro.Columns.Add("Situação", 100, HorizontalAlignment.Left);
        CmFinanceiro.Columns.Add("Motivo", 100, HorizontalAlignment.Left);
        CmFinanceiroPedido.Clear();
        CmFinanceiroPedido.Columns.Add("Parcela Pedido", 100, HorizontalAlignment.Left);
        CmFinanceiroPedido.Columns.Add("Espécie", 100, HorizontalAlignment.Left);
        CmFinanceiroPedido.Columns.Add("Data", 100, HorizontalAlignment.Left);
        CmFinanceiroPedido.Columns.Add("Valor", 100, HorizontalAlignment.Right);
        CmFinanceiroPedido.Columns.Add("Situação", 100, HorizontalAlignment.Left);
        CmFinanceiroPedido.Columns.Add("Motivo", 100, HorizontalAlignment.Left);
        // CmPedidos puts an invoice item (NF columns) next to an order item (Ped columns) in one
        // row. Both halves use the headers Item, Produto, Nome, Quantidade, Unid and Preço, so
        // only the NF or Ped prefix of the Name tells them apart in code.
        CmPedidos.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Item",
            Name = "NFItem",
            ValueType = typeof(string),
            Width = 60,
            ReadOnly = true
        });
        CmPedidos.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Produto",
            Name = "NFProduto",
            ValueType = typeof(string),
            Width = 90,
            ReadOnly = true
        });
        CmPedidos.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Nome",
            Name = "NFNome",
            ValueType = typeof(string),
            Width = 200,
            ReadOnly = true
        });
        CmPedidos.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Quantidade",
            Name = "NFQuantidade",
            ValueType = typeof(decimal),
            Width = 90,
            DefaultCellStyle = {Alignment = DataGridViewContentAlignment.MiddleRight },
            ReadOnly = true
        });
        CmPedidos.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Unid",
            Name = "NFUnidade",
            ValueType = typeof(string),
            Width = 60,
            ReadOnly = true
        });
        CmPedidos.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Preço",
            Name = "NFPreco",
            ValueType = typeof(decimal),
            Width = 90,
            DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight },
            ReadOnly = true
        });
        // Pedido holds the order number as text but is right-aligned like the numeric columns.
        CmPedidos.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Pedido",
            Name = "Pedido",
            ValueType = typeof(string),
            Width = 60,
            ReadOnly = true,
            DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight }
        });
        CmPedidos.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Item",
            Name = "PedItem",
            ValueType = typeof(string),
            Width = 60,
            ReadOnly = true
        });
        CmPedidos.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Produto",
            Name = "PedProduto",
            ValueType = typeof(string),
            Width = 90,
            ReadOnly = true
        });
        CmPedidos.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Nome",
            Name = "PedNome",
            ValueType = typeof(string),
            Width = 200,
            ReadOnly = true
        });
        CmPedidos.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Quantidade",
            Name = "PedQuantidade",
            ValueType = typeof(decimal),
            Width = 90,
            DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight },
            ReadOnly = true
        });
        CmPedidos.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Unid",
            Name = "PedUnidade",
            ValueType = typeof(string),
            Width = 60,
            ReadOnly = true
        });
        CmPedidos.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Preço",
            Name = "PedPreco",
            ValueType = typeof(decimal),
            Width = 90,
            DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight },
            ReadOnly = true
        });
        // PitSeq is only 5 pixels wide, so it is nearly hidden while still carrying its value in
        // each row.
        CmPedidos.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Seq",
            Name = "PitSeq",
            ValueType = typeof(string),
            Width = 5,
            ReadOnly = true
        });
        // GridImpostos is a Syncfusion SfDataGrid: each MappingName must equal a property or
        // column name of the bound data. Format N2 shows two decimals, so 1234.5 appears as
        // 1,234.50 under an en-US culture. CodImposto and CodRegra are the only columns with
        // editing turned off; the other thirteen allow it.
        GridImpostos.Columns.Add(new GridTextColumn { MappingName = "CodImposto", HeaderText = "Imposto", Width = 80, AllowEditing = false });
        // AllowFocus is set explicitly only on Base, Alíquota and Valor.
        GridImpostos.Columns.Add(new GridNumericColumn { MappingName = "VrBase", HeaderText = "Base", Width = 100, AllowEditing = true, AllowFocus = true , Format = "N2"});
        GridImpostos.Columns.Add(new GridNumericColumn { MappingName = "Aliquota", HeaderText = "Alíquota", Width = 80, AllowEditing = true, AllowFocus = true, Format = "N2" });
        GridImpostos.Columns.Add(new GridNumericColumn { MappingName = "Valor", HeaderText = "Valor", Width = 100, AllowEditing = true, AllowFocus = true , Format = "N2"});
        // Reduction is given both as a percentage and as an amount, and MVA likewise as a
        // percentage and as the added amount.
        GridImpostos.Columns.Add(new GridNumericColumn { MappingName = "PercReducao", HeaderText = "% Reduz", Width = 80, AllowEditing = true, Format = "N2" });
        GridImpostos.Columns.Add(new GridNumericColumn { MappingName = "VrRedBase", HeaderText = "$ Reduz", Width = 80, AllowEditing = true, Format = "N2" });
        GridImpostos.Columns.Add(new GridNumericColumn { MappingName = "MVA", HeaderText = "% MVA", Width = 80, AllowEditing = true, Format = "N2" });
        GridImpostos.Columns.Add(new GridNumericColumn { MappingName = "VrAgregado", HeaderText = "$ MVA", Width = 100, AllowEditing = true, Format = "N2" });
        // The credit/debit and summing flags are free-text columns, not typed values.
        GridImpostos.Columns.Add(new GridTextColumn { MappingName = "FlagCredDeb", HeaderText = "Déb/Créd/Neutro", Width = 100, AllowEditing = true });
        GridImpostos.Columns.Add(new GridTextColumn { MappingName = "FlagSomaNota", HeaderText = "Soma Nota", Width = 100, AllowEditing = true });
        GridImpostos.Columns.Add(new GridTextColumn { MappingName = "FlagSomaRed", HeaderText = "Soma Red", Width = 100, AllowEditing = true });
        GridImpostos.Columns.Add(new GridTextColumn { MappingName = "CodCFOP", HeaderText = "CFOP", Width = 80, AllowEditing = true });
        GridImpostos.Columns.Add(new GridTextColumn { MappingName = "CodCST", HeaderText = "CST", Width = 80, AllowEditing = true });
        GridImpostos.Columns.Add(new GridTextColumn { MappingName = "CodRegraFiscal", HeaderText = "Esquema", Width = 80, AllowEditing = true });
        GridImpostos.Columns.Add(new GridTextColumn { MappingName = "CodRegra", HeaderText = "Regra", Width = 80, AllowEditing = false });
        // GridImpostosGeral repeats the GridImpostos layout with an extra leading Item column, so
        // each tax row carries the item it belongs to. N0 shows Item with no decimals, so 3.0
        // appears as 3.
        GridImpostosGeral.Columns.Add(new GridNumericColumn { MappingName = "Item", HeaderText = "Item", Width = 60, AllowEditing = true , AllowFocus = true, Format = "N0"});
        GridImpostosGeral.Columns.Add(new GridTextColumn { MappingName = "CodImposto", HeaderText = "Imposto", Width = 80, AllowEditing = false });
        GridImpostosGeral.Columns.Add(new GridNumericColumn { MappingName = "VrBase", HeaderText = "Base", Width = 100, AllowEditing = true, AllowFocus = true, Format = "N2" });
        GridImpostosGeral.Columns.Add(new GridNumericColumn { MappingName = "Aliquota", HeaderText = "Alíquota", Width = 80, AllowEditing = true, AllowFocus = true, Format = "N2" });
        GridImpostosGeral.Columns.Add(new GridNumericColumn { MappingName = "Valor", HeaderText = "Valor", Width = 100, AllowEditing = true, AllowFocus = true, Format = "N2" });
        GridImpostosGeral.Columns.Add(new GridNumericColumn { MappingName = "PercReducao", HeaderText = "% Reduz", Width = 80, AllowEditing = true , Format = "N2"});
        GridImpostosGeral.Columns.Add(new GridNumericColumn { MappingName = "VrRedBase", HeaderText = "$ Reduz", Width = 80, AllowEditing = true, Format = "N2" });
        GridImpostosGeral.Columns.Add(new GridNumericColumn { MappingName = "MVA", HeaderText = "% MVA", Width = 80, AllowEditing = true, Format = "N2" });
        GridImpostosGeral.Columns.Add(new GridNumericColumn { MappingName = "VrAgregado", HeaderText = "$ MVA", Width = 100, AllowEditing = true, Format = "N2" });
        GridImpostosGeral.Columns.Add(new GridTextColumn { MappingName = "FlagCredDeb", HeaderText = "Déb/Créd/Neutro", Width = 100, AllowEditing = true });
        GridImpostosGeral.Columns.Add(new GridTextColumn { MappingName = "FlagSomaNota", HeaderText = "Soma Nota", Width = 100, AllowEditing = true });
        GridImpostosGeral.Columns.Add(new GridTextColumn { MappingName = "FlagSomaRed", HeaderText = "Soma Red", Width = 100, AllowEditing = true });
        GridImpostosGeral.Columns.Add(new GridTextColumn { MappingName = "CodCFOP", HeaderText = "CFOP", Width = 80, AllowEditing = true });
        GridImpostosGeral.Columns.Add(new GridTextColumn { MappingName = "CodCST", HeaderText = "CST", Width = 80, AllowEditing = true });
        GridImpostosGeral.Columns.Add(new GridTextColumn { MappingName = "CodRegraFiscal", HeaderText = "Esquema", Width = 80, AllowEditing = true });
        // As in GridImpostos, CodImposto and CodRegra are read-only. The two grids mirror each
        // other column for column, so a new column added to one belongs in the other too.
        GridImpostosGeral.Columns.Add(new GridTextColumn { MappingName = "CodRegra", HeaderText = "Regra", Width = 80, AllowEditing = false });
    }
}
