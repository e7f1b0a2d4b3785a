/*
 * Lists open order lines in five grids and sums them by product. fm_Load checks the screen's
 * permission, restores the options saved for the user, declares the grid columns with Montagem and
 * runs the first search. BuscaInicial reads the lines once into listaItens, splits off the
 * backorder and quote lines, and builds one header row per order for the orders grid.
 * BtCalcularResumo works only on those lists held in memory, so it sums the lines of the last
 * search and shows nothing before one has run. The option codes written by BtMemoria are the same
 * codes fm_Load reads back and BuscaInicial sends to the query.
 */
using System;
using Microsoft.Data.SqlClient;
using System.Windows.Forms;

namespace TortaVio.Paineis
{
    public partial class FmPainelPedidos : Form
    {
        /// <summary>
        /// Creates the form's controls; the grids get no columns until fm_Load calls Montagem.
        /// </summary>
        public FmPainelPedidos()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Declares every grid column in code. Each MappingName must match a property of the object
        /// bound to that grid: PedidoPainelCab for GridPedidos, PedidoPainel for the items,
        /// backorder and quote grids, and PedidoItemResumo for the product summary. Columns.Add
        /// appends, so a second call would add the same columns again; only fm_Load calls it here.
        /// </summary>
        private void Montagem()
        {
            // Columns added before a failure stay in their grids; the user sees the message and
            // the focus moves to the exit button.
            try
            {
                #region Montagem do Grid de Pedidos
                // All order columns are read-only, because the rows are built from the search and
                // edits would not be kept. Id uses N0, so it shows thousands separators and no
                // decimals.
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "Id", HeaderText = "Id", Width = 50, AllowEditing = false, Format = "N0" });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridImageColumn { MappingName = "Imagem", HeaderText = "*", Width = 25, AllowEditing = false });
                // Atender holds the state letter chosen per order in BuscaInicial: "B", "F" or
                // "A".
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "Atender", HeaderText = "#", Width = 40, AllowEditing = false });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "LiberacaoNome", HeaderText = "Liberação", Width = 90, AllowEditing = false });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "Posicao", HeaderText = "Posição", Width = 90, AllowEditing = false  });
                // Data and DataEntrega are copied from PedidoDataEmissao and PedidoDataEntrega of
                // the order's first line.
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridDateTimeColumn { MappingName = "Data", HeaderText = "Data", Width = 80, AllowEditing = false });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridDateTimeColumn { MappingName = "DataEntrega", HeaderText = "Entrega", Width = 80, AllowEditing = false });
                // Money columns use N2, two decimals in the current culture; quantity columns
                // further down use N4.
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "Valor", HeaderText = "Valor", Width = 100, AllowEditing = false, Format = "N2" });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "IdRota", HeaderText = "Rota", Width = 80, AllowEditing = false });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "IdCarga", HeaderText = "Carga", Width = 80, AllowEditing = false });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "OperacaoCompleta", HeaderText = "Operação", Width = 100, AllowEditing = false  });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "FilialCompleta", HeaderText = "Filial", Width = 100, AllowEditing = false  });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "TipoNome", HeaderText = "Tipo", Width = 90, AllowEditing = false  });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "VendedorCompleto", HeaderText = "Vendedor", Width = 100, AllowEditing = false  });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "CliforCompleto", HeaderText = "Destinatário", Width = 250, AllowEditing = false  });
                // TaxaEntrega is copied from the ItemTaxaEntrega of the order's first line.
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "TaxaEntrega", HeaderText = "Taxa Entrega", Width = 100, AllowEditing = false, Format = "N2" });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "Tic", HeaderText = "Tic", Width = 50, AllowEditing = false  });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "Origem", HeaderText = "Origem", Width = 80, AllowEditing = false  });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "NomeCPG", HeaderText = "Condição", Width = 100, AllowEditing = false  });
                // The 2000-pixel width keeps long notes on one row; the user reaches them by
                // scrolling sideways.
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "Observacao", HeaderText = "Observação", Width = 2000, AllowEditing = false  });
                GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "Qualidade", HeaderText = "Qualidade", Width = 100, AllowEditing = false, Format = "N2" });
                #endregion Montagem do Grid de Pedidos

                #region Montagem do Grid de Itens do Pedido
                // GridItens is bound to listaItens, which holds every line of the search whatever
                // its ItemTipo.
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "PedidoId", HeaderText = "Pedido", Width = 80, AllowEditing = false, Format = "N0" });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridImageColumn { MappingName = "Imagem", HeaderText = "*", Width = 25, AllowEditing = false });
                // ItemAtender is each line's own state, while the orders grid shows the worst
                // state of all lines of an order.
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemAtender", HeaderText = "#", Width = 25, AllowEditing = false });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "OperacaoCompleta", HeaderText = "Operação", Width = 100, AllowEditing = false });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "FilialCompleta", HeaderText = "Filial", Width = 90, AllowEditing = false });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemTipoNome", HeaderText = "Tipo", Width = 90, AllowEditing = false });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "VendedorCompleto", HeaderText = "Vendedor", Width = 90, AllowEditing = false });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemItem", HeaderText = "Item", Width = 80, AllowEditing = false, Format = "N0" });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemCodProduto", HeaderText = "Produto", Width = 80, AllowEditing = false });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemNome", HeaderText = "Nome", Width = 200, AllowEditing = false  });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemUnidade", HeaderText = "Un.", Width = 40, AllowEditing = false  });
                // Quantity, available and balance columns keep four decimals, so fractional units
                // are not rounded away.
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemQuantidade", HeaderText = "Quant", Width = 100, AllowEditing = false, Format = "N4"  });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemDisponivel", HeaderText = "Disponível", Width = 100, AllowEditing = false, Format = "N4"  });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemValor", HeaderText = "Valor", Width = 100, AllowEditing = false, Format = "N2"  });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "CliforCompleto", HeaderText = "Destinatário", Width = 250, AllowEditing = false  });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemSaldo", HeaderText = "Saldo", Width = 100, AllowEditing = false, Format = "N4"  });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemId", HeaderText = "Id Item", Width = 80, AllowEditing = false, Format = "N0"  });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "CodCCusto", HeaderText = "C Custo", Width = 100, AllowEditing = false   });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemObservacao", HeaderText = "Observação", Width = 2000, AllowEditing = false   });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "FormaEntrega", HeaderText = "Entrega", Width = 100, AllowEditing = false   });
                GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemDataEntrega", HeaderText = "Data Entrega", Width = 100, AllowEditing = false, Format = "dd/MM/yyyy" });
                #endregion Montagem do Grid de Itens do Pedido

                #region Montagem do Grid de Orçamentos
                // GridOrcamentos is bound to listaOrcamentos, the lines with ItemTipo "C". Its
                // first column shows PedidoId under the header "Orçamento".
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "PedidoId", HeaderText = "Orçamento", Width = 80, AllowEditing = false, Format = "N0" });
                // Marcado is the only editable column in the grid. It stores the string "S" or "N"
                // rather than a bool, and these are the values the ticked-line buttons compare
                // against.
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridCheckBoxColumn { MappingName = "Marcado", HeaderText = "*", Width = 30, TrueValue = "S", FalseValue = "N", AllowEditing = true });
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
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemSaldo", HeaderText = "Saldo", Width = 100, AllowEditing = false, Format = "N4"  });
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "OperacaoCompleta", HeaderText = "Operação", Width = 100, AllowEditing = false });
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "ItemId", HeaderText = "Id Item", Width = 80, AllowEditing = false, Format = "N0"  });
                GridOrcamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "ItemObservacao", HeaderText = "Observação", Width = 2000, AllowEditing = false   });
                #endregion Montagem do Grid de Orcamentos

                #region Montagem do Grid de Backorders
                // GridBackorders is bound to listaBackorders, the lines with ItemTipo "B", and
                // follows the same column pattern as the quotes grid.
                GridBackorders.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "PedidoId", HeaderText = "Pedido", Width = 80, AllowEditing = false, Format = "N0" });
                // Marcado here works as it does in the quotes grid: "S" when ticked, "N"
                // otherwise.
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
                // GridResumoProduto shows PedidoItemResumo rows built by BtCalcularResumo.
                // BuscaInicial clears it after every search.
                GridResumoProduto.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "CodProduto", HeaderText = "Produto", Width = 120, AllowEditing = false });
                GridResumoProduto.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "NomeProduto", HeaderText = "Nome", Width = 330, AllowEditing = false  });
                GridResumoProduto.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "Unidade", HeaderText = "Un.", Width = 80, AllowEditing = false   });
                GridResumoProduto.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "Saldo", HeaderText = "Saldo", Width = 100, AllowEditing = false, Format = "N4"  });
                GridResumoProduto.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "Solicitada", HeaderText = "Q Pedida", Width = 100, AllowEditing = false, Format = "N4"  });
                GridResumoProduto.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "Disponivel", HeaderText = "Disponível", Width = 100, AllowEditing = false, Format = "N4"  });
                // AComprar is the part of the quantity asked that goes beyond the balance, never
                // below zero.
                GridResumoProduto.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "AComprar", HeaderText = "A Comprar", Width = 100, AllowEditing = false, Format = "N4"  });
                GridResumoProduto.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "NomeCategoria", HeaderText = "Categoria", Width = 150, AllowEditing = false });
                GridResumoProduto.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "TipoProduto", HeaderText = "Tipo", Width = 80, AllowEditing = false });
                #endregion Montagem do Grid de ResumoProduto

            }
            catch (Exception ex)
            {
                // The message is prefixed with the form's Name so the screen that failed can be
                // identified.
                MessageBox.Show(this.Name + " - Falha na montagem de grides. " + "\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.CmSair.Focus();
            }
        }

        // Lines of the last search: all of them, and those of backorders and of quotes, which the
        // promote, expand and cancel buttons walk through by their Marcado tick.
        private List<Modelo.Cadastro.PedidoPainel> listaItens = new List<Modelo.Cadastro.PedidoPainel>();
        /// <summary>
        /// Both lists are replaced by filters over listaItens on each search and are never added
        /// to. Because they start empty, clicking a button before any search finds nothing instead
        /// of failing on null.
        /// </summary>
        private List<Modelo.Cadastro.PedidoPainel> listaBackorders = new List<Modelo.Cadastro.PedidoPainel>();
        private List<Modelo.Cadastro.PedidoPainel> listaOrcamentos = new List<Modelo.Cadastro.PedidoPainel>();

        /// <summary>
        /// Closes at once without permission; otherwise restores the options saved with Memória,
        /// builds the grids and searches.
        /// </summary>
        private void fm_Load(object sender, EventArgs e)
        {
            // GetPermissao fills the permission object for the screen identified by the form's
            // Name.
            Modelo.Cadastro.Permissao permissao = new Modelo.Cadastro.Permissao();
            Persistencia.Configuracao.MenuItemDAL.GetPermissao(this.Name, permissao);
            // Closing from Load and returning at once means no grid is built and no query runs for
            // a blocked user.
            if (Persistencia.Cadastro.PermissaoDAL.Bloqueado(permissao))
            {
                this.Close();
                return;
            }

            // The default of 90 days applies only when the saved options hold no "Dias" entry.
            CmDiasPedidos.Text = "90";
            // Saved options are keyed by the current user's code and the form's Name; BtMemoria
            // writes under the same key.
            Modelo.Cadastro.Memoria memoria = new Modelo.Cadastro.Memoria(Modelo.Cadastro.Comum.CodUsuario, this.Name);
            Persistencia.Cadastro.MemoriaDAL.Ler(memoria);
            foreach (Modelo.Cadastro.Tupla m in memoria.Memorias)
            {
                // Keys are compared after trimming, and unknown keys are ignored. If a key appears
                // twice, the later entry wins.
                switch (m.C1.Trim())
                {
                    case "Dias": CmDiasPedidos.Text = m.C2.Trim(); break;
                    case "Saldo":
                        // Each radio button is set from its own comparison. A stored value other
                        // than "G", "F" or "C" (for example "X") leaves all three unchecked, and
                        // BuscaInicial and BtMemoria then treat that as "G", since neither F nor C
                        // is checked.
                        RbUsarSaldoGeral.Checked = m.C2.Trim() == "G";
                        RbUsarSaldoFilial.Checked = m.C2.Trim() == "F";
                        RbUsarSaldoCCusto.Checked = m.C2.Trim() == "C";
                        break;
                    // Any stored value other than "S" leaves progressive availability unticked.
                    case "Progressiva": CkDisponibilidadeProgressiva.Checked = m.C2.Trim() == "S"; break;
                    case "Posicoes": TbPosicoesLista.Text = m.C2.Trim(); break;
                    case "Filiais": TbFiliaisLista.Text = m.C2.Trim(); break;
                    case "Vendedores": TbVendedoresLista.Text = m.C2.Trim(); break;
                    case "Fatos": TbFatosLista.Text = m.C2.Trim(); break;
                }
            }

            // Columns are declared before the first search, so the rows bound in BuscaInicial land
            // in these columns.
            Montagem();
            TortaVio._Util.UtilTortaVio.AlternaCorLinhasGrid(GridPedidos);
            TortaVio._Util.UtilTortaVio.AlternaCorLinhasGrid(GridItens);
            TortaVio._Util.UtilTortaVio.AlternaCorLinhasGrid(GridBackorders);
            TortaVio._Util.UtilTortaVio.AlternaCorLinhasGrid(GridOrcamentos);
            TortaVio._Util.UtilTortaVio.AlternaCorLinhasGrid(GridResumoProduto);
            // If the search fails, the form stays open with its columns but no rows; the user can
            // retry with Reciclar.
            try
            {
                BuscaInicial();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.Name + " - Falha na busca de pedidos. \n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reads the open order lines with the options of the Memória tab and fills every grid:
        /// one row per order, all lines, backorder lines and quote lines. Times of the query and
        /// of the whole refill are shown in seconds.
        /// </summary>
        private void BuscaInicial()
        {
            // A single start time serves both timings: the query alone, and the whole refill.
            DateTime inicio = DateTime.Now;
            // Balance scope is encoded as "F" for branch or "C" for cost centre, with "G" as the
            // fallback when neither is checked. This is the same encoding BtMemoria saves.
            string usarSaldo = RbUsarSaldoFilial.Checked ? "F" : RbUsarSaldoCCusto.Checked ? "C" : "G";
            string progressivo = CkDisponibilidadeProgressiva.Checked ? "S" : "N";
            // The day count and the positions list are sent as typed text, trimmed; nothing here
            // parses or checks them.
            listaItens = Persistencia.Cadastro.PedidoDAL.GetPainel(CmDiasPedidos.Text.Trim(), usarSaldo, progressivo, TbPosicoesLista.Text.Trim());
            // Only the database call is timed here, shown with two decimals in the current
            // culture; for example, 1.234 seconds displays as 1.23 in an invariant-style culture.
            TbTempoConsulta.Text = (DateTime.Now - inicio).TotalSeconds.ToString("N2");

            // Lines whose ItemTipo is neither "B" nor "C", such as the normal "N" lines, appear
            // only in listaItens and GridItens.
            listaBackorders = listaItens.Where(x => x.ItemTipo == "B").ToList();
            listaOrcamentos = listaItens.Where(x => x.ItemTipo == "C").ToList();

            // An order is shown with the worst state of its lines: "B" (to release) before "F"
            // (missing) before "A" (to attend).
            List<Modelo.Cadastro.PedidoPainelCab> pedidos = new List<Modelo.Cadastro.PedidoPainelCab>();
            // Groups follow the order in which each PedidoId first appears in listaItens. Every
            // header field comes from the group's first line, so fields that differ between lines,
            // such as CodCCusto or ItemTaxaEntrega, show the first line's value.
            foreach (var grupo in listaItens.GroupBy(x => x.PedidoId))
            {
                Modelo.Cadastro.PedidoPainel p = grupo.First();
                string atender = "A";
                // Worked example: two lines, both with PedidoAtender "A", one with ItemAtender
                // "F", give "F". If either line had PedidoAtender "B", the result would be "B".
                // The "F" test looks at both order and line states, but the "B" test looks only at
                // the order state.
                if (grupo.Any(x => x.PedidoAtender == "F" || x.ItemAtender == "F")) atender = "F";
                if (grupo.Any(x => x.PedidoAtender == "B")) atender = "B";
                pedidos.Add(new Modelo.Cadastro.PedidoPainelCab
                {
                    Id = p.PedidoId,
                    Atender = atender,
                    Liberacao = p.PedidoLiberacao,
                    LiberacaoNome = p.PedidoLiberacaoNome,
                    Posicao = p.PedidoPosicaoNome,
                    Data = p.PedidoDataEmissao,
                    DataEntrega = p.PedidoDataEntrega,
                    Valor = p.PedidoValor,
                    Fato = p.Fato,
                    OperacaoCompleta = p.OperacaoCompleta,
                    FilialCompleta = p.FilialCompleta,
                    Tipo = p.PedidoTipo,
                    TipoNome = p.PedidoTipoNome,
                    NomeCCusto = p.CodCCusto,
                    VendedorCompleto = p.VendedorCompleto,
                    CliforCompleto = p.CliforCompleto,
                    Tic = p.PedidoTic,
                    Origem = p.PedidoOrigem,
                    Motivo = p.PedidoMotivoNaoLiberacao,
                    Observacao = p.PedidoObservacao,
                    IdRota = p.IdRota,
                    IdCarga = p.IdCarga,
                    IdCPG = p.IdCPG,
                    NomeCPG = p.NomeCPG,
                    TaxaEntrega = p.ItemTaxaEntrega,
                    Qualidade = p.Qualidade
                });
            }

            // All four list grids are rebound to the new lists. The product summary is cleared
            // because it was summed from the lines of the previous search.
            GridPedidos.DataSource = pedidos;
            GridItens.DataSource = listaItens;
            GridBackorders.DataSource = listaBackorders;
            GridOrcamentos.DataSource = listaOrcamentos;
            GridResumoProduto.DataSource = null;

            // Returns the refresh button to the text "Reciclar" and to the exit button's colour,
            // whatever they showed before.
            BtReciclar.Text = "Reciclar";
            BtReciclar.BackColor = CmSair.BackColor;
            // The total also covers the filtering, grouping and binding, so it is at least the
            // query time.
            TbTempoTotal.Text = (DateTime.Now - inicio).TotalSeconds.ToString("N2");
        }

        /// <summary>
        /// Reruns the whole search with the current options. If GetPainel throws, listaItens is
        /// never reassigned, so the grids keep the previous search.
        /// </summary>
        private void CmReciclar_Click(object sender, EventArgs e)
        {
            try
            {
                BuscaInicial();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.Name + " - Falha na reciclagem. \n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmSair.Focus();
            }
        }

        /// <summary>
        /// Sums the lines of the last search by product, keeping the types ticked (normal, quote,
        /// backorder) and the branches, sellers and facts listed ("*" or blank is all). The
        /// balance and availability are the product's, and what is asked beyond the balance is
        /// to buy.
        /// </summary>
        private void BtCalcularResumo_Click(object sender, EventArgs e)
        {
            try
            {
                // The three filters are read again on each click, so edits to the lists apply
                // without a new search.
                List<string> filiais = Lista(TbFiliaisLista.Text);
                List<string> vendedores = Lista(TbVendedoresLista.Text);
                List<string> fatos = Lista(TbFatosLista.Text);
                // A line passes only if its type is ticked and it matches each non-empty list.
                // With none of the three types ticked, no line passes and the summary comes out
                // empty. The query is deferred and runs when GroupBy enumerates it.
                var linhas = listaItens.Where(x =>
                    ((CkNormais.Checked && x.ItemTipo == "N") || (CkOrcamentos.Checked && x.ItemTipo == "C") || (CkBackOrder.Checked && x.ItemTipo == "B"))
                    && (filiais.Count == 0 || filiais.Contains(x.CodFilial))
                    && (vendedores.Count == 0 || vendedores.Contains(x.CodVendedor))
                    && (fatos.Count == 0 || fatos.Contains(x.Fato)));

                List<Modelo.Cadastro.PedidoItemResumo> resumo = new List<Modelo.Cadastro.PedidoItemResumo>();
                // One row per product code: lines of the same product from different branches,
                // sellers or orders are merged into it.
                foreach (var grupo in linhas.GroupBy(x => x.ItemCodProduto))
                {
                    // Everything except Solicitada is taken from the group's first line, including
                    // Saldo, Disponivel (from ItemDisponivelGeral), CodFilial and CodCCusto, even
                    // when the group spans several branches.
                    Modelo.Cadastro.PedidoPainel p = grupo.First();
                    Modelo.Cadastro.PedidoItemResumo r = new Modelo.Cadastro.PedidoItemResumo
                    {
                        CodProduto = p.ItemCodProduto,
                        NomeProduto = p.ItemNome,
                        Unidade = p.ItemUnidade,
                        Saldo = p.ItemSaldo,
                        Solicitada = grupo.Sum(x => x.ItemQuantidade),
                        Disponivel = p.ItemDisponivelGeral,
                        NomeCategoria = p.ItemCodCategoria,
                        TipoProduto = p.ItemTipoProduto,
                        CodFilial = p.CodFilial,
                        CodCCusto = p.CodCCusto
                    };
                    // Worked example: Solicitada 12 with Saldo 5 gives AComprar 7; with Saldo 20
                    // it gives 0 rather than -8.
                    r.AComprar = Math.Max(0, r.Solicitada - r.Saldo);
                    resumo.Add(r);
                }
                // Rows are sorted by product code with the default string comparison before
                // binding.
                GridResumoProduto.DataSource = resumo.OrderBy(x => x.CodProduto).ToList();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.Name + " - Falha no cálculo do resumo por produto. \n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // The codes of a comma-separated list; blank or "*" gives an empty list, meaning all.
        private static List<string> Lista(string texto)
        {
            // Returning an empty list is what the callers read as "no filter", both for blank text
            // and for "*".
            if (texto.Trim() == "" || texto.Trim() == "*") return new List<string>();
            // Example: "01, 02,,03" gives "01", "02" and "03"; the empty piece between the two
            // commas is dropped. Codes are matched exactly after trimming, so "1" does not match
            // "01".
            return texto.Split(',').Select(x => x.Trim()).Where(x => x != "").ToList();
        }

        /// <summary>
        /// Saves the options of the Memória and Produtos tabs for this user and screen; fm_Load
        /// restores them.
        /// </summary>
        private void BtMemoria_Click(object sender, EventArgs e)
        {
            // Seven entries are written under the same user and form key that fm_Load reads. What
            // Gravar does with entries already stored is up to MemoriaDAL.
            Modelo.Cadastro.Memoria memoria = new Modelo.Cadastro.Memoria(Modelo.Cadastro.Comum.CodUsuario, Name);
            memoria.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Dias", C2 = CmDiasPedidos.Text.Trim() });
            // The balance scope uses the same F/C/G encoding that BuscaInicial sends to the query.
            memoria.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Saldo", C2 = RbUsarSaldoFilial.Checked ? "F" : RbUsarSaldoCCusto.Checked ? "C" : "G" });
            memoria.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Progressiva", C2 = CkDisponibilidadeProgressiva.Checked ? "S" : "N" });
            memoria.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Posicoes", C2 = TbPosicoesLista.Text.Trim() });
            memoria.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Filiais", C2 = TbFiliaisLista.Text.Trim() });
            memoria.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Vendedores", C2 = TbVendedoresLista.Text.Trim() });
            memoria.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Fatos", C2 = TbFatosLista.Text.Trim() });
            Persistencia.Cadastro.MemoriaDAL.Gravar(memoria);
        }

        /// <summary>
        /// Opens the order under the current row of the active tab in the order screen. Only
        /// sales orders (Fato "SAI") have one.
        /// </summary>
        private void BtEdicao_Click(object sender, EventArgs e)
        {
            try
            {
                // A codigo of zero stands for "no order chosen" and is tested below.
                int codigo = 0;
                string fato = "";
                // On the orders tab, the current row is a PedidoPainelCab header; the type pattern
                // also rejects a null CurrentItem.
                if (Tab.SelectedTab == AbaPedidos && GridPedidos.CurrentItem is Modelo.Cadastro.PedidoPainelCab cab)
                {
                    codigo = cab.Id;
                    fato = cab.Fato;
                }
                // grid stays null on the orders tab and on any other tab, so the null-conditional
                // check below fails there and keeps the header values, if any.
                Syncfusion.WinForms.DataGrid.SfDataGrid grid = null;
                if (Tab.SelectedTab == AbaPedidosItens) grid = GridItens;
                if (Tab.SelectedTab == AbaBackorder) grid = GridBackorders;
                if (Tab.SelectedTab == AbaOrcamento) grid = GridOrcamentos;
                if (grid?.CurrentItem is Modelo.Cadastro.PedidoPainel item)
                {
                    codigo = item.PedidoId;
                    fato = item.Fato;
                }
                // This is reached with codigo zero when no row is current or when the active tab
                // has no order grid, such as the product summary.
                if (codigo == 0)
                {
                    MessageBox.Show(this.Name + " - Escolha um pedido.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Orders with any other Fato open nothing and show no message.
                if (fato == "SAI")
                {
                    // Each click opens a new non-modal order window for the chosen order, separate
                    // from this panel.
                    TortaVio.Pedidos.FmPedidosSaida disparaForm = new TortaVio.Pedidos.FmPedidosSaida(codigo);
                    disparaForm.Show();
                    disparaForm.Focus();
                }
            }
            catch (Exception ex)
            {
                // A failure while opening the order window is reported here, and the panel stays
                // as it was.
                MessageBox.Show(this.Name + " - Falha no disparo de edição de pedido. \n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
