/*
 * Sets up the order-item screen's four grids and gives the item and tax grids the lists they are
 * bound to. Montagem adds every column by hand and loads the expense list and one deduction line
 * per type into the despesas and deducoes fields. fm_Load calls it once, before any grid gets a
 * DataSource. A second call would add the columns and deduction lines again. GetItens and
 * GetImpostos read the shared pedido field and return new lists built from its items.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Modelo.Cadastro;
using Syncfusion.WinForms.DataGrid;

namespace TortaVio.Pedidos
{
    // Members that fm_Load and the item handlers call and no file of the screen held.
    public partial class FmPedidosItens : Form
    {
        /// <summary>
        /// Builds the columns of the item, tax, expense and deduction grids once, when the form
        /// loads (the grids do not generate columns), and the expense and deduction lines. Each
        /// MappingName is a property of PedidoItem, MVImposto, Despesa or Deducao.
        /// </summary>
        private void Montagem()
        {
            // Every item column is read-only. Item numbers show with no decimals, quantities,
            // prices and discounts with four places, and the line value with two.
            CmItensSync.Columns.Add(new GridNumericColumn() { MappingName = "Item", HeaderText = "Item", Width = 50, AllowEditing = false, Format = "N0" });
            CmItensSync.Columns.Add(new GridTextColumn() { MappingName = "CodAlternativo", HeaderText = "Produto", Width = 110, AllowEditing = false });
            CmItensSync.Columns.Add(new GridTextColumn() { MappingName = "Nome", HeaderText = "Nome", Width = 300, AllowEditing = false });
            CmItensSync.Columns.Add(new GridTextColumn() { MappingName = "Unidade", HeaderText = "Unid", Width = 50, AllowEditing = false });
            CmItensSync.Columns.Add(new GridNumericColumn() { MappingName = "QPedida", HeaderText = "Quant", Width = 100, AllowEditing = false, Format = "N4" });
            CmItensSync.Columns.Add(new GridNumericColumn() { MappingName = "VrUnit", HeaderText = "Preço", Width = 100, AllowEditing = false, Format = "N4" });
            CmItensSync.Columns.Add(new GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 100, AllowEditing = false, Format = "N2" });
            CmItensSync.Columns.Add(new GridNumericColumn() { MappingName = "DescontoParteValor", HeaderText = "Desc Valor", Width = 100, AllowEditing = false, Format = "N4" });
            CmItensSync.Columns.Add(new GridNumericColumn() { MappingName = "DescontoPartePerc", HeaderText = "Desc %", Width = 80, AllowEditing = false, Format = "N4" });
            // The dotted mapping is a nested path, so the column shows Codigo from each item's
            // CFOP object rather than a property of the item itself.
            CmItensSync.Columns.Add(new GridTextColumn() { MappingName = "CFOP.Codigo", HeaderText = "CFOP", Width = 70, AllowEditing = false });
            CmItensSync.Columns.Add(new GridTextColumn() { MappingName = "CodVendedor", HeaderText = "Vendedor", Width = 80, AllowEditing = false });
            CmItensSync.Columns.Add(new GridTextColumn() { MappingName = "StatusNome", HeaderText = "Status", Width = 80, AllowEditing = false });
            CmItensSync.Columns.Add(new GridTextColumn() { MappingName = "Texto", HeaderText = "Texto", Width = 300, AllowEditing = false });

            // The Item column reads the number that GetImpostos stamps on each tax line. Without
            // it, the taxes of different items would be indistinguishable, because all of them
            // land in one grid.
            CmImpostosSync.Columns.Add(new GridNumericColumn() { MappingName = "Item", HeaderText = "Item", Width = 60, AllowEditing = false, Format = "N0" });
            CmImpostosSync.Columns.Add(new GridTextColumn() { MappingName = "CodImposto", HeaderText = "Imposto", Width = 80, AllowEditing = false });
            CmImpostosSync.Columns.Add(new GridNumericColumn() { MappingName = "VrBase", HeaderText = "Base", Width = 100, AllowEditing = false, Format = "N2" });
            CmImpostosSync.Columns.Add(new GridNumericColumn() { MappingName = "Aliquota", HeaderText = "Alíquota", Width = 80, AllowEditing = false, Format = "N2" });
            CmImpostosSync.Columns.Add(new GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 100, AllowEditing = false, Format = "N2" });
            CmImpostosSync.Columns.Add(new GridTextColumn() { MappingName = "CodCFOP", HeaderText = "CFOP", Width = 80, AllowEditing = false });
            CmImpostosSync.Columns.Add(new GridTextColumn() { MappingName = "CodCST", HeaderText = "CST", Width = 80, AllowEditing = false });
            CmImpostosSync.Columns.Add(new GridTextColumn() { MappingName = "CodRegra", HeaderText = "Regra", Width = 80, AllowEditing = false });

            // Code and name are fixed here. Valor, FlagDentroFora and Texto set no AllowEditing,
            // so they follow the grid's own editing setting.
            GridDespesas.Columns.Add(new GridTextColumn() { MappingName = "Codigo", HeaderText = "Despesa", Width = 80, AllowEditing = false });
            GridDespesas.Columns.Add(new GridTextColumn() { MappingName = "Nome", HeaderText = "Nome", Width = 200, AllowEditing = false });
            GridDespesas.Columns.Add(new GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 100, Format = "N2" });
            GridDespesas.Columns.Add(new GridTextColumn() { MappingName = "FlagDentroFora", HeaderText = "D/F", Width = 50 });
            GridDespesas.Columns.Add(new GridTextColumn() { MappingName = "Texto", HeaderText = "Texto", Width = 250 });

            // Only code and name are locked. Operation, base, rate and value follow the grid's
            // editing setting. The rate shows four places here, unlike the two in the tax grid.
            GridDeducoes.Columns.Add(new GridTextColumn() { MappingName = "Codigo", HeaderText = "Dedução", Width = 80, AllowEditing = false });
            GridDeducoes.Columns.Add(new GridTextColumn() { MappingName = "Nome", HeaderText = "Nome", Width = 200, AllowEditing = false });
            GridDeducoes.Columns.Add(new GridTextColumn() { MappingName = "Operacao", HeaderText = "Op", Width = 50 });
            GridDeducoes.Columns.Add(new GridNumericColumn() { MappingName = "Base", HeaderText = "Base", Width = 100, Format = "N2" });
            GridDeducoes.Columns.Add(new GridNumericColumn() { MappingName = "Aliquota", HeaderText = "Alíquota", Width = 80, Format = "N4" });
            GridDeducoes.Columns.Add(new GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 100, Format = "N2" });

            // One line a registered expense and a deduction type, as the invoice items screen lists
            // them; MostrarDespesas and MostrarDeducoes fill in the order's values.
            despesas = Persistencia.Cadastro.DespesaDAL.GetTable();
            // Each deduction line takes its code from C1 and its name from C2 and starts with no
            // values. Lines are appended, so deducoes must be empty before this runs.
            foreach (Tupla tipo in Deducao.Tipos)
                deducoes.Add(new Deducao { Codigo = tipo.C1, Nome = tipo.C2 });
        }

        /// <summary>
        /// A new list holding the order's items (none yet on a new order), so the grid rebinds and shows
        /// added or removed lines.
        /// </summary>
        private List<PedidoItem> GetItens()
        {
            // A fresh list is returned on each call. Adds or removes on pedido.Itens after binding
            // therefore change nothing in a list already handed out, and calling again gives the
            // current set.
            return pedido.Itens == null ? new List<PedidoItem>() : new List<PedidoItem>(pedido.Itens);
        }

        /// <summary>
        /// The tax lines of every item in one list, each stamped with its item number.
        /// </summary>
        private List<MVImposto> GetImpostos()
        {
            List<MVImposto> impostos = new List<MVImposto>();
            // An order with no item list gives an empty result instead of failing.
            foreach (PedidoItem item in pedido.Itens ?? new List<PedidoItem>())
            {
                // Items with no tax list are skipped, so they contribute no lines.
                if (item.Impostos == null) continue;
                foreach (MVImposto imposto in item.Impostos)
                {
                    // The result follows item order and then each item's tax order. Example: item
                    // 1 with two taxes and item 2 with one give three lines, stamped 1, 1 and 2.
                    imposto.Item = item.Item;
                    impostos.Add(imposto);
                }
            }
            return impostos;
        }
    }
}
