/*
 * Builds an output note from a stored order and saves it. BtCarregar_Click starts a fresh note
 * under this form's fact and fills it from the order through MVDAL.AtenderPedido. It refuses
 * orders of another fact, then recalculates and shows the note. fm_Load runs that step at once
 * when the form was opened with an order number. BtGravar_Click lets the user choose lots,
 * recalculates, checks and inserts the note, and both steps share the nota field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;

namespace TortaVio.Movimentacao
{
    /// <summary>
    /// Internal output note (fact SIN) made from an internal order: the order is served into a
    /// new note, the lots of its items are taken, and the note is calculated, checked and saved.
    /// </summary>
    public partial class FmMVSIN : Form
    {
        /// <summary>
        /// fato and fatoNome are set again by subclass constructors, which run after this
        /// constructor, so they are read only from fm_Load and the button handlers onward.
        /// </summary>
        protected string fato = "SIN";
        protected string fatoNome = "Saída Interna";
        private readonly int idPedido;
        private MV nota = new MV();

        public FmMVSIN() : this(0)
        {
        }

        public FmMVSIN(int idPedido)
        {
            InitializeComponent();
            this.idPedido = idPedido;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            Text = fatoNome + "          [" + Name + "]";
            // An id of 0, as from the parameterless constructor, leaves the box empty for typing;
            // a positive id fills it and loads that order right away.
            if (idPedido > 0)
            {
                CmPedido.Text = idPedido.ToString();
                BtCarregar_Click(sender, e);
            }
        }

        private void BtCarregar_Click(object sender, EventArgs e)
        {
            if (!int.TryParse(CmPedido.Text, out int id))
            {
                MessageBox.Show(Name + " - Número de pedido inválido.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                nota = new MV { Fato = fato, FatoNome = fatoNome, FatoES = "S" };
                Pedido pedido = new Pedido { Id = id };
                string retorno = MVDAL.AtenderPedido(nota, pedido, "N", "T", "S", "N", "N", 1, "S", "N", out List<string> avisos);
                // The fact is compared only when serving returned no error; an order whose fact is
                // STF, loaded in the SIN form, gets a message here.
                if (retorno == "" && pedido.Fato.Trim() != fato)
                    retorno = "O pedido " + id + " não é de " + fatoNome + ".";
                if (retorno != "" || avisos.Count > 0)
                    MessageBox.Show(Name + "\n" + retorno + string.Join(Environment.NewLine, avisos), "Avisos", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // On any error the served note is swapped for an empty one, so BtGravar_Click
                // finds no items; warnings alone keep the served note.
                if (retorno != "") nota = new MV { Fato = fato, FatoNome = fatoNome, FatoES = "S" };
                MVDAL.CalculoFinal(nota);
                MostrarNota();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha no atendimento do pedido.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void MostrarNota()
        {
            CmDados.Text = "Filial " + nota.Filial.Codigo.Trim() + "   " + nota.Agente.Codigo.Trim() + " " + nota.Agente.Nome + "   Operação " + nota.Operacao.Id.Trim() + "   Valor " + nota.Valor.ToString("N2");
            GridItens.Rows.Clear();
            foreach (MVItem i in nota.Itens)
                GridItens.Rows.Add(i.Item.ToString(), i.Produto.Codigo.Trim(), i.Nome, i.QuantidadeReal.ToString("N4"), i.Valor.ToString("N2"));
        }

        private void BtGravar_Click(object sender, EventArgs e)
        {
            if (nota.Itens.Count == 0)
            {
                MessageBox.Show(Name + " - Nenhum item a gravar.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                // Items kept by lot leave from the lots chosen here.
                foreach (MVItem item in nota.Itens)
                {
                    // Only items whose product is kept by lot and whose lot quantities fail the
                    // check open the lot dialog; the rest are skipped.
                    if (item.Produto.Lote != "S" || MVDAL.ConsistirLoteSomaQuantidade(nota, item) == "") continue;
                    using (FmMVLotesSaida f = new FmMVLotesSaida(nota, item)) f.ShowDialog();
                    // Leaving the lot dialog without confirming stops the whole save before the
                    // note is checked or inserted.
                    if (!Comum.Prosseguir) return;
                }
                MVDAL.CalculoFinal(nota);
                string erro = MVDAL.Consistir(nota);
                // Insertion runs only when the check returns no error, and either call's message
                // is shown the same way below.
                if (erro == "") erro = MVDAL.Incluir(nota);
                if (erro != "")
                {
                    MessageBox.Show(Name + " - Erros na gravação.\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                MessageBox.Show(Name + " - Nota gravada.\nId: " + nota.Seq + "\nSérie: " + nota.Serie.Codigo + "\nNúmero: " + nota.Numero, "Confirmação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                nota = new MV { Fato = fato, FatoNome = fatoNome, FatoES = "S" };
                CmPedido.Text = "";
                MostrarNota();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na gravação da nota.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void fm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12) BtSair_Click(sender, e);
        }
    }
}
