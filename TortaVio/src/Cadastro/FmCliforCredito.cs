/*
 * Shows and edits the credit, sales and approval data of one client or supplier record in a
 * Windows Forms screen. On load it fills the lookup combos from the DAL classes, checks the user's
 * permission for this form, and restores the combo choices remembered for this user and form.
 * Leaving the id box reads the record through CliforDAL.Ler, copies its fields into the controls,
 * resets the financial summary and list views, loads the notes, and keeps the record in the clifor
 * field. Most other Leave handlers send one control's value to a CliforDAL.Consistir method and
 * show any non-empty message it returns through the CmErro error provider. That mark is cleared
 * first, so a corrected value removes it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Modelo;
using Modelo.Cadastro;
using Persistencia.Cadastro;
using Persistencia.Configuracao;
using MemoriaDAL = Persistencia.Cadastro.MemoriaDAL;

namespace TortaVio.Cadastro
{
    public partial class FmCliforCredito : Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button CmGravar;
        private System.Windows.Forms.Button CmSair;
        private System.Windows.Forms.TextBox CmId;
        private System.Windows.Forms.ToolTip cmTip;
        private System.Windows.Forms.ErrorProvider CmErro;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage cmTab;
        private System.Windows.Forms.TextBox CmCentralizadora;
        private System.Windows.Forms.TextBox CmNomeReduzido;
        private System.Windows.Forms.TextBox CmNome;
        private System.Windows.Forms.TextBox cmRenda;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label cmCentralizadoraNome;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.ComboBox CmCategoriaCredito;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.ComboBox CmPerfil;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.DateTimePicker cmHabilitacaoData;
        private System.Windows.Forms.TextBox cmHabilitacaoCodigo;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.ComboBox CmHabilitacaoSituacao;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.TextBox cmQualidade;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.TextBox cmCompras;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.ComboBox CmGrupoPrecos;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.ComboBox CmGrupoImposto;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.ComboBox CmTerritorio;
        private System.Windows.Forms.ComboBox CmCarteira;
        private System.Windows.Forms.ComboBox CmVendedor;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TextBox cmFicha;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.TextBox cmTexto;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.TextBox CmAtrasoMedio;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.TextBox cmMorAtraso;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.DateTimePicker cmUltimaCompra;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.DataGridView CmAnotacoes;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.Button CmPesquisarPedido;
        private System.Windows.Forms.CheckBox CmPedidosFechados;
        private System.Windows.Forms.CheckBox CmPedidosAbertos;
        private System.Windows.Forms.ListView CmPedidos;
        private System.Windows.Forms.CheckBox CmPedidosComItens;
        private System.Windows.Forms.TextBox CmDescIncondicional;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.TextBox CmLinhasPedidos;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TextBox CmVendedorLista;
        private System.Windows.Forms.Label label99;
        private System.Windows.Forms.TextBox CmInscricaoMunicipal;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.TextBox CmSaldo;
        private System.Windows.Forms.Label CmSaldoTexto;
        private System.Windows.Forms.TextBox CmSaldoAAplicar;
        private System.Windows.Forms.Label label92;
        private System.Windows.Forms.TextBox CmVrAplicado;
        private System.Windows.Forms.Label label93;
        private System.Windows.Forms.TextBox CmRemetido;
        private System.Windows.Forms.Label label94;
        private System.Windows.Forms.TextBox CmRecebido;
        private System.Windows.Forms.Label label95;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.TextBox CmLinhasFicha;
        private System.Windows.Forms.Label cmLimiteDisponivel;
        private System.Windows.Forms.Label label73;
        private System.Windows.Forms.Label cmPagarAtraso;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.Label cmPagarAberto;
        private System.Windows.Forms.Label label69;
        private System.Windows.Forms.Label cmReceberAtraso;
        private System.Windows.Forms.Label label67;
        private System.Windows.Forms.Label cmReceberAberto;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.Label cmMorAtrasoFinanceiro;
        private System.Windows.Forms.Label label63;
        private System.Windows.Forms.Label cmAtrasoMedioFinanceiro;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.Label cmNumCompras;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label cmRendaFinanceira;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.CheckBox cmAberto;
        private System.Windows.Forms.CheckBox cmLiquidado;
        private System.Windows.Forms.Button CmPesquisarFichaFinanceira;
        private System.Windows.Forms.ListView cmFichaFinanceira;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.TextBox CmLinhasExtrato;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.CheckBox CmComItens;
        private System.Windows.Forms.Button CmPesquisarExtrato;
        private System.Windows.Forms.ListView cmExtrato;
        private System.Windows.Forms.Label label4;
        bool emMontagem = true;
        /// <summary>
        /// Starts as "C" and is replaced in fm_Load by whatever CliforSecundarioTipoDAL.GetDefault
        /// returns.
        /// </summary>
        string tipoEnderecoIniciante = "C";
        DateTimePicker dtp = new DateTimePicker();
        /// <summary>
        /// Filled by MenuItemDAL.GetPermissao in fm_Load and then tested by PermissaoDAL.Bloqueado
        /// to decide whether the form may stay open.
        /// </summary>
        Permissao permissao = new Permissao();
        /// <summary>
        /// Initial value written into the three CmLinhas boxes (ficha, pedidos and extrato) when
        /// the form loads.
        /// </summary>
        int linhas = 300;
        CliFor recebido = new CliFor();
        /// <summary>
        /// Holds the last record that CmId_Leave loaded successfully. It is assigned only at the
        /// very end of that handler, so a failed lookup leaves the previous record here.
        /// </summary>
        CliFor clifor = new CliFor();
        /// <summary>
        /// Copied into CmId during fm_Load.
        /// </summary>
        string codigoRecebido = "";
        /// <summary>
        /// Compared with the typed id in CmId_Leave. When they are equal, the not-found search
        /// prompt is skipped and the handler goes straight to the error message.
        /// </summary>
        string proximo = "";
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Only builds the controls. Lookup lists, permission checks and remembered values are all
        /// handled in fm_Load.
        /// </summary>
        public FmCliforCredito()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The order matters: combos are bound first, then the permission check runs, and only then
        /// are remembered selections applied. SelectedValue can only pick an item once the combo
        /// has its list.
        /// </summary>
        private void fm_Load(object sender, EventArgs e)
        {
            tipoEnderecoIniciante = CliforSecundarioTipoDAL.GetDefault();
            CmLinhasFicha.Text = linhas.ToString();
            CmLinhasPedidos.Text = linhas.ToString();
            CmLinhasExtrato.Text = linhas.ToString();

            // Montagem runs before any combo gets a data source.
            Montagem();
            // The approval status combo is bound to CliFor.HabilitacoesSituacoes with C1 as the
            // value and C2 as the text. The C1 field is what the check, the memory restore and the
            // record load all use as SelectedValue.
            CmHabilitacaoSituacao.DataSource = CliFor.HabilitacoesSituacoes;
            CmHabilitacaoSituacao.ValueMember = "C1";
            CmHabilitacaoSituacao.DisplayMember = "C2";

            // Each lookup follows the same pattern: a DataSet from GetCombo, its first table bound
            // with Codigo as value and Nome as text, then the DataSet disposed while the combo
            // keeps the bound table.
            DataSet dsTerritorio = TerritorioDAL.GetCombo();
            CmTerritorio.DataSource = dsTerritorio.Tables[0];
            CmTerritorio.DisplayMember = "Nome";
            CmTerritorio.ValueMember = "Codigo";
            dsTerritorio.Dispose();
            DataSet dsGrupoImposto = GrupoImpostoDAL.GetCombo();
            CmGrupoImposto.DataSource = dsGrupoImposto.Tables[0];
            CmGrupoImposto.DisplayMember = "Nome";
            CmGrupoImposto.ValueMember = "Codigo";
            dsGrupoImposto.Dispose();
            // The price group lookup is bound directly to what GrupoPrecoDAL.GetCombo returns, not
            // to the first table of a DataSet.
            CmGrupoPrecos.DataSource = GrupoPrecoDAL.GetCombo();
            CmGrupoPrecos.DisplayMember = "Nome";
            CmGrupoPrecos.ValueMember = "Codigo";
            DataSet dsCategCredito = CatCreditoDAL.GetCombo();
            CmCategoriaCredito.DataSource = dsCategCredito.Tables[0];
            CmCategoriaCredito.DisplayMember = "Nome";
            CmCategoriaCredito.ValueMember = "Codigo";
            dsCategCredito.Dispose();
            DataSet dsVendedor = VendedorDAL.GetCombo();
            CmVendedor.DataSource = dsVendedor.Tables[0];
            CmVendedor.DisplayMember = "Nome";
            CmVendedor.ValueMember = "Codigo";
            dsVendedor.Dispose();
            DataSet dsCarteira = Persistencia.Cadastro.CarteiraDAL.GetCombo();
            CmCarteira.DataSource = dsCarteira.Tables[0];
            CmCarteira.DisplayMember = "Nome";
            CmCarteira.ValueMember = "Codigo";
            dsCarteira.Dispose();
            DataSet dsTipos = CliforPerfilDAL.GetCombo();
            CmPerfil.DataSource = dsTipos.Tables[0];
            CmPerfil.DisplayMember = "Nome";
            CmPerfil.ValueMember = "Codigo";
            dsTipos.Dispose();
            CmId.Text = codigoRecebido;
            // Numeric boxes start at 0 until a record is loaded in CmId_Leave.
            cmRenda.Text = 0.ToString();
            cmCompras.Text = 0.ToString();
            cmQualidade.Text = 0.ToString();
            CmAtrasoMedio.Text = 0.ToString();
            cmMorAtraso.Text = 0.ToString();
            CmDescIncondicional.Text = 0.ToString();
            CmDescIncondicional.Text = 0.ToString();
            //permissao
            MenuItemDAL.GetPermissao(Name, permissao);
            // A blocked user gets the form closed, and the return stops the memory restore below
            // from touching the disposed controls' values.
            if (PermissaoDAL.Bloqueado(permissao))
            {
                Close();
                return;
            }
            else
            {
                // Remembered values are keyed by the form's Name and the current user code. The
                // loop below runs on m.Memorias whatever string MemoriaDAL.Ler returns.
                Memoria m = new Memoria();
                m.Funcionalidade = Name;
                m.CodUsuario = Comum.CodUsuario;
                string erro = MemoriaDAL.Ler(m);
                // Each tuple's C1 names a combo and C2 holds the value to select in it. Keys not
                // tested below are ignored. The checks are independent ifs, so every matching key
                // is applied in list order.
                foreach (Tupla item in m.Memorias)
                {
                    if (item.C1.Equals("CategoriaCredito"))
                    {
                        CmCategoriaCredito.SelectedValue = item.C2;
                    }
                    if (item.C1.Equals("Vendedor"))
                    {
                        CmVendedor.SelectedValue = item.C2;
                    }
                    if (item.C1.Equals("Carteira"))
                    {
                        CmCarteira.SelectedValue = item.C2;
                    }
                    if (item.C1.Equals("Territorio"))
                    {
                        CmTerritorio.SelectedValue = item.C2;
                    }
                    if (item.C1.Equals("GrupoImpostos"))
                    {
                        CmGrupoImposto.SelectedValue = item.C2;
                    }
                    if (item.C1.Equals("GrupoPrecos"))
                    {
                        CmGrupoPrecos.SelectedValue = item.C2;
                    }
                    if (item.C1.Equals("HabilitacaoSituacao"))
                    {
                        CmHabilitacaoSituacao.SelectedValue = item.C2;
                    }
                    // Both the "Tipo" and the "Perfil" keys set CmPerfil, so when both are present
                    // the one later in m.Memorias decides the selection.
                    if (item.C1.Equals("Tipo"))
                    {
                        CmPerfil.SelectedValue = item.C2;
                    }
                    if (item.C1.Equals("Perfil"))
                    {
                        CmPerfil.SelectedValue = item.C2;
                    }
                }
            }
        }
        /// <summary>
        /// Enter is turned into Tab so the user can move between fields with it, and Escape closes
        /// the form.
        /// </summary>
        private void fm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The Enter key is marked handled so the focused control does not act on it. SendKeys
            // then moves focus, which fires the Leave validation of the field being left.
            if (e.KeyChar.CompareTo('\r') == 0)
            {
                e.Handled = true;
                SendKeys.Send("{TAB}");
            }
            if (e.KeyChar.CompareTo('\u001B') == 0)
            {
                Close();
            }
        }

        #region cliente/fornecedor
        private void CmId_Enter(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Validates the code, reads the record, and on success fills every tab from it. When the
        /// code is not found, it can open the client search and feed the chosen code back into
        /// CmId.
        /// </summary>
        private void CmId_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmId, "");
            // A non-empty message from ConsistirCodigo stops here with only the error mark, before
            // any read is attempted.
            if (!CliforDAL.ConsistirCodigo(CmId.Text).Equals(""))
            {
                CmErro.SetError(CmId, "Id Inválido.");
                return;
            }
            bool erro = false;
            // This local shadows the clifor field on purpose of scope: the field is overwritten
            // only after every control has been filled.
            CliFor clifor = new CliFor();
            clifor.Codigo = CmId.Text.Trim();
            // Ler fills the object in place and returns an error text. Any non-empty text counts
            // as not found.
            string callBackErro = CliforDAL.Ler(clifor);
            if (!callBackErro.Equals(""))
            {
                erro = true;
            }
            if (erro)
            {
                // The search prompt appears only for a non-empty code that differs from proximo.
                // Its default button is No.
                if (!CmId.Text.Trim().Equals(""))
                {
                    if (!CmId.Text.Trim().Equals(proximo))
                    {
                        string msg = "Não existe cliente com este código." + Environment.NewLine + Environment.NewLine;
                        msg = msg + "Pesquisar por " + CmId.Text.Trim() + " no cadastro de clientes e fornecedores?";
                        DialogResult r = MessageBox.Show(msg, "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                        if (r == DialogResult.Yes)
                        {
                            // The search form receives the typed code and two true flags. The
                            // chosen code comes back through Comum.PesquisaColuna1, which stays
                            // empty when nothing was picked.
                            Pesquisa.FmCliforPesq pesquisa = new Pesquisa.FmCliforPesq(CmId.Text.Trim(), true, true);
                            pesquisa.ShowDialog();
                            // With a code chosen, it replaces the text and focus returns to CmId,
                            // so leaving the box again re-runs this handler for the chosen code.
                            // Otherwise control falls through to the error below.
                            if (!Comum.PesquisaColuna1.Equals(""))
                            {
                                CmId.Text = Comum.PesquisaColuna1;
                                CmId.Focus();
                                return;
                            }
                        }
                    }
                }
            }
            // Reached when the read failed and no code came back from the search, or the prompt
            // was skipped or declined. Focus moves to the exit button and the controls keep their
            // previous values.
            if (erro)
            {
                MessageBox.Show("Não existe cliente com este id", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmSair.Focus();
                return;
            }
            CmNome.Text = clifor.Nome;
            CmNomeReduzido.Text = clifor.NomeReduzido;
            CmInscricaoMunicipal.Text = clifor.InscMunicipal.Trim();
            CmCentralizadora.Text = clifor.CodCentralizadora;
            cmCentralizadoraNome.Text = clifor.CentralizadoraNome;
            // Income is shown with two decimals and the worst delay with none.
            cmRenda.Text = clifor.Renda.ToString("N2");
            cmCompras.Text = clifor.Compras.ToString();
            cmMorAtraso.Text = clifor.MorAtraso.ToString("N0");
            cmTexto.Text = clifor.Texto;
            cmFicha.Text = clifor.Ficha;
            // Each date picker is first checked and given the stored value. It is then unchecked
            // when the value equals the fixed sentinel date built in the comparison, which this
            // form treats as no date.
            cmUltimaCompra.Checked = true;
            cmUltimaCompra.Value = clifor.UltimaCompra;
            if (DateTime.Compare(new DateTime(1900, 1, 1), clifor.UltimaCompra) == 0)
            {
                cmUltimaCompra.Checked = false;
            }
            cmHabilitacaoData.Checked = true;
            cmHabilitacaoData.Value = clifor.HabilitacaoData;
            if (DateTime.Compare(new DateTime(1900, 1, 1), clifor.HabilitacaoData) == 0)
            {
                cmHabilitacaoData.Checked = false;
            }
            cmHabilitacaoCodigo.Text = clifor.HabilitacaoCodigo;
            // Territory and credit category codes are trimmed before selection. The other codes
            // are passed exactly as read.
            CmTerritorio.SelectedValue = clifor.CodTerritorio.Trim();
            CmGrupoImposto.SelectedValue = clifor.CodGrupoImposto;
            CmGrupoPrecos.SelectedValue = clifor.CodGrupoPreco;
            CmCategoriaCredito.SelectedValue = clifor.CodCatCredito.Trim();
            CmVendedor.SelectedValue = clifor.Vendedor.Codigo;
            CmVendedorLista.Text = clifor.VendedorLista.Trim();
            CmCarteira.SelectedValue = clifor.CodCarteira;
            CmPerfil.SelectedValue = clifor.CodPerfil;
            CmHabilitacaoSituacao.SelectedValue = clifor.HabilitacaoSituacao;
            //financeiro
            cmRendaFinanceira.Text=clifor.Renda.ToString();
            cmNumCompras.Text=clifor.Compras.ToString();
            CmAtrasoMedio.Text=0.ToString();
            cmAtrasoMedioFinanceiro.Text=0.ToString();
            // The average delay is DiasAtraso divided by Compras, computed only when Compras is
            // above zero so a client with no purchases shows 0 instead of dividing by zero. For
            // example, 45 days over 9 purchases shows 5 in both boxes.
            if (clifor.Compras>0)
            {
              CmAtrasoMedio.Text=(clifor.DiasAtraso/clifor.Compras).ToString("N0");
              cmAtrasoMedioFinanceiro.Text=(clifor.DiasAtraso/clifor.Compras).ToString("N0");
            }
            cmMorAtrasoFinanceiro.Text=clifor.MorAtraso.ToString();
            // Open and overdue receivables and payables and the available limit are always reset
            // to 0 here, whatever the record holds.
            cmReceberAberto.Text=0.ToString();
            cmReceberAtraso.Text=0.ToString();
            cmPagarAberto.Text=0.ToString();
            cmPagarAtraso.Text=0.ToString();
            cmLimiteDisponivel.Text=0.ToString();
            CmDescIncondicional.Text = clifor.DescIncondicional.ToString();

            // Columns and rows are removed from the three result lists, so nothing from the
            // previously loaded record remains visible.
            cmFichaFinanceira.Columns.Clear();
            cmFichaFinanceira.Items.Clear();
            cmExtrato.Columns.Clear();
            cmExtrato.Items.Clear();
            CmPedidos.Columns.Clear();
            CmPedidos.Items.Clear();

            // Notes are read into the same object and displayed before it is stored in the field.
            CliforDAL.LerAnotacoes(clifor);
            MostragemAnotacoes(clifor);
            this.clifor = clifor;
        }
        /// <summary>
        /// F1 on the id box opens the client search with no filter and copies the chosen code into
        /// CmId.
        /// </summary>
        private void cmCodigo_KeyDown(object sender, KeyEventArgs e)
        {
            // The shared search result is cleared on every key press, so an earlier search can
            // never be mistaken for the answer to this one.
            Comum.PesquisaColuna1 = "";
            String teclaPressionada = e.KeyCode.ToString().Trim();
            if (teclaPressionada.Equals("F1"))
            {

                Pesquisa.FmCliforPesq pesquisa = new Pesquisa.FmCliforPesq();
                pesquisa.ShowDialog();
                if (!Comum.PesquisaColuna1.Equals("")) CmId.Text = Comum.PesquisaColuna1;
            }

        }
        private void cmNome_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmNome, "");
            // An empty string from ConsistirNome means the name is accepted. Any other text sets
            // the mark, which stays until the field is left with a valid value.
            string erro = CliforDAL.ConsistirNome(CmNome.Text);
            if (!erro.Equals(""))
            {
                CmErro.SetError(CmNome, "Nome Inválido. " + CmNome.Text);
                return;
            }
        }
        private void cmNomeReduzido_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmNomeReduzido, "");
            string erro = CliforDAL.ConsistirNomeReduzido(CmNomeReduzido.Text);
            if (!erro.Equals(""))
            {
                CmErro.SetError(CmNomeReduzido, "Nome reduzido Inválido. " + CmNomeReduzido.Text);
                return;
            }
        }

        /// <summary>
        /// The error text reads SelectedValue with a null guard, as the check above does.
        /// It is only reached when the check fails.
        /// </summary>
        private void cmTerritorio_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmTerritorio, "");
            string erro = CliforDAL.ConsistirTerritorio(CmTerritorio.SelectedValue?.ToString() ?? "");
            if (!erro.Equals(""))
            {
                CmErro.SetError(CmTerritorio, "Território Inválido. " + CmTerritorio.SelectedValue?.ToString());
                return;
            }

        }
        private void CmGrupoImposto_Leave(object sender, EventArgs e)
        {
            // The check receives the selected code, but the error text shows the combo's display
            // text.
            CmErro.SetError(CmGrupoImposto, "");
            string erro = CliforDAL.ConsistirGrupoImposto(CmGrupoImposto.SelectedValue?.ToString() ?? "");
            if (!erro.Equals(""))
            {
                CmErro.SetError(CmGrupoImposto, "Grupo de imposto inválido. " + CmGrupoImposto.Text);
                return;
            }

        }
        private void cmGrupoPrecos_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmGrupoPrecos, "");
            // When no item is selected, an empty string is passed to the check.
            string erro = CliforDAL.ConsistirGrupoPrecos(CmGrupoPrecos.SelectedValue?.ToString() ?? "");
            if (!erro.Equals(""))
            {
                CmErro.SetError(CmGrupoPrecos, "Grupo de Preços Inválido. " + CmGrupoPrecos.SelectedValue?.ToString());
                return;
            }
        }
        /// <summary>
        /// Validates the credit category the same way as the other lookup combos, using the
        /// selected Codigo value.
        /// </summary>
        private void cmCategoriaCredito_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCategoriaCredito, "");
            // Like the price group, an empty string is passed to the check when no item is selected.
            string erro = CliforDAL.ConsistirCategoriaCredito(CmCategoriaCredito.SelectedValue?.ToString() ?? "");
            if (!erro.Equals(""))
            {
                CmErro.SetError(CmCategoriaCredito, "Categoria de Crédito Inválida. " + CmCategoriaCredito.SelectedValue?.ToString());
                return;
            }
        }
        private void cmVendedor_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmVendedor, "");
            // The seller check receives SelectedValue as text. With no item selected, the value
            // passed is null rather than an empty string.
            string erro = CliforDAL.ConsistirVendedor(CmVendedor.SelectedValue?.ToString());
            if (!erro.Equals(""))
            {
                CmErro.SetError(CmVendedor, "Vendedor Inválido. " + CmVendedor.SelectedValue?.ToString());
                return;
            }
        }
        private void CmVendedorLista_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmVendedorLista, "");
            // The seller list is free text, validated as typed.
            string erro = CliforDAL.ConsistirVendedorLista(CmVendedorLista.Text);
            if (!erro.Equals(""))
            {
                CmErro.SetError(CmVendedorLista, "Lista de vendedores inválida. " + CmVendedorLista.Text);
                return;
            }

        }

        private void cmCarteira_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCarteira, "");
            string erro = CliforDAL.ConsistirCarteira(CmCarteira.SelectedValue?.ToString() ?? "");
            if (!erro.Equals(""))
            {
                CmErro.SetError(CmCarteira, "Carteira Inválido. " + CmCarteira.SelectedValue?.ToString());
                return;
            }
        }
        /// <summary>
        /// An empty centralising code defaults to the client's own id when the box gets focus.
        /// </summary>
        private void CmCentralizadora_Enter(object sender, EventArgs e)
        {
            if (CmCentralizadora.Text.Equals("")) CmCentralizadora.Text = CmId.Text;

        }
        private void cmCentralizadora_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCentralizadora, "");
            // Both the client id and the centralising code are passed, so the check can relate one
            // to the other.
            string erro = CliforDAL.ConsistirCentralizadora(CmId.Text, CmCentralizadora.Text);
            if (!erro.Equals(""))
            {
                CmErro.SetError(CmCentralizadora, "Centralizadora Inválido. " + CmId.Text + " " + CmCentralizadora.Text);
                return;
            }
        }
        /// <summary>
        /// Same F1 search as on the id box, but the chosen code fills the centralising box instead.
        /// </summary>
        private void cmCentralizadora_KeyDown(object sender, KeyEventArgs e)
        {
            Comum.PesquisaColuna1 = "";
            String teclaPressionada = e.KeyCode.ToString().Trim();
            if (teclaPressionada.Equals("F1"))
            {
                Pesquisa.FmCliforPesq pesquisa = new Pesquisa.FmCliforPesq();
                pesquisa.ShowDialog();
                if (!Comum.PesquisaColuna1.Equals("")) CmCentralizadora.Text = Comum.PesquisaColuna1;
            }

        }
        #endregion
        #region crédito
       
        private void cmRenda_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmRenda, "");
            // Income is checked as the raw text in the box. A loaded record puts it there
            // formatted with two decimals.
            string erro = CliforDAL.ConsistirRenda(cmRenda.Text);
            if (!erro.Equals(""))
            {
                CmErro.SetError(cmRenda, "Renda Inválido.");
                return;
            }
        }
        private void cmCompras_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmCompras, "");
            string erro = CliforDAL.ConsistirCompras(cmCompras.Text);
            if (!erro.Equals(""))
            {
                CmErro.SetError(cmCompras, "Número de Compras Inválido.");
                return;
            }
        }
        private void cmDiasAtraso_Leave(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// The last purchase date is validated only while the picker is checked. An unchecked
        /// picker means no date and clears any old mark.
        /// </summary>
        private void cmUltimaCompra_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmUltimaCompra, "");
            if (cmUltimaCompra.Checked)
            {
                // The date is sent as text produced by DateTime.ToString, so its format follows
                // the current culture.
                string erro = CliforDAL.ConsistirUltimaCompra(cmUltimaCompra.Value.ToString());
                if (!erro.Equals(""))
                {
                    CmErro.SetError(cmUltimaCompra, "Data da Última Compra Inválida. " + cmUltimaCompra.Value.ToString());
                    return;
                }
            }
        }
        private void cmMorAtraso_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmMorAtraso, "");
            // The worst delay is checked as the typed text, in days.
            string erro = CliforDAL.ConsistirMorAtraso(cmMorAtraso.Text);
            if (!erro.Equals(""))
            {
                CmErro.SetError(cmMorAtraso, "Número de Dias do Maior Atraso Inválido.");
                return;
            }
        }
        #endregion
        #region outros
        private void CmNatureza_Leave(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// The profile check uses the selected Codigo value. Any failure shows the same fixed
        /// message without the value.
        /// </summary>
        private void CmPerfil_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmPerfil, "");
            // When no profile is selected, an empty string is passed to the check.
            string erro = CliforDAL.ConsistirPerfil(CmPerfil.SelectedValue?.ToString() ?? "");
            if (!erro.Equals(""))
            {
                CmErro.SetError(CmPerfil, "Perfil inválido.");
                return;
            }
        }
        private void cmTexto_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmTexto, "");
            // Free text is validated as typed. On failure only a fixed message is shown.
            string erro = CliforDAL.ConsistirTexto(cmTexto.Text);
            if (!erro.Equals(""))
            {
                CmErro.SetError(cmTexto, "Texto Inválido.");
                return;
            }
        }
        private void cmArquivo_Leave(object sender, EventArgs e)
        {
        }
        private void cmFicha_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmFicha, "");
            // The ficha text is checked as typed, the same way as the free text above.
            string erro = CliforDAL.ConsistirFicha(cmFicha.Text);
            if (!erro.Equals(""))
            {
                CmErro.SetError(cmFicha, "Ficha Inválido.");
                return;
            }
        }
        private void cmHabilitacaoSituacao_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmHabilitacaoSituacao, "");
            // When no authorisation status is selected, an empty string is passed to the check.
            string erro = CliforDAL.ConsistirHabilitacaoSituacao(CmHabilitacaoSituacao.SelectedValue?.ToString() ?? "");
            if (!erro.Equals(""))
            {
                CmErro.SetError(CmHabilitacaoSituacao, "Habilitacao Situação Inválida.");
                return;
            }
        }
        /// <summary>
        /// Unlike the last purchase date, the approval date is checked whether or not its picker is
        /// checked, using the culture-formatted Value text.
        /// </summary>
        private void cmHabilitacaoData_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmHabilitacaoData, "");
            string erro = CliforDAL.ConsistirHabilitacaoData(cmHabilitacaoData.Value.ToString());
            if (!erro.Equals(""))
            {
                CmErro.SetError(cmHabilitacaoData, "Habilitacao Data Inválida.");
                return;
            }
        }

        
        #endregion

    }

}
