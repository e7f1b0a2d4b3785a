using System;
using Microsoft.Data.SqlClient;
using System.Windows.Forms;

namespace TortaVio.Paineis
{
    public partial class FmPainelPedidos : Form
    {
        /// <summary>
        /// Adds every column of the five grids, once per call. Columns.Add appends, so a second
        /// call would show each column twice. The order of the Add calls is the order the columns
        /// appear on screen, left to right.
        /// </summary>
        private void Montagem()
        {
            // One try block covers all five grids. If any Add throws, the grids after it get no
            // columns, while the columns already added stay in place. The form is then left partly
            // set up rather than rolled back.
            try
            {
                #region Montagem do Grid de Pedidos
                // Each MappingName must match a property or column name of the rows bound to
                // GridPedidos, spelled exactly. HeaderText is only the caption shown and can be
                // changed freely. Changing a MappingName breaks the link to the data instead.
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "Id", HeaderText = "Id", Width = 50, AllowEditing = false, Format = "N0" });
                // Image column with the caption "*". Its cell shows whatever image the row's
                // Imagem field carries.
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridImageColumn { MappingName = "Imagem", HeaderText = "*", Width = 25, AllowEditing = false });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "Atender", HeaderText = "#", Width = 40, AllowEditing = false });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "LiberacaoNome", HeaderText = "Liberação", Width = 90, AllowEditing = false });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "Posicao", HeaderText = "Posição", Width = 90, AllowEditing = false  });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridDateTimeColumn { MappingName = "Data", HeaderText = "Data", Width = 80, AllowEditing = false });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridDateTimeColumn { MappingName = "DataEntrega", HeaderText = "Entrega", Width = 80, AllowEditing = false });
                // "N2" shows two decimals with group separators in the current culture. For
                // example, 1234.5 appears as "1,234.50" under an English culture and "1.234,50"
                // under a Portuguese one.
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "Valor", HeaderText = "Valor", Width = 100, AllowEditing = false, Format = "N2" });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "IdRota", HeaderText = "Rota", Width = 80, AllowEditing = false });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "IdCarga", HeaderText = "Carga", Width = 80, AllowEditing = false });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "OperacaoCompleta", HeaderText = "Operação", Width = 100, AllowEditing = false  });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "FilialCompleta", HeaderText = "Filial", Width = 100, AllowEditing = false  });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "TipoNome", HeaderText = "Tipo", Width = 90, AllowEditing = false  });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "VendedorCompleto", HeaderText = "Vendedor", Width = 100, AllowEditing = false  });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "CliforCompleto", HeaderText = "Destinatário", Width = 250, AllowEditing = false  });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "TaxaEntrega", HeaderText = "Taxa Entrega", Width = 100, AllowEditing = false, Format = "N2" });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "Tic", HeaderText = "Tic", Width = 50, AllowEditing = false  });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "Origem", HeaderText = "Origem", Width = 80, AllowEditing = false  });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "NomeCPG", HeaderText = "Condição", Width = 100, AllowEditing = false  });
                // Observation is placed near the end with a width of 2000 so long free text is
                // seldom cut off. The grid scrolls horizontally to reach it. Qualidade still
                // follows after it, so a user has to scroll past this column to see it.
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "Observacao", HeaderText = "Observação", Width = 2000, AllowEditing = false  });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "Qualidade", HeaderText = "Qualidade", Width = 100, AllowEditing = false, Format = "N2" });
                #endregion Montagem do Grid de Pedidos

                #region Montagem do Grid de Itens do Pedido
                // The line grid repeats order-level fields, such as operation, branch, seller and
                // recipient, beside each line. This lets the user read a line without looking up
                // its order.
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "PedidoId", HeaderText = "Pedido", Width = 80, AllowEditing = false, Format = "N0" });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridImageColumn { MappingName = "Imagem", HeaderText = "*", Width = 25, AllowEditing = false });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemAtender", HeaderText = "#", Width = 25, AllowEditing = false });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "OperacaoCompleta", HeaderText = "Operação", Width = 100, AllowEditing = false });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "FilialCompleta", HeaderText = "Filial", Width = 90, AllowEditing = false });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemTipoNome", HeaderText = "Tipo", Width = 90, AllowEditing = false });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "VendedorCompleto", HeaderText = "Vendedor", Width = 90, AllowEditing = false });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemItem", HeaderText = "Item", Width = 80, AllowEditing = false, Format = "N0" });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemCodProduto", HeaderText = "Produto", Width = 80, AllowEditing = false });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemNome", HeaderText = "Nome", Width = 200, AllowEditing = false  });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemUnidade", HeaderText = "Un.", Width = 40, AllowEditing = false  });
                // Quantities use "N4", so fractional units stay visible. For example, 2.125
                // appears as "2.1250", and 3 appears as "3.0000".
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemQuantidade", HeaderText = "Quant", Width = 100, AllowEditing = false, Format = "N4"  });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemDisponivel", HeaderText = "Disponível", Width = 100, AllowEditing = false, Format = "N4"  });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemValor", HeaderText = "Valor", Width = 100, AllowEditing = false, Format = "N2"  });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "CliforCompleto", HeaderText = "Destinatário", Width = 250, AllowEditing = false  });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemSaldo", HeaderText = "Saldo", Width = 100, AllowEditing = false, Format = "N4"  });
                // ItemId sits near the end, next to the shown Item number. It is the field that
                // identifies the line row, while Item is its position within the order.
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemId", HeaderText = "Id Item", Width = 80, AllowEditing = false, Format = "N0"  });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "CodCCusto", HeaderText = "C Custo", Width = 100, AllowEditing = false   });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemObservacao", HeaderText = "Observação", Width = 2000, AllowEditing = false   });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "FormaEntrega", HeaderText = "Entrega", Width = 100, AllowEditing = false   });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemDataEntrega", HeaderText = "Data Entrega", Width = 100, AllowEditing = false, Format = "dd/MM/yyyy" });
                #endregion Montagem do Grid de Itens do Pedido

                #region Montagem do Grid de Orçamentos
                // In this grid PedidoId is captioned "Orçamento", so the same source field name is
                // used for quotes. The rows come from a source shaped like the order-line rows,
                // which is why the Item* names repeat here.
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "PedidoId", HeaderText = "Orçamento", Width = 80, AllowEditing = false, Format = "N0" });
                // This tick box is the only editable column in the quotes grid. Its source field
                // holds the text "S" for ticked and "N" for unticked, not a bool. Any code that
                // reads or writes Marcado on these rows must use those two strings, or the box
                // will not reflect the row.
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridCheckBoxColumn { MappingName = "Marcado", HeaderText = "*", Width = 30, TrueValue = "S", FalseValue = "N", AllowEditing = true });
                // The image column sits after the tick box, so the first three columns are number,
                // tick, then status image. Rows are laid out the same way in the backorders grid.
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridImageColumn { MappingName = "Imagem", HeaderText = "*", Width = 25, AllowEditing = false });

                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemAtender", HeaderText = "#", Width = 25, AllowEditing = false });
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridDateTimeColumn { MappingName = "PedidoDataEmissao", HeaderText = "Data", Width = 80, AllowEditing = false });
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "FilialCompleta", HeaderText = "Filial", Width = 90, AllowEditing = false });
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "PedidoValor", HeaderText = "Valor", Width = 90, AllowEditing = false });
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "VendedorCompleto", HeaderText = "Vendedor", Width = 100, AllowEditing = false });

                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemItem", HeaderText = "Item", Width = 60, AllowEditing = false, Format = "N0" });
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemCodProduto", HeaderText = "Produto", Width = 80, AllowEditing = false });
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemNome", HeaderText = "Nome", Width = 200, AllowEditing = false });
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemUnidade", HeaderText = "Un.", Width = 40, AllowEditing = false });
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemQuantidade", HeaderText = "Quantidade", Width = 100, AllowEditing = false, Format = "N4" });
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemDisponivel", HeaderText = "Disponível", Width = 100, AllowEditing = false, Format = "N4" });
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "CodCCusto", HeaderText = "C Custo", Width = 100, AllowEditing = false   });
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "CliforCompleto", HeaderText = "Destinatário", Width = 250, AllowEditing = false });
                // Saldo keeps four decimals, like quantity and available, so the three can be
                // compared digit for digit.
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemSaldo", HeaderText = "Saldo", Width = 100, AllowEditing = false, Format = "N4"  });
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "OperacaoCompleta", HeaderText = "Operação", Width = 100, AllowEditing = false });
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemId", HeaderText = "Id Item", Width = 80, AllowEditing = false, Format = "N0"  });
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemObservacao", HeaderText = "Observação", Width = 2000, AllowEditing = false   });
                #endregion Montagem do Grid de Orcamentos

                #region Montagem do Grid de Backorders
                // The backorders grid mirrors the quotes grid's line columns. It has no date or
                // value column, and its operation column is narrower, at 60.
                GridBackorders.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "PedidoId", HeaderText = "Pedido", Width = 80, AllowEditing = false, Format = "N0" });
                // Same tick box contract as the quotes grid: Marcado stores "S" or "N". Code that
                // collects the ticked backorders has to test for "S".
                GridBackorders.Columns.Add(new Syncfusion.WinForms.DataGrid.GridCheckBoxColumn { MappingName = "Marcado", HeaderText = "*", Width = 30, TrueValue = "S", FalseValue = "N", AllowEditing = true });
                GridBackorders.Columns.Add(new Syncfusion.WinForms.DataGrid.GridImageColumn { MappingName = "Imagem", HeaderText = "*", Width = 25, AllowEditing = false });
                GridBackorders.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "OperacaoCompleta", HeaderText = "Operacao", Width = 60, AllowEditing = false });
                GridBackorders.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "FilialCompleta", HeaderText = "Filial", Width = 90, AllowEditing = false });
                GridBackorders.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "VendedorCompleto", HeaderText = "Vendedor", Width = 100, AllowEditing = false });
                GridBackorders.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemItem", HeaderText = "Item", Width = 60, AllowEditing = false, Format = "N0" });
                GridBackorders.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemCodProduto", HeaderText = "Produto", Width = 80, AllowEditing = false });
                GridBackorders.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemNome", HeaderText = "Nome", Width = 200, AllowEditing = false });
                GridBackorders.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemUnidade", HeaderText = "Un.", Width = 40, AllowEditing = false });
                GridBackorders.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemQuantidade", HeaderText = "Quantidade", Width = 100, AllowEditing = false, Format = "N4" });
                GridBackorders.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemDisponivel", HeaderText = "Disponível", Width = 100, AllowEditing = false, Format = "N4" });
                GridBackorders.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "CodCCusto", HeaderText = "C Custo", Width = 100, AllowEditing = false   });
                GridBackorders.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "CliforCompleto", HeaderText = "Destinatário", Width = 250, AllowEditing = false   });
                GridBackorders.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemSaldo", HeaderText = "Saldo", Width = 100, AllowEditing = false, Format = "N4"  });
                GridBackorders.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemId", HeaderText = "Id Item", Width = 80, AllowEditing = false, Format = "N0"  });
                GridBackorders.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemObservacao", HeaderText = "Observação", Width = 2000, AllowEditing = false });
                #endregion Montagem do Grid de Backorders

                #region Montagem do Grid de ResumoProduto
                // The product summary holds one row per product. Its field names, such as
                // CodProduto, NomeProduto and Unidade, differ from the Item* names of the line
                // grids. Rows from the line grids therefore cannot be bound here without being
                // reshaped.
                GridResumoProduto.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "CodProduto", HeaderText = "Produto", Width = 120, AllowEditing = false });
                GridResumoProduto.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "NomeProduto", HeaderText = "Nome", Width = 330, AllowEditing = false  });
                GridResumoProduto.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "Unidade", HeaderText = "Un.", Width = 80, AllowEditing = false   });
                GridResumoProduto.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "Saldo", HeaderText = "Saldo", Width = 100, AllowEditing = false, Format = "N4"  });
                // "Q Pedida" is the Solicitada field: the quantity asked for. Available and to-buy
                // follow it, so the user can read the figures in that sequence.
                GridResumoProduto.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "Solicitada", HeaderText = "Q Pedida", Width = 100, AllowEditing = false, Format = "N4"  });
                GridResumoProduto.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "Disponivel", HeaderText = "Disponível", Width = 100, AllowEditing = false, Format = "N4"  });
                // AComprar keeps four decimals, like the other quantity columns in this grid, so
                // fractional amounts stay visible.
                GridResumoProduto.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "AComprar", HeaderText = "A Comprar", Width = 100, AllowEditing = false, Format = "N4"  });
                GridResumoProduto.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "NomeCategoria", HeaderText = "Categoria", Width = 150, AllowEditing = false });
                GridResumoProduto.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "TipoProduto", HeaderText = "Tipo", Width = 80, AllowEditing = false });
                #endregion Montagem do Grid de ResumoProduto

            }
            catch (Exception ex)
            {
                // The title bar text is the form's Name, so the user can tell which panel failed.
                // Only the exception message is shown; the stack trace is not.
                MessageBox.Show(this.Name + " - Falha na montagem de grides. " + "\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Focus goes to the exit button so the user can close a panel whose grids may be
                // incomplete.
                this.CmSair.Focus();
            }
        }
    }
}
