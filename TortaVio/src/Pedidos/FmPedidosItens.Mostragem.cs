/*
 * Backs the order-items form: it checks the order's items before leaving, saves some of the form's
 * choices, shows totals, expenses and deductions, shows product details and lists past movements
 * of a product. CmAvancar_Click runs Avancar, and only when that returns true does it set
 * Comum.Prosseguir, write a Memoria record and close the form. Avancar changes the shared pedido
 * and its items in place and uses PegarDespesasEDeducoes. MostrarDespesas and MostrarDeducoes copy
 * pedido's lines into the despesas and deducoes lists that the grids show. ExibirProduto and
 * CmBuscarExtrato_Click each rebuild their ListView columns and rows on every call.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using Persistencia.Cofiguracao;
using Persistencia.Configuracao;
using MemoriaDAL = Persistencia.Cadastro.MemoriaDAL;
using TortaVio._Util;

namespace TortaVio.Pedidos
{
    public partial class FmPedidosItens : Form
    {
        /// <summary>
        /// On failure it shows an error box, moves focus to CmVoltar and leaves the form open. On
        /// success it saves the order type, the similar-products flag and the delivery method under
        /// this form's Name and the current user, then closes.
        /// </summary>
        private void CmAvancar_Click(object sender, EventArgs e)
        {
            bool avancar = Avancar();
            if (!avancar)
            {
                MessageBox.Show(Name + " - Erros nos itens.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmVoltar.Focus();
                return;
            }

            // Set only on the success path, so a failed check leaves Comum.Prosseguir unchanged.
            Comum.Prosseguir = true;
            Memoria memoria = new Memoria();
            memoria.Funcionalidade = Name;
            memoria.CodUsuario = Comum.CodUsuario;
            // The null-conditional and ?? store an empty string when nothing is selected, instead
            // of throwing.
            Tupla rw = new Tupla { C1 = "Tipo", C2 = (CmTipoPedido.SelectedValue?.ToString() ?? "").Trim() };
            memoria.Memorias.Add(rw);
            // The checkbox is saved as the text "S" or "N", not as a bool.
            string mostrarSimilares = "N";
            if (CkMostrarSimilares.Checked) mostrarSimilares = "S";
            rw = new Tupla { C1 = "Similar", C2 = mostrarSimilares };
            memoria.Memorias.Add(rw);
            rw = new Tupla { C1 = "FormaEntrega", C2 = (CmFormaEntrega.SelectedValue?.ToString() ?? "").Trim() };
            memoria.Memorias.Add(rw);
            // Written before Close. The record holds three Tupla entries keyed by C1: Tipo,
            // Similar and FormaEntrega.
            MemoriaDAL.Gravar(memoria);
            Close();
            
        }

        /// <summary>
        /// Returns true only when every item passes. Errors build up in bok, so all items are
        /// checked, not just up to the first bad one; an order with no items returns false at once.
        /// Along the way it locks the general discounts at zero, recalculates the order and sets
        /// each item's QReal, QAEntregar, Propriedade and sometimes Tipo.
        /// </summary>
        private bool Avancar()
        {
            bool bok = true;

            // The result of this first call is ignored; only the call after the item loop counts
            // toward the return value.
            PegarDespesasEDeducoes();
            
            // The general discount fields are reset to 0 and made read-only before any check, so
            // this happens even when the check then fails.
            CmDescontoValorGeral.Text = Convert.ToString(0);
            CmDescontoPercGeral.Text = Convert.ToString(0);
            CmDescontoValorGeral.ReadOnly = true;
            CmDescontoPercGeral.ReadOnly = true;
          
            // With no items the error is attached to TbItem, and the method returns before
            // PedidoDAL.Calculo and before the tax dialog.
            if (pedido.Itens.Count == 0)
            {
                CmErro.SetError(TbItem, "Nenhum Item foi lançado.");
                return false;
            }

            PedidoDAL.Calculo(pedido);
            for (int i = 0; i < pedido.Itens.Count; i++)
            {
                bool bitemOK = true;
                PedidoItem item = pedido.Itens[i];

                // Example: QPedida 10, QCancelada 2 and Proporcao 1.5 give 8 × 1.5 = 12. The
                // result is rounded to as many decimal places as Produto.Multiplo, cast to int.
                item.QReal = decimal.Round((item.QPedida - item.QCancelada) * item.Proporcao, (int)item.Produto.Multiplo);
                // Example: 10 ordered − 2 cancelled − 3 shipped = 5. Unlike QReal, this is not
                // scaled by Proporcao.
                item.QAEntregar = item.QPedida - item.QCancelada - item.QExpedida;

                // Stock for this product, branch and cost center under the SaldoVerificacao rule.
                // A negative balance is clamped to 0, so it counts as nothing available.
                decimal disponivel = ProdutoDAL.GetDisponivel(RegraNegocio.SaldoVerificacao, item.Produto.Codigo,
                    pedido.Filial.Codigo, pedido.CodCCusto);
                if (disponivel < 0) disponivel = 0;

                // The error provider keeps one message per control, so a later SetError on
                // CmQCancelada replaces an earlier one. bok still records every failure.
                CmErro.SetError(CmQCancelada, "");
                if (item.QReal < 0)
                {
                    CmErro.SetError(CmQCancelada, "Quantidade real inválida.");
                    bok = false;
                }

                CmErro.SetError(CmQCancelada, "");
                if (item.QAEntregar < 0)
                {
                    CmErro.SetError(CmQCancelada, "Quantidade a entregar inválida.");
                    bok = false;
                }

                // Only orders whose Fato starts with "S" check stock, and items of Tipo "C" are
                // skipped. With disponivel 4 and QAEntregar 5, PedAceitacao "N" fails the order.
                // Under "B" the order does not fail; the item's Tipo becomes "B" instead. Any
                // other PedAceitacao value skips the stock check.
                if (pedido.Fato.StartsWith("S"))
                {
                    // SAIDA
                    if (RegraNegocio.PedAceitacao == "N")
                    {
                        if (item.Tipo != "C")
                        {
                            CmErro.SetError(CmDisponibilidade, "");
                            if (disponivel < item.QAEntregar)
                            {
                                CmErro.SetError(CmDisponibilidade,
                                    "Quantidade a entregar maior que a disponilidade.");
                                bok = false;
                            }
                        }
                    }

                    if (RegraNegocio.PedAceitacao == "B")
                    {
                        if (item.Tipo != "C")
                        {
                            CmErro.SetError(CmDisponibilidade, "");
                            if (disponivel < item.QAEntregar)
                            {
                                item.Tipo = "B";
                            }
                        }
                    }
                }

                // Unit price is Valor / QReal, compared with a 1% margin on each side. With a
                // maximum of 10.00, prices above 10.10 get a message; with a minimum of 8.00,
                // prices below 7.92 do. These messages do not change bok, and QReal 0 is skipped
                // to avoid dividing by zero.
                RegraPrecoDAL.Integrar(pedido, item);
                if (item.QReal != 0)
                {
                    decimal valorunit = item.Valor / item.QReal;
                    if (valorunit > item.PrecoUnitTabelaMax * 1.01m)
                    {
                        CmErro.SetError(CmPreco, "Valor unitário " + valorunit + " maior que o máximo (" +
                            item.PrecoUnitTabelaMax + ") permitido pela regra de preço.");
                    }

                    if (valorunit < item.PrecoUnitTabelaMin * 0.99m)
                    {
                        CmErro.SetError(CmPreco, "Valor unitário " + valorunit + " menor que o mínimo (" +
                            item.PrecoUnitTabelaMin + ") permitido pela regra de preço. ");
                    }
                }

                // This check is the one that fails the item. It allows 1% above the maximum and 2%
                // below the minimum. With a minimum of 8.00 the floor is 7.84, so a unit price of
                // 7.90 gets the CmPreco message above but still passes here.
                if (bitemOK)
                {
                    RegraPrecoDAL.Integrar(pedido, item);
                    if (item.QReal != 0)
                    {
                        decimal valormax = item.PrecoUnitTabelaMax * 1.01m;
                        decimal valormin = item.PrecoUnitTabelaMin * 0.98m;
                        decimal valorunit = item.Valor / item.QReal;
                        if ((valorunit > valormax) || (valorunit < valormin)) bitemOK = false;
                    }


                    // Ownership starts as "P". It becomes "T" when the CFOP marks third-party
                    // material, and "C" for consignment; "C" wins when both are set, because it is
                    // assigned last.
                    item.Propriedade = "P";
                    if (item.CFOP.MatTerceiros == "S") item.Propriedade = "T";
                    if (item.CFOP.Consignacao == "S") item.Propriedade = "C";
                }

                if (!bitemOK) bok = false;
            } // Itens.For

            
            // The call is written first so it still runs when bok is already false. With &&
            // written this way, only the right-hand side can be skipped.
            bok = PegarDespesasEDeducoes() && bok;

            // The tax dialog opens modally on the same pedido whenever the box is checked, even if
            // items failed. Its result is not read.
            if (CmAjustarImpostos.Checked)
            {
                Movimentacao.FmMVImpostos2 mv = new Movimentacao.FmMVImpostos2(pedido);
                mv.ShowDialog();
            }


            return bok;
        }

        /// <summary>
        /// Each total is formatted with N2: two decimals, with group separators from the current
        /// culture. CmST shows pedido.ICMR, and Acréscimos adds the inside and outside expenses, so
        /// 10.00 + 5.50 shows 15.50.
        /// </summary>
        void MostrarTotais()
        {
            CmPesoLiquido.Text = pedido.PesoLiquido.ToString("N2");
            CmPesoBruto.Text = pedido.PesoBruto.ToString("N2");
            CmVolume.Text = pedido.Volume.ToString("N2");

            CmIPI.Text = pedido.IPI.ToString("N2");
            CmICMS.Text = pedido.ICMS.ToString("N2");
            CmST.Text = pedido.ICMR.ToString("N2");
            CmISS.Text = pedido.ISS.ToString("N2");
            CmVrMercadoria.Text = pedido.VrMercadoria.ToString("N2");
            CmVrServico.Text = pedido.VrServico.ToString("N2");
            CmDescontos.Text = pedido.Desconto.ToString("N2");
            CmAcrescimos.Text = (pedido.VrDespesaDentro + pedido.VrDespesaFora).ToString("N2");
            CmTotalPedido.Text = pedido.Valor.ToString("N2");
    	}

        /// <summary>
        /// Every row in despesas is reset to zero, "D" and empty text. Values are then copied from
        /// pedido.Despesas, matching codes after trimming and ignoring case. break keeps the first
        /// matching row, and order expenses with no matching row are dropped. The grid is bound
        /// inside the outer loop, so binding happens only when pedido.Despesas has at least one
        /// entry.
        /// </summary>
        void MostrarDespesas()
        {
            for (var i = 0; i < despesas.Count; i++)
            {
                despesas[i].Valor = 0;
                despesas[i].FlagDentroFora = "D";
                despesas[i].Texto = "";
            }
            
            foreach (var mvdespesa in pedido.Despesas)
            {
                for (var i = 0; i < despesas.Count; i++)
                {
                    if (mvdespesa.Codigo.Trim().ToUpper() == despesas[i].Codigo.Trim().ToUpper())
                    {
                        despesas[i].Valor = mvdespesa.Valor;
                        despesas[i].FlagDentroFora = mvdespesa.FlagDentroFora;
                        despesas[i].Texto = mvdespesa.Texto;
                        break;
                    }
                }

                GridDespesas.DataSource = despesas;
            }
        }

        /// <summary>
        /// The reset walks Deducao.Tipos by index and takes each code from C1, so deducoes must
        /// have at least as many entries as Deducao.Tipos. Each row starts as "-", zero base, zero
        /// rate, zero value and TipoReceita "1". Order deductions are then matched by Tipo, the
        /// same way as the expenses.
        /// </summary>
        void MostrarDeducoes()
        {
            for (int i = 0; i < Deducao.Tipos.Length; i++)
            {
                deducoes[i].Codigo = Deducao.Tipos[i].C1;
                deducoes[i].Operacao = "-";
                deducoes[i].Base = 0;
                deducoes[i].Aliquota = 0;
                deducoes[i].Valor = 0;
                deducoes[i].TipoReceita = "1";
            }

            foreach (MVDeducao mvdeducao in pedido.Deducoes)
            {
                for (int i = 0; i < deducoes.Count; i++)
                {
                    if (mvdeducao.Tipo.Trim().ToUpper() == deducoes[i].Codigo.Trim().ToUpper())
                    {
                        deducoes[i].Operacao = mvdeducao.Operacao;
                        deducoes[i].Valor = mvdeducao.Valor;
                        deducoes[i].Aliquota = mvdeducao.Aliquota;
                        deducoes[i].Base = mvdeducao.VrBase;
                        deducoes[i].TipoReceita = mvdeducao.TipoReceita;
                        break;
                    }
                }

                GridDeducoes.DataSource = deducoes;
            }
        }
        
        void MostrarLotes()
        {
        }

        /// <summary>
        /// The picture is cleared first, so a product with no principal image shows none. Every
        /// image is read through ImagemDAL.Ler, but only principal ones are drawn as a 200×150
        /// thumbnail; if several are principal, the last one stays. The Id goes through ToString
        /// and int.Parse, so its text must parse as an int.
        /// </summary>
        void ExibirProduto(Produto produto)
        {
            CmImagem.Image = null;

            for (int i = 0; i < produto.Imagens.Count; i++)
            {
                Imagem imagem = new Imagem();
                imagem.Id = int.Parse(produto.Imagens[i].Imagem.Id.ToString());
                string ok = ImagemDAL.Ler(imagem);
                if (produto.Imagens[i].FlagPrincipal)
                {
                    UtilTortaVio.CarregaImagemPictureBox(CmImagem, imagem.RenderizaMiniatura(200, 150), null, PictureBoxSizeMode.StretchImage);
                }
            }

            CmProdutoCodigo.Text = produto.Codigo;
            CmProdutoNome2.Text = produto.Nome;
            CmProdutoNomeExtra.Text = produto.NomeExtra;
            CmProdutoSaldoGeral.Text = produto.Saldo.ToString();
            CmProdutoMarca.Text = produto.CodMarca;

            // Exibir Similares
            CmSimilares.Clear();
            // CmSimilares.Clear() removes both columns and items, which lets the columns be added
            // again on each call without doubling.
            CmSimilares.Columns.Add("Similar", 90, System.Windows.Forms.HorizontalAlignment.Left);
            CmSimilares.Columns.Add("Nome", 180, System.Windows.Forms.HorizontalAlignment.Left);
            CmSimilares.Columns.Add("Proporcao", 70, System.Windows.Forms.HorizontalAlignment.Left);
            CmSimilares.Columns.Add("Saldo", 80, System.Windows.Forms.HorizontalAlignment.Left);
            CmSimilares.Columns.Add("Tipo", 80, System.Windows.Forms.HorizontalAlignment.Left);
            // Fills produto.Similares, which the loop below reads.
            ProdutoSimilarDAL.GetTable(produto);
            foreach (ProdutoSimilar similar in produto.Similares)
            {
                System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new string[]
                    { similar.CodSimilar, similar.NomeSimilar, similar.Proporcao.ToString(), similar.Saldo.ToString(), similar.TipoNome });
                CmSimilares.Items.Add(lvi);
            }

            // Exibir Mix
            ProdutoDAL.AgregarSaldos(produto);
            // AgregarSaldos fills produto.ProdutosFiliais first. Per-branch balances are shown
            // with four decimals (N4).
            CmMix.Clear();
            CmMix.Columns.Add("Filial", 200, System.Windows.Forms.HorizontalAlignment.Left);
            CmMix.Columns.Add("Saldo", 80, System.Windows.Forms.HorizontalAlignment.Right);
            CmMix.Columns.Add("Endereço", 100, System.Windows.Forms.HorizontalAlignment.Left);
            CmMix.Columns.Add("End Depósito", 100, System.Windows.Forms.HorizontalAlignment.Left);
            foreach (ProdutoFilial kf in produto.ProdutosFiliais)
            {
                System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new string[]
                    { 
                        kf.CodFilial.Trim() + " " + kf.FilialNome.Trim(), 
                        kf.Saldo.ToString("N4"), 
                        kf.Endereco.Trim(), 
                        kf.EnderecoDeposito.Trim()
                    });
                CmMix.Items.Add(lvi);
            }

            // Exibir CCusto
            ProdutoDAL.AgregarSaldosCCusto(produto);
            // AgregarSaldosCCusto fills produto.ProdutosCCustos, shown the same way per cost
            // center.
            CmCCustos.Clear();
            CmCCustos.Columns.Add("C de Custo", 200, System.Windows.Forms.HorizontalAlignment.Left);
            CmCCustos.Columns.Add("Saldo", 100, System.Windows.Forms.HorizontalAlignment.Left);
            foreach (ProdutoCCusto kcc in produto.ProdutosCCustos)
            {
                System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new string[]
                    { kcc.CodCCusto.Trim() + " " + kcc.CCustoNome.ToString().Trim(), kcc.Saldo.ToString("N4") });
                CmCCustos.Items.Add(lvi);
            }
        }

        
        /// <summary>
        /// Lists movement items with Status 'N' for the product whose principal code is typed in
        /// CmProdutoExtrato. Both picker dates are included, Fato must equal the order's, and
        /// branch and client/supplier filters are optional. Rows go through PesquisaDAL.Pesquisar
        /// into a DataSet and then into cmExtrato.
        /// </summary>
        private void CmBuscarExtrato_Click(object sender, EventArgs e)
        {
            DateTime dini = CmDesdeExtrato.Value;
            DateTime dfim = CmAteExtrato.Value;

            DataSet ds = new DataSet();
            ds.Clear();

            // NULLIF makes PrecoUnit NULL when QuantidadeReal is 0, so that cell shows as empty
            // text. The Clifor name is looked up only for ENT and SAI movements.
            string sql =
                " select\r\n" +
                "       MV.Seq, \r\n" +
                "       MV.Serie, \r\n" +
                "       MV.Numero, \r\n" +
                "       MV.Fato,  \r\n" +
                "       convert(char(10), MV.DataEmissao, 103) as DataEmissao, \r\n" +
                "       MV.Filial, \r\n" +
                "       coalesce(MVClifor.Vendedor, '') as Vendedor, \r\n" +
                "       MVItens.Seq, \r\n" +
                "       MVItens.Item, \r\n" +
                "       ProdutosCodigos.Codigo, \r\n" +
                "       MVItens.Nome, \r\n" +
                "       convert(decimal(12,4), MVItens.Quantidade) as Quantidade, \r\n" +
                "       convert(decimal(12,4), MVItens.QuantidadeReal) as QReal, \r\n" +
                "       convert(decimal(12,4), (MVItens.Valor / NULLIF(MVItens.QuantidadeReal, 0))) as PrecoUnit, \r\n" +
                "       MVItens.Valor, \r\n" +
                "       MVItens.PedidoItem, \r\n" +
                "       case \r\n" +
                "           when MV.Status = 'N' then 'Normal' \r\n" +
                "           else 'Cancel.' \r\n" +
                "       end as Status, \r\n" +
                "       case \r\n" +
                "           when MV.Destinacao = 'I' then 'Indust. ' \r\n" +
                "           when MV.Destinacao = 'C' then 'Consumo. ' \r\n" +
                "           else 'Revenda' \r\n" +
                "       end as Destinacao, \r\n" +
                "       case \r\n" +
                "           when MV.TipoNota = 'S' then 'Simb. ' \r\n" +
                "           when MV.TipoNota = 'R' then 'Remessa' \r\n" +
                "           else 'Normal' \r\n" +
                "       end as TipoNota, \r\n" +
                "       coalesce(MVTransportadoras.Nome, ' ') as Transportadora, \r\n" +
                "       coalesce(Pedidos.Numero, '') as Pedido, \r\n" +
                "       (RTRIM(MV.Filial) + '/' + RTRIM(MV.Serie) + '/' + convert(char(10), MV.Numero)) as Numeracao, \r\n" +
                "       case \r\n" +
                "           when MV.Fato = 'ENT' or MV.Fato = 'SAI' then (select top 1 RTRIM(Nome) + ' ' + RTRIM(Codigo) from Clifor where Codigo = MVClifor.Clifor)  \r\n" +
                "           else '' \r\n" +
                "       end as Clifor \r\n" +
                "  from MV \r\n" +
                "  inner join MVItens\r\n" +
                "    on MV.Seq = MVItens.SeqNota \r\n" +
                "  inner join ProdutosCodigos \r\n" +
                "    on ProdutosCodigos.Codigo = MVItens.Produto ";
            // Single quotes are doubled so the typed code stays inside the SQL string literal. The
            // join keeps only rows for that principal code.
            sql += "   and ProdutosCodigos.CodigoPrincipal = '" + CmProdutoExtrato.Text.Trim().Replace("'", "''") + "' ";
            sql +=
                "  left join PedidosItens \r\n" +
                "    on   MVItens.PedidoItem = PedidosItens.Seq \r\n" +
                "  left join Pedidos \r\n" +
                "    on   PedidosItens.Pedido = Pedidos.Numero \r\n" +
                "  left  join MVClifor \r\n" +
                "   on   MVClifor.SeqNota = MV.Seq \r\n" +
                "  left join MVTransportadoras \r\n" +
                "   on   MVTransportadoras.SeqNota = MV.Seq \r\n";
            sql += "where MV.Status = 'N'";

            // Only the date part of each picker is sent, as yyyyMMdd text, for comparison with
            // DataEmissao.
            sql += "  and  (MV.DataEmissao >= '" + dini.ToString("yyyyMMdd") + "') ";
            sql += "  and  (MV.DataEmissao <= '" + dfim.ToString("yyyyMMdd") + "') ";
            // Fato is escaped the same way and is the only value in the in list.
            sql += "  and  (MV.Fato in ('" + pedido.Fato.Trim().Replace("'", "''") + "')) ";

            // An empty box is treated as "*", and "*" adds no filter; anything else becomes a
            // condition through Util.GetWhere. The client/supplier box below follows the same
            // rule.
            string ls = CmFilialLista.Text.Trim();
            if (ls.Equals("")) ls = "*";
            if (!ls.Equals("*"))
            {
                sql += Util.GetWhere("MV.Filial", ls);
            }

            ls = CmCliforLista.Text.Trim();
            if (ls.Equals("")) ls = "*";
            if (!ls.Equals("*"))
            {
                sql += Util.GetWhere("MVClifor.Clifor", ls);
            }

            sql += " order by  MV.Seq DESC, MV.DataEmissao DESC, MVItens.Item ASC ";

            // The rows are read from ds.Tables[0].
            PesquisaDAL.Pesquisar(sql, ds, null);

            // Columns and items are cleared separately before the columns are rebuilt, so repeated
            // searches replace the previous list.
            cmExtrato.Columns.Clear();
            cmExtrato.Items.Clear();
            cmExtrato.Columns.Add("Id", 40, System.Windows.Forms.HorizontalAlignment.Left);
            cmExtrato.Columns.Add("Fil/Serie/Num", 120, System.Windows.Forms.HorizontalAlignment.Left);
            cmExtrato.Columns.Add("Fato", 50, System.Windows.Forms.HorizontalAlignment.Left);
            cmExtrato.Columns.Add("Data", 90, System.Windows.Forms.HorizontalAlignment.Left);
            cmExtrato.Columns.Add("Vend", 60, System.Windows.Forms.HorizontalAlignment.Left);
            cmExtrato.Columns.Add("Quant", 80, System.Windows.Forms.HorizontalAlignment.Right);
            cmExtrato.Columns.Add("Vr Unit", 80, System.Windows.Forms.HorizontalAlignment.Right);
            cmExtrato.Columns.Add("Valor", 80, System.Windows.Forms.HorizontalAlignment.Right);
            cmExtrato.Columns.Add("Clifor", 300, System.Windows.Forms.HorizontalAlignment.Left);
            cmExtrato.Columns.Add("Destinação", 60, System.Windows.Forms.HorizontalAlignment.Left);
            cmExtrato.Columns.Add("Pedido", 60, System.Windows.Forms.HorizontalAlignment.Left);
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];

                string txtserie = dr["Seq"].ToString();

                ListViewItem lvi = new System.Windows.Forms.ListViewItem(txtserie);
                lvi.SubItems.Add(dr["Numeracao"].ToString());
                lvi.SubItems.Add(dr["Fato"].ToString());
                lvi.SubItems.Add(dr["DataEmissao"].ToString());
                lvi.SubItems.Add(dr["Vendedor"].ToString());
                lvi.SubItems.Add(dr["QReal"].ToString());
                lvi.SubItems.Add(dr["PrecoUnit"].ToString());
                lvi.SubItems.Add(dr["Valor"].ToString());
                lvi.SubItems.Add(dr["Clifor"].ToString());
                lvi.SubItems.Add(dr["Destinacao"].ToString());
                lvi.SubItems.Add(dr["Pedido"].ToString());
                cmExtrato.Items.Add(lvi);
            }

            // Disposed only after every row has been copied into the ListView as text.
            ds.Dispose();
        }
    }
}
