/*
 * Reads a CT-e (transport document) XML into the form's shared `cte` field and builds a new
 * incoming movement in the shared `nota` field, which the form then displays. The work runs in a
 * fixed order: parse the XML, pick the branch from the recipient's or the sender's document
 * number, make sure the series exists, and read the user's combo choices. It then maps cargo
 * quantities, finds or registers the issuer, builds one transport-service item with its ICMS, adds
 * an optional payable parcel, resolves referenced NF-e keys, and finally fills the controls. An
 * empty string means success; any other return is a message, possibly produced part-way after
 * `nota`, `cte` and some controls were already changed. Because it shows message boxes and a modal
 * form, it has to run on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TortaVio;
using TortaVio._Util;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Financeiro;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using TortaVio.Cadastro;


namespace TortaVio.Movimentacao
{
    public partial class FmMVEntradaXML : Form
    {
        /// <summary>
        /// Returns "" when the CT-e was loaded and shown, otherwise a message for the caller to
        /// display. Callers rely on this contract rather than on exceptions, since both try blocks
        /// turn failures into returned text.
        /// </summary>
        private string CarregaCTE(string conteudoXML)
        {
            // Both shared fields are reset first, so a failed parse never leaves the previous
            // document's data in place for the display routines.
            cte = null;
            nota = new Modelo.Cadastro.MV();

            try
            {
                // Parsing exceptions are turned into a returned message carrying the exception
                // text, so a malformed file never reaches the mapping below.
                cte = CTe.Utils.CTe.ExtCteProc.CarregarDeXmlString(new CTe.Classes.cteProc(), conteudoXML);
            }
            catch (Exception err)
            {
                return "CTE não carregado.\n" + err.Message;
            }

            if (cte == null)
                return "CTE não carregado";

            // The infCte Id keeps its "CTe" prefix here; it is shown as is in CmChave and stripped
            // only when stored on the note.
            string chave = cte.CTe.infCte.Id;
            // The raw XML is kept only after a successful parse, so the field never holds text
            // that failed to load.
            conteudoXMLPassado = conteudoXML;
            try
            {
                string cnpjEmitente = cte?.CTe?.infCte?.emit?.CNPJ ?? "";
                // The recipient is identified by CNPJ, or by CPF when no CNPJ is present; a null
                // result goes straight into the branch lookup.
                string cnpjDestinatario = cte?.CTe?.infCte?.dest?.CNPJ ?? cte?.CTe?.infCte?.dest?.CPF;
                string codigoFilial = Persistencia.Cadastro.FilialDAL.LerCodigoPorCNPJ(cnpjDestinatario);

                // An empty code means no branch matches the recipient, so the sender (remetente)
                // is tried next before giving up.
                if (codigoFilial != "")
                {
                    Filial filial = new Filial();
                    filial.Codigo = codigoFilial;
                    FilialDAL.Ler(filial);
                    nota.Filial = filial;
                    CmFilial.SelectedValue = filial.Codigo;
                }
                else
                {
                    // The variable is reused for the sender's number, so the message returned
                    // below carries the sender's CNPJ/CPF, not the recipient's.
                    cnpjDestinatario = cte.CTe?.infCte?.rem?.CNPJ ?? cte.CTe?.infCte?.rem?.CPF;
                    codigoFilial = Persistencia.Cadastro.FilialDAL.LerCodigoPorCNPJ(cnpjDestinatario);
                    if (codigoFilial != "")
                    {
                        Filial filial = new Filial();
                        filial.Codigo = codigoFilial;
                        FilialDAL.Ler(filial);
                        nota.Filial = filial;
                        CmFilial.SelectedValue = filial.Codigo;
                    }
                    else
                        return " - Esta nota não se destina a nenhuma filial desta empresa.\n O CNPJ/CPF do destinatário é: " + cnpjDestinatario;


                }

                // The series number from ide is used as the series code, e.g. serie 1 becomes code
                // "1"; a missing ide gives "".
                string codigoSerie = cte?.CTe?.infCte?.ide?.serie.ToString() ?? "";
                SerieNota serieNota = new SerieNota();
                serieNota.Codigo = codigoSerie;
                // A non-empty return from SerieNotaDAL.Ler is treated as "series not registered".
                // If the user declines, the import still continues with a series object that holds
                // only its code.
                string retorno = Persistencia.Cadastro.SerieNotaDAL.Ler(serieNota);
                if (retorno != "")
                {
                    DialogResult r = MessageBox.Show("Série não cadastrada. Deseja Cadastrar?" + Environment.NewLine +
                                            "Série: " + serieNota.Codigo, "Confirmação",
                                           MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (r == System.Windows.Forms.DialogResult.Yes)
                    {
                        // A newly registered series is flagged for state, federal and third-party
                        // documents, and not as municipal or own-issued.
                        serieNota.Estadual = "S";
                        serieNota.Federal = "S";
                        serieNota.Municipal = "N";
                        serieNota.Propria = "N";
                        serieNota.Terceiro = "S";
                        SerieNotaDAL.Incluir(serieNota);
                        CmSerie.Text = serieNota.Codigo;
                    }
                }

                string PegarNaturezaOperacao;
                PegarNaturezaOperacao = string.Empty;


                // These values come from the user's current combo selections, not from the XML; an
                // empty selection becomes "".
                nota.TipoNota = (CmTipoNota.SelectedValue?.ToString() ?? "").Trim();
                nota.FlagEmissao = (CmTipoEmissao.SelectedValue?.ToString() ?? "").Trim();
                nota.Natureza.Id = CmNatureza.SelectedValue?.ToString() ?? "";
                nota.Operacao.Id = CmOperacao.SelectedValue?.ToString() ?? "";
                nota.Vendedor.Codigo = CmVendedores.SelectedValue?.ToString() ?? "";
                nota.CodCCusto = CmCCustos.SelectedValue?.ToString() ?? "";

                // NaturezaDAL.Ler reports success as a bool, while OperacaoDAL.Ler and
                // VendedorDAL.Ler return text that is appended to the same string.
                if (!Persistencia.Cadastro.NaturezaDAL.Ler(nota.Natureza))
                    PegarNaturezaOperacao += "Não existe a natureza: " + nota.Natureza.Id;

                PegarNaturezaOperacao += Persistencia.Cadastro.OperacaoDAL.Ler(nota.Operacao);
                PegarNaturezaOperacao += Persistencia.Cadastro.VendedorDAL.Ler(nota.Vendedor);

                nota.Serie = serieNota;
                nota.Numero = Util.ConverteParaInteiro(cte?.CTe?.infCte?.ide?.nCT);
                // Removing "CTe" from the Id leaves only the access key for storage, e.g.
                // "CTe3519..." becomes "3519...".
                nota.ChaveNFE = chave.Replace("CTe", "");
                // Emission and competence dates both come from dhEmi, while the entry date is the
                // moment of import.
                nota.DataEmissao = Util.ConverteParaData(cte?.CTe?.infCte?.ide?.dhEmi.ToString() ?? "");
                nota.DataCompetencia = Util.ConverteParaData(cte?.CTe?.infCte?.ide?.dhEmi.ToString() ?? "");
                nota.DataEntSai = DateTime.Now;

                // Each infQ line carries a unit code and a quantity. Lines with zero quantity are
                // skipped. When the same unit appears more than once, the later line overwrites
                // the earlier weight or volume count.
                var infQ = cte?.CTe?.infCte?.infCTeNorm?.infCarga?.infQ;
                if (infQ != null && infQ.Count > 0)
                {
                    foreach (CTe.Classes.Informacoes.infCTeNormal.infCargas.infQ item in infQ)
                    {
                        string unidade = item.cUnid.ToString();
                        string tipoMedida = item.tpMed;
                        decimal qtd = item.qCarga;
                        if (qtd == 0)
                            continue;
                        switch (unidade)
                        {
                            case "M3":
                                break;
                            case "KG":
                                // A KG quantity sets gross and net weight to the same value,
                                // because the CT-e gives a single cargo weight.
                                nota.Transportadora.PesoBruto = qtd;
                                nota.Transportadora.PesoLiquido = qtd;
                                break;
                            // A TON quantity is converted to kilograms (times 1000) and truncated
                            // to two decimals, e.g. 12.345678 becomes 12345.67. Volume, litre and
                            // MMBTU lines are ignored.
                            case "TON":
                                nota.Transportadora.PesoBruto = Util.Truncar(qtd * 1000, 2);
                                nota.Transportadora.PesoLiquido = Util.Truncar(qtd * 1000, 2);
                                break;
                            case "UNIDADE":
                                // A UNIDADE quantity becomes the volume count after integer
                                // conversion of the decimal.
                                nota.Transportadora.Volumes = Util.ConverteParaInteiro(qtd);
                                break;
                            case "LITROS":
                                break;
                            case "MMBTU":
                                break;
                            default:
                                break;

                        }
                    }
                }

                // The issuer's CNPJ, name, city and state are read up front so they can serve both
                // the lookup and the registration prompt.
                string cnpj = cte?.CTe?.infCte?.emit?.CNPJ ?? "";
                string xNome = cte?.CTe?.infCte?.emit?.xNome ?? "";

                string xMun = cte?.CTe?.infCte?.emit?.enderEmit?.xMun;
                string UF = cte?.CTe?.infCte?.emit?.enderEmit?.UF.ToString();

                string codigoClifor = Persistencia.Cadastro.CliforDAL.LerCodigoPorCNPJ(cnpj);

                // The error mark on CmAgente is cleared before the lookup, so a mark from an
                // earlier import does not remain once a supplier is found.
                CmErro.SetError(CmAgente, "");
                // A non-blank code means the issuer already exists as a clifor, and it becomes the
                // note's agent.
                if (!Util.StringVaziaNulaEmBranco(codigoClifor))
                {
                    CliFor clifor = new CliFor();
                    clifor.Codigo = codigoClifor;

                    Persistencia.Cadastro.CliforDAL.Ler(clifor);

                    Agente agente = new Agente(clifor);

                    nota.Agente = new Modelo.Cadastro.Agente(clifor);
                }
                else
                {
                    DialogResult r = MessageBox.Show("Não existe clifor com este CNPJ ou CPF" + Environment.NewLine +
                                            "Deseja Cadastrar o Fornecedor? " + Environment.NewLine +
                                            "Nome: " + xNome + Environment.NewLine +
                                            "CNPJ: " + cnpj + Environment.NewLine +
                                            "Cidade: " + xMun + Environment.NewLine +
                                            "Estado: " + UF + Environment.NewLine,
                                            "Confirmação",
                                           MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (r == DialogResult.Yes)
                    {
                        CliFor novoClifor = new CliFor();

                        novoClifor.CNPJ = cnpj;

                        // A document number longer than 11 characters is taken as a CNPJ and so as
                        // a legal entity, e.g. a 14-digit CNPJ gives "J"; 11 or fewer gives "F".
                        if (novoClifor.CNPJ.Length > 11)
                        {
                            novoClifor.Pessoa = "J";
                            novoClifor.PessoaNome = "Jurídica";
                            novoClifor.Sexo = "J";
                            novoClifor.SexoNome = "Jurídico";
                        }
                        else
                        {
                            novoClifor.Pessoa = "F";
                            novoClifor.PessoaNome = "Física";
                        }

                        // Name fields are cut to 60 and 25 characters, and address parts to 60, 35
                        // and 2, so the values fit the record's limits.
                        novoClifor.Nome = Util.Truncar(xNome, 60);
                        novoClifor.NomeReduzido = Util.Truncar(xNome, 25);
                        novoClifor.Secundario.Logradouro = Util.Truncar(cte?.CTe?.infCte?.emit?.enderEmit?.xLgr ?? "", 60);
                        string num = Util.ConsistirNum(cte?.CTe?.infCte?.emit?.enderEmit?.nro);

                        // The house number is converted only when ConsistirNum returns an empty
                        // string; any other result stores 0.
                        if (num == "")
                            novoClifor.Secundario.Numero = Util.ConverteParaInteiro(cte?.CTe?.infCte?.emit?.enderEmit?.nro?.ToString() ?? "");
                        else
                            novoClifor.Secundario.Numero = 0;

                        // The issuer's address is written both as the main address and, below,
                        // into the Secundario record with the same truncation rules.
                        Modelo.Cadastro.Endereco endereco = new Modelo.Cadastro.Endereco();
                        endereco.Logradouro = Util.Truncar(cte?.CTe?.infCte?.emit?.enderEmit?.xLgr ?? "", 60);
                        endereco.Bairro = Util.Truncar(cte?.CTe?.infCte?.emit?.enderEmit?.xBairro ?? "", 35);
                        endereco.Cidade = Util.Truncar(cte?.CTe?.infCte?.emit?.enderEmit?.xMun ?? "", 35);
                        endereco.CodigoMunicipio = cte?.CTe?.infCte?.emit?.enderEmit?.cMun.ToString() ?? "";
                        endereco.Estado = Util.Truncar(cte?.CTe?.infCte?.emit?.enderEmit?.UF.ToString() ?? "", 2);
                        endereco.CEP = cte?.CTe?.infCte?.emit?.enderEmit?.CEP.ToString() ?? "";
                        endereco.Pais = "Brasil";

                        endereco.Telefone = cte?.CTe?.infCte?.emit?.enderEmit?.fone ?? "";
                        novoClifor.Endereco = endereco;

                        novoClifor.Secundario.Logradouro = Util.Truncar(cte?.CTe?.infCte?.emit?.enderEmit?.xLgr ?? "", 60);
                        novoClifor.Secundario.Bairro = Util.Truncar(cte?.CTe?.infCte?.emit?.enderEmit?.xBairro ?? "", 35);
                        novoClifor.Secundario.Cidade = Util.Truncar(cte?.CTe?.infCte?.emit?.enderEmit?.xMun ?? "", 35);
                        novoClifor.Secundario.CodigoMunicipio = cte?.CTe?.infCte?.emit?.enderEmit?.cMun.ToString() ?? "";
                        novoClifor.Secundario.Estado = Util.Truncar(cte?.CTe?.infCte?.emit?.enderEmit?.UF.ToString() ?? "", 2);
                        novoClifor.Secundario.CEP = cte?.CTe?.infCte?.emit?.enderEmit?.CEP.ToString() ?? "";
                        novoClifor.Secundario.Pais = "Brasil";

                        novoClifor.Secundario.TelefonePrincipal = cte?.CTe?.infCte?.emit?.enderEmit?.fone ?? "";

                        // The state registration comes from the XML, and contributor type and
                        // Essencia are fixed defaults for this kind of registration.
                        novoClifor.InscricaoEstadual = cte?.CTe?.infCte?.emit?.IE ?? "";
                        novoClifor.TipoContribuinte = "1";
                        novoClifor.Essencia = "F";

                        // The prefilled supplier is opened in the registration form so the user
                        // can review and save it. The agent below is built from the same object
                        // whatever the dialog result.
                        using (FmClifor form = new FmClifor(novoClifor))
                        {
                            form.ShowDialog();
                        }

                        nota.Agente = new Modelo.Cadastro.Agente(novoClifor);
                    }
                    else
                    {
                        // Refusing to register the supplier marks CmAgente and stops the import,
                        // because the item lookup below needs an agent code.
                        CmErro.SetError(CmAgente, "Fornecedor Inválido.");

                        return "Fornecedor inválido.";
                    }
                }

                // The delivery address is taken from the recipient block, with the same length
                // limits as the supplier address.
                Modelo.Cadastro.Endereco enderecoEntrega = new Modelo.Cadastro.Endereco();
                enderecoEntrega.Logradouro = Util.Truncar(cte?.CTe?.infCte?.dest?.enderDest?.xLgr ?? "", 60);
                enderecoEntrega.Bairro = Util.Truncar(cte?.CTe?.infCte?.dest?.enderDest?.xBairro ?? "", 35);
                enderecoEntrega.Cidade = Util.Truncar(cte?.CTe?.infCte?.dest?.enderDest?.xMun ?? "", 35);
                enderecoEntrega.CodigoMunicipio = cte?.CTe?.infCte?.dest?.enderDest?.cMun.ToString() ?? "";
                enderecoEntrega.Estado = Util.Truncar(cte?.CTe?.infCte?.dest?.enderDest?.UF.ToString() ?? "", 2);
                enderecoEntrega.CEP = cte?.CTe?.infCte?.dest?.enderDest?.CEP.ToString() ?? "";
                enderecoEntrega.Pais = "Brasil";
                nota.EnderecoEntrega = enderecoEntrega;

                // The observation starts with xObs, and each non-blank ObsCont text is appended on
                // its own line.
                nota.Observacao = cte?.CTe?.infCte?.compl?.xObs;
                var obsCont = cte?.CTe?.infCte?.compl?.ObsCont ?? new List<CTe.Classes.Informacoes.Complemento.ObsCont>();
                foreach (CTe.Classes.Informacoes.Complemento.ObsCont obs in obsCont)
                {
                    string valor = obs.xTexto;
                    if (!Util.StringVaziaNulaEmBranco(valor))
                        nota.Observacao += Environment.NewLine + valor;
                }

                // TipoNota is read from the combo again, this time without trimming, and
                // FlagEmissao is forced to "T", replacing the value read earlier.
                nota.TipoNota = CmTipoNota.SelectedValue?.ToString() ?? "";
                nota.FlagEmissao = "T";

                // The duplicate check runs after branch, series, number and agent are set. A
                // non-empty answer stops the import before any items or parcels are built.
                string duplicidade = Persistencia.Cadastro.MVDAL.ConsistirDuplicidade(nota);
                if (duplicidade != "")
                {
                    return "Consistência - Duplicidade de Nota";
                }

                // The total service value vTPrest becomes both the note value and the service
                // value.
                nota.Valor = Util.ConverteParaDecimal(cte?.CTe?.infCte.vPrest.vTPrest);
                nota.VrServico = nota.Valor;

                CFOP cfop = new CFOP();
                decimal totalIMposto = 0;

                // The whole CT-e becomes one item with the external product code "TRSPT" and
                // manually set taxes.
                MVItem item1 = new MVItem();
                item1.Item = 1;
                item1.FlagImpostoManual = true;
                item1.CodExternoProduto = "TRSPT";
                item1.Nome = "Servico de transporte";
                item1.Cest = "";
                Produto produto = new Produto();
                produto.GTIN = "SEM GTIN";
                produto.CodCest = "";
                if (produto.Codigo.Trim() == "")
                {

                    // The internal product is found through the third-party product mapping for
                    // code "TRSPT" and the current agent. That mapping also supplies the
                    // conversion proportion.
                    ProdutoTerceiro produtoTerceiro = new ProdutoTerceiro();
                    produtoTerceiro.CodProdutoTerceiro = item1.CodExternoProduto;
                    produtoTerceiro.CodClifor = nota.Agente.Codigo;
                    ProdutoTerceiroDAL.Ler(produtoTerceiro);
                    produto.Codigo = produtoTerceiro.CodProduto;

                    item1.Proporcao = produtoTerceiro.Proporcao;


                }
                ProdutoDAL.Ler(produto);
                item1.Produto = produto;
                item1.CodSecundario = produto.Codigo;
                // The fixed description "Servico de transporte" remains only when the mapped
                // product has no name.
                item1.Nome = Util.StringVaziaNulaEmBranco(produto.Nome) ? item1.Nome : produto.Nome;
                item1.Quantidade = 1;
                item1.QuantidadeReal = 1;
                // The item's previous unit is saved as the original unit before it is replaced by
                // the product's unit.
                item1.UnidadeOriginal = item1.Unidade;
                item1.Unidade = produto.Unidade;
                // With quantity 1, the unit price and the item value both equal the note value,
                // e.g. 1500.00 for a vTPrest of 1500.00.
                item1.VrUnit = nota.Valor;
                item1.Valor = nota.Valor;
                item1.CFOP.Codigo = "";


                // The approximate total tax (vTotTrib) is stored as the item's presumed tax.
                item1.ImpostoPresumido = Util.ConverteParaDecimal(cte?.CTe?.infCte.imp.vTotTrib);

                // The ICMS group can be one of several typed classes, so CST, base, rate and
                // amount are read by property name instead of through a fixed type.
                var icms = cte?.CTe?.infCte?.imp.ICMS.TipoICMS;
                // The "ICMS" text is removed from the CST value, e.g. a value "ICMS20" becomes
                // "20".
                var codigoCST = Util.PegaValorPropriedadeObjetoGenerico(icms, "CST")?.Replace("ICMS", "");
                var vBC = Util.ConverteParaDecimal(Util.PegaValorPropriedadeObjetoGenerico(icms, "vBC"));
                var pICMS = Util.ConverteParaDecimal(Util.PegaValorPropriedadeObjetoGenerico(icms, "pICMS"));
                var vICMS = Util.ConverteParaDecimal(Util.PegaValorPropriedadeObjetoGenerico(icms, "vICMS"));

                // A zero ICMS base falls back to the note value, e.g. vBC 0 with vTPrest 1500
                // gives a base of 1500.
                vBC = vBC == 0 ? nota.Valor : vBC;

                CST cst = new CST();
                MVImposto mvImposto = new MVImposto();
                mvImposto.CodImposto = "ICMS";
                // The CST is looked up as an output code ("S"), and its ContraPartida is what is
                // stored on the entry tax line.
                cst.Codigo = codigoCST;
                cst.EntSai = "S";
                CSTDAL.Ler(cst);
                mvImposto.Aliquota = pICMS;
                mvImposto.VrBase = vBC;
                mvImposto.Valor = vICMS;
                mvImposto.CodCST = cst.ContraPartida;
                mvImposto.CodRegra = "XML";
                // Only this single ICMS line feeds the total shown in CmICMS.
                totalIMposto += mvImposto.Valor;
                item1.Impostos.Add(mvImposto);

                nota.Itens.Add(item1);

                // vRec is the amount to be received; only a positive value creates a payable
                // parcel.
                decimal vaorRec = cte.CTe.infCte.vPrest.vRec;

                if (vaorRec > 0)
                {
                    // A single parcel for the whole amount is due on the entry date, which is the
                    // moment of import.
                    Conta conta = new Conta();
                    conta.Parcela = 1;
                    conta.Valor = vaorRec;
                    conta.DataVencimento = nota.DataEntSai;

                    Especie especie = new Especie();
                    // The species comes from the payment-means lookup for "01" and is used only if
                    // reading it succeeds. When no species is found, the code "D" is set on the
                    // parcel's existing species object instead.
                    especie.Codigo = Persistencia.Cadastro.EspecieDAL.BuscaEspeciePorMeio("01");
                    if (especie.Codigo != "")
                    {
                        if (EspecieDAL.Ler(especie) == "")
                            conta.Especie = especie;
                    }
                    else
                    {
                        conta.Especie.Codigo = "D";
                    }

                    Natureza natureza = new Natureza();
                    // The parcel's nature and wallet come from the system-wide defaults in
                    // Generico, and the wallet name is read so it can be shown.
                    natureza.Id = Generico.NaturezaEntrada;
                    NaturezaDAL.Ler(natureza);
                    conta.Natureza = natureza;

                    conta.CodCarteira = Generico.Carteira;
                    Modelo.Cadastro.Carteira carteira = new Modelo.Cadastro.Carteira();
                    carteira.Codigo = Generico.Carteira;
                    CarteiraDAL.Ler(carteira);
                    conta.CarteiraNome = carteira.Nome;

                    // The parcel is released according to the accounts-payable rule and takes
                    // reason "A".
                    conta.Liberacao = RegraNegocio.LiberacaoCPagar;
                    conta.Motivo = "A";

                    nota.Parcelas.Add(conta);
                }

                // Despesas is emptied so the CT-e has no expense lines; the expense text boxes
                // below are set to zero to match.
                nota.Despesas.Clear();


                List<int> notas = new List<int>();
                List<string> notasNaoEncontradas = new List<string>();
                // Each referenced NF-e key is matched to an already imported entry ("ENT"). Blank
                // keys are skipped, id 0 means not imported, and a key whose lookup throws ends up
                // in neither list.
                var infNFe = cte?.CTe?.infCte?.infCTeNorm?.infDoc?.infNFe ?? new List<CTe.Classes.Informacoes.infCTeNormal.infDocumentos.infNFe>();
                foreach (CTe.Classes.Informacoes.infCTeNormal.infDocumentos.infNFe doc in infNFe)
                {
                    if (Util.StringVaziaNulaEmBranco(doc.chave))
                        continue;
                    try
                    {
                        int idMV = Persistencia.Cadastro.MVDAL.RetornaIdMVChaveNfe(doc.chave, "ENT");
                        if (idMV == 0)
                            notasNaoEncontradas.Add(doc.chave);
                        else
                            notas.Add(idMV);
                    }
                    catch (Exception)
                    {

                    }
                }

                // Missing references only produce a warning listing their keys; the import still
                // goes ahead with the notes that were found.
                if (notasNaoEncontradas.Count > 0)
                    UtilTortaVio.ExibeErro("Existem notas referênciadas neste CTE que não foram importadas no sistema. Recomendandos que faça as importações antes de dar entrada no CTE." +
                                        Environment.NewLine + "Confira a lista de chaves:" +
                                        Environment.NewLine + string.Join(Environment.NewLine, notasNaoEncontradas),
                                        "Erro!");

                nota.NotasReferenciadas = notas;

                // The form controls are filled from `nota`, not from the XML, so they show the
                // values after all the fallbacks above.
                CmChave.Text = chave;
                CmFilial.SelectedValue = nota.Filial.Codigo;
                CmSerie.Text = nota.Serie.Codigo;
                CmNumero.Text = nota.Numero.ToString();
                CmPedido.Text = "0";
                CmDataEmissao.Value = nota.DataEmissao;
                DtCompetencia.Value = nota.DataCompetencia;
                CmDataEntrada.Value = nota.DataEntSai;

                CmAgente.Text = nota.Agente.Codigo;
                CmFornecedorTexto.Text = nota.Agente.Nome.Trim() + "  Tipo: " + nota.Agente.CodPerfil + "  Comprador: " + nota.Vendedor.Codigo.Trim();
                CmFornecedorTexto.Text += Environment.NewLine + nota.Agente.Texto.Trim();
                CmDados.Text = nota.Observacao?.Trim();
                CmTipoNota.SelectedValue = nota.TipoNota.Trim();
                CmTipoEmissao.SelectedValue = nota.FlagEmissao;
                CmICMS.Text = totalIMposto.ToString();
                CmServico.Text = nota.Valor.ToString();
                TbDespesaFrete.Text = "0";
                TbDespesaSeguro.Text = "0";
                TbDespesaOutras.Text = "0";
                TbDespesaFora.Text = "0";
                CmDescontos.Text = "0";
                CmValorNota.Text = nota.Valor.ToString();

                // These routines receive the finished `nota` and show its item, parcel, tax,
                // deduction, lot and series data in the form.
                MostrarItensCTE(nota);
                MostrarFinanceiro(nota);
                MostrarImpostos(nota);
                MostrarDeducoes(nota);
                MostrarLotes(nota);
                MostrarSeries(nota);

            }
            catch (Exception erro)
            {
                // Any failure after parsing returns a message, while `cte`, the stored XML and any
                // controls already set stay as they are.
                return "Falha na exibição dos dados do XML (cte).\n" + erro.Message;
            }

            return "";
        }
    }
}
