/*
 * Builds a stock movement statement for the product code typed in CmCodigo, filtered by movement
 * kind, issue-date range and branch list, and shows both the item rows and an inbound/outbound
 * quantity summary. A SQL string is assembled from the form controls and run through
 * PesquisaDAL.Pesquisar into a DataSet. The first result table is walked once to total QReal by
 * movement direction into the form fields totalEntrada and totalSaida. The same table is then
 * bound to GridExtrato.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Styles;

namespace TortaVio.Cadastro
{
    public partial class FmProdutos : Form
    {
        private void MostragemExtrato()
        {
            // Each checkbox below switches on a pair of Fato codes for the IN list; codes whose
            // box is unchecked keep "XX", so the list always has six entries.
            string tipo1 = "XX";
            string tipo2 = "XX";
            string tipo3 = "XX";
            string tipo4 = "XX";
            string tipo5 = "XX";
            string tipo6 = "XX";

            // These are form fields, so they are reset here; otherwise a second call would add
            // onto the previous totals.
            totalSaida = 0;
            totalEntrada = 0;

            if (CmSaida.Checked)
            {
                tipo1 = "SAI";
                tipo6 = "STF";
            }

            if (CmEntrada.Checked)
            {
                tipo2 = "ENT";
                tipo5 = "ETF";
            }

            if (CmInterna.Checked)
            {
                tipo3 = "SIN";
                tipo4 = "EIN";
            }

            var emissão1 = CmDesdeExtrato.Value;
            var emissão2 = CmAteExtrato.Value;

            DataSet ds = new DataSet();
            ds.Clear();

            // NULLIF makes PrecoUnit null rather than failing when QuantidadeReal is zero. The
            // Clifor column takes its name from Clifor, CCustos or Filiais depending on whether
            // the Fato is external, internal or a branch transfer.
            string SQL = @" select
       MV.Seq, 
       MV.Serie, 
       MV.Numero, 
       MV.Fato,  
       MV.DataEmissao as DataEmissao, 
       MV.Filial, 
       coalesce(MVClifor.Vendedor, '') as Vendedor, 
       MVItens.Seq, 
       MVItens.Item, 
       ProdutosCodigos.Codigo, 
       MVItens.Nome, 
       convert(decimal(12,4), MVItens.Quantidade) as Quantidade, 
       convert(decimal(12,4), MVItens.QuantidadeReal) as QReal, 
       convert(decimal(12,4), (MVItens.Valor / NULLIF(MVItens.QuantidadeReal, 0))) as PrecoUnit, 
       MVItens.Valor, 
       MVItens.PedidoItem, 
       case 
           when MV.Status = 'N' then 'Normal' 
           else 'Cancel.' 
       end as Status, 
       case 
           when MV.Destinacao = 'I' then 'Indust. ' 
           when MV.Destinacao = 'C' then 'Consumo. ' 
           else 'Revenda' 
       end as Destinacao, 
       case 
           when MV.TipoNota = 'S' then 'Simb. ' 
           when MV.TipoNota = 'R' then 'Remessa' 
           else 'Normal' 
       end as TipoNota, 
       coalesce(MVTransportadoras.Nome, ' ') as Transportadora, 
       coalesce(Pedidos.Numero, '') as Pedido, 
       (RTRIM(MV.Filial) + '/' + RTRIM(MV.Serie) + '/' + trim(convert(char(10), MV.Numero))) as Nota, 
       case 
           when MV.Fato = 'ENT' or MV.Fato = 'SAI' then (select top 1 RTRIM(Nome) + ' ' + RTRIM(Codigo) from Clifor where Codigo = MVClifor.Clifor)  
           when MV.Fato = 'EIN' or MV.Fato = 'SIN' then (select top 1 RTRIM(Nome) + ' ' + RTRIM(Codigo) from CCustos where Codigo = MV.CCusto)  
           when MV.Fato = 'ETF' or MV.Fato = 'STF' then (select top 1 RTRIM(Nome) + ' ' + RTRIM(Codigo) from Filiais where Codigo = MV.Filial)  
       else '' 
       end as Clifor,
       MV.CCusto as CCusto
  from MV (ReadUncommitted)
       inner join MVItens (ReadUncommitted)
          on MV.Seq = MVItens.SeqNota 
       inner join ProdutosCodigos (ReadUncommitted)
          on ProdutosCodigos.Codigo = MVItens.Produto ";
            // This extra join condition keeps every ProdutosCodigos row whose CodigoPrincipal
            // equals the typed code; single quotes are doubled so the text stays inside the SQL
            // literal.
            SQL += "   and ProdutosCodigos.CodigoPrincipal = '" + CmCodigo.Text.Trim().Replace("'", "''") + "' ";

            SQL += @"  left join PedidosItens (ReadUncommitted)
    on   MVItens.PedidoItem = PedidosItens.Seq 
  left join Pedidos  (ReadUncommitted)
    on   PedidosItens.Pedido = Pedidos.Numero 
  left  join MVClifor  (ReadUncommitted)
   on   MVClifor.SeqNota = MV.Seq 
  left join MVTransportadoras  (ReadUncommitted)
   on   MVTransportadoras.SeqNota = MV.Seq 
where MV.Status = 'N'";
            // Both bounds are inclusive and compared as yyyyMMdd strings taken from the two date
            // pickers.
            SQL += "  and  (MV.DataEmissao >= '" + emissão1.ToString("yyyyMMdd") + "') ";
            SQL += "  and  (MV.DataEmissao <= '" + emissão2.ToString("yyyyMMdd") + "') ";
            SQL += "  and  (MV.Fato in ('" + tipo1 + "', '" + tipo2 + "', '" + tipo3 + "',  '" + tipo4 + "', '" + tipo5 + "', '" + tipo6 + "')) ";

            string Filiais2 = CmFilialLista.Text.Trim();
            // An empty box or "*" means no branch filter; any other text goes to Util.GetWhere,
            // whose result is appended to the WHERE clause.
            if ((Filiais2 != "") && 
                (Filiais2 != "*"))
            {
                SQL += Modelo._Util.Util.GetWhere("MV.Filial", Filiais2);
            }

            // Newest issue dates come first, and rows from the same date are grouped by Fato.
            SQL += " order by MV.DataEmissao DESC, MV.Fato  ";

            Persistencia.Cadastro.PesquisaDAL.Pesquisar(SQL, ds, null);

            DataTable dataTable = ds.Tables[0];

            for (int x = 0; x < dataTable.Rows.Count; x++)
            {
                DataRow row = dataTable.Rows[x];
                string Fato = row["Fato"].ToString().Trim();
                
                // Codes starting with S (SAI, SIN, STF) count as outbound and codes starting with
                // E (ENT, EIN, ETF) as inbound. For example, ENT rows with QReal 10 and 5 and one
                // SAI row with 4 give Entrada 15.0000, Saída 4.0000 and a difference of 11.0000.
                if (Fato.StartsWith("S"))
                    totalSaida += decimal.Parse(row["QReal"].ToString());
                    
                if (Fato.StartsWith("E"))
                    totalEntrada += decimal.Parse(row["QReal"].ToString());
            }

            string text = "";
            text += " Resumo do Extrato" + Environment.NewLine + Environment.NewLine;
            text += " Entrada:     " + totalEntrada.ToString("N4") + Environment.NewLine;
            text += " Saída:       " + totalSaida.ToString("N4") + Environment.NewLine + Environment.NewLine;
            text += " Ent - Saída: " + (totalEntrada - totalSaida).ToString("N4") + Environment.NewLine;

            CmResumoEntradaSaida.Text = text;
            // The grid shows the same table that was totalled, so the rows and the summary always
            // come from one query result.
            GridExtrato.DataSource = ds.Tables[0];
        }
    }
}
