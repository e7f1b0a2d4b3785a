using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Modelo.Cadastro;
using Modelo.Financeiro;
using Persistencia.Cadastro;
using Persistencia.Configuracao;

namespace TortaVio.Movimentacao
{
    /// <summary>
    /// Instalments of a note (MV) or an order (Pedido): the payment condition chosen among those
    /// the credit rule allows splits the value to charge, the due dates and values may be edited,
    /// and the instalments are handed back in the document's own Parcelas. Comum.Prosseguir tells
    /// the caller whether the step was confirmed.
    /// </summary>
    public partial class FmMVFinanceiro : Form
    {
        public MV mv;
        public Pedido pedido;
        private bool confirmado = false;

        public FmMVFinanceiro(MV nota)
        {
            InitializeComponent();
            mv = nota;
        }

        public FmMVFinanceiro(Pedido pedido)
        {
            InitializeComponent();
            this.pedido = pedido;
            // A new order's lists start empty (null); the instalments come back in this one.
            pedido.Parcelas ??= new List<Conta>();
        }

        private CondicaoPagamento Cpg => mv != null ? mv.CPG : pedido.CPG;
        private List<Conta> Parcelas => mv != null ? mv.Parcelas : pedido.Parcelas;
        private decimal ValorCobrar => mv != null ? mv.Valor - mv.Adiantamentos : pedido.Valor - pedido.Adiantamentos;

        private void fm_Load(object sender, EventArgs e)
        {
            try
            {
                // The credit rule of the document decides which payment conditions are offered.
                DataSet ds = mv != null ? RegraCreditoDAL.Integrar(mv) : RegraCreditoDAL.Integrar(pedido);
                CmCPG.DisplayMember = "Nome";
                CmCPG.ValueMember = "Codigo";
                CmCPG.DataSource = ds.Tables[0];
                string escolhida = mv != null ? mv.CPGEscolhida : pedido.CPGEscolhida;
                if (string.IsNullOrWhiteSpace(escolhida)) escolhida = Cpg.Codigo;
                CmCPG.SelectedValue = escolhida?.Trim() ?? "";
                CmDataBase.Value = mv != null ? mv.DataBase : pedido.DataBase.Date;
                CmValor.Text = ValorCobrar.ToString("N2");
                if (Parcelas.Count == 0 && CmCPG.SelectedValue != null)
                    Calcular(CmCPG.SelectedValue.ToString(), CmDataBase.Value);
                else
                    MostrarParcelas();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na montagem do financeiro.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Splits the value to charge by the payment condition given, from the base date given,
        /// into the document's instalments, and shows them. Returns false when the condition
        /// cannot be read.
        /// </summary>
        public bool Calcular(string codigoCPG, DateTime dataBase)
        {
            Cpg.Codigo = codigoCPG.Trim();
            Cpg.ValorDebito = ValorCobrar;
            Cpg.DataBase = dataBase.Date;
            if (mv != null)
            {
                Cpg.Adiantamentos = mv.Adiantamentos;
                Cpg.ValorDespesaFinanceira = mv.VrDespesaFinanceira;
                Cpg.CustoBoleto = mv.CustoBoleto;
                mv.CPGEscolhida = Cpg.Codigo;
                mv.DataBase = dataBase.Date;
            }
            else
            {
                Cpg.Adiantamentos = pedido.Adiantamentos;
                Cpg.ValorDespesaFinanceira = pedido.VrDespesaFinanceira;
                Cpg.CustoBoleto = pedido.CustoBoleto;
                pedido.CPGEscolhida = Cpg.Codigo;
                pedido.DataBase = dataBase.Date;
            }
            bool lida = RegraCreditoDAL.Calcular(Cpg, Parcelas);
            MostrarParcelas();
            return lida;
        }

        private void MostrarParcelas()
        {
            GridParcelas.Rows.Clear();
            foreach (Conta parc in Parcelas)
                GridParcelas.Rows.Add(parc.Parcela.ToString(), parc.DataVencimento.ToString("dd/MM/yyyy"), parc.Valor.ToString("N2"));
            decimal total = 0;
            foreach (Conta parc in Parcelas) total += parc.Valor;
            CmTotal.Text = total.ToString("N2");
        }

        /// <summary>
        /// Takes the due dates and values typed in the grid back into the instalments. Returns an
        /// error text, or "".
        /// </summary>
        public string LerGrade()
        {
            string erro = "";
            for (int i = 0; i < GridParcelas.Rows.Count && i < Parcelas.Count; i++)
            {
                DataGridViewRow linha = GridParcelas.Rows[i];
                if (DateTime.TryParse(Convert.ToString(linha.Cells["Vencimento"].Value), out DateTime data))
                    Parcelas[i].DataVencimento = data;
                else
                    erro += "Vencimento inválido na parcela " + Parcelas[i].Parcela + ". " + Environment.NewLine;
                if (decimal.TryParse(Convert.ToString(linha.Cells["Valor"].Value), out decimal valor))
                {
                    // A value typed over the calculated one moves the gross value with it.
                    if (valor != Parcelas[i].Valor)
                    {
                        Parcelas[i].ValorBruto += valor - Parcelas[i].Valor;
                        Parcelas[i].Valor = valor;
                    }
                }
                else
                    erro += "Valor inválido na parcela " + Parcelas[i].Parcela + ". " + Environment.NewLine;
            }
            if (erro == "" && Cpg.Tipo != "L")
                erro = MVDAL.ConsistirSomaValoresParcela(Parcelas, ValorCobrar);
            return erro;
        }

        private void BtCalcular_Click(object sender, EventArgs e)
        {
            try
            {
                if (CmCPG.SelectedValue == null) return;
                if (!Calcular(CmCPG.SelectedValue.ToString(), CmDataBase.Value))
                    MessageBox.Show(Name + " - Condição de pagamento não localizada.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha no cálculo das parcelas.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtAvancar_Click(object sender, EventArgs e)
        {
            string erro = LerGrade();
            if (erro != "")
            {
                MessageBox.Show(Name + " - Erros nas parcelas.\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            confirmado = true;
            Close();
        }

        private void BtVoltar_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// F11 advances and F12 goes back, as in the other steps of the note.
        /// </summary>
        private void fm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F11) BtAvancar_Click(sender, e);
            if (e.KeyCode == Keys.F12 || e.KeyCode == Keys.Escape) BtVoltar_Click(sender, e);
        }

        private void fm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Comum.Prosseguir = confirmado;
        }
    }
}
