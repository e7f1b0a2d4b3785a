/*
 * Saves edits to an existing note within a single SQL Server transaction. The header row in MV is
 * updated by Seq. The MVTransportadoras and MVReferenciadas child rows are deleted and written
 * again. When the condition checked below holds, the MVDI and MVDIAdicao rows are rewritten too.
 * Each item's CFOP and seller are updated in MVItens, and the delivery address is updated in
 * MVCliFor. GravarServico then runs on the same command. Every statement shares one SqlCommand
 * bound to the transaction, so nothing is committed unless every step finishes without throwing.
 * After the commit a log entry is written.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Financeiro;
using Modelo.Producao;
using System;
using System.Linq;

namespace Persistencia.Cadastro
{
    public partial class MVDAL
    {
        /// <summary>
        /// Takes a fully populated note and rewrites its stored rows in place, keyed by nota.Seq.
        /// Failures are reported only by throwing. The returned string is never set to anything but
        /// empty here, so a normal return always yields "". Before the first statement runs, the
        /// note object is changed in place: several monetary and ratio fields are truncated. The
        /// caller therefore sees the truncated values afterwards, even if the save fails.
        /// </summary>
        public static string Editar(MV nota)
        {
            // Result text is initialised empty and not reassigned anywhere below. The commit check
            // near the end depends on it staying empty.
            string ret = "";
            // The connection is disposed by the using block whether the method returns or throws.
            // No connection is held beyond this call.
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                // The outermost catch wraps every failure, including a failed Open or
                // BeginTransaction, in a general "alteração de nota" message. Inner messages are
                // nested inside it, so a header failure reads as this prefix, then the header
                // prefix, then the step message and the field dump.
                try
                {
                    conn.Open();
                    // No explicit Rollback is issued anywhere. If an exception leaves this using
                    // block before Commit, disposing the SqlTransaction rolls back every statement
                    // already executed on it.
                    using (SqlTransaction tran = conn.BeginTransaction())
                    {
                        using (SqlCommand cmd = conn.CreateCommand())
                        {
                            // One command object is reused for every statement that follows.
                            // Binding it to the transaction here is what places each later
                            // ExecuteNonQuery, and the helpers that receive cmd, inside the same
                            // unit of work.
                            cmd.Transaction = tran;

                            string comando = "";

                            try
                            {
                                // Runs before the truncation block below. Any field it sets on the
                                // note is therefore truncated with the rest before being sent.
                                CalculoRazao(nota);

                                nota.Numero = nota.Numero;
                                // Truncate cuts toward zero rather than rounding. For example,
                                // 12.349 * 100 = 1234.9, which truncates to 1234, and 1234 / 100 =
                                // 12.34. A value of -12.349 becomes -12.34, not -12.35.
                                nota.Valor = Decimal.Truncate(nota.Valor * 100) / 100;
                                nota.VrMercadoria = Decimal.Truncate(nota.VrMercadoria * 100) / 100;
                                nota.VrServico = Decimal.Truncate(nota.VrServico * 100) / 100;
                                nota.Comissao = Decimal.Truncate(nota.Comissao * 100) / 100;
                                // The commission percentage keeps eight decimal places instead of
                                // two. For example, 3.123456789 * 100000000 = 312345678.9, which
                                // truncates to 312345678, giving 3.12345678.
                                nota.ComissaoPerc = Decimal.Truncate(nota.ComissaoPerc * 100000000) / 100000000;
                                nota.ComissaoBase = Decimal.Truncate(nota.ComissaoBase * 100) / 100;
                                nota.Desconto = Decimal.Truncate(nota.Desconto * 100) / 100;
                                nota.VrDeducoes = Decimal.Truncate(nota.VrDeducoes * 100) / 100;
                                nota.VrDespesaDentro = Decimal.Truncate(nota.VrDespesaDentro * 100) / 100;
                                nota.VrDespesaFora = Decimal.Truncate(nota.VrDespesaFora * 100) / 100;
                                // Razao is also cut to eight decimal places. Its truncated value
                                // is bound to @Razao and printed in the failure dump.
                                nota.Razao = Decimal.Truncate(nota.Razao * 100000000) / 100000000;
                                nota.DespesaComercial = Decimal.Truncate(nota.DespesaComercial * 100) / 100;
                                nota.ImpostoPresumido = Decimal.Truncate(nota.ImpostoPresumido * 100) / 100;
                                // Qualidade keeps four decimal places. For example, 0.98765
                                // becomes 9876.5, then 9876, then 0.9876.
                                nota.Qualidade = Decimal.Truncate(nota.Qualidade * 10000) / 10000;
                                nota.IPI = Decimal.Truncate(nota.IPI * 100) / 100;
                                nota.ICMS = Decimal.Truncate(nota.ICMS * 100) / 100;
                                nota.ST = Decimal.Truncate(nota.ST * 100) / 100;
                                nota.ISS = Decimal.Truncate(nota.ISS * 100) / 100;

                                // The header update sets only the columns listed in this text.
                                // Parameters bound below that the text does not reference do not
                                // change the row. The row is matched solely on Seq.
                                comando += " update MV set   \r\n";
                                comando += "     Serie = @Serie,  \r\n";
                                comando += "     Subserie = @Subserie,     \r\n";
                                comando += "     Operacao = @Operacao,     \r\n";
                                comando += "     DataEmissao = @DataEmissao,     \r\n";
                                comando += "     DataEntSai = @DataEntSai, \r\n";
                                comando += "     DataCompetencia = @DataCompetencia,\r\n";
                                comando += "     Status = @Status,     \r\n";
                                comando += "     CPG = @CPG,     \r\n";
                                comando += "     Destinacao = @Destinacao,     \r\n";
                                comando += "     TipoNota = @TipoNota,     \r\n";
                                comando += "     Cifob = @CiFob,     \r\n";
                                comando += "     ComissaoVr = @ComissaoVr,     \r\n";
                                comando += "     ComissaoPerc = @ComissaoPerc,     \r\n";
                                comando += "     FlagEmissao = @FlagEmissao,     \r\n";
                                comando += "     Desconto = @Desconto,     \r\n";
                                comando += "     Deducoes = @Deducoes,     \r\n";
                                comando += "     DespesaDentro = @DespesaDentro,     \r\n";
                                comando += "     DespesaFora = @DespesaFora,     \r\n";
                                comando += "     Tic = @Tic,     \r\n";
                                comando += "     Natureza = @Natureza,     \r\n";
                                comando += "     EspecieNota = @EspecieNota,     \r\n";
                                comando += "     CodMunicPrestServ = @CodMunicPrestServ,     \r\n";
                                comando += "     SubstitutoTributario = @SubstitutoTributario,     \r\n";
                                comando += "     ProtocoloNFe = @ProtocoloNFE,     \r\n";
                                comando += "     ChaveNFe = @ChaveNFE,     \r\n";
                                comando += "     FlagIntegracao = @FlagIntegracao,     \r\n";
                                comando += "     NFeFinalidade = @NFEFinalidade,     \r\n";
                                comando += "     NFeFormaEmissao = @NFEFormaEmissao,     \r\n";
                                comando += "     NFeResultado = @NFEResultado,     \r\n";
                                comando += "     NFeMotivo = @NFEMotivo,     \r\n";
                                comando += "     ContigenciaDataHora = @ContigenciaDataHora,     \r\n";
                                comando += "     ContigenciaJustificativa = @ContigenciaJustificativa,     \r\n";
                                comando += "     DespesaComercial = @DespesaComercial,     \r\n";
                                comando += "     ImpostoPresumido = @ImpostoPresumido,     \r\n";
                                comando += "     StatusMotivo = @StatusMotivo,     \r\n";
                                comando += "     CCusto = @CCusto,     \r\n";
                                comando += "     Motivo = @Motivo,     \r\n";
                                comando += "     Presencial = @Presencial,     \r\n";
                                comando += "     NumeroDE = @NumeroDE,     \r\n";
                                comando += "     Qualidade = @Qualidade,     \r\n";
                                // The blank line inside the text is plain whitespace to SQL
                                // Server. The statement continues with the fiscal text columns and
                                // ends at Pedido without a trailing comma, as the SET list
                                // requires.
                                comando += "     ComissaoBase = @ComissaoBase,   \r\n\r\n";

                                comando += "     CodTextoLivroFiscal = @CodTextoLivroFiscal,     \r\n";
                                comando += "     TextoLivroFiscal = @TextoLivroFiscal,     \r\n";
                                comando += "     CodTextoInfFisco = @CodTextoInfFisco,     \r\n";
                                comando += "     TextoFiscal = @TextoFiscal,     \r\n";
                                comando += "     Observacao = @Observacao,     \r\n";
                                comando += "     CodNaturezaOperacao = @CodNaturezaOperacao,     \r\n";
                                comando += "     NomeNaturezaOperacao = @NomeNaturezaOperacao,\r\n";
                                comando += "     Pedido = @Pedido\r\n";
                                comando += "                                     \r\n";
                                comando += " where Seq = @Seq ";

                                cmd.CommandText = comando;
                                // Parameters are cleared before each new statement because the
                                // same command carries over the previous statement's parameter
                                // collection. Leaving stale names there could clash with names
                                // reused later, such as @SeqNota or @Numero.
                                cmd.Parameters.Clear();
                                cmd.Parameters.Add(new SqlParameter("@Seq", nota.Seq));
                                // Each .Trim() on a property requires that property to be
                                // non-null. A null string here throws NullReferenceException,
                                // which the header catch wraps, and nothing is committed.
                                cmd.Parameters.Add(new SqlParameter("@Fato", nota.Fato.Trim()));
                                // Nested lookups such as Filial.Codigo, Serie.Codigo, Operacao.Id,
                                // CPG.Codigo and Natureza.Id also require the referenced objects
                                // to be non-null.
                                cmd.Parameters.Add(new SqlParameter("@Filial", nota.Filial.Codigo.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@Serie", nota.Serie.Codigo.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@Subserie", nota.SubSerie.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@Numero", nota.Numero));
                                cmd.Parameters.Add(new SqlParameter("@Operacao", nota.Operacao.Id.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@DataEmissao", nota.DataEmissao));

                                // A date whose year formats as "1900" is stored as NULL rather
                                // than as a real date. For example, 01/01/1900 yields "1900" and
                                // binds DBNull. Any other year binds the DateTime value as is.
                                if (nota.DataEntSai.ToString("yyyy").Equals("1900"))
                                {
                                    cmd.Parameters.Add(new SqlParameter("@DataEntSai", DBNull.Value));
                                }
                                else
                                {
                                    cmd.Parameters.Add(new SqlParameter("@DataEntSai", nota.DataEntSai));
                                }

                                // Unlike DataEntSai, DataCompetencia and DataEmissao are bound
                                // directly with no NULL substitution.
                                cmd.Parameters.Add(new SqlParameter("@DataCompetencia", nota.DataCompetencia));
                                cmd.Parameters.Add(new SqlParameter("@DataDigitacao", nota.DataDigitacao));
                                cmd.Parameters.Add(new SqlParameter("@Status", nota.Status.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@CPG", nota.CPG.Codigo.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@Valor", nota.Valor));
                                cmd.Parameters.Add(new SqlParameter("@VrMercadoria", nota.VrMercadoria));
                                cmd.Parameters.Add(new SqlParameter("@VrServico", nota.VrServico));
                                cmd.Parameters.Add(new SqlParameter("@Destinacao", nota.Destinacao.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@TipoNota", nota.TipoNota.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@CiFob", nota.CifFob.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@ComissaoVr", nota.Comissao));
                                cmd.Parameters.Add(new SqlParameter("@ComissaoPerc", nota.ComissaoPerc));
                                cmd.Parameters.Add(new SqlParameter("@FlagEmissao", nota.FlagEmissao.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@Desconto", nota.Desconto));
                                cmd.Parameters.Add(new SqlParameter("@Deducoes", nota.VrDeducoes));
                                cmd.Parameters.Add(new SqlParameter("@DespesaDentro", nota.VrDespesaDentro));
                                cmd.Parameters.Add(new SqlParameter("@DespesaFora", nota.VrDespesaFora));
                                cmd.Parameters.Add(new SqlParameter("@Razao", nota.Razao));
                                cmd.Parameters.Add(new SqlParameter("@Tic", nota.Tic.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@Natureza", nota.Natureza.Id.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@EspecieNota", nota.EspecieNota.Trim()));

                                // A municipality code that is empty or whitespace after trimming
                                // is written as NULL rather than as an empty string. For example,
                                // "   " becomes NULL, while " 123 " is stored as "123".
                                if (nota.CodMunicipioPrestServ.Trim().Equals(""))
                                {
                                    cmd.Parameters.Add(new SqlParameter("@CodMunicPrestServ", DBNull.Value));
                                }
                                else
                                {
                                    cmd.Parameters.Add(new SqlParameter("@CodMunicPrestServ", nota.CodMunicipioPrestServ.Trim()));
                                }

                                cmd.Parameters.Add(new SqlParameter("@SubstitutoTributario", nota.SubstitutoTributario.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@ProtocoloNFE", nota.ProtocoloNFe.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@ChaveNFE", nota.ChaveNFE.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@FlagIntegracao", nota.FlagIntegracao.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@NFEFinalidade", nota.NFeFinalidade.Trim()));
                                // NFeFormaEmissao is bound without Trim, unlike the neighbouring
                                // NFe fields. Whatever value it holds is passed through unchanged.
                                cmd.Parameters.Add(new SqlParameter("@NFEFormaEmissao", nota.NFeFormaEmissao));
                                cmd.Parameters.Add(new SqlParameter("@NFEResultado", nota.NFeResultado.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@NFEMotivo", nota.NFeMotivo.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@ContigenciaDataHora", nota.ContigenciaDataHora));
                                cmd.Parameters.Add(new SqlParameter("@ContigenciaJustificativa", nota.ContingenciaJustificativa.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@DespesaComercial", nota.DespesaComercial));
                                cmd.Parameters.Add(new SqlParameter("@ImpostoPresumido", nota.ImpostoPresumido));
                                cmd.Parameters.Add(new SqlParameter("@StatusMotivo", nota.StatusMotivo.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@CCusto", nota.CodCCusto.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@Motivo", nota.Motivo.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@Presencial", nota.Presencial.Trim()));

                                // The same empty-to-NULL rule as the municipality code: a blank
                                // NumeroDE stores NULL, otherwise the trimmed text.
                                if (nota.NumeroDE.Trim().Equals(""))
                                {
                                    cmd.Parameters.Add(new SqlParameter("@NumeroDE", DBNull.Value));
                                }
                                else
                                {
                                    cmd.Parameters.Add(new SqlParameter("@NumeroDE", nota.NumeroDE.Trim()));
                                }

                                cmd.Parameters.Add(new SqlParameter("@Qualidade", nota.Qualidade));
                                cmd.Parameters.Add(new SqlParameter("@ComissaoBase", nota.ComissaoBase));

                                cmd.Parameters.Add(new SqlParameter("@CodTextoLivroFiscal", nota.CodTextoLivroFiscal.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@TextoLivroFiscal", nota.TextoLivroFiscal.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@CodTextoInfFisco", nota.CodTextoFiscal.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@TextoFiscal", nota.TextoFiscal.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@Observacao", nota.Observacao.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@CodNaturezaOperacao", nota.CodNaturezaOperacao.Trim()));
                                cmd.Parameters.Add(new SqlParameter("@NomeNaturezaOperacao", nota.NomeNaturezaOperacao.Trim()));
                                // The order id is converted by the shared Util.GetDBNull helper
                                // rather than bound directly. Its NULL handling lives in that
                                // helper.
                                cmd.Parameters.Add(new SqlParameter("@Pedido", Modelo._Util.Util.GetDBNull(nota.IdPedido)));

                                // The affected-row count is not inspected. A Seq with no matching
                                // MV row updates nothing, and the method carries on to the child
                                // tables.
                                cmd.ExecuteNonQuery();

                                // Carrier data is replaced rather than updated. Every
                                // MVTransportadoras row for the note is deleted, then exactly one
                                // row is inserted from nota.Transportadora. A note ends up with a
                                // single carrier row after this step even if it had several
                                // before.
                                try
                                {
                                    comando = "";
                                    comando += " delete from MVTransportadoras where SeqNota = @SeqNota ";

                                    cmd.CommandText = comando;
                                    cmd.Parameters.Clear();
                                    cmd.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));

                                    cmd.CommandText = comando;
                                    // The delete and the later insert run in the same transaction.
                                    // A failed insert therefore rolls back the delete as well, and
                                    // the old carrier row stays.
                                    cmd.ExecuteNonQuery();

                                    comando = "";
                                    comando += " insert into MVTransportadoras ( ";
                                    comando += " SeqNota,  ";
                                    comando += " Codigo,  ";
                                    comando += " Nome,  ";
                                    comando += " Placa, ";
                                    comando += " Endereco, ";
                                    comando += " Municipio, ";
                                    comando += " Estado, ";
                                    comando += " Pais, ";
                                    comando += " Via, ";
                                    comando += " Tipo, ";
                                    comando += " PesoLiquido, ";
                                    comando += " PesoBruto, ";
                                    comando += " Cubagem, ";
                                    comando += " Conhecimento, ";
                                    comando += " CNPJ, ";
                                    comando += " Inscricao, ";
                                    comando += " Volumes, ";
                                    comando += " DataPrevEntrega, ";
                                    comando += " MarcaVolume, ";
                                    comando += " EspecieVolume, ";
                                    comando += " NumeracaoVolume ";
                                    comando += " ) values ( ";
                                    comando += " @SeqNota, ";
                                    comando += " @Codigo, ";
                                    comando += " @Nome, ";
                                    comando += " @Placa, ";
                                    comando += " @Endereco, ";
                                    comando += " @Municipio, ";
                                    comando += " @Estado, ";
                                    comando += " @Pais, ";
                                    comando += " @Via, ";
                                    comando += " @Tipo, ";
                                    comando += " @PesoLiquido, ";
                                    comando += " @PesoBruto, ";
                                    comando += " @Cubagem, ";
                                    comando += " @Conhecimento, ";
                                    comando += " @CNPJ, ";
                                    comando += " @Inscricao, ";
                                    comando += " @Volumes, ";
                                    comando += " @DataPrevEntrega, ";
                                    comando += " @MarcaVolume, ";
                                    comando += " @EspecieVolume, ";
                                    comando += " @NumeracaoVolume ";
                                    comando += " ) ";

                                    cmd.CommandText = comando;
                                    cmd.Parameters.Clear();
                                    cmd.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                                    // Carrier values are bound without Trim. Transportadora and
                                    // its Variante must be non-null, or the insert fails with a
                                    // null reference and the whole edit is rolled back.
                                    cmd.Parameters.Add(new SqlParameter("@Codigo", nota.Transportadora.Codigo));
                                    cmd.Parameters.Add(new SqlParameter("@Nome", nota.Transportadora.Nome));
                                    cmd.Parameters.Add(new SqlParameter("@Placa", nota.Transportadora.Placa));
                                    cmd.Parameters.Add(new SqlParameter("@Endereco", nota.Transportadora.Variante.Logradouro));
                                    cmd.Parameters.Add(new SqlParameter("@Municipio", nota.Transportadora.Variante.CodigoMunicipio));
                                    cmd.Parameters.Add(new SqlParameter("@Estado", nota.Transportadora.Variante.Estado));
                                    cmd.Parameters.Add(new SqlParameter("@Pais", nota.Transportadora.Variante.Pais));
                                    cmd.Parameters.Add(new SqlParameter("@Via", nota.Transportadora.Via));
                                    cmd.Parameters.Add(new SqlParameter("@Tipo", nota.Transportadora.TipoFrete));
                                    cmd.Parameters.Add(new SqlParameter("@PesoLiquido", nota.Transportadora.PesoLiquido));
                                    cmd.Parameters.Add(new SqlParameter("@PesoBruto", nota.Transportadora.PesoBruto));
                                    cmd.Parameters.Add(new SqlParameter("@Cubagem", nota.Transportadora.Cubagem));
                                    cmd.Parameters.Add(new SqlParameter("@Conhecimento", nota.Transportadora.Conhecimento));
                                    cmd.Parameters.Add(new SqlParameter("@CNPJ", nota.Transportadora.CNPJ));
                                    cmd.Parameters.Add(new SqlParameter("@Inscricao", nota.Transportadora.InscEst));
                                    cmd.Parameters.Add(new SqlParameter("@Volumes", nota.Transportadora.Volumes));
                                    // DataPrevEntrega is bound as is, with no 1900-to-NULL
                                    // substitution like the one applied to DataEntSai.
                                    cmd.Parameters.Add(new SqlParameter("@DataPrevEntrega", nota.Transportadora.DataPrevEntrega));
                                    cmd.Parameters.Add(new SqlParameter("@MarcaVolume", nota.Transportadora.MarcaVolume));
                                    cmd.Parameters.Add(new SqlParameter("@EspecieVolume", nota.Transportadora.EspecieVolume));
                                    cmd.Parameters.Add(new SqlParameter("@NumeracaoVolume", nota.Transportadora.NumeracaoVolume));

                                    cmd.ExecuteNonQuery();

                                }
                                catch (Exception er)
                                {
                                    // Only the inner message text is carried into the new
                                    // exception, with a carrier-specific prefix. The header catch
                                    // below then wraps it again.
                                    throw new Exception("MVDAL - Falha na gravação de alteração de transportadora de nota \n" + er.Message);
                                }

                                try
                                {
                                    comando = "";
                                    // Referenced notes follow the same replace pattern: all
                                    // existing links for this note are deleted first. The list is
                                    // then written back one row per entry.
                                    comando += " delete from MVReferenciadas where SeqNota = @SeqNota ";

                                    cmd.CommandText = comando;
                                    cmd.Parameters.Clear();
                                    cmd.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));

                                    cmd.CommandText = comando;
                                    cmd.ExecuteNonQuery();

                                    // One insert runs per element, in list order. An empty list
                                    // leaves the note with no referenced rows. A value that
                                    // appears twice is inserted twice, unless a table constraint
                                    // rejects it, in which case the whole edit rolls back.
                                    foreach (int nr in nota.NotasReferenciadas)
                                    {
                                        comando = "";
                                        comando += " insert into MVReferenciadas ( ";
                                        comando += " SeqNota,  ";
                                        comando += " SeqNotaReferenciada  ";
                                        comando += " ) values ( ";
                                        comando += " @SeqNota, ";
                                        comando += " @NotaReferenciada ";
                                        comando += " ) ";

                                        cmd.CommandText = comando;
                                        cmd.Parameters.Clear();
                                        cmd.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                                        cmd.Parameters.Add(new SqlParameter("@NotaReferenciada", nr));

                                        cmd.ExecuteNonQuery();
                                    }

                                }
                                catch (Exception er)
                                {
                                    // Any failure in the delete or in any insert of this loop is
                                    // reported with the referenced-note prefix. It then propagates
                                    // to the header catch.
                                    throw new Exception("MVDAL - Falha na gravação de atualização de nota referenciada. \n" + er.Message);
                                }

                                // The && short-circuits, so Itens[0] is read only when FlagEmissao
                                // is exactly "P". In that case the note must have at least one
                                // item with a non-null CFOP, or indexing or the property access
                                // throws and the edit is rolled back.
                                if (nota.FlagEmissao == "P" && nota.Itens[0].CFOP.Codigo.StartsWith("3"))
                                {
                                    try
                                    {
                                        // The MVDI row is updated in place by SeqNota, not deleted
                                        // and reinserted. If no MVDI row exists for this note, the
                                        // statement affects zero rows and no DI data is created by
                                        // this method.
                                        comando = " update MVDI set ";
                                        comando += " NumeroDI = @NumeroDI,";
                                        comando += " TipoDI = @TipoDI,";
                                        comando += " DataDI = @DataDI,";
                                        comando += " LocalDesembaraco = @LocalDesembaraco,";
                                        comando += " UFDesembaraco = @UFDesembaraco,";
                                        comando += " DataDesembaracao = @DataDesembaracao,";
                                        comando += " CodigoExportador = @CodigoExportador,";
                                        comando += " ValorServico = @ValorServico,";
                                        comando += " ValorBasePIS = @ValorBasePIS,";
                                        comando += " ValorPIS = @ValorPIS,";
                                        comando += " DataPagPIS = @DataPagPIS,";
                                        comando += " ValorBaseCOFINS = @ValorBaseCOFINS,";
                                        comando += " ValorCOFINS = @ValorCOFINS,";
                                        comando += " DataPagCOFINS = @DataPagCOFINS,";
                                        comando += " LocalExecucaoServico = @LocalExecucaoServico,";
                                        comando += " Drawback = @Drawback,";
                                        comando += " Carimbo = @Carimbo,";
                                        comando += " RegimeEspecial = @RegimeEspecial,";
                                        comando += " ViaTransp = @ViaTransp,";
                                        comando += " ValorAFRMM = @ValorAFRMM,";
                                        comando += " FormaIntermediacao = @FormaIntermediacao,";
                                        comando += " CNPJAdquirente = @CNPJAdquirente,";
                                        comando += " UFAdquirente = @UFAdquirente ";
                                        comando += " where SeqNota = @SeqNota ";

                                        cmd.CommandText = comando;
                                        cmd.Parameters.Clear();
                                        // The DI object and each string field that is trimmed must
                                        // be non-null. Numeric and date fields are bound as they
                                        // are.
                                        cmd.Parameters.Add(new SqlParameter("@NumeroDI", nota.DI.NumeroDI));
                                        cmd.Parameters.Add(new SqlParameter("@TipoDI", nota.DI.TipoDI.Trim()));
                                        cmd.Parameters.Add(new SqlParameter("@DataDI", nota.DI.DataDI));
                                        cmd.Parameters.Add(new SqlParameter("@LocalDesembaraco", nota.DI.LocalDesembaraco.Trim()));
                                        cmd.Parameters.Add(new SqlParameter("@UFDesembaraco", nota.DI.UfDesembaraco.Trim()));
                                        cmd.Parameters.Add(new SqlParameter("@DataDesembaracao", nota.DI.DataDesembaraco));
                                        cmd.Parameters.Add(new SqlParameter("@CodigoExportador", nota.DI.CodigoExportador.Trim()));
                                        cmd.Parameters.Add(new SqlParameter("@ValorServico", nota.DI.ValorServico));
                                        cmd.Parameters.Add(new SqlParameter("@ValorBasePIS", nota.DI.ValorBasePis));
                                        cmd.Parameters.Add(new SqlParameter("@ValorPIS", nota.DI.ValorPis));
                                        cmd.Parameters.Add(new SqlParameter("@DataPagPIS", nota.DI.DataPagPis));
                                        cmd.Parameters.Add(new SqlParameter("@ValorBaseCOFINS", nota.DI.ValorBaseCofins));
                                        cmd.Parameters.Add(new SqlParameter("@ValorCOFINS", nota.DI.ValorCofins));
                                        cmd.Parameters.Add(new SqlParameter("@DataPagCOFINS", nota.DI.DataPagCofins));
                                        cmd.Parameters.Add(new SqlParameter("@LocalExecucaoServico", nota.DI.LocalExecucaoServico));
                                        cmd.Parameters.Add(new SqlParameter("@Drawback", nota.DI.DrawBack.Trim()));
                                        cmd.Parameters.Add(new SqlParameter("@Carimbo", nota.DI.Carimbo.Trim()));
                                        cmd.Parameters.Add(new SqlParameter("@RegimeEspecial", nota.DI.RegimeEspecial.Trim()));
                                        cmd.Parameters.Add(new SqlParameter("@ViaTransp", nota.DI.ViaTransp.Trim()));
                                        cmd.Parameters.Add(new SqlParameter("@ValorAFRMM", nota.DI.ValorAFRMM));
                                        cmd.Parameters.Add(new SqlParameter("@FormaIntermediacao", nota.DI.FormaIntermediacao.Trim()));
                                        cmd.Parameters.Add(new SqlParameter("@CNPJAdquirente", nota.DI.CnpjAdquirente.Trim()));
                                        cmd.Parameters.Add(new SqlParameter("@UFAdquirente", nota.DI.UfAdquirente.Trim()));
                                        cmd.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));

                                        cmd.ExecuteNonQuery();
                                    }
                                    catch (Exception er)
                                    {
                                        // This catch reuses the comando variable to build a suffix
                                        // holding the note number. For example, note 123 produces
                                        // "\nNumero 123" appended to the DI failure message.
                                        comando = "";
                                        comando += "\nNumero " + nota.Numero.ToString();

                                        throw new Exception("MVDAL - Falha na alteração de DI de nota \n" + er.Message + comando);
                                    }

                                    comando = "";
                                    // Unlike the MVDI update above, this delete of the addition
                                    // rows has no catch of its own. A failure here surfaces
                                    // directly through the header catch.
                                    comando += " delete from MVDIAdicao where SeqNota = @SeqNota ";

                                    cmd.CommandText = comando;
                                    cmd.Parameters.Clear();
                                    cmd.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));

                                    cmd.CommandText = comando;
                                    cmd.ExecuteNonQuery();

                                    // IncluirDIAdicao receives the same command, so its statements
                                    // run inside this transaction. It starts right after the
                                    // delete, with the command still holding this statement's text
                                    // and parameters.
                                    IncluirDIAdicao(nota, cmd);
                                }

                                // Every item of the note is updated individually, matched on its
                                // own Seq. Items whose Seq matches no MVItens row are skipped
                                // silently because the row count is not checked.
                                foreach (MVItem it in nota.Itens)
                                {
                                    try
                                    {
                                        // Only CFOP and Vendedor are changed on each item. Other
                                        // item columns keep their stored values.
                                        comando = "update MVItens set ";
                                        comando += " CFOP = @Cfop,  ";
                                        comando += " Vendedor = @Vendedor ";
                                        comando += "where Seq = @Seq ";

                                        cmd.CommandText = comando;
                                        cmd.Parameters.Clear();
                                        cmd.Parameters.Add(new SqlParameter("@Seq", it.Seq));
                                        cmd.Parameters.Add(new SqlParameter("@Cfop", it.CFOP.Codigo));
                                        // The seller written to each item comes from the note's
                                        // Vendedor, not from the item. All items of the note
                                        // therefore end up with the same seller.
                                        cmd.Parameters.Add(new SqlParameter("@Vendedor", nota.Vendedor.Codigo));

                                        cmd.ExecuteNonQuery();
                                    }
                                    catch (Exception er)
                                    {
                                        // The first item that fails stops the loop. Earlier item
                                        // updates are undone by the transaction rollback, not
                                        // kept.
                                        throw new Exception("MVDAL - Falha na gravação de alteração de CFOP dos itens da nota \n" + er.Message);
                                    }
                                }

                                try
                                {
                                    // The delivery address is updated in MVCliFor by SeqNota. If
                                    // no row exists for the note, nothing is written and no error
                                    // is raised.
                                    comando = "update MVCliFor set ";
                                    comando += " Vendedor = @Vendedor,  ";
                                    comando += " Logradouro = @Logradouro,  ";
                                    comando += " Numero = @Numero,  ";
                                    comando += " Complemento = @Complemento,  ";
                                    comando += " Bairro = @Bairro,  ";
                                    comando += " Cidade = @Cidade,  ";
                                    comando += " CEP = @CEP,  ";
                                    comando += " Estado = @Estado,  ";
                                    comando += " PontoReferencia = @PontoReferencia,  ";
                                    comando += " Distrito = @Distrito,  ";
                                    comando += " CodigoMunicipio = @CodigoMunicipio,  ";
                                    comando += " HorarioEntrega = @HorarioEntrega,  ";
                                    comando += " Rota = @Rota  ";
                                    comando += "where SeqNota = @SeqNota ";

                                    cmd.CommandText = comando;
                                    cmd.Parameters.Clear();
                                    cmd.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                                    cmd.Parameters.Add(new SqlParameter("@Vendedor", nota.Vendedor.Codigo));
                                    cmd.Parameters.Add(new SqlParameter("@Logradouro", nota.EnderecoEntrega.Logradouro));
                                    cmd.Parameters.Add(new SqlParameter("@Numero", nota.EnderecoEntrega.Numero));
                                    cmd.Parameters.Add(new SqlParameter("@Complemento", nota.EnderecoEntrega.Complemento));
                                    cmd.Parameters.Add(new SqlParameter("@Bairro", nota.EnderecoEntrega.Bairro));
                                    cmd.Parameters.Add(new SqlParameter("@Cidade", nota.EnderecoEntrega.Cidade));
                                    cmd.Parameters.Add(new SqlParameter("@CEP", nota.EnderecoEntrega.CEP));
                                    cmd.Parameters.Add(new SqlParameter("@Estado", nota.EnderecoEntrega.Estado));
                                    cmd.Parameters.Add(new SqlParameter("@PontoReferencia", nota.EnderecoEntrega.PontoReferencia));
                                    cmd.Parameters.Add(new SqlParameter("@Distrito", nota.EnderecoEntrega.Distrito));
                                    cmd.Parameters.Add(new SqlParameter("@CodigoMunicipio", nota.EnderecoEntrega.CodigoMunicipio));
                                    cmd.Parameters.Add(new SqlParameter("@HorarioEntrega", nota.EnderecoEntrega.HorarioEntrega));
                                    // Rota must be non-null because its Id is read directly.
                                    // EnderecoEntrega itself must also be non-null. The address
                                    // strings are bound without Trim.
                                    cmd.Parameters.Add(new SqlParameter("@Rota", nota.EnderecoEntrega.Rota.Id));

                                    cmd.ExecuteNonQuery();
                                }
                                catch (Exception er)
                                {
                                    throw new Exception("MVDAL - Falha na gravação de alteração de Enedereço de Entrega da nota \n" + er.Message);
                                }

                                // GravarServico runs last on the same command and transaction. An
                                // exception from it is caught by the header catch and rolls back
                                // everything written above.
                                GravarServico(nota, cmd);
                            }
                            catch (Exception er)
                            {
                                // This catch collects the note's numeric fields into a diagnostic
                                // suffix. Because they were truncated in place earlier, the dump
                                // shows the truncated values. The decimals are formatted with the
                                // current culture's ToString.
                                comando = "";
                                comando += "\nNumero " + nota.Numero.ToString();
                                comando += "\nValor " + nota.Valor.ToString();
                                comando += "\nMercadoria " + nota.VrMercadoria.ToString();
                                comando += "\nServiço " + nota.VrServico.ToString();
                                comando += "\nComissão " + nota.Comissao.ToString();
                                comando += "\nPerc Comissão " + nota.ComissaoPerc.ToString();
                                comando += "\nBase Comissão " + nota.ComissaoBase.ToString();
                                comando += "\nDesconto " + nota.Desconto.ToString();
                                comando += "\nDeduções " + nota.VrDeducoes.ToString();
                                comando += "\nDesp Dentro " + nota.VrDespesaDentro.ToString();
                                comando += "\nDesp Fora " + nota.VrDespesaFora.ToString();
                                comando += "\nRazão " + nota.Razao.ToString();
                                comando += "\nDesp Comercial " + nota.DespesaComercial.ToString();
                                comando += "\nImp Presumido " + nota.ImpostoPresumido.ToString();
                                comando += "\nQualidade " + nota.Qualidade.ToString();

                                // As with the inner catches, only er.Message is kept. The original
                                // exception type and stack trace are not attached to the new
                                // exception.
                                throw new Exception("MVDAL - Falha na alteração de cabeçalho de nota \n" + er.Message + comando);
                            }

                            // Reached only when the whole try block completed without throwing,
                            // since every catch above rethrows. With ret never changed, the commit
                            // always runs on that path.
                            if (ret == "")
                            {
                                // Commit makes all header, carrier, reference, DI, item, address
                                // and service changes visible together. Nothing before this point
                                // is permanent.
                                tran.Commit();

                                // The log entry is written after the commit and outside this
                                // transaction, since LoggDAL.Incluir is not given the connection.
                                // If logging throws, the outer catch still reports a failed edit
                                // even though the note changes are already saved. The log key
                                // joins Fato, Filial, Serie and Numero with spaces; for example,
                                // "E", "01", "1" and 123 give "E 01 1 123".
                                LoggDAL.Incluir("MV", nota.Fato.Trim() + " " + nota.Filial.Codigo.Trim() + " " + nota.Serie.Codigo.Trim() + " " + nota.Numero.ToString(), "ALTE", nota.Seq.ToString());
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Every exception from this method reaches the caller as a plain Exception
                    // carrying this prefix followed by the nested messages. Callers cannot tell
                    // failure kinds apart by exception type.
                    throw new Exception("MVDAL - Falha na alteração de nota. \n" + ex.Message);
                }
            }

            // Returns the unchanged empty string after a successful commit and log. Any failure
            // leaves the method by throwing, never through this return.
            return ret;
        }
    }
}
