/*
 * Saves invoices into SQL Server as three linked tables: one header row in P3MV, one row per item
 * in P3MVItens and one row per tax of each item in P3MvImpostos. The two public Incluir overloads
 * each open a connection and a transaction and hand one shared SqlCommand to the command-taking
 * Incluir, which writes the header, then each item, then that item's taxes, in that order. The
 * transaction is committed only when no exception escapes, and then a LoggDAL entry is written
 * unless Comum.Origem is "Calnelio". PesquisaNcmXPisCof looks up a code by NCM, and BulkData
 * bulk-loads a DataTable into a named table. Each of these two opens its own connection, outside
 * any invoice transaction.
 */
using System;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System.Collections.Generic;
using Modelo._Util;
using System.Data;
using Modelo.Contabil;
using System.Linq;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// Static data-access class with no fields, so calls share no state. Every method takes its
    /// connection string from RegraNegocio.Conexao.
    /// </summary>
    public class P3MVDAL
    {

        /// <summary>
        /// Saves one invoice, with its items and taxes, in a transaction of its own. It returns the
        /// string from the inner overload, which is empty when the save succeeds, and wraps any
        /// failure in a new exception.
        /// </summary>
        public static string Incluir(Modelo.Cadastro.MV nota)
        {
            // Declared outside the try so the catch block can append whatever the inner overload
            // returned to the error message.
            string retorno = "";
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                try
                {
                    // The connection is disposed by the using block, whether the insert succeeds
                    // or throws.
                    conn.Open();
                    // If the block is left without Commit, disposing the transaction rolls it
                    // back. A failure on the third item therefore also removes the header row and
                    // the items already inserted for this invoice.
                    using (SqlTransaction transaction = conn.BeginTransaction())
                    {
                        using (SqlCommand command = conn.CreateCommand())
                        {
                            // The command must be enlisted in the transaction. SqlClient refuses
                            // to run a command on a connection with a pending local transaction
                            // unless the command's Transaction property is set.
                            command.Transaction = transaction;

                            // All inserts for the invoice go through this one command, so they
                            // share the transaction set just above.
                            retorno = P3MVDAL.Incluir(nota, command);

                            // The inner overload returns an empty string on every path that does
                            // not throw, so in practice the commit follows whenever no exception
                            // occurs.
                            if (retorno.Equals(""))
                            {
                                transaction.Commit();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The new message carries the inner message chain. A failing tax, for example,
                    // surfaces as this prefix, then the item prefix, then the tax prefix, then the
                    // SQL Server error text.
                    throw new Exception("MVDAL - Falha na gravação de nota.\n" + ex.Message + System.Environment.NewLine + retorno);
                }

                // The log entry is written only after the transaction block finishes without an
                // exception, and never when Origem is "Calnelio". It runs outside the transaction.
                // If logging fails, the invoice stays committed while the caller still gets an
                // exception.
                if (Modelo.Cadastro.Comum.Origem.Trim() != "Calnelio")
                    LoggDAL.Incluir("MV", nota.Filial.Codigo.Trim() + " " + nota.Serie.Codigo.Trim() + " " + nota.Numero.ToString(), "INCL", nota.Seq.ToString());
            }
            // The method reaches this point only after the commit, and after the log call when
            // Origem is not "Calnelio".
            return retorno;
        }

        /// <summary>
        /// Saves a list of invoices in a single shared transaction, so they are all stored or none
        /// are. An exception on the fifth invoice rolls back the first four as well.
        /// </summary>
        public static string Incluir(List<Modelo.Cadastro.MV> notas)
        {
            string retorno = "";
            // One connection and one command serve the whole list, so every invoice in it is
            // written inside the same transaction.
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                try
                {
                    conn.Open();
                    using (SqlTransaction transaction = conn.BeginTransaction())
                    {
                        using (SqlCommand command = conn.CreateCommand())
                        {
                            command.Transaction = transaction;
                            // Invoices are written in list order. An empty list commits an empty
                            // transaction, logs nothing and returns an empty string.
                            foreach (Modelo.Cadastro.MV nota in notas)
                            {
                                // The results are concatenated, so the final string is empty only
                                // if every call returned an empty string, which the commit check
                                // below relies on.
                                retorno = retorno + P3MVDAL.Incluir(nota, command);
                            }

                            // The commit happens once, after the whole list has been written.
                            if (retorno.Equals(""))
                            {
                                transaction.Commit();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from any invoice ends the loop at that point, and the
                    // transaction is disposed without Commit.
                    throw new Exception("MVDAL - Falha na gravação de lista de notas.\n" + ex.Message + System.Environment.NewLine + retorno);
                }
            }
            // Logging runs after the connection has been disposed, outside the transaction. The
            // same "Calnelio" check as the single-invoice overload suppresses it.
            if (Modelo.Cadastro.Comum.Origem.Trim() != "Calnelio")
            {
                // One log entry per invoice, keyed by Seq in both arguments, not by branch, series
                // and number as in the single-invoice overload. If a log call throws, the invoices
                // stay committed and the remaining entries are not written.
                foreach (Modelo.Cadastro.MV x in notas)
                {
                    LoggDAL.Incluir("MV", x.Seq.ToString(), "INCL", x.Seq.ToString());
                }
            }
            return retorno;
        }


        /// <summary>
        /// Writes one invoice with a command that the caller has already bound to a connection and
        /// a transaction. It neither opens nor commits anything itself. It changes the nota object
        /// in place (truncated amounts, copied operation fields, item numbers), so the caller sees
        /// those values afterwards.
        /// </summary>
        public static string Incluir(Modelo.Cadastro.MV nota, SqlCommand command)
        {
            SqlDataReader reader = null;

            string retorno = "";
            string strSQL = "";

            // Running position of the current item, counted from 1. It is used as the fallback
            // item number and in the item and tax error messages.
            int x = 0;



            #region nota
            try
            {
                // Monetary amounts are cut to two decimals toward zero, not rounded: 12.349
                // becomes 1234.9, then 1234, then 12.34, and -12.349 becomes -12.34. The values
                // are written back onto nota.
                nota.Valor = Math.Truncate(nota.Valor * 100) / 100;
                nota.VrMercadoria = Math.Truncate(nota.VrMercadoria * 100) / 100;
                nota.VrServico = Math.Truncate(nota.VrServico * 100) / 100;
                nota.Comissao = Math.Truncate(nota.Comissao * 100) / 100;
                // The commission percentage is kept to eight decimals: 0.123456789 becomes
                // 0.12345678.
                nota.ComissaoPerc = Math.Truncate(nota.ComissaoPerc * 100000000) / 100000000;
                nota.ComissaoBase = Math.Truncate(nota.ComissaoBase * 100) / 100;
                nota.Desconto = Math.Truncate(nota.Desconto * 100) / 100;
                nota.VrDeducoes = Math.Truncate(nota.VrDeducoes * 100) / 100;
                nota.VrDespesaDentro = Math.Truncate(nota.VrDespesaDentro * 100) / 100;
                nota.VrDespesaFora = Math.Truncate(nota.VrDespesaFora * 100) / 100;
                // Razao is cut to eight decimals, the same way as the commission percentage.
                nota.Razao = Math.Truncate(nota.Razao * 100000000) / 100000000;
                nota.DespesaComercial = Math.Truncate(nota.DespesaComercial * 100) / 100;
                nota.ImpostoPresumido = Math.Truncate(nota.ImpostoPresumido * 100) / 100;
                // Qualidade is kept to four decimals: 1.23456 becomes 1.2345.
                nota.Qualidade = Math.Truncate(nota.Qualidade * 10000) / 10000;
                nota.IPI = Math.Truncate(nota.IPI * 100) / 100;
                nota.ICMS = Math.Truncate(nota.ICMS * 100) / 100;
                nota.ST = Math.Truncate(nota.ST * 100) / 100;
                nota.ISS = Math.Truncate(nota.ISS * 100) / 100;

                // The code and name of the operation's natureza are copied onto the invoice, so
                // the header row stores them as they are at save time.
                nota.CodNaturezaOperacao = nota.Operacao.NaturezaOperacao;
                nota.NomeNaturezaOperacao = nota.Operacao.Nome;

                // Named placeholders sit in the VALUES list in the same order as the column list,
                // so a column added to one list needs its placeholder added to the other.
                strSQL += " insert into P3MV ( ";
                strSQL += "  Fato,   ";
                strSQL += "  Filial,   ";
                strSQL += "  Serie,   ";
                strSQL += "  Numero,   ";
                strSQL += "  DataEmissao,   ";
                strSQL += "  EspecieNota,   ";
                strSQL += "  Subserie,   ";
                strSQL += "  Operacao,   ";
                strSQL += "  DataEntSai,  ";
                strSQL += "  DataDigitacao,   ";
                strSQL += "  Status,   ";
                strSQL += "  CPG,   ";
                strSQL += "  Valor,   ";
                strSQL += "  VrMercadoria,   ";
                strSQL += "  VrServico,   ";
                strSQL += "  Destinacao,   ";
                strSQL += "  TipoNota,   ";
                strSQL += "  CiFob,   ";
                strSQL += "  ComissaoVr,   ";
                strSQL += "  ComissaoPerc,   ";
                strSQL += "  FlagEmissao,   ";
                strSQL += "  Desconto,   ";
                strSQL += "  Deducoes,   ";
                strSQL += "  DespesaDentro,   ";
                strSQL += "  DespesaFora,   ";
                strSQL += "  Razao,   ";
                strSQL += "  Tic,   ";
                strSQL += "  Natureza,   ";
                strSQL += "  CodMunicPrestServ,   ";
                strSQL += "  SubstitutoTributario,   ";
                strSQL += "  ProtocoloNFE,   ";
                strSQL += "  ChaveNFE,   ";
                strSQL += "  FlagIntegracao,   ";
                strSQL += "  NFEFinalidade,   ";
                strSQL += "  NFEFormaEmissao,   ";
                strSQL += "  NFEResultado,   ";
                strSQL += "  NFEMotivo,   ";
                strSQL += "  ContigenciaDataHora,   ";
                strSQL += "  ContigenciaJustificativa,   ";
                strSQL += "  DespesaComercial,   ";
                strSQL += "  ImpostoPresumido,   ";
                strSQL += "  StatusMotivo,   ";
                strSQL += "  CCusto,   ";
                strSQL += "  Motivo,   ";
                strSQL += "  Presencial,   ";
                strSQL += "  NumeroDE,   ";
                strSQL += "  Qualidade,   ";
                strSQL += "  ComissaoBase, ";
                strSQL += "  HoraEmissao, ";
                strSQL += "  CodTextoLivroFiscal,   ";
                strSQL += "  TextoLivroFiscal,   ";
                strSQL += "  CodTextoInfFisco,   ";
                strSQL += "  TextoFiscal,   ";
                strSQL += "  Observacao,   ";
                strSQL += "  CodNaturezaOperacao,   ";
                strSQL += "  NomeNaturezaOperacao,  ";
                strSQL += "  DestNome,  ";
                strSQL += "  DestCNPJ,  ";
                strSQL += "  DestIE,  ";
                strSQL += "  DestLogradouro,  ";
                strSQL += "  DestNumero,  ";
                strSQL += "  DestCpl,  ";
                strSQL += "  DestBairro,  ";
                strSQL += "  DestCodMunicipio,  ";
                strSQL += "  DestMunicipio,  ";
                strSQL += "  DestUF,  ";
                strSQL += "  DestCEP,  ";
                strSQL += "  DestFone,  ";
                strSQL += "  DestTipoContribuinte,  ";
                strSQL += "  DestEmail  ";
                strSQL += " ) Values ( ";
                strSQL += "  @Fato, ";
                strSQL += "  @Filial,   ";
                strSQL += "  @Serie,   ";
                strSQL += "  @Numero,   ";
                strSQL += "  @DataEmissao,   ";
                strSQL += "  @EspecieNota,   ";
                strSQL += "  @Subserie,   ";
                strSQL += "  @Operacao,   ";
                strSQL += "  @DataEntSai,   ";
                strSQL += "  @DataDigitacao,   ";
                strSQL += "  @Status,   ";
                strSQL += "  @CPG,   ";
                strSQL += "  @Valor,   ";
                strSQL += "  @VrMercadoria,   ";
                strSQL += "  @VrServico,   ";
                strSQL += "  @Destinacao,   ";
                strSQL += "  @TipoNota,   ";
                strSQL += "  @CiFob,   ";
                strSQL += "  @ComissaoVr,   ";
                strSQL += "  @ComissaoPerc,   ";
                strSQL += "  @FlagEmissao,   ";
                strSQL += "  @Desconto,   ";
                strSQL += "  @Deducoes,   ";
                strSQL += "  @DespesaDentro,   ";
                strSQL += "  @DespesaFora,   ";
                strSQL += "  @Razao,   ";
                strSQL += "  @Tic,   ";
                strSQL += "  @Natureza,   ";
                strSQL += "  @CodMunicPrestServ,   ";
                strSQL += "  @SubstitutoTributario,   ";
                strSQL += "  @ProtocoloNFE,   ";
                strSQL += "  @ChaveNFE,   ";
                strSQL += "  @FlagIntegracao,   ";
                strSQL += "  @NFEFinalidade,   ";
                strSQL += "  @NFEFormaEmissao,   ";
                strSQL += "  @NFEResultado,   ";
                strSQL += "  @NFEMotivo,   ";
                strSQL += "  @ContigenciaDataHora,   ";
                strSQL += "  @ContigenciaJustificativa,   ";
                strSQL += "  @DespesaComercial,   ";
                strSQL += "  @ImpostoPresumido,   ";
                strSQL += "  @StatusMotivo,   ";
                strSQL += "  @CCusto,   ";
                strSQL += "  @Motivo,   ";
                strSQL += "  @Presencial,   ";
                strSQL += "  @NumeroDE,   ";
                strSQL += "  @Qualidade,   ";
                strSQL += "  @ComissaoBase, ";
                strSQL += "  @HoraEmissao, ";
                strSQL += "  @CodTextoLivroFiscal,   ";
                strSQL += "  @TextoLivroFiscal,   ";
                strSQL += "  @CodTextoInfFisco,   ";
                strSQL += "  @TextoFiscal,   ";
                strSQL += "  @Observacao,   ";
                strSQL += "  @CodNaturezaOperacao,   ";
                strSQL += "  @NomeNaturezaOperacao,  ";
                strSQL += "  @DestNome,  ";
                strSQL += "  @DestCNPJ,  ";
                strSQL += "  @DestIE,  ";
                strSQL += "  @DestLogradouro,  ";
                strSQL += "  @DestNumero,  ";
                strSQL += "  @DestCpl,  ";
                strSQL += "  @DestBairro,  ";
                strSQL += "  @DestCodMunicipio,  ";
                strSQL += "  @DestMunicipio,  ";
                strSQL += "  @DestUF,  ";
                strSQL += "  @DestCEP,  ";
                strSQL += "  @DestFone,  ";
                strSQL += "  @DestTipoContribuinte,  ";
                strSQL += "  @DestEmail  ";
                strSQL += ")";

                // The same command object is reused for every statement of this invoice, so its
                // text is replaced for each insert.
                command.CommandText = strSQL;
                // Clearing removes the parameters of the previous statement, since the header,
                // item and tax inserts reuse names such as @Fato and @Numero.
                command.Parameters.Clear();
                // Most string fields are trimmed before binding. A null string in any of them
                // throws before the insert runs and is reported by the catch below as a header
                // failure.
                command.Parameters.Add(new SqlParameter("@Fato", nota.Fato.Trim()));
                command.Parameters.Add(new SqlParameter("@Filial", nota.Filial.Codigo.Trim()));
                command.Parameters.Add(new SqlParameter("@Serie", nota.Serie.Codigo.Trim()));
                command.Parameters.Add(new SqlParameter("@Numero", nota.Numero));
                command.Parameters.Add(new SqlParameter("@DataEmissao", nota.DataEmissao));
                command.Parameters.Add(new SqlParameter("@EspecieNota", nota.EspecieNota.Trim()));
                command.Parameters.Add(new SqlParameter("@Subserie", nota.SubSerie.Trim()));
                command.Parameters.Add(new SqlParameter("@Operacao", nota.Operacao.Id.Trim()));
                // A date whose year is 1900 is treated as "no entry/exit date" and stored as NULL.
                // For example, 01/01/1900 is stored as NULL, while any date from 1901 on is stored
                // as given.
                if (nota.DataEntSai.ToString("yyyy").Equals("1900"))
                {
                    command.Parameters.Add(new SqlParameter("@DataEntSai", System.DBNull.Value));
                }
                else
                {
                    command.Parameters.Add(new SqlParameter("@DataEntSai", nota.DataEntSai));
                }
                command.Parameters.Add(new SqlParameter("@DataDigitacao", nota.DataDigitacao));
                command.Parameters.Add(new SqlParameter("@Status", nota.Status.Trim()));
                command.Parameters.Add(new SqlParameter("@CPG", nota.CPG.Codigo.Trim()));
                command.Parameters.Add(new SqlParameter("@Valor", nota.Valor));
                command.Parameters.Add(new SqlParameter("@VrMercadoria", nota.VrMercadoria));
                command.Parameters.Add(new SqlParameter("@VrServico", nota.VrServico));
                command.Parameters.Add(new SqlParameter("@Destinacao", nota.Destinacao.Trim()));
                command.Parameters.Add(new SqlParameter("@TipoNota", nota.TipoNota.Trim()));
                command.Parameters.Add(new SqlParameter("@Cifob", nota.CifFob.Trim()));
                command.Parameters.Add(new SqlParameter("@ComissaoVr", nota.Comissao));
                command.Parameters.Add(new SqlParameter("@ComissaoPerc", nota.ComissaoPerc));
                command.Parameters.Add(new SqlParameter("@FlagEmissao", nota.FlagEmissao.Trim()));
                command.Parameters.Add(new SqlParameter("@Desconto", nota.Desconto));
                command.Parameters.Add(new SqlParameter("@Deducoes", nota.VrDeducoes));
                command.Parameters.Add(new SqlParameter("@DespesaDentro", nota.VrDespesaDentro));
                command.Parameters.Add(new SqlParameter("@DespesaFora", nota.VrDespesaFora));
                command.Parameters.Add(new SqlParameter("@Razao", nota.Razao));
                command.Parameters.Add(new SqlParameter("@Tic", nota.Tic.Trim()));
                command.Parameters.Add(new SqlParameter("@Natureza", nota.Natureza.Id.Trim()));
                // A blank or whitespace-only municipality code is stored as NULL instead of an
                // empty string.
                if (nota.CodMunicipioPrestServ.Trim().Equals(""))
                {
                    command.Parameters.Add(new SqlParameter("@CodMunicPrestServ", System.DBNull.Value));
                }
                else
                {
                    command.Parameters.Add(new SqlParameter("@CodMunicPrestServ", nota.CodMunicipioPrestServ.Trim()));
                }
                command.Parameters.Add(new SqlParameter("@SubstitutoTributario", nota.SubstitutoTributario.Trim()));
                command.Parameters.Add(new SqlParameter("@ProtocoloNFE", nota.ProtocoloNFe.Trim()));
                command.Parameters.Add(new SqlParameter("@ChaveNFE", nota.ChaveNFE.Trim()));
                command.Parameters.Add(new SqlParameter("@CodTextoLivroFiscal", nota.CodTextoLivroFiscal.Trim()));
                command.Parameters.Add(new SqlParameter("@TextoLivroFiscal", nota.TextoLivroFiscal.Trim()));
                command.Parameters.Add(new SqlParameter("@CodTextoInfFisco", nota.CodTextoFiscal.Trim()));
                command.Parameters.Add(new SqlParameter("@TextoFiscal", nota.TextoFiscal.Trim()));
                command.Parameters.Add(new SqlParameter("@Observacao", nota.Observacao.Trim()));
                command.Parameters.Add(new SqlParameter("@FlagIntegracao", nota.FlagIntegracao.Trim()));
                command.Parameters.Add(new SqlParameter("@NFEFinalidade", nota.NFeFinalidade.Trim()));
                command.Parameters.Add(new SqlParameter("@NFEFormaEmissao", nota.NFeFormaEmissao));
                command.Parameters.Add(new SqlParameter("@NFEResultado", nota.NFeResultado.Trim()));
                command.Parameters.Add(new SqlParameter("@NFEMotivo", nota.NFeMotivo.Trim()));
                command.Parameters.Add(new SqlParameter("@ContigenciaDataHora", nota.ContigenciaDataHora));
                command.Parameters.Add(new SqlParameter("@ContigenciaJustificativa", nota.ContingenciaJustificativa.Trim()));
                command.Parameters.Add(new SqlParameter("@DespesaComercial", nota.DespesaComercial));
                command.Parameters.Add(new SqlParameter("@ImpostoPresumido", nota.ImpostoPresumido));
                command.Parameters.Add(new SqlParameter("@StatusMotivo", nota.StatusMotivo.Trim()));
                command.Parameters.Add(new SqlParameter("@CCusto", nota.CodCCusto.Trim()));
                command.Parameters.Add(new SqlParameter("@Motivo", nota.Motivo.Trim()));
                command.Parameters.Add(new SqlParameter("@Presencial", nota.Presencial.Trim()));
                // NumeroDE is stored the same way: NULL when blank after trimming, otherwise the
                // trimmed text.
                if (nota.NumeroDE.Trim().Equals(""))
                {
                    command.Parameters.Add(new SqlParameter("@NumeroDE", System.DBNull.Value));
                }
                else
                {
                    command.Parameters.Add(new SqlParameter("@NumeroDE", nota.NumeroDE.Trim()));
                }
                command.Parameters.Add(new SqlParameter("@Qualidade", nota.Qualidade));
                // Only the hour of the emission date is stored, from 0 to 23. An emission at 14:35
                // stores 14.
                command.Parameters.Add(new SqlParameter("@HoraEmissao", nota.DataEmissao.Hour));
                // SqlClient binds parameters by name, so the order of these Add calls does not
                // have to match the order of the placeholders in the SQL text.
                command.Parameters.Add(new SqlParameter("@ComissaoBase", nota.ComissaoBase));

                command.Parameters.Add(new SqlParameter("@CodNaturezaOperacao", nota.CodNaturezaOperacao.Trim()));
                command.Parameters.Add(new SqlParameter("@NomeNaturezaOperacao", nota.NomeNaturezaOperacao.Trim()));

                // The recipient's name, tax IDs and address from Agente and its Variante are
                // copied into the header, so the row keeps the values as they were at save time.
                command.Parameters.Add(new SqlParameter("@DestNome", nota.Agente.Nome.Trim()));
                command.Parameters.Add(new SqlParameter("@DestCNPJ", nota.Agente.CNPJ.Trim()));
                command.Parameters.Add(new SqlParameter("@DestIE", nota.Agente.InscricaoEstadual.Trim()));
                command.Parameters.Add(new SqlParameter("@DestLogradouro", nota.Agente.Variante.Logradouro));
                command.Parameters.Add(new SqlParameter("@DestNumero", nota.Agente.Variante.Numero));
                command.Parameters.Add(new SqlParameter("@DestCpl", nota.Agente.Variante.Complemento));
                command.Parameters.Add(new SqlParameter("@DestBairro", nota.Agente.Variante.Bairro));
                command.Parameters.Add(new SqlParameter("@DestCodMunicipio", nota.Agente.Variante.CodigoMunicipio));
                command.Parameters.Add(new SqlParameter("@DestMunicipio", nota.Agente.Variante.Cidade));
                command.Parameters.Add(new SqlParameter("@DestUF", nota.Agente.Variante.Estado));
                command.Parameters.Add(new SqlParameter("@DestCEP", nota.Agente.Variante.CEP));
                command.Parameters.Add(new SqlParameter("@DestFone", nota.Agente.Variante.TelefonePrincipal));
                command.Parameters.Add(new SqlParameter("@DestTipoContribuinte ", nota.Agente.TipoContribuinte));
                command.Parameters.Add(new SqlParameter("@DestEmail ", nota.Agente.Variante.EMail));

                // The header is inserted before any item, so it exists for the whole invoice
                // within the transaction.
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // strSQL is reused here to hold diagnostic values (number and amounts) for the
                // message. The SQL text itself is not included.
                strSQL = "";
                strSQL = strSQL + "\nNumero " + nota.Numero.ToString();
                strSQL = strSQL + "\nValor " + nota.Valor.ToString();
                strSQL = strSQL + "\nMercadoria " + nota.VrMercadoria.ToString();
                strSQL = strSQL + "\nServiço " + nota.VrServico.ToString();
                throw new Exception("MVDAL - Falha na gravação de cabeçalho de nota \n" + ex.Message + strSQL);
            }
            #endregion

            #region itens
            // Item numbering restarts at zero for each invoice.
            x = 0;
            // An invoice with no items stores only its header row.
            foreach (Modelo.Cadastro.MVItem i in nota.Itens)
            {
                try
                {
                    // x is incremented before the check, so the first item is position 1.
                    x++;
                    // such if para garantir existencia da sequencia do item (caso de itens manuais)
                    if (i.Item == 0) i.Item = x;

                    // The item insert text is rebuilt on every pass because the tax loop below
                    // overwrites strSQL and CommandText.
                    strSQL = "";
                    strSQL += " insert into P3MVItens ( ";
                    strSQL += "  Fato,   ";
                    strSQL += "  Filial,   ";
                    strSQL += "  Serie,   ";
                    strSQL += "  Numero,   ";
                    strSQL += "  DataEmissao,   ";
                    strSQL += "  EspecieNota,   ";
                    strSQL += " Item,   ";
                    strSQL += " Produto,  ";
                    strSQL += " Nome,   ";
                    strSQL += " Unidade,   ";
                    strSQL += " Proporcao,   ";
                    strSQL += " Quantidade,   ";
                    strSQL += " QuantidadeReal,   ";
                    strSQL += " PrecoUnit,   ";
                    strSQL += " Valor,  ";
                    strSQL += " Bonificacao,  ";
                    strSQL += " PedidoItem,   ";
                    strSQL += " Peso,   ";
                    strSQL += " Volume,   ";
                    strSQL += " CFOP,  ";
                    strSQL += " Destinacao,  ";
                    strSQL += " Propriedade,  ";
                    strSQL += " Desconto,   ";
                    strSQL += " DescontoPartePerc,   ";
                    strSQL += " DescontoParteValor,   ";
                    strSQL += " CustoMedioAnterior,  ";
                    strSQL += " CustoMedioAtual,   ";
                    strSQL += " Custo,   ";
                    strSQL += " CustoVenda,  ";
                    strSQL += " Vendedor,   ";
                    strSQL += " PrecoUnitTabela,  ";
                    strSQL += " NomeExtra,  ";
                    strSQL += " Texto,  ";
                    strSQL += " CustoMedioImportado,   ";
                    strSQL += " CustoUnitImp,  ";
                    strSQL += " ImpostoPresumido,  ";
                    strSQL += " Cest,  ";
                    strSQL += " Qualidade  ";
                    strSQL += " ) values ( ";
                    strSQL += "  @Fato, ";
                    strSQL += "  @Filial,   ";
                    strSQL += "  @Serie,   ";
                    strSQL += "  @Numero,   ";
                    strSQL += "  @DataEmissao,   ";
                    strSQL += "  @EspecieNota,   ";
                    strSQL += " @Item,   ";
                    strSQL += " @Produto,  ";
                    strSQL += " @Nome,   ";
                    strSQL += " @Unidade,   ";
                    strSQL += " @Proporcao,   ";
                    strSQL += " @Quantidade,   ";
                    strSQL += " @QuantidadeReal,   ";
                    strSQL += " @PrecoUnit,   ";
                    strSQL += " @Valor,  ";
                    strSQL += " @Bonificacao,  ";
                    strSQL += " @PedidoItem,   ";
                    strSQL += " @Peso,   ";
                    strSQL += " @Volume,   ";
                    strSQL += " @CFOP,  ";
                    strSQL += " @Destinacao,  ";
                    strSQL += " @Propriedade,  ";
                    strSQL += " @Desconto,   ";
                    strSQL += " @DescontoPartePerc,   ";
                    strSQL += " @DescontoParteValor,   ";
                    strSQL += " @CustoMedioAnterior,  ";
                    strSQL += " @CustoMedioAtual,   ";
                    strSQL += " @Custo,   ";
                    strSQL += " @CustoVenda,  ";
                    strSQL += " @Vendedor,   ";
                    strSQL += " @PrecoUnitTabela,  ";
                    strSQL += " @NomeExtra,  ";
                    strSQL += " @Texto,  ";
                    strSQL += " @CustoMedioImportado,   ";
                    strSQL += " @CustoUnitImp,  ";
                    strSQL += " @ImpostoPresumido,  ";
                    strSQL += " @Cest,  ";
                    strSQL += " @Qualidade  ";
                    strSQL += " )  ";
                    command.CommandText = strSQL;
                    // This drops the header's or the previous item's tax parameters before this
                    // item's set is added.
                    command.Parameters.Clear();

                    // The first six parameters repeat the header's key values, which link each
                    // item row to its invoice.
                    command.Parameters.Add(new SqlParameter("@Fato", nota.Fato.Trim()));
                    command.Parameters.Add(new SqlParameter("@Filial", nota.Filial.Codigo.Trim()));
                    command.Parameters.Add(new SqlParameter("@Serie", nota.Serie.Codigo.Trim()));
                    command.Parameters.Add(new SqlParameter("@Numero", nota.Numero));
                    command.Parameters.Add(new SqlParameter("@DataEmissao", nota.DataEmissao));
                    command.Parameters.Add(new SqlParameter("@EspecieNota", nota.EspecieNota));
                    // The item number, possibly just assigned from x, is the extra key that the
                    // tax rows below also use.
                    command.Parameters.Add(new SqlParameter("@Item", i.Item));
                    command.Parameters.Add(new SqlParameter("@Produto", i.CodSecundario));
                    command.Parameters.Add(new SqlParameter("@Nome", i.Nome));
                    command.Parameters.Add(new SqlParameter("@Unidade", i.Unidade));
                    command.Parameters.Add(new SqlParameter("@Proporcao", i.Proporcao));
                    command.Parameters.Add(new SqlParameter("@Quantidade", i.Quantidade));
                    command.Parameters.Add(new SqlParameter("@QuantidadeReal", i.QuantidadeReal));
                    command.Parameters.Add(new SqlParameter("@PrecoUnit", i.VrUnit));
                    command.Parameters.Add(new SqlParameter("@Valor", i.Valor));
                    command.Parameters.Add(new SqlParameter("@Bonificacao", i.Bonificacao));
                    // The pedido item and the vendor code go through Util.GetDBNull instead of
                    // being bound directly like the other item fields.
                    command.Parameters.Add(new SqlParameter("@PedidoItem", Util.GetDBNull(i.SeqPedidoItem)));
                    command.Parameters.Add(new SqlParameter("@Peso", i.PesoLiquido));
                    command.Parameters.Add(new SqlParameter("@Volume", i.Volume));
                    command.Parameters.Add(new SqlParameter("@CFOP", i.CFOP.Codigo));
                    command.Parameters.Add(new SqlParameter("@Destinacao", i.Destinacao));
                    command.Parameters.Add(new SqlParameter("@Propriedade", i.Propriedade));
                    command.Parameters.Add(new SqlParameter("@Desconto", i.Desconto));
                    command.Parameters.Add(new SqlParameter("@DescontoPartePerc", i.DescontoPartePerc));
                    command.Parameters.Add(new SqlParameter("@DescontoParteValor", i.DescontoParteValor));
                    command.Parameters.Add(new SqlParameter("@CustoMedioAnterior", i.CustoMedioAnterior));
                    command.Parameters.Add(new SqlParameter("@CustoMedioAtual", i.CustoMedioAtual));
                    command.Parameters.Add(new SqlParameter("@Custo", i.Custo));
                    command.Parameters.Add(new SqlParameter("@CustoVenda", i.CustoVenda));
                    command.Parameters.Add(new SqlParameter("@Vendedor", Util.GetDBNull(i.CodVendedor)));
                    command.Parameters.Add(new SqlParameter("@PrecoUnitTabela", i.PrecoUnitTabela));
                    command.Parameters.Add(new SqlParameter("@NomeExtra", i.NomeExtra));
                    command.Parameters.Add(new SqlParameter("@Texto", i.Texto));
                    command.Parameters.Add(new SqlParameter("@CustoMedioImportado", i.CustoMedioImportado));
                    command.Parameters.Add(new SqlParameter("@CustoUnitImp", i.CustoUnitImp));
                    command.Parameters.Add(new SqlParameter("@ImpostoPresumido", i.ImpostoPresumido));
                    command.Parameters.Add(new SqlParameter("@Cest", i.Cest));
                    command.Parameters.Add(new SqlParameter("@Qualidade", i.Qualidade));

                    // The item row is inserted before its taxes, which reuse the same key values.
                    command.ExecuteNonQuery();

                    #region impostos
                    // Each tax of this item becomes one row. An item with no taxes inserts nothing
                    // more.
                    foreach (Modelo.Cadastro.MVImposto m in i.Impostos)
                    {
                        try
                        {
                            strSQL = "";
                            strSQL += " insert into P3MvImpostos ( ";
                            strSQL += "  Fato,   ";
                            strSQL += "  Filial,   ";
                            strSQL += "  Serie,   ";
                            strSQL += "  Numero,   ";
                            strSQL += "  DataEmissao,   ";
                            strSQL += "  EspecieNota,   ";
                            strSQL += "  Item   ";
                            strSQL += ", Imposto";
                            strSQL += ", VrBase";
                            strSQL += ", Valor";
                            strSQL += ", Aliquota";
                            strSQL += ", PercRedBase";
                            strSQL += ", PercAgregado";
                            strSQL += ", DestacaNF";
                            strSQL += ", FlagSomaNota";
                            strSQL += ", FlagCredDeb";
                            strSQL += ", FlagSomaRed";
                            strSQL += ", VrRedBase";
                            strSQL += ", VrAgregado";
                            strSQL += ", VrRedImposto";
                            strSQL += ", VrDesoneracao";
                            strSQL += ", RegraFiscal";
                            strSQL += ", PercAproveitamento";
                            strSQL += ", Regra";
                            strSQL += ", Modalidadebc";
                            strSQL += ", OrigemFiscal";
                            strSQL += ", CST";
                            strSQL += ", StFlagDevido";
                            strSQL += ", FlagDifal";
                            strSQL += ", FlagFCP";
                            strSQL += ", Codenquadramentoipi";
                            strSQL += ", Motivodesoneraicms";
                            strSQL += ", VrSTRetidoEntrada ";
                            strSQL += "  ) values ( ";
                            strSQL += "  @Fato, ";
                            strSQL += "  @Filial,   ";
                            strSQL += "  @Serie,   ";
                            strSQL += "  @Numero,   ";
                            strSQL += "  @DataEmissao,   ";
                            strSQL += "  @EspecieNota,   ";
                            strSQL += "  @Item,   ";
                            strSQL += " @Imposto, ";
                            strSQL += " @Vrbase, ";
                            strSQL += " @Valor, ";
                            strSQL += " @Aliquota, ";
                            strSQL += " @Percredbase, ";
                            strSQL += " @Percagregado, ";
                            strSQL += " @DestacaNF, ";
                            strSQL += " @Flagsomanota, ";
                            strSQL += " @Flagcreddeb, ";
                            strSQL += " @Flagsomared, ";
                            strSQL += " @VrRedBase, ";
                            strSQL += " @Vragregado, ";
                            strSQL += " @Vrredimposto, ";
                            strSQL += " @VrDesoneracao, ";
                            strSQL += " @RegraFiscal, ";
                            strSQL += " @Percaproveitamento, ";
                            strSQL += " @Regra, ";
                            strSQL += " @Modalidadebc, ";
                            strSQL += " @OrigemFiscal, ";
                            strSQL += " @CST, ";
                            strSQL += " @Stflagdevido, ";
                            strSQL += " @Flagdifal, ";
                            strSQL += " @FlagFCP, ";
                            strSQL += " @Codenquadramentoipi, ";
                            strSQL += " @Motivodesoneraicms, ";
                            strSQL += " @VrSTRetidoEntrada ";
                            strSQL += " ) ";
                            command.CommandText = strSQL;
                            command.Parameters.Clear();

                            // The tax rows carry the same six invoice key values as the header and
                            // item rows.
                            command.Parameters.Add(new SqlParameter("@Fato", nota.Fato.Trim()));
                            command.Parameters.Add(new SqlParameter("@Filial", nota.Filial.Codigo.Trim()));
                            command.Parameters.Add(new SqlParameter("@Serie", nota.Serie.Codigo.Trim()));
                            command.Parameters.Add(new SqlParameter("@Numero", nota.Numero));
                            command.Parameters.Add(new SqlParameter("@DataEmissao", nota.DataEmissao));
                            command.Parameters.Add(new SqlParameter("@EspecieNota", nota.EspecieNota));
                            // i.Item here is the value after the fallback above, so a manually
                            // numbered item and its taxes share the same number.
                            command.Parameters.Add(new SqlParameter("@Item", i.Item));

                            command.Parameters.Add(new SqlParameter("@Imposto", m.CodImposto));
                            command.Parameters.Add(new SqlParameter("@VrBase", m.VrBase));
                            command.Parameters.Add(new SqlParameter("@Valor", m.Valor));
                            command.Parameters.Add(new SqlParameter("@Aliquota", m.Aliquota));
                            command.Parameters.Add(new SqlParameter("@Percredbase", m.PercReducao));
                            command.Parameters.Add(new SqlParameter("@Percagregado", m.MVA));
                            command.Parameters.Add(new SqlParameter("@DestacaNF", m.DestacaNF));
                            command.Parameters.Add(new SqlParameter("@Flagsomanota", m.FlagSomaNota));
                            command.Parameters.Add(new SqlParameter("@Flagcreddeb", m.FlagCredDeb));
                            command.Parameters.Add(new SqlParameter("@Flagsomared", m.FlagSomaRed));
                            command.Parameters.Add(new SqlParameter("@VrRedBase", m.VrRedBase));
                            command.Parameters.Add(new SqlParameter("@VrAgregado", m.VrAgregado));
                            command.Parameters.Add(new SqlParameter("@VrDesoneracao", m.VrDesoneracao));
                            command.Parameters.Add(new SqlParameter("@Vrredimposto", m.VrRedImposto));
                            command.Parameters.Add(new SqlParameter("@RegraFiscal", m.CodRegraFiscal));
                            command.Parameters.Add(new SqlParameter("@Percaproveitamento", m.PercAproveitamento));
                            command.Parameters.Add(new SqlParameter("@Regra", m.CodRegra));
                            command.Parameters.Add(new SqlParameter("@Modalidadebc", m.ModalidadeBC));
                            command.Parameters.Add(new SqlParameter("@OrigemFiscal", m.OrigemFiscal));
                            command.Parameters.Add(new SqlParameter("@CST", m.CodCST));
                            command.Parameters.Add(new SqlParameter("@Stflagdevido", m.STFlagDevido));
                            command.Parameters.Add(new SqlParameter("@FlagDifal", m.FlagDifal));
                            command.Parameters.Add(new SqlParameter("@FlagFCP", m.FlagFCP));
                            command.Parameters.Add(new SqlParameter("@Codenquadramentoipi", m.CodEnquadramentoIPI));
                            command.Parameters.Add(new SqlParameter("@Motivodesoneraicms", m.MotivoDesoneracao));
                            command.Parameters.Add(new SqlParameter("@VrSTRetidoEntrada", m.VrSTRetidoEntrada));

                            // Each tax row is inserted as soon as its parameters are set. A
                            // failure here is wrapped below and then wrapped again by the item
                            // catch.
                            command.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            // The message shows the item position x, not i.Item, plus the tax
                            // code. With the item catch, the final text reads "item 3 de nota",
                            // then "imposto 3/<code>", then the server error.
                            throw new Exception("MVDAL - Falha na gravação de imposto " + x.ToString() + "/" + m.CodImposto + " de nota \n" + ex.Message);
                        }
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    // This catches both item-insert failures and the already wrapped tax failures,
                    // so a tax error carries both prefixes.
                    throw new Exception("MVDAL - Falha na gravação de item " + x.ToString() + " de nota \n" + ex.Message);
                }
            }
            #endregion


            // On every path that reaches this point the value is still empty, since failures are
            // reported only by exceptions.
            return retorno;
        }

        /// <summary>
        /// Returns the PIS/COFINS CST for an NCM as a three-digit string, or an empty string when
        /// no row matches. It opens its own connection and does not take part in any invoice
        /// transaction.
        /// </summary>
        public static string PesquisaNcmXPisCof(string ncm)
        {
            try
            {
                string retorno = "";
                // Declared before the try so the finally block can close it even if ExecuteReader
                // throws.
                SqlDataReader reader = null;
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    conn.Open();
                    SqlCommand command = conn.CreateCommand();
                    command.Connection = conn;

                    try
                    {
                        // The NCM is passed as a parameter and compared as given, with no
                        // trimming.
                        command.CommandText = "select Cst_PisCof from NcmXPisCof where Ncm = @Ncm ";

                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Ncm", ncm));
                        reader = command.ExecuteReader();
                        // If several rows match, each one overwrites retorno, so the last row read
                        // wins. With no rows, the empty string is returned.
                        while (reader.Read())
                        {
                            // The value is parsed as an integer and padded to three digits: "1"
                            // gives "001" and "50" gives "050". A NULL column becomes an empty
                            // string, and Convert.ToInt32 throws FormatException on it. The
                            // SqlDataReader indexer falls back to a case-insensitive name match,
                            // so "CST_PISCOF" finds Cst_PisCof.
                            retorno = Convert.ToInt32(reader["CST_PISCOF"].ToString()).ToString("000");
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("NCM x PISCOF - Falha na leitura . \n" + ex.Message);
                    }
                    finally
                    {
                        // The reader is closed here, before the using block disposes the
                        // connection.
                        if (reader != null)
                        {
                            reader.Close();
                        }
                    }

                    return retorno;
                }
            }
            catch (Exception ex)
            {
                // Failures from the inner catch reach here too, so a lookup error carries both
                // "Falha na leitura" and "Falha ampla na leitura" in its message.
                throw new Exception("NCM x PISCOF - Falha ampla na leitura . \n" + ex.Message);
            }
        }

        /// <summary>
        /// Copies every row of dt into tableName with SqlBulkCopy on its own connection string. No
        /// transaction is passed in, so this load is separate from any invoice saved through
        /// Incluir.
        /// </summary>
        public static void BulkData(DataTable dt, string tableName)
        {
            // An empty table returns at once, without opening a connection.
            if (dt.Rows.Count > 0)
            {
                using (SqlBulkCopy bc = new SqlBulkCopy(RegraNegocio.Conexao))
                {
                    bc.DestinationTableName = tableName;

                    // Each DataTable column is mapped to the destination column with the same
                    // name, so every column name in dt must exist in tableName. Destination
                    // columns absent from dt get no value from this copy.
                    bc.ColumnMappings.Clear();
                    foreach (DataColumn c in dt.Columns)
                        bc.ColumnMappings.Add(c.ColumnName, c.ColumnName);

                    try
                    {
                        // The SqlRowsCopied event would fire once after all rows. No handler is
                        // attached in this method.
                        bc.NotifyAfter = dt.Rows.Count;
                        // Rows are sent 5000 at a time: 12000 rows go as batches of 5000, 5000 and
                        // 2000.
                        bc.BatchSize = 5000;
                        // Each copy operation may take at most 60 seconds before it times out.
                        bc.BulkCopyTimeout = 60;
                        bc.WriteToServer(dt);
                        // Close releases the bulk copy at once. The using block then disposes it,
                        // which has no further effect after Close.
                        bc.Close();

                    }
                    catch (Exception ex)
                    {
                        // The destination table name is added to the message so the failing table
                        // can be identified.
                        throw new Exception("MVP3DAL - no bulckcopy tabela" + tableName + " \n" + ex.Message);
                    }
                }
            }
        }
    }
}
