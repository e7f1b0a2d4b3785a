/*
 * Imports one item of an NF-e XML into a stock movement entry and validates the header fields of
 * the entry form. ConsisteImpostosItem finds the XML item whose nItem matches the movement item.
 * It applies the tax rules, then overwrites or adds ICMS or SIMPLES, ICMR, IPI, PIS and COFINS
 * entries in mvItem.Impostos from the XML values, looking up each CST code through CSTDAL. The
 * Leave and KeyDown handlers check each header control through the DAL Consistir methods and
 * report problems on the CmErro provider. State is shared through the form fields nfe, nota and
 * filial and through the static Comum values filled by the search dialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Modelo.Cadastro;
using TortaVio._Util;
using Persistencia.Cadastro;
using Modelo.Configuracao;
using NFe.Utils;
using Modelo._Util;
using NFe.Classes.Informacoes.Detalhe.Tributacao.Estadual;
using NFe.Classes.Informacoes.Detalhe.Tributacao.Estadual.Tipos;
using NFe.Utils.Tributacao.Estadual;
using NFe.Classes.Informacoes.Total.ICMSTot;
using NFe.Classes.Informacoes;
using Persistencia.Configuracao;
using Persistencia._Util;
using Modelo;
using NFe.Classes.Informacoes.Detalhe.Tributacao.Federal;
using NFe.Classes.Informacoes.Detalhe.Tributacao.Federal.Tipos;
using NFe.Utils.Tributacao.Federal;
using DFe.Utils;

namespace TortaVio.Movimentacao
{
    public partial class FmMVEntradaXML : Form
    {
        /// <summary>
        /// Finds the XML item by nItem equal to mvItem.Item. When no item matches, both outputs are
        /// zero and the result is false. Otherwise the overload does all the work, so the nfe field
        /// must already hold the loaded document.
        /// </summary>
        private bool ConsisteImpostosItem(MVItem mvItem, MV mv, out decimal valorImpostoICMS, out decimal valorImpostoIPI)
        {
            // Out parameters must be assigned on every path; new decimal() is zero.
            valorImpostoICMS = new decimal();
            valorImpostoIPI = new decimal();

            NFe.Classes.Informacoes.Detalhe.det itemDanfe = nfe.infNFe.det.FirstOrDefault(x => x.nItem == mvItem.Item);

            if (itemDanfe == null)
            {
                valorImpostoICMS = 0;
                valorImpostoIPI = 0;
                return false;
            }

            return ConsisteImpostosItem(mvItem, mv, itemDanfe, out valorImpostoICMS, out valorImpostoIPI);


        }


        /// <summary>
        /// The practiced price is vProd plus freight, other charges and insurance, minus discount,
        /// with any missing optional value counted as zero. The reduction is that price minus the
        /// given base. Example: vProd 100, vFrete 10, vDesc 5 gives 105; with a base of 84 the
        /// result is 21.
        /// </summary>
        private decimal CalculaValorReducao(NFe.Classes.Informacoes.Detalhe.det itemDanfe, decimal baseCalculadaXML)
        {
            decimal precoPraticado = itemDanfe.prod.vProd + itemDanfe.prod.vFrete.GetValueOrDefault() +
                                     itemDanfe.prod.vOutro.GetValueOrDefault() + itemDanfe.prod.vSeg.GetValueOrDefault() -
                                     itemDanfe.prod.vDesc.GetValueOrDefault();


            decimal valorReducao = precoPraticado - baseCalculadaXML;

            return valorReducao;
        }

        

        /// <summary>
        /// Rules run first, then the XML values are applied over them. ICMS or SIMPLES, ICMR and
        /// IPI entries replace the rule entries but keep their FlagCredDeb and CodRegraFiscal. PIS
        /// and COFINS are added only when the rules produced none. This overload returns true on
        /// every path. valorImpostoICMS is set only in the CST branch, and valorImpostoIPI only
        /// when an IPI entry is built.
        /// </summary>
        private bool ConsisteImpostosItem(MVItem mvItem, MV mv, NFe.Classes.Informacoes.Detalhe.det itemDanfe, out decimal valorImpostoICMS, out decimal valorImpostoIPI)
        {
            valorImpostoICMS = new decimal();
            valorImpostoIPI = new decimal();

            // Reset so the flag ends true only when an ICMR, IPI, PIS or COFINS entry comes from
            // the XML.
            mvItem.FlagImpostoManual = false;

            //* Bussca Regras de Imposto
            RegraImpostoDAL.Integrar(mv, mvItem);

            ICMSBasico icms = itemDanfe.imposto.ICMS.TipoICMS;

            // ICMSGeral exposes the fields of whichever concrete ICMS group the XML holds, so the
            // code below reads CST, CSOSN, bases and rates the same way for every group.
            ICMSGeral icmsXML = new ICMSGeral(icms);



            // Taken before replacement so its credit/debit flag and fiscal rule can be carried
            // over to the XML entry.
            MVImposto icmsMV = mvItem.Impostos.FirstOrDefault(x => x.CodImposto.Trim() == "ICMS");


            // A CSOSN of zero is taken to mean the item has a CST and builds an ICMS entry; any
            // other value goes to the SIMPLES branch.
            if (icmsXML.CSOSN == 0)
            {
                MVImposto icmsItem = new MVImposto();
                CST cstIcms = new CST();
                // A zero XML base falls back to the item value, e.g. vBC 0 with Valor 250 gives a
                // base of 250.
                icmsItem.VrBase = icmsXML.vBC == 0 ? mvItem.Valor : icmsXML.vBC;
                icmsItem.CodImposto = "ICMS";
                icmsItem.Aliquota = icmsXML.pICMS;
                icmsItem.Valor = icmsXML.vICMS;
                // The enum name minus its "Cst" prefix is the lookup code, e.g. Cst00 becomes
                // "00".
                cstIcms.Codigo = icmsXML.CST.ToString().Replace("Cst", "");

                cstIcms.CodImposto = "ICMS";
                cstIcms.EntSai = "S";
                // Ler fills the CST record, and the entry stores its ContraPartida rather than the
                // XML code itself.
                CSTDAL.Ler(cstIcms);
                icmsItem.CodCST = cstIcms.ContraPartida;
                icmsItem.CodRegra = "XML";
                // With no rule entry the flag defaults to "N" and CodRegraFiscal keeps the new
                // object's own value.
                icmsItem.FlagCredDeb = icmsMV?.FlagCredDeb ?? "N";
                icmsItem.CodRegraFiscal = icmsMV?.CodRegraFiscal ?? icmsItem.CodRegraFiscal;
                // Only a positive reduction percentage records a reduced base amount, computed
                // from the XML base of calculation.
                if (icmsXML.pRedBC > 0)
                {
                    icmsItem.PercReducao = icmsXML.pRedBC ;
                    icmsItem.VrRedBase = CalculaValorReducao(itemDanfe, icmsXML.vBC);

                }
                else
                {
                    icmsItem.PercReducao = 0;
                }

                // Removing and then adding keeps a single ICMS entry per item; the new entry goes
                // to the end of the list.
                if (icmsMV != null)
                {
                    mvItem.Impostos.Remove(icmsMV);
                    mvItem.Impostos.Add(icmsItem);
                }
                else
                {
                    mvItem.Impostos.Add(icmsItem);

                }
                valorImpostoICMS = icmsItem.Valor;


            }
            else
            {
                // The SIMPLES entry takes the item value as base with zero rate and value, and the
                // CST comes from the CSOSN name with "Csosn" removed.
                MVImposto simplesMV = mvItem.Impostos.FirstOrDefault(x => x.CodImposto.Trim() == "SIMPLES");

                CST cstIcms = new CST();
                cstIcms.Codigo = icmsXML.CSOSN.ToString().Replace("Csosn", "");
                cstIcms.CodImposto = "SIMPLES";
                cstIcms.EntSai = "S";
                CSTDAL.Ler(cstIcms);

                MVImposto simplesItem = new MVImposto();

                simplesItem.CodImposto = "SIMPLES";
                simplesItem.CodCST = cstIcms.ContraPartida;
                simplesItem.Aliquota = 0;
                simplesItem.VrBase = mvItem.Valor;
                simplesItem.Valor = 0;
                simplesItem.PercReducao = 0;
                simplesItem.CodRegra = "XML";
                simplesItem.FlagCredDeb = simplesMV?.FlagCredDeb ?? "N";
                simplesItem.CodRegraFiscal = simplesMV?.CodRegraFiscal ?? simplesItem.CodRegraFiscal;
                // The reduction fields follow the same rule as in the ICMS branch, using pRedBC
                // and vBC.
                if (icmsXML.pRedBC > 0)
                {
                    simplesItem.PercReducao = icmsXML.pRedBC ;
                    simplesItem.VrRedBase =  CalculaValorReducao(itemDanfe, icmsXML.vBC);
                }
                else
                {
                    simplesItem.PercReducao = 0;
                }
                if (simplesMV != null)
                {
                    mvItem.Impostos.Remove(simplesMV);
                    mvItem.Impostos.Add(simplesItem);
                }
                else
                {
                    mvItem.Impostos.Add(simplesItem);
                }

             
            }


            // ICMS ST
            MVImposto icmrMV = mvItem.Impostos.FirstOrDefault(x => x.CodImposto.Trim() == "ICMR");

            // The ST entry is built only when the XML has a positive ST rate; otherwise any ICMR
            // entry from the rules stays as it is.
            if (icmsXML.pICMSST > 0)
            {

                MVImposto icmrItem = new MVImposto();

                icmrItem.CodImposto = "ICMR";
                icmrItem.VrBase = icmsXML.vBCST;
                icmrItem.Aliquota = icmsXML.pICMSST;
                icmrItem.Valor = icmsXML.vICMSST;
                // "+" marks the ST value as added to the note total, and the name field holds its
                // label.
                icmrItem.FlagSomaNota = "+";
                icmrItem.FlagSomaNotaNome = "Soma na Nota";
                icmrItem.CodRegra = "XML";
                icmrItem.FlagCredDeb = icmrMV?.FlagCredDeb ?? "N";
                icmrItem.CodRegraFiscal = icmrMV?.CodRegraFiscal ?? icmrItem.CodRegraFiscal;

                CST cstIcmr = new CST();
                cstIcmr.CodImposto = "ICMR";
                // The code comes from the ICMS CST, not from a separate ST field. The enum name
                // loses its "Cst" prefix, as for the ICMS entry.
                cstIcmr.Codigo = icmsXML.CST.ToString().Replace("Cst", "");
                cstIcmr.EntSai = "S";
                CSTDAL.Ler(cstIcmr);
                icmrItem.CodCST = cstIcmr.ContraPartida;
                if (icmsXML.pRedBCST > 0)
                {
                    icmrItem.PercReducao = icmsXML.pRedBCST.ConverteParaDecimal();
                    // The reduction uses the ST base. Example: a practiced price of 105 and vBCST
                    // 150 gives -45, so the result can be below zero when the ST base exceeds the
                    // price.
                    icmrItem.VrRedBase = CalculaValorReducao(itemDanfe, icmsXML.vBCST);
                }
                else
                {
                    icmrItem.PercReducao = 0;
                }

                // A missing MVA is stored as zero.
                if (icmsXML.pMVAST != null)
                {
                    icmrItem.MVA = icmsXML.pMVAST.ConverteParaDecimal();
                }
                else
                {
                    icmrItem.MVA = 0;
                }

                if (icmrMV != null)
                {
                    mvItem.Impostos.Remove(icmrMV);
                    mvItem.Impostos.Add(icmrItem);
                }
                else
                {
                    mvItem.Impostos.Add(icmrItem);
                }

                // Set here so the item is treated as having imported taxes.
                mvItem.FlagImpostoManual = true;

            }

            MVImposto ipiMV = mvItem.Impostos.FirstOrDefault(x => x.CodImposto.Trim() == "IPI");

            // Without an IPI group in the XML, any IPI entry from the rules is left untouched.
            if (itemDanfe.imposto.IPI != null)
            {
                MVImposto ipiItem = new MVImposto();

                IPIBasico ipi = itemDanfe.imposto.IPI.TipoIPI;

                IPIGeral ipiXML = new IPIGeral(ipi);

                CST cstIpi = new CST();

                // Both rate and value must be positive; otherwise the rule entry stays and
                // valorImpostoIPI remains zero.
                if (ipiXML.pIPI > 0 && ipiXML.vIPI > 0)
                {
                    ipiItem.CodImposto = "IPI";
                    // The enum name minus its "ipi" prefix gives the lookup code.
                    cstIpi.Codigo = ipiXML.CST.ToString().Replace("ipi", "");
                    cstIpi.CodImposto = "IPI";
                    cstIpi.EntSai = "S";

                    // Only code "50" keeps the XML base, rate and value and adds to the note. For
                    // any other code the entry keeps the item value as base with zero rate and
                    // value.
                    if (cstIpi.Codigo.Equals("50"))
                    {
                        // A missing or zero XML base falls back to the item value.
                        ipiItem.VrBase = ipiXML.vBC.HasValue && ipiXML.vBC != 0 ? ipiXML.vBC.Value : mvItem.Valor;
                        ipiItem.Aliquota = decimal.Parse(ipiXML.pIPI?.ToString() ?? "0");
                        ipiItem.Valor = decimal.Parse(ipiXML.vIPI?.ToString() ?? "0"); ;
                        ipiItem.FlagSomaNota = "+";
                        ipiItem.FlagSomaNotaNome = "Soma na Nota";
                    }
                    else
                    {
                        ipiItem.Aliquota = 0;
                        ipiItem.VrBase = mvItem.Valor;
                        ipiItem.Valor = 0;
                    }
                    CSTDAL.Ler(cstIpi);
                    ipiItem.CodCST = cstIpi.ContraPartida;
                    ipiItem.CodRegra = "XML";
                    ipiItem.FlagCredDeb = ipiMV?.FlagCredDeb ?? "N";
                    ipiItem.CodRegraFiscal = ipiMV?.CodRegraFiscal ?? ipiItem.CodRegraFiscal;
                    if (ipiMV != null)
                    {
                        mvItem.Impostos.Remove(ipiMV);
                        mvItem.Impostos.Add(ipiItem);
                    }
                    else
                    {
                        mvItem.Impostos.Add(ipiItem);
                    }
                    mvItem.FlagImpostoManual = true;
                    valorImpostoIPI = ipiItem.Valor;
                }
            }

            // The XML never replaces a PIS entry that the rules created; it only fills the gap.
            // FlagCredDeb and CodRegraFiscal are left at the new object's values.
            if (!mvItem.Impostos.Exists(x => x.CodImposto.Trim() == "PIS") && (itemDanfe.imposto.PIS != null))
            {
                MVImposto pisItem = new MVImposto();

                PISBasico pis = itemDanfe.imposto.PIS.TipoPIS;

                PISGeral pisXML = new PISGeral(pis);

                if (pisXML.pPIS > 0 && pisXML.vPIS > 0)
                {
                    pisItem.CodImposto = "PIS";
                    // A zero base falls back to the item value. A null base is not equal to zero,
                    // so it parses "0" and gives a base of 0.
                    pisItem.VrBase = pisXML.vBC == 0 ? mvItem.Valor : decimal.Parse(pisXML.vBC?.ToString() ?? "0");
                    pisItem.Aliquota = decimal.Parse(pisXML.pPIS?.ToString() ?? "0");
                    pisItem.Valor = decimal.Parse(pisXML.vPIS?.ToString() ?? "0"); ;
                    // "N"/"Neutro" keeps PIS out of the note total.
                    pisItem.FlagSomaNota = "N";
                    pisItem.FlagSomaNotaNome = "Neutro";

                    CST cstPis = new CST();
                    cstPis.CodImposto = "PIS";
                    // The enum name minus its "pis" prefix gives the lookup code.
                    cstPis.Codigo = pisXML.CST.ToString().Replace("pis", "");
                    cstPis.EntSai = "S";
                    CSTDAL.Ler(cstPis);
                    pisItem.CodCST = cstPis.ContraPartida;
                    pisItem.CodRegra = "XML";
                    mvItem.Impostos.Add(pisItem);
                    mvItem.FlagImpostoManual = true;
                }
            }
            // COFINS follows the PIS rules: it is added only when missing, needs a positive rate
            // and value, and is neutral to the note total.
            if (!mvItem.Impostos.Exists(x => x.CodImposto.Trim() == "COFINS") && (itemDanfe.imposto.COFINS != null))
            {
                MVImposto cofinsItem = new MVImposto();
                COFINSBasico cofins = itemDanfe.imposto.COFINS.TipoCOFINS;
                COFINSGeral cofinsXML = new COFINSGeral(cofins);

                if (cofinsXML.pCOFINS > 0 && cofinsXML.vCOFINS > 0)
                {
                    cofinsItem.CodImposto = "COFINS";
                    // Same base fallback as PIS: zero means the item value, null gives 0.
                    cofinsItem.VrBase = cofinsXML.vBC == 0 ? mvItem.Valor : decimal.Parse(cofinsXML.vBC?.ToString() ?? "0");
                    cofinsItem.Aliquota = decimal.Parse(cofinsXML.pCOFINS?.ToString() ?? "0");
                    cofinsItem.Valor = decimal.Parse(cofinsXML.vCOFINS?.ToString() ?? "0"); ;
                    cofinsItem.FlagSomaNota = "N";
                    cofinsItem.FlagSomaNotaNome = "Neutro";
                    CST cstCofins = new CST();
                    cstCofins.CodImposto = "COFINS";
                    cstCofins.Codigo = cofinsXML.CST.ToString().Replace("cofins", "");
                    cstCofins.EntSai = "S";
                    CSTDAL.Ler(cstCofins);
                    cofinsItem.CodCST = cstCofins.ContraPartida;
                    cofinsItem.CodRegra = "XML";
                    mvItem.Impostos.Add(cofinsItem);
                    mvItem.FlagImpostoManual = true;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the branch's ContribuinteIPI value. It returns null after showing an error when
        /// the code is blank or the read throws, so callers must handle null.
        /// </summary>
        private string FilialContribuinteIPI(string codFilial)
        {
            string metodo = "FilialContribuinteIPI";
            if (codFilial.StringVaziaNulaEmBranco())
            {
                UtilTortaVio.ExibeErro(Name + " - " + metodo + " - Código da filial em branco.", "Erro!");
                return null;
            }

            try
            {
                Modelo.Cadastro.Filial filial = new Modelo.Cadastro.Filial();
                filial.Codigo = codFilial;
                // Ler fills the filial object with the branch read for the code.
                FilialDAL.Ler(filial);

                return filial.ContribuinteIPI;

            }
            catch (Exception e)
            {
                UtilTortaVio.ExibeErro(Name + " - " + metodo + " - Falha na verificação de filial contribuinte de IPI: " + codFilial + "\n" + e.Message, "Erro!");
                return null;
            }

        }

        /// <summary>
        /// Reads the selected branch. On success it publishes the CNPJ to Comum.FilialCNPJ and
        /// stores the branch in the form's filial field for later use.
        /// </summary>
        private void CmFilial_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmFilial, "");

            try
            {
                Modelo.Cadastro.Filial filial = new Modelo.Cadastro.Filial();
                filial.Codigo = CmFilial.SelectedValue?.ToString() ?? "";
                string retorno = FilialDAL.Ler(filial);

                // An empty string from Ler means the read succeeded; any text is treated as an
                // invalid branch and focus moves to CmSair.
                if (!retorno.Equals(""))
                {
                    MessageBox.Show(Name + " - Filial inválida.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmSair.Focus();
                    return;
                }

                Comum.FilialCNPJ = filial.CNPJ;
                this.filial = filial;
            }
            catch (Exception ex)
            {
                // The local branch is scoped to the try block, so filial here is the form field
                // and shows the previously accepted branch code.
                MessageBox.Show(Name + " - Falha na leitura de filial: " + filial.Codigo + "\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmSair.Focus();
            }
        }

        private void CmNumero_Enter(object sender, EventArgs e)
        {
            CmErro.SetError(CmNumero, "");
        }

        private void CmNumero_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmNumero, "");

            // ConsistirNumero returns an empty string when the number is acceptable.
            string retorno = MVDAL.ConsistirNumero(CmNumero.Text);
            if (!retorno.Equals(""))
            {
                CmErro.SetError(CmNumero, "Número inválido. ");
                CmSair.Focus();

            }
        }

        /// <summary>
        /// F1 opens the movement search limited to entries. A non-empty first column after the
        /// dialog closes means a row was chosen. Columns two to four then fill branch, series and
        /// number.
        /// </summary>
        private void CmNumero_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Selecao selecao = new Selecao();
                selecao.FatoENT = true;
                FmMVPesq pesq = new FmMVPesq(selecao, false);
                pesq.ShowDialog();
                if (Comum.PesquisaColuna1.Equals("") == false)
                {
                    CmFilial.SelectedValue = Comum.PesquisaColuna2;
                    CmSerie.Text = Comum.PesquisaColuna3;
                    CmNumero.Text = Comum.PesquisaColuna4;
                }
            }
        }

        /// <summary>
        /// Clears the display, checks that the code exists and then loads it. The name and CNPJ are
        /// shown and the agent is set on the note. An unknown code leaves nota.Agente as it was.
        /// </summary>
        private void CmAgente_Leave(object sender, EventArgs e)
        {
            CmDados.Text = "";
            CmErro.SetError(CmAgente, "");
            bool existe = CliforDAL.Existe(CmAgente.Text);
            if (!existe)
            {
                CmErro.SetError(CmAgente, "Agente Inválido.");
                return;
            }

            Modelo.Cadastro.CliFor cliFor = new CliFor();
            cliFor.Codigo = CmAgente.Text;
            CliforDAL.Ler(cliFor);
            CmDados.Text = "Nome: " + cliFor.Nome.Trim() + " CNPJ: " + cliFor.CNPJ;
            nota.Agente = new Agente(cliFor);
        }

        /// <summary>
        /// The key is compared by name. After the dialog closes, the first search column is copied
        /// into the field as it stands.
        /// </summary>
        private void CmAgente_KeyDown(object sender, KeyEventArgs e)
        {
            string tecla = e.KeyCode.ToString().Trim();
            if (tecla.Equals("F1"))
            {
                Pesquisa.FmCliforPesq f = new Pesquisa.FmCliforPesq();
                f.ShowDialog();
                CmAgente.Text = Comum.PesquisaColuna1;
            }

        }

        /// <summary>
        /// A null result is read as valid. When the seller is valid, its code is copied to every
        /// item of the note, so items added later do not receive it from here.
        /// </summary>
        private void CmVendedor_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmVendedores, "");

            string retorno = MVDAL.ConsistirVendedor(CmVendedores.SelectedValue?.ToString()) ?? "";
            if (retorno != "")
            {
                CmErro.SetError(CmVendedores, "Vendedor Inválido.");
            }
            else
            {
                for (var i = 0; i < nota.Itens.Count; i++)
                {

                    nota.Itens[i].CodVendedor = CmVendedores.SelectedValue?.ToString() ?? "";
                }
            }
        }

        /// <summary>
        /// A failed read and a non-entry operation give different errors; the Fato check runs only
        /// when the read succeeds.
        /// </summary>
        private void CmOperacao_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmOperacao, "");

            Operacao operacao = new Operacao();
            operacao.Id = CmOperacao.SelectedValue?.ToString() ?? "";
            string retorno = OperacaoDAL.Ler(operacao);
            if (retorno != "")
            {
                CmErro.SetError(CmOperacao, "Operação Inválida.");
            }

            else if (operacao.Fato != "ENT")
            {
                CmErro.SetError(CmOperacao, "Operação não é uma entrada.");

            }
        }

        /// <summary>
        /// The date lock check runs only after the format check passes. VerLiberacaoData is called
        /// with the current user to decide whether the date is open.
        /// </summary>
        private void CmEmissao_Leave(object sender, EventArgs e)
        {

            CmErro.SetError(CmDataEmissao, "");
            string retorno = MVDAL.ConsistirDataEmissao(CmDataEmissao.Value.ToString());

            if (!retorno.Equals(""))
            {
                CmErro.SetError(CmDataEmissao, "Data de emissão inválida.");
                return;

            }
            if (EmpresaDAL.VerLiberacaoData(DateTime.Parse(CmDataEmissao.Value.ToString()), Comum.CodUsuario) == false) {
                CmErro.SetError(CmDataEmissao, "Data bloqueada.");
            }
        }

        private void DtCompetencia_Leave(object sender, EventArgs e)
        {

            CmErro.SetError(DtCompetencia, "");
            // Competence is checked against the emission date, so the emission control should hold
            // its final value first.
            string retorno = MVDAL.ConsistirDataCompetencia(CmDataEmissao.Value.ToString(), DtCompetencia.Value.ToString());

            if (!retorno.Equals(""))
            {
                CmErro.SetError(DtCompetencia, "Data de competência inválida.");
                return;

            }
            if (EmpresaDAL.VerLiberacaoData(DateTime.Parse(DtCompetencia.Value.ToString()), Comum.CodUsuario) == false) {
                CmErro.SetError(DtCompetencia, "Data bloqueada.");
            }
        }

        /// <summary>
        /// Despite its name, this handler checks the entry date control against the emission date
        /// through ConsistirDataSaida, then applies the same date lock check.
        /// </summary>
        private void DtSaida_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmDataEntrada, "");
            string retorno = MVDAL.ConsistirDataSaida(CmDataEmissao.Value.ToString(), CmDataEntrada.Value.ToString());

            if (!retorno.Equals(""))
            {
                CmErro.SetError(CmDataEntrada, "Data de entrada inválida.");
                return;
            }

            if (EmpresaDAL.VerLiberacaoData(DateTime.Parse(CmDataEntrada.Value.ToString()), Comum.CodUsuario) == false) {
                CmErro.SetError(CmDataEntrada, "Data bloqueada.");
            }
        }


        private void CmNatureza_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmNatureza, "");

            // An empty selection is passed as an empty string and judged by ConsistirNatureza.
            string resultado = MVDAL.ConsistirNatureza(CmNatureza.SelectedValue?.ToString() ?? "");

            if (!resultado.Equals(""))
            {
                CmErro.SetError(CmNatureza, "Natureza Inválida.");
            }
        }

        private void CmTexto_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmFornecedorTexto, "");
            // The supplier text is checked for the fiscal book, and any non-empty result marks it
            // invalid.
            string resultado = MVDAL.ConsistirTextoLivroFiscal(CmFornecedorTexto.Text);

            if (!resultado.Equals(""))
                CmErro.SetError(CmFornecedorTexto, "Texto inválido.");

        }

        /// <summary>
        /// Any exception thrown while advancing is shown in a message box instead of ending the
        /// form.
        /// </summary>
        private void CmAvancar_Click(object sender, EventArgs e)
        {
            try
            {
                Avancar();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha no avanço de nota.\n" + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
    }
}
