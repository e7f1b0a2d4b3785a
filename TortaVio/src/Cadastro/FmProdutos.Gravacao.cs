/*
 * Saves and deletes a product record from the product registration form. The save handler looks up
 * the code to choose between insert and update, checks the matching permission flag, makes sure
 * the CEST/NCM pair exists, and validates every field through ProdutoDAL. It then copies the
 * controls into the shared produto field, merges the branch mix grid and the secondary codes, and
 * calls ProdutoDAL.Incluir or Alterar. Row 0 of the CmMix grid carries the product-level costs,
 * and each row from 1 on carries one branch. The delete handler repeats the existence check before
 * asking for confirmation, and the exit button closes the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;
namespace TortaVio.Cadastro
{
    public partial class FmProdutos : Form
    {
        /// <summary>
        /// Runs the whole save in one pass. Each stage that finds a problem shows a message box and
        /// returns before the product is written, though the CEST/NCM pair may already have been
        /// created by then. Any exception in the block ends in the "CRUD" failure box.
        /// </summary>
        private void CmGravar_Click(object sender, EventArgs e)
        {
            try
            {
                string msg = "";
                // The form-level produto field is replaced on every click and passed to
                // ProdutoDAL.Ler with the code as typed, before the upper-casing applied further
                // down.
                produto = new Modelo.Cadastro.Produto();
                produto.Codigo = CmCodigo.Text;
                msg = ProdutoDAL.Ler(produto);

                // Verifica o tipo de alteração pretendida.
                // Pode ser Inclusão ou Alteração.
                bool alteracao = false;
                // Ler returns an empty string when the code is found. An empty result therefore
                // means the product exists and the save is an update, and any message means it is
                // a new product.
                if (msg.Equals("")) alteracao = true;
                if (alteracao)
                {
                    // Permission flags allow the action only when they hold exactly "S". Any other
                    // value blocks it and moves focus to the exit button.
                    if (!permissao.Alterar.Equals("S"))
                    {
                        MessageBox.Show("Alteração não permitida.", "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        CmSair.Focus();
                        return;
                    }
                }
                else
                {
                    if (!permissao.Incluir.Equals("S"))
                    {
                        MessageBox.Show("Inclusão não permitida.", "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        CmSair.Focus();
                        return;
                    }
                }
                // Grava o CEST em branco como 0000000.
                if ((CmCest.Text.Trim().Equals("")))
                {
                    // Writing back into the control means the all-zero CEST is shown to the user
                    // and is also what the pair check, the validation and produto.CodCest use
                    // below.
                    CmCest.Text = "0000000";
                }
                // Cria a combinação NCM com Cest.
                bool flag = false;
                // The pair is created only when CestDAL.Existe reports it missing. The all-zero
                // CEST is paired silently, while any other CEST needs a Yes from the user.
                // Answering No leaves flag false, and the save still goes on to validation.
                if (!CestDAL.Existe(CmCest.Text, CmNCM.Text))
                {
                    // Com Cest 0000000, cria a dupla sem perguntar.
                    if (CmCest.Text.Trim().Equals("0000000"))
                    {
                        flag = true;
                    }
                    // Pergunta se é para confirmar o novo Cest.
                    if (!CmCest.Text.Trim().Equals("0000000"))
                    {
                        string mensagem = "Não existe a combinação de NCM com Cest." + Environment.NewLine;
                        mensagem += "NCM: " + CmNCM.Text + Environment.NewLine;
                        mensagem += "Cest: " + CmCest.Text + Environment.NewLine;
                        mensagem += "Cadastrar?" + Environment.NewLine;
                        var resp = MessageBox.Show(mensagem, "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (resp == DialogResult.Yes)
                        {
                            flag = true;
                        }
                    }
                }

                if (flag)
                {
                    try
                    {
                        // A failure to create the pair, whether reported as a returned message or
                        // as an exception, is shown but does not stop the save. The field
                        // validation still runs afterwards.
                        msg = CestDAL.IncluirDupla(CmCest.Text, CmNCM.Text);
                        if (!msg.Equals(""))
                        {
                            MessageBox.Show(Name + " - Erro na criação da dupla Cest NCM.\n" + msg, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    catch (Exception dal)
                    {
                        MessageBox.Show(Name + "   -   Falha na criação da dupla Cest NCM.\n" + dal.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                // Faz a consistência da interface.
                msg = "";
                // Each Consistir call gives back an empty string for a valid value or an error
                // text. The concatenated msg stays empty only if every field passes.
                msg += ProdutoDAL.ConsistirCodigo(CmCodigo.Text);
                msg += ProdutoDAL.ConsistirNome(CmNome.Text);
                msg += ProdutoDAL.ConsistirNomeExtra(CmNomeExtra.Text);
                // An unselected combo box is passed as an empty string, so the check receives text
                // instead of a null SelectedValue.
                msg += ProdutoDAL.ConsistirUnidade(CbUnidade.SelectedValue == null ? "" : CbUnidade.SelectedValue.ToString());
                msg += ProdutoDAL.ConsistirFornecedor(CmFornecedor.Text);
                msg += ProdutoDAL.ConsistirMarca(CmMarca.SelectedValue == null ? "" : CmMarca.SelectedValue.ToString());
                msg += ProdutoDAL.ConsistirPrazoEntrega(CmPrazoEntrega.Text);
                msg += ProdutoDAL.ConsistirCurvaABC(TbABC.Text);
                msg += ProdutoDAL.ConsistirPeso(cmPeso.Text);
                msg += ProdutoDAL.ConsistirVolume(TbVolume.Text);
                msg += ProdutoDAL.ConsistirPrecoVenda1(CmPrecoVenda1.Text);
                msg += ProdutoDAL.ConsistirPrecoVenda2(CmPrecoVenda2.Text);
                msg += ProdutoDAL.ConsistirPrecoVenda3(CmPrecoVenda3.Text);
                msg += ProdutoDAL.ConsistirPrecoVenda4(CmPrecoVenda4.Text);
                msg += ProdutoDAL.ConsistirCategoria(CmCategoria.SelectedValue == null ? "" : CmCategoria.SelectedValue.ToString());
                msg += ProdutoDAL.ConsistirCodTributacao(CmCodTributacao.SelectedValue == null ? "" : CmCodTributacao.SelectedValue.ToString());
                msg += ProdutoDAL.ConsistirCodTributacaoPDV(CmCodTributacaoPDV.SelectedValue == null ? "" : CmCodTributacaoPDV.SelectedValue.ToString());
                msg += ProdutoDAL.ConsistirGrupoPreco(CmGruposPreco.SelectedValue == null ? "" : CmGruposPreco.SelectedValue.ToString());
                msg += ProdutoDAL.ConsistirNCM(CmNCM.Text);
                msg += ProdutoDAL.ConsistirOrigemFiscal(CmOrigemFiscal.SelectedValue == null ? "" : CmOrigemFiscal.SelectedValue.ToString());
                msg += ProdutoDAL.ConsistirNatureza(CmNatureza.SelectedValue == null ? "" : CmNatureza.SelectedValue.ToString());
                msg += ProdutoDAL.ConsistirStatus(CmStatus.SelectedValue == null ? "" : CmStatus.SelectedValue.ToString());
                msg += ProdutoDAL.ConsistirTexto(CmTexto.Text);
                msg += ProdutoDAL.ConsistirFracao(CmFracao.Text);
                msg += ProdutoDAL.ConsistirPesoBruto(cmPesoBruto.Text);
                msg += ProdutoDAL.ConsistirGTIN(CmGTIN.Text);
                msg += ProdutoDAL.ConsistirEXTIPI(CmCodExcecaoIPI.Text);
                msg += ProdutoDAL.ConsistirTipo(CmTipo.SelectedValue?.ToString());
                msg += ProdutoDAL.ConsistirCodServico(CmCodFiscalServico.Text);
                msg += ProdutoDAL.ConsistirDiasValidade(CmDiasValidade.Text);
                msg += ProdutoDAL.ConsistirQuantPorEmbalagem(cmQPorEmbalagem.Text);
                msg += ProdutoDAL.ConsistirNatRecPISCOFINS(CmNatRecPISCOFINS.Text);
                // The CEST is checked twice, once alone and once against the NCM, so both kinds of
                // error can be listed in the same box.
                msg += ProdutoDAL.ConsistirCest(CmCest.Text);
                msg += ProdutoDAL.ConsistirCest(CmCest.Text, CmNCM.Text);
                msg += ProdutoDAL.ConsistirOrgaoFiscalizador(TbOrgaoFiscalizador.Text);
                msg += ProdutoDAL.ConsistirIsencaoST(CmIsencaoST.SelectedValue == null ? "" : CmIsencaoST.SelectedValue.ToString());
                msg += ProdutoDAL.ConsistirFiliaisRestritasLista(CmFiliaisRestritasLista.Text);
                msg += ProdutoDAL.ConsistirCSTPisCofinsEntrada(CmCSTPISCOFINSEntrada.Text);
                msg += ProdutoDAL.ConsistirCSTPisCofinsSaida(CmCSTPISCOFINSSaida.Text);
                // Consiste os custo da primeira linha do mix.
                if (CmMix.Rows.Count > 0)
                {
                    // Only the first grid row is checked here because its costs become the
                    // product's own Custo, CustoMedio and UltPrecoEntrada below. The per-branch
                    // rows are checked later, after the field errors have been cleared.
                    msg += ProdutoDAL.ConsistirCusto(CmMix.Rows[0].Cells["Custo"].Value.ToString());
                    msg += ProdutoDAL.ConsistirCustoMedio(CmMix.Rows[0].Cells["CMedio"].Value.ToString());
                    msg += ProdutoDAL.ConsistirUltPrecoEntrada(CmMix.Rows[0].Cells["UltPrecoEntrada"].Value.ToString());
                }

                // Consiste imagens.
                if (imagens.Count > 0)
                {
                    // Verifica se só tem uma imagem principal.
                    int i = ProdutoDAL.VerificaPrincipal(imagens);
                    // VerificaPrincipal gives the number of images flagged as principal, and
                    // exactly one is required. For example, three images with two marked principal
                    // give i = 2 and the second message; none marked gives i = 0 and the first.
                    if (i == 0)
                    {
                        msg += "Não há imagem definida como principal.";
                    }
                    if (i > 1)
                    {
                        msg += "Há mais de uma imagem definida como principal.";
                    }
                }
                // The image list is attached even when it is empty, so Incluir or Alterar always
                // receives the form's current gallery list.
                produto.Imagens = imagens;

                // Verifica se a consistência da interface teve erro.
                if (!msg.Equals(""))
                {
                    // All field and image errors are shown together in one box, and the save stops
                    // before any text is parsed into produto.
                    MessageBox.Show(Name + " - Consistência: \n" + msg, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmSair.Focus();
                    return;
                }

                // From here the controls are parsed into produto, and the Parse calls rely on the
                // checks above having accepted the text. A value those checks accept but int.Parse
                // or decimal.Parse rejects throws into the outer catch. The code is upper-cased
                // and trimmed, so " abc " is saved as "ABC".
                produto.Codigo = CmCodigo.Text.ToUpper().Trim();
                produto.Nome = CmNome.Text.Trim();
                produto.NomeExtra = CmNomeExtra.Text.Trim();
                // With no unit selected, the product falls back to "UNID", while the validation
                // above received an empty string in that case.
                produto.Unidade = CbUnidade.SelectedValue == null ? "UNID" : CbUnidade.SelectedValue.ToString();
                produto.CodFornecedor = CmFornecedor.Text.Trim();
                produto.CodMarca = CmMarca.SelectedValue == null ? "" : CmMarca.SelectedValue.ToString();
                produto.PrazoEntrega = int.Parse(CmPrazoEntrega.Text);
                produto.CurvaABC = TbABC.Text.Trim().ToUpper();
                produto.Peso = decimal.Parse(cmPeso.Text);
                produto.Volume = decimal.Parse(TbVolume.Text);
                produto.PrecoVenda1 = decimal.Parse(CmPrecoVenda1.Text);
                produto.PrecoVenda2 = decimal.Parse(CmPrecoVenda2.Text);
                produto.PrecoVenda3 = decimal.Parse(CmPrecoVenda3.Text);
                produto.PrecoVenda4 = decimal.Parse(CmPrecoVenda4.Text);
                produto.Categoria.Id = CmCategoria.SelectedValue == null ? "" : CmCategoria.SelectedValue.ToString();
                produto.CodTributacao = CmCodTributacao.SelectedValue == null ? "" : CmCodTributacao.SelectedValue.ToString();
                produto.CodTributacaoPDV = CmCodTributacaoPDV.SelectedValue == null ? "" : CmCodTributacaoPDV.SelectedValue.ToString();
                produto.GrupoPreco.Id = CmGruposPreco.SelectedValue == null ? "" : CmGruposPreco.SelectedValue.ToString();
                produto.NCM.Codigo = CmNCM.Text.Trim();
                produto.OrigemFiscal = CmOrigemFiscal.SelectedValue == null ? "" : CmOrigemFiscal.SelectedValue.ToString();
                produto.Natureza = CmNatureza.SelectedValue == null ? "" : CmNatureza.SelectedValue.ToString();
                produto.Status = CmStatus.SelectedValue == null ? "" : CmStatus.SelectedValue.ToString();
                produto.Texto = CmTexto.Text.Trim();
                produto.Multiplo = decimal.Parse(CmFracao.Text);
                produto.PesoBruto = decimal.Parse(cmPesoBruto.Text);
                produto.GTIN = CmGTIN.Text.Trim();
                produto.ExtIPI = CmCodExcecaoIPI.Text.Trim();
                produto.Natureza = CmNatureza.SelectedValue == null ? "" : CmNatureza.SelectedValue.ToString();
                // Check boxes map to "S" when checked and "N" otherwise. Grade and Pesavel are
                // always saved as "N", whatever the form shows.
                produto.Estocavel = "N";
                if (cmEstocavel.Checked) produto.Estocavel = "S";
                produto.Grade = "N";
                produto.Serie = "N";
                if (cmSerie.Checked) produto.Serie = "S";
                produto.Lote = "N";
                if (cmLote.Checked) produto.Lote = "S";
                produto.Status = CmStatus.SelectedValue == null ? "" : CmStatus.SelectedValue.ToString();
                produto.Texto = CmTexto.Text.Trim();
                produto.Pesavel = "N";
                produto.Multiplo = decimal.Parse(CmFracao.Text);
                produto.Pecas = "N";
                if (cmPecas.Checked) produto.Pecas = "S";
                produto.GTIN = CmGTIN.Text.Trim();
                produto.ExtIPI = CmCodExcecaoIPI.Text.Trim();
                produto.CodCSTPISCOFINSEntrada = CmCSTPISCOFINSEntrada.Text.Trim();
                produto.CodCSTPISCOFINSSaida = CmCSTPISCOFINSSaida.Text.Trim();
                produto.Tipo = CmTipo.SelectedValue == null ? "" : CmTipo.SelectedValue.ToString();
                produto.CodServico = CmCodFiscalServico.Text.Trim();
                produto.DiasValidade = int.Parse(CmDiasValidade.Text);
                produto.QPorEmbalagem = decimal.Parse(cmQPorEmbalagem.Text);
                produto.NatRecPISCOFINS = CmNatRecPISCOFINS.Text.Trim();
                produto.CodCest = CmCest.Text.Trim();
                produto.OrgaoFiscalizador = TbOrgaoFiscalizador.Text.Trim();
                produto.IsencaoST = CmIsencaoST.SelectedValue == null ? "" : CmIsencaoST.SelectedValue.ToString();
                produto.FiliaisRestritasLista = CmFiliaisRestritasLista.Text.Trim();
                if (CmMix.Rows.Count > 0)
                {
                    // A null cell in the first mix row is replaced by "0", so an empty first-row
                    // cost is saved as zero.
                    produto.Custo = decimal.Parse(CmMix.Rows[0].Cells["Custo"].Value?.ToString() ?? 0.ToString());
                    produto.CustoMedio = decimal.Parse(CmMix.Rows[0].Cells["CMedio"].Value?.ToString() ?? 0.ToString());
                    produto.UltPrecoEntrada = decimal.Parse(CmMix.Rows[0].Cells["UltPrecoEntrada"].Value?.ToString() ?? 0.ToString());
                }

                // Consiste o mix de produtos.
                for (int i = 1; i < CmMix.Rows.Count - 0; i++)
                {
                    msg += ProdutoDAL.ConsistirFilial(CmMix.Rows[i].Cells["Filial"].Value.ToString());
                    msg += ProdutoDAL.ConsistirEndereco(CmMix.Rows[i].Cells["Endereco"].Value.ToString());
                    msg += ProdutoDAL.ConsistirEndereco(CmMix.Rows[i].Cells["EnderecoDeposito"].Value.ToString());
                    msg += ProdutoDAL.ConsistirQMinima(CmMix.Rows[i].Cells["QMinima"].Value.ToString());
                    msg += ProdutoDAL.ConsistirQMaxima(CmMix.Rows[i].Cells["QMaxima"].Value.ToString());
                    msg += ProdutoDAL.ConsistirMarkup(CmMix.Rows[i].Cells["Markup"].Value.ToString());
                    msg += ProdutoDAL.ConsistirCusto(CmMix.Rows[i].Cells["Custo"].Value.ToString());
                    msg += ProdutoDAL.ConsistirCustoMedio(CmMix.Rows[i].Cells["CMedio"].Value.ToString());
                    msg += ProdutoDAL.ConsistirUltPrecoEntrada(CmMix.Rows[i].Cells["UltPrecoEntrada"].Value.ToString());
                    // Only the two service-code cells are null-guarded here and checked as empty
                    // strings; the other cells are converted to text directly.
                    msg += ProdutoDAL.ConsistirCodServicoMunicipal(CmMix.Rows[i].Cells["CodServMun"].Value?.ToString() ?? "");
                    msg += ProdutoDAL.ConsistirCodServicoNacional(CmMix.Rows[i].Cells["CodServNac"].Value?.ToString() ?? "");
                    msg += ProdutoDAL.ConsistirCNAE(CmMix.Rows[i].Cells["CNAE"].Value.ToString());
                }

                // Verifica se a consistência do mix teve erro.
                if (!msg.Equals(""))
                {
                    MessageBox.Show(Name + " - Consistência do mix: \n" + msg, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmSair.Focus();
                    return;
                }

                // Agrega o saldo.
                ProdutoDAL.AgregarSaldos(produto);

                // Preenche o mix (amarração com as filiais e outras informações do mix).
                foreach (ProdutoFilial p in produto.ProdutosFiliais)
                {
                    // Each branch in produto.ProdutosFiliais, as it stands after AgregarSaldos, is
                    // matched to grid rows by comparing the cell text with the trimmed branch
                    // code. A branch with no matching row keeps its current values, and grid rows
                    // for branches not in the list are ignored.
                    for (int i = 1; i < CmMix.Rows.Count - 0; i++)
                    {
                        if ((CmMix.Rows[i].Cells["Filial"].Value?.ToString() ?? "").Equals(p.CodFilial.Trim()))
                        {
                            p.Endereco = CmMix.Rows[i].Cells["Endereco"].Value?.ToString() ?? "";
                            p.EnderecoDeposito = CmMix.Rows[i].Cells["EnderecoDeposito"].Value.ToString().Trim();
                            // These parses depend on the mix validation above having accepted the
                            // same cells.
                            p.QMinima = decimal.Parse(CmMix.Rows[i].Cells["QMinima"].Value.ToString());
                            p.QMaxima = decimal.Parse(CmMix.Rows[i].Cells["QMaxima"].Value.ToString());
                            p.Markup = decimal.Parse(CmMix.Rows[i].Cells["Markup"].Value.ToString());
                            p.Custo = decimal.Parse(CmMix.Rows[i].Cells["Custo"].Value.ToString());
                            p.CustoMedio = decimal.Parse(CmMix.Rows[i].Cells["CMedio"].Value.ToString());
                            p.UltPrecoEntrada = decimal.Parse(CmMix.Rows[i].Cells["UltPrecoEntrada"].Value.ToString());
                            p.CodServicoMunicipal = CmMix.Rows[i].Cells["CodServMun"].Value?.ToString() ?? "";
                            p.CodServicoNacional = CmMix.Rows[i].Cells["CodServNac"].Value?.ToString() ?? "";
                            p.CNAE = CmMix.Rows[i].Cells["CNAE"].Value?.ToString() ?? "";
                        }
                    }
                }

                // The secondary codes are rebuilt as new objects copied field by field from the
                // form's secundarios list. The Tipo, Nome and Unidade changes made below therefore
                // affect only the copies sent to the DAL.
                produto.Secundarios = new List<ProdutoSecundario>();
                for (int i = 0; i < secundarios.Count; i++)
                {
                    ProdutoSecundario sec = new ProdutoSecundario();
                    sec.CodigoSecundario = secundarios[i].CodigoSecundario;
                    sec.Nome = secundarios[i].Nome;
                    sec.Tipo = secundarios[i].Tipo;
                    sec.Unidade = secundarios[i].Unidade;
                    sec.Proporcao = secundarios[i].Proporcao;
                    sec.TipoProporcao = secundarios[i].TipoProporcao;
                    sec.GTIN = secundarios[i].GTIN;
                    sec.VaiParaCupom = secundarios[i].VaiParaCupom;
                    sec.VaiParaMobile = secundarios[i].VaiParaMobile;
                    sec.VaiParaECommerce = secundarios[i].VaiParaECommerce;
                    sec.PrecoBase = secundarios[i].PrecoBase;
                    sec.ProporcaoPreco = secundarios[i].ProporcaoPreco;
                    sec.CodGrade = secundarios[i].CodGrade;
                    sec.Altura = secundarios[i].Altura;
                    sec.Largura = secundarios[i].Largura;
                    sec.Profundidade = secundarios[i].Profundidade;
                    // Consiste os dados extras para gravação dele.
                    if (sec.CodigoSecundario == produto.Codigo)
                    {
                        // A secondary whose code equals the product code, already upper-cased and
                        // trimmed, becomes the principal entry "PRC" and takes the product's name
                        // and unit. For product "ABC", an "ABC" entry of type "ALT" turns into
                        // "PRC".
                        sec.Tipo = "PRC";
                        sec.Nome = produto.Nome;
                        sec.Unidade = produto.Unidade;
                    }
                    // Any other entry marked "PRC" is demoted to "ALT", so only entries matching
                    // the product code stay principal. For product "ABC", an "XYZ" entry of type
                    // "PRC" becomes "ALT".
                    if (sec.Tipo == "PRC")
                    {
                        // Altera o tipo do PRC para secundário.
                        if (sec.CodigoSecundario != produto.Codigo)
                        {
                            sec.Tipo = "ALT";
                        }
                    }
                    produto.Secundarios.Add(sec);
                }

                // Grava o CRUD.
                if (!alteracao)
                {
                    // Incluir also returns an empty string on success. msg keeps that result, so
                    // the gallery step below runs only after a successful write.
                    msg = ProdutoDAL.Incluir(produto);
                    if (msg.Equals(""))
                    {
                        MessageBox.Show("Incluído", "Confirmação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                        MessageBox.Show(Name + " - Erro na inclusão.\n" + msg, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // alteracao was fixed by the lookup at the start, so exactly one of the two write
                // branches runs.
                if (alteracao)
                {
                    msg = ProdutoDAL.Alterar(produto);
                    if (msg.Equals(""))
                    {
                        MessageBox.Show("Alterado", "Confirmação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                        MessageBox.Show(Name + " - Erro na alteração.\n" + msg, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Caso a gravação tenha sucesso grava as imagens da galeria.
                if (msg.Equals("") && editouImagem)
                {
                    // The gallery is written only when the record was saved and the form's
                    // image-edit flag is set. A failed insert or update never gets its images
                    // written.
                    GravarGaleriaProduto(produto);
                }

                // Habilita o botão do próximo.
                var x = ProdutoDAL.GetProximo(CmCodigo.Text);
                // GetProximo's first entry goes through Util.Aproximar into the proximo field and
                // the "Próximo Maior" label. A null second entry is turned into an empty string
                // first, so its Trim call does not fail.
                proximo = Modelo._Util.Util.Aproximar(x[0].Trim()).Trim();
                LbProximoMaior.Text = "Próximo Maior: " + proximo;
                if (x[1] == null) x[1] = "";
                LbProximoUltimo.Text = "Próximo Último: " + Modelo._Util.Util.Aproximar(x[1].Trim()).Trim();

                // Focus moves to the exit button whether the write succeeded or failed.
                CmSair.Focus();
            }
            catch (Exception dal)
            {
                // Any exception in the save, including parse errors and DAL failures, lands here.
                // Nothing in this handler undoes writes made before it, such as the CEST/NCM pair.
                MessageBox.Show(Name + "   -   CRUD\n" + dal.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Deletion needs the Excluir permission, a product that Ler finds, and a Yes from the
        /// user, checked in that order.
        /// </summary>
        private void cmExcluir_Click(object sender, EventArgs e)
        {
            // Testa se a pessoa tem permissão para fazer alterações.
            if (!permissao.Excluir.Equals("S"))
            {
                MessageBox.Show(Name + " - Alteração não permitida.", "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
                CmSair.Focus();
                return;
            }
            // Verifica se o produto existe para ser excluído.
            try
            {
                produto = new Modelo.Cadastro.Produto();
                produto.Codigo = CmCodigo.Text;
                // As in the save, an empty result from Ler means the product exists. Any text
                // means it was not found, and nothing is deleted.
                string texto = ProdutoDAL.Ler(produto);
                // Caso não exista o produto, sai fora.
                if (!texto.Equals(""))
                {
                    MessageBox.Show(Name + " - Não existe o produto a ser excluído.", "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmSair.Focus();
                    return;
                }
                var resp = MessageBox.Show("Foi solicitada uma exclusão. Confirma?", "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (resp == DialogResult.Yes)
                {
                    // Excluir returns an empty string on success or an error text that is shown to
                    // the user. Answering No skips straight to the focus change.
                    texto = ProdutoDAL.Excluir(produto);
                    if (texto.Equals(""))
                    {
                        MessageBox.Show("Excluído", "Confirmação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                        MessageBox.Show(Name + " - Erro na exclusão.\n" + texto, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                CmSair.Focus();
            }
            catch (Exception dal)
            {
                MessageBox.Show(Name + " - Falha na exclusão de produto.\n" + dal.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Closes the form without calling the save handler.
        /// </summary>
        private void BtSair_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
