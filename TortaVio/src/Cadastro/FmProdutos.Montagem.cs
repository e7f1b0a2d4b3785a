/*
 * Defines the columns of the product form's grids in code and does nothing else: standard WinForms
 * DataGridViews get columns keyed by Name, and Syncfusion SfDataGrids get columns keyed by
 * MappingName, which ties each column to the property of that name on the bound row objects.
 * Columns.Add appends, so the add order sets each column's index and display order, and running
 * Montagem again would append a second set. Data should be bound only after this runs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using NFe.Utils;
using Modelo;

using NFe.Classes;
using Syncfusion.Windows.Forms.Tools;
using FastReport;
using Persistencia;
using Syncfusion.WinForms.DataGrid;
using NFe.Classes.Informacoes.Pagamento;
using Syncfusion.Windows.Forms;
using KeyEventArgs = System.Windows.Forms.KeyEventArgs;

namespace TortaVio.Cadastro
{
    public partial class FmProdutos : System.Windows.Forms.Form
    {
        /// <summary>
        /// Montagem works through the grids in turn and only sets up layout: header text, width,
        /// value type, alignment, input limits and editability. It loads no rows and reads no data,
        /// so every grid is still empty when it returns.
        /// </summary>
        private void Montagem()
        {
            // Grid Códigos
            GridCodigos.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Id", Name = "Codigo", ValueType = typeof(string), Width=100});
            GridCodigos.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Nome ", Name = "Nome", ValueType = typeof(string), Width = 350 });
            // Tipo and Unidade get no ValueType, unlike the columns around them. So no declared
            // type is used to parse what the user types into these cells.
            GridCodigos.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Tipo", Name = "Tipo", Width = 120 });
            GridCodigos.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Unidade", Name = "Unidade", Width = 100 });
            // With ValueType set to decimal, edited text is parsed as a decimal when the cell is
            // committed. Input that cannot be parsed raises the grid's DataError event instead of
            // being stored. The header reads Multiplicador, but the column is addressed by the
            // Name Proporcao.
            GridCodigos.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Multiplicador", Name = "Proporcao", ValueType = typeof(decimal), Width = 100, DefaultCellStyle = { Alignment=DataGridViewContentAlignment.MiddleRight} });
            // These check boxes store the strings "S" and "N" instead of booleans. A cell holding
            // "S" shows as checked. Ticking a box writes "S" and unticking it writes "N", so code
            // that reads or fills these cells must use the same pair of values.
            GridCodigos.Columns.Add(new DataGridViewCheckBoxColumn() { HeaderText = "PDV?", Name = "PDV", TrueValue="S", FalseValue="N", Width = 50});
            GridCodigos.Columns.Add(new DataGridViewCheckBoxColumn() { HeaderText = "Mobile?", Name = "Palm", TrueValue = "S", FalseValue = "N", Width = 50 });
            GridCodigos.Columns.Add(new DataGridViewCheckBoxColumn() { HeaderText = "EComm?", Name = "EComm", TrueValue = "S", FalseValue = "N", Width = 60});
            // Altura, Largura and Profundidade are editable decimal columns. They use the same
            // right alignment as the other numeric columns so that the digits line up.
            GridCodigos.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Altura", Name = "Altura", ValueType = typeof(decimal), Width = 70, DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight } });
            GridCodigos.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Largura", Name = "Largura", ValueType = typeof(decimal), Width = 70, DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight } });
            GridCodigos.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Profundidade", Name = "Profundidade", ValueType = typeof(decimal), Width = 70, DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight } });
            
            // CM Filiais
            CmMix.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Filial", Name = "Filial", ValueType = typeof(string), Width = 60, ReadOnly=true});
            // Filial and its name are read-only, so the user cannot type over them; only code can
            // set these values.
            CmMix.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Nome", Name = "FilialNome", ValueType = typeof(string), Width = 120 , ReadOnly = true });

            // Saldo and Disponível are read-only decimals. They can be set only by code and are
            // never edited in the grid.
            CmMix.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Saldo", Name = "Saldo", ValueType = typeof(decimal), Width = 90, DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight }, ReadOnly=true });
            CmMix.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Disponível", Name = "SaldoLiquido", ValueType = typeof(decimal), Width = 90, DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight }, ReadOnly = true });
            
            // MaxInputLength limits what the user can type in the editing box to 18 characters. A
            // longer value assigned by code is not cut short.
            CmMix.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Endereço", Name = "Endereco", ValueType = typeof(string), Width = 100, MaxInputLength = 18 });
            CmMix.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Depósito", Name = "EnderecoDeposito", ValueType = typeof(string), Width = 100, MaxInputLength = 18 });

            // Mínimo, Máximo and Markup have no ReadOnly flag. They are editable decimal cells and
            // are parsed like the other decimal columns.
            CmMix.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Mínimo", Name = "QMinima", ValueType = typeof(decimal), Width = 80, DefaultCellStyle = { Alignment=DataGridViewContentAlignment.MiddleRight } });
            CmMix.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Máximo", Name = "QMaxima", ValueType = typeof(decimal), Width = 80, DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight } });
            CmMix.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Markup", Name = "Markup", ValueType = typeof(decimal), Width = 80, DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight }});

            // The cost columns are also editable. Both cost values and the last entry price can be
            // changed in the grid, and each is checked only for being a valid decimal.
            CmMix.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Custo Médio", Name = "CMedio", ValueType = typeof(decimal), Width = 80, DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight }});
            CmMix.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Custo", Name = "Custo", ValueType = typeof(decimal), Width = 80, DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight } });
            CmMix.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Últ Preço Entrada", Name = "UltPrecoEntrada", ValueType = typeof(decimal), Width = 100, DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight }});

            // The municipal service code is held as a string, so leading zeros are kept. Typing is
            // limited to 20 characters.
            var lValidadorNFSe = new DataGridViewTextBoxColumn() { HeaderText = "Cód Serv Mun", Name = "CodServMun", ValueType=typeof(string), Width = 90, MaxInputLength = 20 };
            CmMix.Columns.Add(lValidadorNFSe);
            // The national service code is limited to 6 typed characters, again as a string
            // column.
            var lValidadorNFSeNacional = new DataGridViewTextBoxColumn() { HeaderText = "Cód Serv Nac", Name = "CodServNac", ValueType = typeof(string), Width = 90, MaxInputLength = 6 };    
            CmMix.Columns.Add(lValidadorNFSeNacional);

            // CNAE is a string column that limits typed input to 9 characters. Like the two
            // columns before it, it is kept in a local variable only long enough to be added.
            var lValidadorNFSeCnae = new DataGridViewTextBoxColumn() { HeaderText = "CNAE", Name = "CNAE", ValueType = typeof(string), Width = 90, MaxInputLength = 9 };
            CmMix.Columns.Add(lValidadorNFSeCnae);

            // CM Estoques
            CmEstoqueCCustos.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "C Custo", Name = "CCusto", ValueType = typeof(string), Width = 120, ReadOnly = true });
            // This grid is entirely read-only: cost centre, name and balance are all display-only.
            CmEstoqueCCustos.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Nome", Name = "Nome", ValueType = typeof(string), Width = 260, ReadOnly = true });
            // Saldo here has no right alignment style, unlike the balance columns in CmMix, so it
            // keeps the grid's default alignment.
            CmEstoqueCCustos.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Saldo", Name = "Saldo", ValueType = typeof(decimal), Width = 125, ReadOnly = true });

            // Every lot column is read-only. The grid lists lots and their balances for display
            // only.
            CmEstoqueLotes.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Lote", Name = "Lote", ValueType = typeof(string), Width = 125, ReadOnly = true });
            // Validade is typed as string, so the grid treats an expiry date as plain text. A
            // programmatic sort on this column compares the text, not the dates.
            CmEstoqueLotes.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Validade", Name = "Validade", ValueType = typeof(string), Width = 125, ReadOnly = true });
            CmEstoqueLotes.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Saldo", Name = "Saldo", ValueType = typeof(decimal), Width = 120, ReadOnly = true });
            CmEstoqueLotes.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Disponível", Name = "Disponivel", ValueType = typeof(decimal), Width = 120, ReadOnly = true });

            // CM Imagens
            CmImagens.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Id", Name = "ImagemId", ValueType = typeof(int), Width = 60, ReadOnly = true });
            CmImagens.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Nome", Name = "ImagemNome", ValueType = typeof(string), Width = 120, ReadOnly = true });
            // The image type is held as an int and cannot be edited.
            CmImagens.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Tipo", Name = "ImagemTipo", ValueType = typeof(int), Width = 60, ReadOnly = true });
            // DataGridViewImageColumn draws whatever image value the row holds for this column,
            // shown at a width of 200 pixels.
            CmImagens.Columns.Add(new DataGridViewImageColumn() { HeaderText = "Imagem", Name = "ImagemImagem", Width = 200, ReadOnly = true });

            // Grid Similares
            GridSimilares.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodSimilar", HeaderText = "Similar", Width = 100, AllowEditing = false });
            // Every column in GridSimilares has AllowEditing set to false, so this grid is a
            // read-only list of similar products bound by property name.
            GridSimilares.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "NomeSimilar", HeaderText = "Nome", Width = 250, AllowEditing = false });
            GridSimilares.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Marca", HeaderText = "Marca", Width = 100, AllowEditing = false });
            // Format N4 shows four decimal places with the current culture's separators. For
            // example, 12.5 is shown as 12.5000, or as 12,5000 under a pt-BR culture.
            GridSimilares.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Preco", HeaderText = "Preço", Width = 100, AllowEditing = false, Format = "N4" });
            GridSimilares.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Saldo", HeaderText = "Saldo", Width = 100, AllowEditing = false, Format = "N4" });
            GridSimilares.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "TipoNome", HeaderText = "Tipo", Width = 70, AllowEditing = false });

            // Grid Tabelas Preços
            GridTabelasPrecos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Id", HeaderText = "Tabela", Width = 90, AllowEditing = false });
            // The table id, name and current prices are locked. Only the two "Novo" columns
            // further down accept input.
            GridTabelasPrecos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Nome", HeaderText = "Nome", Width = 170, AllowEditing = false });
            GridTabelasPrecos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Preco", HeaderText = "Preço", Width = 100, AllowEditing = false, Format = "N4" });
            GridTabelasPrecos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "PrecoMinimo", HeaderText = "Mínimo", Width = 100, AllowEditing = false, Format = "N4" });
            // PrecoNovo and PrecoMinimoNovo are the only editable columns in this grid. Values the
            // user types are written to the PrecoNovo and PrecoMinimoNovo properties of the bound
            // row, while the current Preco and PrecoMinimo stay visible beside them unchanged.
            GridTabelasPrecos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "PrecoNovo", HeaderText = "Novo Preço", Width = 100, AllowEditing = true, Format = "N4" });
            GridTabelasPrecos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "PrecoMinimoNovo", HeaderText = "Novo Mínimo", Width = 100, AllowEditing = true, Format = "N4" });

            // Grid Extrato
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Seq", HeaderText = "Id", Width = 40, AllowEditing = false, Format = "N0" });
            // The extrato columns are all read-only and are matched by MappingName to properties
            // of the rows bound to the grid.
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Nota", HeaderText = "Nota", Width = 90, AllowEditing = false });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Fato", HeaderText = "fato", Width = 50, AllowEditing = false });
            // GridDateTimeColumn shows DataEmissao as a date, which keeps it a date-typed column
            // for sorting and filtering rather than text.
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridDateTimeColumn() { MappingName = "DataEmissao", HeaderText = "Emissão", Width = 90, AllowEditing = false });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Vendedor", HeaderText = "Vendedor", Width = 80, AllowEditing = false });
            // Quantity, unit price and value use N2, so they show two decimals. For example,
            // 3.14159 is shown as 3.14, while the price grids above use four.
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "QReal", HeaderText = "Quantidade", Width = 80, AllowEditing = false, Format = "N2" });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "PrecoUnit", HeaderText = "Preço", Width = 80, AllowEditing = false, Format = "N2" });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 80, AllowEditing = false, Format = "N2" });
            // Clifor is the widest column here because it holds a name rather than a code.
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Clifor", HeaderText = "Clifor", Width = 250, AllowEditing = false });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CCusto", HeaderText = "C Custo", Width = 80, AllowEditing = false });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Status", HeaderText = "Status", Width = 50, AllowEditing = false });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Destinacao", HeaderText = "Dest", Width = 60, AllowEditing = false });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "TipoNota", HeaderText = "Tipo", Width = 50, AllowEditing = false });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Pedido", HeaderText = "Pedido", Width = 60, AllowEditing = false });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Transportadora", HeaderText = "Transportadora", Width = 150, AllowEditing = false });

            // AllowFiltering adds filter controls to the column headers, so the user can narrow
            // the extrato rows without reloading them.
            GridExtrato.AllowFiltering = true;
            // With AutoGenerateColumns off, binding a data source keeps only the columns defined
            // above. Without it, the grid would also create a column for every public property of
            // the bound items.
            GridExtrato.AutoGenerateColumns = false;
        }
    }
}
