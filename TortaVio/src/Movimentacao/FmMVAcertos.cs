/*
 * Lets a user bring up a note that was already recorded, using its sequence number. It shows the
 * note's header, carrier, delivery address and items on tabs, and checks each edited field when
 * focus leaves it. The load handler binds every combo to DAL tables or model lists and fills
 * blank-screen defaults, then reads the menu permission and closes the form if it is blocked.
 * Leaving the number field reads the note into the shared nota field and enables the action
 * buttons; F1 on that field opens a search that returns the number through Comum.PesquisaColuna1.
 * The field validators clear their error, ask MVDAL and flag the control on a non-empty reply, and
 * the series check reads nota's branch, so it depends on a note having been read first.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Modelo._Util;
using Modelo.Cadastro;

namespace TortaVio.Movimentacao
{
    // Tela de acerto de notas já lançadas

    public partial class FmMVAcertos : Form
    {
        private Label label1;
        private Button BtSair;
        private ToolTip cmTip;
        private ErrorProvider CmErro;
        private TabControl tabLancamento;
        private TabPage cmTab;
        private Label label15;
        private ComboBox CmVendedores;
        private Label label14;
        private ComboBox CmNatureza;
        private Label label2;
        private TextBox CmTextoFisco;
        private Label label30;
        private DateTimePicker CmDataEmissao;
        private Label label9;
        private Label label8;
        private Label cmSit;
        private Label label16;
        private ComboBox CmOperacao;
        private Label label10;
        private ComboBox CmTipoNota;
        private Label label6;
        private ComboBox CmCCustos;
        private Label label4;
        private ComboBox CmTipoEmissao;
        private Label label3;
        private ComboBox CmSerie;
        private TextBox CmTextoComplementar;
        private TabPage tabPage2;
        private Label CmFatoCaption;
        private Label label11;
        private Label label22;
        private ComboBox CmEspecie;
        private Label label21;
        private Label label24;
        private ComboBox CmTranspTipo;
        private Label label26;
        private ComboBox CmTranspVia;
        private TextBox CmPesoBruto;
        private Label label27;
        private TextBox CmPesoLiquido;
        private Label label25;
        private TextBox CmTranspNumeracaoVolume;
        private Label label7;
        private TextBox CmTranspMarcaVolume;
        private Label label13;
        private TextBox CmTranspNumeroVolumes;
        private Label label17;
        private TextBox CmTranspEspecieVolumes;
        private Label label18;
        private Label label19;
        private TextBox CmTranspMunicipio;
        private TextBox CmTranspEndereco;
        private TextBox CmTranspPlaca;
        private TextBox CmTranspNome;
        private TextBox CmTransportadora;
        private ComboBox CmTranspEstado;
        private TextBox CmTranspInscricao;
        private TextBox CmTranspCNPJ;
        private DateTimePicker CmTranspDataEntrega;
        private Label label20;
        private Label label28;
        private Label label29;
        private Label label31;
        private Label label32;
        private Label label33;
        private Label label34;
        private Label label35;
        private Label label36;
        private Button BtAcertarNota;
        private TextBox CmSubserie;
        private Label label23;
        private TextBox CmSituacao;
        private TextBox CmFato;
        private TextBox CmId;
        private TextBox CmFilial;
        private TextBox CmNumero;
        private TabPage tabPage1;
        private Button BtExcluir;
        private Button BtAjustarServico;
        private DataGridView CmItens;
        private TextBox CmAgente;
        private Label CmTipoAgente;
        private Label label37;
        private TextBox CmTextoLivroFiscal;
        private Button BtAjustarImpostos;
        private Button BtRecalculoCM;
        private Button CmAlterarItem;
        private Button CmCFOPEditar;
        private Label label5;
        private ComboBox CmUnidade;
        private Label label44;
        private TextBox CmQuantidade;
        private TextBox CmNome;
        private Label label38;
        private TextBox CmCodigo;
        private ComboBox CmCFOP;
        private Label label39;
        private Label label40;
        private TextBox CmValor;
        private Label label41;
        private TextBox CmVrUnitario;
        private Label label43;
        private TextBox CmItem;
        private TextBox CmChaveNFe;
        private Label label12;
        private DateTimePicker DtCompetencia;
        private DateTimePicker CmDataEntrada;
        private TabPage tabPage3;
        private ComboBox CbRota;
        private Label label54;
        private TextBox TbEntregaHorarioEntrega;
        private Label label42;
        private TextBox TbEntregaPontoReferencia;
        private Label label90;
        private TextBox TbEntregaDistrito;
        private Label label88;
        private ComboBox TbEntregaEstado;
        private TextBox TbEntregaCEP;
        private Label label78;
        private Label label79;
        private TextBox TbEntregaComplemento;
        private TextBox TbEntregaCodMunicipio;
        private TextBox TbEntregaCidade;
        private TextBox TbEntregaBairro;
        private TextBox TbEntregaLogradouro;
        private TextBox TbEntregaNumero;
        private Label label80;
        private Label label81;
        private Label label82;
        private Label label83;
        private Label label84;
        private GroupBox groupBox1;
        private Button BtTrocarVendedor;
        private TextBox TbVendedor;
        private Label label45;

        /// <summary>
        /// fm_Load fills this through MenuItemDAL.GetPermissao, keyed by the form's Name, and then
        /// passes it to PermissaoDAL.Bloqueado.
        /// </summary>
        Permissao permissao = new Permissao();
        /// <summary>
        /// Holds the note that CmNota_Leave reads in place through MVDAL.Ler. CmSerie_Leave also
        /// reads its Filial, so until a note is read it is just a fresh MV.
        /// </summary>
        MV nota = new MV();
        /// <summary>
        /// Sequence number passed to the constructors and copied into CmId at load. Zero leaves the
        /// number field showing 0, and no note is read until CmId is left.
        /// </summary>
        private int id = 0;
        private System.ComponentModel.IContainer components = null;

        #region Inicialização e Ciclo de Vida

        public FmMVAcertos()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the form for a given note sequence. Its only extra work beyond the parameterless
        /// constructor is storing the id and setting up the focus below.
        /// </summary>
        public FmMVAcertos(int id)
        {
            InitializeComponent();
            this.id = id;
            if (id > 0)
            {
                // For a positive id, the tax-adjust button goes first in the tab order and is
                // asked for focus. An id of 0 or less keeps the designer's tab order.
                BtAjustarImpostos.TabIndex = 0;
                BtAjustarImpostos.Focus();
            }

        }

        public FmMVAcertos(Object ob)
        {
            InitializeComponent();
            // Util.ConverteParaInteiro turns whatever object the caller passes into the int
            // sequence. After that the same positive-id focus rule as the int constructor applies.
            id = Util.ConverteParaInteiro(ob);
            if (id > 0)
            {
                BtAjustarImpostos.TabIndex = 0;
                BtAjustarImpostos.Focus();
            }
        }

        #endregion

        // Evento de carga do formulário
        // Inicializa combos, define permissões, configura valores padrão
        private void fm_Load(object sender, EventArgs e)
        {
            try
            {

                // Each database-backed combo binds Tables[0] of its DAL GetCombo result. It shows
                // the Nome column, and SelectedValue yields Codigo, which later assignments and
                // validators rely on.
                CmSerie.DataSource = Persistencia.Cadastro.SerieNotaDAL.GetCombo().Tables[0];
                CmSerie.DisplayMember = "Nome";
                CmSerie.ValueMember = "Codigo";

                CmVendedores.DataSource = Persistencia.Cadastro.VendedorDAL.GetCombo().Tables[0];
                CmVendedores.DisplayMember = "Nome";
                CmVendedores.ValueMember = "Codigo";

                CmOperacao.DataSource = Persistencia.Cadastro.OperacaoDAL.GetCombo().Tables[0];
                CmOperacao.DisplayMember = "Nome";
                CmOperacao.ValueMember = "Codigo";

                CmNatureza.DataSource = Persistencia.Cadastro.NaturezaDAL.GetCombo().Tables[0];
                CmNatureza.DisplayMember = "Nome";
                CmNatureza.ValueMember = "Codigo";

                CmCCustos.DataSource = Persistencia.Cadastro.CCustoDAL.GetCombo().Tables[0];
                CmCCustos.DisplayMember = "Nome";
                CmCCustos.ValueMember = "Codigo";

                // Note type, emission type and species come from static lists on MV rather than
                // from the database.
                CmTipoNota.DataSource = Modelo.Cadastro.MV.Tipos;
                CmTipoNota.DisplayMember = "nome";
                CmTipoNota.ValueMember = "codigo";

                CmTipoEmissao.DataSource = Modelo.Cadastro.MV.Emissoes;
                CmTipoEmissao.DisplayMember = "nome";
                CmTipoEmissao.ValueMember = "codigo";

                CmEspecie.DataSource = Modelo.Cadastro.MV.EspeciesNotas;
                CmEspecie.DisplayMember = "Nome";
                CmEspecie.ValueMember = "Codigo";

                // ValueTuple exposes Item1 and Item2 as fields, not properties, and WinForms data
                // binding reads properties. So the freight types are first projected into Tupla
                // objects before binding.
                CmTranspTipo.DataSource = ((ValueTuple<string, string>[])Modelo.Cadastro.Transportadora.TiposFrete).Select(t => new Tupla<string, string>(t.Item1, t.Item2)).ToArray();
                CmTranspTipo.DisplayMember = "nome";
                CmTranspTipo.ValueMember = "codigo";

                CmTranspVia.DataSource = ((ValueTuple<string, string>[])Modelo.Cadastro.Transportadora.ViasTransporte).Select(t => new Tupla<string, string>(t.Item1, t.Item2)).ToArray();
                CmTranspVia.DisplayMember = "nome";
                CmTranspVia.ValueMember = "codigo";

                // Only the DataSet wrapper is disposed here. The combo keeps its reference to the
                // table it was bound to.
                DataSet ds = Persistencia.Cadastro.EstadoDAL.GetCombo();
                CmTranspEstado.DataSource = ds.Tables[0];
                CmTranspEstado.DisplayMember = "Nome";
                CmTranspEstado.ValueMember = "Codigo";
                ds.Dispose();

                // A second EstadoDAL.GetCombo call gives the delivery state its own table. It uses
                // Codigo as both display and value, so the list shows state codes rather than
                // names.
                TbEntregaEstado.DataSource = Persistencia.Cadastro.EstadoDAL.GetCombo().Tables[0];
                TbEntregaEstado.DisplayMember = "Codigo";
                TbEntregaEstado.ValueMember = "Codigo";

                CbRota.DataSource = Persistencia.Comercial.RotaDAL.GetCombo().Tables[0];
                CbRota.DisplayMember = "Nome";
                CbRota.ValueMember = "Codigo";

                DataSet ds2 = new DataSet();
                // The CFOP combo uses GetComboTodas instead of GetCombo.
                ds2 = Persistencia.Cadastro.CFOPDAL.GetComboTodas();
                CmCFOP.DataSource = ds2.Tables[0];
                CmCFOP.DisplayMember = "Nome";
                CmCFOP.ValueMember = "Codigo";
                ds2.Dispose();

                DataSet ds3 = new DataSet();
                ds3 = Persistencia.Cadastro.UnidadeDAL.GetCombo();
                CmUnidade.DataSource = ds3.Tables[0];
                CmUnidade.DisplayMember = "Nome";
                CmUnidade.ValueMember = "Codigo";
                ds3.Dispose();

                // These are the defaults for an empty screen. CmNota_Leave overwrites them once a
                // note is read, and Generico supplies the default series, agent, buyer, operation
                // and cost center.
                CmId.Text = id.ToString();
                CmFilial.Text = "";
                CmSerie.SelectedValue = Generico.SerieNFe;
                CmNumero.Text = 0.ToString();
                CmSituacao.Text = "";
                CmFato.Text = "";
                CmAgente.Text = Generico.Fornecedor;
                CmVendedores.SelectedValue = Generico.Comprador;
                CmOperacao.SelectedValue = Generico.Operacao;
                CmCCustos.SelectedValue = Generico.CCusto;
                CmDataEmissao.Value = DateTime.Now.Date;
                DtCompetencia.Value = DateTime.Now.Date;
                CmDataEntrada.Value = DateTime.Now.Date;
                // These codes must match entries in MV.Tipos and MV.Emissoes for the combos to
                // show a selection.
                CmTipoNota.SelectedValue = "N";
                CmTipoEmissao.SelectedValue = "T";
                CmTextoFisco.Text = "";

                Modelo.Cadastro.MV nota = new Modelo.Cadastro.MV();
                nota.Crud = "INCL";
                // The permission check runs after binding and defaults. When it is blocked, Close
                // is called from inside Load and the return skips Montagem.
                Persistencia.Configuracao.MenuItemDAL.GetPermissao(this.Name, permissao);
                if (Persistencia.Cadastro.PermissaoDAL.Bloqueado(permissao))
                {
                    this.Close();
                    return;
                }

                // Montagem runs last, and only for users who are not blocked.
                Montagem();

            }
            catch (Exception erro)
            {
                // Any failure while binding or checking permission shows a message prefixed with
                // the form name. The form stays open with whatever was bound before the failure.
                MessageBox.Show(this.Name + " - Falha na carga de tela.\n" + erro.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void fm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter is marked handled so the control never receives it, and a Tab keystroke is
            // sent to move to the next field.
            if (e.KeyChar.CompareTo('\r') == 0)
            {
                e.Handled = true;
                SendKeys.Send("{TAB}");
            }

            // Escape closes the form without touching Comum.Prosseguir, unlike F12.
            if (e.KeyChar.CompareTo('\u001B') == 0)
            {
                this.Close();
            }
        }

        private void fm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12)
            {
                // F12 clears the static Comum.Prosseguir before closing, so code that reads the
                // flag after this form closes sees false.
                Modelo.Cadastro.Comum.Prosseguir = false;
                this.Close();
            }
        }

        private void CmNota_Leave(object sender, EventArgs e)
        {
            // The previous error is cleared first, so a fixed number no longer shows the old
            // message.
            CmErro.SetError(CmId, "");
            // ConsistirNum returns an empty string for a valid number. Any other reply flags CmId,
            // moves focus to Sair and reads nothing.
            if (!Util.ConsistirNum(CmId.Text).Equals(""))
            {
                CmErro.SetError(CmId, "Número de nota inválido. ");
                this.BtSair.Focus();
                return;
            }

            try
            {
                // Int32.Parse runs only after the check. If it still throws a FormatException or
                // OverflowException, the catch below reports it as a read failure.
                nota.Seq = Int32.Parse(CmId.Text);
                // Ler fills the shared nota field in place and returns an empty string on success.
                // A non-empty reply is reported as a missing note.
                String ret = Persistencia.Cadastro.MVDAL.Ler(nota);
                if (!ret.Equals(""))
                {
                    CmErro.SetError(CmId, "Não existe a nota. ");
                    this.BtSair.Focus();
                    return;
                }

                // All four change buttons are enabled before the screen is filled. The service and
                // branch steps further down can turn them off again.
                BtAjustarServico.Enabled = true;
                BtAjustarImpostos.Enabled = true;
                BtExcluir.Enabled = true;
                BtAcertarNota.Enabled = true;

                #region Cabeçalho

                // Several values are trimmed or formatted here. A null member throws into the
                // catch, leaving the screen partly filled with the new note.
                CmFilial.Text = nota.Filial.Codigo.Trim() + " " + nota.Filial.Nome.Trim();
                CmFato.Text = nota.Fato.Trim() + " " + nota.FatoNome;
                CmSerie.SelectedValue = nota.Serie.Codigo;
                CmNumero.Text = nota.Numero.ToString();
                CmEspecie.SelectedValue = nota.EspecieNota;
                CmSituacao.Text = nota.Status + " " + nota.StatusNome.Trim();
                CmAgente.Text = nota.Agente.Codigo.Trim() + " " + nota.Agente.Nome;
                CmVendedores.SelectedValue = nota.Vendedor.Codigo;
                CmOperacao.SelectedValue = nota.Operacao.Id;
                CmDataEmissao.Value = nota.DataEmissao;
                // Checked is set back on for every read, so an unchecked state from the previous
                // note does not carry over.
                CmDataEntrada.Checked = true;
                CmDataEntrada.Value = nota.DataEntSai;
                // A DataEntSai equal to the fixed date in this comparison is shown as an
                // unchecked, empty entry date.
                if (DateTime.Compare(new DateTime(1900, 1, 1), nota.DataEntSai) == 0)
                {
                    CmDataEntrada.Checked = false;
                }
                DtCompetencia.Value = nota.DataCompetencia;
                CmNatureza.SelectedValue = nota.Natureza.Id;
                CmTipoNota.SelectedValue = nota.TipoNota.Trim();
                CmTipoEmissao.SelectedValue = nota.FlagEmissao;
                CmCCustos.SelectedValue = nota.CodCCusto;
                CmTextoFisco.Text = nota.TextoFiscal.Trim();
                CmTextoComplementar.Text = nota.Observacao.Trim();

                CmTextoLivroFiscal.Text = nota.TextoLivroFiscal.Trim();
                CmChaveNFe.Text = nota.ChaveNFE.Trim();

                #endregion

                #region Transportadora

                CmTransportadora.Text = nota.Transportadora.Codigo;
                CmTranspNome.Text = nota.Transportadora.Nome;
                CmTranspPlaca.Text = nota.Transportadora.Placa;
                CmTranspEndereco.Text = nota.Transportadora.Variante.Logradouro;
                CmTranspMunicipio.Text = nota.Transportadora.Variante.CodigoMunicipio;
                CmTranspEstado.SelectedValue = nota.Transportadora.Variante.Estado;
                CmTranspCNPJ.Text = nota.Transportadora.CNPJ;
                CmTranspInscricao.Text = nota.Transportadora.InscEst;
                CmTranspMarcaVolume.Text = nota.Transportadora.MarcaVolume;
                CmTranspNumeracaoVolume.Text = nota.Transportadora.NumeracaoVolume;
                CmTranspVia.SelectedValue = nota.Transportadora.Via;
                CmTranspTipo.SelectedValue = nota.Transportadora.TipoFrete;
                CmPesoLiquido.Text = nota.Transportadora.PesoLiquido.ToString();
                CmPesoBruto.Text = nota.Transportadora.PesoBruto.ToString();
                CmTranspDataEntrega.Value = nota.Transportadora.DataPrevEntrega;
                CmTranspNumeroVolumes.Text = nota.Transportadora.Volumes.ToString();
                CmTranspEspecieVolumes.Text = nota.Transportadora.EspecieVolume;

                #endregion

                #region Endereco de Entraga

                // Each delivery address member is copied as text. The state goes to SelectedValue,
                // so it must match a Codigo in TbEntregaEstado's table.
                TbEntregaCEP.Text = nota.EnderecoEntrega.CEP.ToString();
                TbEntregaLogradouro.Text = nota.EnderecoEntrega.Logradouro.ToString();
                TbEntregaNumero.Text = nota.EnderecoEntrega.Numero.ToString();
                TbEntregaComplemento.Text = nota.EnderecoEntrega.Complemento.ToString();
                TbEntregaBairro.Text = nota.EnderecoEntrega.Bairro.ToString();
                TbEntregaCodMunicipio.Text = nota.EnderecoEntrega.CodigoMunicipio.ToString();
                TbEntregaCidade.Text = nota.EnderecoEntrega.Cidade.ToString();
                TbEntregaEstado.SelectedValue = nota.EnderecoEntrega.Estado.ToString();
                TbEntregaDistrito.Text = nota.EnderecoEntrega.Distrito.ToString();
                TbEntregaPontoReferencia.Text = nota.EnderecoEntrega.PontoReferencia;
                TbEntregaHorarioEntrega.Text = nota.EnderecoEntrega.HorarioEntrega;

                // The route is assigned only when the note has one. With an empty Rota.Id, CbRota
                // keeps whatever it was showing before.
                if (nota.EnderecoEntrega.Rota.Id != "")
                {
                    CbRota.SelectedValue = nota.EnderecoEntrega.Rota.Id;
                }
                #endregion

                // The items grid is filled from the same note that was just read.
                MostrarItens(nota);

                // The service-adjust button is turned off again and re-enabled only for the
                // trimmed operation "VendaServ". For example, an Id of "VendaServ  " enables it,
                // while any other operation leaves it off.
                BtAjustarServico.Enabled = false;
                if (nota.Operacao.Id.Trim() == "VendaServ")
                {
                    BtAjustarServico.Enabled = true;
                }

                // The branch check runs last, after the whole note is on screen. A rejected branch
                // flags CmFilial, disables the change buttons and moves focus to Sair, but leaves
                // the fields as they are.
                if (Persistencia.Cadastro.MVDAL.ConsistirFilial(nota.Filial.Codigo) != "")
                {
                    // The flag goes on CmFilial, not CmId, so the number itself still reads as
                    // valid.
                    CmErro.SetError(CmFilial, "Filial inválida ou restrita. ");
                    BtAjustarServico.Enabled = false;
                    BtAjustarImpostos.Enabled = false;
                    BtExcluir.Enabled = false;
                    BtAcertarNota.Enabled = false;
                    this.BtSair.Focus();
                    return;
                }

            }
            catch (Exception erro)
            {
                // Any exception while loading fields ends up here. The buttons enabled above stay
                // enabled.
                MessageBox.Show(this.Name + " - Falha na leitura de nota.\n" + erro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void CmId_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 opens the search modally, filtered by the Selecao built here. The chosen number
            // comes back through the static Comum.PesquisaColuna1.
            if (e.KeyCode == Keys.F1)
            {
                Modelo.Cadastro.Selecao selecao = new Modelo.Cadastro.Selecao();
                selecao.ExibirSomentePropriasStatusNormal();
                FmMVPesq form = new FmMVPesq(selecao, false);
                form.ShowDialog();
                // CmId is cleared first, so closing the search without a choice leaves the field
                // empty. The note itself is only read when CmNota_Leave runs.
                CmId.Text = "";
                if (!Comum.PesquisaColuna1.Equals(""))
                {
                    CmId.Text = Comum.PesquisaColuna1;
                }
            }
        }

        private void CmSerie_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmSerie, "");
            // The series is checked against the branch of the note in the shared field. A null
            // SelectedValue is passed as an empty string.
            String ret = Persistencia.Cadastro.MVDAL.ConsistirSerie(nota.Filial.Codigo, CmSerie.SelectedValue?.ToString() ?? "", "");

            if (!ret.Equals(""))
            {
                CmErro.SetError(CmSerie, "Série inválida. ");
            }
        }

        private void CmNumero_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmNumero, "");
            // The number is checked as raw text from the box. An empty reply means it is valid.
            String ret = Persistencia.Cadastro.MVDAL.ConsistirNumero(CmNumero.Text);

            if (!ret.Equals(""))
            {
                CmErro.SetError(CmNumero, "Número inválido. ");
            }
        }

        private void cmVendedor_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmVendedores, "");
            // When nothing is selected, the null-conditional chain sends an empty string instead
            // of throwing.
            String ret = Persistencia.Cadastro.MVDAL.ConsistirVendedor(CmVendedores.SelectedValue?.ToString() ?? "");
            if (!ret.Equals(""))
            {
                CmErro.SetError(CmVendedores, "Vendedor Inválido.");
            }
        }

        private void CmOperacao_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmOperacao, "");
            // Unlike the other checks, OperacaoDAL.Existe answers with a bool, and a false result
            // flags the operation.
            if (!Persistencia.Cadastro.OperacaoDAL.Existe(CmOperacao.SelectedValue?.ToString() ?? ""))
            {
                CmErro.SetError(CmOperacao, "Operação Inválida.");
            }
        }

        private void cmEmissao_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmDataEmissao, "");
            // The date is passed as text from DateTime.ToString, which formats it in the current
            // culture.
            String ret = Persistencia.Cadastro.MVDAL.ConsistirDataEmissao(CmDataEmissao.Value.ToString());
            if (!ret.Equals(""))
            {
                CmErro.SetError(CmDataEmissao, "Data de emissão inválida.");
            }
        }

        private void DtCompetencia_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(DtCompetencia, "");
            // Competence is checked together with the emission date. Changing the emission date
            // later does not re-run this check until DtCompetencia is left again.
            String ret = Persistencia.Cadastro.MVDAL.ConsistirDataCompetencia(CmDataEmissao.Value.ToString(),DtCompetencia.Value.ToString());
            if (!ret.Equals(""))
            {
                CmErro.SetError(DtCompetencia, "Data de competência inválida.");
            }
        }

        private void cmSaida_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmDataEntrada, "");
            // Entry date is checked against the emission date using the picker's Value. This
            // happens even when the picker is unchecked.
            String ret = Persistencia.Cadastro.MVDAL.ConsistirDataSaida(CmDataEmissao.Value.ToString(), CmDataEntrada.Value.ToString());
            if (!ret.Equals(""))
            {
                CmErro.SetError(CmDataEntrada, "Data de entrada inválida.");
            }
        }

        private void cmNatureza_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmNatureza, "");
            // A null selection is sent as an empty string, and a non-empty reply marks the nature
            // invalid.
            String ret = Persistencia.Cadastro.MVDAL.ConsistirNatureza(CmNatureza.SelectedValue?.ToString() ?? "");
            if (!ret.Equals(""))
            {
                CmErro.SetError(CmNatureza, "Natureza Inválida.");
            }
        }

        private void CmTextoFisco_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmTextoFisco, "");
            // The fiscal text goes to MVDAL untrimmed, exactly as typed.
            String ret = Persistencia.Cadastro.MVDAL.ConsistirTextoFisco(CmTextoFisco.Text);
            if (!ret.Equals(""))
            {
                CmErro.SetError(CmTextoFisco, "Texto para o fisco inválido.");
            }
        }

        private void CmTextoComplementar_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmTextoComplementar, "");
            // The complementary text is checked by ConsistirObservacao, the same note member it
            // was loaded from.
            String ret = Persistencia.Cadastro.MVDAL.ConsistirObservacao(CmTextoComplementar.Text);
            if (!ret.Equals(""))
            {
                CmErro.SetError(CmTextoComplementar, "Texto complementar inválido.");
            }
        }

        private void CmTextoLivroFiscal_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmTextoLivroFiscal, "");
            // The book text is validated the same way, and any non-empty reply flags the box.
            String ret = Persistencia.Cadastro.MVDAL.ConsistirTextoLivroFiscal(CmTextoLivroFiscal.Text);
            if (!ret.Equals(""))
            {
                CmErro.SetError(CmTextoLivroFiscal, "Texto para livro fiscal inválido.");
            }
        }
    }
}
