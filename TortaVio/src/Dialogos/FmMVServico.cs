/*
 * Edits the service data held on a note. fm_Load copies nota.Servico into the boxes, and
 * confirming copies them back and checks them with MVDAL.ConsistirServico. For a note that already
 * has a positive Seq, confirming also stores them at once. The caller reads Comum.Prosseguir, set
 * on closing, to learn whether confirmation succeeded.
 */
using System;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;

namespace TortaVio.Movimentacao
{
    /// <summary>
    /// Service data (NFS-e) of a note, set on nota.Servico. A note already saved has its service
    /// row stored again. Comum.Prosseguir tells the caller whether the step was confirmed.
    /// </summary>
    public partial class FmMVServico : Form
    {
        private readonly MV nota;
        private bool confirmado = false;

        public FmMVServico(MV nota)
        {
            InitializeComponent();
            this.nota = nota;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            MVServico s = nota.Servico;
            CmSerieRPS.Text = s.SerieRPS;
            // An empty municipality on the service falls back to the note's own municipality code.
            CmMunicipio.Text = s.MunicipioPrestacaoServico != "" ? s.MunicipioPrestacaoServico : nota.CodMunicipioPrestServ;
            CmCodMunicipal.Text = s.CodServicoMunicipal;
            CmCodNacional.Text = s.CodServicoNacional;
            CmCNAE.Text = s.CNAE;
            CmRegime.Text = s.RegimeTributario;
            CmNatureza.Text = s.NaturezaOperacao;
            CmIncentivador.Text = s.IncentivadorCultural;
            CmDescricao.Text = s.Descricao;
        }

        private void BtConfirmar_Click(object sender, EventArgs e)
        {
            // Values are written into nota.Servico before the check, so a rejected check leaves
            // the edited values on the note while the dialog stays open for correction.
            MVServico s = nota.Servico;
            s.IdNota = nota.Seq;
            s.SerieRPS = CmSerieRPS.Text.Trim();
            s.MunicipioPrestacaoServico = CmMunicipio.Text.Trim();
            s.CodServicoMunicipal = CmCodMunicipal.Text.Trim();
            s.CodServicoNacional = CmCodNacional.Text.Trim();
            s.CNAE = CmCNAE.Text.Trim();
            s.RegimeTributario = CmRegime.Text.Trim();
            s.NaturezaOperacao = CmNatureza.Text.Trim();
            s.IncentivadorCultural = CmIncentivador.Text.Trim();
            s.Descricao = CmDescricao.Text.Trim();
            try
            {
                string erro = MVDAL.ConsistirServico(nota);
                if (erro != "")
                {
                    MessageBox.Show(Name + " - Erros nos dados do serviço.\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // With a Seq of 0 or less nothing is written here, and the data stays only on the
                // in-memory note.
                if (nota.Seq > 0) MVDAL.GravarServico(nota);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na gravação do serviço.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Reached only when the check and any storing both passed; errors and exceptions
            // return before it, keeping confirmado false.
            confirmado = true;
            Close();
        }

        private void BtVoltar_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void fm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F11) BtConfirmar_Click(sender, e);
            if (e.KeyCode == Keys.F12) BtVoltar_Click(sender, e);
        }

        private void fm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Comum.Prosseguir = confirmado;
        }
    }
}
