/*
 * Lets the user pick a print model for one document and print it. The constructor fixes the origin
 * from the document's type, and fm_Load lists that origin's models and preselects the user's
 * stored default. Each pick is re-read in full through ModelumDAL and used for the preview, when
 * exibirPrevia is set, and for printing. BtPadrao_Click stores the pick in the user's memory under
 * a key built from the origin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Configuracao.Enums;
using Persistencia.Cadastro;
using Persistencia.Cofiguracao;
using TortaVio._Util;

namespace TortaVio.Configuracao
{
    /// <summary>
    /// Picks the print model (Modelos) for a document - an order, or a note - and prints the
    /// document on it, in the mode the caller gives. With exibirPrevia the model is previewed as
    /// it is picked. "Padrão" stores the pick as the user's default model for that origin, in the
    /// memory UtilFastReport.CarregaModeloPadraoConfigurado reads.
    /// </summary>
    public partial class FmModelunsSelecao : Form
    {
        /// <summary>
        /// Holds either the PedidoImpressao made from an order or the object exactly as given.
        /// </summary>
        private readonly object documento;
        private readonly EnumGeracaoFastReport modo;
        private readonly bool exibirPrevia;
        private readonly EnumModelumOrigem origem;
        /// <summary>
        /// Starts as an empty list so it is never null before fm_Load fills it.
        /// </summary>
        private List<Modelum> modelos = new List<Modelum>();

        public FmModelunsSelecao(object documento, EnumGeracaoFastReport modo, bool exibirPrevia)
        {
            InitializeComponent();
            // An order prints as its print view, as UtilFastReport's order overloads convert it.
            this.documento = documento is Pedido pedido ? (PedidoImpressao)pedido : documento;
            this.modo = modo;
            this.exibirPrevia = exibirPrevia;
            // Only an MV counts as NOTA; anything else, an order included, counts as PEDIDO.
            origem = documento is MV ? EnumModelumOrigem.NOTA : EnumModelumOrigem.PEDIDO;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            try
            {
                modelos = ModelumDAL.ListarPorOrigem(origem.ToString(), "F");
                CbModelo.DisplayMember = "Nome";
                // Setting DataSource selects the first model and raises SelectedIndexChanged, so a
                // preview can run during load.
                CbModelo.DataSource = modelos;
                Modelum padrao = UtilFastReport.CarregaModeloPadraoConfigurado(origem);
                // A default whose code is not among the listed models makes FirstOrDefault yield
                // null.
                if (padrao != null)
                    CbModelo.SelectedItem = modelos.FirstOrDefault(m => m.Codigo == padrao.Codigo);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na leitura dos modelos.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private Modelum ModeloEscolhido()
        {
            // Returns null when nothing is selected; both callers then do nothing.
            if (!(CbModelo.SelectedItem is Modelum escolhido)) return null;
            // The full stored model is read by its code rather than using the list entry as it
            // stands.
            Modelum modelo = new Modelum(escolhido.Codigo);
            ModelumDAL.Ler(modelo);
            return modelo;
        }

        private void CbModelo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!exibirPrevia) return;
            Modelum modelo = ModeloEscolhido();
            if (modelo != null)
                UtilFastReport.CarregaImagemExibicaoModelo(new List<object> { documento }, modelo, ImPrevia, PnPrevia);
        }

        private void BtImprimir_Click(object sender, EventArgs e)
        {
            Modelum modelo = ModeloEscolhido();
            if (modelo == null) return;
            // Errors are cleared first so only this print's errors are shown. On error the window
            // stays open for another pick.
            UtilFastReport.LimpaErros();
            UtilFastReport.GeraRelatorioModelo(new List<object> { documento }, modelo, modo);
            if (UtilFastReport.TemErros())
                MessageBox.Show(Name + " - Falha na impressão.\n" + UtilFastReport.ExibeErros(), "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                Close();
        }

        private void BtPadrao_Click(object sender, EventArgs e)
        {
            if (!(CbModelo.SelectedItem is Modelum escolhido)) return;
            try
            {
                Memoria memoria = new Memoria { Funcionalidade = "FmModelunsSelecao", CodUsuario = Comum.CodUsuario };
                // Reading the existing memory first means Gravar keeps this user's other entries.
                MemoriaDAL.Ler(memoria);
                // Removing before adding keeps one entry per key, e.g. "ModeloPadraoNOTA"; entries
                // for the other origin are left alone.
                memoria.Memorias.RemoveAll(m => m.C1 == "ModeloPadrao" + origem);
                memoria.Memorias.Add(new Tupla("ModeloPadrao" + origem, escolhido.Codigo));
                string erro = MemoriaDAL.Gravar(memoria);
                if (!string.IsNullOrEmpty(erro))
                    MessageBox.Show(Name + " - " + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na gravação do modelo padrão.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtSair_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
