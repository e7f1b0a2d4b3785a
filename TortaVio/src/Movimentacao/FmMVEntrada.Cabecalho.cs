/*
 * Validates and fills in the header fields of an entry-note form, whose notes are marked with the
 * fact "ENT". Most Leave handlers clear the control's mark in CmErro, run one lookup or check
 * through a Persistencia DAL call, and set error text when it fails; a few also move focus to
 * CmVoltar. The F1 KeyDown handlers open a search dialog and read the chosen key from the shared
 * static Comum.PesquisaColuna1. The form's nota field is state shared by these handlers: the copy
 * handler replaces it, and the branch and agent handlers write into it.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using Modelo;
using Modelo._Util;
using Modelo.Configuracao;
using Modelo.Cadastro;
using System.Numerics;
using TortaVio.Pesquisa;
using FastReport;
using TortaVio.Configuracao;
using Relatorio;

namespace TortaVio.Movimentacao
{
    public partial class FmMVEntrada : Form
    {
        /// <summary>
        /// Cross-checks the copy and order ids before loading anything. For example, CmCopiada "15"
        /// with CmPedido "0" copies note 15, while "15" with "7" is refused because a note cannot
        /// be copied while an order is used. When both ids are 0, nothing is loaded.
        /// </summary>
        private void CmCopiada_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(this.CmCopiada, "");

            // Each failed check marks its field and sends focus to CmVoltar, and the later checks
            // do not run. The int.Parse calls further down are reached only after both texts have
            // passed ConsistirNum.
            if (Util.ConsistirNum(CmCopiada.Text) != "")
            {
                CmErro.SetError(this.CmCopiada, "Id da nota a ser copiada invalido. ");
                CmVoltar.Focus();
            }
            else if (Util.ConsistirNum(CmPedido.Text) != "")
            {
                CmErro.SetError(this.CmPedido, "Id de pedido inválido. ");
                CmVoltar.Focus();
            }
            else if (int.Parse(CmCopiada.Text) != 0 && int.Parse(CmPedido.Text) != 0)
            {

                CmErro.SetError(this.CmCopiada, "Não é possível copiar nota e usar pedido simultaneamente. ");
                CmVoltar.Focus();
            }
            else
            {
                int seq = int.Parse(CmCopiada.Text);

                // A copy id of 0 or below loads nothing, so leaving the field with 0 keeps the
                // current note.
                if (seq > 0)
                {
                    // MVDAL.Ler fills a separate object, keyed by Seq, so a failed read leaves the
                    // current note as it is. The form works on the copy from here on.
                    MV copia = new MV();
                    copia.Seq = seq;

                    string mensagem = Persistencia.Cadastro.MVDAL.Ler(copia);
                    if (mensagem != "")
                    {
                        CmErro.SetError(CmCopiada, "Não existe a nota a ser copiada");
                        CmVoltar.Focus();
                    }

                    else
                    {
                        nota = copia;
                        nota.Fato = "ENT";

                        // The dialog receives the copied note before its identity is reset, so it
                        // sees the source note's values.
                        FmMVCopia form = new FmMVCopia(nota);
                        form.ShowDialog();
                        form.Dispose();

                        // Seq is set to 0 and the status to "N"/"Normal", so the copy no longer
                        // carries the source note's id or status.
                        nota.Seq = 0;
                        nota.Status = "N";
                        nota.StatusNome = "Normal";
                        nota.Fato = "ENT";
                        // The combos are set from the codes already on the copy. The DAL reads
                        // below then reload the full branch, seller, operation and nature records
                        // into the note.
                        CmFilial.SelectedValue = nota.Filial.Codigo;
                        cmSituacaoNome.Text = nota.StatusNome.Trim();
                        CmAgente.Text = nota.Agente.Codigo;
                        CmCompradores.SelectedValue = nota.Vendedor.Codigo;
                        CmOperacao.SelectedValue = nota.Operacao.Id;
                        CmNatureza.SelectedValue = nota.Natureza.Id;
                        CmTipoNota.SelectedValue = nota.TipoNota.Trim();
                        CmTipoEmissao.SelectedValue = nota.FlagEmissao;

                        Persistencia.Cadastro.FilialDAL.Ler(nota.Filial);
                        Persistencia.Cadastro.VendedorDAL.Ler(nota.Vendedor);
                        Persistencia.Cadastro.OperacaoDAL.Ler(nota.Operacao);
                        Persistencia.Cadastro.NaturezaDAL.Ler(nota.Natureza);
                        // The agent is rebuilt from a fresh CliFor read, which replaces the agent
                        // data that came with the copied note.
                        CliFor o = new CliFor();
                        o.Codigo = nota.Agente.Codigo;
                        Persistencia.Cadastro.CliforDAL.Ler(o);
                        nota.Agente = new Agente(o);
                        nota.StatusNome = nota.StatusNome.Trim();
                        nota.TipoNota = nota.TipoNota.Trim();
                        nota.FlagEmissao = nota.FlagEmissao;
                        // Each item loses its own id and its links to an order and order item.
                        // Integrar runs only after the agent, branch, operation and nature have
                        // been reloaded, so it works with those records.
                        for (int i = 0; i < nota.Itens.Count; i++)
                        {
                            nota.Itens[i].Seq = 0;
                            nota.Itens[i].SeqPedido = 0;
                            nota.Itens[i].SeqPedidoItem = 0;
                            Persistencia.Configuracao.RegraCFOPDAL.Integrar(nota, nota.Itens[i]);
                        }
                        // The grids are refreshed only after every item has been reset, so they
                        // show the copy as a new note.
                        MostrarItens(nota);
                        MostrarFinanceiro(nota);
                        MostrarImpostos(nota);
                        MostrarDeducoes(nota);
                        MostrarLotes(nota);
                        MostrarSeries(nota);

                    }
                }
            }
        }

        private void CmCopiada_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 lists notes with FatoENT set in the search filter. The chosen key is written as
            // text, so the copy itself runs only when the field is later left.
            if (e.KeyCode == Keys.F1)
            {
                Selecao p = new Selecao();
                p.FatoENT = true;

                FmMVPesq tela = new FmMVPesq(p, false);
                tela.ShowDialog();
                // The search dialog clears PesquisaColuna1 as it opens, so only a value chosen in
                // this search lands in the field.
                if (Comum.PesquisaColuna1 != "")
                {
                    CmCopiada.Text = Comum.PesquisaColuna1;
                }
            }
        }

        private void CmFilial_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(this.CmFilial, "");
            // A combo with no selection yields an empty branch code, which FilialDAL.Ler then
            // rejects.
            nota.Filial.Codigo = (CmFilial.SelectedValue?.ToString() ?? "");

            string mensagem = Persistencia.Cadastro.FilialDAL.Ler(nota.Filial);
            if (mensagem != "")
            {
                CmErro.SetError(CmFilial, "Filial Inválida.");
            }
            else
            {
                // The series list is reloaded from SerieNotaDAL.GetCombo each time a valid branch
                // is left. The preselected value comes from Generico.SerieNFe.
                DataSet serieDataSet = new DataSet();
                serieDataSet = Persistencia.Cadastro.SerieNotaDAL.GetCombo();
                CmSeries.DataSource = serieDataSet.Tables[0];
                CmSeries.DisplayMember = "Codigo";
                CmSeries.ValueMember = "Nome";
                serieDataSet.Dispose();

                CmSeries.SelectedValue = Generico.SerieNFe;

                // The restriction check runs after the series list is rebuilt, so a restricted
                // branch still refreshes the list but gets an error mark.
                mensagem = Persistencia.Cadastro.MVDAL.ConsistirFilial(CmFilial.SelectedValue?.ToString());
                if (mensagem != "") { CmErro.SetError(CmFilial, "Filial restrita."); }

            }
        }
        private void CmSerie_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(this.CmSeries, "");
            // The series is checked together with the currently selected branch, so changing the
            // branch can make an earlier series invalid.
            string mensagem = Persistencia.Cadastro.MVDAL.ConsistirSerie(CmFilial.SelectedValue?.ToString(), CmSeries.SelectedValue?.ToString(), "");
            if (!mensagem.Equals(""))
            {
                CmErro.SetError(this.CmSeries, "Série inválida. ");
            }
        }
        private void CmSeries_KeyDown(object sender, KeyEventArgs e)
        {
            string TeclaDigitada = e.KeyCode.ToString().Trim();
            if (TeclaDigitada == "F1")
            {
                // PesquisaColuna1 is cleared before the dialog opens, so a cancelled search leaves
                // the field unchanged. The other F1 handlers that clear it first rely on the same
                // rule.
                Comum.PesquisaColuna1 = "";
                TortaVio.Pesquisa.FmSeriesPesq tela = new TortaVio.Pesquisa.FmSeriesPesq();
                tela.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    CmSeries.Text = Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// Proposes a number only when the note id is 0. For an existing note the number field is
        /// left alone.
        /// </summary>
        private void CmNumeracao_Enter(object sender, EventArgs e)
        {
            CmErro.SetError(this.CmId, "");

            // This checks CmId, which the parse below reads.
            if (!Util.ConsistirNum(this.CmId.Text).Equals(""))
            {
                CmErro.SetError(this.CmId, "Nota inválido. ");
                CmVoltar.Focus();
            }
            else
            {
                int Codigo = int.Parse(this.CmId.Text);

                if (Codigo == 0)
                {
                    // GetProximoNumero fills o.Numero from the branch, series and "ENT" fact.
                    // Numero starts at 0 before the call, and the result is shown in CmNumeracao.
                    MV o = new MV();
                    o.Filial.Codigo = CmFilial.SelectedValue?.ToString();
                    o.Serie.Codigo = (CmSeries.SelectedValue?.ToString());
                    o.Fato = "ENT";
                    o.Numero = 0;
                    Persistencia.Cadastro.MVDAL.GetProximoNumero(o);
                    this.CmNumeracao.Text = o.Numero.ToString();
                }
            }
        }
        private void CmNumeracao_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(this.CmNumeracao, "");
            // Only the number's format is checked here; uniqueness is not checked in this handler.
            if (!Util.ConsistirNum(this.CmNumeracao.Text, 0).Equals(""))
            {
                CmErro.SetError(this.CmNumeracao, "Número inválido. ");
            }
        }

        private void CmAgente_KeyDown(object sender, KeyEventArgs e)
        {
            string TeclaDigitada = e.KeyCode.ToString().Trim();
            if (TeclaDigitada == "F1")
            {
                Comum.PesquisaColuna1 = "";
                TortaVio.Pesquisa.FmCliforPesq tela = new TortaVio.Pesquisa.FmCliforPesq();
                tela.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    CmAgente.Text = Comum.PesquisaColuna1;
                }
            }
        }

        private void cmAgente_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(this.CmAgente, "");
            bool permite = false;
            // An unknown code that is not blank offers a search seeded with the typed text. A
            // blank code skips the question and is only marked invalid.
            if (Persistencia.Cadastro.CliforDAL.Existe(CmAgente.Text)) { permite = true; }
            if (!permite)
            {
                if (!CmAgente.Text.Trim().Equals(""))
                {
                    string Mensagem = "Não existe cliente com este código." + Environment.NewLine;
                    Mensagem = Mensagem + "Pesquisar por " + this.CmAgente.Text.Trim() + " no cadastro de clientes e fornecedores?";
                    DialogResult resposta = MessageBox.Show(Mensagem, "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (resposta == DialogResult.Yes)
                    {
                        Pesquisa.FmCliforPesq tela = new Pesquisa.FmCliforPesq(
                           this.CmAgente.Text.Trim(), true, true);

                        tela.ShowDialog();

                        // After a pick, focus is put back on the field and the handler stops. The
                        // next time the field is left, this handler runs again and validates the
                        // new code.
                        if (!Comum.PesquisaColuna1.Equals(""))
                        {
                            this.CmAgente.Text = Comum.PesquisaColuna1;
                            CmAgente.Focus();
                            return;
                        }
                    }
                }
            }
            // This mark is also reached when the user declines the search or closes it without a
            // choice.
            if (!permite)
            {
                CmErro.SetError(this.CmAgente, "Agente Inválido.Cm");
            }
            if (permite)
            {
                CliFor o = new CliFor();
                o.Codigo = this.CmAgente.Text;
                Persistencia.Cadastro.CliforDAL.Ler(o);
                // CmDados shows the agent's name, CNPJ and, on a second line, the city from the
                // secondary address.
                this.CmDados.Text = "Nome: " + o.Nome.Trim() + " CNPJ: " + o.CNPJ.Trim() + Environment.NewLine +
                    o.Secundario.Cidade;

                // The note's agent and delivery address are both replaced from the freshly read
                // record.
                this.nota.Agente = new Agente(o);
                this.nota.EnderecoEntrega = this.nota.Agente.EnderecoEntrega;
                // Compares the text with "0", so only a note with no order id typed as "0" takes
                // the agent's seller into the buyer combo.
                if (this.CmPedido.Text.Equals(0.ToString()))
                {
                    CmCompradores.SelectedValue = o.Vendedor.Codigo;
                }
            }

        }

        private void CmClienteInicial_KeyDown(object sender, KeyEventArgs e)
        {
            string TeclaDigitada = e.KeyCode.ToString().Trim();
            if (TeclaDigitada == "F1")
            {
                Comum.PesquisaColuna1 = "";
                TortaVio.Pesquisa.FmCliforPesq tela = new TortaVio.Pesquisa.FmCliforPesq();
                tela.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    CmClienteInicial.Text = Comum.PesquisaColuna1;
                }
            }
        }

        private void cmVendedor_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(this.CmCompradores, "");
            // A combo with no selection passes null to ConsistirVendedor.
            string mensagem = Persistencia.Cadastro.MVDAL.ConsistirVendedor(CmCompradores.SelectedValue?.ToString());
            if (!mensagem.Equals(""))
            {
                CmErro.SetError(CmCompradores, "Vendedor Inválido.");
            }
        }
        private void CmCompradores_KeyDown(object sender, KeyEventArgs e)
        {
            string TeclaDigitada = e.KeyCode.ToString().Trim();
            if (TeclaDigitada == "F1")
            {
                Comum.PesquisaColuna1 = "";
                TortaVio.Pesquisa.FmVendedoresPesq tela = new TortaVio.Pesquisa.FmVendedoresPesq();
                tela.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    // The seller search writes the chosen key to SelectedValue, so it only takes
                    // effect if that key is among the combo's values.
                    CmCompradores.SelectedValue = Comum.PesquisaColuna1;
                }
            }
        }

        private void CmOperacao_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmOperacao, "");
            if (!Persistencia.Cadastro.OperacaoDAL.Existe(CmOperacao.SelectedValue?.ToString()))
            {
                CmErro.SetError(CmOperacao, "Operação Inválida.");
            }
        }
        private void CmOperacao_KeyDown(object sender, KeyEventArgs e)
        {
            string TeclaDigitada = e.KeyCode.ToString().Trim();
            if (TeclaDigitada == "F1")
            {
                Comum.PesquisaColuna1 = "";
                TortaVio.Configuracao.FmOperacoesPesq tela = new TortaVio.Configuracao.FmOperacoesPesq();
                tela.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    // As with sellers, the operation key is applied through SelectedValue.
                    CmOperacao.SelectedValue = Comum.PesquisaColuna1;
                }
            }
        }

        private void CmEmissao_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmDataEmissao, "");

            // Format and range are checked first. The per-user date release check runs only when
            // the date passes.
            if (Persistencia.Cadastro.MVDAL.ConsistirDataEmissao(CmDataEmissao.Value.ToString()) != "")
            {
                CmErro.SetError(CmDataEmissao, "Data de emissão inválida.");
            }
            else
            {
                // The picker value goes through ToString and DateTime.Parse before being sent with
                // the current user's code to VerLiberacaoData.
                if (!Persistencia.Cadastro.EmpresaDAL.VerLiberacaoData(DateTime.Parse(CmDataEmissao.Value.ToString()), Comum.CodUsuario))
                    CmErro.SetError(CmDataEmissao, "Data bloqueada.");
            }

        }

        private void DtCompetencia_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(DtCompetencia, "");

            // The competence date is checked against the emission date, so it has to be checked
            // again if the emission date changes.
            if (Persistencia.Cadastro.MVDAL.ConsistirDataCompetencia(CmDataEmissao.Value.ToString(), DtCompetencia.Value.ToString()) != "")
            {
                CmErro.SetError(DtCompetencia, "Data de competência inválida.");
            }
            else
            {
                if (!Persistencia.Cadastro.EmpresaDAL.VerLiberacaoData(DateTime.Parse(DtCompetencia.Value.ToString()), Comum.CodUsuario))
                    CmErro.SetError(DtCompetencia, "Data bloqueada.");
            }

        }

        private void CmSaida_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmDataEntrada, "");
            // The entry date is checked with ConsistirDataSaida against the emission date, then
            // against the user's date release.
            if (Persistencia.Cadastro.MVDAL.ConsistirDataSaida(CmDataEmissao.Value.ToString(), CmDataEntrada.Value.ToString()) != "")
            {
                CmErro.SetError(CmDataEntrada, "Data de entrada inválida.");
            }
            else
            {
                if (!Persistencia.Cadastro.EmpresaDAL.VerLiberacaoData(DateTime.Parse(CmDataEntrada.Value.ToString()), Comum.CodUsuario))
                    CmErro.SetError(CmDataEntrada, "Data bloqueada.");
            }

        }

        private void cmNatureza_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(this.CmNatureza, "");
            

            // An empty selection is sent as "" and not as null.
            string mensagem = Persistencia.Cadastro.MVDAL.ConsistirNatureza(CmNatureza.SelectedValue?.ToString()??"");
            if (!mensagem.Equals(""))
            {
                CmErro.SetError(this.CmNatureza, "Natureza Inválida.");
            }
        }
        private void CmNatureza_KeyDown(object sender, KeyEventArgs e)
        {
            string TeclaDigitada = e.KeyCode.ToString().Trim();
            if (TeclaDigitada == "F1")
            {
                Comum.PesquisaColuna1 = "";
                TortaVio.Pesquisa.FmNaturezasPesq tela = new TortaVio.Pesquisa.FmNaturezasPesq();
                tela.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    // The nature search writes the key into Text, unlike the seller and operation
                    // searches, which use SelectedValue.
                    CmNatureza.Text = Comum.PesquisaColuna1;
                }
            }
        }

        private void TbCCusto_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(this.TbCCusto, "");
            CCusto o = new CCusto();
            o.Codigo = TbCCusto.Text;
            string mensagem = Persistencia.Cadastro.CCustoDAL.Ler(o);
            if (mensagem != "")
            {
                CmErro.SetError(TbCCusto, "C de Custo inválido.");
            }
            // The label is set whether or not the read succeeded, so after a failed read it shows
            // whatever Ler left in Nome.
            LbCCusto.Text = o.Nome;


        }

        private void TbCCusto_KeyDown(object sender, KeyEventArgs e)
        {
            string TeclaDigitada = e.KeyCode.ToString().Trim();
            if (TeclaDigitada == "F1")
            {
                Comum.PesquisaColuna1 = "";
                Pesquisa.FmCCustosPesq tela = new Pesquisa.FmCCustosPesq();
                tela.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    TbCCusto.Text = Comum.PesquisaColuna1;
                }
            }
        }

        private void cmEditar_Click(object sender, EventArgs e)
        {
            // The edit button only delegates to Confirmar.
            Confirmar();
        }
    }
}
