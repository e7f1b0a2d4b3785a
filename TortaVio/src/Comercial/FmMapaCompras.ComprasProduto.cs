/*
 * Responds to a double-click on a replenishment grid row by loading that product and filling the
 * purchase-map screen with its figures. The handler reads the product through ProdutoDAL and puts
 * its sale price into the reverse-pricing box. It then calls CalculoReverso and works out average
 * daily outflow, net stock and a suggested purchase for the date range on the form. After that it
 * runs three SQL queries through PesquisaDAL: the product's most recent purchases, and two one-row
 * queries that sum entries and exits per calendar month over six months plus two period totals.
 * The monthly sums become label/value pairs bound to GridComprasMensais and GridGiro, while
 * CalculoReverso derives a purchase cost from the sale price and the percentage boxes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.WinForms.DataGrid;

namespace TortaVio.Comercial
{
    public partial class FmMapaCompras : Form
    {
        /// <summary>
        /// Fills the product panels and grids for the row under the cursor; any exception from the
        /// reads, casts or parses ends the handler in the catch at the bottom.
        /// </summary>
        private void GridReposicao_CellDoubleClick(object sender, global::Syncfusion.WinForms.DataGrid.Events.CellClickEventArgs e)
        {
            // An empty code means no product was picked; the check after the tab and grid tests
            // returns early on it.
            string codigoProduto = "";

            try
            {
                // Only the replenishment tab counts; a double-click while another tab is selected
                // leaves the code empty, so the method returns without touching the form.
                if (CmTab.SelectedTab == TabAbaMapaReposicao)
                {
                    if (GridReposicao.RowCount > 0)
                    {
                        if (GridReposicao.CurrentItem != null)
                        {
                            // CurrentItem is cast to ProdutoGiro, so the grid must hold that type;
                            // any other item makes the cast throw into the catch.
                            var _lin = (Modelo.Cadastro.ProdutoGiro)GridReposicao.CurrentItem;
                            codigoProduto = _lin.Produto.Codigo;
                        }
                    }
                }

                if (codigoProduto == "")
                {
                    return;
                }

                // Only Codigo is set before Ler; the markup, prices, Saldo, PrazoEntrega and
                // Minimo used below are read from this object after the call.
                Modelo.Cadastro.Produto vproduto = new Modelo.Cadastro.Produto();
                vproduto.Codigo = codigoProduto;

                Persistencia.Cadastro.ProdutoDAL.Ler(vproduto);

                // The product's first sale price goes into the reverse box first because
                // CalculoReverso parses it from there. CalculoReverso runs before TbMarkup is
                // filled further down, so it checks and reads whatever markup text the box held
                // before this click.
                CmPrecoVendaReverso.Text = vproduto.PrecoVenda1.ToString();
                CalculoReverso();

                DateTime vDataInf = CmDataInf.Value;
                DateTime vDataSup = CmDataSup.Value;
                // Outflow quantity of the product between the two dates chosen on the form; it
                // feeds both the daily average and the stock-to-sales ratio.
                decimal vSaidas = Persistencia.Cadastro.ProdutoDAL.GetSaidas(vproduto.Codigo, vDataInf, vDataSup);
                TimeSpan vIntervalo = vDataSup.Subtract(vDataInf);
                // The cast truncates, so 6.9 days becomes 6. A same-day range gives 0 and an
                // inverted range a negative count; both are forced to 1, so the average below
                // never divides by zero.
                int vDias = (int)vIntervalo.TotalDays;

                if (vDias <= 0)
                    vDias = 1;

                // Average outflow per day, e.g. 300 units over 30 days gives 10.
                decimal vMedia = vSaidas / vDias;

                // N4 uses the current culture, so these boxes carry group and decimal separators;
                // CalculoReverso later parses TbMarkup with decimal.Parse, which accepts that
                // format.
                TbMarkup.Text = (vproduto.Markup).ToString("N4");
                TbPreco1.Text = (vproduto.PrecoVenda1).ToString("N4");
                TbPreco2.Text = (vproduto.PrecoVenda2).ToString("N4");
                TbPreco3.Text = (vproduto.PrecoVenda4).ToString("N4");
                TbPreco4.Text = (vproduto.PrecoVenda1).ToString("N4");
                TbEstoque.Text = (vproduto.Saldo).ToString("N4");

                decimal vPedidosAChegar = Persistencia.Cadastro.ProdutoDAL.GetAChegar(vproduto.Codigo);
                decimal vPedidosASair = Persistencia.Cadastro.ProdutoDAL.GetASair(vproduto.Codigo);
                // Net stock is current balance minus what is pending to leave plus what is pending
                // to arrive, e.g. Saldo 40, ASair 10, AChegar 20 gives 50.
                decimal vEstoqueLiquido = vproduto.Saldo - vPedidosASair + vPedidosAChegar;

                // These boxes show the net figure before the clamp below, so a negative net stock
                // is still visible to the user.
                TbPedidosAChegar.Text = (vPedidosAChegar).ToString("N4");
                TbPedidosASair.Text = (vPedidosASair).ToString("N4");
                TbEstoqueLiquido.Text = (vEstoqueLiquido).ToString("N4");

                // A negative net stock is moved into vEstoquePendente and the net value is clamped
                // to zero, e.g. net -30 becomes pendente -30 and net 0.
                decimal vEstoquePendente = 0;
                if (vEstoqueLiquido < 0)
                {
                    vEstoquePendente = vEstoqueLiquido;
                    vEstoqueLiquido = 0;
                }

                // The 1.2 factor scales both the suggested minimum and the suggested purchase.
                decimal vMargemSeguranca = (decimal)1.2;
                // Suggested minimum is daily average times 1.2 times delivery lead time; with
                // average 10 and PrazoEntrega 5 that is 10 × 1.2 × 5 = 60.
                decimal vMinimoSugerido = vMedia * vMargemSeguranca * (decimal)vproduto.PrazoEntrega;
                // Desired stock adds one more lead time of sales plus the pending shortfall: 60 +
                // 5 × 10 + 0 = 110, or 60 + 50 − 30 = 80 when pendente is −30.
                decimal vEstoqueDesejado = vMinimoSugerido + ((decimal)vproduto.PrazoEntrega * vMedia) + vEstoquePendente;

                decimal vCompraSugerida = 0;
                // A purchase is suggested only when desired stock exceeds net stock; otherwise the
                // suggestion stays 0.
                if (vEstoqueDesejado > vEstoqueLiquido)
                {
                    // (1 + 1.2) × prazo × average equals the minimum plus one lead time of sales,
                    // i.e. desired stock without the pendente term. In the example that is 110,
                    // and 110 − 50 = 60 is suggested; with net −30 the clamped net is 0 and the
                    // suggestion is 110.
                    vCompraSugerida = ((decimal)1 + vMargemSeguranca) * (decimal)vproduto.PrazoEntrega * vMedia;
                    vCompraSugerida = vCompraSugerida - vEstoqueLiquido;
                }
                else
                {
                    vCompraSugerida = 0;
                }

                // Ratio of current balance (not net stock) to the period's outflow; it stays 0
                // when there was no outflow, avoiding a division by zero.
                decimal vRelEstoqueVenda = 0;
                if (vSaidas != 0)
                {
                    vRelEstoqueVenda = vproduto.Saldo / vSaidas;
                }

                TbMinimoSugerido.Text = vMinimoSugerido.ToString("N4");
                // The stored minimum is shown beside the computed one so the two can be compared.
                TbMinimoDefinido.Text = vproduto.Minimo.ToString("N4");
                TbCompraSugerida.Text = vCompraSugerida.ToString("N4");
                TbRelEstoqueVenda.Text = vRelEstoqueVenda.ToString("N4");

                // Doubles every single quote so the code can sit inside the quoted SQL literals
                // below. The DAL calls above already ran with the raw code; every later query uses
                // this escaped, trimmed form.
                codigoProduto = codigoProduto.Replace("'", "''");

                // Compras do produto
                string V_Filtros = "";
                // Latest purchases: joins in the where clause link note header, items,
                // counterpart, product and payment terms. The query keeps movements with Fato
                // 'ENT' and TipoNota other than 'R' and takes the newest 300 by emission date; the
                // aliases become the column names of the table handed to the grid.
                V_Filtros = V_Filtros + " select top 300 ";
                V_Filtros = V_Filtros + " Clifor.Codigo as Fornecedor, ";
                V_Filtros = V_Filtros + " Clifor.Nome as 'Nome Fornecedor', ";
                V_Filtros = V_Filtros + " Clifor.Telefone as 'Telefone', ";
                V_Filtros = V_Filtros + " MV.DataEmissao as 'Data da Compra', ";
                V_Filtros = V_Filtros + " MVItens.QuantidadeReal as Quantidade, ";
                V_Filtros = V_Filtros + " MVItens.PrecoUnit as 'Preço',  ";
                V_Filtros = V_Filtros + " CPG.Nome as 'Condição' ";
                V_Filtros = V_Filtros + " from Clifor, MV, MVItens, MVClifor, Produtos, CPG ";
                V_Filtros = V_Filtros + " where MV.Fato = 'ENT' ";
                V_Filtros = V_Filtros + "   and MV.TipoNota <> 'R' ";
                V_Filtros = V_Filtros + "   and MVItens.SeqNota = MV.Seq ";
                V_Filtros = V_Filtros + "   and Produtos.Codigo = MVitens.Produto ";
                V_Filtros = V_Filtros + "   and Produtos.Codigo = '" + codigoProduto.Trim() + "' ";
                V_Filtros = V_Filtros + "   and MVClifor.SeqNota = MV.Seq ";
                V_Filtros = V_Filtros + "   and Clifor.Codigo = MVClifor.Clifor ";
                V_Filtros = V_Filtros + "   and CPG.Codigo = MV.CPG ";
                V_Filtros = V_Filtros + " order by MV.DataEmissao desc ";

                DataSet vResultadoCompras = new DataSet();
                // Pesquisar fills the DataSet; Tables[0] is read directly, so a failed query
                // surfaces as an exception in the catch.
                Persistencia.Cadastro.PesquisaDAL.Pesquisar(V_Filtros, vResultadoCompras, null);

                GridCompras.DataSource = vResultadoCompras.Tables[0];

                // The monthly window starts six months before today, e.g. if the current month is
                // 3 it starts at month 9 of the previous year.
                DateTime V_Data = System.DateTime.Now;
                V_Data = V_Data.AddMonths(-6);
                int V_Mes = V_Data.Month;
                int V_Ano = V_Data.Year;
                // V_DataInf keeps the start month for the X and Y totals, because V_Mes and V_Ano
                // are advanced while the monthly subqueries are built.
                DateTime V_DataInf = V_Data;

                // Movimento do produto
                V_Filtros = "";
            // One select with only scalar subqueries: columns '1' to '6' hold one month each, then
            // 'X' and 'Y' hold period totals. coalesce turns a month with no matching items into 0
            // instead of NULL.
            V_Filtros = V_Filtros + "  select ";
            V_Filtros = V_Filtros + "  (select ";
            V_Filtros = V_Filtros + "    coalesce(sum(MVItens.QuantidadeReal), '0') as Quantidade ";
            V_Filtros = V_Filtros + "   from MV, MVItens  ";
            V_Filtros = V_Filtros + "  where MV.Fato = 'ENT'  ";
            V_Filtros = V_Filtros + "    and MV.TipoNota <> 'R'  ";
            V_Filtros = V_Filtros + "    and MVItens.SeqNota = MV.Seq  ";
            V_Filtros = V_Filtros + "    and MVItens.Produto = '" + codigoProduto.Trim() + "' ";
            // The "##" format writes the month without a leading zero, e.g. "3", which compares as
            // a number against Month(MV.DataEmissao).
            V_Filtros = V_Filtros + "    and Month(MV.DataEmissao) = " + V_Mes.ToString("##");
            V_Filtros = V_Filtros + "    and Year(MV.DataEmissao) = " + V_Ano.ToString();
            V_Filtros = V_Filtros + "   ) as '1', ";

            // The month is advanced with wrap-around, so 12 becomes 1 and the year goes up.
            // Starting at 9, the six columns cover months 9, 10, 11, 12, 1 and 2, ending with the
            // month before the current one.
            V_Mes++;
            if (V_Mes > 12)
            {
                V_Mes = 1;
                V_Ano++;
            }
            V_Filtros = V_Filtros + "  (select  ";
            V_Filtros = V_Filtros + "    coalesce(sum(MVItens.QuantidadeReal), '0') as Quantidade  ";
            V_Filtros = V_Filtros + "   from MV, MVItens   ";
            V_Filtros = V_Filtros + "  where MV.Fato = 'ENT'   ";
            V_Filtros = V_Filtros + "    and MV.TipoNota <> 'R'   ";
            V_Filtros = V_Filtros + "    and MVItens.SeqNota = MV.Seq   ";
            V_Filtros = V_Filtros + "    and MVItens.Produto = '" + codigoProduto.Trim() + "' ";
            V_Filtros = V_Filtros + "    and Month(MV.DataEmissao) = " + V_Mes.ToString("##");
            V_Filtros = V_Filtros + "    and Year(MV.DataEmissao) = " + V_Ano.ToString();
            V_Filtros = V_Filtros + "   ) as '2', ";

            V_Mes++;
            if (V_Mes > 12)
            {
                V_Mes = 1;
                V_Ano++;
            }
            V_Filtros = V_Filtros + "  (select  ";
            V_Filtros = V_Filtros + "    coalesce(sum(MVItens.QuantidadeReal), '0') as Quantidade  ";
            V_Filtros = V_Filtros + "   from MV, MVItens   ";
            V_Filtros = V_Filtros + "  where MV.Fato = 'ENT'   ";
            V_Filtros = V_Filtros + "    and MV.TipoNota <> 'R'   ";
            V_Filtros = V_Filtros + "    and MVItens.SeqNota = MV.Seq   ";
            V_Filtros = V_Filtros + "    and MVItens.Produto = '" + codigoProduto.Trim() + "' ";
            V_Filtros = V_Filtros + "    and Month(MV.DataEmissao) = " + V_Mes.ToString("##");
            V_Filtros = V_Filtros + "    and Year(MV.DataEmissao) = " + V_Ano.ToString();
            V_Filtros = V_Filtros + "   ) as '3', ";

            V_Mes++;
            if (V_Mes > 12)
            {
                V_Mes = 1;
                V_Ano++;
            }
            V_Filtros = V_Filtros + "  (select  ";
            V_Filtros = V_Filtros + "    coalesce(sum(MVItens.QuantidadeReal), '0') as Quantidade  ";
            V_Filtros = V_Filtros + "   from MV, MVItens   ";
            V_Filtros = V_Filtros + "  where MV.Fato = 'ENT'   ";
            V_Filtros = V_Filtros + "    and MV.TipoNota <> 'R'   ";
            V_Filtros = V_Filtros + "    and MVItens.SeqNota = MV.Seq   ";
            V_Filtros = V_Filtros + "    and MVItens.Produto = '" + codigoProduto.Trim() + "' ";
            V_Filtros = V_Filtros + "    and Month(MV.DataEmissao) = " + V_Mes.ToString("##");
            V_Filtros = V_Filtros + "    and Year(MV.DataEmissao) = " + V_Ano.ToString();
            V_Filtros = V_Filtros + "   ) as '4', ";

            V_Mes++;
            if (V_Mes > 12)
            {
                V_Mes = 1;
                V_Ano++;
            }
            V_Filtros = V_Filtros + "  (select  ";
            V_Filtros = V_Filtros + "    coalesce(sum(MVItens.QuantidadeReal), '0') as Quantidade  ";
            V_Filtros = V_Filtros + "   from MV, MVItens   ";
            V_Filtros = V_Filtros + "  where MV.Fato = 'ENT'   ";
            V_Filtros = V_Filtros + "    and MV.TipoNota <> 'R'   ";
            V_Filtros = V_Filtros + "    and MVItens.SeqNota = MV.Seq   ";
            V_Filtros = V_Filtros + "    and MVItens.Produto = '" + codigoProduto.Trim() + "' ";
            V_Filtros = V_Filtros + "    and Month(MV.DataEmissao) = " + V_Mes.ToString("##");
            V_Filtros = V_Filtros + "    and Year(MV.DataEmissao) = " + V_Ano.ToString();
            V_Filtros = V_Filtros + "   ) as '5', ";

            V_Mes++;
            if (V_Mes > 12)
            {
                V_Mes = 1;
                V_Ano++;
            }
            V_Filtros = V_Filtros + "  (select  ";
            V_Filtros = V_Filtros + "    coalesce(sum(MVItens.QuantidadeReal), '0') as Quantidade  ";
            V_Filtros = V_Filtros + "   from MV, MVItens   ";
            V_Filtros = V_Filtros + "  where MV.Fato = 'ENT'   ";
            V_Filtros = V_Filtros + "    and MV.TipoNota <> 'R'   ";
            V_Filtros = V_Filtros + "    and MVItens.SeqNota = MV.Seq   ";
            V_Filtros = V_Filtros + "    and MVItens.Produto = '" + codigoProduto.Trim() + "' ";
            V_Filtros = V_Filtros + "    and Month(MV.DataEmissao) = " + V_Mes.ToString("##");
            V_Filtros = V_Filtros + "    and Year(MV.DataEmissao) = " + V_Ano.ToString();
            V_Filtros = V_Filtros + "   ) as '6', ";


            // No month advance follows the sixth column; X and Y are filtered by V_DataInf instead
            // of month and year.
            V_Filtros = V_Filtros + "  (select  ";
            V_Filtros = V_Filtros + "    coalesce(sum(MVItens.QuantidadeReal), '0') as Quantidade  ";
            V_Filtros = V_Filtros + "   from MV, MVItens   ";
            V_Filtros = V_Filtros + "  where MV.Fato = 'ENT'   ";
            V_Filtros = V_Filtros + "    and MV.TipoNota <> 'R'  ";
            // X sums entries whose ChaveNFe is non-empty and Y those whose ChaveNFe is the empty
            // string, so Total below is their sum.
            V_Filtros = V_Filtros + "    and MV.ChaveNFe <> ''  ";
            V_Filtros = V_Filtros + "    and MVItens.SeqNota = MV.Seq   ";
            V_Filtros = V_Filtros + "    and MVItens.Produto = '" + codigoProduto.Trim() + "' ";
            // The literal is the start year, two-digit month and "01", i.e. the first day of the
            // start month as yyyyMMdd. For a four-digit year "##" and ToString() give the same
            // digits. There is no upper bound, so X and Y run up to the present, including the
            // current month that the six monthly columns leave out.
            V_Filtros = V_Filtros + "    and MV.DataEmissao > '" + V_DataInf.Year.ToString("##") + V_DataInf.Month.ToString("00") + "01'  ";
            V_Filtros = V_Filtros + "   ) as 'X',  ";

            V_Filtros = V_Filtros + "  (select  ";
            V_Filtros = V_Filtros + "    coalesce(sum(MVItens.QuantidadeReal), '0') as Quantidade  ";
            V_Filtros = V_Filtros + "   from MV, MVItens   ";
            V_Filtros = V_Filtros + "  where MV.Fato = 'ENT'   ";
            V_Filtros = V_Filtros + "    and MV.TipoNota <> 'R'  ";
            V_Filtros = V_Filtros + "    and MV.ChaveNFe = ''  ";
            V_Filtros = V_Filtros + "    and MVItens.SeqNota = MV.Seq   ";
            V_Filtros = V_Filtros + "    and MVItens.Produto = '" + codigoProduto.Trim() + "' ";
            V_Filtros = V_Filtros + "    and MV.DataEmissao > '" + V_DataInf.Year.ToString() + V_DataInf.Month.ToString("00") + "01'  ";
            V_Filtros = V_Filtros + "   ) as 'Y'  ";

            DataSet vResultado = new DataSet();
            Persistencia.Cadastro.PesquisaDAL.Pesquisar(V_Filtros, vResultado, null);

            IList<Modelo.Cadastro.Tupla> _listTupla = new List<Modelo.Cadastro.Tupla>();

            // Month and year are reset to the window start because building the query advanced
            // them; the labels must line up with columns '1' to '6'.
            V_Data = System.DateTime.Now;
            V_Data = V_Data.AddMonths(-6);
            V_Mes = V_Data.Month;

            V_Data = System.DateTime.Now;
            V_Data = V_Data.AddMonths(-6);
            V_Ano = V_Data.Year;

            // The query has no FROM at its top level, so it yields a single row and this body runs
            // once, binding the grid with that row's values.
            for (int i = 0; i < vResultado.Tables[0].Rows.Count; i++)
            {
                System.Data.DataRow vDataRow = vResultado.Tables[0].Rows[i];

                Modelo.Cadastro.Tupla _tupla = new Modelo.Cadastro.Tupla();
                // Labels are zero-padded month, slash and year, e.g. "09/" followed by the year,
                // unlike the unpadded month used in the SQL.
                _tupla.C1 = V_Mes.ToString("00") + "/" + V_Ano.ToString();
                // Each value is parsed and formatted with N2, so the list holds strings already
                // rounded to two decimals in the current culture.
                _tupla.C2 = decimal.Parse(vDataRow["1"]?.ToString() ?? "0").ToString("N2");
                _listTupla.Add(_tupla);

                V_Mes++;
                if (V_Mes > 12)
                {
                    V_Mes = 1;
                    V_Ano++;
                }

                _tupla = new Modelo.Cadastro.Tupla();
                _tupla.C1 = V_Mes.ToString("00") + "/" + V_Ano.ToString();
                _tupla.C2 = decimal.Parse(vDataRow["2"]?.ToString() ?? "0").ToString("N2");
                _listTupla.Add(_tupla);

                V_Mes++;
                if (V_Mes > 12)
                {
                    V_Mes = 1;
                    V_Ano++;
                }

                _tupla = new Modelo.Cadastro.Tupla();
                _tupla.C1 = V_Mes.ToString("00") + "/" + V_Ano.ToString();
                _tupla.C2 = decimal.Parse(vDataRow["3"]?.ToString() ?? "0").ToString("N2");
                _listTupla.Add(_tupla);

                V_Mes++;
                if (V_Mes > 12)
                {
                    V_Mes = 1;
                    V_Ano++;
                }

                _tupla = new Modelo.Cadastro.Tupla();
                _tupla.C1 = V_Mes.ToString("00") + "/" + V_Ano.ToString();
                _tupla.C2 = decimal.Parse(vDataRow["4"]?.ToString() ?? "0").ToString("N2");
                _listTupla.Add(_tupla);

                V_Mes++;
                if (V_Mes > 12)
                {
                    V_Mes = 1;
                    V_Ano++;
                }

                _tupla = new Modelo.Cadastro.Tupla();
                _tupla.C1 = V_Mes.ToString("00") + "/" + V_Ano.ToString();
                _tupla.C2 = decimal.Parse(vDataRow["5"]?.ToString() ?? "0").ToString("N2");
                _listTupla.Add(_tupla);

                V_Mes++;
                if (V_Mes > 12)
                {
                    V_Mes = 1;
                    V_Ano++;
                }

                _tupla = new Modelo.Cadastro.Tupla();
                _tupla.C1 = V_Mes.ToString("00") + "/" + V_Ano.ToString();
                _tupla.C2 = decimal.Parse(vDataRow["6"]?.ToString() ?? "0").ToString("N2");
                _listTupla.Add(_tupla);

                // The X pair is kept in its own variable so its value can be added to Y's when the
                // total is built.
                Modelo.Cadastro.Tupla _tuplaX = new Modelo.Cadastro.Tupla();
                _tuplaX.C1 = "Total X";
                _tuplaX.C2 = decimal.Parse(vDataRow["X"]?.ToString() ?? "0").ToString("N2");
                _listTupla.Add(_tuplaX);

                _tupla = new Modelo.Cadastro.Tupla();
                _tupla.C1 = "Total Y";
                _tupla.C2 = decimal.Parse(vDataRow["Y"]?.ToString() ?? "0").ToString("N2");
                _listTupla.Add(_tupla);

                // The total reparses the N2 strings, so it adds the rounded values; decimal.Parse
                // accepts the group separators N2 inserted, e.g. 1,234.50 + 15.50 = 1,250.00.
                decimal _total = decimal.Parse(_tuplaX.C2) + decimal.Parse(_tupla.C2);
                _tupla = new Modelo.Cadastro.Tupla();
                _tupla.C1 = "Total";
                _tupla.C2 = _total.ToString("N2");
                _listTupla.Add(_tupla);

                _tupla = new Modelo.Cadastro.Tupla();
                _tupla.C1 = "Média";
                // The average always divides by 6, whatever number of months had movement, e.g.
                // 1,250 / 6 = 208.33.
                _tupla.C2 = (_total / 6).ToString("N2");
                _listTupla.Add(_tupla);

                GridComprasMensais.DataSource = _listTupla;
            }

                // Saídas do produto
                V_Data = System.DateTime.Now;
                // Exits use the same window start as entries, recomputed from the current time.
                V_Data = V_Data.AddMonths(-6);
                V_Mes = V_Data.Month;
                V_Ano = V_Data.Year;

                V_Filtros = "";
                V_Filtros = V_Filtros + "  select ";
                V_Filtros = V_Filtros + "  (select ";
                V_Filtros = V_Filtros + "    coalesce(sum(MVItens.QuantidadeReal), '0') as Quantidade ";
                V_Filtros = V_Filtros + "   from MV, MVItens  ";
                // The parentheses keep the OR inside the filter; without them AND binds tighter
                // and the product, note type and month conditions would apply only to the 'SIN'
                // side.
                V_Filtros = V_Filtros + "  where (MV.Fato = 'SAI' or MV.Fato = 'SIN') ";
                V_Filtros = V_Filtros + "    and MV.TipoNota <> 'R'  ";
                V_Filtros = V_Filtros + "    and MVItens.SeqNota = MV.Seq  ";
                V_Filtros = V_Filtros + "    and MVItens.Produto = '" + codigoProduto.Trim() + "' ";
                V_Filtros = V_Filtros + "    and Month(MV.DataEmissao) = " + V_Mes.ToString("##");
                V_Filtros = V_Filtros + "    and Year(MV.DataEmissao) = " + V_Ano.ToString();
                V_Filtros = V_Filtros + "   ) as '1', ";

                V_Mes++;
                if (V_Mes > 12)
                {
                    V_Mes = 1;
                    V_Ano++;
                }
                V_Filtros = V_Filtros + "  (select  ";
                V_Filtros = V_Filtros + "    coalesce(sum(MVItens.QuantidadeReal), '0') as Quantidade  ";
                V_Filtros = V_Filtros + "   from MV, MVItens   ";
                V_Filtros = V_Filtros + "  where (MV.Fato = 'SAI' or MV.Fato = 'SIN') ";
                V_Filtros = V_Filtros + "    and MV.TipoNota <> 'R'   ";
                V_Filtros = V_Filtros + "    and MVItens.SeqNota = MV.Seq   ";
                V_Filtros = V_Filtros + "    and MVItens.Produto = '" + codigoProduto.Trim() + "' ";
                V_Filtros = V_Filtros + "    and Month(MV.DataEmissao) = " + V_Mes.ToString("##");
                V_Filtros = V_Filtros + "    and Year(MV.DataEmissao) = " + V_Ano.ToString();
                V_Filtros = V_Filtros + "   ) as '2', ";

                V_Mes++;
                if (V_Mes > 12)
                {
                    V_Mes = 1;
                    V_Ano++;
                }
                V_Filtros = V_Filtros + "  (select  ";
                V_Filtros = V_Filtros + "    coalesce(sum(MVItens.QuantidadeReal), '0') as Quantidade  ";
                V_Filtros = V_Filtros + "   from MV, MVItens   ";
                V_Filtros = V_Filtros + "  where (MV.Fato = 'SAI' or MV.Fato = 'SIN') ";
                V_Filtros = V_Filtros + "    and MV.TipoNota <> 'R'   ";
                V_Filtros = V_Filtros + "    and MVItens.SeqNota = MV.Seq   ";
                V_Filtros = V_Filtros + "    and MVItens.Produto = '" + codigoProduto.Trim() + "' ";
                V_Filtros = V_Filtros + "    and Month(MV.DataEmissao) = " + V_Mes.ToString("##");
                V_Filtros = V_Filtros + "    and Year(MV.DataEmissao) = " + V_Ano.ToString();
                V_Filtros = V_Filtros + "   ) as '3', ";

                V_Mes++;
                if (V_Mes > 12)
                {
                    V_Mes = 1;
                    V_Ano++;
                }
                V_Filtros = V_Filtros + "  (select  ";
                V_Filtros = V_Filtros + "    coalesce(sum(MVItens.QuantidadeReal), '0') as Quantidade  ";
                V_Filtros = V_Filtros + "   from MV, MVItens   ";
                V_Filtros = V_Filtros + "  where (MV.Fato = 'SAI' or MV.Fato = 'SIN') ";
                V_Filtros = V_Filtros + "    and MV.TipoNota <> 'R'   ";
                V_Filtros = V_Filtros + "    and MVItens.SeqNota = MV.Seq   ";
                V_Filtros = V_Filtros + "    and MVItens.Produto = '" + codigoProduto.Trim() + "' ";
                V_Filtros = V_Filtros + "    and Month(MV.DataEmissao) = " + V_Mes.ToString("##");
                V_Filtros = V_Filtros + "    and Year(MV.DataEmissao) = " + V_Ano.ToString();
                V_Filtros = V_Filtros + "   ) as '4', ";

                V_Mes++;
                if (V_Mes > 12)
                {
                    V_Mes = 1;
                    V_Ano++;
                }
                V_Filtros = V_Filtros + "  (select  ";
                V_Filtros = V_Filtros + "    coalesce(sum(MVItens.QuantidadeReal), '0') as Quantidade  ";
                V_Filtros = V_Filtros + "   from MV, MVItens   ";
                V_Filtros = V_Filtros + "  where (MV.Fato = 'SAI' or MV.Fato = 'SIN') ";
                V_Filtros = V_Filtros + "    and MV.TipoNota <> 'R'   ";
                V_Filtros = V_Filtros + "    and MVItens.SeqNota = MV.Seq   ";
                V_Filtros = V_Filtros + "    and MVItens.Produto = '" + codigoProduto.Trim() + "' ";
                V_Filtros = V_Filtros + "    and Month(MV.DataEmissao) = " + V_Mes.ToString("##");
                V_Filtros = V_Filtros + "    and Year(MV.DataEmissao) = " + V_Ano.ToString();
                V_Filtros = V_Filtros + "   ) as '5', ";

                V_Mes++;
                if (V_Mes > 12)
                {
                    V_Mes = 1;
                    V_Ano++;
                }
                V_Filtros = V_Filtros + "  (select  ";
                V_Filtros = V_Filtros + "    coalesce(sum(MVItens.QuantidadeReal), '0') as Quantidade  ";
                V_Filtros = V_Filtros + "   from MV, MVItens   ";
                V_Filtros = V_Filtros + "  where (MV.Fato = 'SAI' or MV.Fato = 'SIN') ";
                V_Filtros = V_Filtros + "    and MV.TipoNota <> 'R'   ";
                V_Filtros = V_Filtros + "    and MVItens.SeqNota = MV.Seq   ";
                V_Filtros = V_Filtros + "    and MVItens.Produto = '" + codigoProduto.Trim() + "' ";
                V_Filtros = V_Filtros + "    and Month(MV.DataEmissao) = " + V_Mes.ToString("##");
                V_Filtros = V_Filtros + "    and Year(MV.DataEmissao) = " + V_Ano.ToString();
                V_Filtros = V_Filtros + "   ) as '6', ";


                V_Filtros = V_Filtros + "  (select  ";
                V_Filtros = V_Filtros + "    coalesce(sum(MVItens.QuantidadeReal), '0') as Quantidade  ";
                V_Filtros = V_Filtros + "   from MV, MVItens   ";
                V_Filtros = V_Filtros + "  where (MV.Fato = 'SAI' or MV.Fato = 'SIN') ";
                V_Filtros = V_Filtros + "    and MV.TipoNota <> 'R'  ";
                V_Filtros = V_Filtros + "    and MV.ChaveNFe <> ''  ";
                V_Filtros = V_Filtros + "    and MVItens.SeqNota = MV.Seq   ";
                V_Filtros = V_Filtros + "    and MVItens.Produto = '" + codigoProduto.Trim() + "' ";
                // X and Y for exits reuse V_DataInf from the entries section, so both grids total
                // over the same period.
                V_Filtros = V_Filtros + "    and MV.DataEmissao > '" + V_DataInf.Year.ToString("##") + V_DataInf.Month.ToString("00") + "01'  ";
                V_Filtros = V_Filtros + "   ) as 'X',  ";

                V_Filtros = V_Filtros + "  (select  ";
                V_Filtros = V_Filtros + "    coalesce(sum(MVItens.QuantidadeReal), '0') as Quantidade  ";
                V_Filtros = V_Filtros + "   from MV, MVItens   ";
                V_Filtros = V_Filtros + "  where (MV.Fato = 'SAI' or MV.Fato = 'SIN') ";
                V_Filtros = V_Filtros + "    and MV.TipoNota <> 'R'  ";
                V_Filtros = V_Filtros + "    and MV.ChaveNFe = ''  ";
                V_Filtros = V_Filtros + "    and MVItens.SeqNota = MV.Seq   ";
                V_Filtros = V_Filtros + "    and MVItens.Produto = '" + codigoProduto.Trim() + "' ";
                V_Filtros = V_Filtros + "    and MV.DataEmissao > '" + V_DataInf.Year.ToString() + V_DataInf.Month.ToString("00") + "01'  ";
                V_Filtros = V_Filtros + "   ) as 'Y'  ";

                DataSet vResultado1 = new DataSet();
                Persistencia.Cadastro.PesquisaDAL.Pesquisar(V_Filtros, vResultado1, null);

                IList<Modelo.Cadastro.Tupla> _listTupla1 = new List<Modelo.Cadastro.Tupla>();

                // Reset to the window start again so the labels match the exit columns just as
                // they do for entries.
                V_Data = System.DateTime.Now;
                V_Data = V_Data.AddMonths(-6);
                V_Mes = V_Data.Month;

                V_Data = System.DateTime.Now;
                V_Data = V_Data.AddMonths(-6);
                V_Ano = V_Data.Year;

                // Same single-row shape as the entries result: six monthly pairs, X, Y, Total and
                // Média, bound to GridGiro.
                for (int i = 0; i < vResultado1.Tables[0].Rows.Count; i++)
                {
                    System.Data.DataRow vDataRow = vResultado1.Tables[0].Rows[i];

                    Modelo.Cadastro.Tupla _tupla = new Modelo.Cadastro.Tupla();
                    _tupla.C1 = V_Mes.ToString("00") + "/" + V_Ano.ToString();
                    _tupla.C2 = decimal.Parse(vDataRow["1"]?.ToString() ?? "0").ToString("N2");
                    _listTupla1.Add(_tupla);

                    V_Mes++;
                    if (V_Mes > 12)
                    {
                        V_Mes = 1;
                        V_Ano++;
                    }

                    _tupla = new Modelo.Cadastro.Tupla();
                    _tupla.C1 = V_Mes.ToString("00") + "/" + V_Ano.ToString();
                    _tupla.C2 = decimal.Parse(vDataRow["2"]?.ToString() ?? "0").ToString("N2");
                    _listTupla1.Add(_tupla);

                    V_Mes++;
                    if (V_Mes > 12)
                    {
                        V_Mes = 1;
                        V_Ano++;
                    }

                    _tupla = new Modelo.Cadastro.Tupla();
                    _tupla.C1 = V_Mes.ToString("00") + "/" + V_Ano.ToString();
                    _tupla.C2 = decimal.Parse(vDataRow["3"]?.ToString() ?? "0").ToString("N2");
                    _listTupla1.Add(_tupla);

                    V_Mes++;
                    if (V_Mes > 12)
                    {
                        V_Mes = 1;
                        V_Ano++;
                    }

                    _tupla = new Modelo.Cadastro.Tupla();
                    _tupla.C1 = V_Mes.ToString("00") + "/" + V_Ano.ToString();
                    _tupla.C2 = decimal.Parse(vDataRow["4"]?.ToString() ?? "0").ToString("N2");
                    _listTupla1.Add(_tupla);

                    V_Mes++;
                    if (V_Mes > 12)
                    {
                        V_Mes = 1;
                        V_Ano++;
                    }

                    _tupla = new Modelo.Cadastro.Tupla();
                    _tupla.C1 = V_Mes.ToString("00") + "/" + V_Ano.ToString();
                    _tupla.C2 = decimal.Parse(vDataRow["5"]?.ToString() ?? "0").ToString("N2");
                    _listTupla1.Add(_tupla);

                    V_Mes++;
                    if (V_Mes > 12)
                    {
                        V_Mes = 1;
                        V_Ano++;
                    }

                    _tupla = new Modelo.Cadastro.Tupla();
                    _tupla.C1 = V_Mes.ToString("00") + "/" + V_Ano.ToString();
                    _tupla.C2 = decimal.Parse(vDataRow["6"]?.ToString() ?? "0").ToString("N2");
                    _listTupla1.Add(_tupla);

                    Modelo.Cadastro.Tupla _tuplaX = new Modelo.Cadastro.Tupla();
                    _tuplaX.C1 = "Total X";
                    _tuplaX.C2 = decimal.Parse(vDataRow["X"]?.ToString() ?? "0").ToString("N2");
                    _listTupla1.Add(_tuplaX);

                    _tupla = new Modelo.Cadastro.Tupla();
                    _tupla.C1 = "Total Y";
                    _tupla.C2 = decimal.Parse(vDataRow["Y"]?.ToString() ?? "0").ToString("N2");
                    _listTupla1.Add(_tupla);

                    decimal _total = decimal.Parse(_tuplaX.C2) + decimal.Parse(_tupla.C2);
                    _tupla = new Modelo.Cadastro.Tupla();
                    _tupla.C1 = "Total";
                    _tupla.C2 = _total.ToString("N2");
                    _listTupla1.Add(_tupla);

                    _tupla = new Modelo.Cadastro.Tupla();
                    _tupla.C1 = "Média";
                    _tupla.C2 = (_total / 6).ToString("N2");
                    _listTupla1.Add(_tupla);

                    GridGiro.DataSource = _listTupla1;
                }
            }
            catch (Exception ex)
            {
                // Boxes and grids filled before a failure keep their new values, while those after
                // it keep what they showed before; focus then moves to BtSair.
                MessageBox.Show(this.Name + " - Falha na escolha do produto. \n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BtSair.Focus();
            }
        }

        /// <summary>
        /// Derives a purchase cost from the sale price in CmPrecoVendaReverso and the expense and
        /// margin percentages on the form, writing the results back to the margin boxes and
        /// CmPrecoCompraReverso.
        /// </summary>
        private void CalculoReverso()
        {
            try
            {
                string V_Erro = "";
                Modelo.Configuracao.RegraQualidade vregraqualidade = new Modelo.Configuracao.RegraQualidade();

                // V_Erro collects whatever text each check returns; the calculation goes on only
                // if it is still empty after all thirteen checks.
                V_Erro = V_Erro + Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmDespesa1.Text);
                V_Erro = V_Erro + Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmDespesa2.Text);
                V_Erro = V_Erro + Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmDespesa3.Text);
                V_Erro = V_Erro + Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmDespesa4.Text);
                V_Erro = V_Erro + Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmDespesa5.Text);
                V_Erro = V_Erro + Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmDespesa6.Text);
                V_Erro = V_Erro + Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmDespesa7.Text);
                V_Erro = V_Erro + Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmDespesa8.Text);
                V_Erro = V_Erro + Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmDespesa9.Text);

                V_Erro = V_Erro + Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(TbMargemLiquida.Text);
                V_Erro = V_Erro + Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(TbMarkup.Text);

                // The two price boxes are checked as values, the other eleven boxes as
                // percentages.
                V_Erro = V_Erro + Persistencia.Configuracao.RegraQualidadeDAL.ConsistirValor(CmPrecoVendaReverso.Text);
                V_Erro = V_Erro + Persistencia.Configuracao.RegraQualidadeDAL.ConsistirValor(CmPrecoCompraReverso.Text);

                vregraqualidade.Margem = 0;
                vregraqualidade.Markup = 0;
                vregraqualidade.Comissao = 0;
                vregraqualidade.CustoFixo = 0;
                vregraqualidade.IPI = 0;
                vregraqualidade.ICMS = 0;
                vregraqualidade.ST = 0;
                vregraqualidade.MVA = 0;
                vregraqualidade.PIS = 0;
                vregraqualidade.COFINS = 0;
                vregraqualidade.Outros = 0;

                decimal Comissao = 0;
                decimal CustoFixo = 0;
                decimal PIS = 0;
                decimal COFINS = 0;

                decimal PrecoVenda = 0;

                // On any validation message the method returns silently: no dialog is shown and
                // the output boxes keep their old values.
                if (V_Erro != "")
                {
                    return;
                }

                if (V_Erro == "")
                {
                    // TbMargemLiquida is read here as the margin but is overwritten at the end
                    // with vDespesasComMarkup, so a second call starts from the previous output
                    // rather than the user's entry.
                    vregraqualidade.Margem = decimal.Parse(TbMargemLiquida.Text);
                    vregraqualidade.Markup = decimal.Parse(TbMarkup.Text);

                    PrecoVenda = decimal.Parse(CmPrecoVendaReverso.Text);
                }

                // The nine expense percentages are summed, e.g. 8 + 12 + 0 × 7 gives 20.
                decimal vDespesas = decimal.Parse(CmDespesa1.Text) +
                    decimal.Parse(CmDespesa2.Text) +
                    decimal.Parse(CmDespesa3.Text) +
                    decimal.Parse(CmDespesa4.Text) +
                    decimal.Parse(CmDespesa5.Text) +
                    decimal.Parse(CmDespesa6.Text) +
                    decimal.Parse(CmDespesa7.Text) +
                    decimal.Parse(CmDespesa8.Text) +
                    decimal.Parse(CmDespesa9.Text);

                decimal dDespesas = vDespesas / 100;

                decimal vDespesasComMarkup = 2;
                if (vDespesas != 100)
                {
                    // With expenses of 20, dDespesas is 0.2 and the factor is 100 / 99.8 ≈ 1.0020;
                    // when the sum is exactly 100 the factor stays at 2.
                    vDespesasComMarkup = 100 / (100 - dDespesas);
                }

                // Gross margin is total expenses plus the margin read above, e.g. 20 + 10 = 30.
                decimal vMargemBruta = vDespesas + vregraqualidade.Margem;

                decimal vDespesasComMargem = (decimal)2;
                if (vMargemBruta != 100)
                {
                    // With gross margin 30 the factor is 100 / 70 ≈ 1.4286; at exactly 100 it
                    // stays at 2. Above 100 the factor is negative, which makes the cost below
                    // negative.
                    vDespesasComMargem = 100 / (100 - vMargemBruta);
                }

                decimal _despesas = Comissao * CustoFixo * PIS * COFINS / 100;
                decimal valorReverso = PrecoVenda;

                if (_despesas != 1)
                {
                    valorReverso = PrecoVenda / (1 - _despesas);
                }

                if (vDespesasComMargem != 0)
                {
                    // Dividing the price by the factor gives price × (100 − gross margin) / 100,
                    // e.g. 100 / 1.4286 ≈ 70.
                    valorReverso = valorReverso / vDespesasComMargem;
                }

                // Both margin boxes are written with N4 in the current culture, the same format
                // that later calls parse back.
                TbMargemBruta.Text = vMargemBruta.ToString("N4");
                TbMargemLiquida.Text = vDespesasComMarkup.ToString("N4");

                CmPrecoCompraReverso.Text = (valorReverso).ToString("N4");
            }
            catch (Exception ex)
            {
                // Parse or validation-call failures end up here; the output boxes keep whatever
                // had already been written before the exception.
                MessageBox.Show(this.Name + " - Falha no cálculo reverso. \n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BtSair.Focus();
            }
        }
}
}
