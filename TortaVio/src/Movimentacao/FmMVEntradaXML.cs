/*
 * Loads a received electronic invoice from XML text into a WinForms entry form and shows the
 * parsed data, the XML tree and the DANFE rendering. The XML comes either as text passed to the
 * constructor, loaded once fm_Load finishes, or as a stored record id typed into CmId (or picked
 * with F1), loaded when CmId loses focus. fm_Load first checks permissions and closes the form if
 * blocked. It then sets the entry defaults on nota, calls Montagem, restores the user's remembered
 * selections and reads the selected branch before any XML is loaded. F12 and F11 close the form
 * and set the shared Comum.Prosseguir flag, F11 after calling Avancar.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Syncfusion.Windows.Forms;
using static System.Net.Mime.MediaTypeNames;
using Modelo.Comercial;
using Modelo.Cadastro;
using NFe.Utils;
using Persistencia.Cadastro;
using TortaVio._Util;
using Modelo._Util;

namespace TortaVio.Movimentacao
{
    public partial class FmMVEntradaXML : Form
    {
        /// <summary>
        /// Controls built by InitializeComponent; their layout and bindings are set there, and the
        /// handlers below only read and write their values.
        /// </summary>
        private System.Windows.Forms.ToolTip cmTip;
        private System.Windows.Forms.ErrorProvider CmErro;
        private System.Windows.Forms.TabControl CmTab;
        private System.Windows.Forms.TabPage CmAbaNota;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox CmVendedores;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox CmNatureza;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox CmFornecedorTexto;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.DateTimePicker CmDataEmissao;
        private System.Windows.Forms.TextBox CmAgente;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox CmOperacao;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox CmCCustos;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox CmTipoEmissao;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker CmDataEntrada;
        private System.Windows.Forms.TextBox CmDados;
        private System.Windows.Forms.TabPage CmAbaItens;
        private System.Windows.Forms.TabPage CmAbaImpostos;
        private System.Windows.Forms.TabPage CmAbaTotais;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ComboBox CmFilial;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox CmNumero;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView GridItens;
        private System.Windows.Forms.ListView CmDeducoes;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox CmMercadoria;
        private System.Windows.Forms.TextBox CmAcrescimos;
        private System.Windows.Forms.TextBox CmDescontos;
        private System.Windows.Forms.TextBox CmImposto;
        private System.Windows.Forms.TextBox CmServico;
        private System.Windows.Forms.TextBox CmValorNota;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TextBox CmPesoLiquido;
        private System.Windows.Forms.TextBox CmIPI;
        private System.Windows.Forms.TextBox CmVolume;
        private System.Windows.Forms.TextBox CmPesoBruto;
        private System.Windows.Forms.TextBox CmICMS;
        private System.Windows.Forms.TextBox CmST;
        private System.Windows.Forms.TextBox CmISS;
        private System.Windows.Forms.TabPage CmAbaLotes;
        private System.Windows.Forms.ListView cmSeriesProdutos;
        private System.Windows.Forms.ListView cmLotes;
        private System.Windows.Forms.ComboBox CmTipoNota;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.TextBox CmGTIN;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.TextBox CmCEST;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox CmNCM;
        private System.Windows.Forms.Label CmUnidadeInterna;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.TextBox CmQuantidaMov;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.TextBox TbProporcao;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox CmNome;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.TextBox CmCodigo;
        private System.Windows.Forms.ComboBox CmCFOP;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox CmValor;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox CmProdutoNome;
        private System.Windows.Forms.Label LbUnidade;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.TextBox CmVrUnitario;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.TextBox CmQuantidade;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.TextBox CmProduto;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.TextBox CmItem;
        private System.Windows.Forms.Button CmEditarItem;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.ComboBox CmUnidadeLanc;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.TextBox CmDiasReserva;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.TabPage CmAbaPedido;
        private System.Windows.Forms.Button CmSair;
        private System.Windows.Forms.Button CmAvancar;
        private System.Windows.Forms.CheckBox CmCalculaST;
        private System.Windows.Forms.CheckBox CmCalculaIPI;
        private System.Windows.Forms.CheckBox CmVariacaoCusto;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.ComboBox CbFuncoes;
        private System.Windows.Forms.ListView CmFinanceiro;
        private System.Windows.Forms.CheckBox CmMesmoCFOP;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.TextBox CmId;
        private System.Windows.Forms.TextBox CmChave;
        private System.Windows.Forms.TabPage CmAbaXML;
        private System.Windows.Forms.TabPage CmAbaDanfe;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox CmPedido;
        private System.Windows.Forms.TreeView CmExibeXML;
        private Syncfusion.Windows.Forms.PdfViewer.PdfViewerControl CmExibeDanfe;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.Button CmCadastraProdutos;
        private System.Windows.Forms.DataGridView CmPedidos;
        private System.Windows.Forms.ListView CmFinanceiroPedido;
        private System.Windows.Forms.Label CmPedidoSituacao;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.TextBox CmPedidoId;
        private System.Windows.Forms.TextBox CmPedidoObservacao;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.TextBox CmPedidoTextoFiscal;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.TextBox CmPedidoTransportadora;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.Label label64;
        private System.Windows.Forms.TextBox CmPedidoFilial;
        private System.Windows.Forms.TextBox CmPedidoOperacao;
        private System.Windows.Forms.TextBox CmPedidoComprador;
        private System.Windows.Forms.CheckBox CmFecharPedido;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.TextBox CmItemPedido;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button CmVincular;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.TextBox CmVinculoPedidoItem;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.TextBox CmVinculoPedido;
        private System.Windows.Forms.Label label63;
        private System.Windows.Forms.TextBox CmVinculoNotaItem;
        private System.Windows.Forms.Label CmVinculoPedidoItemTexto;
        private System.Windows.Forms.Label CmVinculoPedidoTexto;
        private System.Windows.Forms.Label CmVinculoNotaItemTexto;
        private System.Windows.Forms.Label label67;
        private System.Windows.Forms.DateTimePicker DtCompetencia;
        private System.Windows.Forms.CheckBox CKImprimirEtiqueta;
        private System.Windows.Forms.CheckBox CkReajuste;
        private System.Windows.Forms.TextBox CmSerie;
        private System.Windows.Forms.Label label68;
        private System.Windows.Forms.ComboBox CbCCT;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridImpostos;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.TextBox TbDespesaOutras;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.TextBox TbDespesaSeguro;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.TextBox TbDespesaFrete;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.TextBox TbDespesaFora;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.CheckBox CkAjustarImpostos;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridImpostosGeral;
        private System.Windows.Forms.CheckBox CkAdvertencias;

        /// <summary>
        /// Document being assembled; fm_Load sets its Fato, FatoNome and Crud before Montagem runs.
        /// </summary>
        Modelo.Cadastro.MV nota = new Modelo.Cadastro.MV();
        /// <summary>
        /// Filled by MenuItemDAL.GetPermissao using the form's Name, then tested by
        /// PermissaoDAL.Bloqueado in fm_Load.
        /// </summary>
        Modelo.Cadastro.Permissao permissao = new Modelo.Cadastro.Permissao();
        public string fato = "ENT";
        private NFe.Classes.NFe nfe = null;
        private CTe.Classes.cteProc cte = null;
        /// <summary>
        /// Holds the XML text to load; starts empty and never becomes null, since the constructor
        /// ignores a null argument and CmId_Leave assigns the stored record's text.
        /// </summary>
        private string conteudoXMLPassado = "";
        public bool sucessoGravacao = false;
        List<string> ProdutosXML = new List<string>();
        /// <summary>
        /// Replaced in fm_Load by the branch read for the selected CmFilial value.
        /// </summary>
        private Modelo.Cadastro.Filial filial = new Modelo.Cadastro.Filial();
        /// <summary>
        /// Set to true only after permissions, Montagem, remembered values and the branch read have
        /// all completed, and just before any passed XML is loaded.
        /// </summary>
        bool carregado = false;
        bool informacoesDivergentesCadastro = false;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Opens the form with nothing preloaded; the user supplies an id in CmId.
        /// </summary>
        public FmMVEntradaXML()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the given XML text for fm_Load, which loads it after the branch is known; a null
        /// argument leaves the field empty, so nothing is loaded.
        /// </summary>
        public FmMVEntradaXML(string conteudoXML)
        {
            InitializeComponent();

            if (conteudoXML != null) { conteudoXMLPassado = conteudoXML; }
        }

        /// <summary>
        /// Only writes the id into CmId; the stored XML is read by CmId_Leave when that box loses
        /// focus, not here.
        /// </summary>
        public FmMVEntradaXML(Int32 idXML)
        {
            InitializeComponent();

            CmId.Text = idXML.ToString();
        }


        /// <summary>
        /// Runs the load steps in a fixed order: permission check, entry defaults, Montagem, grid
        /// colouring, remembered values, branch read, then the optional XML load, so that
        /// CarregaDANFE sees the chosen branch and filled combos.
        /// </summary>
        private void fm_Load(object sender, EventArgs e)
        {
            Persistencia.Configuracao.MenuItemDAL.GetPermissao(Name, permissao);
            // A blocked user gets the form closed; the return stops every later step, so no data
            // is read.
            if (Persistencia.Cadastro.PermissaoDAL.Bloqueado(permissao))
            {
                Close();
                return;
            }

            fato = "ENT";
            nota.Fato = "ENT";
            nota.FatoNome = "Entrada de Fornecedor";
            nota.Crud = "INCL";

            Montagem();

            UtilTortaVio.AlternaCorLinhasGrid(GridImpostos);
            UtilTortaVio.AlternaCorLinhasGrid(GridImpostosGeral);

            // Remembered values are keyed by this form's Name and the current user code; each
            // tuple holds a key in C1 and a value in C2.
            Modelo.Cadastro.Memoria memoria = new Modelo.Cadastro.Memoria();
            memoria.Funcionalidade = this.Name;
            memoria.CodUsuario = Modelo.Cadastro.Comum.CodUsuario;
            string retorno = Persistencia.Cadastro.MemoriaDAL.Ler(memoria);
            // Unknown keys are skipped, and if a key appears twice the later tuple wins because
            // each match simply overwrites the control.
            foreach (Tupla variavel in memoria.Memorias)
            {
                if (variavel.C1 == "Filial") CmFilial.SelectedValue = variavel.C2;
                if (variavel.C1 == "Comprador") CmVendedores.SelectedValue = variavel.C2;
                if (variavel.C1 == "Operacao") CmOperacao.SelectedValue = variavel.C2;
                if (variavel.C1 == "CCusto") CmCCustos.SelectedValue = variavel.C2;
                if (variavel.C1 == "Natureza") CmNatureza.SelectedValue = variavel.C2;
                if (variavel.C1 == "TipoNota") CmTipoNota.SelectedValue = variavel.C2;

                // Emission type is restored through Text, not SelectedValue, unlike the other
                // combos.
                if (variavel.C1 == "TipoEmissao") CmTipoEmissao.Text = variavel.C2;
                // Each flag is cleared first and checked only for the value "S", so "N", empty or
                // any other value leaves the box unchecked.
                if (variavel.C1 == "CalculaIPI")
                {
                    CmCalculaIPI.Checked = false;
                    if (variavel.C2 == "S") CmCalculaIPI.Checked = true;
                }
                if (variavel.C1 == "CalculaST")
                {
                    CmCalculaST.Checked = false;
                    if (variavel.C2 == "S") CmCalculaST.Checked = true;
                }
                if (variavel.C1 == "VariacaoCusto")
                {
                    CmVariacaoCusto.Checked = false;
                    if (variavel.C2 == "S") CmVariacaoCusto.Checked = true;
                }
                if (variavel.C1 == "FechaPedido")
                {
                    CmFecharPedido.Checked = false;
                    if (variavel.C2 == "S") CmFecharPedido.Checked = true;
                }
                if (variavel.C1 == "Reajuste")
                {
                    CkReajuste.Checked = false;
                    if (variavel.C2 == "S") CkReajuste.Checked = true;
                }
            }

            // Reads the branch for the code restored into CmFilial; if no branch is selected,
            // SelectedValue is null and an empty code is used.
            Modelo.Cadastro.Filial filial = new Modelo.Cadastro.Filial();
            filial.Codigo = CmFilial.SelectedValue?.ToString() ?? "";
            retorno = Persistencia.Cadastro.FilialDAL.Ler(filial);
            // Publishes the branch CNPJ through the shared Comum.FilialCNPJ and keeps the branch
            // in the form field for later use.
            Modelo.Cadastro.Comum.FilialCNPJ = filial.CNPJ;
            this.filial = filial;

            UtilTortaVio.AjustaLarguraComboboxAuto(CmOperacao);
            UtilTortaVio.AjustaLarguraComboboxAuto(CmNatureza);
            UtilTortaVio.AjustaLarguraComboboxAuto(CmCCustos);

            carregado = true;
            // Passed XML is loaded only after carregado is true; an empty or whitespace-only
            // string skips loading.
            if (conteudoXMLPassado.Trim() != "")
            {
                retorno = CarregaDANFE(conteudoXMLPassado);
                // CarregaDANFE returns an empty string on success and an error message otherwise,
                // the same convention used by the DAL Ler calls here.
                if (retorno != "") MessageBox.Show(Name + " - " + retorno, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// F12 closes with Prosseguir false. F11 runs Avancar, sets Prosseguir true and closes, so
        /// the caller can tell which key ended the form.
        /// </summary>
        private void fm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12)
            {
                Modelo.Cadastro.Comum.Prosseguir = false;
                Close();
            }
            if (e.KeyCode == Keys.F11)
            {
                Avancar();
                Modelo.Cadastro.Comum.Prosseguir = true;
                Close();
            }
        }

        /// <summary>
        /// Loads a stored XML record by id whenever CmId loses focus, clearing the linked-order
        /// views first so stale data never stays on screen even when the id turns out invalid.
        /// </summary>
        private void CmId_Leave(object sender, EventArgs e)
        {
            CkAdvertencias.Checked = true;
            CmPedidos.Rows.Clear();
            CmFinanceiroPedido.Clear();
            CmErro.SetError(CmId, "");
            // A non-empty result from ConsistirNum marks the text as invalid. The method then
            // flags CmId, moves focus to CmSair and stops before int.Parse is reached.
            if (Util.ConsistirNum(CmId.Text, 0, 1, 999999) != "")
            {
                CmErro.SetError(CmId, "Id inválido. ");
                CmSair.Focus();
                return;
            }
            try
            {                
                Modelo.Cadastro.MVXML mvXML = new Modelo.Cadastro.MVXML();
                mvXML.Id = int.Parse(CmId.Text);
                // A non-empty return means no record was found for the id, and nothing is loaded.
                String retorno = Persistencia.Cadastro.MVXMLDAL.Ler(mvXML);
                if (retorno != "")
                {
                    CmErro.SetError(CmId, "Não existe XML com este id. ");
                    CmSair.Focus();
                    return;
                }

                // The record's text replaces any XML passed to the constructor, so the form now
                // reflects the last id entered.
                conteudoXMLPassado = mvXML.TextoXML;
                // The XML tree and the DANFE view are filled before the load result is checked, so
                // they still show the document when CarregaDANFE reports an error.
                retorno = CarregaDANFE(mvXML.TextoXML);
                ExibeXML(mvXML.TextoXML);
                ExibeDANFE(mvXML.TextoXML);
                if (retorno != "")
                {
                    MessageBox.Show(Name + " - " + retorno, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmSair.Focus();
                    return;
                }

                // A record that points to a document which MVDAL.Existe no longer finds has its
                // IdNota reset to 0 on this in-memory object.
                if(mvXML.IdNota!=0)
                {
                    if(!Persistencia.Cadastro.MVDAL.Existe(mvXML.IdNota))
                    {
                        mvXML.IdNota = 0;
                    }
                }


                // Focus moves to CmChave only after a load with no errors; every failure path
                // sends focus to CmSair instead.
                CmChave.Focus();                
            }
            catch (Exception err)
            {
                MessageBox.Show(Name + " - Falha na carga." + "\n" + err.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmSair.Focus();
            }
        }

        /// <summary>
        /// F1 opens the stored-XML search dialog modally, then copies the shared
        /// Comum.PesquisaColuna1 into CmId. The record itself is loaded later by CmId_Leave when
        /// the box loses focus.
        /// </summary>
        private void CmId_KeyUp(object sender, KeyEventArgs e)
        {
            // The key is compared by its enum name, so only the exact name "F1" opens the search.
            string teste = e.KeyCode.ToString().Trim();
            if (teste.Equals("F1"))
            {
                FmMVXMLPesq fmPesq = new FmMVXMLPesq();
                fmPesq.ShowDialog();
                CmId.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
            }
        }
    }
}
