/*
 * Shows and saves a client-or-supplier record keyed by the code in CmId, and lists its accounts,
 * invoice items and orders. Each field check calls a CliforDAL Consistir method, where an empty
 * string means the value is valid. Leave handlers mark one control at a time, while saving joins
 * every message and stops if there is any. Saving picks change or insert by whether CliforDAL.Ler
 * succeeds, then rebuilds a CliFor from the controls and the notes grid. The shared emMontagem
 * flag keeps grid writes made by code from being treated as user edits, and the shared linhas
 * field carries each listing's row limit.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TortaVio._Util;
using Persistencia.Cadastro;
using Modelo.Cadastro;
using Modelo;
using Modelo._Util;
using Modelo.Financeiro;
using Persistencia.Financeiro;

namespace TortaVio.Cadastro
{
    public partial class FmCliforCredito : Form
    {
        #region Consistências de Códigos

        //das consistências, 
        //Consistir tudo antes de salvar, 
        //Consistir todos no botao salvar, 
        //todos em caso de alteração
        //e todos em caso de inclusão

        private void cmHabilitacaoCodigo_Leave(object sender, EventArgs e)
        {
            // The error mark is cleared first, so a field corrected since the last leave loses its
            // old mark; it is set again below only when the check returns a non-empty message.
            CmErro.SetError(cmHabilitacaoCodigo, "");
            // The check's own text is not shown here; any non-empty answer is replaced by a fixed
            // message beside the control, while the save shows the check's text itself.
            if (!CliforDAL.ConsistirHabilitacaoCodigo(cmHabilitacaoCodigo.Text).Equals(""))
            {
                CmErro.SetError(cmHabilitacaoCodigo, "Habilitacao Código Inválida.");
            }
        }

        private void cmQualidade_Leave(object sender, EventArgs e)
        {
            // Same pattern as cmHabilitacaoCodigo: clear the mark, run the check, and mark the
            // control only on a non-empty answer.
            CmErro.SetError(cmQualidade, "");
            if (!CliforDAL.ConsistirQualidade(cmQualidade.Text).Equals(""))
            {
                CmErro.SetError(cmQualidade, "Qualidade Inválida.");
            }
        }

        private void CmDescIncondicional_Leave(object sender, EventArgs e)
        {
            // The discount box is checked on leave and again on save through the same
            // ConsistirDescIncondicional call, so both paths apply one rule.
            CmErro.SetError(CmDescIncondicional, "");
            if (!CliforDAL.ConsistirDescIncondicional(CmDescIncondicional.Text).Equals(""))
            {
                CmErro.SetError(CmDescIncondicional, "Desconto incondicional inválido.");
            }
        }

        /// <summary>
        /// Entering any cell of a row whose Numero is still empty fills that row with defaults:
        /// today's date as dd/MM/yyyy, a blank observation and number 0. It does nothing while
        /// emMontagem is set, so loading the grid does not overwrite loaded notes.
        /// </summary>
        private void CmAnotacoes_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (emMontagem) return;
            // Numero is the marker of an untouched row; once it holds any value, even "0", later
            // visits to the row leave its cells alone.
            if (CmAnotacoes.Rows[CmAnotacoes.CurrentCell.RowIndex].Cells["Numero"].Value == null)
            {
                CmAnotacoes.Rows[CmAnotacoes.CurrentCell.RowIndex].Cells["Data"].Value = DateTime.Now.ToString("dd/MM/yyyy");
                CmAnotacoes.Rows[CmAnotacoes.CurrentCell.RowIndex].Cells["Observacao"].Value = "";
                CmAnotacoes.Rows[CmAnotacoes.CurrentCell.RowIndex].Cells["Numero"].Value = 0.ToString();
            }
        }

        private void CmAnotacoes_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // While the grid is being filled or defaults are being written, edits are not
            // validated; nor is the grid's row for a new note, which holds nothing typed yet.
            if (emMontagem || CmAnotacoes.Rows[e.RowIndex].IsNewRow) return;
            bool consistencia = true;
            // If the row still lacks a Numero, it gets the same defaults as in CellEnter before
            // anything reads its cells.
            if (CmAnotacoes.Rows[CmAnotacoes.CurrentCell.RowIndex].Cells["Numero"].Value == null)
            {
                // Each of the three assignments below raises CellValueChanged again, so emMontagem
                // is raised around them; without it this handler would run again for every default
                // it writes.
                emMontagem = true;
                CmAnotacoes.Rows[CmAnotacoes.CurrentCell.RowIndex].Cells["Data"].Value = DateTime.Now.ToString("dd/MM/yyyy");
                CmAnotacoes.Rows[CmAnotacoes.CurrentCell.RowIndex].Cells["Observacao"].Value = "";
                CmAnotacoes.Rows[CmAnotacoes.CurrentCell.RowIndex].Cells["Numero"].Value = 0.ToString();
                emMontagem = false;
            }
            string retorno = CmAnotacoes.Rows[CmAnotacoes.CurrentCell.RowIndex].Cells["Numero"].Value.ToString().Trim();

            // The check is chosen by the column name of the current cell, which Montagem sets to
            // Numero, Data or Observacao; a cell of any other column gets no check.
            string coluna = CmAnotacoes.CurrentCell.OwningColumn.Name.Trim();
            if (coluna.Equals("Numero"))
            {
                string c = CmAnotacoes.CurrentCell.Value.ToString().Trim();

                // ErrorText is reset before the check so a corrected value loses its red mark, and
                // a non-empty answer from ConsistirAnotacaoNumero puts the message back.
                CmAnotacoes.CurrentCell.ErrorText = "";
                if (!CliforDAL.ConsistirAnotacaoNumero(c).Equals(""))
                {
                    CmAnotacoes.CurrentCell.ErrorText = "Número da anotação inválido";
                    consistencia = false;
                }
            }
            if (coluna.Equals("Data"))
            {
                string c = CmAnotacoes.CurrentCell.Value.ToString().Trim();

                // Data is checked as the trimmed text of the cell, the same dd/MM/yyyy text the
                // defaults and the loader write.
                CmAnotacoes.CurrentCell.ErrorText = "";
                if (!CliforDAL.ConsistirAnotacaoData(c).Equals(""))
                {
                    CmAnotacoes.CurrentCell.ErrorText = "Data da anotação inválida";
                    consistencia = false;
                }
            }
            if (coluna.Equals("Observacao"))
            {
                string c = CmAnotacoes.CurrentCell.Value.ToString().Trim();

                // Observation text is trimmed before the check, so trailing spaces do not count
                // toward whatever the check enforces.
                CmAnotacoes.CurrentCell.ErrorText = "";
                if (!CliforDAL.ConsistirAnotacaoObservacao(c).Equals(""))
                {
                    CmAnotacoes.CurrentCell.ErrorText = "Observação de anotação inválida";
                    consistencia = false;
                }
            }
        }

        #endregion

        #region Eventos de botões
        /// <summary>
        /// Saving runs in four stages: decide change or insert, check the user's permission for
        /// that action, run every field check, and only when all pass build the CliFor and hand it
        /// to CliforDAL. An exception from any parse or data call is caught at the end and reported
        /// in one message.
        /// </summary>
        private void CmGravar_Click(object sender, EventArgs e)
        {
            try
            {
                string retorno;
                CliFor clifor = new CliFor();
                clifor.Codigo = CmId.Text.Trim();
                // Only the code is set before Ler, and only its return value decides the path
                // below; every other field is assigned again from the controls.
                retorno = CliforDAL.Ler(clifor);
                bool bMudar = false;

                //se aconteceu algum erro no ler, o cliclifor nao existe, então faz inclusão
                if (retorno.Equals(""))
                    bMudar = true;
                if (bMudar)
                {
                    // The permission flag must equal "S" exactly; anything else, including a blank
                    // or a lower-case letter, refuses the action and moves focus to CmSair.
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


                // Each Consistir call returns an empty string for a valid value, so appending them
                // all leaves retorno empty only when every check passes; a bad name and a bad
                // territory, for example, show both messages in one text.
                retorno = "";
                //usar o .text.Trim() para tirar os espaços ao final
                retorno = retorno + CliforDAL.ConsistirCodigo(CmId.Text);
                retorno = retorno + CliforDAL.ConsistirNome(CmNome.Text);
                retorno = retorno + CliforDAL.ConsistirNomeReduzido(CmNomeReduzido.Text);
                retorno = retorno + CliforDAL.ConsistirInscMunicipal(CmInscricaoMunicipal.Text);
                // SelectedValue is null when the combo has no choice, and the null-conditional
                // passes that null to the check instead of throwing.
                retorno = retorno + CliforDAL.ConsistirTerritorio(CmTerritorio.SelectedValue?.ToString());
                retorno = retorno + CliforDAL.ConsistirGrupoImposto(CmGrupoImposto.SelectedValue?.ToString());
                retorno = retorno + CliforDAL.ConsistirGrupoPrecos(CmGrupoPrecos.SelectedValue?.ToString());
                retorno = retorno + CliforDAL.ConsistirCategoriaCredito(CmCategoriaCredito.SelectedValue?.ToString());
                retorno = retorno + CliforDAL.ConsistirVendedor(CmVendedor.SelectedValue?.ToString());
                retorno = retorno + CliforDAL.ConsistirVendedorLista(CmVendedorLista.Text);
                retorno = retorno + CliforDAL.ConsistirCarteira(CmCarteira.SelectedValue?.ToString());
                retorno = retorno + CliforDAL.ConsistirCentralizadora(CmId.Text, CmCentralizadora.Text);
                retorno = retorno + CliforDAL.ConsistirCompras(cmCompras.Text);
                // The pickers are checked through Value even when their box is unchecked; the
                // unchecked case is handled at assignment, where 1900-01-01 is stored.
                retorno = retorno + CliforDAL.ConsistirUltimaCompra(cmUltimaCompra.Value.ToString());
                retorno = retorno + CliforDAL.ConsistirMorAtraso(cmMorAtraso.Text);
                retorno = retorno + CliforDAL.ConsistirPerfil(CmPerfil.SelectedValue?.ToString());
                retorno = retorno + CliforDAL.ConsistirTexto(cmTexto.Text);
                retorno = retorno + CliforDAL.ConsistirFicha(cmFicha.Text);
                retorno = retorno + CliforDAL.ConsistirHabilitacaoSituacao(CmHabilitacaoSituacao.SelectedValue?.ToString());
                retorno = retorno + CliforDAL.ConsistirHabilitacaoData(cmHabilitacaoData.Value.ToString());
                retorno = retorno + CliforDAL.ConsistirHabilitacaoCodigo(cmHabilitacaoCodigo.Text);
                retorno = retorno + CliforDAL.ConsistirQualidade(cmQualidade.Text);
                retorno = retorno + CliforDAL.ConsistirDescIncondicional(CmDescIncondicional.Text);
                // Rows.Count minus one leaves out the grid's trailing new row; with 3 notes Count
                // is 4 and the loop checks rows 0 to 2.
                int nlinhas = CmAnotacoes.Rows.Count - 1;
                for (int i = 0; i < nlinhas; i++)
                {
                    // Empty cells fall back to 0, today's date or an empty text before the check,
                    // so a partly filled row is judged with those values.
                    retorno = retorno + CliforDAL.ConsistirAnotacaoNumero((CmAnotacoes.Rows[i].Cells["Numero"].Value?.ToString() ?? 0.ToString()).Trim());
                    retorno = retorno + CliforDAL.ConsistirAnotacaoData((CmAnotacoes.Rows[i].Cells["Data"].Value?.ToString() ?? DateTime.Now.Date.ToString()).Trim());
                    retorno = retorno + CliforDAL.ConsistirAnotacaoObservacao((CmAnotacoes.Rows[i].Cells["Observacao"].Value?.ToString() ?? "").Trim());
                }

                // A failed check stops the save before the object is filled, with the form's name
                // before the joined messages.
                if (!retorno.Equals(""))
                {
                    MessageBox.Show(Name + "  -   Consistência \n" + retorno, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmSair.Focus();
                    return;
                }

                //toupper basicamente tudo
                clifor.Codigo = CmId.Text.Trim().ToUpper();
                clifor.Nome = CmNome.Text.Trim();
                clifor.NomeReduzido = CmNomeReduzido.Text.Trim();
                clifor.InscMunicipal = CmInscricaoMunicipal.Text.Trim().ToUpper();
                clifor.CodTerritorio = CmTerritorio.SelectedValue?.ToString();
                clifor.CodGrupoImposto = CmGrupoImposto.SelectedValue?.ToString();
                clifor.CodGrupoPreco = CmGrupoPrecos.SelectedValue?.ToString();
                clifor.CodCatCredito = CmCategoriaCredito.SelectedValue?.ToString();
                clifor.Vendedor.Codigo = CmVendedor.SelectedValue?.ToString();
                clifor.VendedorLista = CmVendedorLista.Text.Trim();
                clifor.CodCarteira = CmCarteira.SelectedValue?.ToString();
                clifor.CodCentralizadora = CmCentralizadora.Text.Trim();
                // decimal.Parse and int.Parse use the current culture, so with a comma separator
                // "1500,50" gives 1500.50; text that does not parse throws and the catch block
                // reports it.
                clifor.Renda = decimal.Parse(cmRenda.Text);
                clifor.Compras = int.Parse(cmCompras.Text);
                //o sistema gera esses campos em Diario do Clifor
                clifor.DiasAtraso = 0;
                // 1900-01-01 is stored when the picker's box is unchecked, and the picked date
                // only when it is checked.
                clifor.UltimaCompra = new DateTime(1900, 1, 1);
                if (cmUltimaCompra.Checked)
                {
                    clifor.UltimaCompra = cmUltimaCompra.Value;
                }
                clifor.MorAtraso = int.Parse(cmMorAtraso.Text);
                clifor.Pessoa = "F";
                if (clifor.CNPJ.Trim().Length > 11)
                {
                    clifor.Pessoa = "J";
                }
                clifor.CodPerfil = CmPerfil.SelectedValue?.ToString();
                clifor.DataInclusao = DateTime.Now.Date;
                // XComissao and XCusto are set to 1 on every save, whatever the record held
                // before.
                clifor.XComissao = 1;
                clifor.Texto = cmTexto.Text.Trim();
                clifor.Arquivo = "";
                clifor.Ficha = cmFicha.Text.Trim();
                clifor.XCusto = 1;
                clifor.HabilitacaoSituacao = CmHabilitacaoSituacao.SelectedValue?.ToString();
                // Same rule as UltimaCompra: the date is taken from the picker only when its box
                // is checked.
                clifor.HabilitacaoData = new DateTime(1900, 1, 1);
                if (cmHabilitacaoData.Checked)
                {
                    clifor.HabilitacaoData = cmHabilitacaoData.Value;
                }
                clifor.HabilitacaoCodigo = cmHabilitacaoCodigo.Text.Trim();
                clifor.Qualidade = decimal.Parse(cmQualidade.Text);
                clifor.DescIncondicional = decimal.Parse(CmDescIncondicional.Text);

                // Addresses and contacts are not edited on this screen, so the partner's own are
                // read and saved again as they are.
                CliforDAL.LerSecundario(clifor);
                CliforDAL.LerContatos(clifor);
                // The notes list is emptied and rebuilt from the grid, so the saved notes are
                // exactly the grid rows at save time.
                clifor.Anotacoes.Clear();
                // Same count as the check loop, again leaving out the trailing new row.
                nlinhas = CmAnotacoes.Rows.Count - 1;
                retorno = "";
                for (int i = 0; i < nlinhas; i++)
                {
                    CliForAnotacao a = new CliForAnotacao();
                    // These parses rely on the check loop above having accepted the same cell
                    // texts with the same fallbacks.
                    a.Numero = int.Parse((CmAnotacoes.Rows[i].Cells["Numero"].Value?.ToString() ?? 0.ToString()).Trim());
                    a.Data = DateTime.Parse(CmAnotacoes.Rows[i].Cells["Data"].Value.ToString()?.Trim() ?? DateTime.Now.Date.ToString());
                    a.Observacao = (CmAnotacoes.Rows[i].Cells["Observacao"].Value?.ToString() ?? "").Trim();

                    clifor.Anotacoes.Add(a);
                }
                // The change or insert call returns an empty string on success; otherwise its text
                // is shown under the matching title, and the form keeps its values either way.
                if (bMudar)
                {
                    retorno = CliforDAL.Alterar(clifor);
                    if (retorno.Equals(""))
                        MessageBox.Show("Alterado", "Confirmação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        MessageBox.Show(retorno, "Erro na alteração", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    retorno = CliforDAL.Incluir(clifor);
                    if (retorno.Equals(""))
                        MessageBox.Show("Incluído", "Confirmação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        MessageBox.Show(retorno, "Erro na inclusão", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Focus moves to CmSair after either result, the same place every refusal above
                // sends it.
                CmSair.Focus();
            }
            catch (Exception erro)
            {
                // The catch covers the parses and the DAL calls alike, so the message may come
                // from either.
                MessageBox.Show(Name + " - " + "Falha na gravação.\n" + erro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void cmSair_Click(object sender, EventArgs e)
        {
            // The memory is tied to the current user's code and this form's name.
            Memoria memoria = new Memoria(Comum.CodUsuario, this.Name);
            // Each combo's choice is stored under a fixed key text in C1, with an empty string
            // when nothing is chosen; renaming a key stores the value under a new name.
            memoria.Memorias.Add(new Tupla() { C1 = "CategoriaCredito", C2 = CmCategoriaCredito.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla() { C1 = "Vendedor", C2 = CmVendedor.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla() { C1 = "Carteira", C2 = CmCarteira.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla() { C1 = "Territorio", C2 = CmTerritorio.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla() { C1 = "GrupoImpostos", C2 = CmGrupoImposto.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla() { C1 = "GrupoPrecos", C2 = CmGrupoPrecos.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla() { C1 = "HabilitacaoSituacao", C2 = CmHabilitacaoSituacao.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla() { C1 = "Perfil", C2 = CmPerfil.SelectedValue?.ToString() ?? "" });
            // The choices are written before Close, so they are saved on every exit through this
            // button.
            MemoriaDAL.Gravar(memoria);
            Close();
        }

        private void CmSair_Leave(object sender, EventArgs e)
        {
            // Leaving CmSair empties CmId, and with it the code that GetRetorno hands back.
            CmId.Text = "";
        }

        private void cmPesquisarFichaFinanceira_Click(object sender, EventArgs e)
        {
            MostragemFicha();
        }

        private void cmPesquisarExtrato_Click(object sender, EventArgs e)
        {
            MostragemExtrato();
        }

        #endregion

        //chamado no controle CmCliente
        public string GetRetorno()
        {
            // Returns the box text untrimmed, and an empty string once CmSair has lost focus.
            return CmId.Text;
        }

        //Eventos de mudança de data
        private void cmUltimaCompra_ValueChanged(object sender, EventArgs e)
        {
            // CustomFormat is applied on each value change; the picker uses it only when its
            // Format is Custom.
            cmUltimaCompra.CustomFormat = "dd/MM/yyyy";
        }

        private void cmHabilitacaoData_ValueChanged(object sender, EventArgs e)
        {
            cmHabilitacaoData.CustomFormat = "dd/MM/yyyy";
        }

        /// <summary>
        /// Método que verifica caso o usuário pressionou a seta "->" ou "<-", se sim, pula para o campo de 
        /// data conforme o combo, se o combo está no segundo campo do DateTimePicker, 
        /// então ao apertar para esquerda ele irá para o primeiro campo, ou se apertar para a esquerda e 
        /// estiver no segundo campo, ele vai para o terceiro, e se apertar para direita e estiver no primeiro campo, 
        /// irá para o segundo e assim por diante. Exemplo:
        ///  o DateTimePicker esta assim: DD/MM/YYYY, se o combo estiver no primeiro campo, que no caso representa o dia,
        /// então ele irá para o segundo campo, que no caso representa o mês e assim por diante, caso o combo esteja no último campo,
        /// ele irá para o próximo campo sendo assim um campo de texto normal.
        /// Por que declaramos os DateTimePicker no Form e não somente no método que cria o modo de "pular"?
        /// Porque caso declaremos no método, o número 0 deixaria de ser o primeiro combobox em tela, para ser o
        /// DateTimePicker, pois a lista contendo todos os controles em tela são incializadas de 0 até a quantidade 
        /// de controles que temos, portanto o DateTimePicker é o primeiro controle criado no Form antes de todos os
        /// outros controles serem criados, consequentemente, o número 0 antes representando o primeiro combobox passou
        /// a representar o DateTimePicker, e o sistema gerava um erro pois ele entendia que o método não é para um combobox
        /// e sim para um CustomerizerDatePicker, pois a lista cmds poderia ter ComboBox ou DateTimePicker, e como ela era 
        /// inicializada como ComboBox, me gerava o erro, Quando eu declarei o DateTimePicker no Form, o número 0 ficou para 
        /// o primeiro combobox, e o DateTimePicker foi entendido na condição "é customerizerdatepicker?"
        /// Não está muito claro como aconteceu o erro, mas está funcionando melhor do que antes.
        /// </summary>
        private void EvPularCamposDataDateTimePicker(object sender, EventArgs e)
        {
            // All the work is in UtilTortaVio; the sender and the event arguments are not passed
            // on.
            UtilTortaVio.HabilitaPularCamposDataDateTimePicker();
        }

        /// <summary>
        /// Método responsável por mostrar as anotações do cliente no componente
        /// </summary>
        /// <param name="clifor"></param>
        private void MostragemAnotacoes(CliFor clifor)
        {
            try
            {
                // Filling the grid is not an edit: the cell handlers stand aside meanwhile.
                emMontagem = true;
                // Rows are cleared first so showing another record does not add to the previous
                // list.
                CmAnotacoes.Rows.Clear();
                foreach (CliForAnotacao anotacao in clifor.Anotacoes)
                {
                    // Each note becomes three strings in column order Numero, Data, Observacao,
                    // with the date as dd/MM/yyyy like the defaults written on entry.
                    string[] linha = new string[] { anotacao.Numero.ToString(), anotacao.Data.ToString("dd/MM/yyyy"), anotacao.Observacao };
                    CmAnotacoes.Rows.Add(linha);
                }
                emMontagem = false;
            }
            catch (Exception erro)
            {
                MessageBox.Show(Name + " - " + "Falha na Pesquisa de Anotações. \n" + erro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void MostragemFicha()
        {
            // When Util.ConsistirNum rejects the box text, the box is reset to 300 before parsing,
            // so the user sees the limit actually used and the parse gets a number.
            if (!Util.ConsistirNum(CmLinhasFicha.Text, 0, 1, 999999).Equals(""))
            {
                CmLinhasFicha.Text = 300.ToString();
            }
            linhas = int.Parse(CmLinhasFicha.Text);

            string retorno = "";
            DataSet dataSet = new DataSet();
            try
            {
                decimal limite = 0;
                decimal receberAberto = 0;
                decimal pagarAberto = 0;
                decimal receberAtraso = 0;
                decimal pagarAtraso = 0;
                decimal atraso;
                // aberto and liquidada start as X and become A or L when their box is checked; the
                // where clause keeps rows whose Situacao equals either, so with only cmAberto
                // checked it reads Situacao = 'A' or Situacao = 'X'.
                string situacao = "A";
                string aberto = "X";
                string liquidada = "X";

                if (cmAberto.Checked)
                {
                    aberto = "A";
                }
                if (cmLiquidado.Checked)
                {
                    liquidada = "L";
                }
                dataSet.Clear();
                // origem FichaFinanceira

                retorno = retorno + " select  top " + linhas.ToString() + " ";

                // RP comes from Essencia: R gives Rec and any other value Pag; the loop below
                // picks the totals a row feeds by these texts.
                retorno += " iif(Contas.Essencia = 'R', 'Rec', 'Pag') as RP, ";

                retorno += " Contas.Numero, ";
                retorno += " Contas.Especie, ";
                retorno += " iif(Contas.Situacao = 'A', 'Aberta', 'Liquidada') as Situacao, ";
                retorno += " Contas.Motivo, ";
                retorno += " Contas.Posicao, ";
                retorno += " Contas.Valor, ";
                // Style 103 in convert gives dd/mm/yyyy text, and coalesce turns a missing payment
                // date into an empty string.
                retorno += " convert(char(10), Contas.DataVencimento, 103) as DataVencimento, ";
                retorno += " coalesce(convert (char(10), Contas.DataPagamento, 103), '') as DataPagamento, ";
                retorno += " Contas.Carteira, ";
                retorno += " Contas.Natureza, ";
                retorno += " coalesce(Contas.Vendedor, '') as Vendedor, ";
                // Atraso counts days late: for an unpaid account, the days from due date to today
                // when above 0; for a paid one, the days from due date to payment when paid after
                // it; else 0. Due on the 1st and paid on the 11th gives 10; unpaid and due
                // tomorrow gives 0.
                retorno += " case ";
                retorno += "   when Contas.DataPagamento is null and datediff(DAY, Contas.DataVencimento, getdate()) > 0 then datediff(DAY, Contas.DataVencimento, getdate()) ";
                retorno += "   when Contas.DataPagamento is not null and ";
                retorno += "        datediff(DAY, Contas.DataVencimento, Contas.DataPagamento) > 0 and  ";
                retorno += "        Contas.DataPagamento > Contas.DataVencimento ";
                retorno += "        then datediff(DAY, Contas.DataVencimento, Contas.DataPagamento) ";
                retorno += "   else 0 ";
                retorno += "   end as Atraso, ";
                // Nota shows SeqNota only when it is above 0, and a blank otherwise.
                retorno += " case ";
                retorno += "   when Contas.SeqNota is null  then '' ";
                retorno += "   when Contas.SeqNota < 1  then '' ";
                retorno += "   when Contas.SeqNota > 0  then Contas.SeqNota ";
                retorno += "   else 0 ";
                retorno += "   end as Nota, ";
                retorno += "  coalesce(Contas.Texto, '') as Texto, ";
                retorno += "  coalesce(CatCredito.Limite, '') as Limite";
                // The three tables are joined in the where clause: the accounts of this code, the
                // record with that code, and its credit category, which supplies Limite.
                retorno += "  from Contas, Clifor, CatCredito ";
                // Single quotes in the code are doubled before it is placed inside the quoted
                // literal.
                retorno = retorno + " where Contas.Clifor = '" + CmId.Text.Trim().Replace("'", "''") + "' ";
                retorno = retorno + "   and (Contas.Situacao = '" + aberto + "' or Contas.Situacao = '" + liquidada + "') ";
                retorno += "   and Clifor.Codigo = Contas.Clifor ";
                retorno += "   and CatCredito.Codigo = Clifor.CatCredito ";
                retorno += " order by Contas.Numero ";

                // PesquisaDAL fills the dataset, and the rows are read below from its table named
                // Pesquisa.
                PesquisaDAL.Pesquisar(retorno, dataSet, null);
                // Columns are rebuilt on every search, in the same order as the subitems added in
                // the loop.
                cmFichaFinanceira.Columns.Clear();
                cmFichaFinanceira.Items.Clear();

                cmFichaFinanceira.Columns.Add("R/P", 40, HorizontalAlignment.Left);
                cmFichaFinanceira.Columns.Add("Id", 40, HorizontalAlignment.Right);
                cmFichaFinanceira.Columns.Add("Espécie", 60, HorizontalAlignment.Left);
                cmFichaFinanceira.Columns.Add("Sit.", 70, HorizontalAlignment.Left);
                cmFichaFinanceira.Columns.Add("Valor", 60, HorizontalAlignment.Right);
                cmFichaFinanceira.Columns.Add("Venc", 80, HorizontalAlignment.Left);
                cmFichaFinanceira.Columns.Add("Data Pag", 80, HorizontalAlignment.Left);
                cmFichaFinanceira.Columns.Add("Carteira", 50, HorizontalAlignment.Left);
                cmFichaFinanceira.Columns.Add("Nat.", 60, HorizontalAlignment.Left);
                cmFichaFinanceira.Columns.Add("Vendedor", 60, HorizontalAlignment.Left);
                cmFichaFinanceira.Columns.Add("Atraso", 50, HorizontalAlignment.Right);
                cmFichaFinanceira.Columns.Add("Id Nota", 70, HorizontalAlignment.Right);
                cmFichaFinanceira.Columns.Add("Texto", 350, HorizontalAlignment.Left);

                DataTable tabela = dataSet.Tables["Pesquisa"];
                for (int i = 0; i < tabela.Rows.Count; i++)
                {
                    DataRow linha = tabela.Rows[i];
                    // cor holds Rec or Pag and decides whether a row feeds the receivable or the
                    // payable totals.
                    string cor = linha["RP"]?.ToString() ?? "R";
                    var row1 = new ListViewItem(linha["RP"].ToString());
                    row1.SubItems.Add(linha["Numero"].ToString());
                    row1.SubItems.Add(linha["Especie"].ToString());
                    row1.SubItems.Add(linha["Situacao"].ToString());
                    row1.SubItems.Add(linha["Valor"].ToString());
                    row1.SubItems.Add(linha["DataVencimento"].ToString());
                    row1.SubItems.Add(linha["DataPagamento"].ToString());
                    row1.SubItems.Add(linha["Carteira"].ToString());
                    row1.SubItems.Add(linha["Natureza"].ToString());
                    row1.SubItems.Add(linha["Vendedor"].ToString());
                    row1.SubItems.Add(linha["Atraso"].ToString());
                    row1.SubItems.Add(linha["Nota"].ToString());
                    row1.SubItems.Add(linha["Texto"].ToString());
                    // Only rows shown as Aberta add to the open totals, and those with Atraso
                    // above 0 add to the overdue totals as well; an open receivable of 100 that is
                    // 5 days late raises both receberAberto and receberAtraso by 100.
                    situacao = linha["Situacao"]?.ToString() ?? "A";
                    atraso = decimal.Parse(linha["Atraso"].ToString());
                    if (cor.Equals("Rec"))
                    {
                        // Every row belongs to the same record and so to one credit category, so
                        // each receivable row sets the same limit; with no receivable rows limite
                        // stays 0.
                        limite = decimal.Parse(linha["Limite"].ToString());
                        if (situacao.Equals("Aberta"))
                        {
                            receberAberto += decimal.Parse(linha["Valor"].ToString());
                            if (atraso > 0)
                            {
                                receberAtraso += decimal.Parse(linha["Valor"].ToString());
                            }
                        }
                    }
                    else
                    {
                        if (situacao.Equals("Aberta"))
                        {
                            pagarAberto += decimal.Parse(linha["Valor"].ToString());
                            if (atraso > 0)
                            {
                                pagarAtraso += decimal.Parse(linha["Valor"].ToString());
                            }
                        }
                    }
                    cmFichaFinanceira.Items.Add(row1);

                }
                cmReceberAberto.Text = receberAberto.ToString();
                cmReceberAtraso.Text = receberAtraso.ToString();
                cmPagarAberto.Text = pagarAberto.ToString();
                cmPagarAtraso.Text = pagarAtraso.ToString();
                // Available credit is the limit minus open receivables, so a limit of 5000 with
                // 1200 open shows 3800; it goes negative when open receivables exceed the limit.
                cmLimiteDisponivel.Text = (limite - receberAberto).ToString();
            }
            catch (Exception erro)
            {
                MessageBox.Show(Name + " - " + "Falha na pesquisa da Ficha. \n" + erro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // The current account is read in its own try, so a failure in the query above does not
            // keep it from showing, and the other way round.
            try
            {
                ContaCorrente cc = new ContaCorrente();
                cc.IdClifor = CmId.Text.Trim();
                ContaCorrenteDAL.Ler(cc);
                CmRecebido.Text = cc.ValorRecebido.ToString("N2");
                CmRemetido.Text = cc.ValorRemetido.ToString("N2");
                // Saldo is received minus sent, and its absolute value is shown with a label for
                // the direction; 300 received and 500 sent show 200 under Saldo Remetido.
                cc.Saldo = cc.ValorRecebido - cc.ValorRemetido;
                CmSaldo.Text = Math.Abs(cc.Saldo).ToString("N2");
                CmSaldoTexto.Text = "Saldo Entrada";
                if (cc.Saldo < 0)
                {
                    CmSaldoTexto.Text = "Saldo Remetido";
                }
                CmVrAplicado.Text = cc.ValorAplicado.ToString("N2");
                // SaldoAAplicar is also shown as an absolute value, so its sign is not visible on
                // screen.
                CmSaldoAAplicar.Text = Math.Abs(cc.SaldoAAplicar).ToString("N2");
            }
            catch (Exception erro)
            {
                MessageBox.Show(Name + " - " + "Falha na pesquisa de conta corrente. \n" + erro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds the columns of the notes grid, whose names are the keys the cell handlers and the
        /// save loop read, and ends the assembly phase so edits are validated from then on.
        /// </summary>
        private void Montagem()
        {
            emMontagem = true;
            CmAnotacoes.Columns.Clear();
            // The column Names, not the header texts, are the keys that the cell handlers and the
            // save loops read; ValueType string keeps every cell value as text.
            CmAnotacoes.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Id", Name = "Numero", ValueType = typeof(string), Width = 60 });
            CmAnotacoes.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Data", Name = "Data", ValueType = typeof(string), Width = 90 });
            CmAnotacoes.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Observação", Name = "Observacao", ValueType = typeof(string), Width = 700 });
            emMontagem = false;
        }

        /// <summary>
        /// A click on a note cell starts editing it at once.
        /// </summary>
        private void CmAnotacoes_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the headers arrive with an index of -1 and are ignored, as are clicks
            // while the grid is being filled.
            if (emMontagem || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            // BeginEdit(true) opens the cell with its whole text selected.
            CmAnotacoes.BeginEdit(true);
        }

        private void Cm_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Lists the partner's invoice items, newest first, up to the row limit; without "com
        /// itens" only item 1 of each invoice is shown.
        /// </summary>
        private void MostragemExtrato()
        {
            // Same row-limit rule as the financial listing: a rejected box text is reset to 300
            // before it is parsed.
            if (!Util.ConsistirNum(CmLinhasExtrato.Text, 0, 1, 999999).Equals(""))
            {
                CmLinhasExtrato.Text = 300.ToString();
            }
            linhas = int.Parse(CmLinhasExtrato.Text);

            try
            {
                cmExtrato.Columns.Clear();
                cmExtrato.Items.Clear();
                cmExtrato.Columns.Add("Nota", 110, HorizontalAlignment.Left);
                cmExtrato.Columns.Add("Emissão", 80, HorizontalAlignment.Left);
                cmExtrato.Columns.Add("CPG", 80, HorizontalAlignment.Left);
                cmExtrato.Columns.Add("Vendedor", 60, HorizontalAlignment.Left);
                cmExtrato.Columns.Add("Item", 40, HorizontalAlignment.Right);
                cmExtrato.Columns.Add("Produto", 80, HorizontalAlignment.Left);
                cmExtrato.Columns.Add("Nome", 200, HorizontalAlignment.Left);
                cmExtrato.Columns.Add("Quant", 70, HorizontalAlignment.Right);
                cmExtrato.Columns.Add("Preço", 70, HorizontalAlignment.Right);
                cmExtrato.Columns.Add("Valor", 70, HorizontalAlignment.Right);
                cmExtrato.Columns.Add("Dest", 60, HorizontalAlignment.Left);
                cmExtrato.Columns.Add("Tipo", 60, HorizontalAlignment.Left);
                cmExtrato.Columns.Add("Pedido", 60, HorizontalAlignment.Right);
                cmExtrato.Columns.Add("Transportadora", 150, HorizontalAlignment.Left);

                // The date argument is 1900-01-01 and linhas is passed as the row limit; the rows
                // come from the returned dataset's table named Pesquisa.
                DataTable tabela = CliforDAL.LerExtratoMovimentacao(CmId.Text.Trim(), new DateTime(1900, 1, 1), linhas).Tables["Pesquisa"];
                for (int i = 0; i < tabela.Rows.Count; i++)
                {
                    DataRow linha = tabela.Rows[i];
                    // Filtering happens after the read, so with items hidden fewer rows than
                    // linhas may show; a limit of 300 filled by 100 invoices of 3 items each shows
                    // 100 rows.
                    if (!CmComItens.Checked && linha["Item"].ToString() != "1") continue;
                    // The first column names the invoice by joining Fato, Filial, Serie and Numero
                    // with spaces.
                    var row1 = new ListViewItem(linha["Fato"].ToString().Trim() + " " + linha["Filial"].ToString().Trim() + " " + linha["Serie"].ToString().Trim() + " " + linha["Numero"].ToString());
                    row1.SubItems.Add(linha["DataEmissaoEditada"].ToString());
                    row1.SubItems.Add(linha["CPG"].ToString().Trim());
                    row1.SubItems.Add(linha["Vendedor"].ToString());
                    row1.SubItems.Add(linha["Item"].ToString());
                    row1.SubItems.Add(linha["Produto"].ToString().Trim());
                    row1.SubItems.Add(linha["Nome"].ToString().Trim());
                    row1.SubItems.Add(linha["Quantidade"].ToString());
                    row1.SubItems.Add(linha["PrecoUnit"].ToString());
                    row1.SubItems.Add(linha["Valor"].ToString());
                    row1.SubItems.Add(linha["Destinacao"].ToString());
                    row1.SubItems.Add(linha["TipoNota"].ToString());
                    row1.SubItems.Add(linha["Pedido"].ToString());
                    row1.SubItems.Add(linha["Transportadora"].ToString());
                    cmExtrato.Items.Add(row1);
                }
            }
            catch (Exception erro)
            {
                MessageBox.Show(Name + " - " + "Falha na pesquisa da extrato de movimentação. \n" + erro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Lists the partner's orders with the checked statuses (A open, F closed), newest first,
        /// up to the row limit; without "com itens" only item 1 of each order is shown.
        /// </summary>
        private void MostragemPedido(object sender, EventArgs e)
        {
            // Same row-limit rule as the other listings, applied to CmLinhasPedidos.
            if (!Util.ConsistirNum(CmLinhasPedidos.Text, 0, 1, 999999).Equals(""))
            {
                CmLinhasPedidos.Text = 300.ToString();
            }
            linhas = int.Parse(CmLinhasPedidos.Text);

            try
            {
                CmPedidos.Columns.Clear();
                CmPedidos.Items.Clear();
                CmPedidos.Columns.Add("Pedido", 60, HorizontalAlignment.Right);
                CmPedidos.Columns.Add("Data", 80, HorizontalAlignment.Left);
                CmPedidos.Columns.Add("Status", 50, HorizontalAlignment.Left);
                CmPedidos.Columns.Add("Tipo", 70, HorizontalAlignment.Left);
                CmPedidos.Columns.Add("Filial", 80, HorizontalAlignment.Left);
                CmPedidos.Columns.Add("Vendedor", 80, HorizontalAlignment.Left);
                CmPedidos.Columns.Add("CPG", 80, HorizontalAlignment.Left);
                CmPedidos.Columns.Add("Valor Pedido", 80, HorizontalAlignment.Right);
                CmPedidos.Columns.Add("Item", 40, HorizontalAlignment.Right);
                CmPedidos.Columns.Add("Produto", 80, HorizontalAlignment.Left);
                CmPedidos.Columns.Add("Nome", 200, HorizontalAlignment.Left);
                CmPedidos.Columns.Add("Quant", 70, HorizontalAlignment.Right);
                CmPedidos.Columns.Add("Preço", 70, HorizontalAlignment.Right);
                CmPedidos.Columns.Add("Valor", 70, HorizontalAlignment.Right);

                // Orders are read with the same arguments as the movement listing: the code,
                // 1900-01-01 and the row limit.
                DataTable tabela = CliforDAL.LerExtratoPedidos(CmId.Text.Trim(), new DateTime(1900, 1, 1), linhas).Tables["Pesquisa"];
                for (int i = 0; i < tabela.Rows.Count; i++)
                {
                    DataRow linha = tabela.Rows[i];
                    string status = linha["Status"].ToString().Trim();
                    // A row passes only when its status is A with CmPedidosAbertos checked or F
                    // with CmPedidosFechados checked, so any other status is always left out, and
                    // with both boxes unchecked the list is empty.
                    if (!(CmPedidosAbertos.Checked && status == "A") && !(CmPedidosFechados.Checked && status == "F")) continue;
                    // The item filter comes after the status filter, and both apply to rows
                    // already read, so the shown count can be well below linhas.
                    if (!CmPedidosComItens.Checked && linha["Item"].ToString() != "1") continue;
                    var row1 = new ListViewItem(linha["Numero"].ToString());
                    // Data is parsed and shown as dd/MM/yyyy; text that does not parse throws into
                    // the catch below, and the rows added before it stay in the list.
                    row1.SubItems.Add(DateTime.Parse(linha["Data"].ToString()).ToString("dd/MM/yyyy"));
                    row1.SubItems.Add(status);
                    row1.SubItems.Add(linha["Tipo"].ToString());
                    row1.SubItems.Add(linha["Filial"].ToString().Trim());
                    row1.SubItems.Add(linha["Vendedor"].ToString().Trim());
                    row1.SubItems.Add(linha["CPG"].ToString().Trim());
                    row1.SubItems.Add(linha["ValorPedido"].ToString());
                    row1.SubItems.Add(linha["Item"].ToString());
                    row1.SubItems.Add(linha["Produto"].ToString().Trim());
                    row1.SubItems.Add(linha["Nome"].ToString().Trim());
                    row1.SubItems.Add(linha["Quantidade"].ToString());
                    row1.SubItems.Add(linha["PrecoUnit"].ToString());
                    row1.SubItems.Add(linha["Valor"].ToString());
                    CmPedidos.Items.Add(row1);
                }
            }
            catch (Exception erro)
            {
                MessageBox.Show(Name + " - " + "Falha na pesquisa de pedidos. \n" + erro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
