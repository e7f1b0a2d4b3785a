/*
 * Builds the column layouts of the production order screen's grids and lists, runs the choices of
 * the functions list and prints the shown order with a chosen model. MontaTabelas clears every
 * column set before adding, so it can run again without duplicates. The functions handler switches
 * on the list position and then resets the list. The Copiar branch changes the loaded order object
 * in place and redisplays it. Printing reads the chosen model first and only runs the report if
 * that read reports no error.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Modelo.Configuracao;
using Syncfusion.WinForms.DataGrid;

namespace TortaVio.Producao
{
    // Members that fm_Load and InitializeComponent call and no file of the screen held.
    public partial class FmPcpOS : Form
    {
        /// <summary>
        /// Defines the columns of the phase, materials, operations and print-model grids once (they
        /// do not generate columns); the names are those of the lists Mostragem binds. The tree,
        /// summary and execution lists get their columns in the order Mostragem fills each row.
        /// </summary>
        private void MontaTabelas()
        {
            // Clearing first keeps repeated calls from stacking a second set of columns; the
            // mapping names must match property names of the bound items, and a dotted name such
            // as Produto.Codigo reads a property of a nested object.
            GridFases.Columns.Clear();
            GridFases.Columns.Add(new GridTextColumn() { MappingName = "CodFase", HeaderText = "Fase", Width = 70 });
            GridFases.Columns.Add(new GridTextColumn() { MappingName = "Nome", HeaderText = "Nome", Width = 220 });
            GridFases.Columns.Add(new GridTextColumn() { MappingName = "Produto.Codigo", HeaderText = "Produto", Width = 110 });
            // N4 shows four decimals, so a quantity of 12.5 displays as 12.5000; N2 for costs
            // would show it as 12.50.
            GridFases.Columns.Add(new GridNumericColumn() { MappingName = "Quantidade", HeaderText = "Quantidade", Width = 100, Format = "N4" });
            GridFases.Columns.Add(new GridNumericColumn() { MappingName = "QuantidadeProduzida", HeaderText = "Produzida", Width = 100, Format = "N4" });
            GridFases.Columns.Add(new GridTextColumn() { MappingName = "CodCCusto", HeaderText = "C Custo", Width = 80 });
            GridFases.Columns.Add(new GridTextColumn() { MappingName = "DestinoNome", HeaderText = "Destino", Width = 100 });
            GridFases.Columns.Add(new GridTextColumn() { MappingName = "StatusNome", HeaderText = "Status", Width = 90 });

            GridInsumos.Columns.Clear();
            GridInsumos.Columns.Add(new GridTextColumn() { MappingName = "CodFase", HeaderText = "Fase", Width = 70 });
            GridInsumos.Columns.Add(new GridTextColumn() { MappingName = "Ordem", HeaderText = "Ordem", Width = 60 });
            GridInsumos.Columns.Add(new GridTextColumn() { MappingName = "Produto.Codigo", HeaderText = "Produto", Width = 110 });
            GridInsumos.Columns.Add(new GridTextColumn() { MappingName = "Produto.Nome", HeaderText = "Nome", Width = 280 });
            GridInsumos.Columns.Add(new GridTextColumn() { MappingName = "OrigemNome", HeaderText = "Origem", Width = 90 });
            GridInsumos.Columns.Add(new GridNumericColumn() { MappingName = "QuantidadeConsumidaPrevista", HeaderText = "Quantidade", Width = 100, Format = "N4" });
            GridInsumos.Columns.Add(new GridNumericColumn() { MappingName = "CustoPrevisto", HeaderText = "Custo", Width = 100, Format = "N2" });

            GridOperacoes.Columns.Clear();
            GridOperacoes.Columns.Add(new GridTextColumn() { MappingName = "CodFase", HeaderText = "Fase", Width = 70 });
            GridOperacoes.Columns.Add(new GridTextColumn() { MappingName = "NomeFase", HeaderText = "Nome Fase", Width = 200 });
            GridOperacoes.Columns.Add(new GridTextColumn() { MappingName = "Codigo", HeaderText = "Ordem", Width = 70 });
            GridOperacoes.Columns.Add(new GridTextColumn() { MappingName = "Descricao", HeaderText = "Descrição", Width = 300 });
            GridOperacoes.Columns.Add(new GridNumericColumn() { MappingName = "Minutos", HeaderText = "Minutos", Width = 80, Format = "N0" });

            GridModelos.Columns.Clear();
            GridModelos.Columns.Add(new GridTextColumn() { MappingName = "CodFase", HeaderText = "Fase", Width = 70 });
            GridModelos.Columns.Add(new GridTextColumn() { MappingName = "NomeFase", HeaderText = "Nome Fase", Width = 200 });
            GridModelos.Columns.Add(new GridTextColumn() { MappingName = "Modelo", HeaderText = "Modelo", Width = 100 });
            GridModelos.Columns.Add(new GridTextColumn() { MappingName = "ModeloNome", HeaderText = "Nome Modelo", Width = 250 });

            CmArvore.Columns.Clear();
            // These list columns take only a header and a width, so the values land by position:
            // each row's subitems must be added in this exact order or they appear under the wrong
            // header.
            CmArvore.Columns.Add("Código", 100);
            CmArvore.Columns.Add("Nome", 250);
            CmArvore.Columns.Add("Origem", 80);
            CmArvore.Columns.Add("Unidade", 60);
            CmArvore.Columns.Add("Quantidade", 90);
            CmArvore.Columns.Add("Custo Unitário", 100);
            CmArvore.Columns.Add("Custo Previsto", 100);
            CmArvore.Columns.Add("Custo Insumos", 100);
            CmArvore.Columns.Add("Diferença", 90);
            CmArvore.Columns.Add("Custo Diferença", 100);

            CmResumo.Columns.Clear();
            CmResumo.Columns.Add("Código", 100);
            CmResumo.Columns.Add("Descrição", 300);
            CmResumo.Columns.Add("Requisitar", 100);
            CmResumo.Columns.Add("Unidade", 60);
            CmResumo.Columns.Add("Custo", 100);
            CmResumo.Columns.Add("Custo Total", 110);
            CmResumo.Columns.Add("Diferença", 100);
            CmResumo.Columns.Add("Custo Adicional", 110);

            LvExecucao.Columns.Clear();
            LvExecucao.Columns.Add("Data", 90);
            LvExecucao.Columns.Add("Fase", 200);
            LvExecucao.Columns.Add("Quantidade", 100);
            LvExecucao.Columns.Add("Lote", 100);
            LvExecucao.Columns.Add("Status", 100);
            LvExecucao.Columns.Add("Motivo", 150);
            LvExecucao.Columns.Add("Responsável", 100);
            LvExecucao.Columns.Add("Texto", 280);
        }

        /// <summary>
        /// Runs the function chosen in the list (filled by position in fm_Load): the views of the
        /// order open their tab, Emissão prints it, Copiar turns the shown order into a new one
        /// (number zero, initial status, nothing produced or executed) that Gravar then includes;
        /// the list goes back to "+ Funções".
        /// </summary>
        private void CmFuncoes_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The cases follow list positions, not numeric order; positions 5, 6, 7 and any past 8
            // reach the default notice.
            switch (CmFuncoes.SelectedIndex)
            {
                case 1: CmTabs.SelectedTab = tabPage6; break;
                // Calling the print handler only while its button is enabled means whatever
                // disables the button also blocks printing from the list.
                case 2: if (CmImprimir.Enabled) CmImprimir_Click(sender, e); break;
                case 3: CmTabs.SelectedTab = tabPage4; break;
                case 8: CmTabs.SelectedTab = tabPage5; break;
                case 4:
                    // Copying needs a loaded, saved order; with no order or Id 0 the branch does
                    // nothing and the list still resets below.
                    if (os == null || os.Id == 0) break;
                    // The copy overwrites the loaded order object itself, so the original's values
                    // stay only in storage and come back only by reloading it.
                    os.Id = 0;
                    os.Status = "IN";
                    os.StatusNome = "Inicial";
                    os.Apontamentos.Clear();
                    foreach (Modelo.Producao.PcpOSFase fase in os.Fases)
                    {
                        // A freshly built phase supplies the default status, motive and dates, so
                        // the reset follows whatever the phase constructor sets rather than
                        // repeating those values here.
                        var inicial = new Modelo.Producao.PcpOSFase();
                        fase.Status = inicial.Status;
                        fase.StatusNome = inicial.StatusNome;
                        fase.QuantidadeProduzida = fase.QuantidadeNaoConformidade = 0;
                        fase.MotivoNaoConformidade = inicial.MotivoNaoConformidade;
                        // Both dates take the new phase's start date, so a copied phase shows no
                        // start or end of its own.
                        fase.DataInicio = fase.DataTermino = inicial.DataInicio;
                        // Only the real consumption and real cost are zeroed; the planned
                        // quantities and costs of each material stay, so the copy keeps its plan.
                        fase.Insumos.ForEach(i => i.QuantidadeConsumidaReal = i.CustoReal = 0);
                    }
                    // The order is redisplayed before the Id box is set, so the box shows 0 even
                    // if the display step wrote the Id.
                    Mostragem(os);
                    CmId.Text = "0";
                    CmExcluir.Enabled = false;
                    // Saving a copy is an insert, so the save button follows the user's include
                    // permission being S rather than the edit permission.
                    CmGravar.Enabled = permissao.Incluir == "S";
                    break;
                case 0: break;
                default:
                    MessageBox.Show(Name + " - Função " + CmFuncoes.SelectedItem + " não disponível nesta versão.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
            }
            // Resetting to position 0 puts the list back on its first entry, so the same function
            // can be chosen again; case 0 is empty, so any change event at that position does
            // nothing.
            CmFuncoes.SelectedIndex = 0;
        }

        /// <summary>
        /// Prints the order with the cover model chosen on the screen.
        /// </summary>
        private void CmImprimir_Click(object sender, EventArgs e)
        {
            // With no model selected the code is an empty string and the model read decides
            // whether that counts as invalid.
            Modelum modelo = new Modelum() { Codigo = CmModeloCapa.SelectedValue?.ToString() ?? "" };
            string erro = Persistencia.Cofiguracao.ModelumDAL.Ler(modelo);
            if (erro != "")
            {
                MessageBox.Show(Name + " - Modelo de impressão inválido.\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The order is passed as the only item of the report's data list; a null result means
            // the report failed, and its messages come from ExibeErros.
            if (_Util.UtilFastReport.GeraRelatorioModelo(new List<object> { os }, modelo) == null)
                MessageBox.Show(Name + " - Falha na impressão.\n" + _Util.UtilFastReport.ExibeErros(), "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void CmInsumoProduto_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the material product field moves to the quantity field, so a material can
            // be entered from the keyboard without the mouse.
            if (e.KeyCode == Keys.Enter) CmInsumoQuantidade.Focus();
        }
    }
}
