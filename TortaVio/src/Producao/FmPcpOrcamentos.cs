/*
 * Windows Forms editor for the header of a PcpOrcamento record; its controls are fields of this
 * partial class. On load it binds the lookup combos, closes at once if the user's permission for
 * this form is blocked, and otherwise restores the user's saved defaults into the header controls
 * and their "Inicial" twins on the memory tab. Leaving the Id field reads the record, copies it
 * into the controls, runs CalcularFaltas and Mostragem on it, keeps it in orcamento and calls
 * Totalizacao. The other Leave handlers each check one field through the DAL, where a non-empty
 * returned string counts as failure. KeyDown handlers open search dialogs that pass the chosen
 * code back through the shared static Comum.PesquisaColuna1.
 */
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Comercial;
using Modelo.Financeiro;
using Modelo.Producao;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TortaVio._Util;
using TortaVio.Comercial;
using TortaVio.Financeiro;
using TortaVio.Pesquisa;

namespace TortaVio.Producao
{
    public partial class FmPcpOrcamentos : Form
    {
        private Button BtSair;
        private ComboBox CmFuncoes;
        private ToolTip cmTip;
        private ErrorProvider CmErro;
        private Label label1;
        private DateTimePicker CmData;
        private Label label34;
        private Label label36;
        private TextBox CmDescricao;
        private Button BtExcluir;
        private ComboBox CmTipo;
        private Label label2;
        private ComboBox CmFilial;
        private Label label17;
        private TextBox CmCorretor;
        private Label label3;
        private TextBox CmCliente;
        private Label label11;
        private Label label15;
        private ComboBox CmVendedores;
        private DateTimePicker CmDataValidade;
        private Label label4;
        private Label CmCorretorNome;
        private Label CmClienteNome;
        private Label label6;
        private TextBox CmQuantidade;
        private Label label5;
        private TextBox CmProduto;
        private Button CmBuscarInsumos;
        private Label label14;
        private Label label13;
        private TextBox CmDesconto;
        private Label label12;
        private Label label10;
        private Label label9;
        private Label label8;
        private Label label7;
        private TextBox CmProdutoNome;
        private Button BtGravar;
        private Button BtAutorizar;
        private Button BtImprimir;
        private ComboBox CmModelo;
        private Label label16;
        private Label label45;
        private ComboBox CmCondicao;
        private TextBox CmId;
        private TabControl TabTab;
        private TabPage TabAbaItens;
        private TabPage TabAbaEvolucao;
        private Label label18;
        private TextBox CmQuantidadeTerceiro;
        private Label CmUnidade;
        private Label label21;
        private TextBox CmQuantidadeItem;
        private Label label22;
        private TextBox CmNomeItem;
        private Label label23;
        private TextBox CmCodigoItem;
        private Button CmExcluirItem;
        private Button CmEditarItem;
        private Label label24;
        private TextBox CmPrecoItem;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridItens;
        private Label label26;
        private TextBox TbAcao;
        private Label label25;
        private TextBox TbDiagnostico;
        private Label label20;
        private TextBox TbMotivo;
        private TabPage TabAbaSerie;
        private Label label27;
        private TextBox TbSeries;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbPedido;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbVrServico;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbVrPecas;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbVrTotal;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbValorFinal;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbOS;
        private TabPage TabAbaMemoria;
        private Label label19;
        private ComboBox CbCondicaoInicial;
        private ComboBox CbModeloInicial;
        private Label label28;
        private Label LbCorretorInicial;
        private Label LbClienteInicial;
        private TextBox TbCorretorInicial;
        private Label label31;
        private TextBox TbClienteInicial;
        private Label label32;
        private Label label33;
        private ComboBox CbVendedorInicial;
        private ComboBox CbFilialInicial;
        private Label label37;
        private Button TbGravarMemoria;
        private Label label29;
        private ComboBox CbCCustoInicial;
        private Label label30;
        private ComboBox CbOperacaoInicial;
        private TabPage TabAbaSolicitacao;
        private Label label35;
        private ComboBox CbCCusto;
        private Label label38;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridSolicitacoes;
        private Button CmGerarSolicitacoes;
        private Button BtCalcularSolicitacoes;
        /// <summary>
        /// Filled in fm_Load by MenuItemDAL.GetPermissao, keyed by the form's Name, and then passed
        /// to PermissaoDAL.Bloqueado to decide whether the form may stay open.
        /// </summary>
        private Permissao permissao = new Permissao();
        /// <summary>
        /// Public current record. It starts as an empty instance, and CmId_Leave replaces it with
        /// the instance it has just read, whether or not a record with that Id was found.
        /// </summary>
        public PcpOrcamento orcamento = new PcpOrcamento();
        /// <summary>
        /// Starts as an empty list, so it is not null before anything fills it.
        /// </summary>
        private IList<CompraSolicitacao> solicitacoes = new List<CompraSolicitacao>();
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent only builds the controls; all data loading waits for fm_Load.
        /// </summary>
        public FmPcpOrcamentos()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters here. The combos are bound before the saved defaults are applied, because
        /// SelectedValue can only select a value that exists in the bound list. The permission
        /// check comes before the memory read, so a blocked user closes the form without any
        /// defaults being loaded and without Montagem running.
        /// </summary>
        private void fm_Load(object sender, EventArgs e)
        {
            // The discount starts as "0" rather than blank, so a new record shows no discount
            // until the user types one.
            CmDesconto.Text = "0";
            // The four entries go in at fixed indexes 0 to 3. Selecting the index-0 text makes the
            // combo show the "+ Funções" placeholder until an action is picked.
            CmFuncoes.Items.Insert(0, "+ Funções");
            CmFuncoes.Items.Insert(1, "Autorização");
            CmFuncoes.Items.Insert(2, "Emissão");
            CmFuncoes.Items.Insert(3, "Copiar");
            CmFuncoes.SelectedItem = "+ Funções";
            // carregando combo tabela index do aplicativo
            CmFilial.DataSource = Persistencia.Cadastro.FilialDAL.GetCombo().Tables[0];
            CmFilial.DisplayMember = "Nome";
            CmFilial.ValueMember = "Codigo";
            // Combos da Memoria
            CbFilialInicial.DataSource = Persistencia.Cadastro.FilialDAL.GetCombo().Tables[0];
            CbFilialInicial.DisplayMember = "Nome";
            CbFilialInicial.ValueMember = "Codigo";
            // carregando combo tabela index do aplicativo
            CmVendedores.DataSource = Persistencia.Cadastro.VendedorDAL.GetCombo().Tables[0];
            CmVendedores.DisplayMember = "Nome";
            CmVendedores.ValueMember = "Codigo";
            // Combos da Memoria CmVendedores
            CbVendedorInicial.DataSource = Persistencia.Cadastro.VendedorDAL.GetCombo().Tables[0];
            CbVendedorInicial.DisplayMember = "Nome";
            CbVendedorInicial.ValueMember = "Codigo";
            // carregando combo tabela index do aplicativo
            CmTipo.DataSource = PcpOrcamento.Tipos;
            CmTipo.ValueMember = "C1";
            CmTipo.DisplayMember = "C2";
            // carregando combo tabela index do aplicativo
            CmModelo.DataSource = Persistencia.Cofiguracao.ModelumLayoutDAL.GetCombo("ORCAMENTO","F").Tables[0];
            CmModelo.DisplayMember = "Nome";
            CmModelo.ValueMember = "Codigo";
            // Combos da Memoria CmModelo
            CbModeloInicial.DataSource = Persistencia.Cofiguracao.ModelumLayoutDAL.GetCombo("ORCAMENTO", "F").Tables[0];
            CbModeloInicial.DisplayMember = "Nome";
            CbModeloInicial.ValueMember = "Codigo";
            // carregando combo tabela index do aplicativo
            CmCondicao.DataSource = Persistencia.Cadastro.CPGDAL.GetCombo().Tables[0];
            CmCondicao.DisplayMember = "Nome";
            CmCondicao.ValueMember = "Codigo";
            // Combos da Memoria
            CbCondicaoInicial.DataSource = Persistencia.Cadastro.CPGDAL.GetCombo().Tables[0];
            CbCondicaoInicial.DisplayMember = "Nome";
            CbCondicaoInicial.ValueMember = "Codigo";
            // carregando combo tabela index do aplicativo
            CbOperacaoInicial.DataSource = Persistencia.Cadastro.OperacaoDAL.GetCombo().Tables[0];
            CbOperacaoInicial.DisplayMember = "Nome";
            CbOperacaoInicial.ValueMember = "Codigo";
            // carregando combo tabela index do aplicativo
            CbCCusto.DataSource = Persistencia.Cadastro.CCustoDAL.GetCombo().Tables[0];
            CbCCusto.DisplayMember = "Nome";
            CbCCusto.ValueMember = "Codigo";
            // Combos da Memoria
            CbCCustoInicial.DataSource = Persistencia.Cadastro.CCustoDAL.GetCombo().Tables[0];
            CbCCustoInicial.DisplayMember = "Nome";
            CbCCustoInicial.ValueMember = "Codigo";

            // GetPermissao fills permissao for this form's Name. If Bloqueado reports a block,
            // Close is followed by return, so nothing below runs.
            Persistencia.Configuracao.MenuItemDAL.GetPermissao(Name, permissao);
            if (Persistencia.Cadastro.PermissaoDAL.Bloqueado(permissao))
            {
                Close();
                return;
            }

            // The memory lookup is keyed by the form's Name and the logged-in user's code. The
            // loop below runs over whatever Memorias holds after Ler, whatever retorno_memor
            // contains.
            Memoria memoria = new Memoria();
            memoria.Funcionalidade = Name;
            memoria.CodUsuario = Comum.CodUsuario;
            string retorno_memor = Persistencia.Cadastro.MemoriaDAL.Ler(memoria);
            // C1 is the key and C2 the stored value. Filial, Cliente, Vendedor, Corretor, Modelo,
            // Condicao and CCusto set both the header control and its memory-tab twin. Tipo and
            // Produto set only the header, and Operacao sets only the memory tab. Unknown keys are
            // ignored, and if a key repeats, the last tuple's value wins.
            foreach (Tupla t in memoria.Memorias)
            {
                if (t.C1 == "Filial")
                {
                    CmFilial.SelectedValue = t.C2;
                }
                if (t.C1 == "Filial")
                {
                    CbFilialInicial.SelectedValue = t.C2;
                }
                if (t.C1 == "Tipo")
                {
                    CmTipo.SelectedValue = t.C2;
                }
                if (t.C1 == "Cliente")
                {
                    CmCliente.Text = t.C2;
                }
                if (t.C1 == "Cliente")
                {
                    TbClienteInicial.Text = t.C2;
                }
                if (t.C1 == "Vendedor")
                {
                    CmVendedores.SelectedValue = t.C2;
                }
                if (t.C1 == "Vendedor")
                {
                    CbVendedorInicial.SelectedValue = t.C2;
                }
                if (t.C1 == "Corretor")
                {
                    CmCorretor.Text = t.C2;
                }
                if (t.C1 == "Corretor")
                {
                    TbCorretorInicial.Text = t.C2;
                }
                if (t.C1 == "Produto")
                {
                    CmProduto.Text = t.C2;
                }
                if (t.C1 == "Modelo")
                {
                    CmModelo.SelectedValue = t.C2;
                }
                if (t.C1 == "Modelo")
                {
                    CbModeloInicial.SelectedValue = t.C2;
                }
                if (t.C1 == "Condicao")
                {
                    CmCondicao.SelectedValue = t.C2;
                }
                if (t.C1 == "Condicao")
                {
                    CbCondicaoInicial.SelectedValue = t.C2;
                }
                if (t.C1 == "Operacao")
                {
                    CbOperacaoInicial.SelectedValue = t.C2;
                }
                if (t.C1 == "CCusto")
                {
                    CbCCusto.SelectedValue = t.C2;
                }
                if (t.C1 == "CCusto")
                {
                    CbCCustoInicial.SelectedValue = t.C2;
                }
            }
            // The alternating row colours are applied to both grids before Montagem, which is
            // called last, after every combo is bound and every default is applied.
            UtilTortaVio.AlternaCorLinhasGrid(GridItens);
            UtilTortaVio.AlternaCorLinhasGrid(GridSolicitacoes);
            Montagem();
        }

        /// <summary>
        /// Each time the Id field gets focus its text is replaced with "0", so an earlier number is
        /// discarded and the user types a new one or picks one with F1.
        /// </summary>
        private void CmId_Enter(object sender, EventArgs e)
        {
            CmId.Text = "0";
        }

        /// <summary>
        /// F1 opens the budget search modally. When it closes, a non-empty Comum.PesquisaColuna1 is
        /// taken as the chosen Id and written to the field, and leaving the field then loads it.
        /// </summary>
        private void CmId_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                FmPcpOrcamentosPesq fmPcpOrcamentosPesq = new Pesquisa.FmPcpOrcamentosPesq();
                fmPcpOrcamentosPesq.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    CmId.Text = Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// Loads the typed Id into a new PcpOrcamento, fills the controls when the read succeeds,
        /// and then runs the same follow-up steps whether or not the record exists. Any exception
        /// along the way ends in the error box at the bottom.
        /// </summary>
        private void CmId_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmId, "");
            try
            {
                PcpOrcamento pedido = new PcpOrcamento();
                // A non-empty ConsistirNumero result flags the field and moves focus to BtSair,
                // and the method then carries on. If the text is not an integer, int.Parse below
                // throws and the catch shows the read-failure box.
                if (Persistencia.Producao.PcpOrcamentoDAL.ConsistirNumero(CmId.Text) != "")
                {
                    CmErro.SetError(CmId, "Id inválido.");
                    BtSair.Focus();
                }
                // The product name and the quantity are reset before the read. An Id that is not
                // found therefore shows a blank product name and a quantity of 1, while the other
                // header controls keep whatever they held.
                CmProdutoNome.Text = "";
                CmQuantidade.Text = "1";
                pedido.Id = int.Parse(CmId.Text);
                string retorno_id = Persistencia.Producao.PcpOrcamentoDAL.Ler(pedido);
                // The buttons start in the not-found state, with delete off and input search on. A
                // successful read flips both, so only an existing record can be deleted.
                BtExcluir.Enabled = false;
                CmBuscarInsumos.Enabled = true;
                // Ler returns "" on success, and only then are the record's fields copied into the
                // controls.
                if (retorno_id == "")
                {
                    CmTipo.SelectedValue = pedido.Tipo;
                    CmDataValidade.Value = pedido.DataValidade;
                    BtExcluir.Enabled = true;
                    CmBuscarInsumos.Enabled = false;
                    CmFilial.SelectedValue = pedido.CodFilial;
                    CmCliente.Text = pedido.Cliente.Codigo;
                    CmClienteNome.Text = Util.Truncar(pedido.Cliente.Nome,0);
                    CbCCusto.SelectedValue = pedido.CodCCusto;
                    CmVendedores.SelectedValue = pedido.CodVendedor;
                    CmCorretor.Text = pedido.CodCorretor;
                    CmCorretorNome.Text = pedido.CodCorretor;
                    CmProduto.Text = pedido.Produto.Codigo;
                    CmProdutoNome.Text = pedido.Produto.Nome;
                    CmQuantidade.Text = pedido.Quantidade.ToString();
                    CmData.Value = pedido.DataOrcamento;
                    CmDescricao.Text = pedido.Descricao.Trim();
                    // N2 gives two decimals with the current culture's separators. For example,
                    // 1234.5 shows as "1,234.50" under en-US and "1.234,50" under pt-BR.
                    CmDesconto.Text = pedido.Desconto.ToString("N2");
                    CmCondicao.SelectedValue = pedido.Condicao.Codigo;
                    CmModelo.SelectedValue = pedido.Modelo.Codigo;
                    TbMotivo.Text = pedido.TextoMotivo.Trim();
                    TbDiagnostico.Text = pedido.TextoDiagnostico.Trim();
                    TbAcao.Text = pedido.TextoAcao.Trim();
                    TbSeries.Text = pedido.Series.Trim();
                    // The OS and Pedido ids are shown as plain integer text in read-only style
                    // boxes.
                    TbOS.Text = pedido.OS.Id.ToString();
                    TbPedido.Text = pedido.Pedido.Id.ToString();
                }
                // ** crítica das faltas **//
                CalcularFaltas(pedido);
                // prepara mostragem 
                Mostragem(pedido);
                // CalcularFaltas and Mostragem have already run on this same instance, either the
                // record read or the empty one when nothing was found. The form-level orcamento
                // now points to it before Totalizacao is called.
                orcamento = pedido;
                Totalizacao();
            }
            catch (Exception ex)
            {
                // The message starts with the form's Name. Controls already filled before the
                // exception keep their values.
                MessageBox.Show(Name + " -   Falha na leitura \n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Checks the trimmed code of the selected filial; a null selection becomes an empty code.
        /// A non-empty return from FilialDAL.Ler puts the error icon on the combo.
        /// </summary>
        private void CmFilial_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmFilial, "");
            Filial filial = new Filial();
            filial.Codigo = (CmFilial.SelectedValue?.ToString() ?? "").Trim();
            string retorno = Persistencia.Cadastro.FilialDAL.Ler(filial);
            if (retorno != "")
            {
                CmErro.SetError(CmFilial, "Filial Inválida.");
                filial.Nome = "Inválida";
            }
        }

        /// <summary>
        /// A null selection is checked as "P" rather than as an empty code.
        /// </summary>
        private void CmTipo_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmTipo, "");
            string retorno = Persistencia.Producao.PcpOrcamentoDAL.ConsistirTipo(CmTipo.SelectedValue?.ToString() ?? "P");
            if (retorno != "")
            {
                CmErro.SetError(CmTipo, "Tipo inválido.");
            }
        }

        /// <summary>
        /// The client code is trimmed before the lookup. On success the label shows the short name
        /// NomeReduzido, trimmed; on failure the label is cleared and the field is flagged.
        /// </summary>
        private void CmCliente_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCliente, "");
            CliFor cliente = new CliFor();
            cliente.Codigo = CmCliente.Text.Trim();
            string retorno = Persistencia.Cadastro.CliforDAL.Ler(cliente);
            if (retorno != "")
            {
                CmErro.SetError(CmCliente, "Cliente Inválido.");
                CmClienteNome.Text = "";
            }
            else
            {
                CmClienteNome.Text = cliente.NomeReduzido.Trim();
            }
        }

        /// <summary>
        /// The shared Comum.PesquisaColuna1 is cleared on every key press, so a search dialog
        /// closed without a choice leaves the client field unchanged.
        /// </summary>
        private void CmCliente_KeyDown(object sender, KeyEventArgs e)
        {
            Comum.PesquisaColuna1 = "";
            if (e.KeyCode == Keys.F1)
            {
                TortaVio.Pesquisa.FmCliforPesq fmCliforPesq = new TortaVio.Pesquisa.FmCliforPesq();
                fmCliforPesq.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    CmCliente.Text = Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// A null selection becomes an empty code, which VendedorDAL.Ler is then asked to find.
        /// </summary>
        private void CmVendedor_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmVendedores, "");
            Vendedor vendedor = new Vendedor();
            vendedor.Codigo = CmVendedores.SelectedValue?.ToString() ?? "";
            string retorno = Persistencia.Cadastro.VendedorDAL.Ler(vendedor);
            if (retorno != "")
            {
                CmErro.SetError(CmVendedores, "Vendedor inválido.");
            }
        }

        /// <summary>
        /// A blank corretor is accepted: no lookup runs, the error stays cleared and the name label
        /// keeps its text. Otherwise the code is read as a CliFor, and the label gets the full Nome
        /// on success or is cleared on failure.
        /// </summary>
        private void CmCorretor_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCorretor, "");
            CliFor cliente = new CliFor();
            cliente.Codigo = CmCorretor.Text.Trim();
            if (cliente.Codigo != "")
            {
                string retorno = Persistencia.Cadastro.CliforDAL.Ler(cliente);
                if (retorno != "")
                {
                    CmErro.SetError(CmCorretor, "Corretor Inválido.");
                    cliente.Nome = "Inválido";
                    CmCorretorNome.Text = "";
                }
                else
                {
                    CmCorretorNome.Text = cliente.Nome;
                }
            }
        }

        /// <summary>
        /// A null selection becomes an empty code before CCustoDAL.Ler checks it.
        /// </summary>
        private void CbCCusto_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CbCCusto, "");
            CCusto cCusto = new CCusto();
            cCusto.Codigo = CbCCusto.SelectedValue?.ToString() ?? "";
            string retorno = Persistencia.Cadastro.CCustoDAL.Ler(cCusto);
            if (retorno != "")
            {
                CmErro.SetError(CbCCusto, "C de Custo inválido.");
            }
        }

        /// <summary>
        /// The picked code goes to SelectedValue rather than Text, so it selects the matching entry
        /// of the bound cost-centre list.
        /// </summary>
        private void CbCCusto_KeyDown(object sender, KeyEventArgs e)
        {
            Comum.PesquisaColuna1 = "";
            if (e.KeyCode == Keys.F1)
            {
                TortaVio.Pesquisa.FmCCustosPesq fmCCustosPesq = new FmCCustosPesq();
                fmCCustosPesq.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    CbCCusto.SelectedValue = Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// Same search pattern as the client field, using the CliFor search dialog, because
        /// corretor codes are read through CliforDAL in CmCorretor_Leave.
        /// </summary>
        private void CmCorretor_KeyDown(object sender, KeyEventArgs e)
        {
            Comum.PesquisaColuna1 = "";
            if (e.KeyCode == Keys.F1)
            {
                TortaVio.Pesquisa.FmCliforPesq fmCliforPesq = new TortaVio.Pesquisa.FmCliforPesq();
                fmCliforPesq.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    CmCorretor.Text = Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// The product code is trimmed and read through ProdutoDAL. On success the name box shows
        /// the product's Nome; on failure it is cleared and the field is flagged.
        /// </summary>
        private void CmProduto_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmProduto, "");
            Produto produto = new Produto();
            produto.Codigo = CmProduto.Text.Trim();
            string retorno = Persistencia.Cadastro.ProdutoDAL.Ler(produto);
            if (retorno != "")
            {
                CmErro.SetError(CmProduto, "Produto inválido.");
                produto.Nome = "Inválido";
                CmProdutoNome.Text = "";
            }
            else
            {
                CmProdutoNome.Text = produto.Nome;
            }
        }

        /// <summary>
        /// Two searches feed the same field: F1 opens the product search and F6 the engineering
        /// search. Both return through Comum.PesquisaColuna1, which is cleared first so a dialog
        /// closed without a choice changes nothing.
        /// </summary>
        private void CmProduto_KeyDown(object sender, KeyEventArgs e)
        {
            Comum.PesquisaColuna1 = "";
            if (e.KeyCode == Keys.F1)
            {
                TortaVio.Pesquisa.FmProdutosPesq fmProdutosPesq = new TortaVio.Pesquisa.FmProdutosPesq();
                fmProdutosPesq.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    CmProduto.Text = Comum.PesquisaColuna1;
                }
            }
            if (e.KeyCode == Keys.F6)
            {
                FmPcpEngenhariaPesq fmPcpEngenhariaPesq = new FmPcpEngenhariaPesq();
                fmPcpEngenhariaPesq.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    CmProduto.Text = Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// The quantity is passed to ConsistirQuantidade as raw text, so text that is not a number
        /// is judged by that routine rather than parsed here.
        /// </summary>
        private void CmQuantidade_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmQuantidade, "");
            string retorno = Persistencia.Producao.PcpOrcamentoDAL.ConsistirQuantidade(CmQuantidade.Text);
            if (retorno != "")
            {
                CmErro.SetError(CmQuantidade, "Quantidade inválida.");
            }
        }

        /// <summary>
        /// Value.ToString() uses the current culture's date and time format, so the text
        /// ConsistirDataOrcamento receives depends on the machine's regional settings.
        /// </summary>
        private void CmData_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmData, "");
            string retorno = Persistencia.Producao.PcpOrcamentoDAL.ConsistirDataOrcamento(CmData.Value.ToString());
            if (retorno != "")
            {
                CmErro.SetError(CmData, "Data inválida.");
            }
        }

        /// <summary>
        /// The validity date is sent as culture-formatted text in the same way as the budget date.
        /// </summary>
        private void CmDataValidade_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmDataValidade, "");
            string retorno = Persistencia.Producao.PcpOrcamentoDAL.ConsistirDataValidade(CmDataValidade.Value.ToString());
            if (retorno != "")
            {
                CmErro.SetError(CmDataValidade, "Data de validade inválida.");
            }
        }

        /// <summary>
        /// The description is sent untrimmed, exactly as typed.
        /// </summary>
        private void CmDescricao_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmDescricao, "");
            string retorno = Persistencia.Producao.PcpOrcamentoDAL.ConsistirDescricao(CmDescricao.Text);
            if (retorno != "")
            {
                CmErro.SetError(CmDescricao, "Descrição inválida.");
            }
        }

        /// <summary>
        /// Totalizacao runs after the check even when the discount is flagged, so the totals are
        /// recalculated every time this field loses focus.
        /// </summary>
        private void CmDesconto_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmDesconto, "");
            string retorno = Persistencia.Producao.PcpOrcamentoDAL.ConsistirDesconto(CmDesconto.Text);
            if (retorno != "")
            {
                CmErro.SetError(CmDesconto, "Desconto inválido.");
            }
            Totalizacao();
        }
    }
}
