/*
 * Changes the stored state of an existing nota in SQL Server. It rewrites each item's tax rows,
 * updates the chave, protocolo and NFSe fields, cancels, denies or deletes a nota, and builds an
 * approximate-tax text. Each write method opens its own SqlConnection from RegraNegocio.Conexao
 * and works inside a SqlTransaction. Cancelar and Excluir pass that same command to other DAL
 * classes, and the methods other than AlterarImposto write a LoggDAL entry after commit. Cancelar
 * and Excluir set nota.Crud before calling VerificaSaldo, which reads Crud to decide whether to
 * check stock and hands each product to VerificaSaldoProd. Errors are thrown as Exception with
 * nested "MVDAL - ..." texts, while Cancelar and Excluir return a non-empty string when they skip
 * the commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Modelo;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Financeiro;
using Microsoft.Data.SqlClient;
using Modelo._Util;

namespace Persistencia.Cadastro
{
    public partial class MVDAL
    {
        /// <summary>
        /// Rewrites the MvImpostos rows of every item: for each item it deletes all rows keyed by
        /// item.Seq, then inserts one row per entry in item.Impostos. Each item gets its own
        /// connection and transaction, committed after its inserts, so a failure on item 3 leaves
        /// items 1 and 2 already rewritten. The returned string is always empty. Failures surface
        /// as exceptions whose text names the item position and, for inserts, the tax code.
        /// </summary>
        public static string AlterarImposto(MV nota)
        {
            string msg = "";

            int contItem = 0;
            foreach (MVItem item in nota.Itens)
            {
                contItem++;
                // Only fills a missing number, using the position counted from 1: items carrying
                // 0, 5, 0 end as 1, 5, 3, because contItem counts positions and ignores numbers
                // already present.
                if (item.Item == 0) item.Item = contItem;

                using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
                {
                    try
                    {
                        sqlConnection.Open();
                        using (var transaction = sqlConnection.BeginTransaction())
                        {
                            using (var command = sqlConnection.CreateCommand())
                            {
                                // The command must be bound to the transaction; SqlClient refuses
                                // to execute a command on a connection that has a pending local
                                // transaction unless the command's Transaction is set.
                                command.Transaction = transaction;
                                string sql = "";

                                //Deleta os impostos da nota, gerando novamente
                                try
                                {
                                    sql = "";
                                    // Deleting first makes the insert loop a full replacement, so
                                    // an item whose Impostos list is empty ends with no tax rows
                                    // at all.
                                    sql += "delete from MvImpostos where SeqItem = @SeqItem ";
                                    command.CommandText = sql;
                                    // Parameters are cleared before every statement because one
                                    // command object is reused for the delete and for each insert.
                                    command.Parameters.Clear();
                                    command.Parameters.Add(new SqlParameter("@SeqItem", item.Seq));
                                    command.ExecuteNonQuery();
                                }
                                catch (Exception ex)
                                {
                                    // contItem is the position in nota.Itens, which can differ
                                    // from item.Item when items already carried their own numbers.
                                    throw new Exception("MVDAL - Falha na exclusão de imposto " + contItem + " de nota \n" + ex.Message);
                                }

                                //Adiciona os impostos
                                foreach (MVImposto imposto in item.Impostos)
                                {
                                    try
                                    {
                                        #region adicionar de imposto

                                        sql = "";
                                        sql += " insert into MvImpostos ( ";
                                        sql += "  SeqItem";
                                        sql += ", Imposto";
                                        sql += ", VrBase";
                                        sql += ", Valor";
                                        sql += ", Aliquota";
                                        sql += ", PercRedBase";
                                        sql += ", PercAgregado";
                                        sql += ", DestacaNF";
                                        sql += ", FlagSomaNota";
                                        sql += ", FlagCredDeb";
                                        sql += ", FlagSomaRed";
                                        sql += ", VrRedBase";
                                        sql += ", VrAgregado";
                                        sql += ", VrRedImposto";
                                        sql += ", VrDesoneracao";
                                        sql += ", RegraFiscal";
                                        sql += ", PercAproveitamento";
                                        sql += ", Regra";
                                        sql += ", Modalidadebc";
                                        sql += ", OrigemFiscal";
                                        sql += ", CST";
                                        sql += ", StFlagDevido";
                                        sql += ", FlagDifal";
                                        sql += ", FlagFCP";
                                        sql += ", Codenquadramentoipi";
                                        sql += ", Motivodesoneraicms";
                                        sql += ", VrSTRetidoEntrada ";
                                        sql += "  ) values ( ";
                                        sql += " @Seqitem, ";
                                        sql += " @Imposto, ";
                                        sql += " @Vrbase, ";
                                        sql += " @Valor, ";
                                        sql += " @Aliquota, ";
                                        sql += " @Percredbase, ";
                                        sql += " @Percagregado, ";
                                        sql += " @DestacaNF, ";
                                        sql += " @Flagsomanota, ";
                                        sql += " @Flagcreddeb, ";
                                        sql += " @Flagsomared, ";
                                        sql += " @VrRedBase, ";
                                        sql += " @Vragregado, ";
                                        sql += " @Vrredimposto, ";
                                        sql += " @VrDesoneracao, ";
                                        sql += " @RegraFiscal, ";
                                        sql += " @Percaproveitamento, ";
                                        sql += " @Regra, ";
                                        sql += " @Modalidadebc, ";
                                        sql += " @OrigemFiscal, ";
                                        sql += " @CST, ";
                                        sql += " @Stflagdevido, ";
                                        sql += " @Flagdifal, ";
                                        sql += " @FlagFCP, ";
                                        sql += " @Codenquadramentoipi, ";
                                        sql += " @Motivodesoneraicms, ";
                                        sql += " @VrSTRetidoEntrada ";
                                        sql += " ) ";
                                        command.CommandText = sql;
                                        command.Parameters.Clear();
                                        // Rows are keyed by item.Seq, not by item.Item, so these
                                        // inserts land in the same set the delete above emptied.
                                        command.Parameters.Add(new SqlParameter("@SeqItem", item.Seq));
                                        command.Parameters.Add(new SqlParameter("@Imposto", imposto.CodImposto));
                                        command.Parameters.Add(new SqlParameter("@VrBase", imposto.VrBase));
                                        command.Parameters.Add(new SqlParameter("@Valor", imposto.Valor));
                                        command.Parameters.Add(new SqlParameter("@Aliquota", imposto.Aliquota));
                                        command.Parameters.Add(new SqlParameter("@Percredbase", imposto.PercReducao));
                                        command.Parameters.Add(new SqlParameter("@Percagregado", imposto.MVA));
                                        command.Parameters.Add(new SqlParameter("@DestacaNF", imposto.DestacaNF));
                                        command.Parameters.Add(new SqlParameter("@Flagsomanota", imposto.FlagSomaNota));
                                        command.Parameters.Add(new SqlParameter("@Flagcreddeb", imposto.FlagCredDeb));
                                        command.Parameters.Add(new SqlParameter("@Flagsomared", imposto.FlagSomaRed));
                                        command.Parameters.Add(new SqlParameter("@VrRedBase", imposto.VrRedBase));
                                        command.Parameters.Add(new SqlParameter("@VrAgregado", imposto.VrAgregado));
                                        command.Parameters.Add(new SqlParameter("@VrDesoneracao", imposto.VrDesoneracao));
                                        command.Parameters.Add(new SqlParameter("@Vrredimposto", imposto.VrRedImposto));
                                        command.Parameters.Add(new SqlParameter("@RegraFiscal", imposto.CodRegraFiscal));
                                        command.Parameters.Add(new SqlParameter("@Percaproveitamento", imposto.PercAproveitamento));
                                        command.Parameters.Add(new SqlParameter("@Regra", imposto.CodRegra));
                                        command.Parameters.Add(new SqlParameter("@Modalidadebc", imposto.ModalidadeBC));
                                        command.Parameters.Add(new SqlParameter("@OrigemFiscal", imposto.OrigemFiscal));
                                        command.Parameters.Add(new SqlParameter("@CST", imposto.CodCST));
                                        command.Parameters.Add(new SqlParameter("@Stflagdevido", imposto.STFlagDevido));
                                        command.Parameters.Add(new SqlParameter("@FlagDifal", imposto.FlagDifal));
                                        command.Parameters.Add(new SqlParameter("@FlagFCP", imposto.FlagFCP));
                                        command.Parameters.Add(new SqlParameter("@Codenquadramentoipi", imposto.CodEnquadramentoIPI));
                                        command.Parameters.Add(new SqlParameter("@Motivodesoneraicms", imposto.MotivoDesoneracao));
                                        command.Parameters.Add(new SqlParameter("@VrSTRetidoEntrada", imposto.VrSTRetidoEntrada));
                                        command.ExecuteNonQuery();

                                        #endregion
                                    }
                                    catch (Exception ex)
                                    {
                                        throw new Exception("MVDAL - Falha na retificação de imposto " + contItem + "/" + imposto.CodImposto + " de nota \n" + ex.Message);
                                    }
                                } //foreach de impostos da nota

                                // Commit runs only after every insert of this item succeeded. An
                                // exception before it leaves the transaction uncommitted, and
                                // disposing it rolls back this item's delete as well.
                                transaction.Commit();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Wraps the inner delete or insert message, so the caller sees this outer
                        // text followed by the specific failure.
                        throw new Exception("MVDAL - Falha na alteração de nota. \n" + ex.Message);
                    }
                }
            } //foreach de itens da nota
            return msg;
        }

        /// <summary>
        /// Writes ProtocoloNFe, ChaveNFe, NFeResultado and NFeFormaEmissao onto the MV row whose
        /// Seq matches, trimming the three strings. A blank chave or protocolo stops the method
        /// before any connection opens. On success the change is committed and logged with action
        /// "ALTE", and the returned msg is empty.
        /// </summary>
        public static string AlterarProtocolo(MV nota)
        {
            string msg = "";
            // Trim() is called directly, so ChaveNFe and ProtocoloNFe must be non-null for the
            // blank check to run at all.
            if (nota.ChaveNFE.Trim() == "" || nota.ProtocoloNFe.Trim() == "")
            {
                msg = "Chave/Protocolo não preenchidos";
                throw new Exception("MVDAL - Erros detectados na nota.\n" + msg);
            }

            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    sqlConnection.Open();
                    using (var transaction = sqlConnection.BeginTransaction())
                    {
                        using (var command = sqlConnection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            string sql = "";

                            try
                            {
                                #region Atualizar Chave e Protocolo

                                sql = "";
                                sql += " update MV set ";
                                sql += " ProtocoloNFe = @ProtocoloNFE, ";
                                sql += " ChaveNFe = @ChaveNFE, ";
                                sql += " NFeResultado = @NFEResultado,";
                                sql += " NFeFormaEmissao = @NFeFormaEmissao";
                                sql += " Where Seq = @Seq ";
                                command.CommandText = sql;
                                command.Parameters.Clear();
                                // The affected-row count from ExecuteNonQuery is not checked, so a
                                // Seq with no matching row still leads to commit and a log entry.
                                command.Parameters.Add(new SqlParameter("@Seq", nota.Seq));
                                command.Parameters.Add(new SqlParameter("@ProtocoloNFE", nota.ProtocoloNFe.Trim()));
                                command.Parameters.Add(new SqlParameter("@ChaveNFE", nota.ChaveNFE.Trim()));
                                // NFeResultado is trimmed too, so it must be non-null; an
                                // exception here is reported with the nota number by the catch
                                // below.
                                command.Parameters.Add(new SqlParameter("@NFEResultado", nota.NFeResultado.Trim()));
                                command.Parameters.Add(new SqlParameter("@NFeFormaEmissao", nota.NFeFormaEmissao));
                                command.ExecuteNonQuery();
                                #endregion
                            }
                            catch (Exception ex)
                            {
                                // sql is reused here only as a buffer for the nota number appended
                                // to the error text.
                                sql = "";
                                sql = sql + "\nNumero " + nota.Numero.ToString();
                                throw new Exception("MVDAL - Falha na alteração de chave/protocolo de nota \n" + ex.Message + sql);
                            }

                            // On this path msg is always empty, because the only assignment to it
                            // is followed by a throw; the commit therefore runs whenever the
                            // update succeeded.
                            if (msg.Equals(""))
                            {
                                transaction.Commit();
                                // The log call gets no command, so it runs outside the transaction
                                // after commit. If it throws, the update stays saved and the
                                // caller still receives the wrapped exception. The key joins Fato,
                                // filial code, serie code and number with spaces.
                                LoggDAL.Incluir("MV", nota.Fato.Trim() + " " + nota.Filial.Codigo.Trim() + " " + nota.Serie.Codigo.Trim() + " " + nota.Numero.ToString(), "ALTE", nota.Seq.ToString());
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("MVDAL - Falha na alteração de chave/protocolo de nota. \n" + ex.Message);
                }
            }
            return msg;
        }

        /// <summary>
        /// Same flow as AlterarProtocolo but writes only ChaveNFe. The blank check uses
        /// Util.StringVaziaNulaEmBranco instead of Trim(), and the log entry uses the same key and
        /// action "ALTE".
        /// </summary>
        public static string AlterarChaveNFE(MV nota)
        {
            string msg = "";
            if (Util.StringVaziaNulaEmBranco(nota.ChaveNFE))
            {
                msg = "Chave não preenchida";
                throw new Exception("MVDAL - Erros detectados na nota.\n" + msg);
            }

            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    sqlConnection.Open();
                    using (var transaction = sqlConnection.BeginTransaction())
                    {
                        using (var command = sqlConnection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            string sql = "";

                            try
                            {
                                #region Atualizar Chave

                                sql = "";
                                sql += " update MV set ";
                                sql += " ChaveNFe = @ChaveNFE ";
                                sql += " Where Seq = @Seq ";
                                command.CommandText = sql;
                                command.Parameters.Clear();
                                command.Parameters.Add(new SqlParameter("@Seq", nota.Seq));
                                command.Parameters.Add(new SqlParameter("@ChaveNFE", nota.ChaveNFE.Trim()));                        
                                command.ExecuteNonQuery();
                                #endregion
                            }
                            catch (Exception ex)
                            {
                                sql = "";
                                sql = sql + "\nNumero " + nota.Numero.ToString();
                                throw new Exception("MVDAL - Falha na alteração de chave/protocolo de nota \n" + ex.Message + sql);
                            }

                            if (msg.Equals(""))
                            {
                                transaction.Commit();
                                LoggDAL.Incluir("MV", nota.Fato.Trim() + " " + nota.Filial.Codigo.Trim() + " " + nota.Serie.Codigo.Trim() + " " + nota.Numero.ToString(), "ALTE", nota.Seq.ToString());
                            }
                        } 
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("MVDAL - Falha na alteração de chave da nota. \n" + ex.Message);
                }
            }
            return msg;
        }

        /// <summary>
        /// Computes approximate tax figures from each item's NCM rates, but only when the agent's
        /// TipoContribuinte is "9", Destinacao is "C" or EspecieNota is "NFCE". Otherwise it
        /// returns an empty string and leaves nota.ImpostoPresumido untouched. In the matching case
        /// it refills the per-item and nota ImpostoPresumido values and returns a text with
        /// federal, state and municipal totals.
        /// </summary>
        public static string GetImpostoAproximado(MV nota)
        {            
            string msg = "";
            if (nota.Agente.TipoContribuinte == "9" || nota.Destinacao == "C" || nota.EspecieNota == "NFCE")
            {
                decimal vrTotFed = 0.00m;
                decimal vrTotEst = 0.00m;
                decimal vrTotMun = 0.00m;

                // Reset before summing so that calling the method twice does not double the nota
                // total.
                nota.ImpostoPresumido = 0.00m;
                // One NCM instance is reused across items. Only Codigo is assigned before each
                // NCMDAL.Ler call, and the rates used below are read from that same instance after
                // the call.
                NCM ncm = new NCM();
                foreach (MVItem item in nota.Itens)
                {
                    ncm.Codigo = item.Produto.NCM.Codigo.Trim();
                    string retorno = NCMDAL.Ler(ncm);
                    // A non-empty return from NCMDAL.Ler aborts the whole computation, leaving
                    // nota.ImpostoPresumido holding the sum of the items already processed.
                    if (retorno != "")
                        throw new Exception("MVDAL - Falha na leitura da NCM: " + ncm.Codigo + "\n" + retorno);
                    item.ImpostoPresumido = (item.Valor * ncm.AliquotaImpostoNac / 100.00m);
                    // Truncates instead of rounding to two decimals. For example, Valor 123.45 at
                    // rate 13.45 gives 16.604025, which is stored as 16.60; Math.Truncate moves
                    // toward zero for negative values too.
                    item.ImpostoPresumido = Math.Truncate(item.ImpostoPresumido * 100.00m) / 100.00m;
                    nota.ImpostoPresumido = nota.ImpostoPresumido + item.ImpostoPresumido;

                    // These three totals are not truncated per item. They keep full decimal
                    // precision until ToString("N2") rounds them for the text.
                    vrTotFed = vrTotFed + (item.Valor * ncm.AliquotaImpostoFederal / 100.00m);
                    vrTotEst = vrTotEst + (item.Valor * ncm.AliquotaImpostoEstadual / 100.00m);
                    vrTotMun = vrTotMun + (item.Valor * ncm.AliquotaImpostoMunicipal / 100.00m);
                }
                // "N2" uses the current culture's group and decimal separators, so the text
                // changes with the thread culture.
                msg = "Val.Aprox.dos Tributos Federal:R$" + vrTotFed.ToString("N2") + " Estadual:R$" + vrTotEst.ToString("N2") + " e Municipal:R$" + vrTotMun.ToString("N2") + " Fonte:IBPT.";
            }
            return msg;
        }

        /// <summary>
        /// Like AlterarProtocolo, it requires non-blank chave and protocolo and updates the MV row
        /// by Seq. It also writes Serie (the trimmed Serie.Codigo) and Numero and leaves
        /// NFeFormaEmissao unchanged. The log key is built from the same Serie and Numero values
        /// that were just written.
        /// </summary>
        public static string AtualizaDadosNfse(MV nota)
        {
            string msg = "";
            if (nota.ChaveNFE.Trim() == "" || nota.ProtocoloNFe.Trim() == "")
            {
                msg = "Chave/Protocolo não preenchidos";
                throw new Exception("MVDAL - Erros detectados na nota.\n" + msg);
            }

            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    sqlConnection.Open();
                    using (var transaction = sqlConnection.BeginTransaction())
                    {
                        using (var command = sqlConnection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            string sql = "";
                            
                            try
                            {
                                #region Atualizar Chave e Protocolo

                                sql = "";
                                sql += " update MV set ";
                                sql += " Serie = @Serie, ";
                                sql += " Numero = @Numero, ";
                                sql += " ProtocoloNFe = @ProtocoloNFE, ";
                                sql += " ChaveNFe = @ChaveNFE, ";
                                sql += " NFeResultado = @NFEResultado ";
                                sql += " Where Seq = @Seq ";
                                command.CommandText = sql;
                                command.Parameters.Clear();
                                command.Parameters.Add(new SqlParameter("@Seq", nota.Seq));
                                command.Parameters.Add(new SqlParameter("@Serie", nota.Serie.Codigo.Trim()));
                                command.Parameters.Add(new SqlParameter("@Numero", nota.Numero));
                                command.Parameters.Add(new SqlParameter("@ProtocoloNFE", nota.ProtocoloNFe.Trim()));
                                command.Parameters.Add(new SqlParameter("@ChaveNFE", nota.ChaveNFE.Trim()));
                                command.Parameters.Add(new SqlParameter("@NFEResultado", nota.NFeResultado.Trim()));
                                command.ExecuteNonQuery();
                                #endregion
                            }
                            catch (Exception ex)
                            {
                                sql = "";
                                sql = sql + "\nNumero " + nota.Numero.ToString();
                                throw new Exception("MVDAL - Falha na atualização dos dados da NFSe. \n" + ex.Message + sql);
                            }

                            if (msg.Equals(""))
                            {
                                transaction.Commit();
                                LoggDAL.Incluir("MV", nota.Fato.Trim() + " " + nota.Filial.Codigo.Trim() + " " + nota.Serie.Codigo.Trim() + " " + nota.Numero.ToString(), "ALTE", nota.Seq.ToString());
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("MVDAL - Falha na atualização dos dados da NFSe... \n" + ex.Message);
                }
            }
            return msg;
        }

        /// <summary>
        /// Sets Status to "C" with the given motivo and, in the same transaction, passes the nota
        /// and the shared command to ProdutoDAL.Atualizar, optionally PedidoDAL.Atualizar, the
        /// finance cancellation, WMSDAL when enabled, and CliforDAL. Consistency errors are
        /// gathered into msg and thrown before any connection opens. Later, a non-empty msg from
        /// the DAL calls skips the commit, so the transaction is disposed uncommitted and the text
        /// is returned instead of thrown.
        /// </summary>
        public static string Cancelar(MV nota, bool flagVoltarPedido, bool flagVoltarFinanceiro, string statusMotivo = "C")
        {
            // Crud must be set first, because ConsistirOperacao receives it and VerificaSaldo
            // reads nota.Crud to decide whether stock is checked.
            nota.Crud = "CANC";
            string msg = ConsistirOperacao(nota.Crud);
            if (!MVDAL.Existe(nota.Seq))
                msg += "Não existe a nota..";
            if (nota.Status == "C")
                msg += "Nota já cancelada..";
            // NFCE notas skip the liquidated-title check; their parcels with Situacao "L" and
            // Motivo "P" are reversed below through EstornaRecebimentos.
            if (nota.EspecieNota.ToUpper().Trim() != "NFCE")
                if (GetQteTitulosLiquidados(nota.Seq) > 0)
                    msg += "Nota com títulos já liquidados..";
            // With Crud "CANC", VerificaSaldo checks stock only when Fato starts with "E".
            msg += MVDAL.VerificaSaldo(nota);
            if (!msg.Equals(""))
                throw new Exception("MVDAL - Erros detectados na consistencia de nota.\n" + msg);

            // Any motivo other than "C" or "D" is stored as "C". For example, "X" becomes "C" and
            // the log action is then "CANC C".
            if (statusMotivo != "C" && statusMotivo != "D")
                statusMotivo = "C";

            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    sqlConnection.Open();
                    using (var transaction = sqlConnection.BeginTransaction())
                    {
                        using (var command = sqlConnection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            string sql = "";

                            try
                            {
                                #region Atualizar MV

                                sql = "";
                                sql += " update MV set ";
                                sql += " Status = @Status, ";
                                sql += " StatusMotivo = @StatusMotivo ";
                                sql += "  where Seq = @Seq ";
                                command.CommandText = sql;
                                command.Parameters.Clear();
                                command.Parameters.Add(new SqlParameter("@Seq", nota.Seq));
                                command.Parameters.Add(new SqlParameter("@Status", "C"));
                                command.Parameters.Add(new SqlParameter("@StatusMotivo", statusMotivo));
                                command.ExecuteNonQuery();
                                #endregion

                                // Every DAL call below gets the same command, which already
                                // carries the transaction, so statements they run on it share one
                                // commit or rollback.
                                msg += ProdutoDAL.Atualizar(nota, command);

                                if (flagVoltarPedido)
                                {
                                    msg += PedidoDAL.Atualizar(nota, command);
                                }

                                // For NFCE, receipts are reversed first and flagVoltarFinanceiro
                                // is forced true, so ContaDAL.Cancelar runs afterwards regardless
                                // of the caller's flag.
                                if (nota.EspecieNota.ToUpper().Trim() == "NFCE")
                                {
                                    msg += EstornaRecebimentos(nota.Parcelas, command);
                                    flagVoltarFinanceiro = true;
                                }
                                
                                if (flagVoltarFinanceiro)
                                {
                                    msg += Persistencia.Financeiro.ContaDAL.Cancelar(nota, command);
                                }
                            

                                // The results of WMSDAL.Atualizar and CliforDAL.Atualizar are not
                                // added to msg, so only an exception from them can stop the
                                // commit.
                                if (RegraNegocio.SistemaWMS.Equals("S"))
                                {
                                    Persistencia.WMS.WMSDAL.Atualizar(nota, command);
                                }

                                CliforDAL.Atualizar(nota, command);

                                // A non-empty msg skips both commit and log. The transaction is
                                // then disposed uncommitted, which rolls back the status update
                                // and the DAL work, and the text becomes the return value.
                                if (msg.Equals(""))
                                {
                                    transaction.Commit();
                                    LoggDAL.Incluir("MV", nota.Fato.Trim() + " " + nota.Filial.Codigo.Trim() + " " + nota.Serie.Codigo.Trim() + " " + nota.Numero.ToString(), "CANC " + statusMotivo, nota.Seq.ToString());
                                }
                                return msg;
                            }
                            catch (Exception ex)
                            {
                                // Appends number, value, merchandise and service totals to locate
                                // the nota. This catch wraps exceptions from every step in the
                                // try, including the DAL calls.
                                sql = "";
                                sql = sql + "\nNumero " + nota.Numero.ToString();
                                sql = sql + "\nValor " + nota.Valor.ToString();
                                sql = sql + "\nMercadoria " + nota.VrMercadoria.ToString();
                                sql = sql + "\nServiço " + nota.VrServico.ToString();
                                throw new Exception("MVDAL - Falha no cancelamento da nota \n" + ex.Message + sql);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("MVDAL - Falha no cancelamento de nota. \n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Checks stock only when negative stock is disallowed (SaldoNegativo "N") and TipoNota is
        /// not "S". It covers two cases: Fato starting with "S" while including, or Fato starting
        /// with "E" while deleting or cancelling. For example, Fato "S01" with Crud "CANC" is not
        /// checked, while "E01" with "CANC" is. Messages from all items are concatenated without
        /// separators.
        /// </summary>
        public static string VerificaSaldo(MV nota)
        {
            string msg = "";
            if (RegraNegocio.SaldoNegativo == "N" && nota.TipoNota != "S")
            {
                if ((nota.Fato.StartsWith("S") && nota.Crud == "INCL") || (nota.Fato.StartsWith("E") && (nota.Crud == "EXCL" || nota.Crud == "CANC")))
                {
                    foreach (MVItem item in nota.Itens)
                    {
                        // A fresh Produto is read for each item, so the check uses what
                        // ProdutoDAL.Ler loads rather than item.Produto. Items whose read returns
                        // an error text are skipped without any message.
                        Produto produto = new Produto();
                        produto.Codigo = item.Produto.Codigo;
                        string retorno = ProdutoDAL.Ler(produto);
                        if (retorno == "")
                        {
                            msg += MVDAL.VerificaSaldoProd(produto, item.QuantidadeReal, nota.Filial.Codigo, nota.CodCCusto);
                        }
                    }
                }
            }
            return msg;
        }

        /// <summary>
        /// Returns a shortage message when the quantity would take the balance below zero, only for
        /// products with Natureza "M" and Estocavel "S". RegraNegocio.SaldoVerificacao picks the
        /// balance: "G" uses produto.Saldo, "F" the entry for codFilial, "C" the entry for the cost
        /// centre; any other value checks nothing. Reaching exactly zero is allowed: saldo 5 with
        /// quantity 5 passes, while quantity 7 gives -2 and fails.
        /// </summary>
        public static string VerificaSaldoProd(Produto produto, decimal quantidadeReal, string codFilial = "", string ccusto = "")
        {
            string msg = "";
            if (produto.Natureza == "M" && produto.Estocavel == "S")
            {
                if (RegraNegocio.SaldoVerificacao == "G")
                {
                    if (produto.Saldo - quantidadeReal < 0.00m)
                    {
                        msg = "O produto " + produto.Codigo + " não tem saldo suficiente para esta operação. (" + produto.Saldo.ToString() + ")";
                    }
                }

                if (RegraNegocio.SaldoVerificacao == "F")
                {
                    // Under "F", a filial with no entry in ProdutosFiliais produces no message, so
                    // it passes the check.
                    ProdutoDAL.AgregarSaldosFilial(produto, codFilial);
                    foreach (ProdutoFilial produtoFilial in produto.ProdutosFiliais)
                    {
                        if (produtoFilial.CodFilial == codFilial)
                        {
                            if (produtoFilial.Saldo - quantidadeReal < 0.00m)
                            {
                                msg = "O produto " + produto.Codigo + " não tem saldo suficiente, na filial " + produtoFilial.CodFilial + ", para esta operação. (" + produtoFilial.Saldo.ToString() + ")";
                                break;
                            }
                        }
                    }
                }

                if (RegraNegocio.SaldoVerificacao == "C")
                {
                    // Cost centres are compared on trimmed codes, so "CC1 " matches "CC1". With
                    // the default empty ccusto, only an entry with a blank code matches.
                    ProdutoDAL.AgregarSaldosCCusto(produto);
                    foreach (ProdutoCCusto produtoCCusto in produto.ProdutosCCustos)
                    {
                        if (produtoCCusto.CodCCusto.Trim() == ccusto.Trim())
                        {
                            if (produtoCCusto.Saldo - quantidadeReal < 0.00m)
                            {
                                msg = "O produto " + produto.Codigo + " não tem saldo suficiente, no de centro de custo " + produtoCCusto.CodCCusto + ", para esta operação. (" + produtoCCusto.Saldo.ToString() + ")";
                                break;
                            }
                        }
                    }
                }
            }
            return msg;
        }
        /// <summary>
        /// Runs ContaDAL.Estorno on the shared command for each parcela whose Situacao is "L" and
        /// Motivo is "P" and concatenates their messages. All other parcelas are left untouched.
        /// </summary>
        private static string EstornaRecebimentos(List<Conta> parcelas, SqlCommand command)
        {
            string msg = "";
            foreach (var parcela in parcelas)
            {
                if (parcela.Situacao == "L" && parcela.Motivo == "P")
                {
                    // The user's own caixa is used when UsuarioCaixaDAL.LerCaixaUsuario returns
                    // one; an empty result falls back to Generico.ContaCaixa.
                    string codCaixa = UsuarioCaixaDAL.LerCaixaUsuario(parcela.CodUsuario);
                    if (codCaixa == "")
                        codCaixa = Generico.ContaCaixa;

                    Caixa caixa = new Caixa();
                    caixa.Codigo = codCaixa;
                    string ret = Persistencia.Financeiro.CaixaDAL.Ler(caixa, command);
                    // If CaixaDAL.Ler returns an error text, parcela.Caixa keeps whatever it held
                    // before and the estorno still runs.
                    if (ret == "")
                        parcela.Caixa = caixa;
                    msg += Persistencia.Financeiro.ContaDAL.Estorno(parcela, command);
                }
            }
            return msg;
        }

        /// <summary>
        /// Calls Cancelar with both return flags set and motivo "D", unless nota.Motivo is already
        /// "D". Exceptions from Cancelar are not rethrown. msg is still empty when the catch runs,
        /// so the result is only the fixed header, without the inner error text.
        /// </summary>
        public static string Denegar(MV nota)
        {
            string msg = "";
            if (nota.Motivo == "D")
                msg += "Nota já denegada..";
            else
            {
                try
                {
                    msg = MVDAL.Cancelar(nota, true, true, "D");
                }
                catch (Exception)
                {
                    msg = "MVDAL - Erros detectados na denegação de nota.\n" + msg;
                }
            }
            return msg;
        }

        /// <summary>
        /// Deletes a nota and, in one transaction, passes it and the shared command to ProdutoDAL,
        /// CliforDAL, optionally PedidoDAL, and WMSDAL when enabled. It throws first when
        /// consistency or stock checks fail, when the nota does not exist, when it has liquidated
        /// titles, or when FlagEmissao is "P" with a 44-character trimmed chave and a 15-character
        /// protocolo. A non-empty msg from the DAL calls leaves the transaction uncommitted and is
        /// returned.
        /// </summary>
        public static string Excluir(MV nota, bool flagVoltarPedido)
        {
            // Set before VerificaSaldo, which checks stock for "EXCL" only when Fato starts with
            // "E".
            nota.Crud = "EXCL";
            string msg = ConsistirOperacao(nota.Crud);
            msg += MVDAL.VerificaSaldo(nota);
            if (!msg.Equals(""))
                throw new Exception("MVDAL - Erros detectados na consistencia de nota.\n" + msg);
            if (!MVDAL.Existe(nota.Seq)) //Não foi encontrado
                throw new Exception("MVDAL - Não existe a nota.\n" + msg);
            // All three conditions must hold. The protocolo length is measured without trimming,
            // so a padded value of another length does not block deletion.
            if (nota.FlagEmissao == "P" && nota.ChaveNFE.Trim().Length == 44 && nota.ProtocoloNFe.Length == 15)
                throw new Exception("MVDAL - Erros detectados na consistencia de nota.\nEsta nota já foi enviada para sefaz. Não pode ser excluída");
            if (GetQteTitulosLiquidados(nota.Seq) > 0)
                throw new Exception("MVDAL - Erros detectados na consistencia de nota.\nExistem títulos liquidados para esta nota");


            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    sqlConnection.Open();
                    using (var transaction = sqlConnection.BeginTransaction())
                    {
                        using (var command = sqlConnection.CreateCommand())
                        {
                            command.Transaction = transaction;

                            // The deletion overload runs before the related updates and outside
                            // the inner try, so its exceptions reach only the outer catch with the
                            // "exclusão de nota." wrapper.
                            Excluir(nota, command);

                            try
                            {
                                msg += ProdutoDAL.Atualizar(nota, command);
                                CliforDAL.Atualizar(nota, command);

                                if (flagVoltarPedido)
                                {
                                    msg += PedidoDAL.Atualizar(nota, command);
                                }
                                
                                if (RegraNegocio.SistemaWMS == "S")
                                {
                                    Persistencia.WMS.WMSDAL.Atualizar(nota, command);
                                }

                                // As in Cancelar, a non-empty msg skips commit and log, and
                                // disposing the transaction undoes the deletion.
                                if (msg == "")
                                {
                                    transaction.Commit();
                                    LoggDAL.Incluir("MV", nota.Fato.Trim() + " " + nota.Filial.Codigo.Trim() + " " + nota.Serie.Codigo.Trim() + " " + nota.Numero.ToString(), "EXCL", nota.Seq.ToString());
                                }
                                return msg;
                            }
                            catch (Exception ex)
                            {
                                throw new Exception("MVDAL - Falha na exclusão de nota \n" + ex.Message);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("MVDAL - Falha na exclusão de nota. \n" + ex.Message);
                }
            }
        }
    }
}
