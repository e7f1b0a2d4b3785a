/*
 * Event handlers and display helpers for the product form. The defaults button saves the "Inicial"
 * controls as named pairs for the current user and form. The functions combo opens related forms
 * by their label text. The price button rereads the product, writes changed base prices, then
 * writes changed price-table entries from the precos list. The three Mostra* helpers fill the
 * code, image and tax-rate grids from secundarios, produto and a lookup by NCM, so those fields
 * must already be filled when they run.
 */
using Modelo;
using Modelo.Cadastro;
using Modelo.Comercial;
using Modelo.Configuracao;
using Modelo.Financeiro;
using Modelo.Producao;

using Persistencia;
using Persistencia.Cadastro;
using Persistencia.Cofiguracao;
using Persistencia.Comercial;
using Persistencia.Financeiro;
using Persistencia.Producao;

using Servico;
using Servico.Cadastro;

using Syncfusion.WinForms.DataGrid.Styles;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using TortaVio.Cadastro;
using TortaVio.Comercial;
using TortaVio.Configuracao;
using TortaVio.Estatisticas;
using TortaVio.Ferramentas;
using TortaVio.Financeiro;
using TortaVio.Producao;

namespace TortaVio.Cadastro
{
   public partial class FmProdutos : Form
   {
        /// <summary>
        /// Saves the defaults for new products as one Memoria record of key/value pairs. The C1
        /// strings are the keys the values are stored under, so renaming one stores that value
        /// under a different name.
        /// </summary>
        private void BtGravarMemoria_Click(object sender, EventArgs e)
        {
            // A default that is blank or only spaces takes the code on screen for the current
            // product. For example, an empty CmNCMInicial with CmNCM "12345678" stores NCM
            // "12345678". Only these five codes fall back this way; CodEnquadramentoIPI and
            // OrgaoFiscalizador are stored as typed.
            if (CmNCMInicial.Text.Trim().Equals(""))
            {
                CmNCMInicial.Text = CmNCM.Text;
            }
            if (CmCestInicial.Text.Trim().Equals(""))
            {
                CmCestInicial.Text = CmCest.Text;
            }
            if (CmCodExcecaoIPIInicial.Text.Trim().Equals(""))
            {
                CmCodExcecaoIPIInicial.Text = CmCodExcecaoIPI.Text;
            }
            if (CmCodFiscalServicoInicial.Text.Trim().Equals(""))
            {
                CmCodFiscalServicoInicial.Text = CmCodFiscalServico.Text;
            }
            if (CmNatRecPISCOFINSInicial.Text.Trim().Equals(""))
            {
                CmNatRecPISCOFINSInicial.Text = CmNatRecPISCOFINS.Text;
            }

            // The record is keyed by the logged-in user code and this form's Name, so each user
            // keeps a separate set of defaults for this form.
            Memoria tabela = new Memoria(Comum.CodUsuario, Name);
            // Combo defaults store SelectedValue, not the displayed text; appending "" turns a
            // null selection into an empty string instead of throwing.
            tabela.Memorias.Add(new Tupla() { C1 = "Categoria", C2 = CmCategoriaInicial.SelectedValue + "" });
            tabela.Memorias.Add(new Tupla() { C1 = "Unidade", C2 = CmUnidadeInicial.SelectedValue + "" });
            tabela.Memorias.Add(new Tupla() { C1 = "Natureza", C2 = CmNaturezaInicial.SelectedValue + "" });
            tabela.Memorias.Add(new Tupla() { C1 = "GrupoPreco", C2 = CmGruposPrecoInicial.SelectedValue + "" });
            tabela.Memorias.Add(new Tupla() { C1 = "Tipo", C2 = CmTipoInicial.SelectedValue + "" });
            // Fornecedor is the one combo stored by its Text rather than its SelectedValue.
            tabela.Memorias.Add(new Tupla() { C1 = "Fornecedor", C2 = CmFornecedorInicial.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "Marca", C2 = CmMarcaInicial.SelectedValue + "" });
            tabela.Memorias.Add(new Tupla() { C1 = "CodTributacao", C2 = CmCodTributacaoInicial.SelectedValue + "" });
            tabela.Memorias.Add(new Tupla() { C1 = "CodTributacaoPDV", C2 = CmCodTributacaoPDVInicial.SelectedValue + "" });
            tabela.Memorias.Add(new Tupla() { C1 = "NCM", C2 = CmNCMInicial.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "Cest", C2 = CmCestInicial.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "CodExcecaoIPI", C2 = CmCodExcecaoIPIInicial.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "CodEnquadramentoIPI", C2 = CmCodEnquadramentoIPIInicial.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "NatRecPISCOFINS", C2 = CmNatRecPISCOFINSInicial.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "OrgaoFiscalizador", C2 = CmOrgaoFiscalizadorInicial.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "CodFiscalServico", C2 = CmCodFiscalServicoInicial.Text });            
            tabela.Memorias.Add(new Tupla() { C1 = "OrigemFiscal", C2 = CmOrigemFiscalInicial.SelectedValue + "" });
            tabela.Memorias.Add(new Tupla() { C1 = "IsencaoST", C2 = CmIsencaoSTInicial.SelectedValue + "" });

            tabela.Memorias.Add(new Tupla() { C1 = "PrazoEntrega", C2 = CmPrazoEntregaInicial.Text });
            // Validade, the nine expense pairs, Margem and Markup are read from controls without
            // the Inicial suffix, so the current product's values become the defaults.
            tabela.Memorias.Add(new Tupla() { C1 = "Validade", C2 = CmDiasValidade.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "Fracao", C2 = CmFracaoInicial.Text });

            tabela.Memorias.Add(new Tupla() { C1 = "CSTEntrada", C2 = CmCSTEntradaInicial.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "CSTSaida", C2 = CmCSTSaidaInicial.Text });

            // Each expense is stored as two keys, a label (DespesaNTexto) and its value
            // (DespesaN), for N from 1 to 9.
            tabela.Memorias.Add(new Tupla() { C1 = "Despesa1Texto", C2 = CmDespesa1Texto.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "Despesa1", C2 = CmDespesa1.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "Despesa2Texto", C2 = CmDespesa2Texto.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "Despesa2", C2 = CmDespesa2.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "Despesa3Texto", C2 = CmDespesa3Texto.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "Despesa3", C2 = CmDespesa3.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "Despesa4Texto", C2 = CmDespesa4Texto.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "Despesa4", C2 = CmDespesa4.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "Despesa5Texto", C2 = CmDespesa5Texto.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "Despesa5", C2 = CmDespesa5.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "Despesa6Texto", C2 = CmDespesa6Texto.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "Despesa6", C2 = CmDespesa6.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "Despesa7Texto", C2 = CmDespesa7Texto.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "Despesa7", C2 = CmDespesa7.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "Despesa8Texto", C2 = CmDespesa8Texto.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "Despesa8", C2 = CmDespesa8.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "Despesa9Texto", C2 = CmDespesa9Texto.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "Despesa9", C2 = CmDespesa9.Text });

            tabela.Memorias.Add(new Tupla() { C1 = "Margem", C2 = CmMargem.Text });
            tabela.Memorias.Add(new Tupla() { C1 = "Markup", C2 = CmMarkup.Text });            

            // The record is written in a single call, only after every pair has been added.
            MemoriaDAL.Gravar(tabela);
        }

        /// <summary>
        /// Opens the form that matches the chosen label. The match is an exact, case- and
        /// accent-sensitive comparison on the trimmed text; the labels are distinct, so at most one
        /// branch runs. Choosing the entry already selected does not raise this event, because the
        /// index does not change.
        /// </summary>
        private void CbFuncoes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears the image id and any error mark on the code field whatever the choice, even
            // when the label matches no branch.
            CmIdImagem.Text = "";
            CmErro.SetError(CmCodigo, "");
            string cod = CmFuncoes.Text.Trim();
            if (cod == "Categorias")
            {
                FmProdutosCategorias FmP = new FmProdutosCategorias();
                FmP.Show();
                FmP.Focus();
            }
            if (cod == "Marcas")
            {
                FmProdutosMarcas FmM = new FmProdutosMarcas();
                FmM.Show();
                FmM.Focus();
            }
            if (cod == "Lotes")
            {
                FmProdutosLotes FmL = new FmProdutosLotes();
                FmL.Show();
                FmL.Focus();
            }
            if (cod == "Séries")
            {
                FmProdutosSeries FmL = new FmProdutosSeries();
                FmL.Show();
                FmL.Focus();
            }
            if (cod == "Composições")
            {
                Producao.FmPcpComposicoes FmC = new Producao.FmPcpComposicoes();
                FmC.Show();
                FmC.Focus();
            }
            if (cod == "Similares")
            {
                FmProdutosSimilares FmP = new FmProdutosSimilares();
                FmP.Show();
                FmP.Focus();
            }
            if (cod == "Tabelas de Preços")
            {
                Comercial.FmTabelasPrecos FmP = new Comercial.FmTabelasPrecos();
                FmP.Show();
                FmP.Focus();
            }
            if (cod == "Reajuste de Preços")
            {
                Estatisticas.FmReajuste FmR = new Estatisticas.FmReajuste();
                FmR.Show();
                FmR.Focus();
            }
            if (cod == "Códigos de Terceiros")
            {
                FmProdutosTerceiros FmR = new FmProdutosTerceiros();
                FmR.Show();
                FmR.Focus();
            }
            if (cod == "Alíquotas")
            {
                Configuracao.FmProdutosAliquotas FmA = new Configuracao.FmProdutosAliquotas();
                FmA.Show();
                FmA.Focus();
            }
            // This is the only modal choice. Name, NCM and CEST are copied into the product only
            // when the dialog returns OK. The dialog is disposed explicitly, because a form shown
            // with ShowDialog is not disposed when it closes.
            if (cod == "Consulta GTIN")
            {                
                Comercial.FmConsultaGtin FmG = new Comercial.FmConsultaGtin();
                if (FmG.ShowDialog() == DialogResult.OK)
                {
                    CmNome.Text = FmG.retGtin.Nome;
                    CmNCM.Text = FmG.retGtin.Ncm;
                    CmCest.Text = FmG.retGtin.Cest; 
                }                
                FmG.Dispose();
            }
            if (cod == "Cópia de Produto")
            {
                FmProdutosCopia FmC = new FmProdutosCopia();
                FmC.Show();
                FmC.Focus();
            }
            if (cod == "Etiquetas")
            {
                TortaVio.Cadastro.FmProdutosEtiquetaEmissao FmE = new TortaVio.Cadastro.FmProdutosEtiquetaEmissao();
                FmE.Show();
                FmE.Focus();
            }
            if (cod == "Execução")
            {
                Ferramentas.FmExecucao FmA = new Ferramentas.FmExecucao();
                FmA.Show();
                FmA.Focus();
            }
        }

        /// <summary>
        /// Opens the similar-products form modelessly and, without waiting for it, merges the
        /// similars into produto. Setting DataSource to null first forces the grid to rebuild its
        /// rows even when Similares is the same list object as before.
        /// </summary>
        private void BtSimilares_Click(object sender, EventArgs e)
        {
            FmProdutosSimilares FmS = new FmProdutosSimilares(); FmS.Show();
            try
            {
                ProdutoDAL.AgregarSimilares(produto);
                GridSimilares.DataSource = null; GridSimilares.DataSource = produto.Similares;
            }
            catch (Exception ex) {MessageBox.Show(Name + " - Falha na agregação de similares" + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
        
        /// <summary>
        /// Rereads the product by the code on screen into a fresh object, then compares the precos
        /// list against it. Ids PRV1 to PRV4 are the four base sale prices, checked against the
        /// stored values. Any other id is a price-table entry, checked against its own Preco.
        /// Example: stored PrecoVenda2 is 10.00 and PRV2 has PrecoNovo 12.50, so the box shows
        /// 12.50 and AtualizarPrecos runs once.
        /// </summary>
        private void BtAtualizarPrecos_Click(object sender, EventArgs e)
        {
            Produto p = new Produto(); p.Codigo = CmCodigo.Text; string erro = ProdutoDAL.Ler(p);
            // An empty string means the read succeeded; any other message ends the handler without
            // touching prices.
            if (erro != "") { return; }
            else
            {
                try
                {
                    bool gravarPreco = false;
                    bool alterado = false;
                    foreach (var item in precos)
                    {
                        if (item.Id == "PRV1")
                        {
                            // The new price is compared with the value just read from the
                            // database, not with the text box, so only real changes are written.
                            if (item.PrecoNovo != p.PrecoVenda1)
                            {
                                alterado = true;
                                p.PrecoVenda1 = item.PrecoNovo;
                                CmPrecoVenda1.Text = item.PrecoNovo.ToString();
                            }
                        }
                        if (item.Id == "PRV2")
                        {
                            if (item.PrecoNovo != p.PrecoVenda2)
                            {
                                alterado = true;
                                p.PrecoVenda2 = item.PrecoNovo;
                                CmPrecoVenda2.Text = item.PrecoNovo.ToString();
                            }
                        }
                        if (item.Id == "PRV3")
                        {
                            if (item.PrecoNovo != p.PrecoVenda3)
                            {
                                alterado = true;
                                p.PrecoVenda3 = item.PrecoNovo;
                                CmPrecoVenda3.Text = item.PrecoNovo.ToString();
                            }
                        }
                        if (item.Id == "PRV4")
                        {
                            if (item.PrecoNovo != p.PrecoVenda4)
                            {
                                alterado = true;
                                p.PrecoVenda4 = item.PrecoNovo;
                                CmPrecoVenda4.Text = item.PrecoNovo.ToString();
                            }
                        }
                    }
                    // All four base prices go out in one write after the loop, however many
                    // changed.
                    if (alterado) { ProdutoDAL.AtualizarPrecos(p); gravarPreco = true; }

                    foreach (var item in precos)
                    {
                        // Every id outside the four base-price ids is treated as a price-table id.
                        if(item.Id != "PRV1" && item.Id != "PRV2" && item.Id != "PRV3" && item.Id != "PRV4")
                        {
                            // An entry whose Preco equals its PrecoNovo is skipped. For example,
                            // table entry T01 with 8.00 and 8.00 is not written.
                            if (item.Preco != item.PrecoNovo)
                            {
                                alterado = true;
                                TabelaPrecoProduto p1 = new TabelaPrecoProduto();
                                p1.IdTabelaPreco = item.Id;
                                // The product id comes from the code box, which is the same source
                                // used for the read at the start.
                                p1.IdProduto = CmCodigo.Text;                                 
                                p1.Preco = item.PrecoNovo;
                                p1.PrecoMinimo = item.PrecoMinimoNovo;
                                // The entry keeps the validity start it already had; only the
                                // price and minimum price change.
                                p1.ValidadeInicio = item.ValidadeInicio;
                                // Editar returns "" or throws; a failure ends in the catch below,
                                // so "Atualizado." does not appear and the remaining entries are
                                // not written.
                                erro = TabelaPrecoDAL.Editar(p1);                                
                                gravarPreco = true;
                            }
                        }                        
                    }
                    // The message appears when either the base prices or at least one table entry
                    // were written. If neither was written, nothing is shown.
                    if (gravarPreco)
                    {                        
                        MessageBox.Show("Atualizado.", "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (Exception ex) { MessageBox.Show(Name + " - Falha na atualização de preços de venda." + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error); }
            }
        }

        private void BtPesquisarExtrato_Click(object sender, EventArgs e)
        {
            MostragemExtrato();
        }

        /// <summary>
        /// Looks up the GTIN typed on the form in a modal dialog. Name and NCM are replaced only
        /// when their checkbox is ticked and the dialog returned a non-null value; otherwise the
        /// current text stays.
        /// </summary>
        private async void BtPesquisaProdutoGtin_Click(object sender, EventArgs e)
        {
            // With ?., a null Text gives null instead of throwing, and that null goes to the blank
            // check below.
            string gtin = CmGTIN.Text?.Trim();
            string nomeProduto = CmNome.Text?.Trim();

            if (Modelo._Util.Util.StringVaziaNulaEmBranco(gtin))
            {
                TortaVio._Util.UtilTortaVio.ExibeAlerta("O campo GTIN não tem um valor ou o valor é inválido.", "Atenção!");
                return;
            }

            // The using block disposes the dialog, so its results must be read inside the block.
            using (var consulta = new TortaVio.Ferramentas.FmExibeConsultaEAN(gtin))
            {
                consulta.ShowDialog();

                // ?? binds tighter than ?:, so this reads as checked ? (Nome ?? current) :
                // current. A ticked box with a null Nome keeps the current name.
                CmNome.Text = consulta.cmUtilizarNome.Checked ? consulta.Nome ?? CmNome.Text : CmNome.Text;
                CmNCM.Text = consulta.cmUtilizarNCM.Checked ? consulta.NCM ?? CmNCM.Text : CmNCM.Text;
            }
        }

        /// <summary>
        /// On entry from outside the tab, makes the four image controls reachable with Tab, resets
        /// the image id to "0" and puts focus on it.
        /// </summary>
        private void CmAbaImagens_Enter(object sender, EventArgs e)
        {
            // Mono raises Enter again on each move between the tab's own controls, the focus
            // still inside the tab; only an entry from outside resets the id.
            if (TabAbaImagens.ContainsFocus) return;
            CmIdImagem.TabStop = true;
            CmTipoImagem.TabStop = true;
            CmEditarImagem.TabStop = true;
            CmExcluirImagem.TabStop = true;
            CmIdImagem.Text= 0.ToString();
            CmIdImagem.Focus();
        }

        /// <summary>
        /// Takes the four image controls back out of the tab order, so tabbing elsewhere on the
        /// form skips them.
        /// </summary>
        private void CmAbaImagens_Leave(object sender, EventArgs e)
        {
            CmIdImagem.TabStop = false;
            CmTipoImagem.TabStop = false;
            CmEditarImagem.TabStop = false;
            CmExcluirImagem.TabStop = false;
        }

        /// <summary>
        /// Fills the secondary-codes grid from secundarios. RowCount is one more than the list,
        /// which leaves a blank last row. For example, 3 codes give 4 rows, with rows 0 to 2 filled
        /// and row 3 empty.
        /// </summary>
        private void MostraCodigos()
        {
            GridCodigos.Rows.Clear();
            GridCodigos.RowCount = secundarios.Count+1;
            for (int i = 0; i < secundarios.Count; i++)
            {
                // Trim is called on CodigoSecundario, Nome, Tipo and Unidade, so none of them may
                // be null.
                GridCodigos.Rows[i].Cells["Codigo"].Value = secundarios[i].CodigoSecundario.Trim();
                GridCodigos.Rows[i].Cells["Nome"].Value = secundarios[i].Nome.Trim();
                GridCodigos.Rows[i].Cells["Tipo"].Value = secundarios[i].Tipo.Trim();
                GridCodigos.Rows[i].Cells["Unidade"].Value = secundarios[i].Unidade.Trim();
                // N4 shows four decimals in the current culture, so 1.5 becomes "1.5000" or
                // "1,5000".
                GridCodigos.Rows[i].Cells["Proporcao"].Value = secundarios[i].Proporcao.ToString("N4");
                GridCodigos.Rows[i].Cells["PDV"].Value = secundarios[i].VaiParaCupom;
                GridCodigos.Rows[i].Cells["Palm"].Value = secundarios[i].VaiParaMobile;
                GridCodigos.Rows[i].Cells["EComm"].Value = secundarios[i].VaiParaECommerce;
                GridCodigos.Rows[i].Cells["Altura"].Value = secundarios[i].Altura.ToString();
                GridCodigos.Rows[i].Cells["Largura"].Value = secundarios[i].Largura.ToString();
                GridCodigos.Rows[i].Cells["Profundidade"].Value = secundarios[i].Profundidade.ToString();
            }
        }

        /// <summary>
        /// Lists the product's images, one row each with no blank row. Every image is read again by
        /// id, one database call per image, to render a 200 by 150 thumbnail for the grid.
        /// </summary>
        private void MostraImagens()
        {
            CmImagens.Rows.Clear();
            CmImagens.RowCount = produto.Imagens.Count;
            for (int i = 0; i < produto.Imagens.Count; i++)
            {
                CmImagens.Rows[i].Cells["ImagemId"].Value = produto.Imagens[i].Imagem.Id.ToString();
                CmImagens.Rows[i].Cells["ImagemNome"].Value = produto.Imagens[i].Imagem.Nome.Trim();
                // Every row starts as "Não"; only images flagged principal are switched to "Sim".
                CmImagens.Rows[i].Cells["ImagemTipo"].Value = "Não";
                
                var img = new Imagem();
                img.Id = int.Parse(produto.Imagens[i].Imagem.Id.ToString());
                string erro = ImagemDAL.Ler(img);
                var miniatura = img.RenderizaMiniatura(200, 150);

                // A principal image is also shown in CmImagem. If several are flagged, the last
                // one in the list ends up in the picture box. If none is flagged, CmImagem keeps
                // whatever it showed before.
                if (produto.Imagens[i].FlagPrincipal)
                {
                    CmImagens.Rows[i].Cells["ImagemTipo"].Value = "Sim";
                    TortaVio._Util.UtilTortaVio.CarregaImagemPictureBox(CmImagem, miniatura, null, PictureBoxSizeMode.StretchImage);
                }                
                CmImagens.Rows[i].Cells["ImagemImagem"].Value = miniatura;
            }
        }

        /// <summary>
        /// Rebuilds the tax-rate list for an NCM on every call, clearing both columns and rows
        /// first. The 14 columns line up, in order, with the item text plus the 13 subitems added
        /// below.
        /// </summary>
        private void MostraAliquotas(string ncm)
        {
            try
            {
                // The NCM label is set before the lookup, so it shows even if the lookup fails.
                CmNCMAliquota.Text = ncm;
                CmAliquotas.Columns.Clear();
                CmAliquotas.Items.Clear();
                CmAliquotas.Columns.Add("Imposto", 80, HorizontalAlignment.Left);
                CmAliquotas.Columns.Add("Origem", 150, HorizontalAlignment.Left);
                CmAliquotas.Columns.Add("Destino", 150, HorizontalAlignment.Left);
                CmAliquotas.Columns.Add("Alíquota", 80, HorizontalAlignment.Right);
                CmAliquotas.Columns.Add("MVA", 80, HorizontalAlignment.Right);
                CmAliquotas.Columns.Add("% Red Base", 80, HorizontalAlignment.Right);
                CmAliquotas.Columns.Add("% Destino", 80, HorizontalAlignment.Right);
                CmAliquotas.Columns.Add("CST", 80, HorizontalAlignment.Left);
                CmAliquotas.Columns.Add("CST Entrada", 80, HorizontalAlignment.Left);
                CmAliquotas.Columns.Add("CST Saída", 80, HorizontalAlignment.Left);
                CmAliquotas.Columns.Add("Id", 30, HorizontalAlignment.Left);
                CmAliquotas.Columns.Add("Produtos", 150, HorizontalAlignment.Left);
                CmAliquotas.Columns.Add("Cests", 150, HorizontalAlignment.Left);
                CmAliquotas.Columns.Add("NCMs", 150, HorizontalAlignment.Left);

                // Any exception, including one from this lookup, goes to the catch below. The list
                // may then be left with its columns but only part of its rows.
                IList<ProdutoAliquota> aliquotas = ProdutoAliquotaDAL.GetTable(ncm);
                foreach (var aliq in aliquotas)
                {
                    // "*" is shown as a word, and the word is written back into the returned
                    // objects. For example, an EstadosOrigemLista of "*" is displayed as "Todas".
                    if (aliq.EstadosOrigemLista == "*") { aliq.EstadosOrigemLista = "Todas"; }
                    if (aliq.EstadosDestinoLista == "*") { aliq.EstadosDestinoLista = "Todos"; }
                    if (aliq.ProdutosLista == "*") { aliq.ProdutosLista = "Todos"; }
                    if (aliq.CestsLista == "*") { aliq.CestsLista = "Todas"; }
                    if (aliq.NCNsLista == "*") { aliq.NCNsLista = "Todas"; }
                    ListViewItem l = new ListViewItem(aliq.CodImposto);
                    l.SubItems.Add(aliq.EstadosOrigemLista.Trim());
                    l.SubItems.Add(aliq.EstadosDestinoLista.Trim());
                    // N2 shows two decimals in the current culture, so 18 becomes "18.00" or
                    // "18,00".
                    l.SubItems.Add(aliq.Aliquota.ToString("N2"));
                    l.SubItems.Add(aliq.MVA.ToString("N2"));
                    l.SubItems.Add(aliq.PercReducaoBase.ToString("N2"));
                    l.SubItems.Add(aliq.AliquotaDestino.ToString("N2"));
                    l.SubItems.Add(aliq.CodCST);
                    l.SubItems.Add(aliq.CodCSTEntrada);
                    l.SubItems.Add(aliq.CodCSTSaida);
                    l.SubItems.Add(aliq.Id.ToString());
                    l.SubItems.Add(aliq.ProdutosLista.ToString());
                    l.SubItems.Add(aliq.CestsLista.ToString());
                    l.SubItems.Add(aliq.NCNsLista.ToString());
                    CmAliquotas.Items.Add(l);
                }
            }
            catch (Exception ex) { MessageBox.Show(Name + " - Falha na mostragem de alíquotas. " + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
    }
}
