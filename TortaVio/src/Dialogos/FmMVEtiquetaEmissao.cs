/*
 * Lists the labels for the items of a note and prints them through a FastReport layout. On load,
 * ProdutoServico lists the labels by the note's Seq, one grid row for each entry; a failed read
 * shows the service errors and continues with an empty list. Imprimir copies each quantity typed
 * in the grid back into the matching entry, then passes the list, the layout typed and the name
 * "Etiquetas" plus Seq to UtilFastReport.GeraRelatorio. The button shows the report, and
 * imprimirDireto prints it at load.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Modelo.Cadastro;
using Modelo.Configuracao.Enums;
using Servico.Cadastro;
using TortaVio._Util;

namespace TortaVio.Movimentacao
{
    /// <summary>
    /// Product labels of the items of a note: one row a product with the number of labels, which
    /// may be changed, printed on the label layout (FRX) given. With imprimirDireto the labels go
    /// straight to the printer when the dialog opens.
    /// </summary>
    public partial class FmMVEtiquetaEmissao : Form
    {
        private readonly MV nota;
        private readonly bool imprimirDireto;
        /// <summary>
        /// Its index matches the grid row index, because fm_Load adds the rows in list order.
        /// </summary>
        private List<ProdutoEtiquetaImpressao> etiquetas = new List<ProdutoEtiquetaImpressao>();

        public FmMVEtiquetaEmissao(MV nota, bool imprimirDireto)
        {
            InitializeComponent();
            this.nota = nota;
            this.imprimirDireto = imprimirDireto;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            ProdutoServico servico = new ProdutoServico();
            etiquetas = servico.ListarEtiquetasImpressao(nota.Seq.ToString());
            // A null list means the read failed.
            if (etiquetas == null)
            {
                MessageBox.Show(Name + " - Falha na leitura das etiquetas.\n" + servico.ExibeErros(), "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                etiquetas = new List<ProdutoEtiquetaImpressao>();
            }
            GridEtiquetas.Rows.Clear();
            foreach (ProdutoEtiquetaImpressao et in etiquetas)
                GridEtiquetas.Rows.Add(et.Codigo, et.Nome, et.Quantidade.ToString());
            if (imprimirDireto) Imprimir(EnumGeracaoFastReport.IMPRESSAO);
        }

        private void Imprimir(EnumGeracaoFastReport modo)
        {
            // A quantity that does not parse as a whole number, such as "2,5" or a blank cell,
            // leaves the listed quantity as it was.
            for (int i = 0; i < etiquetas.Count; i++)
                if (int.TryParse(Convert.ToString(GridEtiquetas.Rows[i].Cells["Quantidade"].Value), out int q))
                    etiquetas[i].Quantidade = q;
            string resultado = UtilFastReport.GeraRelatorio(etiquetas, CmModelo.Text.Trim(), "Etiquetas" + nota.Seq, 0, null, modo);
            // A null result means the report failed, and UtilFastReport's errors are shown.
            if (resultado == null)
                MessageBox.Show(Name + " - Falha na impressão das etiquetas.\n" + UtilFastReport.ExibeErros(), "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void BtImprimir_Click(object sender, EventArgs e)
        {
            Imprimir(EnumGeracaoFastReport.EXIBICAO);
        }

        private void BtVoltar_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void fm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview set in the layout lets the form see F12 before the focused control does.
            if (e.KeyCode == Keys.F12) BtVoltar_Click(sender, e);
        }
    }
}
