using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using DfeClient;
using DfeClient.BoletoClient;
using DfeClient.CEP;
using DfeClient.GtinClient;
using DfeClient.NfeClient;
using Modelo.Cadastro;
using Modelo.Financeiro;
using Persistencia.Cadastro;
using Persistencia.Financeiro;
using Servico.Fiscal;
using Tests.Database;
using Tests.Telas;
using TortaVio.Cadastro;
using TortaVio.Comercial;
using TortaVio.Ferramentas;
using TortaVio.Movimentacao;
using Xunit;

namespace Tests.ClientesApi;

/// <summary>
/// The program's jobs that call the web APIs, against the API stand-in (stubs/WebApi) started here
/// on free ports with a folder of its own, Comum.UrlApi* pointed at it as app.config points the
/// program: CEP, tax register and GTIN lookups, NF-e emission and DANFE, distribution of a
/// received note, bank slips; and the answers that refuse them.
/// </summary>
[Collection("Banco")]
public class ApisWebTests : IDisposable
{
    const string Filial = "11222333000181";
    readonly string pasta = Path.Combine(Path.GetTempPath(), "tortavio-api-" + Guid.NewGuid().ToString("N"));
    readonly string[] enderecos = { Comum.UrlApiDFE, Comum.UrlApiManifestacao, Comum.UrlApiBoleto, Comum.UrlApiCEP };
    readonly WebApi.Servidor api;

    public ApisWebTests()
    {
        Tela.Prepara();
        var portas = Enumerable.Range(0, 3).Select(_ => new TcpListener(IPAddress.Loopback, 0)).ToList();
        portas.ForEach(p => p.Start());
        var numeros = portas.Select(p => ((IPEndPoint)p.LocalEndpoint).Port).ToList();
        portas.ForEach(p => p.Stop());
        api = new WebApi.Servidor(pasta, numeros[0], numeros[1], numeros[2]);
        api.Inicia();
        Comum.UrlApiDFE = Comum.UrlApiManifestacao = $"http://localhost:{numeros[0]}/";
        Comum.UrlApiBoleto = $"http://localhost:{numeros[1]}/";
        Comum.UrlApiCEP = $"http://localhost:{numeros[2]}/";
    }

    public void Dispose()
    {
        api.Dispose();
        (Comum.UrlApiDFE, Comum.UrlApiManifestacao, Comum.UrlApiBoleto, Comum.UrlApiCEP) = (enderecos[0], enderecos[1], enderecos[2], enderecos[3]);
        Directory.Delete(pasta, true);
    }

    /// <summary>A control of the screen by its field name (the dialogs' controls have no Name).</summary>
    static T Campo<T>(Form fm, string nome) => (T)fm.GetType().GetField(nome, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(fm);

    /// <summary>Runs a handler of the screen and lets its awaited calls come back on this thread,
    /// until the condition holds. (Mono's WinForms context posts them to the thread that first
    /// made a control, which under xunit need not be the test's own; so a control the handler
    /// makes must not install that context in place of this one.)</summary>
    static void Espera(Action handler, Func<bool> pronto)
    {
        var fila = new Fila();
        var anterior = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(fila);
        WindowsFormsSynchronizationContext.AutoInstall = false;
        try
        {
            handler();
            for (var fim = DateTime.Now.AddSeconds(20); !pronto() && DateTime.Now < fim; Thread.Sleep(20))
            {
                while (fila.Passos.TryDequeue(out var passo)) passo();
                Application.DoEvents();
            }
        }
        finally
        {
            WindowsFormsSynchronizationContext.AutoInstall = true;
            SynchronizationContext.SetSynchronizationContext(anterior);
        }
    }

    sealed class Fila : SynchronizationContext
    {
        internal readonly System.Collections.Concurrent.ConcurrentQueue<Action> Passos = new();
        public override void Post(SendOrPostCallback d, object state) => Passos.Enqueue(() => d(state));
    }

    [Fact]
    public void Cep_OEnderecoDoServicoPreencheOClienteEFicaGravado()
    {
        const string cep = "13015100";
        CadastrosBancoTests.Executa("delete from CEP where CEP = @Codigo", cep);
        // no values remembered from an earlier client on the screen (a remembered municipality is kept)
        CadastrosBancoTests.Executa("delete from Recentes where Funcionalidade = 'FmClifor' and Usuario = @Codigo", Comum.CodUsuario);
        try
        {
            using var fm = new FmClifor();
            Tela.Abre(fm, () =>
            {
                var caixa = Tela.Controle<TextBox>(fm, "TbCEP");
                caixa.Text = cep;
                // leaving the box validates it
                Espera(() => fm.GetType().GetMethod("TbCEP_Validating", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(fm, new object[] { caixa, new System.ComponentModel.CancelEventArgs() }),
                    () => Tela.Controle<TextBox>(fm, "TbBairro").Text != "");
            });
            Assert.Equal(("Rua Barão de Jaguara", "Centro", "3509502", "Campinas"), (Tela.Controle<TextBox>(fm, "CmEndereco").Text,
                Tela.Controle<TextBox>(fm, "TbBairro").Text, Tela.Controle<TextBox>(fm, "TbCodMunicipio").Text, Tela.Controle<Label>(fm, "LbMunicipio").Text));
            // kept for the next lookup, which the database answers (a municipality outside the branch's city)
            Assert.True(CEPDAL.Existe(cep));
            fm.Close();
        }
        finally
        {
            CadastrosBancoTests.Executa("delete from CEP where CEP = @Codigo", cep);
        }
    }

    [Fact]
    public void ConsultaCadastro_ODialogoMostraOContribuinte()
    {
        using var fm = new FmConsultaCliFor("33.444.555/0001-81", "SP");
        Tela.Abre(fm, () =>
        {
            Espera(() => Tela.Evento(fm, "BtConsultar_Click"), () => fm.retCadastro != null);
        });
        Assert.Equal(("Padaria Pão Quente Ltda", "111222330008", "Avenida Paulista", 1500, "3550308"),
            (fm.retCadastro.Nome, fm.retCadastro.Ie, fm.retCadastro.Logradouro, fm.retCadastro.Numero, fm.retCadastro.CodMunicipio));
        fm.Close();
    }

    [Fact]
    public void ConsultaGtin_ODialogoMostraOProduto()
    {
        using var fm = new FmConsultaGtin();
        Tela.Abre(fm, () =>
        {
            Campo<TextBox>(fm, "TbGtin").Text = "7891000100028";
            Espera(() => Tela.Evento(fm, "BtConsultar_Click"), () => fm.retGtin != null);
        });
        Assert.Equal(("REFRIGERANTE DE COLA 2 L", "22021000", "0301000"), (fm.retGtin.Nome, fm.retGtin.Ncm, fm.retGtin.Cest));
        // a NCM and CEST the product screen saves
        Assert.Equal("", ProdutoDAL.ConsistirNCM(fm.retGtin.Ncm) + ProdutoDAL.ConsistirCest(fm.retGtin.Cest));
        fm.Close();
    }

    [Fact]
    public void Consultas_UmCepUmCadastroEUmGtinQueOServicoNaoTemSaoRecusados()
    {
        var cep = new CEPClient("").ConsultaCEPAsync("99999999").GetAwaiter().GetResult();
        Assert.Equal((Result.Falha, "CEP 99999999 não encontrado."), (cep.Resultado, cep.Erro));
        Assert.Null(cep.ListaEnderecos);
        // the register answers by state
        var cadastro = new NfeClient("").ConsultarCad(Filial, "MG", "33444555000181", "CNPJ").GetAwaiter().GetResult();
        Assert.Null(cadastro.retornoCad);
        Assert.Equal("Nenhum contribuinte com CNPJ 33444555000181 cadastrado na UF MG.", cadastro.retornoDfe.Erro);
        // a wrong check digit
        var gtin = new GtinClient("").ConsultarGtin(Filial, "7891000100029").GetAwaiter().GetResult();
        Assert.Null(gtin.retornoGtin);
        Assert.Equal("GTIN 7891000100029 inválido.", gtin.retornoDfe.Erro);
    }

    /// <summary>A sale of the branch to a registered taxpayer, one item with ICMS, PIS and COFINS, as the outgoing note screens fill it.</summary>
    static MV Nota()
    {
        var nota = new MV { Numero = 123, Fato = "S", NomeNaturezaOperacao = "VENDA", DataEmissao = new DateTime(2026, 1, 20), Valor = 11m };
        nota.Filial.Codigo = "01";
        Assert.Equal("", FilialDAL.Ler(nota.Filial));
        nota.Serie.Codigo = "1";
        nota.Agente.Codigo = "1";
        nota.Agente.CNPJ = "33444555000181";
        nota.Agente.Nome = "Padaria Pao Quente Ltda";
        nota.Agente.TipoContribuinte = "1";
        nota.Agente.InscricaoEstadual = "111222330008";
        nota.Agente.Estado = "SP";
        var endereco = nota.Agente.Variante;
        (endereco.Logradouro, endereco.Numero, endereco.Bairro, endereco.CodigoMunicipio, endereco.Cidade, endereco.Estado, endereco.CEP) =
            ("Avenida Paulista", 1500, "Bela Vista", "3550308", "Sao Paulo", "SP", "01310100");
        var item = new MVItem { Quantidade = 2, VrUnit = 5.5m, Nome = "Refrigerante", Unidade = "UN" };
        item.CFOP.Codigo = "5102";
        item.Produto.Codigo = "P1";
        item.Produto.NCM.Codigo = "22021000";
        item.Impostos.Add(new MVImposto { CodImposto = "ICMS", CodCST = "00", OrigemFiscal = "0", ModalidadeBC = "3", DestacaNF = "S", VrBase = 11m, Aliquota = 18m, Valor = 1.98m });
        // the contributions a branch outside the Simples must carry on each item (MVXMLDAL.PreValidaNfe)
        item.Impostos.Add(new MVImposto { CodImposto = "PIS", CodCST = "01", VrBase = 11m, Aliquota = 1.65m, Valor = 0.18m });
        item.Impostos.Add(new MVImposto { CodImposto = "COFINS", CodCST = "01", VrBase = 11m, Aliquota = 7.6m, Valor = 0.84m });
        nota.Itens.Add(item);
        return nota;
    }

    /// <summary>Emits the note from FmMVEmissao and checks the dialog after; the XML rows of the
    /// note's key (as the program itself composes it) are removed after.</summary>
    static void Emite(MV nota, Action<FmMVEmissao, TextBox, string> depois)
    {
        string chave = MVXMLDAL.MontaChave(nota);
        CadastrosBancoTests.Executa("delete from MVXML where ChaveNFe = @Codigo", chave);
        try
        {
            using var fm = new FmMVEmissao(nota);
            var resultado = Campo<TextBox>(fm, "CmResultado");
            Emitir(fm, resultado);
            depois(fm, resultado, chave);
            fm.Close();
        }
        finally
        {
            CadastrosBancoTests.Executa("delete from MVXML where ChaveNFe = @Codigo", chave);
        }
    }

    /// <summary>Presses Emitir on the open dialog and waits for its answer.</summary>
    static void Emitir(FmMVEmissao fm, TextBox resultado)
    {
        resultado.Text = "";
        Tela.Abre(fm, () =>
        {
            Espera(() => Tela.Evento(fm, "BtEmitir_Click"), () => resultado.Text != "");
        });
    }

    [Fact]
    public void Emissao_ANotaRecebeChaveEProtocoloEODanfeEImpresso()
    {
        var nota = Nota();
        Emite(nota, (fm, resultado, chave) =>
        {
            Assert.Equal((chave, "100"), (nota.ChaveNFE, nota.NFeResultado));
            Assert.Matches(@"^1\d{14}$", nota.ProtocoloNFe);
            // the authorised XML kept with the note
            var xml = new MVXMLServico().LerPorChave(chave);
            Assert.Equal(("OK", "100"), (xml.StatusSEFAZ, xml.CodigoSEFAZ));
            Assert.Contains("<nProt>" + nota.ProtocoloNFe + "</nProt>", xml.TextoXML);

            Tela.Abre(fm, () =>
            {
                Espera(() => Tela.Evento(fm, "BtImprimir_Click"), () => resultado.Text.StartsWith("DANFE"));
            });
            Assert.Equal("DANFE enviado para impressão.", resultado.Text);

            // sent again, it is refused as a duplicate and keeps its key and protocol
            string protocolo = nota.ProtocoloNFe;
            Emitir(fm, resultado);
            Assert.StartsWith("204 Rejeição: Duplicidade de NF-e [nProt:" + protocolo + "]", resultado.Text);
            Assert.Equal((chave, protocolo), (nota.ChaveNFE, nota.ProtocoloNFe));
            Assert.Contains("<nProt>" + protocolo + "</nProt>", new MVXMLServico().LerPorChave(chave).TextoXML);

            // reopened, as Saídas reads it back with its stored time of emission, it is refused as well
            nota.HoraEmissao = nota.HoraEmissao.AddHours(10);
            Emitir(fm, resultado);
            Assert.StartsWith("204 Rejeição: Duplicidade de NF-e [nProt:" + protocolo + "]", resultado.Text);
            Assert.Single(Directory.GetFiles(Path.Combine(pasta, "autorizadas"), chave + "*"));
        });
    }

    [Fact]
    public void Emissao_ANotaComVolumesTemOXMLGravado()
    {
        var nota = Nota();
        (nota.Transportadora.Volumes, nota.Transportadora.PesoLiquido, nota.Transportadora.PesoBruto) = (2, 8m, 8.5m);
        // the weights go into the INI in the program's culture
        Tela.NaCultura(() => Emite(nota, (fm, resultado, chave) =>
            Assert.Contains("<pesoL>8.000</pesoL><pesoB>8.500</pesoB>", new MVXMLServico().LerPorChave(chave).TextoXML)));
    }

    [Fact]
    public void Emissao_UmaNotaSemNaturezaERecusadaComOCampo()
    {
        var nota = Nota();
        nota.NomeNaturezaOperacao = "";
        Emite(nota, (fm, resultado, chave) =>
        {
            Assert.StartsWith("225 Rejeição: campo obrigatório ausente: [Identificacao] natOp", resultado.Text);
            // the reason is shown, not kept as the protocol (read elsewhere as the authorisation's)
            Assert.Equal(("225", ""), (nota.NFeResultado, nota.ProtocoloNFe));
            Assert.Equal("ER", new MVXMLServico().LerPorChave(chave).StatusSEFAZ);
        });
    }

    /// <summary>A service note (kind NFSE) goes as an NFS-e: the stand-in gives it its number and
    /// the access key made from the DPS's municipality, CNPJ, number and month; it prints as its
    /// NFS-e (series and number), not as an NF-e's DANFE. Its kind comes from the seeded series 2, as
    /// Saídas takes it.</summary>
    [Fact]
    public void Emissao_UmaNotaDeServicoRecebeONumeroDaNFSeEEImpressa()
    {
        var nota = Nota();
        nota.Serie.Codigo = "2";
        Assert.Equal("", SerieNotaDAL.Ler(nota.Serie));
        nota.EspecieNota = nota.Serie.Especie;
        nota.VrServico = 11m;
        (nota.Servico.CodServicoNacional, nota.Servico.CodServicoMunicipal, nota.Servico.Descricao, nota.Servico.MunicipioPrestacaoServico) =
            ("140101", "1401", "Instalacao de equipamento", "3550308");
        // the ISS a service note must carry on each item (MVXMLDAL.PreValidaNfe)
        nota.Itens[0].Impostos.Add(new MVImposto { CodImposto = "ISS", VrBase = 11m, Aliquota = 5m, Valor = 0.55m });
        Emite(nota, (fm, resultado, chave) =>
        {
            try
            {
                Assert.StartsWith("100 NFS-e gerada", resultado.Text);
                Assert.Equal(("100", "1"), (nota.NFeResultado, nota.ProtocoloNFe));
                Assert.Matches("^355030822" + Filial + "0000000000001" + "2601" + @"\d{10}$", nota.ChaveNFE);
                Assert.Equal("OK", new MVXMLServico().LerPorChave(nota.ChaveNFE).StatusSEFAZ);

                Tela.Abre(fm, () =>
                {
                    Espera(() => Tela.Evento(fm, "BtImprimir_Click"), () => !resultado.Text.StartsWith("100"));
                });
                Assert.Equal("DANFE enviado para impressão.", resultado.Text);
                Assert.Contains("Nº 1   DPS 123 série 2", File.ReadAllText(Path.Combine(pasta, "danfse", nota.ChaveNFE + ".txt")));
                // the same DPS sent again is refused, and the note keeps its NFS-e
                string chaveNfse = nota.ChaveNFE;
                Emitir(fm, resultado);
                Assert.StartsWith("204 Rejeição: DPS já recebida [nNFSe:1]", resultado.Text);
                Assert.Equal((chaveNfse, "1"), (nota.ChaveNFE, nota.ProtocoloNFe));
            }
            finally
            {
                CadastrosBancoTests.Executa("delete from MVXML where ChaveNFe = @Codigo", nota.ChaveNFE);
            }
        });
    }

    [Fact]
    public void Emissao_UmaNotaDeTerceirosNaoEEnviada()
    {
        var nota = Nota();
        nota.FlagEmissao = "T";
        Emite(nota, (fm, resultado, chave) =>
        {
            Assert.Equal("Pré-Validação: Nota Fiscal com tipo de emissão de terceiros não pode ser transmitida.", resultado.Text);
            Assert.Equal(("", ""), (nota.ChaveNFE, nota.NFeResultado));
            Assert.Null(CadastrosBancoTests.Consulta("select ChaveNFe from MVXML where ChaveNFe = @Codigo", chave));
        });
    }

    [Fact]
    public void Distribuicao_ANotaDaPastaDoServicoChegaAoMVXML()
    {
        string chave = FmMVEntradaXMLTests.Chave;
        File.WriteAllText(Path.Combine(pasta, "recebidas", "nota.xml"), FmMVEntradaXMLTests.Xml());
        CadastrosBancoTests.Executa("delete from MVXML where ChaveNFe = @Codigo", chave);
        try
        {
            var servico = new MVXMLServico();
            Assert.Equal(DfeResult.Ok, servico.ManifestaCienciaAsync(chave, Filial, "01").GetAwaiter().GetResult().Resultado);
            var resposta = servico.ConsultaPorChaveDfeAsync(chave, Filial, "SP").GetAwaiter().GetResult();
            Assert.False(servico.ConsisteRetornoXMLErro(resposta) || servico.ConsisteRetornoXMLIncompleto(resposta), servico.ExibeErros());
            Assert.True(servico.Grava(resposta.ResDFeResposta[0].XML), servico.ExibeErros());
            // the row FmMVEntradaXML opens by its id, and the acknowledgement beside it
            var xml = servico.LerPorChave(chave);
            Assert.Equal(("XML", "OK", "11444777000242"), (xml.Evento, xml.StatusSEFAZ, xml.CNPJEmitente));
            Assert.True(servico.Existe(chave, "210210"));
        }
        finally
        {
            CadastrosBancoTests.Executa("delete from MVXML where ChaveNFe = @Codigo", chave);
        }
    }

    [Fact]
    public void Distribuicao_UmaChaveQueOServicoNaoTemERecusada()
    {
        var servico = new MVXMLServico();
        var resposta = servico.ConsultaPorChaveDfeAsync(FmMVEntradaXMLTests.Chave, Filial, "SP").GetAwaiter().GetResult();
        Assert.True(servico.ConsisteRetornoXMLErro(resposta));
        Assert.Contains($"Nenhum documento da chave {FmMVEntradaXMLTests.Chave} destinado a {Filial}.", servico.ExibeErros());
    }

    /// <summary>The slip of account 77 as FmCarregandoBoleto builds it: its contract, wallet and account.</summary>
    static ACBRBoleto Boleto(string agencia)
    {
        var contrato = new CNABContrato { CodBanco = "341", Agencia = agencia, Conta = "56789", ContaDV = "0", CarteiraPadrao = "109", CodCliente = "123456" };
        contrato.Filial.RazaoFiscal = "TortaVio Comercio Ltda";
        contrato.Filial.CNPJ = Filial;
        var conta = new Conta { Numero = 77, Parcela = 1, NumExterno = "12345678", DataEmissaoBoleto = new DateTime(2026, 1, 10), DataVencimento = new DateTime(2026, 2, 10), Valor = 150m };
        conta.Clifor.Nome = "Padaria Pao Quente Ltda";
        conta.Clifor.CNPJ = "33444555000181";
        var boleto = new ACBRBoleto(contrato, new Carteira { Codigo = "01" }, new List<Conta> { conta });
        Assert.False(boleto.TemErros, boleto.ExibeErros);
        return boleto;
    }

    [Fact]
    public void Boleto_OTituloVoltaComCodigoDeBarrasELinhaDigitavel()
    {
        var retorno = new BoletoClient("").GeraBoletoAsync(Boleto("1234")).GetAwaiter().GetResult();

        Assert.Equal(Result.Ok, retorno.Resultado);
        var titulo = Assert.Single(retorno.ListaRetornosPorConta);
        Assert.Equal("77", titulo.ContaNumero);
        // bank 341, currency 9, and the value 150,00 after the due factor
        Assert.Matches(@"^3419\d{40}$", titulo.CodigoBarras);
        Assert.Equal("0000015000", titulo.CodigoBarras.Substring(9, 10));
        Assert.Contains("Linha digitável: " + titulo.LinhaDigitavel, Encoding.UTF8.GetString(Convert.FromBase64String(retorno.Base64)));

        var recusado = new BoletoClient("").GeraBoletoAsync(Boleto("")).GetAwaiter().GetResult();
        Assert.Equal((Result.Falha, "Boleto recusado. Campo obrigatório ausente ou inválido: Cedente.Agencia"), (recusado.Resultado, recusado.Erro));
    }

    [Fact]
    public void Boleto_OPagadorEOBeneficiarioDoSantanderGuardamCPFCNPJeCEP()
    {
        var pagador = new Modelo.API.Santander.PayerSantanderAPI();
        Assert.Equal("", pagador.ConsisteAdicionaDocumento("39053344705", "CPF"));
        Assert.Equal(39053344705L, pagador.DocumentNumber);
        Assert.Equal("", pagador.ConsisteAdicionaCEP("01310100"));
        Assert.Contains("\"ZipCode\":\"01310100\"", Newtonsoft.Json.JsonConvert.SerializeObject(pagador));
        var beneficiario = new Modelo.API.Santander.BeneficiarySantanderAPI();
        Assert.Equal("", beneficiario.ConsisteAdicionaDocumento(Filial));
        Assert.Equal(11222333000181L, beneficiario.DocumentNumber);
    }

    /// <summary>FmCarregandoBoleto on the accounts, as the sale screens open it after a note, until it closes.</summary>
    static void Boletos(List<int> contas, string aviso = "Boletos gerados")
    {
        using var fm = new FmCarregandoBoleto(contas, "000");
        using var tela = new Form();
        Tela.Abre(tela, () => Espera(() => fm.Show(), () => fm.IsDisposed), aviso);
    }

    [Fact]
    public void Boleto_AsParcelasRecebemNossoNumeroECodigoDeBarrasUmaVezSo()
    {
        var contas = new List<int> { 990321, 990322 };
        const string apaga = "delete from Contas where Numero in (990321, 990322)";
        int proximo = (int)CadastrosBancoTests.Consulta("select NumeroExterno from CNABContratos where Carteira = @Codigo", "000");
        CadastrosBancoTests.Executa(apaga, "");
        // the slip's issue date is the day the note wrote the installments (MVDAL gives each a new Conta)
        CadastrosBancoTests.Executa("insert into Contas (Numero, Clifor, Essencia, Situacao, Motivo, Posicao, Parcela, Valor, DataEmissao, DataVencimento, " +
            "Especie, Vendedor, Carteira, Natureza, CCusto, Texto, SeqNota, NumExterno, CodigoBarra, FlagEmitido, DataEmissaoBoleto) values " +
            "(990321, @Codigo, 'R', 'A', 'A', 'C', 1, 10, getdate(), dateadd(day, 30, getdate()), '01', '01', '000', '01', '01', '', 0, '', '', 'N', getdate()), " +
            "(990322, @Codigo, 'R', 'A', 'A', 'C', 2, 10, getdate(), dateadd(day, 60, getdate()), '01', '01', '000', '01', '01', '', 0, '', '', 'N', getdate())", "1");
        List<Conta> Lidas() => contas.Select(n => { var c = new Conta { Numero = n }; Assert.Equal("", ContaDAL.Ler(c)); return c; }).ToList();
        try
        {
            Boletos(contas);
            var emitidas = Lidas();
            // the contract's next numbers, and the bar code of bank 341 the API gave back
            Assert.Equal(new[] { proximo.ToString(), (proximo + 1).ToString() }, emitidas.Select(c => c.NumExterno));
            Assert.All(emitidas, c => Assert.Matches(@"^3419\d{40}$", c.CodigoBarra));
            Assert.All(emitidas, c => Assert.Equal("S", c.FlagEmitido));

            Boletos(contas);
            Assert.Equal(emitidas.Select(c => (c.NumExterno, c.CodigoBarra)), Lidas().Select(c => (c.NumExterno, c.CodigoBarra)));
            Assert.Equal(proximo + 2, (int)CadastrosBancoTests.Consulta("select NumeroExterno from CNABContratos where Carteira = @Codigo", "000"));
        }
        finally
        {
            CadastrosBancoTests.Executa(apaga, "");
            CadastrosBancoTests.Executa("update CNABContratos set NumeroExterno = " + proximo + " where Carteira = @Codigo", "000");
        }
    }

    [Fact]
    public void Boleto_DuasParcelasSemDataDeEmissaoDoBoletoSaoRecusadas()
    {
        const string apaga = "delete from Contas where Numero in (990323, 990324)";
        int proximo = (int)CadastrosBancoTests.Consulta("select NumeroExterno from CNABContratos where Carteira = @Codigo", "000");
        CadastrosBancoTests.Executa(apaga, "");
        CadastrosBancoTests.Executa("insert into Contas (Numero, Clifor, Essencia, Situacao, Motivo, Posicao, Parcela, Valor, DataEmissao, DataVencimento, " +
            "Especie, Vendedor, Carteira, Natureza, CCusto, Texto, SeqNota, NumExterno, CodigoBarra, FlagEmitido) values " +
            "(990323, @Codigo, 'R', 'A', 'A', 'C', 1, 10, getdate(), dateadd(day, 30, getdate()), '01', '01', '000', '01', '01', '', 0, '', '', 'N'), " +
            "(990324, @Codigo, 'R', 'A', 'A', 'C', 2, 10, getdate(), dateadd(day, 60, getdate()), '01', '01', '000', '01', '01', '', 0, '', '', 'N')", "1");
        try
        {
            // the titles' errors reach the dialog, and no slip is issued
            Boletos(new List<int> { 990323, 990324 }, "Data emissão boleto inválida");
            Assert.Equal(2, Convert.ToInt32(CadastrosBancoTests.Consulta("select count(*) from Contas where Numero in (990323, 990324) and FlagEmitido = 'N' and CodigoBarra = @Codigo", "")));
        }
        finally
        {
            CadastrosBancoTests.Executa(apaga, "");
            CadastrosBancoTests.Executa("update CNABContratos set NumeroExterno = " + proximo + " where Carteira = @Codigo", "000");
        }
    }
}
