/*
 * Turns an NF-e XML into an incoming MV note and shows it on the entry form; CT-e content goes to
 * CarregaCTE instead. CarregaDANFE parses the XML into the nfe field, rejects keys already
 * imported for the selected filial, then fills the nota field with filial, series, supplier,
 * items, lots, parcelas and expenses before copying it into the controls. ExibeXML draws the raw
 * XML as a tree, and ExibeDANFE renders a PDF preview through GeraPDFDoXML, keeping its path in
 * arquivoDanfe. ConsisteImpostosItens relies on nfe and nota, so it only does real work after
 * CarregaDANFE has loaded a note. The string-returning methods return "" on success and an error
 * message otherwise.
 */
using System;
using System.Collections.Generic;
using NFe.Utils.NFe;
using System.Data.Common;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Syncfusion.WinForms.DataGrid.Events;
using NFe.Classes;
using NFe.Classes.Informacoes.Cobranca;
using NFe.Classes.Informacoes.Detalhe;
using NFe.Classes.Informacoes.Destinatario;
using NFe.Classes.Informacoes.Detalhe.Tributacao;
using NFe.Classes.Informacoes.Detalhe.Tributacao.Estadual;
using NFe.Classes.Informacoes.Detalhe.Tributacao.Estadual.Tipos;
using DFe.Utils;
using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Financeiro;
using TortaVio._Util;
using TortaVio.Cadastro;
using Persistencia.Cadastro;

namespace TortaVio.Movimentacao
{
    public partial class FmMVEntradaXML : Form
    {
        /// <summary>
        /// Runs in two guarded phases: parsing plus the duplicate check, then building the note.
        /// Each failure returns a message and skips the display steps.
        /// </summary>
        private string CarregaDANFE(string conteudoXML)
        {
            // Both parsed documents are cleared first, so a failed load never leaves a previous
            // file's NF-e or CT-e behind for later calls.
            nfe = null;
            cte = null;

            if (conteudoXML.Trim() == "")
            {
                return "Conteúdo do XML vazio";
            }

            // Any content that contains the text "cteProc" anywhere is handled as a CT-e, so the
            // NF-e path below never sees it.
            if (conteudoXML.Contains("cteProc"))
            {
                return CarregaCTE(conteudoXML);
            }

            try
            {
                // A parse failure throws and is turned into the "Nota não carregada" message by
                // the catch below.
                nfe = new NFe.Classes.NFe().CarregarDeXmlString(conteudoXML);

                // The Id attribute holds the access key with an "NFe" prefix, and removing the
                // prefix leaves the bare key. For example "NFe3519…" becomes "3519…". The same key
                // is stored in nota.ChaveNFE later.
                string chave = nfe.infNFe.Id.ToString().Replace("NFe", "");
                CmChave.Text = chave;

                string id;
                // The duplicate check is scoped to the filial chosen in CmFilial, and the out
                // parameter supplies the existing record's id for the message.
                if (MVDAL.Existe(chave, (CmFilial.SelectedValue?.ToString() ?? "").Trim(), out id))
                {
                    return "Nota já foi importada - ID: " + id;
                }

                if (nfe == null)
                {
                    return "Nota não foi carregada.";
                }
            }
            catch (Exception ex)
            {
                return "Nota não carregada.\n" + ex.Message;
            }
            // The XML is kept only after it has parsed and passed the duplicate check.
            conteudoXMLPassado = conteudoXML;
            try
            {
                // A fresh note is built on every load. Later calls such as ConsisteImpostosItens
                // read this field.
                nota = new MV();
                nota.Fato = "ENT";

                string msg = string.Empty;

                // Header values come from the combos, and a combo with no selection gives ""
                // instead of throwing.
                nota.TipoNota = (CmTipoNota.SelectedValue?.ToString() ?? "").Trim();
                nota.FlagEmissao = (CmTipoEmissao.SelectedValue?.ToString() ?? "").Trim();
                nota.Natureza.Id = CmNatureza.SelectedValue?.ToString() ?? "";
                nota.Operacao.Id = CmOperacao.SelectedValue?.ToString() ?? "";
                nota.Vendedor.Codigo = CmVendedores.SelectedValue?.ToString() ?? "";
                nota.CodCCusto = CmCCustos.SelectedValue?.ToString() ?? "";

                // Natureza, Operacao and Vendedor are filled in place from their ids. NaturezaDAL
                // reports a missing record by returning false, the other two by returning text.
                if (!NaturezaDAL.Ler(nota.Natureza))
                    msg += "Não existe a natureza: " + nota.Natureza.Id;

                msg += OperacaoDAL.Ler(nota.Operacao);

                msg += VendedorDAL.Ler(nota.Vendedor);

                string docEmit = "";
                if (nfe.infNFe.emit.CPF != null)
                    docEmit = nfe.infNFe.emit.CPF;
                else
                    docEmit = nfe.infNFe.emit.CNPJ;

                // The recipient's document is the CPF when present, otherwise the CNPJ, and it
                // decides which filial receives the note.
                string docDest = "";
                if (nfe.infNFe.dest.CPF != null)
                    docDest = nfe.infNFe.dest.CPF;
                else
                    docDest = nfe.infNFe.dest.CNPJ;

                // An empty code means the recipient is not one of the company's filiais, and
                // loading stops before any supplier prompt.
                string codigoFilial = FilialDAL.LerCodigoPorCNPJ(docDest);
                if (codigoFilial != "")
                {   
                    Filial filial = new Filial();
                    filial.Codigo = codigoFilial;
                    FilialDAL.Ler(filial);
                    nota.Filial = filial;
                }
                else
                {
                    return " - Esta nota não se destina a nenhuma filial desta empresa.\n O CNPJ/CPF do destinatário é: " + docDest;
                }

                // A non-empty message from SerieNotaDAL.Ler is treated as "series not found". The
                // series is then registered as state and federal, third-party, not municipal and
                // not own.
                SerieNota serie = new SerieNota();
                serie.Codigo = nfe.infNFe.ide.serie.ToString();
                msg = SerieNotaDAL.Ler(serie);
                if (msg != "")
                {
                    serie.Estadual = "S";
                    serie.Federal = "S";
                    serie.Municipal = "N";
                    serie.Propria = "N";
                    serie.Terceiro = "S";
                    SerieNotaDAL.Incluir(serie);
                }                    
                nota.Serie = serie;
                nota.Numero = Int32.Parse(nfe.infNFe.ide.nNF.ToString());
                nota.ChaveNFE = nfe.infNFe.Id.ToString().Replace("NFe", "");
                // dhEmi supplies both the emission and competence dates, while the entry date is
                // the moment of import.
                nota.DataEmissao = DateTime.Parse(nfe.infNFe.ide.dhEmi.ToString());
                nota.DataCompetencia = DateTime.Parse(nfe.infNFe.ide.dhEmi.ToString());
                nota.DataEntSai = DateTime.Now;
                // Transport totals start at zero, and only the first volume entry can override
                // them. Any further vol entries are ignored.
                nota.Transportadora.Volumes = 0;
                nota.Transportadora.PesoBruto = 0;
                nota.Transportadora.PesoLiquido = 0;

                if (nfe.infNFe.transp.vol.Count > 0)
                {
                    if ((nfe.infNFe.transp.vol[0].qVol?.ToString() ?? "") != "")
                        nota.Transportadora.Volumes = Int32.Parse(nfe.infNFe.transp.vol[0].qVol?.ToString() ?? "");
                    if ((nfe.infNFe.transp.vol[0].pesoB?.ToString() ?? "") != "")
                        nota.Transportadora.PesoBruto = decimal.Parse(nfe.infNFe.transp.vol[0].pesoB?.ToString() ?? "");
                    if ((nfe.infNFe.transp.vol[0].pesoL?.ToString() ?? "") != "")
                        nota.Transportadora.PesoLiquido = decimal.Parse(nfe.infNFe.transp.vol[0].pesoL?.ToString() ?? "");
                }

                string doc = "";
                string nome = "";
                string apelido = string.Empty;
                string cidade = "";
                string uf = "";

                // The issuer's data identifies the supplier. It is used for the lookup and, if the
                // user agrees, to pre-fill a new clifor.
                if (nfe.infNFe.emit.CPF != null) doc = nfe.infNFe.emit.CPF.ToString(); else doc = nfe.infNFe.emit.CNPJ.ToString();
                nome = nfe.infNFe.emit.xNome.ToString();
                if(nfe.infNFe.emit.xFant != null)
                {
                    apelido = nfe.infNFe.emit.xFant.ToString();
                }

                cidade = nfe.infNFe.emit.enderEmit.xMun.ToString();
                uf = nfe.infNFe.emit.enderEmit.UF.ToString();
                msg = "";
                // An empty code means no clifor is registered with the issuer's CPF/CNPJ.
                msg = CliforDAL.LerCodigoPorCNPJ(doc);
                // Clears any error marker left on CmAgente by an earlier load.
                CmErro.SetError(CmAgente, "");
                if (msg == "")
                {
                    // Answering No marks CmAgente with an error and stops the load. Answering Yes
                    // opens the registration form pre-filled from the XML.
                    DialogResult result1 = MessageBox.Show(
                            "Não existe clifor com este CNPJ ou CPF" + Environment.NewLine +
                            "Deseja Cadastrar o Fornecedor? " + Environment.NewLine +
                            "Nome: " + nome + Environment.NewLine +
                            "CNPJ: " + doc + Environment.NewLine +
                            "Cidade: " + cidade + Environment.NewLine +
                            "Estado: " + uf + Environment.NewLine
                            , "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result1 == DialogResult.Yes)
                    {
                        CliFor cliente = new CliFor();

                        cliente.CNPJ = doc;
                        // Length separates the document types: a 14-digit CNPJ gives legal person
                        // "J" and an 11-digit CPF gives natural person "F".
                        if (cliente.CNPJ.Length > 11)
                        {
                            cliente.Pessoa = "J";
                            cliente.PessoaNome = "Jurídica";
                            cliente.Sexo= "J";
                            cliente.SexoNome = "Jurídico";
                        }
                        else
                        {
                            cliente.Pessoa = "F";
                            cliente.PessoaNome = "Física";
                        }

                        // Name fields are cut to the column widths used here: 60 for the name, 25
                        // for the short name, 35 for district and city, and 2 for the state.
                        cliente.Nome = Util.Truncar(nome, 60);
                        cliente.NomeReduzido = Util.Truncar(apelido, 25);
                        cliente.Secundario.Logradouro = Util.Truncar(nfe.infNFe.emit.enderEmit.xLgr.ToString(), 60);
                        cliente.Secundario.Numero = Util.ConverteParaInteiro(Util.RetornaNumeros(nfe.infNFe.emit.enderEmit.nro));
                        cliente.Secundario.Bairro = Util.Truncar(nfe.infNFe.emit.enderEmit.xBairro.ToString(), 35);
                        cliente.Secundario.Cidade = Util.Truncar(nfe.infNFe.emit.enderEmit.xMun.ToString(), 35);
                        cliente.Secundario.CodigoMunicipio = nfe.infNFe.emit.enderEmit.cMun.ToString();
                        cliente.Secundario.Estado = Util.Truncar(nfe.infNFe.emit.enderEmit.UF.ToString(), 2);
                        cliente.Secundario.CEP = nfe.infNFe.emit.enderEmit.CEP.ToString();
                        cliente.Secundario.Pais = nfe.infNFe.emit.enderEmit.cPais.ToString();
                        cliente.Secundario.TelefonePrincipal = nfe.infNFe.emit.enderEmit.fone.ToString();
                        cliente.InscricaoEstadual = nfe.infNFe.emit.IE.ToString();
                        cliente.TipoContribuinte = "1";

                        cliente.Essencia = "F";

                        // The form is shown modally, and the Agente is built from the same cliente
                        // object once the dialog closes.
                        FmClifor tela1 = new FmClifor(cliente);
                        tela1.ShowDialog();
                        tela1.Dispose();

                        Modelo.Cadastro.Agente agente = new Modelo.Cadastro.Agente(cliente);
                        nota.Agente = agente; 
                    }
                    else
                    {
                        CmErro.SetError(CmAgente, "Fornecedor Inválido.");
                        return "Fornecedor inválido.";
                    }
                }
                else
                {
                    // For an existing supplier, the code lookup is repeated and then the full
                    // record is read to build the Agente.
                    CliFor cliente = new CliFor();
                    cliente.Codigo = CliforDAL.LerCodigoPorCNPJ(doc);
                    CliforDAL.Ler(cliente);
                    Modelo.Cadastro.Agente agente = new Modelo.Cadastro.Agente(cliente);
                    nota.Agente = agente;
                }
                // infAdic and its infCpl are optional in the XML, so Observacao keeps its default
                // when either is missing.
                if (nfe.infNFe.infAdic != null && nfe.infNFe.infAdic.infCpl != null)
                {
                    nota.Observacao = nfe.infNFe.infAdic.infCpl.ToString();
                }

                // TipoNota is read again without trimming, and FlagEmissao is forced to "T",
                // replacing the combo value set above.
                nota.TipoNota = CmTipoNota.SelectedValue?.ToString() ?? "";
                nota.FlagEmissao = "T";

                // Any text from the duplicity check ends the load with a fixed message.
                msg = MVDAL.ConsistirDuplicidade(nota);

                if (msg != "")
                {
                    return "Consistência - Duplicidade de Nota"; 
                }

                List<MVItem> listItens = new List<MVItem>();
                List<Conta> listParcelas = new List<Conta>();

                // One CFOP object is reused for every item, and CFOPDAL.Ler overwrites its fields
                // on each pass.
                CFOP cfopContraPartida = new CFOP();

                // These running totals feed CmIPI, CmICMS and CmMercadoria. The goods total adds
                // the net item values, while nota.VrMercadoria takes vProd from the XML totals.
                decimal vrIPITotal = 0;
                decimal vrICMSTotal = 0;
                decimal vrMercadoriaTotal = 0;
                
                
                // Each det element of the NF-e becomes one MVItem, keeping its nItem as the item
                // number.
                foreach (det det in nfe.infNFe.det)
                {
                    MVItem item = new MVItem();
                    item.Item = det.nItem;
                    item.FlagImpostoManual = true;
                    #region Produto
                    item.CodExternoProduto = det.prod.cProd.ToString();
                    Produto prod = new Produto();
                    // Products are resolved by GTIN first. An empty cEAN is normalised to "SEM
                    // GTIN", which skips the GTIN lookup entirely.
                    prod.GTIN = det.prod.cEAN.ToString();
                    if (prod.GTIN.Trim().Equals(""))
                    {
                        prod.GTIN = "SEM GTIN";
                    }

                    if (prod.GTIN.Trim().ToUpper() != "SEM GTIN")
                    {
                        prod.Codigo = ProdutoDAL.LerPorGTIN(prod.GTIN).Trim();
                    }

                    // When the GTIN gives no code, the supplier's own product code is mapped
                    // through ProdutoTerceiro for this clifor. Proporcao is taken only on this
                    // path.
                    if (prod.Codigo.Trim() == "")
                    {
                        ProdutoTerceiro prodTerc = new ProdutoTerceiro();
                        prodTerc.CodProdutoTerceiro = item.CodExternoProduto;
                        prodTerc.CodClifor = nota.Agente.Codigo;
                        ProdutoTerceiroDAL.Ler(prodTerc);
                        prod.Codigo = prodTerc.CodProduto;
                        item.Proporcao = prodTerc.Proporcao;
                    }

                    // CEST is set to seven zeros whatever the XML holds.
                    item.Cest = "0000000";

                    // Reading the product supplies the name and unit shown on the item. Quantities
                    // stay as the commercial quantity qCom.
                    ProdutoDAL.Ler(prod);
                    item.Produto = prod;
                    item.CodSecundario = prod.Codigo;
                    item.Nome = prod.Nome;

                    item.Quantidade = det.prod.qCom;
                    item.QuantidadeReal = det.prod.qCom;

                    item.Unidade = prod.Unidade;
                    // The unit price is rounded to 8 decimal places.
                    item.VrUnit = Math.Round(det.prod.vUnCom, 8);
                    // The item value is net of its discount. For example, vProd 100 with vDesc 5
                    // gives Valor 95, and that 95 goes into vrMercadoriaTotal.
                    if (det.prod.vDesc != null)
                    {
                        item.DescontoParteValor = decimal.Parse(det.prod.vDesc?.ToString() ?? "");
                        item.Valor = det.prod.vProd - item.DescontoParteValor;
                    }
                    else
                    {
                        item.DescontoParteValor = 0;
                        item.Valor = det.prod.vProd;
                    }
                    vrMercadoriaTotal = vrMercadoriaTotal + item.Valor;

                    // The invoice CFOP is the supplier's outgoing code; the item receives its
                    // registered counterpart for the entry, read whole (its destination feeds the tax rules).
                    cfopContraPartida.Codigo = det.prod.CFOP.ToString();
                    CFOPDAL.Ler(cfopContraPartida);
                    item.CFOP.Codigo = cfopContraPartida.ContraPartida;
                    CFOPDAL.Ler(item.CFOP);
                    // A missing vTotTrib counts as zero presumed tax.
                    item.ImpostoPresumido = det.imposto.vTotTrib??0;

                    #endregion

                    List<MVImposto> listImpostos = new List<MVImposto>();


                    #region #### ICMS ####
                    decimal vrIcms;
                    decimal vrIPI;
                    
                    // The overload that takes det returns the item's ICMS and IPI values, which
                    // are added to the note totals.
                    ConsisteImpostosItem(item, nota, det, out vrIcms, out vrIPI);

                    vrICMSTotal = vrICMSTotal + vrIcms;
                    vrIPITotal = vrIPITotal + vrIPI;
                    #endregion


                    #region #### Lote ####
                    // Each rastro entry becomes a lot tagged with the item number, so lots stay
                    // linked to their item.
                    List<MVLote> listLotes = new List<MVLote>();
                    foreach (rastro rastro in det.prod.rastro)
                    {
                        MVLote MvLote = new MVLote();
                        MvLote.SeqItem = det.nItem;
                        MvLote.CodLote = rastro.nLote;
                        MvLote.Quantidade = rastro.qLote;
                        MvLote.DataFabricacao = rastro.dFab;
                        MvLote.DataValidade = rastro.dVal;
                        MvLote.VaiParaNFe = "S";
                        listLotes.Add(MvLote);
                    }
                    item.Lotes = listLotes;

                    #endregion

                    listItens.Add(item);
                }
                #region Financeiro

                // cobr is optional, so a note without it gets no parcelas.
                if (nfe.infNFe.cobr != null)
                {
                    foreach (dup d in nfe.infNFe.cobr.dup)
                    {
                        Conta conta = new Conta();
                        // nDup must be numeric; "001" becomes parcel 1, and anything else throws
                        // into the catch at the end.
                        conta.Parcela = Int32.Parse(d.nDup);
                        conta.Valor = d.vDup;
                        conta.DataVencimento = DateTime.Parse(d.dVenc.ToString() ?? "");

                        Especie especie = new Especie();
                        // Every parcel takes its species from the first payment's first detPag. An
                        // unmatched payment means "D". A matched code whose read returns text
                        // leaves conta.Especie at its default.
                        especie.Codigo = EspecieDAL.BuscaEspeciePorMeio(nfe.infNFe.pag[0].detPag[0].tPag.XmlDescricao());
                        if (especie.Codigo != "")
                        {
                            if (EspecieDAL.Ler(especie) == "")
                                conta.Especie = especie;
                        }
                        else
                        {
                            conta.Especie.Codigo = "D";
                        }

                        // Natureza and carteira come from the Generico defaults and are read again
                        // for each parcel.
                        Natureza natureza = new Natureza();
                        natureza.Id = Generico.NaturezaEntrada;
                        NaturezaDAL.Ler(natureza);
                        conta.Natureza = natureza;

                        conta.CodCarteira = Generico.Carteira;
                        Carteira carteira = new Carteira();
                        carteira.Codigo = Generico.Carteira;
                        CarteiraDAL.Ler(carteira);
                        conta.CarteiraNome = carteira.Nome;

                        conta.Liberacao = RegraNegocio.LiberacaoCPagar;
                        conta.Motivo = "A";
                        listParcelas.Add(conta);
                    }
                }                
                #endregion

                nota.Itens = listItens;
                nota.Parcelas = listParcelas;

                // Header money values come straight from the XML's ICMSTot totals, not from the
                // item loop.
                nota.Valor = nfe.infNFe.total.ICMSTot.vNF;
                nota.VrMercadoria = nfe.infNFe.total.ICMSTot.vProd;
                nota.Desconto = nfe.infNFe.total.ICMSTot.vDesc;
                nota.VrServico = 0;

                // The first volume is read again from its nullable values, overwriting whatever
                // the parsing above set for the same fields.
                if (nfe.infNFe.transp.vol != null)
                {
                    if (nfe.infNFe.transp.vol.Count > 0)
                    {
                        if (nfe.infNFe.transp.vol[0].pesoB != null)
                            nota.Transportadora.PesoBruto = nfe.infNFe.transp.vol[0].pesoB ?? 0;
                        if (nfe.infNFe.transp.vol[0].pesoL != null)
                            nota.Transportadora.PesoLiquido = nfe.infNFe.transp.vol[0].pesoL ?? 0;
                        if (nfe.infNFe.transp.vol[0].qVol != null)
                            nota.Transportadora.Volumes = nfe.infNFe.transp.vol[0].qVol ?? 0;
                    }
                }

                // The grids are filled from nota before the header controls.
                MostrarItens(nota);
                MostrarFinanceiro(nota);
                MostrarImpostos(nota);
                MostrarDeducoes(nota);
                MostrarLotes(nota);
                MostrarSeries(nota);

                //filial ja foi pesquisada ela antes
                CmFilial.SelectedValue = nota.Filial.Codigo;
                CmSerie.Text = nota.Serie.Codigo;
                CmNumero.Text = nota.Numero.ToString();
                CmPedido.Text = "0";
                CmDataEmissao.Value = nota.DataEmissao;
                DtCompetencia.Value = nota.DataCompetencia;
                CmDataEntrada.Value = nota.DataEntSai;
                CmAgente.Text = nota.Agente.Codigo;
                // The supplier box shows name, profile and buyer on one line, with the agent's
                // text on the next.
                CmFornecedorTexto.Text = nota.Agente.Nome.Trim() + "  Tipo: " + nota.Agente.CodPerfil + "  Comprador: " + nota.Vendedor.Codigo.Trim();
                CmFornecedorTexto.Text += Environment.NewLine + nota.Agente.Texto.Trim();
                CmDados.Text = nota.Observacao.Trim();
                CmTipoNota.SelectedValue = nota.TipoNota.Trim();
                CmTipoEmissao.SelectedValue = nota.FlagEmissao;
                CmValorNota.Text = nota.Valor.ToString();
                CmDescontos.Text = nota.Desconto.ToString();
                CmIPI.Text = vrIPITotal.ToString();
                CmICMS.Text = vrICMSTotal.ToString();
                CmMercadoria.Text = vrMercadoriaTotal.ToString();

                TbDespesaFrete.Text = "0";
                TbDespesaSeguro.Text = "0";
                TbDespesaOutras.Text = "0";

                // Expense rows are rebuilt from the XML totals. Each non-zero frete, seguro or
                // outros value needs a Despesa registered under that type, or the load stops and
                // keeps any rows already added.
                nota.Despesas.Clear();


                if (nfe.infNFe.total.ICMSTot.vFrete > 0)
                {
                    Despesa despesa = DespesaDAL.LerPorTipo("FRETE");
                    if (despesa == null)
                    {
                        return "Não existe nenhuma despesa cadastrada com tipo FRETE.";
                    }
                    MVDespesa mvd = new MVDespesa();
                    mvd.Codigo = "FRETE";
                    // Every imported expense is flagged "D" and non-commercial, and its value is
                    // echoed in the matching TbDespesa box.
                    mvd.FlagDentroFora = "D";
                    mvd.Valor = nfe.infNFe.total.ICMSTot.vFrete;
                    mvd.FlagComercial = "N";
                    TbDespesaFrete.Text = mvd.Valor.ToString();
                    nota.Despesas.Add(mvd);
                }
                if (nfe.infNFe.total.ICMSTot.vSeg > 0)
                {
                    Despesa despesa = DespesaDAL.LerPorTipo("SEGURO");
                    if (despesa == null)
                    {
                        return "Não existe nenhuma despesa cadastrada com tipo SEGURO.";
                    }
                    MVDespesa mvd = new MVDespesa();
                    mvd.Codigo = "SEGURO";
                    mvd.FlagDentroFora = "D";
                    mvd.Valor = nfe.infNFe.total.ICMSTot.vSeg;
                    mvd.FlagComercial = "N";
                    TbDespesaSeguro.Text = mvd.Valor.ToString();
                    nota.Despesas.Add(mvd);
                }
                if (nfe.infNFe.total.ICMSTot.vOutro > 0)
                {
                    Despesa despesa = DespesaDAL.LerPorTipo("OUTROS");
                    if (despesa == null)
                    {
                        // Of the three expense types, only OUTROS also shows a message box before
                        // returning.
                        System.Windows.Forms.MessageBox.Show(this.Name + " - Não existe nenhuma despesa cadastrada com tipo OUTROS.", "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return "Não Existe nenhuma Despesa cadastrada com tipo OUTROS.";
                    }
                    MVDespesa mvd = new MVDespesa();
                    mvd.Codigo = "OUTROS";
                    mvd.FlagDentroFora = "D";
                    mvd.Valor = nfe.infNFe.total.ICMSTot.vOutro;
                    mvd.FlagComercial = "N";
                    TbDespesaOutras.Text = mvd.Valor.ToString();
                    nota.Despesas.Add(mvd);
                }
            }
            catch (Exception e)
            {
                // An exception here can leave the form partly filled, because controls are updated
                // step by step above.
                return "Falha na exibição dos dados do XML.\n" + e.Message;
            }

            return "";
            
        }

        /// <summary>
        /// MVXMLServico parses the content. A null document means parsing failed, and any collected
        /// errors are shown before returning "Erros".
        /// </summary>
        private string ExibeXML(string conteudoXML)
        {
            if (Util.StringVaziaNulaEmBranco(conteudoXML))
            {
                MessageBox.Show(Name + " - Erro na exibição de XML - Conteúdo em branco.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "Erro na exibição de XML - Conteúdo em branco.";
            }

            Servico.Fiscal.MVXMLServico servico = new Servico.Fiscal.MVXMLServico("MVXML");
            XmlDocument doc = servico.RetornaXmlDocument(conteudoXML);
            if (doc == null)
            {
                if (servico.TemErros())
                    UtilTortaVio.ExibeErro(servico.ExibeErros(), "Erro!");
                return "Erros";
            }

            // The tree starts at the XmlDocument node, and the first top-level node is then
            // expanded with all its descendants.
            ConverteXMLNodeParaVisualizacao(doc, CmExibeXML.Nodes);
            CmExibeXML.Nodes[0].ExpandAll();
            return "";
        }

        // Path of the DANFE preview last generated; FmMVEntradaXML_FormClosed deletes it.
        private string arquivoDanfe = "";

        /// <summary>
        /// The path is stored before the existence check, so the form's closing handler can still
        /// delete the file. The viewer is loaded only when the file exists.
        /// </summary>
        private string ExibeDANFE(string conteudoXML)
        {
            if (Util.StringVaziaNulaEmBranco(conteudoXML))
            {

                MessageBox.Show(Name + " - Erro na exibição de XML - Conteúdo em branco.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "Erro na exibição de XML - Conteúdo em branco.";
            }
            try
            {
                string conteudoPDF = GeraPDFDoXML(conteudoXML);
                if (Util.StringVaziaNulaEmBranco(conteudoPDF))
                    return "Erro na exibição de XML - Conteúdo em branco.";

                arquivoDanfe = conteudoPDF;
                if (Util.Arquivo.Existe(conteudoPDF))
                    CmExibeDanfe.Load(conteudoPDF);                
            }
            catch (Exception ex)
            {
                return "Falha na exibição da DANFE.\n" + ex.Message;
            }
        
            return "";
        }

        /// <summary>
        /// Returns the generated PDF path, or "" after showing its own message box. This lets
        /// ExibeDANFE return on a blank result without a second box.
        /// </summary>
        private string GeraPDFDoXML(string conteudoXML)
        {
            if (Util.StringVaziaNulaEmBranco(conteudoXML))
            {
                MessageBox.Show(Name + " - Erro na geração do PDF de XML - Conteúdo em branco.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }

            try
            {
                string lXML = conteudoXML;

                // Adding the tick count gives each preview a distinct temporary file name, so
                // repeated previews do not reuse a file.
                string caminhoMDFe = TortaVio._Util.Danfe.MostraDanfe(lXML, null, $"_tempVisualizacaoXMLImp{DateTime.Now.Ticks}.pdf", false, false);
                if (Util.StringVaziaNulaEmBranco(caminhoMDFe))
                {
                    MessageBox.Show(this.Name + " - Erro na exibição de PDF - Conteúdo em branco.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "";
                }
                return caminhoMDFe;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na exibição de XML.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        /// <summary>
        /// Adds the node under its Name and then replaces the text according to the node type.
        /// Entity, entity-reference and any other unlisted types keep the bare Name, such as
        /// "#document". Attributes are added as children before the child nodes, and each is walked
        /// recursively.
        /// </summary>
        void ConverteXMLNodeParaVisualizacao(XmlNode xmlNode, TreeNodeCollection treeNodes)
        {
            TreeNode treeNode = treeNodes.Add(xmlNode.Name);

            switch (xmlNode.NodeType)
            {
                case XmlNodeType.ProcessingInstruction:
                case XmlNodeType.XmlDeclaration:
                    treeNode.Text = "<?" + xmlNode.Name + " " + xmlNode.Value + "?>";
                    break;

                case XmlNodeType.Element:
                    treeNode.Text = "<" + xmlNode.Name + ">";
                    break;

                case XmlNodeType.Attribute:
                    treeNode.Text = "ATTRIBUTE: " + xmlNode.Name;
                    break;

                case XmlNodeType.Text:
                case XmlNodeType.CDATA:
                    treeNode.Text = xmlNode.Value;
                    break;

                case XmlNodeType.Comment:
                    treeNode.Text = "<!--" + xmlNode.Value + "-->";
                    break;

                case XmlNodeType.EntityReference:
                    break;
                case XmlNodeType.Entity:
                    break;
            }

            if (xmlNode.Attributes != null)
            {
                foreach (XmlAttribute attribute in xmlNode.Attributes)
                {
                    ConverteXMLNodeParaVisualizacao(attribute, treeNode.Nodes);
                }
            }

            foreach (XmlNode childNode in xmlNode.ChildNodes)
            {
                ConverteXMLNodeParaVisualizacao(childNode, treeNode.Nodes);
            }
        }

        /// <summary>
        /// Returns true with no checks when no NF-e is loaded. The header is refreshed on the nota
        /// field, while the items come from mv.
        /// </summary>
        bool ConsisteImpostosItens(MV mv)
        {
            decimal vrIcms = 0;
            decimal vrIpi = 0;
            decimal vrIcmsTotal = 0;
            decimal vrIpiTotal = 0;
            bool erroImposto = false;

            if (nfe == null)
            {
                return true;
            }

            try
            {
                string msg = string.Empty;
                nota.TipoNota = (CmTipoNota.SelectedValue?.ToString() ?? "").Trim();
                nota.FlagEmissao = (CmTipoEmissao.SelectedValue?.ToString() ?? "").Trim();
                nota.Natureza.Id = CmNatureza.SelectedValue?.ToString() ?? "";
                nota.Operacao.Id = CmOperacao.SelectedValue?.ToString() ?? "";
                nota.Vendedor.Codigo = CmVendedores.SelectedValue?.ToString() ?? "";
                nota.CodCCusto = CmCCustos.SelectedValue?.ToString() ?? "";

                if (!NaturezaDAL.Ler(nota.Natureza))
                    msg += "Não existe a natureza: " + nota.Natureza.Id;

                msg += OperacaoDAL.Ler(nota.Operacao);

                msg += VendedorDAL.Ler(nota.Vendedor);

            }
            catch (Exception ex)
            {
                UtilTortaVio.ExibeErro(Name + " - erro ao carregar cabecalho da nota. " + Environment.NewLine + ex.Message, "Erro!");
            }
            foreach (Modelo.Cadastro.MVItem item in mv.Itens)
            {
                
                // The four-argument overload validates one item and outputs its ICMS and IPI.
                if (!ConsisteImpostosItem(item, mv, out vrIcms, out vrIpi))
                {
                    // A failing item resets both totals to zero, and later items accumulate again.
                    // For example, ICMS 10, a failure, then 5 shows 5. Any failure makes the
                    // method return false.
                    vrIcmsTotal = 0;
                    vrIpiTotal = 0;
                    erroImposto = true;
                }
                else
                {
                    vrIcmsTotal = vrIcmsTotal + vrIcms;
                    vrIpiTotal = vrIpiTotal + vrIpi;
                }
            }
            CmIPI.Text = vrIpiTotal.ToString();
            CmICMS.Text = vrIcmsTotal.ToString();

            return !erroImposto;
        }

    }
}
