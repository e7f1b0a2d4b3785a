/*
 * Writes tax and service data for a note (MV) and its imported-goods additions to SQL Server, and
 * links related notes through MVInternos. Some methods open their own connection (IncluirInposto,
 * AlterarImposto, the one-argument GravarServico, Linkar), while IncluirDIAdicao and the
 * two-argument GravarServico run on a command the caller supplies, so they join whatever
 * transaction that command carries. IncluirInposto and AlterarImposto both fill their parameters
 * through ParametrizarImposto, which expects an emptied parameter list. ClonarImposto and
 * ClonarImpostos build new tax objects in memory without touching the database. Every failure is
 * rethrown as a plain Exception whose message starts with "MVDAL" and keeps only the inner
 * exception's message text.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;

namespace Persistencia.Cadastro
{
    public partial class MVDAL
    {
        /// <summary>
        /// Inserts one MVDIAdicao row per addition in nota.DI.Adicoes, reusing the caller's command
        /// so the inserts commit or roll back with the caller's transaction. Every row shares the
        /// note's Seq and DI number; only the addition fields vary. An empty Adicoes list inserts
        /// nothing. The first failing addition stops the loop, and rows already inserted stay
        /// pending in the caller's transaction.
        /// </summary>
        public static void IncluirDIAdicao(Modelo.Cadastro.MV nota, SqlCommand command)
        {
            string scriptSQL;

            foreach (MVDIAdicao adicao in nota.DI.Adicoes)
            {
                try
                {
                    scriptSQL = " insert into MVDIAdicao ( " +
                       " SeqNota,  " +
                       " NumeroDI," +
                       " NumeroAdicao," +
                       " Item," +
                       " CodigoFabricante," +
                       " ValorDesconto" +
                     " ) values ( " +
                       " @SeqNota,  " +
                       " @NumeroDI," +
                       " @NumeroAdicao," +
                       " @Item," +
                       " @CodigoFabricante," +
                       " @ValorDesconto" +
                     " ) ";
                    // The same command object is reused on every pass, so the text is reassigned
                    // and the previous iteration's parameters are cleared before new ones are
                    // added; otherwise the second Add of "@SeqNota" would clash with the first.
                    command.CommandText = scriptSQL;
                    command.Parameters.Clear();

                    command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                    command.Parameters.Add(new SqlParameter("@NumeroDI", nota.DI.NumeroDI));
                    command.Parameters.Add(new SqlParameter("@NumeroAdicao", adicao.NumeroAdicao));
                    command.Parameters.Add(new SqlParameter("@Item", adicao.Item));
                    // The manufacturer code is trimmed before storing, so "AB12  " is saved as
                    // "AB12". A null CodFabricante throws here and is reported through the catch
                    // below.
                    command.Parameters.Add(new SqlParameter("@CodigoFabricante", adicao.CodFabricante.Trim()));
                    command.Parameters.Add(new SqlParameter("@ValorDesconto", adicao.ValorDesconto));

                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // The wrapped exception ends the whole method, not just this addition.
                    throw new Exception("MVDAL - Falha na gravação de Adição/DI de nota \n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Inserts one MvImpostos row using its own connection and no transaction, so the row is
        /// committed as soon as ExecuteNonQuery returns and is independent of any note-level
        /// transaction.
        /// </summary>
        public static void IncluirInposto(Modelo.Cadastro.MVImposto imposto)
        {
            string scriptSQL;
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {

                connection.Open();
                SqlCommand command = connection.CreateCommand();

                // CreateCommand already binds the command to this connection; the assignment only
                // restates it.
                command.Connection = connection;
                try
                {
                    scriptSQL = " insert into MvImpostos (   " +
                        "    SeqItem  " +
                        "  , Imposto  " +
                        "  , VrBase  " +
                        "  , Valor  " +
                        "  , Aliquota  " +
                        "  , PercRedBase  " +
                        "  , PercAgregado  " +
                        "  , DestacaNF  " +
                        "  , FlagSomaNota  " +
                        "  , FlagCredDeb  " +
                        "  , FlagSomaRed  " +
                        "  , VrRedBase  " +
                        "  , VrAgregado  " +
                        "  , VrRedImposto  " +
                        "  , VrDesoneracao  " +
                        "  , RegraFiscal  " +
                        "  , PercAproveitamento  " +
                        "  , Regra  " +
                        "  , Modalidadebc  " +
                        "  , OrigemFiscal  " +
                        "  , CST  " +
                        "  , StFlagDevido  " +
                        "  , FlagDifal  " +
                        "  , FlagFCP  " +
                        "  , Codenquadramentoipi  " +
                        "  , Motivodesoneraicms  " +
                        "  , VrSTRetidoEntrada   " +
                        " ) values (   " +
                        "   @Seqitem,   " +
                        "   @Imposto,   " +
                        "   @Vrbase,   " +
                        "   @Valor,   " +
                        "   @Aliquota,   " +
                        "   @Percredbase,   " +
                        "   @Percagregado,   " +
                        "   @DestacaNF,   " +
                        "   @Flagsomanota,   " +
                        "   @Flagcreddeb,   " +
                        "   @Flagsomared,   " +
                        "   @VrRedBase,   " +
                        "   @Vragregado,   " +
                        "   @Vrredimposto,   " +
                        "   @VrDesoneracao,   " +
                        "   @RegraFiscal,   " +
                        "   @Percaproveitamento,   " +
                        "   @Regra,   " +
                        "   @Modalidadebc,   " +
                        "   @OrigemFiscal,   " +
                        "   @CST,   " +
                        "   @Stflagdevido,   " +
                        "   @Flagdifal,   " +
                        "   @FlagFCP,   " +
                        "   @Codenquadramentoipi,   " +
                        "   @Motivodesoneraicms,   " +
                        "   @VrSTRetidoEntrada   " +
                        " )   ";
                    command.CommandText = scriptSQL;
                    command.Parameters.Clear();
                    // Regra is cut to its first six characters before binding, e.g. "ABCDEFGH"
                    // becomes "ABCDEF"; values of six or fewer pass unchanged. The cut is written
                    // back to the caller's object, so it remains shortened after the call. A null
                    // CodRegra throws here and is wrapped by the catch.
                    if (imposto.CodRegra.Length > 6)
                    {
                        imposto.CodRegra = imposto.CodRegra.Substring(0, 6);
                    }
                    // ParametrizarImposto only adds parameters, which is why the collection is
                    // cleared first.
                    ParametrizarImposto(command, imposto);
                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // The message identifies the failing tax by item sequence and tax code, e.g.
                    // "12/ICMS".
                    throw new Exception("MVDAL - Falha na gravação de imposto " + imposto.SeqItem.ToString() + "/" + imposto.CodImposto + " de nota \n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Updates the MvImpostos row whose Seq matches imposto.Seq, rewriting every column that
        /// the insert writes, including SeqItem and Imposto. Like the insert it uses its own
        /// connection and commits immediately; if no row has that Seq the update affects nothing
        /// and no error is raised.
        /// </summary>
        public static void AlterarImposto(Modelo.Cadastro.MVImposto imposto)
        {
            string scriptSQL;
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {

                connection.Open();
                SqlCommand command = connection.CreateCommand();

                command.Connection = connection;
                try
                {
                    // The SET list mirrors the insert's column list one to one, so a column added
                    // to one statement must be added to the other and to ParametrizarImposto.
                    scriptSQL = " update MvImpostos set   " +
                        "    SeqItem = @Seqitem " +
                        "  , Imposto = @Imposto" +
                        "  , VrBase  = @Vrbase" +
                        "  , Valor   = @Valor " +
                        "  , Aliquota = @Aliquota " +
                        "  , PercRedBase = @Percredbase " +
                        "  , PercAgregado = @Percagregado " +
                        "  , DestacaNF  = @DestacaNF" +
                        "  , FlagSomaNota = @Flagsomanota " +
                        "  , FlagCredDeb  = @Flagcreddeb" +
                        "  , FlagSomaRed  = @Flagsomared" +
                        "  , VrRedBase  = @VrRedBase" +
                        "  , VrAgregado  = @Vragregado" +
                        "  , VrRedImposto = @Vrredimposto" +
                        "  , VrDesoneracao = @VrDesoneracao" +
                        "  , RegraFiscal  = @RegraFiscal" +
                        "  , PercAproveitamento = @Percaproveitamento" +
                        "  , Regra  = @Regra" +
                        "  , Modalidadebc = @Modalidadebc" +
                        "  , OrigemFiscal = @OrigemFiscal" +
                        "  , CST  = @CST" +
                        "  , StFlagDevido = @Stflagdevido" +
                        "  , FlagDifal  = @Flagdifal" +
                        "  , FlagFCP  = @FlagFCP" +
                        "  , Codenquadramentoipi = @Codenquadramentoipi" +
                        "  , Motivodesoneraicms  = @Motivodesoneraicms" +
                        "  , VrSTRetidoEntrada   = @VrSTRetidoEntrada" +
                        "  where Seq = @Seq";
                    command.CommandText = scriptSQL;
                    command.Parameters.Clear();
                    // Same six-character cut of Regra as in the insert, also written back to the
                    // caller's object.
                    if (imposto.CodRegra.Length > 6)
                    {
                        imposto.CodRegra = imposto.CodRegra.Substring(0, 6);
                    }
                    ParametrizarImposto(command, imposto);
                    // @Seq is added after the shared parameters because only the update's WHERE
                    // clause needs it; ParametrizarImposto does not supply it.
                    command.Parameters.Add(new SqlParameter("@Seq", imposto.Seq));
                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    throw new Exception("MVDAL - Falha na gravação de imposto " + imposto.SeqItem.ToString() + "/" + imposto.CodImposto + " de nota \n" + ex.Message);
                }
            }
        }

        static void ParametrizarImposto(SqlCommand command, Modelo.Cadastro.MVImposto imposto)
        {
            command.Parameters.Add(new SqlParameter("@SeqItem", imposto.SeqItem));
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

        }

        /// <summary>
        /// Builds a new MVImposto and copies fields one by one, including display fields such as
        /// DestacaNFNome and the FlagSoma* flags that are not written to MvImpostos. Seq is copied
        /// too, so passing the copy to AlterarImposto targets the same row as the source.
        /// Reference-typed values are assigned, not duplicated, so the copy shares those objects
        /// with the source. Only the properties listed here are carried over; any other property of
        /// the copy keeps whatever value the parameterless constructor gives it.
        /// </summary>
        public static Modelo.Cadastro.MVImposto ClonarImposto(Modelo.Cadastro.MVImposto imposto)
        {

            Modelo.Cadastro.MVImposto imp = new Modelo.Cadastro.MVImposto();

            imp.CodImposto = imposto.CodImposto;
            imp.FlagDevido = imposto.FlagDevido;

            imp.Seq = imposto.Seq;
            imp.SeqItem = imposto.SeqItem;
            imp.VrBase = imposto.VrBase;
            imp.Valor = imposto.Valor;
            imp.Aliquota = imposto.Aliquota;
            imp.PercReducao = imposto.PercReducao;
            imp.MVA = imposto.MVA;
            imp.DestacaNF = imposto.DestacaNF;
            imp.DestacaNFNome = imposto.DestacaNFNome;
            imp.FlagSomaNota = imposto.FlagSomaNota;
            imp.FlagSomaNotaNome = imposto.FlagSomaNotaNome;
            imp.FlagCredDeb = imposto.FlagCredDeb;
            imp.FlagCredDebNome = imposto.FlagCredDebNome;
            imp.FlagSomaRed = imposto.FlagSomaRed;
            imp.FlagSomaRedNome = imposto.FlagSomaRedNome;
            imp.VrRedBase = imposto.VrRedBase;
            imp.VrAgregado = imposto.VrAgregado;
            imp.VrRedImposto = imposto.VrRedImposto;
            imp.VrDesoneracao = imposto.VrDesoneracao;
            imp.CodRegraFiscal = imposto.CodRegraFiscal;
            imp.PercAproveitamento = imposto.PercAproveitamento;
            imp.CodRegra = imposto.CodRegra;
            imp.ModalidadeBC = imposto.ModalidadeBC;
            imp.ModalidadeBCNome = imposto.ModalidadeBCNome;
            imp.OrigemFiscal = imposto.OrigemFiscal;
            imp.STFlagDevido = imposto.STFlagDevido;
            imp.FlagDifal = imposto.FlagDifal;
            imp.FlagFCP = imposto.FlagFCP;
            imp.VrSTRetidoEntrada = imposto.VrSTRetidoEntrada;
            imp.CodCST = imposto.CodCST;
            imp.CodCSTEntrada = imposto.CodCSTEntrada;
            imp.CodCSTSaida = imposto.CodCSTSaida;
            imp.FlagSomaICMS = imposto.FlagSomaICMS;
            imp.FlagSomaICMSNome = imposto.FlagSomaICMSNome;
            imp.FlagSomaICMR = imposto.FlagSomaICMR;
            imp.FlagSomaICMRNome = imposto.FlagSomaICMRNome;
            imp.FlagSomaIPI = imposto.FlagSomaIPI;
            imp.FlagSomaIPINome = imposto.FlagSomaIPINome;
            imp.FlagSomaISS = imposto.FlagSomaISS;
            imp.FlagSomaISSNome = imposto.FlagSomaISSNome;
            imp.CodRegraFiscal = imposto.CodRegraFiscal;
            imp.CodEnquadramentoIPI = imposto.CodEnquadramentoIPI;
            imp.MotivoDesoneracao = imposto.MotivoDesoneracao;
            imp.FlagSomaDescBaseST = imposto.FlagSomaDescBaseST;

            return imp;
        }

        /// <summary>
        /// Returns a new list holding one ClonarImposto copy per input element in the same order;
        /// an empty list yields an empty list, and changing the result list does not change the
        /// input list.
        /// </summary>
        public static List<Modelo.Cadastro.MVImposto> ClonarImpostos(List<Modelo.Cadastro.MVImposto> impostos)
        {
            List<Modelo.Cadastro.MVImposto> impDestino = new List<Modelo.Cadastro.MVImposto>();
            foreach (Modelo.Cadastro.MVImposto imposto in impostos)
            {
                impDestino.Add(ClonarImposto(imposto));
            }
            return impDestino;
        }

        /// <summary>
        /// Validates the note's service data, then saves it inside its own transaction through the
        /// two-argument overload. The validation check sits outside the try, so a validation
        /// failure surfaces with its own message and is not wrapped a second time.
        /// </summary>
        public static void GravarServico(Modelo.Cadastro.MV nota)
        {
            string inconsistencias = ConsistirServico(nota);
            if (!inconsistencias.Equals(""))
            {
                throw new Exception("MVDAL - Erros detectados na gravação de serviço de nota.\n" + inconsistencias);
            }
            // If the overload throws, Commit is never reached and disposing the SqlTransaction
            // rolls back the delete and any insert, leaving MVServicos as it was before the call.
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    connection.Open();
                    using (SqlTransaction transaction = connection.BeginTransaction())
                    {
                        using (SqlCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            GravarServico(nota, command);
                            // Validation errors already stopped the method above, so at this point
                            // the list is empty and the commit always runs.
                            if (inconsistencias.Equals(""))
                                transaction.Commit();
                        }
                    }
                }
                catch (Exception err)
                {
                    throw new Exception("MVDAL - Falha na gravação de serviço de nota.\n" + err.Message + Environment.NewLine + inconsistencias);
                }
            }
        }

        /// <summary>
        /// Replaces the service record of a note on the caller's command. It first deletes any
        /// MVServicos rows for nota.Servico.IdNota, then inserts a new row only when the note's
        /// operation is "VendaServ". For any other operation the net effect is that the note's
        /// service rows are removed.
        /// </summary>
        public static void GravarServico(Modelo.Cadastro.MV nota, SqlCommand command)
        {
            try
            {
                string scriptSQL = " delete from MVServicos where IdNota = @IdNota";
                command.CommandText = scriptSQL;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@IdNota", nota.Servico.IdNota));
                command.ExecuteNonQuery();

                // The operation Id is trimmed before the comparison, so "VendaServ  " matches; the
                // comparison is case-sensitive, so "vendaserv" does not and the method returns
                // after the delete.
                if (nota.Operacao.Id.Trim() != "VendaServ")
                    return;

                // The new row is keyed on nota.Seq, while the delete above used
                // nota.Servico.IdNota.
                scriptSQL = "insert into MVServicos ( " +
                   " IdNota,  " +
                   " Serie," +
                   " NumeroRPS," +
                   " MunicipioPrestacaoServico," +
                   " Descricao," +
                   " CodServicoMunicipal," +
                   " CodServicoNacional," +
                   " RegimeTributario," +
                   " NaturezaOperacao," +
                   " IncentivadorCultural," +
                   " Status," +
                   " CNAE" +
                 " ) values ( " +
                   " @IdNota,  " +
                   " @Serie," +
                   " @NumeroRPS," +
                   " @MunicipioPrestacaoServico," +
                   " @Descricao," +
                   " @CodServicoMunicipal," +
                   " @CodServicoNacional," +
                   " @RegimeTributario," +
                   " @NaturezaOperacao," +
                   " @IncentivadorCultural," +
                   " @Status," +
                   " @CNAE" +
                 ") ";
                command.CommandText = scriptSQL;
                // The delete's @IdNota parameter must be cleared before this one is added, since
                // the command is shared.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@IdNota", nota.Seq));
                command.Parameters.Add(new SqlParameter("@Serie", nota.Servico.SerieRPS));
                command.Parameters.Add(new SqlParameter("@NumeroRPS", nota.Servico.NumeroRPS));
                command.Parameters.Add(new SqlParameter("@MunicipioPrestacaoServico", nota.Servico.MunicipioPrestacaoServico));
                command.Parameters.Add(new SqlParameter("@Descricao", nota.Servico.Descricao));
                command.Parameters.Add(new SqlParameter("@CodServicoMunicipal", nota.Servico.CodServicoMunicipal));
                command.Parameters.Add(new SqlParameter("@CodServicoNacional", nota.Servico.CodServicoNacional));
                command.Parameters.Add(new SqlParameter("@RegimeTributario", nota.Servico.RegimeTributario));
                command.Parameters.Add(new SqlParameter("@NaturezaOperacao", nota.Servico.NaturezaOperacao));
                command.Parameters.Add(new SqlParameter("@IncentivadorCultural", nota.Servico.IncentivadorCultural));
                command.Parameters.Add(new SqlParameter("@Status", nota.Servico.Status));
                command.Parameters.Add(new SqlParameter("@CNAE", nota.Servico.CNAE));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("MVDAL - Falha na gravação de serviço de nota \n" + ex.Message);
            }
        }

        /// <summary>
        /// Links notes through MVInternos.SeqMVProducao in one transaction: notes 0 and 1 point at
        /// each other, and a note at index 2, if present, points at note 0. Elements after index 2
        /// are ignored. Fewer than two notes makes notas[1] throw, which rolls back any update and
        /// is wrapped. On success it returns the empty inconsistencias string.
        /// </summary>
        public static string Linkar(List<Modelo.Cadastro.MV> notas)
        {
            string inconsistencias = "";
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    connection.Open();
                    using (SqlTransaction transaction = connection.BeginTransaction())
                    {
                        using (SqlCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;

                            // Example: with Seq values 100 and 200, the MVInternos row of note 100
                            // gets SeqMVProducao 200 here, and the next statement gives note 200
                            // the value 100.
                            command.CommandText = "update MVInternos set SeqMVProducao = @SeqProducao where SeqNota = @SeqNota";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@SeqProducao", notas[1].Seq));
                            command.Parameters.Add(new SqlParameter("@SeqNota", notas[0].Seq));
                            command.ExecuteNonQuery();

                            command.CommandText = "update MVInternos set SeqMVProducao = @SeqProducao where SeqNota = @SeqNota";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@SeqProducao", notas[0].Seq));
                            command.Parameters.Add(new SqlParameter("@SeqNota", notas[1].Seq));
                            command.ExecuteNonQuery();

                            // With a third note of Seq 300, its row also points at 100, so notes 1
                            // and 2 both reference note 0 but note 0 references only note 1.
                            if (notas.Count > 2)
                            {
                                command.CommandText = "update MVInternos set SeqMVProducao = @SeqProducao where SeqNota = @SeqNota";
                                command.Parameters.Clear();
                                command.Parameters.Add(new SqlParameter("@SeqProducao", notas[0].Seq));
                                command.Parameters.Add(new SqlParameter("@SeqNota", notas[2].Seq));
                                command.ExecuteNonQuery();
                            }

                            // If an update matches no MVInternos row it changes nothing without
                            // error, and the commit still goes ahead.
                            transaction.Commit();
                        }
                    }
                }
                catch (Exception err)
                {
                    throw new Exception("MVDAL - Falha na gravação de link de producao.\n" + err.Message + Environment.NewLine + inconsistencias);
                }
            }
            return inconsistencias;
        }

        /// <summary>
        /// Saves the note through Editar without running Consistir first, unlike Alterar. Any
        /// failure is wrapped with the "acerto" message; success returns an empty string.
        /// </summary>
        public static string Acertar(Modelo.Cadastro.MV nota)
        {
            try
            {
                Editar(nota);
            }
            catch (Exception err)
            {
                throw new Exception("MVDAL - Falha no acerto de nota. \n" + err.Message);
            }
            return "";
        }

        /// <summary>
        /// Runs Consistir first and refuses to save when it reports anything, throwing before
        /// Editar is reached so nothing is written. A validation failure is not caught by the try
        /// below, so its message is not wrapped again. Success returns an empty string.
        /// </summary>
        public static string Alterar(Modelo.Cadastro.MV nota)
        {
            string inconsistencias = Consistir(nota);
            if (!inconsistencias.Equals(""))
            {
                throw new Exception("MVDAL - Erros detectados na consistencia de nota para alteração.\n" + inconsistencias);
            }
            try
            {
                Editar(nota);
            }
            catch (Exception err)
            {
                throw new Exception("MVDAL - Falha na edição de nota. \n" + err.Message);
            }
            return "";
        }


    }

}
