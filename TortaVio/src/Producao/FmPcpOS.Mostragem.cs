/*
 * Edits the models attached to each phase of the form's in-memory OS, saves or deletes the OS
 * header through PcpOSDAL, and redraws every list and grid from an OS object. The model handlers
 * change only os.Fases here and then call Mostragem to redraw it. BtGravar_Click fills the shared
 * os field from the header controls and hands it to Alterar or Incluir. BtExcluir_Click instead
 * reads a separate copy by Id and deletes that copy. The consistency helpers return an empty
 * string on success and error text otherwise, and callers that check several fields join these
 * texts so all problems appear in one message.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using Syncfusion.WinForms.DataGrid;

namespace TortaVio.Producao
{
    public partial class FmPcpOS : Form
    {

        #region Edição de modelos de fase
        /// <summary>
        /// Runs when the model selector loses focus and sets the buttons and text boxes to match
        /// the chosen phase and model. It searches os.Fases for the first phase whose trimmed code
        /// equals the typed code, which is not itself trimmed, and then looks inside that phase for
        /// the first model with the same trimmed code. A hit loads the model's title and three
        /// texts and labels the button "Editar Modelo"; a miss clears them and labels it "Incluir
        /// Modelo". When ValidaFaseModelo fails, both buttons are disabled and nothing else
        /// changes.
        /// </summary>
        private void CmModeloModelos_Leave(object sender, EventArgs e)
        {
            if (!ValidaFaseModelo())
            {
            CmModeloEditar.Enabled = false;
            CmModeloExcluir.Enabled = false;
                return;
            }
            CmModeloExcluir.Enabled = false;
            bool aux = false;

            // SelectedValue is null when nothing is selected; the resulting empty string stops the
            // method at the check below, leaving Excluir disabled and the edit button as it was.
            string modelo = CmModeloFase.SelectedValue?.ToString() ?? "";
            string codFase = CmCodigoFaseModelo.Text;
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(modelo)) return;

            Modelo.Producao.PcpOSFaseModelo aux2 = new Modelo.Producao.PcpOSFaseModelo();
            aux2.SeqFase = codFase;
            aux2.Modelo = modelo;

            // Verifica se existe
            foreach (Modelo.Producao.PcpOSFase a in os.Fases)
            {
                if (codFase.Equals(a.CodFase.Trim()))
                {
                    foreach (Modelo.Producao.PcpOSFaseModelo fm in a.ListaFaseModelos)
                    {
                        if (modelo.Trim().Equals(fm.Modelo?.Trim()))
                        {
                            aux = true;
                            aux2 = fm;
                            break;
                        }
                    }
                    // The loop stops after the first phase with a matching code, whether or not a
                    // model was found in it, so later phases sharing that code are never searched.
                    break;
                }
            }
            if (aux)
            {
                CmModeloEditar.Text = "Editar Modelo";
                CmModeloExcluir.Enabled = true;
                CmModeloTitulo.Text = aux2.Titulo;
                CmPrimeiroTexto.Text = aux2.PrimeiroTexto;
                CmSegundoTexto.Text = aux2.SegundoTexto;
                CmTerceiroTexto.Text = aux2.TerceiroTexto;
            }
            else
            {
                CmModeloEditar.Text = "Incluir Modelo";
                CmModeloExcluir.Enabled = false;
                CmModeloTitulo.Text = "";
                CmPrimeiroTexto.Text = "";
                CmSegundoTexto.Text = "";
                CmTerceiroTexto.Text = "";
            }
        }

        /// <summary>
        /// Adds the selected model to its phase or updates the one already there, in memory only.
        /// Errors from ConsistirCodigoFase and ConsistirModeloFase are joined, and any text aborts
        /// with one message. A null result from RetornaModeloFaseSelecionado means a new
        /// PcpOSFaseModelo is built. Its SeqFase is the Seq of the first phase with exactly that
        /// code, or "" if none matches.
        /// </summary>
        private void CmModeloEditar_Click(object sender, EventArgs e)
        {
            if (!ValidaFaseModelo()) return;
            try
            {
                string codigoFase = CmCodigoFaseModelo.Text;
                string codigoModelo = CmModeloFase.SelectedValue?.ToString() ?? "";
                string st = "";
                // Consistência
                st += Persistencia.Producao.PcpOSDAL.ConsistirCodigoFase(codigoFase);
                st += Persistencia.Producao.PcpOSDAL.ConsistirModeloFase(codigoModelo);

                if (!st.Equals(""))
                {
                    MessageBox.Show(Name + " - Erros detectados no modelo\n" + st, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmSair.Focus();
                    return;
                }

                // Testa se existe
                Modelo.Producao.PcpOSFaseModelo faseModelo = RetornaModeloFaseSelecionado(codigoFase, codigoModelo);
                bool existe = faseModelo != null;

                if (faseModelo == null)
                {
                    faseModelo = new Modelo.Producao.PcpOSFaseModelo();
                    
                    faseModelo.SeqFase = os.Fases.FirstOrDefault(x => x.CodFase == codigoFase)?.Seq.ToString() ?? "";
                }
                // These fields are copied onto both new and existing models, so an existing model
                // gets the current texts and is not added again.
                faseModelo.CodigoFase = codigoFase;
                faseModelo.Modelo = codigoModelo;
                faseModelo.ModeloNome = CmModeloFase.Text.Trim();
                faseModelo.Titulo = CmModeloTitulo.Text;
                faseModelo.PrimeiroTexto = CmPrimeiroTexto.Text;
                faseModelo.SegundoTexto = CmSegundoTexto.Text;
                faseModelo.TerceiroTexto = CmTerceiroTexto.Text;
                // Only a new model is appended, to the first phase with exactly this code. If no
                // phase matches, the null result throws and the catch below reports the failure.
                if (!existe) os.Fases.FirstOrDefault(x => x.CodFase == codigoFase).ListaFaseModelos.Add(faseModelo);

                // Redraws from the same os so the model grid shows the change, then sets the
                // buttons to the state the Leave handler uses for an existing model.
                Mostragem(os);
                CmModeloEditar.Text = "Editar Modelo";
                CmModeloExcluir.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na edição de modelo.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmSair.Focus();
            }
        }

        /// <summary>
        /// Removes the selected model from the first phase whose code equals the typed code
        /// exactly, taking out only the first entry with that model code. When no phase matches,
        /// the method returns at once and skips the button reset at the end. When the phase has no
        /// such model, nothing is removed, but the OS is still redrawn and the buttons are reset. A
        /// caught exception is reported and the reset still runs.
        /// </summary>
        private void CmModeloExcluir_Click(object sender, EventArgs e)
        {
            try
            {
                string codigoFase = CmCodigoFaseModelo.Text;
                string codigoModelo = CmModeloFase.SelectedValue?.ToString() ?? "";
                var fase = os.Fases.FirstOrDefault(x => x.CodFase == codigoFase);
                if (fase == null) return;
                int index = fase.ListaFaseModelos.FindIndex(x => x.Modelo == codigoModelo);
                if (index >= 0)
                {
                    fase.ListaFaseModelos.RemoveAt(index);
                }
                Mostragem(os);

            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + "- Falha na exclusão de modelo de fase\n" + ex.Message + Environment.NewLine, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            CmModeloEditar.Text = "Incluir Modelo";
            CmModeloExcluir.Enabled = false;
            CmModeloFase.Focus();
        }


        #endregion


        #region Inclusão, edição e exclusão de OS



        /// <summary>
        /// Deletes the OS whose number is in CmId after three checks. The text must pass
        /// ConsistirNum, where an empty result means it is valid. PcpOSDAL.Ler must return an empty
        /// string for a fresh PcpOS with that Id. Every phase of the record read must still have
        /// status "IN". The local os declared below hides the form's os field, so the delete acts
        /// on the record just read, not on what the form shows.
        /// </summary>
        private void BtExcluir_Click(object sender, EventArgs e)
        {
            // Consistências dos campos

            try
            {
                if (!Modelo._Util.Util.ConsistirNum(CmId.Text, 0, 0, 999999).Equals(""))
                {
                    MessageBox.Show("Id inválido.", "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmSair.Focus();
                    return;
                }
                // verifica se existe
                string st = "";
                Modelo.Producao.PcpOS os = new Modelo.Producao.PcpOS();
                os.Id = int.Parse(CmId.Text);
                st = Persistencia.Producao.PcpOSDAL.Ler(os);
                if (!st.Equals(""))
                {
                    MessageBox.Show("Não existe.", "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmSair.Focus();
                    return;
                }

                // Nao deixa excluir se tiver alguma OS já avançada
                foreach (Modelo.Producao.PcpOSFase endOs in os.Fases)
                {
                    // Any phase whose status is not exactly "IN" blocks the delete; the first one
                    // found sets the message and ends the loop.
                    if (!endOs.Status.Equals("IN"))
                    {
                        st = "Esta OS não pode ser excluída. \nEla já foi disparada.";
                        CmSair.Focus();
                        break;
                    }
                }
                if (!st.Equals(""))
                {
                    MessageBox.Show(st, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Confirma exclusão
                DialogResult caixa = MessageBox.Show("Foi solicitada uma exclusão. Confirma?", "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // Answering No skips the deletion without a message and only moves focus back to
                // CmSair.
                if (caixa == DialogResult.Yes)
                {
                    // Exclui rcegistro
                    st = Persistencia.Producao.PcpOSDAL.Excluir(os);
                    if (st.Equals(""))
                    {
                        MessageBox.Show("Excluído", "Confirmação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(this.Name + " - Erro na exclusão.\n" + st, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                CmSair.Focus();

            }
            catch (Exception ex)
            {
                MessageBox.Show(this.Name + " - Falha na exclusão.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

        }

        /// <summary>
        /// Saves the header controls into the form's os field, updating when the Id already exists
        /// and inserting otherwise. An Id of 0 skips the existence check and is always inserted; a
        /// positive Id that Existe does not find is inserted too. All Consistir results are
        /// concatenated, so every header error shows in one message. No field of os other than Id
        /// is changed until all checks pass.
        /// </summary>
        private void BtGravar_Click(object sender, EventArgs e)
        {
            // Consistências dos campos
            try
            {
                if (!Modelo._Util.Util.ConsistirNum(CmId.Text, 0, 0, 999999).Equals(""))
                {
                    MessageBox.Show("Número inválido.", "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmSair.Focus();
                    return;
                }
                bool existe = false;
                os.Id = Int32.Parse(CmId.Text);
                if (os.Id > 0)
                {
                    existe = Persistencia.Producao.PcpOSDAL.Existe(os.Id);
                }
                string st = "";
                st += Persistencia.Producao.PcpOSDAL.ConsistirFilial(CmFilial.SelectedValue?.ToString() ?? "");
                st += Persistencia.Producao.PcpOSDAL.ConsistirNumero(CmId.Text.ToUpper().Trim());
                st += Persistencia.Producao.PcpOSDAL.ConsistirNome(CmNome.Text.Trim());
                st += Persistencia.Producao.PcpOSDAL.ConsistirProduto(CmProduto.Text.ToUpper().Trim());
                st += Persistencia.Producao.PcpOSDAL.ConsistirQuantidade(CmQuantidade.Text);
                st += Persistencia.Producao.PcpOSDAL.ConsistirDataInicio(CmDataInicio.Value.ToString());
                st += Persistencia.Producao.PcpOSDAL.ConsistirDataTermino(CmDataTermino.Value.ToString());
                st += Persistencia.Producao.PcpOSDAL.ConsistirDescricao(CmDescricao.Text.Trim());
                st += Persistencia.Producao.PcpOSDAL.ConsistirModeloOS(CmModeloCapa.SelectedValue?.ToString() ?? "");
                st += Persistencia.Producao.PcpOSDAL.ConsistirLote(CmProduto.Text.Trim(), CmLote.Text.Trim());
                if (st != "")
                {
                    MessageBox.Show(this.Name + " - Erro detectado no cabeçalho da OS. \n" + st, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmSair.Focus();
                    return;
                }

                os.CodFilial = (CmFilial.SelectedValue?.ToString() ?? "");
                os.Id = Int32.Parse(CmId.Text);
                os.Nome = CmNome.Text.Trim();
                // ProdutoDAL.Ler receives a new Produto holding only the typed code, and its
                // return value is not checked here.
                os.Produto = new Modelo.Cadastro.Produto();
                os.Produto.Codigo = CmProduto.Text.Trim();
                Persistencia.Cadastro.ProdutoDAL.Ler(os.Produto);
                os.Quantidade = decimal.Parse(CmQuantidade.Text);
                os.Modelo = CmModeloCapa.SelectedValue?.ToString() ?? "";
                // The picker value is turned into text and parsed back to get the DateTime stored
                // in os.
                os.DataPrevistaInicio = DateTime.Parse(CmDataInicio.Value.ToString());
                os.DataPrevistaTermino = DateTime.Parse(CmDataTermino.Value.ToString());
                os.Descricao = CmDescricao.Text.Trim();
                os.CodLote = CmLote.Text.Trim();
                // An empty description falls back to the name; for example, Nome "Bolo" with a
                // blank description saves "Bolo" in both fields.
                if (os.Descricao.Equals("")) os.Descricao = os.Nome;

                // Grava
                if (existe)
                {
                    st = Persistencia.Producao.PcpOSDAL.Alterar(os);
                    if (st == "")
                    {
                        MessageBox.Show("Alterado", "Confirmação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(this.Name + " - Erro na alteração de OS.\n" + st, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }
                else
                {
                    st = Persistencia.Producao.PcpOSDAL.Incluir(os);
                    if (st == "")
                    {
                        string message = "Incluída.";
                        // The number shown is os.Id as it stands after Incluir returns.
                        message += "\nNúmero da OS criada: " + os.Id.ToString();
                        MessageBox.Show(message, "Confirmação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(this.Name + " - Erro na inclusão de OS.\n" + st, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }
                CmSair.Focus();
                return;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.Name + " - Falha na edição de OS.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }
        #endregion


        #region Mostragem


        /// <summary>
        /// Rebuilds every display of the form from the given os, which hides the form field of the
        /// same name inside this method. It walks the phases once to gather operations, models and
        /// distinct "E" insumos. It then fills the CmResumo summary per product code, the CmArvore
        /// tree of header, phases and insumos, the four grids, and LvExecucao with the production
        /// records. It also writes NomeFase onto each operation, and CodFase and NomeFase onto each
        /// listed insumo, so calling it changes those objects.
        /// </summary>
        public void Mostragem(Modelo.Producao.PcpOS os)
        {
            int fase = 0;
            int opInsumo = 0;

            decimal quantidadeTotal = Modelo._Util.Util.ConverteParaDecimal(CmQuantidade.Text, 8);
            CmResumo.Items.Clear();
            List<string> listaCodigo = new List<string>();
            List<Modelo.Producao.PcpOSOperacao> listaOperacao = new List<Modelo.Producao.PcpOSOperacao>();
            List<Modelo.Producao.PcpOSModelo> listaModelo = new List<Modelo.Producao.PcpOSModelo>();
            List<Modelo.Producao.PcpOSInsumo> listaInsumos = new List<Modelo.Producao.PcpOSInsumo>();

            foreach (Modelo.Producao.PcpOSFase pcpOSFase in os.Fases)
            {
                // Lista operações
                foreach (Modelo.Producao.PcpOSOperacao operacao in pcpOSFase.Operacoes)
                {
                    operacao.NomeFase = pcpOSFase.Nome;

                    listaOperacao.Add(operacao);
                }
                // Lista modelos a serem emitidos
                foreach (string modelo in pcpOSFase.Modelos)
                {
                    Modelo.Producao.PcpOSModelo item = new Modelo.Producao.PcpOSModelo();
                    item.CodFase = pcpOSFase.CodFase;
                    item.NomeFase = pcpOSFase.Nome;
                    item.Modelo = modelo;
                    listaModelo.Add(item);
                }
                // Lista insumos 
                foreach (Modelo.Producao.PcpOSInsumo a in pcpOSFase.Insumos)
                {
                    // Verifica se o item já existe
                    bool achou = false;
                    // A product code is recorded only the first time an "E" insumo with it is met,
                    // and GridInsumos lists that first insumo with its phase's code and name. A
                    // non-"E" occurrence adds nothing, so a later "E" occurrence with the same
                    // code is still taken.
                    foreach (string existe in listaCodigo)
                    {
                        if (a.Produto.Codigo.Equals(existe))
                        {
                            achou = true;
                            break;
                        }
                    }
                    // Se não achou, adiciona
                    if (!achou)
                    {
                        if (a.Origem.Equals("E"))
                        {
                            a.CodFase = pcpOSFase.CodFase;
                            a.NomeFase = pcpOSFase.Nome;
                            listaInsumos.Add(a);
                            listaCodigo.Add(a.Produto.Codigo);
                        }
                    }
                }
            }
 

            // For each distinct code, all phases are scanned again and every "E" insumo with that
            // code is summed. With quantities 2 and 3 and a proportion of 1, requisitar is 5. Unit
            // cost, description, unit and balance come from the last such insumo seen.
            foreach (string codigoProduto in listaCodigo)
            {
                // 1. Getter de dados no GLOBAL
                string codigo = "";
                string descricao = "";
                string unidade = "";
                decimal requisitar = 0;
                decimal custo = 0;
                decimal custoTotal = 0;
                decimal saldo = 0;
                decimal requisitar_anterior = 0;
                decimal custo_adicional = 0;


                foreach (Modelo.Producao.PcpOSFase pcpOSFase in os.Fases)
                {
                    foreach (Modelo.Producao.PcpOSInsumo a in pcpOSFase.Insumos)
                    {
                        if (a.Produto.Codigo.Equals(codigoProduto))
                        {
                            if (a.Origem.Equals("E"))
                            {
                                requisitar += a.QuantidadeConsumidaPrevista * a.Produto.Secundario.Proporcao;
                                // This multiplies this insumo's own share, so each phase is
                                // counted once. With 2 then 3 at cost 10, custoTotal is 20 + 30 = 50.
                                custoTotal += a.Produto.CustoMedio * (a.QuantidadeConsumidaPrevista * a.Produto.Secundario.Proporcao);
                                custo = a.Produto.CustoMedio;
                                codigo = a.Produto.Codigo;
                                descricao = a.Produto.Nome;
                                unidade = a.Produto.Unidade;
                                saldo = a.Produto.Saldo;
                                // This adds each phase's change from its original quantity;
                                // original 2 and planned 3 in one phase, plus 4 and 4 in another,
                                // give 1.
                                requisitar_anterior += a.QuantidadeConsumidaPrevista - a.QuantidadeOriginal;
                                // Like custoTotal, this applies this insumo's own difference, and
                                // it uses the cost of the last phase seen.
                                custo_adicional += (a.QuantidadeConsumidaPrevista - a.QuantidadeOriginal) * custo;
                            }
                        }
                    }
                }

                // 2. Montar o OBJETO da linha de grid:
                ListViewItem itemDetalhe = new ListViewItem(codigo);

                // The summary columns in order are code, name, quantity to requisition, unit, unit
                // cost, total cost, quantity change and extra cost, each at four decimals.
                itemDetalhe.SubItems.Add(descricao);
                itemDetalhe.SubItems.Add(requisitar.ToString("0.0000"));
                itemDetalhe.SubItems.Add(unidade);
                itemDetalhe.SubItems.Add(custo.ToString("0.0000"));
                itemDetalhe.SubItems.Add(custoTotal.ToString("0.0000"));
                itemDetalhe.SubItems.Add(requisitar_anterior.ToString("0.0000"));
                itemDetalhe.SubItems.Add(custo_adicional.ToString("0.0000"));

                // 3. Adicionar à lista
                CmResumo.Items.Add(itemDetalhe);
            }

            // CmArvore gets one header row for the OS product, then for each phase a phase row
            // followed by its "E" insumos. In the header and phase rows, the eighth column holds
            // the planned cost total for that row's scope.
            CmArvore.Items.Clear();
            decimal sumCusto = 0;

            // Aqui adiciona o pai ou produto principal... ex: Peça, Conjunto, Mensagem, Acabamento...
            ListViewItem itemCapa = new ListViewItem(os.Produto.Codigo);
            itemCapa.SubItems.Add(os.Produto.Nome);
            itemCapa.SubItems.Add("Estoque");
            itemCapa.SubItems.Add(os.Produto.Unidade);
            itemCapa.SubItems.Add(os.Quantidade.ToString("0.0000"));
            itemCapa.SubItems.Add(os.Produto.CustoMedio.ToString("0.0000"));
            // The product's average cost times quantity times os.Proporcao; for example, 2.5 × 10
            // × 1 gives 25.0000.
            itemCapa.SubItems.Add((os.Produto.CustoMedio * os.Quantidade * os.Proporcao).ToString("0.0000"));

            // Soma todos os insumos que devem ser consumidos para compor o custo do produto principal. (Ex: Peça, Conjunto, Mensagem, Acabamento...)
            foreach (Modelo.Producao.PcpOSFase endOs in os.Fases)
            {
                // The header's last column sums CustoPrevisto of the "E" insumos in all phases,
                // while the column before it comes from the product's own average cost.
                foreach (Modelo.Producao.PcpOSInsumo item in endOs.Insumos)
                {
                    if (item.Origem.Equals("E"))
                    {
                        sumCusto += (item.CustoPrevisto);
                    }
                }
            }

            // Adiciona o custo total do produto pai que será alimentado pelos componentes
            itemCapa.SubItems.Add(sumCusto.ToString("0.0000"));
            CmArvore.Items.Add(itemCapa);


            foreach (Modelo.Producao.PcpOSFase endOs in os.Fases)
            {
                // Detail rows are held back so the phase row can be added first, because it shows
                // a total known only after this loop. sumCusto is reset so each phase counts only
                // its own insumos.
                List<ListViewItem> detalhe = new List<ListViewItem>();
                sumCusto = 0;

                foreach (Modelo.Producao.PcpOSInsumo item in endOs.Insumos)
                {
                    if (item.Origem == "E")
                    {
                        sumCusto += (item.CustoPrevisto);

                        // This divides by the planned quantity; an "E" insumo with
                        // QuantidadeConsumidaPrevista of zero shows a unit cost of zero.
                        decimal custoUnitario = item.QuantidadeConsumidaPrevista != 0 ? item.CustoPrevisto / item.QuantidadeConsumidaPrevista : 0;
                        // For example, CustoPrevisto 12 and a planned quantity of 4 give a unit
                        // cost of 3. With an original quantity of 3, the difference is 1 and the
                        // extra cost 3.0000.
                        decimal diferenca = item.QuantidadeConsumidaPrevista - item.QuantidadeOriginal;

                        ListViewItem itemDetalhe = new ListViewItem(item.Produto.Codigo);
                        itemDetalhe.SubItems.Add("           " + item.Produto.Nome);
                        itemDetalhe.SubItems.Add(item.OrigemNome);
                        itemDetalhe.SubItems.Add(item.Produto.Unidade);
                        itemDetalhe.SubItems.Add(item.QuantidadeConsumidaPrevista.ToString("0.0000"));
                        itemDetalhe.SubItems.Add(custoUnitario.ToString("0.0000"));
                        itemDetalhe.SubItems.Add(item.CustoPrevisto.ToString("0.0000"));
                        itemDetalhe.SubItems.Add(""); // chão de fabrica
                        itemDetalhe.SubItems.Add(diferenca.ToString("0.0000"));
                        itemDetalhe.SubItems.Add((diferenca * custoUnitario).ToString("0.0000"));

                        detalhe.Add(itemDetalhe);
                        opInsumo++;
                    }
                }

                // The phase row has five blank columns after its name, so its total lands in the
                // same eighth column as the header's total, above the blank column of its insumo
                // rows.
                ListViewItem itemOficio = new ListViewItem(endOs.CodFase);
                itemOficio.SubItems.Add(endOs.Nome);
                itemOficio.SubItems.Add("");
                itemOficio.SubItems.Add("");
                itemOficio.SubItems.Add("");
                itemOficio.SubItems.Add("");
                itemOficio.SubItems.Add("");

                itemOficio.SubItems.Add(sumCusto.ToString("0.0000"));
                itemOficio.SubItems.Add("");
                itemOficio.SubItems.Add("");

                CmArvore.Items.Add(itemOficio);
                CmArvore.Items.AddRange(detalhe.ToArray());
 
                fase++;
            }
             
            // Each DataSource is cleared before it is set, so the grid drops its previous binding
            // before taking the new list. For GridFases this matters because it gets the same
            // os.Fases list it may already show.
            GridFases.DataSource = null;
            GridFases.DataSource = os.Fases;
            GridInsumos.DataSource = null;
            GridInsumos.DataSource = listaInsumos;
            GridOperacoes.DataSource = null;
            GridOperacoes.DataSource = listaOperacao;
            GridModelos.DataSource = null;
            GridModelos.DataSource = listaModelo;

            LvExecucao.Items.Clear();
            // Each production record shows its date as day/month/year, then its phase code
            // followed by the name of every phase with an equal code. With no matching phase, the
            // code stands alone.
            foreach (Modelo.Producao.PcpOSApontamento oSApontamento in os.Apontamentos)
            {
                ListViewItem item = new ListViewItem(oSApontamento.Data.ToString("dd/MM/yyyy"));
                string fase2 = oSApontamento.CodFase;

                foreach (Modelo.Producao.PcpOSFase tts in os.Fases)
                {
                    if (tts.CodFase.Equals(oSApontamento.CodFase))
                    {
                        fase2 += " " + tts.Nome;
                    }
                }
                item.SubItems.Add(fase2);
                item.SubItems.Add(oSApontamento.QuantidadeProduzida.ToString());
                item.SubItems.Add(oSApontamento.Lote);
                item.SubItems.Add(oSApontamento.StatusAtualNome);
                item.SubItems.Add(oSApontamento.Motivo);
                item.SubItems.Add(oSApontamento.Responsavel);
                item.SubItems.Add(oSApontamento.Texto);
                LvExecucao.Items.Add(item);

            }

        }



        #endregion



    }
}
