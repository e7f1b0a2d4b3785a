/*
 * Fills the display tabs of the Clifor form and answers its function menu. Menu and button
 * handlers open modal auxiliary dialogs or start lookups. The Mostragem methods take either the
 * CliFor passed in or the Id typed in TbId, read data through the Persistencia DAL classes or
 * through raw SQL run by PesquisaDAL.Pesquisar, and bind the results to ListView, DataGridView or
 * Syncfusion grids. The row limit field linhas and the loaded clifor object are form state shared
 * by these methods. Montagem and MontagemImagens must run before binding, because the grids depend
 * on the columns they add.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Modelo;
using Modelo.Cadastro;
using TortaVio._Util;
using Persistencia.Cadastro;
using System.Data;


namespace TortaVio.Cadastro
{
    public partial class FmClifor : Form
    {

        /// <summary>
        /// Dispatches on the exact text of the selected menu entry, and text that matches none of
        /// the entries does nothing. Each dialog is shown modally and disposed as soon as it
        /// closes, so nothing of it outlives the call. The error marker on TbId is cleared first,
        /// so a stale validation message is not left showing while another screen is open.
        /// </summary>
        private void cmFuncoes_SelectedIndexChanged(object sender, EventArgs e)
        {
            CmErro.SetError(TbId, "");

            string funcao = cmFuncoes.Text?.ToString() ?? "";
            if (funcao == "Perfis de Clifor")
            {
                FmCliforPerfis clifor = new FmCliforPerfis();
                clifor.ShowDialog();
                clifor.Dispose();
            }
            if (funcao == "Tipos de Contatos")
            {
                FmCliforContatosTipos contato = new FmCliforContatosTipos();
                contato.ShowDialog();
                contato.Dispose();
            }
            if (funcao == "Avaliações")
            {
                TortaVio.Comercial.FmAvaliacoes clifor = new TortaVio.Comercial.FmAvaliacoes();
                clifor.ShowDialog();
                clifor.Dispose();
            }
            if (funcao == "Consulta Cadastro")
            {
                // Runs the same lookup as CmPesquisarCnpj_Click, passing the CNPJ text and the
                // selected state value, each replaced by an empty string when null.
                AbreTelaConsultaCNPJ(CmCNPJ.Text ?? "", CmEstado.SelectedValue?.ToString() ?? "");
            }
            if (funcao == "Crédito")
            {
                FmCliforCredito credito = new FmCliforCredito();
                credito.ShowDialog();
                credito.Dispose();
            }
            if (funcao == "Imagens")
            {
                FmCliforImagens imagens = new FmCliforImagens();
                imagens.ShowDialog();
                imagens.Dispose();
            }
            if (funcao == "Tipos de Secundário")
            {
                FmCliforSecundarioTipos secundarioTipos = new FmCliforSecundarioTipos();
                secundarioTipos.ShowDialog();
                secundarioTipos.Dispose();
            }

        }

        private void cmPesquisarFichaFinanceira_Click(object sender, EventArgs e)
        {
            // Loads the financial sheet and then the advances. Both are reads keyed on the Id in
            // TbId, and each reports its own failure without stopping the other.
            MostragemFicha();
            MostraAdiantamentos();
        }

        private void cmPesquisarExtrato_Click(object sender, EventArgs e)
        {
            MostragemExtrato();
        }

        private void cmUltimaCompra_ValueChanged(object sender, EventArgs e)
        {
            // Switches the picker to a day/month/year display as soon as a value is set, whatever
            // custom format it carried before.
            cmUltimaCompra.CustomFormat = "dd/MM/yyyy";
        }

        private void cmHabilitacaoData_ValueChanged(object sender, EventArgs e)
        {
            // Same switch to day/month/year as the last-purchase picker, applied to the licence
            // date.
            cmHabilitacaoData.CustomFormat = "dd/MM/yyyy";
        }

        private void EvPularCamposDataDateTimePicker(object sender, EventArgs e)
        {
            // Shared handler for date pickers. The field-skipping behaviour lives entirely in
            // UtilTortaVio.
            UtilTortaVio.HabilitaPularCamposDataDateTimePicker();
        }

        private void CmPesquisarCnpj_Click(object sender, EventArgs e)
        {
            AbreTelaConsultaCNPJ(CmCNPJ.Text ?? "", CmEstado.SelectedValue?.ToString() ?? "");
        }
        /// <summary>
        /// Attaching a DataError handler, even an empty one, stops the DataGridView from showing
        /// its default error dialog, so cell conversion errors in the image grid raise no message.
        /// </summary>
        private void CmImagens_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }




        /// <summary>
        /// Rebuilds the secondary-address list from scratch on every call. Columns and items are
        /// cleared before the thirteen columns are added, so repeated calls do not stack columns.
        /// One row is added per entry of clifor.Enderecos, with subitems in the same order as the
        /// columns.
        /// </summary>
        private void MostragemEnderecos(CliFor clifor)
        {
            try
            {

                CmSecundarios.Columns.Clear();
                CmSecundarios.Items.Clear();
                CmSecundarios.Columns.Add("Id", 60, HorizontalAlignment.Left);
                CmSecundarios.Columns.Add("Nome", 220, HorizontalAlignment.Left);
                CmSecundarios.Columns.Add("CNPJ", 100, HorizontalAlignment.Left);
                CmSecundarios.Columns.Add("Tipo", 70, HorizontalAlignment.Left);
                CmSecundarios.Columns.Add("Classe", 70, HorizontalAlignment.Left);
                CmSecundarios.Columns.Add("Endereço", 250, HorizontalAlignment.Left);
                CmSecundarios.Columns.Add("Cidade", 100, HorizontalAlignment.Left);
                CmSecundarios.Columns.Add("CEP", 60, HorizontalAlignment.Left);
                CmSecundarios.Columns.Add("Estado", 40, HorizontalAlignment.Left);
                CmSecundarios.Columns.Add("Contato", 100, HorizontalAlignment.Left);
                CmSecundarios.Columns.Add("Telefone", 70, HorizontalAlignment.Left);
                CmSecundarios.Columns.Add("Celular", 70, HorizontalAlignment.Left);
                CmSecundarios.Columns.Add("EMail", 100, HorizontalAlignment.Left);

                foreach (var secundario in clifor.Enderecos)
                {
                    ListViewItem register = new ListViewItem(secundario.Id);
                    register.SubItems.Add(secundario.Nome);
                    register.SubItems.Add(secundario.CNPJ);
                    register.SubItems.Add(secundario.TipoNome);
                    register.SubItems.Add(secundario.ClasseNome);
                    // Joins street, number, complement and district with single spaces. Trim is
                    // called on the string parts, so a null part throws, and the catch reports it
                    // while keeping the rows already added. Example: 'Rua A ', 12, '' and 'Centro'
                    // give 'Rua A 12  Centro'.
                    register.SubItems.Add(secundario.Logradouro.Trim() + " " + secundario.Numero.ToString() + " " + secundario.Complemento.Trim() + " " + secundario.Bairro.Trim());
                    register.SubItems.Add(secundario.Cidade);
                    register.SubItems.Add(secundario.CEP);
                    register.SubItems.Add(secundario.Estado);
                    register.SubItems.Add(secundario.Contato);
                    register.SubItems.Add(secundario.TelefonePrincipal);
                    register.SubItems.Add(secundario.TelefoneWhatsApp);
                    register.SubItems.Add(secundario.EMail);
                    CmSecundarios.Items.Add(register);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na mostragem de endereços. \n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Uses the same rebuild pattern as MostragemEnderecos. Each row shows the note Numero, the
        /// date as dd/MM/yyyy and the trimmed text. The text column is 6000 pixels wide, so long
        /// notes extend sideways instead of being cut at a narrow column edge.
        /// </summary>
        private void MostragemAnotacoes(CliFor clifor)
        {
            try
            {
                CmAnotacoes.Columns.Clear();
                CmAnotacoes.Items.Clear();
                CmAnotacoes.Columns.Add("Id", 60, HorizontalAlignment.Left);
                CmAnotacoes.Columns.Add("Data", 80, HorizontalAlignment.Left);
                CmAnotacoes.Columns.Add("Texto", 6000, HorizontalAlignment.Left);
                foreach (CliForAnotacao anotacao in clifor.Anotacoes)
                {
                    ListViewItem register = new ListViewItem(anotacao.Numero.ToString());
                    register.SubItems.Add(anotacao.Data.ToString("dd/MM/yyyy"));
                    register.SubItems.Add(anotacao.Observacao.Trim());
                    CmAnotacoes.Items.Add(register);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na mostragem de Anotações. \n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clears and rebuilds the contact list with one row per clifor.Contatos entry. Every field
        /// is trimmed, so a null field raises an exception that the catch turns into a message,
        /// with the earlier rows already in the list.
        /// </summary>
        private void MostragemContatos(CliFor clifor)
        {
            try
            {
                CmContatosLista.Columns.Clear();
                CmContatosLista.Items.Clear();
                CmContatosLista.Columns.Add("Código", 60, HorizontalAlignment.Left);
                CmContatosLista.Columns.Add("Nome", 180, HorizontalAlignment.Left);
                CmContatosLista.Columns.Add("Telefone", 100, HorizontalAlignment.Left);
                CmContatosLista.Columns.Add("Tipo", 50, HorizontalAlignment.Left);
                CmContatosLista.Columns.Add("EMail", 120, HorizontalAlignment.Left);
                CmContatosLista.Columns.Add("Cargo", 120, HorizontalAlignment.Left);
                CmContatosLista.Columns.Add("Texto", 720, HorizontalAlignment.Left);

                foreach (CliForContato contato in clifor.Contatos)
                {
                    ListViewItem register = new ListViewItem(contato.Codigo.Trim());
                    register.SubItems.Add(contato.Nome.Trim());
                    register.SubItems.Add(contato.Telefone.Trim());
                    register.SubItems.Add(contato.Tipo.Trim());
                    register.SubItems.Add(contato.EMail.Trim());
                    register.SubItems.Add(contato.Cargo.Trim());
                    register.SubItems.Add(contato.Texto.Trim());
                    CmContatosLista.Items.Add(register);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na mostragem de contatos. " + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds the financial summary for the Clifor whose Id is in TbId. The first block selects
        /// up to linhas account numbers, loads each Conta through ContaDAL and binds them to
        /// GrFinanceiro. It then derives receivable and payable totals, delays and available
        /// credit. The second block reads the current-account balances. Each block has its own
        /// try/catch, so a failure in the first still lets the balances load.
        /// </summary>
        private void MostragemFicha()
        {
            // When ConsistirNum returns any message, the typed limit is replaced by 300. int.Parse
            // below therefore sees either the accepted text or 300, and the result goes to the
            // shared field linhas.
            if (!Modelo._Util.Util.ConsistirNum(CmLinhasFicha.Text, 0, 1, 999999).Equals(""))
            {
                CmLinhasFicha.Text = 300.ToString();
            }
            linhas = int.Parse(CmLinhasFicha.Text);

            string scriptSql = "";

            DataSet DsMovimentacoes = new DataSet();

            try
            {
                // Each checkbox adds one status to the filter, and an unchecked box leaves the
                // placeholder 'X' in its place. With only Aberto checked, the condition reads
                // Situacao = 'A' or Situacao = 'X'.
                string Aberto = "X";
                string Liquidado = "X";

                if (cmAberto.Checked)
                {
                    Aberto = "A";
                }
                if (cmLiquidado.Checked)
                {
                    Liquidado = "L";
                }
                DsMovimentacoes.Clear();

                scriptSql = scriptSql + " select  top " + linhas.ToString();
                scriptSql = scriptSql + " Contas.Numero ";
                scriptSql = scriptSql + "  from Contas ";
                // Quotes in the Id are doubled so the value stays inside the SQL string literal.
                scriptSql = scriptSql + " where Contas.Clifor = '" + TbId.Text.Trim().Replace("'", "''") + "' ";
                scriptSql = scriptSql + "   and (Contas.Situacao = '" + Aberto + "' or Contas.Situacao = '" + Liquidado + "') ";
                scriptSql = scriptSql + " order by Contas.Numero ";

                // Only account numbers are selected here, and the full records come from
                // ContaDAL.Ler below. The return of Pesquisar is discarded, and the rows are read
                // from the table named 'Pesquisa'.
                _ = PesquisaDAL.Pesquisar(scriptSql, DsMovimentacoes, null);


                DataTable TableMovimentacoes = DsMovimentacoes.Tables["Pesquisa"];

                IList<Modelo.Financeiro.Conta> Contas = new List<Modelo.Financeiro.Conta>();

                for (int Ind = 0; Ind < TableMovimentacoes.Rows.Count; Ind++)
                {

                    DataRow Linhas;
                    Linhas = TableMovimentacoes.Rows[Ind];

                    int Numero = int.Parse(Linhas["Numero"]?.ToString() ?? "0");

                    Modelo.Financeiro.Conta Conta = new Modelo.Financeiro.Conta();
                    Conta.Numero = Numero;

                    // Each number is set on a fresh Conta, which ContaDAL.Ler fills. Accounts for
                    // which it returns a non-empty message are left out of the grid and out of
                    // every total below.
                    string Ret = Persistencia.Financeiro.ContaDAL.Ler(Conta);

                    if (Ret == "")
                    {
                        Contas.Add(Conta);
                    }

                }

                // The grid is bound before the totals are computed. Its columns are the ones added
                // in Montagem.
                GrFinanceiro.DataSource = Contas;

                decimal ValorAberto = 0;
                decimal ValorAtraso = 0;

                decimal PagarValorAberto = 0;
                decimal PagarValorAtraso = 0;

                int QtdDias = 0;
                int AtrasoMedio = 0;
                int MaiorAtraso = 0;

                decimal LimiteDisponivel = 0;

                // A single pass over the loaded accounts. Essencia 'R' entries feed the receivable
                // totals and delay statistics, and 'P' entries feed only the payable totals. Any
                // other Essencia appears in the grid but is counted nowhere.
                foreach (Modelo.Financeiro.Conta mv in Contas)
                {

                    if (mv.Essencia == "R") //A RECEBER
                    {

                        // QtdDias counts every receivable, open or settled, late or not. It is the
                        // divisor of the average delay below.
                        QtdDias++;

                        if (mv.Situacao == "A")
                        {

                            ValorAberto = ValorAberto + mv.Valor;

                            // An entry is late when its due date is before today, so one due today
                            // is open but not late. Its delay is today minus the due date: due on
                            // the 1st with today the 11th gives 10 days. The day count is also
                            // checked against MaiorAtraso.
                            if (mv.DataVencimento.Date < DateTime.Now.Date)
                            {
                                ValorAtraso += mv.Valor;
                                TimeSpan ts = DateTime.Now.Date.Subtract(mv.DataVencimento);
                                int dias = (int)ts.TotalDays;

                                if (dias > MaiorAtraso)
                                {
                                    MaiorAtraso = dias;
                                }

                                AtrasoMedio += dias;
                            }

                        }

                        // A settled receivable counts toward the delay only when Motivo is 'P' and
                        // the payment date is after the due date. The days between the two dates
                        // are added to the sum and can raise MaiorAtraso. Other settled
                        // receivables still add to QtdDias but add nothing to the sum.
                        if (mv.Situacao != "A")
                        {
                            if (mv.Motivo == "P")
                            {
                                if (mv.DataPagamento.Date > mv.DataVencimento)
                                {
                                    TimeSpan ts = mv.DataPagamento.Subtract(mv.DataVencimento);
                                    int dias = (int)ts.TotalDays;

                                    if (dias > MaiorAtraso)
                                    {
                                        MaiorAtraso = dias;
                                    }

                                    AtrasoMedio += dias;
                                }
                            }
                        }
                    }



                    if (mv.Essencia == "P") //A PAGAR
                    {

                        if (mv.Situacao == "A")
                        {
                            // Open payables add to the payable total, and those whose due date is
                            // before today also add to the payable overdue total. No delay days
                            // are tracked for payables.
                            PagarValorAberto = PagarValorAberto + mv.Valor;

                            if (mv.DataVencimento.Date < DateTime.Now.Date)
                            {
                                PagarValorAtraso += mv.Valor;
                            }
                        }
                    }

                }

                // The totals are written with the default decimal ToString, not a fixed N2 format
                // like the current-account fields below.
                TbReceberAberto.Text = ValorAberto.ToString();
                TbReceberAtraso.Text = ValorAtraso.ToString();
                TbPagarAberto.Text = PagarValorAberto.ToString();
                TbPagarAtraso.Text = PagarValorAtraso.ToString();

                TbAtrasoMedioFinanceiro.Text = 0.ToString();

                // The average is the sum of delay days divided by the count of all receivables,
                // using integer division. Example: three receivables, one open 10 days late, one
                // paid 20 days late and one on time, give 30 / 3 = 10. A sum of 31 still shows 10.
                // With no receivables, the field keeps the 0 set just above.
                if (QtdDias != 0)
                {
                    TbAtrasoMedioFinanceiro.Text = (AtrasoMedio / QtdDias).ToString("N0");
                }

                TbMorAtrasoFinanceiro.Text = MaiorAtraso.ToString();

                // Available credit is the limit of the Clifor's credit category minus the open
                // receivable value. Example: a limit of 5000 with 1200 open gives 3800, and the
                // result goes negative once the open value passes the limit. If the category
                // cannot be read, the field shows 0. The category code comes from the form's
                // clifor field, not from TbId, so the two must describe the same Clifor.
                Modelo.Cadastro.CatCredito catCredito = new Modelo.Cadastro.CatCredito();
                catCredito.Codigo = clifor.CodCatCredito;
                string retorno = Persistencia.Cadastro.CatCreditoDAL.Ler(catCredito);

                if (retorno == "")
                {
                    LimiteDisponivel = catCredito.Limite - ValorAberto;
                }

                TbLimiteDisponivel.Text = LimiteDisponivel.ToString();

            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na pesquisa da Ficha. \n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


            // A separate read of the current account for the Id in TbId. The return of
            // ContaCorrenteDAL.Ler is not checked, and the fields are filled from the object
            // either way.
            try
            {
                Modelo.Financeiro.ContaCorrente contaCorrente = new Modelo.Financeiro.ContaCorrente();

                contaCorrente.IdClifor = TbId.Text.Trim();

                _ = Persistencia.Financeiro.ContaCorrenteDAL.Ler(contaCorrente);

                TbRecebido.Text = contaCorrente.ValorRecebido.ToString("N2");
                TbRemetido.Text = contaCorrente.ValorRemetido.ToString("N2");

                // The balance is set here as received minus remitted. Only its magnitude is shown,
                // and the label carries the sign. Example: received 100 and remitted 250 give
                // -150, shown as 150.00 under 'Saldo Remetido'. A zero or positive balance keeps
                // 'Saldo Entrada'.
                contaCorrente.Saldo = contaCorrente.ValorRecebido - contaCorrente.ValorRemetido;


                TbSaldo.Text = Math.Abs(contaCorrente.Saldo).ToString("N2");
                CmSaldoTexto.Text = "Saldo Entrada";

                if (contaCorrente.Saldo < 0)
                {
                    CmSaldoTexto.Text = "Saldo Remetido";
                }

                TbVrAplicado.Text = contaCorrente.ValorAplicado.ToString("N2");
                // SaldoAAplicar is also shown as an absolute value, with two decimals.
                TbSaldoAAplicar.Text = Math.Abs(contaCorrente.SaldoAAplicar).ToString("N2");
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na pesquisa de conta corrente. \n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Lists the outgoing and incoming notes of the Clifor in TbId, newest first, and binds the
        /// raw query table to GridExtrato. The limit of linhas counts result rows, so when items
        /// are included it counts note items rather than notes.
        /// </summary>
        private void MostragemExtrato()
        {
            // Same limit check as MostragemFicha. The shared field linhas is overwritten with this
            // tab's value.
            if (!Modelo._Util.Util.ConsistirNum(CmLinhasExtrato.Text, 0, 1, 999999).Equals(""))
            {
                CmLinhasExtrato.Text = 300.ToString();
            }
            linhas = int.Parse(CmLinhasExtrato.Text);

            DataSet DsMovimentacoes = new DataSet();

            DsMovimentacoes.Clear();
            string ScriptSql = "";

            //Movimentação de Notas

            try
            {

                ScriptSql = ScriptSql + " select top " + linhas.ToString() + " ";
                ScriptSql += "       MV.Seq, ";
                // Builds a readable note label from fact, branch, series and number, each trimmed
                // and separated by spaces. STR turns the number into right-aligned text, and TRIM
                // then removes the padding.
                ScriptSql += "       (RTRIM(MV.Fato) + ' ' + RTRIM(MV.Filial) +  ' ' + RTRIM(MV.Serie) + ' ' + TRIM(STR(MV.Numero))) as Fato, ";
                ScriptSql += "       MV.DataEmissao as DataEmissao, ";
                // Shows the payment-term name when a CPG row matches the code, otherwise the code
                // itself.
                ScriptSql += "       coalesce((select CPG.Nome from CPG (ReadUncommitted) where CPG.Codigo = MV.CPG), MV.CPG) as CPG, ";
                ScriptSql += "       coalesce(MVClifor.Vendedor, '') as Vendedor, ";
                ScriptSql += "       MVItens.Item, ";
                ScriptSql += "       MVItens.Produto, ";
                ScriptSql += "       MVItens.Nome, ";
                // Quantity and unit price are converted to four decimals to match the N4 columns
                // of GridExtrato.
                ScriptSql += "       convert(decimal(12,4), MVItens.Quantidade) as Quantidade, ";
                ScriptSql += "       convert(decimal(12,4), MVItens.PrecoUnit) as PrecoUnit, ";
                ScriptSql += "       MVItens.Valor, ";
                ScriptSql += "       MVItens.PedidoItem, ";
                ScriptSql += "       case ";
                ScriptSql += "           when MV.Status = 'N' then '' ";
                ScriptSql += "           else 'Cancel.' ";
                ScriptSql += "       end as Status, ";
                ScriptSql += "       case ";
                ScriptSql += "           when MV.Destinacao = 'I' then 'Indust. ' ";
                ScriptSql += "           when MV.Destinacao = 'C' then 'Consumo. ' ";
                ScriptSql += "           else 'Revenda' ";
                ScriptSql += "       end as Destinacao, ";
                ScriptSql += "       case ";
                ScriptSql += "           when MV.TipoNota = 'N' then 'Normal' ";
                ScriptSql += "           when MV.TipoNota = 'S' then 'Simb.' ";
                ScriptSql += "           when MV.TipoNota = 'R' then 'Remessa' ";
                ScriptSql += "           else ' ' ";
                ScriptSql += "       end as TipoNota, ";
                ScriptSql += "       coalesce(MVTransportadoras.Nome, ' ') as Transportadora, ";
                // Finds the order number through the item's PedidoItem link. The subquery yields
                // NULL when no order item matches.
                ScriptSql += "       (select top 1 coalesce(Pedidos.Numero, 0) ";
                ScriptSql += "          from Pedidos (ReadUncommitted), PedidosItens (ReadUncommitted) ";
                ScriptSql += "         where PedidosItens.Seq = MVItens.PedidoItem ";
                ScriptSql += "           and  Pedidos.Numero = PedidosItens.Pedido) as Pedido, ";
                ScriptSql += "       MVItens.Desconto as Desconto ";
                ScriptSql += "  from MV (ReadUncommitted) ";
                ScriptSql += "       inner join MVItens (ReadUncommitted) ";
                ScriptSql += "          on MVItens.SeqNota = MV.Seq ";
                // With 'com itens' unchecked, the join keeps only item 1, giving one row per note;
                // with it checked, each item is its own row. The condition sits in the ON clause
                // of an inner join, so a note without an item 1 drops out entirely.
                if (!CmComItens.Checked) ScriptSql += " and MVItens.Item = 1 ";
                ScriptSql += "       left join MVClifor (ReadUncommitted) on MVClifor.SeqNota = MV.Seq ";
                ScriptSql += "       left join MVTransportadoras (ReadUncommitted) on MVTransportadoras.SeqNota = MV.Seq ";
                // The Clifor filter is on the left-joined MVClifor table, so notes without an
                // MVClifor row never appear.
                ScriptSql = ScriptSql + " where MVClifor.Clifor = '" + TbId.Text.Trim().Replace("'", "''") + "' ";
                ScriptSql += "   and(MV.Fato in ('SAI', 'ENT')) ";
                ScriptSql += "   and MV.Status = 'N' ";
                ScriptSql += " order by  MV.DataEmissao DESC, MVItens.Seq ASC ";

                _ = PesquisaDAL.Pesquisar(ScriptSql, DsMovimentacoes, null);

                DataTable TableMovimentacoes = DsMovimentacoes.Tables["Pesquisa"];
                // Clearing DataSource first removes the previous binding before the new table is
                // set.
                GridExtrato.DataSource = null;
                GridExtrato.DataSource = TableMovimentacoes;


            }

            catch (Exception ex)
            {
                MessageBox.Show(Name + "- Falha na pesquisa da extrato de movimentação. \n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Lists the orders of the Clifor in TbId with their items, filtered by the open and closed
        /// checkboxes. The nullable sender and event arguments let the method serve as an event
        /// handler and also be called directly. When neither box is checked, nothing is queried and
        /// GridPedidos keeps what it showed before.
        /// </summary>
        private void MostragemPedido(object? sender, EventArgs? e)
        {
            if (!Modelo._Util.Util.ConsistirNum(CmLinhasPedidos.Text, 0, 1, 999999).Equals(""))
            {
                CmLinhasPedidos.Text = 300.ToString();
            }
            linhas = int.Parse(CmLinhasPedidos.Text);

            if (CmPedidosAbertos.Checked == false && CmPedidosFechados.Checked == false)
            {
                // Nada a fazer
            }
            else
            {
                // '.' stands in for an unchecked status, so the IN list always has two entries.
                // With only Abertos checked, it reads Status in ('A', '.'). Cancelled orders ('C')
                // are never selected by this filter.
                string Aberto = ".";
                string Fechado = ".";

                if (CmPedidosAbertos.Checked) Aberto = "A";
                if (CmPedidosFechados.Checked) Fechado = "F";


                DataSet DsPedidos = new DataSet();

                DsPedidos.Clear();
                string ScriptSql = "";

                // Movimentação de Pedidos

                try
                {

                    ScriptSql = ScriptSql + " select  top " + linhas.ToString() + " ";
                    ScriptSql += "  Trim(str(Pedidos.Numero)) as Numero,   ";
                    ScriptSql += "  Pedidos.Fato,   ";
                    ScriptSql += "  (select Filiais.Nome from Filiais (ReadUncommitted) where Filiais.Codigo = Pedidos.Filial) as Filial, ";
                    ScriptSql += "  (select Vendedores.Nome from Vendedores (ReadUncommitted) where Vendedores.Codigo = PedidosClifor.Vendedor) as Vendedor, ";
                    ScriptSql += "  Pedidos.NumeroInterno,   ";
                    ScriptSql += "  case   ";
                    ScriptSql += "    when Pedidos.Tipo = 'N' then 'Normal'   ";
                    ScriptSql += "    when Pedidos.Tipo = 'C' then 'Orçamento'   ";
                    ScriptSql += "    when Pedidos.Tipo = 'B' then 'BackOrder'   ";
                    ScriptSql += "    else Pedidos.Tipo   ";
                    ScriptSql += "  end as Tipo,   ";
                    ScriptSql += "  Pedidos.Data as Data,  ";
                    ScriptSql += "  case   ";
                    ScriptSql += "    when Pedidos.Status = 'A' then 'Aberto'   ";
                    ScriptSql += "    when Pedidos.Status = 'F' then 'Fechado'   ";
                    ScriptSql += "    when Pedidos.Status = 'C' then 'Cancelado'   ";
                    ScriptSql += "    else Pedidos.Status   ";
                    ScriptSql += "  end as Status,   ";
                    ScriptSql += "  coalesce((select CPG.Nome from CPG (ReadUncommitted) where CPG.Codigo = Pedidos.CPG), Pedidos.CPG) as CPG, ";
                    ScriptSql += "  Pedidos.Valor,   ";
                    ScriptSql += "  case   ";
                    ScriptSql += "    when Pedidos.Liberacao = 'S' then 'Sim'   ";
                    ScriptSql += "    when Pedidos.Liberacao = 'N' then 'Não'   ";
                    ScriptSql += "    else Pedidos.Liberacao   ";
                    ScriptSql += "  end as 'Liberacao',   ";
                    ScriptSql += "  PedidosItens.Item,  ";
                    ScriptSql += "  PedidosItens.Produto,  ";
                    ScriptSql += "  PedidosItens.Nome,  ";
                    // Quantity is the ordered amount minus the cancelled amount: 10 ordered and 3
                    // cancelled shows 7.00.
                    ScriptSql += "  cast((PedidosItens.QPedida - PedidosItens.QCancelada) as decimal(14,2)) as Quantidade,  ";
                    ScriptSql += "  PedidosItens.Unidade,  ";
                    ScriptSql += "  cast(PedidosItens.PrecoUnit as decimal(12,4)) as PrecoUnit,  ";
                    ScriptSql += "  cast(PedidosItens.Valor as decimal(10,2)) as ValorItem,  ";
                    ScriptSql += "  Pedidos.NumeroExterno,   ";
                    // Nota is the sequence of the note that billed the item, or 0 when no note
                    // item points to this order item.
                    ScriptSql += "  coalesce(MV.Seq, 0) as Nota,   ";
                    ScriptSql += "  RTRIM(Pedidos.Observacao) as 'Observacao'   ";
                    // Orders, their Clifor rows and their items are joined through the WHERE
                    // clause, while the LEFT JOINs attach only to PedidosItens. Items without a
                    // note therefore still appear. An order item billed by several note items
                    // appears once per note item.
                    ScriptSql += " from Pedidos (ReadUncommitted), PedidosClifor(ReadUncommitted), PedidosItens(ReadUncommitted)  ";
                    ScriptSql += "       left join MVItens(ReadUncommitted) on MVItens.PedidoItem = PedidosItens.Seq ";
                    ScriptSql += "                 left join  MV ";
                    ScriptSql += "                        on MV.Seq = MVItens.SeqNota ";
                    ScriptSql = ScriptSql + " where PedidosClifor.Clifor = '" + TbId.Text.Trim().Replace("'", "''") + "' ";
                    ScriptSql += "   and Pedidos.Fato in ('SAI', 'ENT') ";
                    ScriptSql = ScriptSql + "   and Pedidos.Status in ('" + Aberto.Trim() + "', '" + Fechado.Trim() + "') ";
                    ScriptSql += "   and Pedidos.Numero       = PedidosClifor.Pedido ";
                    ScriptSql += "   and PedidosItens.Pedido  = PedidosClifor.Pedido ";
                    // Same one-row-per-record option as the statement: when unchecked, only item 1
                    // of each order is kept.
                    if (!CmPedidosComItens.Checked) ScriptSql += " and PedidosItens.Item = 1 ";
                    ScriptSql += " order by  Pedidos.Numero DESC, PedidosItens.Item ASC ";
                    _ = PesquisaDAL.Pesquisar(ScriptSql, DsPedidos, null);

                    DataTable TablePedidos = DsPedidos.Tables["Pesquisa"];
                    GridPedidos.DataSource = null;
                    GridPedidos.DataSource = TablePedidos;

                    DsPedidos.Dispose();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Name + "- Falha na pesquisa da pedidos. \n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Fills the image grid from the form's clifor field, one row per entry in clifor.Imagens.
        /// Cells are addressed by the column names created in MontagemImagens, so that method must
        /// run first. There is no try/catch here, so any exception propagates to the caller.
        /// </summary>
        private void MostraImagens()
        {
            CmImagens.Rows.Clear();

            // Rows are cleared and then allocated all at once, so row i corresponds to
            // clifor.Imagens[i].
            CmImagens.RowCount = clifor.Imagens.Count;

            for (int i = 0; i < clifor.Imagens.Count; i++)
            {
                CmImagens.Rows[i].Cells["ImagemId"].Value = clifor.Imagens[i].Imagem.Id.ToString();

                CmImagens.Rows[i].Cells["ImagemNome"].Value = clifor.Imagens[i].Imagem.Nome.Trim();

                // For each row, the stored image is read again by Id and rendered to a 200 by 150
                // thumbnail that goes into the grid cell. Each iteration also loads the thumbnail
                // into the CmImagem picture box, so after the loop it shows the last image.
                Modelo.Configuracao.Imagem imagem = new Modelo.Configuracao.Imagem();
                imagem.Id = int.Parse(clifor.Imagens[i].Imagem.Id.ToString());

                string ret = Persistencia.Cofiguracao.ImagemDAL.Ler(imagem);

                var miniatura = imagem.RenderizaMiniatura(200, 150);
                UtilTortaVio.CarregaImagemPictureBox(CmImagem, miniatura, null, PictureBoxSizeMode.StretchImage);
                CmImagens.Rows[i].Cells["ImagemImagem"].Value = miniatura;


            }
        }

        /// <summary>
        /// Builds the columns of the financial, statement, order and advance grids, which the
        /// designer leaves without columns (AutoGenerateColumns is off). MappingName follows the
        /// bound Conta, CaixaLancamento and ContaCorrentePainel properties and the columns of the
        /// MostragemExtrato and MostragemPedido queries.
        /// </summary>
        private void Montagem()
        {
            // Grid Financeiro
            GrFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Numero", HeaderText = "Id", Width = 70, AllowEditing = false, Format = "N0" });
            GrFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "EssenciaNome", HeaderText = "R/P", Width = 80, AllowEditing = false });
            GrFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "SituacaoNome", HeaderText = "Situação", Width = 80, AllowEditing = false });
            GrFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "MotivoNome", HeaderText = "Motivo", Width = 80, AllowEditing = false });
            GrFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 90, AllowEditing = false, Format = "N2" });
            GrFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridDateTimeColumn() { MappingName = "DataVencimento", HeaderText = "Vencimento", Width = 90, AllowEditing = false });
            GrFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridDateTimeColumn() { MappingName = "DataPagamento", HeaderText = "Pagamento", Width = 90, AllowEditing = false });
            GrFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodCarteira", HeaderText = "Carteira", Width = 70, AllowEditing = false });
            GrFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "NomeVendedor", HeaderText = "Vendedor", Width = 120, AllowEditing = false });
            GrFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Nota", HeaderText = "Nota", Width = 80, AllowEditing = false });
            GrFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Texto", HeaderText = "Texto", Width = 250, AllowEditing = false });

            // Grid Extrato
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Seq", HeaderText = "Id", Width = 60, AllowEditing = false, Format = "N0" });
            // Fato here is the composed note label built by the statement query, not the raw fact
            // code.
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Fato", HeaderText = "Nota", Width = 120, AllowEditing = false });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridDateTimeColumn() { MappingName = "DataEmissao", HeaderText = "Emissão", Width = 90, AllowEditing = false });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CPG", HeaderText = "CPG", Width = 100, AllowEditing = false });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Vendedor", HeaderText = "Vendedor", Width = 80, AllowEditing = false });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Item", HeaderText = "Item", Width = 40, AllowEditing = false, Format = "N0" });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Produto", HeaderText = "Produto", Width = 90, AllowEditing = false });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Nome", HeaderText = "Nome", Width = 250, AllowEditing = false });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Quantidade", HeaderText = "Quantidade", Width = 80, AllowEditing = false, Format = "N4" });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "PrecoUnit", HeaderText = "Preço", Width = 80, AllowEditing = false, Format = "N4" });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 80, AllowEditing = false, Format = "N2" });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Desconto", HeaderText = "Desconto", Width = 70, AllowEditing = false, Format = "N2" });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Status", HeaderText = "Status", Width = 60, AllowEditing = false });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Destinacao", HeaderText = "Dest", Width = 70, AllowEditing = false });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "TipoNota", HeaderText = "Tipo", Width = 60, AllowEditing = false });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Pedido", HeaderText = "Pedido", Width = 60, AllowEditing = false });
            GridExtrato.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Transportadora", HeaderText = "Transportadora", Width = 150, AllowEditing = false });

            // Grid Pedidos
            GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Numero", HeaderText = "Pedido", Width = 60, AllowEditing = false });
            // Numero is a text column because the order query returns the number already converted
            // with Trim(str(...)).
            GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Fato", HeaderText = "Fato", Width = 40, AllowEditing = false });
            GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Filial", HeaderText = "Filial", Width = 100, AllowEditing = false });
            GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Vendedor", HeaderText = "Vendedor", Width = 100, AllowEditing = false });
            GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "NumeroInterno", HeaderText = "Nº Interno", Width = 70, AllowEditing = false });
            GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Tipo", HeaderText = "Tipo", Width = 70, AllowEditing = false });
            GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridDateTimeColumn() { MappingName = "Data", HeaderText = "Data", Width = 90, AllowEditing = false });
            GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Status", HeaderText = "Status", Width = 70, AllowEditing = false });
            GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CPG", HeaderText = "CPG", Width = 100, AllowEditing = false });
            GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 80, AllowEditing = false, Format = "N2" });
            GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Liberacao", HeaderText = "Liberado", Width = 60, AllowEditing = false });
            GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Item", HeaderText = "Item", Width = 40, AllowEditing = false, Format = "N0" });
            GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Produto", HeaderText = "Produto", Width = 90, AllowEditing = false });
            GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Nome", HeaderText = "Nome", Width = 250, AllowEditing = false });
            // The order grid shows quantity with two decimals, matching the decimal(14,2) cast in
            // MostragemPedido. The statement grid shows four.
            GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Quantidade", HeaderText = "Quantidade", Width = 80, AllowEditing = false, Format = "N2" });
            GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Unidade", HeaderText = "Unid", Width = 40, AllowEditing = false });
            GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "PrecoUnit", HeaderText = "Preço", Width = 80, AllowEditing = false, Format = "N4" });
            GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "ValorItem", HeaderText = "Valor Item", Width = 80, AllowEditing = false, Format = "N2" });
            GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "NumeroExterno", HeaderText = "Nº Externo", Width = 70, AllowEditing = false });
            // Nota shows 0 when the order item has no note, following the coalesce in the order
            // query.
            GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Nota", HeaderText = "Nota", Width = 60, AllowEditing = false });
            GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Observacao", HeaderText = "Observação", Width = 250, AllowEditing = false });

            // Grid Adiantamentos
            GridAdiantamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Id", HeaderText = "Id", Width = 60, AllowEditing = false, Format = "N0" });
            GridAdiantamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridDateTimeColumn() { MappingName = "Data", HeaderText = "Data", Width = 90, AllowEditing = false });
            GridAdiantamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "FatoNome", HeaderText = "Fato", Width = 70, AllowEditing = false });
            GridAdiantamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 90, AllowEditing = false, Format = "N2" });
            GridAdiantamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "IdPedido", HeaderText = "Pedido", Width = 60, AllowEditing = false, Format = "N0" });
            GridAdiantamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "EspecieNome", HeaderText = "Espécie", Width = 90, AllowEditing = false });
            GridAdiantamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Documento", HeaderText = "Documento", Width = 90, AllowEditing = false });
            GridAdiantamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Historico", HeaderText = "Histórico", Width = 250, AllowEditing = false });

            // Grid Pedidos dos Adiantamentos
            GridPedidosAdiantamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "IdPedido", HeaderText = "Pedido", Width = 60, AllowEditing = false, Format = "N0" });
            // Recebido, Remetido, Aplicado and SaldoAAplicar are the per-order totals that
            // MostraAdiantamentos accumulates.
            GridPedidosAdiantamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Recebido", HeaderText = "Recebido", Width = 90, AllowEditing = false, Format = "N2" });
            GridPedidosAdiantamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Remetido", HeaderText = "Remetido", Width = 90, AllowEditing = false, Format = "N2" });
            GridPedidosAdiantamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Aplicado", HeaderText = "Aplicado", Width = 90, AllowEditing = false, Format = "N2" });
            GridPedidosAdiantamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "SaldoAAplicar", HeaderText = "Saldo a Aplicar", Width = 90, AllowEditing = false, Format = "N2" });
            // A dotted MappingName reads Logradouro from the panel's Endereco object, which is
            // filled from the order's delivery address.
            GridPedidosAdiantamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Endereco.Logradouro", HeaderText = "Endereço", Width = 200, AllowEditing = false });
            GridPedidosAdiantamentos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Observacao", HeaderText = "Observação", Width = 250, AllowEditing = false });
        }

        /// <summary>
        /// Adds the three named columns of the image grid. MostraImagens writes cells by these Name
        /// values, so a rename here must be matched there. The image column receives the rendered
        /// thumbnails.
        /// </summary>
        private void MontagemImagens()
        {


            DataGridViewTextBoxColumn colImagemId = new DataGridViewTextBoxColumn
            {
                HeaderText = "Id",
                Name = "ImagemId",
                ValueType = typeof(int),
                Width = 60,
                ReadOnly = true
            };
            CmImagens.Columns.Add(colImagemId);

            DataGridViewTextBoxColumn colImagemNome = new DataGridViewTextBoxColumn
            {
                HeaderText = "Nome",
                Name = "ImagemNome",
                ValueType = typeof(string),
                Width = 120,
                ReadOnly = true
            };
            CmImagens.Columns.Add(colImagemNome);

            DataGridViewImageColumn colImagemImagem = new DataGridViewImageColumn
            {
                HeaderText = "Imagem",
                Name = "ImagemImagem",
                Width = 400,
                ReadOnly = true
            };
            CmImagens.Columns.Add(colImagemImagem);




        }

        /// <summary>
        /// Loads the cash entries linked to the current account of the Id in TbId into
        /// GridAdiantamentos. It then groups them by order into ContaCorrentePainel rows for
        /// GridPedidosAdiantamentos. Each grid is unbound before its data is built, so a grid whose
        /// load throws stays unbound.
        /// </summary>
        private void MostraAdiantamentos()
        {
            try
            {
                GridAdiantamentos.DataSource = null;

                IList<Modelo.Financeiro.CaixaLancamento> lancamentos = new List<Modelo.Financeiro.CaixaLancamento>();

                Modelo.Financeiro.ContaCorrente contaCorrente = new Modelo.Financeiro.ContaCorrente();

                contaCorrente.IdClifor = TbId.Text.Trim();

                string retorno = Persistencia.Financeiro.ContaCorrenteDAL.Ler(contaCorrente);

                if (retorno == "")
                {
                    // Lancamentos holds entry Ids as text. Each Id is parsed and read through
                    // CaixaLancamentoDAL, and entries it cannot read are skipped. A non-numeric Id
                    // throws and ends the whole method in the catch.
                    for (int Ind = 0; Ind < contaCorrente.Lancamentos.Count; Ind++)
                    {
                        Modelo.Financeiro.CaixaLancamento lancamento = new Modelo.Financeiro.CaixaLancamento();

                        lancamento.Id = int.Parse(contaCorrente.Lancamentos[Ind]);

                        retorno = Persistencia.Financeiro.CaixaLancamentoDAL.Ler(lancamento);

                        if (retorno == "")
                        {

                            lancamentos.Add(lancamento);

                        }

                    }
                }

                GridAdiantamentos.DataSource = lancamentos;

                GridPedidosAdiantamentos.DataSource = null;

                List<Modelo.Financeiro.ContaCorrentePainel> paineis = new List<Modelo.Financeiro.ContaCorrentePainel>();

                // Groups the entries by IdPedido with a linear search over the panels built so
                // far. 'SAQ' entries add to Remetido, 'DEP' entries add to Recebido, and any other
                // Fato adds to neither. The balance is recomputed after each addition.
                for (int Ind = 0; Ind < lancamentos.Count; Ind++)
                {

                    bool encontrado = false;
                    foreach (var painel in paineis)
                    {
                        if (lancamentos[Ind].IdPedido == painel.IdPedido)
                        {
                            encontrado = true;
                            if (lancamentos[Ind].Fato == "SAQ")
                            {
                                painel.Remetido += lancamentos[Ind].Valor;
                            }
                            if (lancamentos[Ind].Fato == "DEP")
                            {
                                painel.Recebido += lancamentos[Ind].Valor;
                            }
                            // Aplicado was set when the panel was created, so only the received
                            // and remitted sides change here. Example: a DEP of 1000 and a SAQ of
                            // 200, with Aplicado 300, leave 500 to apply.
                            painel.SaldoAAplicar = painel.Recebido - painel.Remetido - painel.Aplicado;
                            break;
                        }
                    }

                    if (!encontrado)
                    {
                        Modelo.Financeiro.ContaCorrentePainel Painel = new Modelo.Financeiro.ContaCorrentePainel();

                        Painel.IdPedido = lancamentos[Ind].IdPedido;

                        if (lancamentos[Ind].Fato == "SAQ")
                        {
                            Painel.Remetido += lancamentos[Ind].Valor;
                        }
                        if (lancamentos[Ind].Fato == "DEP")
                        {
                            Painel.Recebido += lancamentos[Ind].Valor;
                        }

                        // A panel is kept only when its order can be read. Otherwise it is
                        // dropped, and a later entry for the same order starts a new attempt, so
                        // entries of an unreadable order never reach the grid.
                        Modelo.Cadastro.Pedido pedido = new Modelo.Cadastro.Pedido();
                        pedido.Id = Painel.IdPedido;
                        retorno = Persistencia.Cadastro.PedidoDAL.Ler(pedido);
                        if (retorno == "")
                        {
                            Painel.Endereco = pedido.EnderecoEntrega;
                            Painel.Observacao = pedido.Observacao;
                            paineis.Add(Painel);
                        }

                        // The applied amount comes from ContaCorrenteDAL for this Id and order. It
                        // is set after the panel was added to the list, and since the list holds
                        // the same object, the grid still sees the value.
                        Painel.Aplicado = Persistencia.Financeiro.ContaCorrenteDAL.GetAplicadoPedido(TbId.Text.Trim(), pedido.Id);

                        Painel.SaldoAAplicar = Painel.Recebido - Painel.Remetido - Painel.Aplicado;

                    }
                }

                GridPedidosAdiantamentos.DataSource = paineis;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na mostragem de adiantamentos.\n" + ex.Message, "Falha.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Exposes the Id currently in TbId to the code holding this form. The text is returned as
        /// typed, without the Trim the queries apply.
        /// </summary>
        public string GetRetorno()
        {
            return TbId.Text;
        }


    }
}
