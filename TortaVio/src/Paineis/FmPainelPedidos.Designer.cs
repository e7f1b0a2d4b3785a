using Modelo.Cadastro;
using Syncfusion.WinForms.DataGrid.Enums;
using System.Drawing;
using System.Windows.Forms;
namespace TortaVio.Paineis
{
    partial class FmPainelPedidos
    {
        private void CmPedidos_QueryImageCellStyle(object sender, Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs e)
        {
            PedidoPainelCab Pedido = (PedidoPainelCab)e.Record;
            if (e.Column.MappingName == "Imagem")
            {
                Image img = TortaVio.Properties.Resources.QuadradoBranco;   // Sem Definir Envio
                if (Pedido.Atender.StartsWith("A"))
                { img = TortaVio.Properties.Resources.QuadradoVerde; } //TEM INFOS SEPARADO_SEPARADO_
                if (Pedido.Atender.StartsWith("B"))
                { img = TortaVio.Properties.Resources.QuadradoAmarelo; } //TEM ALGUM ITEM FALTANDO_FALTANDO_
                if (Pedido.Atender.StartsWith("F"))
                { img = TortaVio.Properties.Resources.QuadradoLaranja; } //DESCONHECIDA_DESCONHECIDA_
                if (Pedido.Atender.StartsWith("B"))
                { img = TortaVio.Properties.Resources.QuadradoVermelho; } //TODOS FALTANDO_NAOINICIADO_
                e.Image = img;
            }
        }

        private void CmPedidosItens_QueryImageCellStyle(object sender, Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs e)
        {
            PedidoPainel Pedido = (PedidoPainel)e.Record;
            if (e.Column.MappingName == "Imagem")
            {
                Image img = TortaVio.Properties.Resources.QuadradoBranco;   // Sem Definir Envio
                if (Pedido.ItemAtender.StartsWith("A"))
                { img = TortaVio.Properties.Resources.QuadradoVerde; } //TEM INFOS SEPARADO_SEPARADO_
                if (Pedido.ItemAtender.StartsWith("B"))
                { img = TortaVio.Properties.Resources.QuadradoAmarelo; } //TEM ALGUM ITEM FALTANDO_FALTANDO_
                if (Pedido.ItemAtender.StartsWith("F"))
                { img = TortaVio.Properties.Resources.QuadradoLaranja; } //DESCONHECIDA_DESCONHECIDA_
                if (Pedido.ItemAtender.StartsWith("B"))
                { img = TortaVio.Properties.Resources.QuadradoVermelho; } //TODOS FALTANDO_NAOINICIADO_
                e.Image = img;
            }
        }

        private void CmOrcamentos_QueryImageCellStyle(object sender, Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs e)
        {
            PedidoPainel Pedido = (PedidoPainel)e.Record;
            if (e.Column.MappingName == "Imagem")
            {
                Image img = TortaVio.Properties.Resources.QuadradoBranco;   // Sem Definir Envio
                if (Pedido.ItemAtender.StartsWith("A"))
                { img = TortaVio.Properties.Resources.QuadradoVerde; } //TEM INFOS SEPARADO_SEPARADO_
                if (Pedido.ItemAtender.StartsWith("B"))
                { img = TortaVio.Properties.Resources.QuadradoAmarelo; } //TEM ALGUM ITEM FALTANDO_FALTANDO_
                if (Pedido.ItemAtender.StartsWith("F"))
                { img = TortaVio.Properties.Resources.QuadradoLaranja; } //DESCONHECIDA_DESCONHECIDA_
                if (Pedido.ItemAtender.StartsWith("B"))
                { img = TortaVio.Properties.Resources.QuadradoVermelho; } //TODOS FALTANDO_NAOINICIADO_
                e.Image = img;
            }
        }

        private void CmBackorders_QueryImageCellStyle(object sender, Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs e)
        {
            PedidoPainel Pedido = (PedidoPainel)e.Record;
            if (e.Column.MappingName == "Imagem")
            {
                Image img = TortaVio.Properties.Resources.QuadradoBranco;   // Sem Definir Envio
                if (Pedido.ItemQuantidade > Pedido.ItemSaldo)
                { img = TortaVio.Properties.Resources.QuadradoLaranja; } //DESCONHECIDA_DESCONHECIDA_
                if (Pedido.ItemQuantidade <= Pedido.ItemSaldo)
                { img = TortaVio.Properties.Resources.QuadradoVerde; } //TEM INFOS SEPARADO_SEPARADO_
                e.Image = img;
            }
        }

        private void TbVendedoresLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                TortaVio.Pesquisa.FmVendedoresPesq Pesquisa = new TortaVio.Pesquisa.FmVendedoresPesq();
                Pesquisa.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    if (TbVendedoresLista.Text.Trim() == "" || TbVendedoresLista.Text.Trim() == "*")
                    { TbVendedoresLista.Text = Comum.PesquisaColuna1.Trim(); }
                    else
                    { TbVendedoresLista.Text = TbVendedoresLista.Text + "," + Comum.PesquisaColuna1.Trim(); }
                }
            }
        }
        private void TbPosicoesLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                TortaVio.Pedidos.FmPedidosPosicoesPesq Pesquisa = new TortaVio.Pedidos.FmPedidosPosicoesPesq();
                Pesquisa.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    if (TbPosicoesLista.Text.Trim() == "" || TbPosicoesLista.Text.Trim() == "*")
                    { TbPosicoesLista.Text = Comum.PesquisaColuna1.Trim(); }
                    else
                    { TbPosicoesLista.Text = TbPosicoesLista.Text + "," + Comum.PesquisaColuna1.Trim(); }
                }
            }
        }
    }
}
