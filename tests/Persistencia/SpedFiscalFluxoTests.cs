using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Fiscal;
using Persistencia.Cadastro;
using Persistencia.Fiscal;
using Tests.Database;
using Tests.Telas;
using Xunit;

namespace Tests.Persistencia;

// The EFD file of this month, made by Fluxo over notes of the seeded series saved through the note
// service: purchases and a sale of a pie, a pie divided into slices (an internal exit and entry marked
// DIV) and the slices' inventory recorded on the last day. Block H lists the inventory under its
// total, block K the stock and the division, the sale's ICMS of the seeded rules (18 % of 6,00) goes into
// its C100, its C190 and the E110 debits, and every closing count (H990, K990, 9900, 9990, 9999)
// matches the lines.
[Collection("Banco")]
public class SpedFiscalFluxoTests
{
    [Fact]
    public void Fluxo_EscreveInventarioEBlocoKComContagensQueBatem()
    {
        Tela.Prepara();
        var cultura = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        var torta = Tela.Produto("TSTH01", "Torta inteira");
        var fatia = Tela.Produto("TSTH02", "Fatia de torta");
        var producao = new Operacao { Id = "TSTHPROD", Nome = "Producao", Fato = "EIN", Transacao = "PRODUCAO", NaturezaOperacao = "Producao", NaturezaFinanceira = "01" };
        var consumo = new Operacao { Id = "TSTHCONS", Nome = "Consumo", Fato = "SIN", Transacao = "CONSUMOIND", NaturezaOperacao = "Consumo", NaturezaFinanceira = "01" };
        DateTime fim = DateTime.Today.AddDays(1 - DateTime.Today.Day).AddMonths(1).AddDays(-1);
        var notas = new List<MV>();
        MV Nota(string fato, Produto produto, Operacao operacao = null, string tipoProducao = "NEN") =>
            FmMVSaidaTests.Nota(fato, produto, n =>
            {
                n.DataEntSai = DateTime.Today;
                n.TipoProducao = tipoProducao;
                if (fato == "ENT") n.Numero = notas.Count + 1;
                // the sale's ICMS as the seeded tax ICMS18 gives it, under its fiscal rule LF11
                if (fato == "SAI") n.Itens[0].Impostos.Add(new MVImposto { CodImposto = "ICMS", CodCST = "00", VrBase = 6m, Aliquota = 18m, Valor = 1.08m, FlagCredDeb = "D", CodRegraFiscal = "LF11" });
                if (operacao == null) return;
                // An internal note's agent is the cost centre, as the production screens make it.
                var ccusto = new CCusto { Codigo = "01" };
                CCustoDAL.Ler(ccusto);
                n.Agente = new Agente(ccusto);
                n.Operacao.Id = operacao.Id;
                if (fato == "SIN") n.Itens[0].CFOP.Codigo = "5102";
            });
        try
        {
            OperacaoDAL.Incluir(producao);
            OperacaoDAL.Incluir(consumo);
            notas.Add(Nota("ENT", torta));
            notas.Add(Nota("ENT", torta));
            notas.Add(Nota("SAI", torta));
            notas.Add(Nota("SIN", torta, consumo, "DIV"));
            notas.Add(Nota("EIN", fatia, producao, "DIV"));
            InventarioProdutosDAL.Incluir(new InventarioProdutos { CodProduto = fatia.Codigo, Filial = "01", Data = fim, Saldo = 3, Custo = 2.5m });

            var sped = new SpedFiscal { DataInicial = fim.AddDays(1 - fim.Day), DataFinal = fim, GeraInventario = true, DataSaldo = fim, GeraBlocoK = "C" };
            sped.Filial.Codigo = "01";
            FilialDAL.Ler(sped.Filial);
            var linhas = SpedFiscalDAL.Fluxo(sped).Rows.Cast<DataRow>().Select(r => r["Registro"].ToString()).ToList();

            string hoje = DateTime.Today.ToString("ddMMyyyy");
            Assert.Equal(3, linhas.Count(l => l.StartsWith("|C100|")));
            var venda = linhas.Single(l => l.StartsWith("|C100|1|")).Split('|');
            Assert.Equal((6m, 1.08m), (decimal.Parse(venda[21]), decimal.Parse(venda[22])));
            Assert.Contains("|C190|000|5102|18,00|6,00|6,00|1,08|0,00|0,00|0,00|0,00||", linhas);
            Assert.StartsWith("|E110|1,08|", linhas.Single(l => l.StartsWith("|E110|")));
            Assert.Equal(new[] { "|H001|0|", "|H005|" + fim.ToString("ddMMyyyy") + "|7,50|01|", "|H010|TSTH02|UNID|3,000|2,500000|7,50|0|||||", "|H990|4|" },
                linhas.Where(l => l.StartsWith("|H")));
            Assert.Contains("|K200|" + fim.ToString("ddMMyyyy") + "|TSTH02|3,000|0||", linhas);
            int k210 = linhas.IndexOf("|K210|" + hoje + "|" + hoje + "||TSTH01|3,000000|");
            Assert.Equal("|K215|TSTH02|3,000000|", linhas[k210 + 1]);
            Assert.Equal("|K990|" + linhas.Count(l => l.StartsWith("|K")) + "|", linhas.Single(l => l.StartsWith("|K990|")));
            foreach (var registro in linhas.GroupBy(l => l.Split('|')[1]))
                Assert.Contains("|9900|" + registro.Key + "|" + registro.Count() + "|", linhas);
            Assert.Equal("|9990|" + linhas.Count(l => l.StartsWith("|9")) + "|", linhas[linhas.Count - 2]);
            Assert.Equal("|9999|" + linhas.Count + "|", linhas.Last());
        }
        finally
        {
            notas.ForEach(FmMVSaidaTests.Remove);
            CadastrosBancoTests.Executa("delete from InventarioProdutos where Produto = @Codigo", fatia.Codigo);
            OperacaoDAL.Excluir(producao);
            OperacaoDAL.Excluir(consumo);
            Tela.RemoveProduto(torta.Codigo);
            Tela.RemoveProduto(fatia.Codigo);
            Thread.CurrentThread.CurrentCulture = cultura;
        }
    }

    // A third-party entry of three items whose middle one only has an IPI that is not credited
    // (CST 49): the IPI goes into that item's C170 value and not into the others', in whatever order
    // the items are read.
    [Fact]
    public void Fluxo_EntradaComIpiSoNoItemDoMeio_OsOutrosC170NaoLevamOIpi()
    {
        Tela.Prepara();
        var cultura = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        var torta = Tela.Produto("TSTH03", "Torta sem IPI");
        var fatia = Tela.Produto("TSTH04", "Fatia com IPI");
        CadastrosBancoTests.Executa("insert into RegrasFiscais (Codigo, Nome) values (@Codigo, 'IPI'); insert into RegrasFiscaisItens (RegraFiscal, Imposto, Coluna, TipoValor, FlagSoma) values (@Codigo, 'IPI', 'PTRIB', 'IPI', '+'); " +
            "insert into CST (Imposto, EntSai, Codigo, Descricao, ContraPartida, Tributado, Validade, RegraFiscal) values ('IPI', 'E', '49', 'Outras entradas', '99', 'N', '2099-12-31', @Codigo)", "TSTIPI");
        MV nota = null;
        try
        {
            nota = FmMVSaidaTests.Nota("ENT", torta, n =>
            {
                n.DataEntSai = DateTime.Today;
                n.Numero = 991;
                n.Valor = n.VrMercadoria = 18m;
                foreach (var produto in new[] { fatia, torta })
                {
                    var item = new MVItem { Item = n.Itens.Count + 1, Nome = produto.Nome, Quantidade = 3, QuantidadeReal = 3, VrUnit = 2m, Valor = 6m, CodSecundario = produto.Codigo, CodVendedor = "01" };
                    item.Produto.Codigo = produto.Codigo;
                    item.CFOP.Codigo = "1102";
                    n.Itens.Add(item);
                }
                n.Itens[1].Impostos.Add(new MVImposto { CodImposto = "IPI", CodCST = "49", VrBase = 6m, Aliquota = 10m, Valor = 0.6m, CodRegraFiscal = "TSTIPI" });
            });
            DateTime fim = DateTime.Today.AddDays(1 - DateTime.Today.Day).AddMonths(1).AddDays(-1);
            var sped = new SpedFiscal { DataInicial = fim.AddDays(1 - fim.Day), DataFinal = fim, GeraInventario = false, DataSaldo = fim, GeraBlocoK = "N" };
            sped.Filial.Codigo = "01";
            FilialDAL.Ler(sped.Filial);
            var linhas = SpedFiscalDAL.Fluxo(sped).Rows.Cast<DataRow>().Select(r => r["Registro"].ToString()).ToList();

            Assert.Equal(new[] { "6,00", "6,60", "6,00" }, Enumerable.Range(1, 3).Select(i => linhas.Single(l => l.StartsWith("|C170|" + i + "|")).Split('|')[7]));
        }
        finally
        {
            if (nota != null) FmMVSaidaTests.Remove(nota);
            CadastrosBancoTests.Executa("delete from CST where RegraFiscal = @Codigo; delete from RegrasFiscaisItens where RegraFiscal = @Codigo; delete from RegrasFiscais where Codigo = @Codigo", "TSTIPI");
            Tela.RemoveProduto(torta.Codigo);
            Tela.RemoveProduto(fatia.Codigo);
            Thread.CurrentThread.CurrentCulture = cultura;
        }
    }

    // A third-party entry recorded at 09:00 on the last day of last month (as Entradas keeps the time
    // of day) and paid in cash that day: its C100 has the entry date and the payment indicator 0.
    [Fact]
    public void Fluxo_EntradaAVistaNoUltimoDiaComHora_C100ComDataDeEntradaEPagamentoAVista()
    {
        Tela.Prepara();
        var cultura = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        var torta = Tela.Produto("TSTH05", "Torta a vista");
        DateTime fim = DateTime.Today.AddDays(-DateTime.Today.Day);
        MV nota = null;
        try
        {
            nota = FmMVSaidaTests.Nota("ENT", torta, n => { n.Numero = 992; n.DataEmissao = n.DataEntSai = fim.AddHours(9); });
            CadastrosBancoTests.Executa("insert into Contas (SeqNota, DataVencimento, Valor) select Seq, convert(date, DataEmissao), Valor from MV where Seq = @Codigo", nota.Seq.ToString());
            var sped = new SpedFiscal { DataInicial = fim.AddDays(1 - fim.Day), DataFinal = fim, GeraInventario = false, DataSaldo = fim, GeraBlocoK = "N" };
            sped.Filial.Codigo = "01";
            FilialDAL.Ler(sped.Filial);
            var c100 = SpedFiscalDAL.Fluxo(sped).Rows.Cast<DataRow>().Select(r => r["Registro"].ToString()).Single(l => l.StartsWith("|C100|0|1|1|55|00|1|992|")).Split('|');

            Assert.Equal((fim.ToString("ddMMyyyy"), "0"), (c100[11], c100[13]));
        }
        finally
        {
            if (nota != null)
            {
                CadastrosBancoTests.Executa("delete from Contas where SeqNota = @Codigo", nota.Seq.ToString());
                FmMVSaidaTests.Remove(nota);
            }
            Tela.RemoveProduto(torta.Codigo);
            Thread.CurrentThread.CurrentCulture = cultura;
        }
    }
}
