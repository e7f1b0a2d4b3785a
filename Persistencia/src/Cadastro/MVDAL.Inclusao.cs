/*
 * Saves one invoice movement (an MV object) and all of its dependent rows through a single
 * caller-supplied SqlCommand, and returns the text messages collected from the financial, product
 * and order updates. The header goes in first, and its identity value becomes nota.Seq, which
 * every later insert binds as its key. Each item's own identity then keys that item's lot, tax and
 * serial rows. The sections run in a fixed order, several of them only for particular Fato codes,
 * and each wraps a failure in a new Exception whose message names the section. After the inserts,
 * the product, customer, order and WMS updates run unless the origin check returns early, and then
 * the item cost columns are rewritten from the in-memory items.
 */
using System;

using Modelo;
using Modelo.Cadastro;
using Modelo.Financeiro;
using Microsoft.Data.SqlClient;

namespace Persistencia.Cadastro
{
    public partial class MVDAL
    {
        /// <summary>
        /// Inclui o movimento de nota fiscal no banco de dados
        /// </summary>
        /// <param name="nota">Nota Fiscal a ser incluida</param>
        /// <param name="command">Variavel de conexao com o banco de dados</param>
        public static string Incluir(MV nota, SqlCommand command)
        {
            #region Inicialização
            // msgRetorno gathers the strings returned by ContaDAL.Incluir, ProdutoDAL.Atualizar
            // and PedidoDAL.Atualizar, in the order those calls run. It is returned on both the
            // early exit and the normal exit, and it stays empty when none of those calls runs or
            // each returns an empty string.
            string msgRetorno = "";
            // query is reused by every statement in the method, and the header catch also uses it
            // as scratch text for the error details, so each section resets or reassigns it before
            // building its own SQL.
            string query = "";
            // nseq counts the items as the item loop visits them. It supplies missing item numbers
            // and tags the item, lot, tax and serial error messages with the position of the item
            // being written.
            int nseq = 0;
            #endregion

            #region Capa do documento de faturamento

            // Everything up to the header insert shares this try. A failure in CalculoRazao, in
            // GetProximoNumero, from a null string reaching Trim, or in the insert itself all
            // surface with the same header message.
            try
            {
                // CalculoRazao runs before the truncation block, so whatever value it leaves in
                // nota.Razao is then cut to eight decimal places instead of being stored at full
                // precision.
                CalculoRazao(nota);

                // Money fields are cut, not rounded, to two decimals: the value is scaled up,
                // truncated toward zero and scaled back. For example, 12.349 becomes 1234.9, then
                // 1234, then 12.34, and -12.349 becomes -12.34. The truncated values are written
                // back onto nota, so the caller sees them as well.
                nota.Valor = decimal.Truncate(nota.Valor * 100) / 100;
                nota.VrMercadoria = decimal.Truncate(nota.VrMercadoria * 100) / 100;
                nota.VrServico = decimal.Truncate(nota.VrServico * 100) / 100;

                nota.Comissao = decimal.Truncate(nota.Comissao * 100) / 100;
                // The commission percentage keeps eight decimals instead of two. For example,
                // 1.123456789 times 100000000 is 112345678.9, which truncates to 112345678 and
                // gives 1.12345678.
                nota.ComissaoPerc = decimal.Truncate(nota.ComissaoPerc * 100000000) / 100000000;
                nota.ComissaoBase = decimal.Truncate(nota.ComissaoBase * 100) / 100;

                nota.Desconto = decimal.Truncate(nota.Desconto * 100) / 100;

                nota.VrDeducoes = decimal.Truncate(nota.VrDeducoes * 100) / 100;

                nota.VrDespesaDentro = decimal.Truncate(nota.VrDespesaDentro * 100) / 100;
                nota.VrDespesaFora = decimal.Truncate(nota.VrDespesaFora * 100) / 100;

                // Razao keeps eight decimals, as ComissaoPerc does, so 0.123456789 is stored as
                // 0.12345678.
                nota.Razao = decimal.Truncate(nota.Razao * 100000000) / 100000000;
                nota.DespesaComercial = decimal.Truncate(nota.DespesaComercial * 100) / 100;

                nota.ImpostoPresumido = decimal.Truncate(nota.ImpostoPresumido * 100) / 100;
                // Qualidade keeps four decimals: 98.76543 becomes 987654.3, which truncates to
                // 987654 and gives 98.7654.
                nota.Qualidade = decimal.Truncate(nota.Qualidade * 10000) / 10000;

                nota.IPI = decimal.Truncate(nota.IPI * 100) / 100;
                nota.ICMS = decimal.Truncate(nota.ICMS * 100) / 100;
                nota.ST = decimal.Truncate(nota.ST * 100) / 100;
                nota.ISS = decimal.Truncate(nota.ISS * 100) / 100;

                // The operation's nature code and name are copied onto the note so the header row
                // stores them directly. nota.Operacao must be non-null here, and both copied
                // strings are trimmed again when bound.
                nota.CodNaturezaOperacao = nota.Operacao.NaturezaOperacao;
                nota.NomeNaturezaOperacao = nota.Operacao.Nome;

                // For these four Fato codes the entry/exit date is forced to the issue date,
                // replacing any value the caller set. For every other code, DataEntSai is written
                // as given, through GetDBNull.
                if(nota.Fato == "EIN" || nota.Fato == "SIN" || nota.Fato == "STF" || nota.Fato == "ETF")
                {
                    nota.DataEntSai = nota.DataEmissao;
                }

                // A zero Numero makes GetProximoNumero run on the same command before the insert.
                // Any number it places on nota.Numero is therefore the one bound to @Numero, and
                // later the one copied into the service RPS number.
                if (nota.Numero == 0)
                {
                    GetProximoNumero(nota, command);
                }

                #region Inserção da nota

                // The column list and the VALUES list are matched by position, so a column added
                // or moved in one list must be added or moved at the same place in the other;
                // otherwise every following value lands in the wrong column.
                query = query + " insert into MV ( ";
                query = query + "  Fato,   ";
                query = query + "  Filial,   ";
                query = query + "  Serie,   ";
                query = query + "  Subserie,   ";
                query = query + "  Numero,   ";
                query = query + "  Operacao,   ";
                query = query + "  DataEmissao,   ";
                query = query + "  DataEntSai,  ";
                query = query + "  DataCompetencia,  ";
                query = query + "  DataDigitacao,   ";
                query = query + "  Status,   ";
                query = query + "  CPG,   ";
                query = query + "  Valor,   ";
                query = query + "  VrMercadoria,   ";
                query = query + "  VrServico,   ";
                query = query + "  Destinacao,   ";
                query = query + "  TipoNota,   ";
                query = query + "  CiFob,   ";
                query = query + "  ComissaoVr,   ";
                query = query + "  ComissaoPerc,   ";
                query = query + "  FlagEmissao,   ";
                query = query + "  Desconto,   ";
                query = query + "  Deducoes,   ";
                query = query + "  DespesaDentro,   ";
                query = query + "  DespesaFora,   ";
                query = query + "  Razao,   ";
                query = query + "  Tic,   ";
                query = query + "  Natureza,   ";
                query = query + "  EspecieNota,   ";
                query = query + "  CodMunicPrestServ,   ";
                query = query + "  SubstitutoTributario,   ";
                query = query + "  ProtocoloNFE,   ";
                query = query + "  ChaveNFE,   ";
                query = query + "  FlagIntegracao,   ";
                query = query + "  NFEFinalidade,   ";
                query = query + "  NFEFormaEmissao,   ";
                query = query + "  NFEResultado,   ";
                query = query + "  NFEMotivo,   ";
                query = query + "  ContigenciaDataHora,   ";
                query = query + "  ContigenciaJustificativa,   ";
                query = query + "  DespesaComercial,   ";
                query = query + "  ImpostoPresumido,   ";
                query = query + "  StatusMotivo,   ";
                query = query + "  CCusto,   ";
                query = query + "  Motivo,   ";
                query = query + "  Presencial,   ";
                query = query + "  NumeroDE,   ";
                query = query + "  Qualidade,   ";
                query = query + "  ComissaoBase, ";
                // HoraEmissao has no parameter. Its value is taken from getdate() on the database
                // server at insert time, not from any time held on nota.
                query = query + "  HoraEmissao, ";
                query = query + "  CodTextoLivroFiscal,   ";
                query = query + "  TextoLivroFiscal,   ";
                query = query + "  CodTextoInfFisco,   ";
                query = query + "  TextoFiscal,   ";
                query = query + "  Observacao,   ";
               
                query = query + "  CodNaturezaOperacao,   ";
                query = query + "  NomeNaturezaOperacao,  ";
                query = query + "  Usuario,  ";
                query = query + "  Pedido  ";
                query = query + " ) Values ( ";
                query = query + "  @Fato, ";
                query = query + "  @Filial,   ";
                query = query + "  @Serie,   ";
                query = query + "  @Subserie,   ";
                query = query + "  @Numero,   ";
                query = query + "  @Operacao,   ";
                query = query + "  @DataEmissao,   ";
                query = query + "  @DataEntSai,   ";
                query = query + "  @DataCompetencia,   ";
                query = query + "  @DataDigitacao,   ";
                query = query + "  @Status,   ";
                query = query + "  @CPG,   ";
                query = query + "  @Valor,   ";
                query = query + "  @VrMercadoria,   ";
                query = query + "  @VrServico,   ";
                query = query + "  @Destinacao,   ";
                query = query + "  @TipoNota,   ";
                query = query + "  @CiFob,   ";
                query = query + "  @ComissaoVr,   ";
                query = query + "  @ComissaoPerc,   ";
                query = query + "  @FlagEmissao,   ";
                query = query + "  @Desconto,   ";
                query = query + "  @Deducoes,   ";
                query = query + "  @DespesaDentro,   ";
                query = query + "  @DespesaFora,   ";
                query = query + "  @Razao,   ";
                query = query + "  @Tic,   ";
                query = query + "  @Natureza,   ";
                query = query + "  @EspecieNota,   ";
                query = query + "  @CodMunicPrestServ,   ";
                query = query + "  @SubstitutoTributario,   ";
                query = query + "  @ProtocoloNFE,   ";
                query = query + "  @ChaveNFE,   ";
                query = query + "  @FlagIntegracao,   ";
                query = query + "  @NFEFinalidade,   ";
                query = query + "  @NFEFormaEmissao,   ";
                query = query + "  @NFEResultado,   ";
                query = query + "  @NFEMotivo,   ";
                query = query + "  @ContigenciaDataHora,   ";
                query = query + "  @ContigenciaJustificativa,   ";
                query = query + "  @DespesaComercial,   ";
                query = query + "  @ImpostoPresumido,   ";
                query = query + "  @StatusMotivo,   ";
                query = query + "  @CCusto,   ";
                query = query + "  @Motivo,   ";
                query = query + "  @Presencial,   ";
                query = query + "  @NumeroDE,   ";
                query = query + "  @Qualidade,   ";
                query = query + "  @ComissaoBase, ";
                // This getdate() sits at the position of HoraEmissao in the column list, and it is
                // the only header value that does not come from a parameter.
                query = query + "  getdate(), ";
                query = query + "  @CodTextoLivroFiscal,   ";
                query = query + "  @TextoLivroFiscal,   ";
                query = query + "  @CodTextoInfFisco,   ";
                query = query + "  @TextoFiscal,   ";
                query = query + "  @Observacao,   ";
                query = query + "  @CodNaturezaOperacao,   ";
                query = query + "  @NomeNaturezaOperacao,  ";
                query = query + "  @Usuario,  ";
                query = query + "  @Pedido  ";
                query = query + ")";


                // Seq is the key that every child row below refers to. It is read in the same
                // batch as the insert, so Scope_Identity sees this insert and no other.
                command.CommandText = query + " select Scope_Identity(); ";
                // The same command object is reused for every statement in the method, so its
                // parameters are cleared first; otherwise names bound for the previous statement
                // would still be present alongside the new ones.
                command.Parameters.Clear();
                // Each string field is trimmed before binding, which requires it to be non-null. A
                // null string throws here, before the insert runs, and is reported through the
                // header catch.
                command.Parameters.Add(new SqlParameter("@Fato", nota.Fato.Trim()));
                command.Parameters.Add(new SqlParameter("@Filial", nota.Filial.Codigo.Trim()));
                command.Parameters.Add(new SqlParameter("@Serie", nota.Serie.Codigo.Trim()));
                command.Parameters.Add(new SqlParameter("@Subserie", nota.SubSerie.Trim()));
                command.Parameters.Add(new SqlParameter("@Numero", nota.Numero));
                command.Parameters.Add(new SqlParameter("@Operacao", nota.Operacao.Id.Trim()));
                command.Parameters.Add(new SqlParameter("@DataEmissao", nota.DataEmissao));
                // Of the header dates, only DataEntSai goes through GetDBNull. DataEmissao,
                // DataCompetencia, DataDigitacao and ContigenciaDataHora are bound directly.
                command.Parameters.Add(new SqlParameter("@DataEntSai", Modelo._Util.Util.GetDBNull(nota.DataEntSai)));
                command.Parameters.Add(new SqlParameter("@DataCompetencia", nota.DataCompetencia));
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
                command.Parameters.Add(new SqlParameter("@EspecieNota", nota.EspecieNota.Trim()));
                // CodMunicipioPrestServ is trimmed before GetDBNull receives it, so the helper
                // sees the trimmed text, and the property itself must still be non-null for Trim
                // to run. NumeroDE below follows the same pattern.
                command.Parameters.Add(new SqlParameter("@CodMunicPrestServ", Modelo._Util.Util.GetDBNull<string>(nota.CodMunicipioPrestServ.Trim())));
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
                command.Parameters.Add(new SqlParameter("@NumeroDE", Modelo._Util.Util.GetDBNull<string>(nota.NumeroDE.Trim())));
                command.Parameters.Add(new SqlParameter("@Qualidade", nota.Qualidade));
                command.Parameters.Add(new SqlParameter("@ComissaoBase", nota.ComissaoBase));
                command.Parameters.Add(new SqlParameter("@CodNaturezaOperacao", nota.CodNaturezaOperacao.Trim()));
                command.Parameters.Add(new SqlParameter("@NomeNaturezaOperacao", nota.NomeNaturezaOperacao.Trim()));
                // The user column comes from the shared Comum.CodUsuario value rather than from
                // the note, whereas the financial titles created further down take
                // nota.CodUsuario.
                command.Parameters.Add(new SqlParameter("@Usuario", Modelo.Cadastro.Comum.CodUsuario.Trim()));
                // IdPedido goes through the int overload of GetDBNull, the same helper used later
                // for the item's order-line reference and for the internal sequence references.
                command.Parameters.Add(new SqlParameter("@Pedido", Modelo._Util.Util.GetDBNull<int>(nota.IdPedido)));
                // ExecuteScalar returns the first column of the first result row, which is the
                // Scope_Identity value selected after the insert. That value arrives as a decimal,
                // and Convert.ToInt32 turns it into nota.Seq. Every later section binds nota.Seq,
                // so none of them may run before this assignment.
                nota.Seq = Convert.ToInt32(command.ExecuteScalar());

                #endregion
            }
            catch (Exception ex)
            {
                #region Tratamento da exceção

                // The catch reuses query to build a short report of the note's number and three
                // totals, which is appended after the caught message. These values already reflect
                // the truncation above if the failure came after it. Only ex.Message is carried
                // into the new exception, not the caught exception object or its stack trace.
                query = "";
                query = query + "\nNumero " + nota.Numero.ToString();
                query = query + "\nValor " + nota.Valor.ToString();
                query = query + "\nMercadoria " + nota.VrMercadoria.ToString();
                query = query + "\nServiço " + nota.VrServico.ToString();
                throw new Exception("MVDAL - Falha na gravação de cabeçalho de nota \n" + ex.Message + query);

                #endregion
            }
            #endregion

            #region Cliente, esta aqui para evitar violação de chave estrangeira

            // This section writes the customer link row only for Fato "SAI" or "ENT". Other codes
            // get no MVClifor row and no promoter lookup.
            try
            {

                //Recupera promotor caso tenha
                nota.Agente.CodPromotor = "";


                // CodPromotor was reset to an empty string just above, so for any Fato other than
                // "SAI" or "ENT" it stays empty when the method returns.
                query = "";

                // The promoter lookup and the MVClifor insert both sit inside this test, so notes
                // with other Fato codes pass through this try without running any statement.
                if (nota.Fato == "SAI" || nota.Fato == "ENT")
                {
                    // The lookup joins the customer to its promoter assignments whose date range
                    // covers the issue date, inclusive at both ends. Overlapping ranges can return
                    // more than one row.
                    query += "  select ";
                    query += "  coalesce (PromotoresClientes.Promotor, '') as Promotor ";
                    query += "   from PromotoresClientes, Clifor ";
                    query += "  where PromotoresClientes.Cliente      = Clifor.Codigo ";
                    query += "    and PromotoresClientes.DataInicial <= @DataEmissao ";
                    query += "    and PromotoresClientes.DataFinal   >= @DataEmissao ";
                    query += "    and Clifor.Codigo                  = @CodCliente ";

                    command.CommandText = query;
                    command.Parameters.Clear();
                    // The customer code is bound without Trim, and the same untrimmed
                    // Agente.Codigo is used as Clifor in the insert below.
                    command.Parameters.Add(new SqlParameter("@CodCliente", nota.Agente.Codigo));
                    command.Parameters.Add(new SqlParameter("@DataEmissao", nota.DataEmissao));
                    // The using block disposes the reader, which closes it before the next
                    // statement runs on the same command and connection. This matters because a
                    // connection refuses a second open reader unless multiple active result sets
                    // are enabled.
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        // The generic seller code is set as the default before reading, so a
                        // customer with no covering assignment gets that code. When there are
                        // matches, each row overwrites the field and the last row read wins. A
                        // NULL promoter arrives as an empty string because of the coalesce in the
                        // query.
                        nota.Agente.CodPromotor = Modelo.Cadastro.Generico.Vendedor;
                        while (dr.Read())
                        {

                            nota.Agente.CodPromotor = dr["Promotor"].ToString();
                        }
                    }


                    // The link row stores the note's seller, the customer's variant, the promoter
                    // found above, the intermediary, and a full copy of the delivery address, all
                    // keyed by nota.Seq.
                    query = "";
                    query += " insert into MVClifor ( ";
                    query += " SeqNota,  ";
                    query += " Clifor,  ";
                    query += " Vendedor,  ";
                    query += " Equipe,  ";
                    query += " Variante, ";
                    query += " Promotor, ";
                    query += " Intermediador, ";
                    query += " Logradouro, ";
                    query += " Numero, ";
                    query += " Complemento, ";
                    query += " Bairro, ";
                    query += " Cidade, ";
                    query += " CEP, ";
                    query += " Estado, ";
                    query += " Pais, ";
                    query += " PontoReferencia, ";
                    query += " Distrito, ";
                    query += " CodigoMunicipio, ";
                    query += " HorarioEntrega, ";
                    query += " Contato, ";
                    query += " Telefone, ";
                    query += " TaxaEntrega, ";
                    query += " Rota ";
                    query += " ) values ( ";
                    query += " @SeqNota,  ";
                    query += " @Clifor,  ";
                    query += " @Vendedor,  ";
                    query += " @Equipe,  ";
                    query += " @Variante, ";
                    query += " @Promotor,  ";
                    query += " @Intermediador, ";
                    query += " @Logradouro, ";
                    query += " @Numero, ";
                    query += " @Complemento, ";
                    query += " @Bairro, ";
                    query += " @Cidade, ";
                    query += " @CEP, ";
                    query += " @Estado, ";
                    query += " @Pais, ";
                    query += " @PontoReferencia, ";
                    query += " @Distrito, ";
                    query += " @CodigoMunicipio, ";
                    query += " @HorarioEntrega, ";
                    query += " @Contato, ";
                    query += " @Telefone, ";
                    query += " @TaxaEntrega, ";
                    query += " @Rota ";
                    query += " ) ";

                    command.CommandText = query;
                    command.Parameters.Clear();
                    // Binding nota.Seq from the header insert is what ties this customer row to
                    // that header.
                    command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                    command.Parameters.Add(new SqlParameter("@Clifor", nota.Agente.Codigo));
                    command.Parameters.Add(new SqlParameter("@Vendedor", nota.Vendedor.Codigo));
                    // Equipe is always written as NULL here, whatever the note carries.
                    command.Parameters.Add(new SqlParameter("@Equipe", DBNull.Value));
                    // The variant, promoter and intermediary codes are trimmed and then passed
                    // through GetDBNull. The address fields that follow are bound as they are,
                    // without trimming.
                    command.Parameters.Add(new SqlParameter("@Variante", Modelo._Util.Util.GetDBNull<string>(nota.Agente.Variante.Id.Trim())));
                    command.Parameters.Add(new SqlParameter("@Promotor", Modelo._Util.Util.GetDBNull<string>(nota.Agente.CodPromotor.Trim())));
                    command.Parameters.Add(new SqlParameter("@Intermediador", Modelo._Util.Util.GetDBNull<string>(nota.CodIntermediador.Trim())));
                    command.Parameters.Add(new SqlParameter("@Logradouro", nota.EnderecoEntrega.Logradouro));
                    command.Parameters.Add(new SqlParameter("@Numero", nota.EnderecoEntrega.Numero));
                    command.Parameters.Add(new SqlParameter("@Complemento", nota.EnderecoEntrega.Complemento));
                    command.Parameters.Add(new SqlParameter("@Bairro", nota.EnderecoEntrega.Bairro));
                    command.Parameters.Add(new SqlParameter("@Cidade", nota.EnderecoEntrega.Cidade));
                    command.Parameters.Add(new SqlParameter("@CEP", nota.EnderecoEntrega.CEP));
                    command.Parameters.Add(new SqlParameter("@Estado", nota.EnderecoEntrega.Estado));
                    command.Parameters.Add(new SqlParameter("@Pais", nota.EnderecoEntrega.Pais));
                    command.Parameters.Add(new SqlParameter("@PontoReferencia", nota.EnderecoEntrega.PontoReferencia));
                    command.Parameters.Add(new SqlParameter("@Distrito", nota.EnderecoEntrega.Distrito));
                    command.Parameters.Add(new SqlParameter("@CodigoMunicipio", nota.EnderecoEntrega.CodigoMunicipio));
                    command.Parameters.Add(new SqlParameter("@HorarioEntrega", nota.EnderecoEntrega.HorarioEntrega));
                    command.Parameters.Add(new SqlParameter("@Contato", nota.EnderecoEntrega.Contato));
                    command.Parameters.Add(new SqlParameter("@Telefone", nota.EnderecoEntrega.Telefone));
                    command.Parameters.Add(new SqlParameter("@TaxaEntrega", nota.EnderecoEntrega.TaxaEntrega));
                    // The route is read through nota.EnderecoEntrega.Rota, so both objects must be
                    // non-null for a "SAI" or "ENT" note. The transfer section reads the same
                    // route for "ETF" and "STF".
                    command.Parameters.Add(new SqlParameter("@Rota", nota.EnderecoEntrega.Rota.Id));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                #region Tratamento da exceção

                // Only the message text is carried into the new exception, behind a prefix naming
                // the section. Every section below follows the same pattern.
                throw new Exception("MVDAL - Falha na gravação de clifor de nota \n" + ex.Message);

                #endregion
            }
            #endregion

            #region Internos

            // Internal-movement rows are written only for Fato "ENT", "SIN" and "EIN", with one
            // row per note.
            try
            {
                query = "";
                if (nota.Fato.Equals("ENT") || nota.Fato.Equals("SIN") || nota.Fato.Equals("EIN"))
                {
                    query += " insert into MVInternos ( ";
                    query += " SeqNota,   ";
                    query += " CCusto,   ";
                    query += " SeqMVCompra,  ";
                    query += " SeqFase,  ";
                    query += " SeqMVProducao,  ";
                    query += " TipoProducao  ";
                    query += " ) values ( ";
                    query += " @SeqNota,   ";
                    query += " @CCusto,   ";
                    query += " @SeqMVCompra,  ";
                    query += " @SeqFase,  ";
                    query += " @SeqMVProducao,  ";
                    query += " @TipoProducao  ";
                    query += " ) ";


                    command.CommandText = query;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                    // For "ENT" the cost-centre column takes the note's own cost centre. For "SIN"
                    // and "EIN" it takes the agent's code instead.
                    if (nota.Fato.Equals("ENT"))
                    {
                        command.Parameters.Add(new SqlParameter("@CCusto", nota.CodCCusto));
                    }
                    else
                    {
                        command.Parameters.Add(new SqlParameter("@CCusto", nota.Agente.Codigo));
                    }
                    // The parameters are added in a different order from the column list. That
                    // works because they are matched to the placeholders by name, not by position.
                    command.Parameters.Add(new SqlParameter("@TipoProducao", nota.TipoProducao));
                    // The three sequence references go through the int overload of GetDBNull, the
                    // same way the header binds IdPedido.
                    command.Parameters.Add(new SqlParameter("@SeqMVCompra", Modelo._Util.Util.GetDBNull<int>(nota.SeqMVCompra)));
                    command.Parameters.Add(new SqlParameter("@SeqFase", Modelo._Util.Util.GetDBNull<int>(nota.SeqFase)));
                    command.Parameters.Add(new SqlParameter("@SeqMVProducao", Modelo._Util.Util.GetDBNull<int>(nota.SeqMVProducao)));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                #region Tratamento da exceção

                throw new Exception("MVDAL - Falha na gravação de interno de nota \n" + ex.Message);

                #endregion
            }
            #endregion

            #region Transferências

            // Transfer rows are written only for "ETF" and "STF", which are also among the codes
            // whose entry/exit date was forced to the issue date earlier.
            try
            {
                query = "";
                if (nota.Fato == "ETF" || nota.Fato == "STF")
                {
                    query += "  insert into MVTransferencias ( ";
                    query += "  SeqNota,   ";
                    query += "  Filial,   ";
                    query += "  Rota   ";
                    query += "  )  values ( ";
                    query += "  @SeqNota,   ";
                    query += "  @Filial,   ";
                    query += "  @Rota   ";
                    query += "  ) ";

                    command.CommandText = query;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                    // The Filial column takes nota.Agente.Codigo, the other party's code, not
                    // nota.Filial, which the header has already stored.
                    command.Parameters.Add(new SqlParameter("@Filial", nota.Agente.Codigo));
                    command.Parameters.Add(new SqlParameter("@Rota", nota.EnderecoEntrega.Rota.Id));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                #region Tratamento da exceção

                throw new Exception("MVDAL -  Falha na gravação de transferência de nota \n" + ex.Message);

                #endregion
            }
            #endregion

            #region Notas referenciadas

            // One row is written per referenced note sequence. An empty NotasReferenciadas writes
            // nothing, and a value that appears twice is inserted twice.
            try
            {
                // NotasReferenciadas must be non-null even when it is empty, because a foreach
                // over null throws, and that failure would be reported as a referenced-note error.
                foreach (int i in nota.NotasReferenciadas)
                {
                    query = "";
                    query += "  insert into MVReferenciadas ( ";
                    query += "  SeqNota,  ";
                    query += "  SeqNotaReferenciada  ";
                    query += "  ) values ( ";
                    query += "  @SeqNota,  ";
                    query += "  @SeqNotaReferenciada  ";
                    query += "  ) ";

                    command.CommandText = query;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                    command.Parameters.Add(new SqlParameter("@SeqNotaReferenciada", i));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                #region Tratamento da exceção

                throw new Exception("MVDAL - Falha na gravação de nota referenciada. \n" + ex.Message);

                #endregion
            }
            #endregion

            #region Deduções


            try
            {
                foreach (MVDeducao mVDeducao in nota.Deducoes)
                {
                    // Deductions whose Valor is exactly zero are skipped, so a zero line never
                    // reaches MVDeducoes. Negative values are still written, because only zero is
                    // tested.
                    if (mVDeducao.Valor != 0)
                    {
                        query = "";
                        query += "  insert into MVDeducoes ( ";
                        query += "  SeqNota,  ";
                        query += "  Tipo,  ";
                        query += "  Valor,  ";
                        query += "  Operacao,  ";
                        query += "  Base, ";
                        query += "  Aliquota, ";
                        query += "  TipoReceita ";
                        query += "  ) values ( ";
                        query += "  @SeqNota,  ";
                        query += "  @Tipo,  ";
                        query += "  @Valor,  ";
                        query += "  @Operacao,  ";
                        query += "  @Base, ";
                        query += "  @Aliquota, ";
                        query += "  @TipoReceita ";
                        query += " ) ";

                        command.CommandText = query;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                        command.Parameters.Add(new SqlParameter("@Tipo", mVDeducao.Tipo));
                        command.Parameters.Add(new SqlParameter("@Valor", mVDeducao.Valor));
                        command.Parameters.Add(new SqlParameter("@Operacao", mVDeducao.Operacao));
                        command.Parameters.Add(new SqlParameter("@Base", mVDeducao.VrBase));
                        command.Parameters.Add(new SqlParameter("@Aliquota", mVDeducao.Aliquota));
                        // Only TipoReceita goes through GetDBNull. Tipo, Valor, Operacao, VrBase
                        // and Aliquota are bound directly.
                        command.Parameters.Add(new SqlParameter("@TipoReceita", Modelo._Util.Util.GetDBNull<string>(mVDeducao.TipoReceita)));
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                #region Tratamento da exceção

                throw new Exception("MVDAL - Falha na gravação de dedução de nota \n" + ex.Message);

                #endregion
            }

            #endregion

            #region Despesas

            try
            {
                foreach (MVDespesa mVDespesa in nota.Despesas)
                {
                    // Expenses follow the same rule as deductions: a Valor of exactly zero is
                    // skipped, and any other value, including a negative one, is written.
                    if (mVDespesa.Valor != 0)
                    {
                        query = "";
                        command.CommandText = query = query + " insert  into MVDespesas ( ";
                        query += "  SeqNota,  ";
                        query += "  Codigo,  ";
                        query += "  Valor,  ";
                        query += "  FlagDentroFora,  ";
                        query += "  Texto,  ";
                        query += "  Fornecedor,  ";
                        query += "  FlagComercial  ";
                        query += "  ) values ( ";
                        query += "  @SeqNota,  ";
                        query += "  @Codigo,  ";
                        query += "  @Valor,  ";
                        query += "  @FlagDentroFora,  ";
                        query += "  @Texto,  ";
                        query += "  @Fornecedor,   ";
                        query += "  @FlagComercial  ";
                        query += "  ) ";

                        command.CommandText = query;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                        command.Parameters.Add(new SqlParameter("@Codigo", mVDespesa.Codigo));
                        command.Parameters.Add(new SqlParameter("@Valor", mVDespesa.Valor));
                        command.Parameters.Add(new SqlParameter("@FlagDentroFora", mVDespesa.FlagDentroFora));
                        command.Parameters.Add(new SqlParameter("@Texto", mVDespesa.Texto));
                        // The supplier code goes through GetDBNull, while the other expense fields
                        // are bound as they are.
                        command.Parameters.Add(new SqlParameter("@Fornecedor", Modelo._Util.Util.GetDBNull<string>(mVDespesa.CodFornecedor)));
                        command.Parameters.Add(new SqlParameter("@FlagComercial", mVDespesa.FlagComercial));
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                #region Tratamento da exceção

                throw new Exception("MVDAL - Falha na gravação de despesa de nota \n" + ex.Message);

                #endregion
            }
            #endregion

            // nseq restarts at zero before the item loop and counts every item in list order,
            // whether or not the item already carries a number.
            nseq = 0;
            foreach (MVItem nfi in nota.Itens)
            {
                #region Itens da nota fiscal

                try
                {
                    nseq++;
                    // Only items whose Item is zero receive the running position; explicit numbers
                    // are kept. For example, items numbered 0, 5, 0 end up as 1, 5, 3.
                    if (nfi.Item == 0) nfi.Item = nseq;

                    // The real quantity is recomputed and stored on the item, replacing any value
                    // it already had. For example, 3 units with a Proporcao of 12 give a
                    // QuantidadeReal of 36.
                    nfi.QuantidadeReal = nfi.Quantidade * nfi.Proporcao;

                    // Each item row is keyed by nota.Seq and its Item number. The \r\n breaks
                    // inside the strings only change the layout of the SQL text, not its meaning.
                    query = " insert into MVItens ( " +
                            "   SeqNota,   " +
                            "   Item,   " +
                            "   Produto,\r\n   CodAlternativo,\r\n" +
                            "   Nome,   " +
                            "   Unidade,   " +
                            "   Proporcao,   " +
                            "   Quantidade,   " +
                            "   QuantidadeReal,   " +
                            "   PrecoUnit,   " +
                            "   Valor,  " +
                            "   Bonificacao,  " +
                            "   PedidoItem,   " +
                            "   Peso,   " +
                            "   Volume,   " +
                            "   CFOP,\r\n" +
                            "   CCT,\r\n" +
                            "   Destinacao,  " +
                            "   Propriedade,  " +
                            "   Desconto,   " +
                            "   DescontoPartePerc,   " +
                            "   DescontoParteValor,   " +
                            "   CustoMedioAnterior,  " +
                            "   CustoMedioAtual,   " +
                            "   SaldoAnterior,  " +
                            "   Custo,   " +
                            "   CustoVenda,  " +
                            "   Vendedor,   " +
                            "   PrecoUnitTabela,  " +
                            "   NomeExtra,  " +
                            "   Texto,  " +
                            "   CustoMedioImportado,   " +
                            "   CustoUnitImp,  " +
                            "   ImpostoPresumido,  " +
                            "   Cest,  " +
                            "   Qualidade  " +
                            " ) values ( " +
                            "   @SeqNota,   " +
                            "   @Item,   " +
                            "   @Produto,  \r\n   @CodAlternativo,\r\n" +
                            "   @Nome,   " +
                            "   @Unidade,   " +
                            "   @Proporcao,   " +
                            "   @Quantidade,   " +
                            "   @QuantidadeReal,   " +
                            "   @PrecoUnit,   " +
                            "   @Valor,  " +
                            "   @Bonificacao,  " +
                            "   @PedidoItem,   " +
                            "   @Peso,   " +
                            "   @Volume,   " +
                            "   @CFOP,  \r\n" +
                            "   @CCT,\r\n" +
                            "   @Destinacao,  " +
                            "   @Propriedade,  " +
                            "   @Desconto,   " +
                            "   @DescontoPartePerc,   " +
                            "   @DescontoParteValor,   " +
                            "   @CustoMedioAnterior,  " +
                            "   @CustoMedioAtual,   " +
                            "   @SaldoAnterior,   " +
                            "   @Custo,   " +
                            "   @CustoVenda,  " +
                            "   @Vendedor,   " +
                            "   @PrecoUnitTabela,  " +
                            "   @NomeExtra,  " +
                            "   @Texto,  " +
                            "   @CustoMedioImportado,   " +
                            "   @CustoUnitImp,  " +
                            "   @ImpostoPresumido,  " +
                            "   @Cest,  " +
                            "   @Qualidade  " +
                            " )  ";

                    // The item's Seq becomes the key for its lot, tax and serial rows. It is read
                    // in the same batch as the insert, so Scope_Identity sees this insert only.
                    command.CommandText = query + " select Scope_Identity(); ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                    command.Parameters.Add(new SqlParameter("@Item", nfi.Item));
                    command.Parameters.Add(new SqlParameter("@Produto", nfi.Produto.Codigo));
                    command.Parameters.Add(new SqlParameter("@CodAlternativo", nfi.CodSecundario));
                    command.Parameters.Add(new SqlParameter("@Nome", nfi.Nome));
                    command.Parameters.Add(new SqlParameter("@Unidade", nfi.Unidade));
                    command.Parameters.Add(new SqlParameter("@Proporcao", nfi.Proporcao));
                    command.Parameters.Add(new SqlParameter("@Quantidade", nfi.Quantidade));
                    command.Parameters.Add(new SqlParameter("@QuantidadeReal", nfi.QuantidadeReal));
                    command.Parameters.Add(new SqlParameter("@PrecoUnit", nfi.VrUnit));
                    command.Parameters.Add(new SqlParameter("@Valor", nfi.Valor));
                    command.Parameters.Add(new SqlParameter("@Bonificacao", nfi.Bonificacao));
                    command.Parameters.Add(new SqlParameter("@PedidoItem", Modelo._Util.Util.GetDBNull<int>(nfi.SeqPedidoItem)));
                    command.Parameters.Add(new SqlParameter("@Peso", nfi.PesoLiquido));
                    command.Parameters.Add(new SqlParameter("@Volume", nfi.Volume));
                    command.Parameters.Add(new SqlParameter("@CFOP", nfi.CFOP.Codigo));
                    command.Parameters.Add(new SqlParameter("@CCT", nfi.CCT.Id));
                    command.Parameters.Add(new SqlParameter("@Destinacao", nfi.Destinacao));
                    command.Parameters.Add(new SqlParameter("@Propriedade", nfi.Propriedade));
                    command.Parameters.Add(new SqlParameter("@Desconto", nfi.Desconto));
                    command.Parameters.Add(new SqlParameter("@DescontoPartePerc", nfi.DescontoPartePerc));
                    command.Parameters.Add(new SqlParameter("@DescontoParteValor", nfi.DescontoParteValor));
                    command.Parameters.Add(new SqlParameter("@CustoMedioAnterior", nfi.CustoMedioAnterior));
                    command.Parameters.Add(new SqlParameter("@CustoMedioAtual", nfi.CustoMedioAtual));
                    // SaldoAnterior takes the product's balance as held in memory at this point,
                    // which is before ProdutoDAL.Atualizar runs near the end of the method.
                    command.Parameters.Add(new SqlParameter("@SaldoAnterior", nfi.Produto.Saldo));
                    // The cost fields are written here with their values before the product
                    // update. The final loop writes them again after the update calls, unless the
                    // origin check returns first.
                    command.Parameters.Add(new SqlParameter("@Custo", nfi.Custo));
                    command.Parameters.Add(new SqlParameter("@CustoVenda", nfi.CustoVenda));
                    // The seller column on every item takes the note's seller, not a per-item
                    // value, and it goes through GetDBNull.
                    command.Parameters.Add(new SqlParameter("@Vendedor", Modelo._Util.Util.GetDBNull<string>(nota.Vendedor.Codigo)));
                    command.Parameters.Add(new SqlParameter("@PrecoUnitTabela", nfi.PrecoUnitTabela));
                    command.Parameters.Add(new SqlParameter("@NomeExtra", nfi.NomeExtra));
                    command.Parameters.Add(new SqlParameter("@Texto", nfi.Texto));
                    command.Parameters.Add(new SqlParameter("@CustoMedioImportado", nfi.CustoMedioImportado));
                    command.Parameters.Add(new SqlParameter("@CustoUnitImp", nfi.CustoUnitImp));
                    command.Parameters.Add(new SqlParameter("@ImpostoPresumido", nfi.ImpostoPresumido));
                    command.Parameters.Add(new SqlParameter("@Cest", nfi.Cest));
                    command.Parameters.Add(new SqlParameter("@Qualidade", nfi.Qualidade));
                    // As with the header, the Scope_Identity value is converted to int and stored
                    // on the item. The lot, tax and serial inserts below all bind nfi.Seq, so they
                    // must come after this line.
                    nfi.Seq = Convert.ToInt32(command.ExecuteScalar());

                    #endregion

                    #region Lotes vinculados

                    // Each lot produces two rows: the link to the item in MVLotes and a history
                    // entry in ProdutosLotesApontamentos. Both run inside one try, so a failure in
                    // either one is reported against this lot.
                    foreach (MVLote lote in nfi.Lotes)
                    {
                        try
                        {
                            // The lot SQL is built before the FlagEmissao test, so that test only
                            // decides whether the statement runs.
                            query = " insert into MVLotes (   " +
                                    "   SeqItem,   " +
                                    "   Lote,   " +
                                    "   Produto,   " +
                                    "   Quantidade,   " +
                                    "   VaiParaNFe   " +
                                    " ) values (   " +
                                    "   @SeqItem,   " +
                                    "   @Lote,   " +
                                    "   @Produto,   " +
                                    "   @Quantidade,   " +
                                    "   @VaiParaNFe    " +
                                    " )    ";

                            // When the note's FlagEmissao is "S", every lot is skipped, so neither
                            // the lot link nor its history entry is written. The item itself, its
                            // taxes and its serials are still written.
                            if (nota.FlagEmissao.Equals("S"))
                            {
                                continue;
                            }

                            command.CommandText = query;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@SeqItem", nfi.Seq));
                            command.Parameters.Add(new SqlParameter("@Lote", lote.CodLote));
                            command.Parameters.Add(new SqlParameter("@Produto", nfi.Produto.Codigo));
                            command.Parameters.Add(new SqlParameter("@Quantidade", lote.Quantidade));
                            command.Parameters.Add(new SqlParameter("@VaiParaNFe", lote.VaiParaNFe));
                            command.ExecuteNonQuery();

                            // The history row records the product, the lot, the note's Fato as the
                            // event, the server's getdate() as the date, and the lot quantity.
                            query = " insert into ProdutosLotesApontamentos (   " +
                                        "   Produto,   " +
                                        "   Lote,   " +
                                        "   Evento,   " +
                                        "   Data,   " +
                                        "   Quantidade,   " +
                                        "   Descricao   " +
                                        " ) values (   " +
                                        "   @Produto,   " +
                                        "   @Lote,   " +
                                        "   @Evento,   " +
                                        "   getdate(),   " +
                                        "   @Quantidade,   " +
                                        "   @Descricao    " +
                                        " )    ";

                            command.CommandText = query;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Lote", lote.CodLote));
                            command.Parameters.Add(new SqlParameter("@Produto", nfi.Produto.Codigo));
                            command.Parameters.Add(new SqlParameter("@Evento", nota.Fato));
                            command.Parameters.Add(new SqlParameter("@Quantidade", lote.Quantidade));
                            // @Descricao is added with an empty value and filled in below once the
                            // text is known. The parameter must already be in the collection,
                            // because setting its Value by name throws when the name is absent.
                            command.Parameters.Add(new SqlParameter("@Descricao", ""));

                            // The description defaults to "Nota: " followed by the note's Seq, so
                            // Seq 1532 gives "Nota: 1532". A Crud of "CANC" or "EXCL" replaces it
                            // with the cancellation or deletion wording, and any other Crud keeps
                            // the default. nota.Crud must be non-null for Equals to run.
                            string descricao = "Nota: " + nota.Seq.ToString();
                            if (nota.Crud.Equals("CANC"))
                            {
                                descricao = "Cancelamento da nota: " + nota.Seq.ToString();
                            }
                            if (nota.Crud.Equals("EXCL"))
                            {
                                descricao = "Exclusão da nota: " + nota.Seq.ToString();
                            }
                            command.Parameters["@Descricao"].Value = descricao;
                            command.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            #region Tratamento da exceção

                            // The message joins the item position and the lot code with a slash.
                            // The outer item catch then wraps it again, so the final text reads
                            // item failure, then lot failure, then the database message.
                            throw new Exception("MVDAL - Falha na gravação de lote " + nseq.ToString() + "/" + lote.CodLote + " de nota \n" + ex.Message);

                            #endregion
                        }
                    }

                    #endregion

                    #region Impostos do item

                    // One MvImpostos row is written per tax on the item, keyed by nfi.Seq.
                    foreach (MVImposto nfimp in nfi.Impostos)
                    {
                        try
                        {
                            query = " insert into MvImpostos (   \r\n    SeqItem  \r\n" +
                                " , Imposto  \r\n" +
                                " , VrBase  \r\n" +
                                " , Valor  \r\n" +
                                " , Aliquota  \r\n" +
                                " , PercRedBase  \r\n" +
                                " , PercAgregado  \r\n" +
                                " , DestacaNF  \r\n" +
                                " , FlagSomaNota  \r\n" +
                                " , FlagCredDeb  \r\n" +
                                " , FlagSomaRed  \r\n" +
                                " , VrRedBase  \r\n" +
                                " , VrAgregado  \r\n" +
                                " , VrRedImposto  \r\n" +
                                " , VrDesoneracao  \r\n" +
                                " , RegraFiscal  \r\n" +
                                " , PercAproveitamento  \r\n" +
                                " , Regra  \r\n" +
                                " , Modalidadebc  \r\n" +
                                " , OrigemFiscal  \r\n" +
                                " , CST  \r\n" +
                                " , StFlagDevido  \r\n" +
                                " , FlagDifal  \r\n" +
                                " , FlagFCP  \r\n" +
                                " , Codenquadramentoipi  \r\n" +
                                " , Motivodesoneraicms  \r\n" +
                                " , VrSTRetidoEntrada   \r\n" +
                                " ) values (   \r\n" +
                                "   @Seqitem,   \r\n" +
                                "   @Imposto,   \r\n" +
                                "   @Vrbase,   \r\n" +
                                "   @Valor,   \r\n" +
                                "   @Aliquota,   \r\n" +
                                "   @Percredbase,   \r\n" +
                                "   @Percagregado,   \r\n" +
                                "   @DestacaNF,   \r\n" +
                                "   @Flagsomanota,   \r\n" +
                                "   @Flagcreddeb,   \r\n" +
                                "   @Flagsomared,   \r\n" +
                                "   @VrRedBase,   \r\n" +
                                "   @Vragregado,   \r\n" +
                                "   @Vrredimposto,   \r\n" +
                                "   @VrDesoneracao,   \r\n" +
                                "   @RegraFiscal,   \r\n" +
                                "   @Percaproveitamento,   \r\n" +
                                "   @Regra,   \r\n" +
                                "   @Modalidadebc,   \r\n" +
                                "   @OrigemFiscal,   \r\n" +
                                "   @CST,   \r\n" +
                                "   @Stflagdevido,   \r\n" +
                                "   @Flagdifal,   \r\n" +
                                "   @FlagFCP,   \r\n" +
                                "   @Codenquadramentoipi,   \r\n" +
                                "   @Motivodesoneraicms,   \r\n" +
                                "   @VrSTRetidoEntrada   \r\n" +
                                " )   ";

                            // Rule codes longer than six characters are cut to their first six, so
                            // a seven-character code loses its last character, and shorter codes
                            // pass unchanged. The cut is made on the tax object itself, so the
                            // caller's object keeps the shortened code.
                            if (nfimp.CodRegra.Length > 6)
                            {
                                nfimp.CodRegra = nfimp.CodRegra.Substring(0, 6);
                            }

                            command.CommandText = query;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@SeqItem", nfi.Seq));
                            command.Parameters.Add(new SqlParameter("@Imposto", nfimp.CodImposto));
                            command.Parameters.Add(new SqlParameter("@VrBase", nfimp.VrBase));
                            command.Parameters.Add(new SqlParameter("@Valor", nfimp.Valor));
                            command.Parameters.Add(new SqlParameter("@Aliquota", nfimp.Aliquota));
                            command.Parameters.Add(new SqlParameter("@Percredbase", nfimp.PercReducao));
                            command.Parameters.Add(new SqlParameter("@Percagregado", nfimp.MVA));
                            command.Parameters.Add(new SqlParameter("@DestacaNF", nfimp.DestacaNF));
                            command.Parameters.Add(new SqlParameter("@Flagsomanota", nfimp.FlagSomaNota));
                            command.Parameters.Add(new SqlParameter("@Flagcreddeb", nfimp.FlagCredDeb));
                            command.Parameters.Add(new SqlParameter("@Flagsomared", nfimp.FlagSomaRed));
                            command.Parameters.Add(new SqlParameter("@VrRedBase", nfimp.VrRedBase));
                            command.Parameters.Add(new SqlParameter("@VrAgregado", nfimp.VrAgregado));
                            command.Parameters.Add(new SqlParameter("@VrDesoneracao", nfimp.VrDesoneracao));
                            command.Parameters.Add(new SqlParameter("@Vrredimposto", nfimp.VrRedImposto));
                            command.Parameters.Add(new SqlParameter("@RegraFiscal", nfimp.CodRegraFiscal));
                            command.Parameters.Add(new SqlParameter("@Percaproveitamento", nfimp.PercAproveitamento));
                            command.Parameters.Add(new SqlParameter("@Regra", nfimp.CodRegra));
                            command.Parameters.Add(new SqlParameter("@Modalidadebc", nfimp.ModalidadeBC));
                            command.Parameters.Add(new SqlParameter("@OrigemFiscal", nfimp.OrigemFiscal));
                            command.Parameters.Add(new SqlParameter("@CST", nfimp.CodCST));
                            command.Parameters.Add(new SqlParameter("@Stflagdevido", nfimp.STFlagDevido));
                            command.Parameters.Add(new SqlParameter("@FlagDifal", nfimp.FlagDifal));
                            command.Parameters.Add(new SqlParameter("@FlagFCP", nfimp.FlagFCP));
                            command.Parameters.Add(new SqlParameter("@Codenquadramentoipi", nfimp.CodEnquadramentoIPI));
                            command.Parameters.Add(new SqlParameter("@Motivodesoneraicms", nfimp.MotivoDesoneracao));
                            command.Parameters.Add(new SqlParameter("@VrSTRetidoEntrada", nfimp.VrSTRetidoEntrada));
                            command.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            #region Tratamento da exceção

                            // The message is tagged with the item position and the tax code, and
                            // the item catch then wraps it again.
                            throw new Exception("MVDAL - Falha na gravação de imposto " + nseq.ToString() + "/" + nfimp.CodImposto + " de nota \n" + ex.Message);

                            #endregion
                        }
                    }
                    #endregion

                    #region Séries do item se existir

                    // One MVSeries row is written per serial string on the item, each repeating
                    // the product code. An empty Series list writes nothing.
                    foreach (string sr in nfi.Series)
                    {
                        try
                        {
                            query = " insert into MVSeries (   \r\n    SeqItem, \r\n    Produto,\r\n    Serie \r\n" +
                                    " ) values (   \r\n   @Seqitem,   \r\n   @Produto,   \r\n   @Serie \r\n" +
                                    " )   ";

                            command.CommandText = query;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@SeqItem", nfi.Seq));
                            command.Parameters.Add(new SqlParameter("@Produto", nfi.Produto.Codigo));
                            command.Parameters.Add(new SqlParameter("@Serie", sr));
                            command.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            #region Tratamento da exceção

                            // This follows the same wrapping as lots and taxes: the position and
                            // the serial go in this message, and the item position is added by the
                            // outer catch.
                            throw new Exception("MVDAL - Falha na gravação de séries " + nseq.ToString() + "/" + sr + " de nota \n" + ex.Message);

                            #endregion
                        }
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    #region Tratamento da exceção

                    // Any failure inside this item, including the lot, tax and serial errors
                    // already wrapped above, surfaces with the item's running position. The loop
                    // stops at the first failing item, and this method does not remove rows
                    // already written by earlier statements.
                    throw new Exception("MVDAL - Falha na gravação de item " + nseq.ToString() + " de nota \n" + ex.Message);

                    #endregion
                }
            }

            #region Atualiza o título dentro do financeiro

            // Financial titles are created only when TipoNota is not "R" and the payment
            // condition's Tipo is not "L". Otherwise nota.Parcelas is not read at all.
            if (nota.TipoNota != "R")
            {
                if (nota.CPG.Tipo != "L")
                {
                    foreach (Conta titulo in nota.Parcelas)
                    {
                        try
                        {

                            // A fresh Conta is filled for each installment instead of passing the
                            // installment itself, so only the fields copied here reach
                            // ContaDAL.Incluir.
                            Conta conta = new Conta();
                            // New titles start open, with Situacao and Motivo both "A". An
                            // installment whose Situacao is "L" is instead written as "L" with
                            // Motivo "P", and it carries its paid amount and its payment and
                            // compensation dates.
                            conta.Situacao = "A";
                            conta.Motivo = "A";
                            conta.Liberacao = titulo.Liberacao;
                            conta.Caixa = titulo.Caixa;
                            conta.CaixaDestino = titulo.CaixaDestino;

                            if (titulo.Situacao == "L")
                            {
                                conta.Situacao = "L";
                                conta.Motivo = "P";
                                conta.VrPago = titulo.VrPago;
                                conta.DataPagamento = titulo.DataPagamento;
                                conta.DataCompetencia = nota.DataCompetencia;
                                conta.DataCompensacao = titulo.DataCompensacao;
                            }

                            // The customer, seller, branch, cost centre, issue and competence
                            // dates, and nature come from the note. The amounts, due date,
                            // portfolio, kinds and charge terms come from the installment.
                            conta.Clifor.Codigo = nota.Agente.Codigo;
                            conta.CodVendedor = nota.Vendedor.Codigo;
                            conta.Filial.Codigo = nota.Filial.Codigo;
                            conta.SeqMV = nota.Seq;
                            conta.CCusto.Codigo = nota.CodCCusto;
                            // Valor and ValorOriginal both start from the installment's value, and
                            // DataVencOriginal starts from its due date, so the original and
                            // current figures are equal when the title is created.
                            conta.Valor = titulo.Valor;
                            conta.ValorOriginal = titulo.Valor;
                            conta.DataVencimento = titulo.DataVencimento;
                            conta.DataCompetencia = nota.DataCompetencia;
                            conta.DataEmissao = nota.DataEmissao;
                            conta.DataVencOriginal = titulo.DataVencimento;

                            conta.Natureza.Id = nota.Natureza.Id; ;

                            conta.CodCarteira = titulo.CodCarteira;
                            conta.Especie.Codigo = titulo.Especie.Codigo;
                            conta.EspecieQuitacao.Codigo = titulo.EspecieQuitacao.Codigo;

                            conta.DescIncondicional = titulo.DescIncondicional;
                            // Commission on the title is always zero, regardless of the note's
                            // commission fields.
                            conta.Comissao = 0;
                            conta.PercJuros = titulo.PercJuros;
                            conta.DiasPermanencia = titulo.DiasPermanencia;
                            conta.TaxaAdminist = titulo.TaxaAdminist;
                            conta.VrVariacao = titulo.VrVariacao;
                            conta.FormaReajuste = titulo.FormaReajuste;
                            conta.Indice = titulo.Indice;
                            conta.VrIndexado = titulo.VrIndexado;
                            conta.VrDespesas = titulo.VrDespesas;
                            conta.PercMulta = titulo.PercMulta;
                            conta.CodigoBarra = titulo.CodigoBarra;
                            conta.Remessa = titulo.Remessa;

                            // Parcela and Numero are copied from the installment. Numero as it
                            // stands on conta after the save is copied back onto the installment.
                            conta.Parcela = titulo.Parcela;
                            conta.Numero = titulo.Numero;

                            // Unlike the header, which records Comum.CodUsuario, the title records
                            // nota.CodUsuario.
                            conta.CodUsuario = nota.CodUsuario;
                            conta.Texto = titulo.Texto;

                            // Prazo is the whole number of days from issue to due date, and the
                            // int cast drops the fraction toward zero. For example, an issue at
                            // 14:00 on the 1st with a due date at 00:00 on the 31st is 29.42 days,
                            // giving a Prazo of 29. A due date before the issue gives a negative
                            // Prazo.
                            System.TimeSpan diff = conta.DataVencimento.Subtract(nota.DataEmissao);
                            conta.Prazo = (int)diff.TotalDays;

                            // The title is saved only for "ENT", as Essencia "P", or for "SAI", as
                            // Essencia "R". For any other Fato the Conta is built and then
                            // dropped.
                            if (nota.Fato == "ENT")
                            {
                                conta.Essencia = "P";

                                msgRetorno += Financeiro.ContaDAL.Incluir(conta, command);
                            }

                            if (nota.Fato == "SAI")
                            {
                                conta.Essencia = "R";

                                msgRetorno += Financeiro.ContaDAL.Incluir(conta, command);
                            }

                            // When no save ran, conta.Numero is still the installment's own number
                            // copied in earlier, so this assignment leaves the installment
                            // unchanged.
                            titulo.Numero = conta.Numero;
                        }
                        catch (Exception ex)
                        {
                            #region Tratamento da exceção

                            // The message is tagged with the installment's Parcela, and the loop
                            // stops at the first failing installment.
                            throw new Exception("MVDAL - Falha na gravação de parcela " + titulo.Parcela.ToString() + " de nota \n" + ex.Message);

                            #endregion
                        }
                    }
                }
            }
            #endregion

            #region Transportadora e Volume

            // Exactly one carrier row is inserted for every note, whatever its Fato.
            // nota.Transportadora and its Variante must therefore be non-null, and so must every
            // string that is trimmed here.
            try
            {
                query = " insert into MVTransportadoras (   \r\n" +
                        "   SeqNota,    \r\n" +
                        "   Codigo,    \r\n" +
                        "   Nome,    \r\n" +
                        "   Placa,   \r\n" +
                        "   Endereco,   \r\n" +
                        "   Municipio,   \r\n" +
                        "   Estado,   \r\n" +
                        "   Pais,   \r\n" +
                        "   Via,   \r\n" +
                        "   Tipo,   \r\n" +
                        "   PesoLiquido,   \r\n" +
                        "   PesoBruto,\r\n" +
                        "   Cubagem,\r\n" +
                        "   Conhecimento,   \r\n" +
                        "   CNPJ,   \r\n" +
                        "   Inscricao,   \r\n" +
                        "   Volumes,   \r\n" +
                        "   DataPrevEntrega,   \r\n" +
                        "   MarcaVolume,   \r\n" +
                        "   EspecieVolume,   \r\n" +
                        "   NumeracaoVolume   \r\n" +
                        " ) values (   \r\n" +
                        "   @SeqNota,    \r\n" +
                        "   @Codigo,    \r\n" +
                        "   @Nome,    \r\n" +
                        "   @Placa,   \r\n" +
                        "   @Endereco,   \r\n" +
                        "   @Municipio,   \r\n" +
                        "   @Estado,   \r\n" +
                        "   @Pais,   \r\n" +
                        "   @Via,   \r\n" +
                        "   @Tipo,   \r\n" +
                        "   @PesoLiquido,   \r\n" +
                        "   @PesoBruto,\r\n" +
                        "   @Cubagem,\r\n" +
                        "   @Conhecimento,   \r\n" +
                        "   @CNPJ,   \r\n" +
                        "   @Inscricao,   \r\n" +
                        "   @Volumes,   \r\n" +
                        "   @DataPrevEntrega,   \r\n" +
                        "   @MarcaVolume,   \r\n" +
                        "   @EspecieVolume,   \r\n" +
                        "   @NumeracaoVolume   \r\n" +
                        " )   ";

                command.CommandText = query;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                command.Parameters.Add(new SqlParameter("@Codigo", nota.Transportadora.Codigo.Trim()));
                command.Parameters.Add(new SqlParameter("@Nome", nota.Transportadora.Nome.Trim()));
                command.Parameters.Add(new SqlParameter("@Placa", nota.Transportadora.Placa.Trim()));
                command.Parameters.Add(new SqlParameter("@Endereco", nota.Transportadora.Variante.Logradouro.Trim()));
                command.Parameters.Add(new SqlParameter("@Municipio", nota.Transportadora.Variante.CodigoMunicipio.Trim()));
                command.Parameters.Add(new SqlParameter("@Estado", nota.Transportadora.Variante.Estado.Trim()));
                command.Parameters.Add(new SqlParameter("@Pais", nota.Transportadora.Variante.Pais.Trim()));
                command.Parameters.Add(new SqlParameter("@Via", nota.Transportadora.Via.Trim()));
                command.Parameters.Add(new SqlParameter("@Tipo", nota.Transportadora.TipoFrete.Trim()));
                command.Parameters.Add(new SqlParameter("@PesoLiquido", nota.Transportadora.PesoLiquido));
                command.Parameters.Add(new SqlParameter("@PesoBruto", nota.Transportadora.PesoBruto));
                command.Parameters.Add(new SqlParameter("@Cubagem", nota.Transportadora.Cubagem));
                command.Parameters.Add(new SqlParameter("@Conhecimento", nota.Transportadora.Conhecimento.Trim()));
                command.Parameters.Add(new SqlParameter("@CNPJ", nota.Transportadora.CNPJ.Trim()));
                command.Parameters.Add(new SqlParameter("@Inscricao", nota.Transportadora.InscEst.Trim()));
                // Volumes is converted to decimal and truncated to a whole number before binding,
                // so 3.7 becomes 3 and -3.7 becomes -3.
                command.Parameters.Add(new SqlParameter("@Volumes", decimal.Truncate((decimal)nota.Transportadora.Volumes)));
                command.Parameters.Add(new SqlParameter("@DataPrevEntrega", nota.Transportadora.DataPrevEntrega));
                command.Parameters.Add(new SqlParameter("@MarcaVolume", nota.Transportadora.MarcaVolume.Trim()));
                // EspecieVolume and NumeracaoVolume are bound as they are, without the Trim
                // applied to the other carrier strings.
                command.Parameters.Add(new SqlParameter("@EspecieVolume", nota.Transportadora.EspecieVolume));
                command.Parameters.Add(new SqlParameter("@NumeracaoVolume", nota.Transportadora.NumeracaoVolume));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                #region Tratamento da exceção

                throw new Exception("MVDAL - Falha na gravação de transportadora de nota \n" + ex.Message);

                #endregion
            }
            #endregion

            #region DI

            // The import declaration block runs only when FlagEmissao is "P" and the first item's
            // CFOP code starts with "3". Because it reads Itens[0], a note meeting the first
            // condition must have at least one item, and only that first item's CFOP is checked.
            if (nota.FlagEmissao == "P"
                && nota.Itens[0].CFOP.Codigo.StartsWith("3"))
            {
                try
                {
                    query = "";
                    query += " insert into MVDI ( ";
                    query += " SeqNota,  ";
                    query += " NumeroDI,";
                    query += " TipoDI,";
                    query += " DataDI,";
                    query += " LocalDesembaraco,";
                    query += " UFDesembaraco,";
                    query += " DataDesembaracao,";
                    query += " CodigoExportador,";
                    query += " ValorServico,";
                    query += " ValorBasePIS,";
                    query += " ValorPIS,";
                    query += " DataPagPIS,";
                    query += " ValorBaseCOFINS,";
                    query += " ValorCOFINS,";
                    query += " DataPagCOFINS,";
                    query += " LocalExecucaoServico,";
                    query += " Drawback,";
                    query += " Carimbo,";
                    query += " RegimeEspecial,";
                    query += " ViaTransp,";
                    query += " ValorAFRMM,";
                    query += " FormaIntermediacao,";
                    query += " CNPJAdquirente,";
                    query += " UFAdquirente ";
                    query += " ) values ( ";
                    query += " @SeqNota,  ";
                    query += " @NumeroDI,";
                    query += " @TipoDI,";
                    query += " @DataDI,";
                    query += " @LocalDesembaraco,";
                    query += " @UFDesembaraco,";
                    query += " @DataDesembaracao,";
                    query += " @CodigoExportador,";
                    query += " @ValorServico,";
                    query += " @ValorBasePIS,";
                    query += " @ValorPIS,";
                    query += " @DataPagPIS,";
                    query += " @ValorBaseCOFINS,";
                    query += " @ValorCOFINS,";
                    query += " @DataPagCOFINS,";
                    query += " @LocalExecucaoServico,";
                    query += " @Drawback,";
                    query += " @Carimbo,";
                    query += " @RegimeEspecial,";
                    query += " @ViaTransp,";
                    query += " @ValorAFRMM,";
                    query += " @FormaIntermediacao,";
                    query += " @CNPJAdquirente,";
                    query += " @UFAdquirente ";
                    query += " ) ";

                    command.CommandText = query;
                    command.Parameters.Clear();
                    // The dates and amounts from nota.DI are bound directly. The strings are
                    // trimmed, except LocalExecucaoServico.
                    command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                    command.Parameters.Add(new SqlParameter("@NumeroDI", nota.DI.NumeroDI));
                    command.Parameters.Add(new SqlParameter("@TipoDI", nota.DI.TipoDI.Trim()));
                    command.Parameters.Add(new SqlParameter("@DataDI", nota.DI.DataDI));
                    command.Parameters.Add(new SqlParameter("@LocalDesembaraco", nota.DI.LocalDesembaraco.Trim()));
                    command.Parameters.Add(new SqlParameter("@UFDesembaraco", nota.DI.UfDesembaraco.Trim()));
                    command.Parameters.Add(new SqlParameter("@DataDesembaracao", nota.DI.DataDesembaraco));
                    command.Parameters.Add(new SqlParameter("@CodigoExportador", nota.DI.CodigoExportador.Trim()));
                    command.Parameters.Add(new SqlParameter("@ValorServico", nota.DI.ValorServico));
                    command.Parameters.Add(new SqlParameter("@ValorBasePIS", nota.DI.ValorBasePis));
                    command.Parameters.Add(new SqlParameter("@ValorPIS", nota.DI.ValorPis));
                    command.Parameters.Add(new SqlParameter("@DataPagPIS", nota.DI.DataPagPis));
                    command.Parameters.Add(new SqlParameter("@ValorBaseCOFINS", nota.DI.ValorBaseCofins));
                    command.Parameters.Add(new SqlParameter("@ValorCOFINS", nota.DI.ValorCofins));
                    command.Parameters.Add(new SqlParameter("@DataPagCOFINS", nota.DI.DataPagCofins));
                    command.Parameters.Add(new SqlParameter("@LocalExecucaoServico", nota.DI.LocalExecucaoServico));
                    command.Parameters.Add(new SqlParameter("@Drawback", nota.DI.DrawBack.Trim()));
                    command.Parameters.Add(new SqlParameter("@Carimbo", nota.DI.Carimbo.Trim()));
                    command.Parameters.Add(new SqlParameter("@RegimeEspecial", nota.DI.RegimeEspecial.Trim()));
                    command.Parameters.Add(new SqlParameter("@ViaTransp", nota.DI.ViaTransp.Trim()));
                    command.Parameters.Add(new SqlParameter("@ValorAFRMM", nota.DI.ValorAFRMM));
                    command.Parameters.Add(new SqlParameter("@FormaIntermediacao", nota.DI.FormaIntermediacao.Trim()));
                    command.Parameters.Add(new SqlParameter("@CNPJAdquirente", nota.DI.CnpjAdquirente.Trim()));
                    command.Parameters.Add(new SqlParameter("@UFAdquirente", nota.DI.UfAdquirente.Trim()));
                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    #region Tratamento da exceção

                    throw new Exception("MVDAL - Falha na gravação de DI de nota \n" + ex.Message);

                    #endregion
                }

                // IncluirDIAdicao runs only after the DI row exists, and it sits outside the DI
                // try, so its failures propagate with their own message rather than the DI prefix.
                IncluirDIAdicao(nota, command);
            }

            #endregion

            #region Servico

            // The RPS number and series copy the note's final number and series code, which is why
            // this runs after the header insert and any number assignment. GravarServico then runs
            // for every note that reaches this point.
            nota.Servico.NumeroRPS = nota.Numero;
            nota.Servico.SerieRPS = nota.Serie.Codigo;
            GravarServico(nota, command);

            #endregion

            #region Atualiza outros dados

            // When the origin is "Calnelio", the method returns here. Products, customers, orders
            // and WMS are not updated, and the item costs are not written back.
            if (Modelo.Cadastro.Comum.Origem.Trim() == "Calnelio") return msgRetorno;

            // The product, customer and order updates all receive the full note and the same
            // command. None of them is wrapped in a try here, so their exceptions propagate
            // unchanged. Only the product and order results are added to msgRetorno.
            msgRetorno += ProdutoDAL.Atualizar(nota, command);

            CliforDAL.Atualizar(nota, command);

            msgRetorno += PedidoDAL.Atualizar(nota, command);

            // The WMS update runs only when the business-rule setting SistemaWMS is "S", and its
            // result is not collected.
            if (Modelo.Configuracao.RegraNegocio.SistemaWMS.Equals("S"))
            {
                Persistencia.WMS.WMSDAL.Atualizar(nota, command);
            }

            #endregion

            #region Regravação de dados para efetuar a atualização

            // Any change the update calls above made to the cost fields of these item objects
            // reaches MVItens only through this update. Rows are found by the Seq captured at
            // insert time.
            foreach (MVItem nfi in nota.Itens)
            {
                try
                {
                    // Only the six cost columns are updated. Quantities, prices and every other
                    // column keep the values written at insert time.
                    query = " update MVItens set  " +
                            "   CustoMedioAnterior = @CustoMedioAnterior,  " +
                            "   CustoMedioAtual = @CustoMedioAtual,   " +
                            "   Custo = @Custo,   " +
                            "   CustoVenda = @CustoVenda,  " +
                            "   CustoMedioImportado = @CustoMedioImportado, " +
                            "   CustoUnitImp = @CustoUnitImp  " +
                            "where Seq = @Seq  ";

                    command.CommandText = query;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Seq", nfi.Seq));
                    command.Parameters.Add(new SqlParameter("@CustoMedioAnterior", nfi.CustoMedioAnterior));
                    command.Parameters.Add(new SqlParameter("@CustoMedioAtual", nfi.CustoMedioAtual));
                    command.Parameters.Add(new SqlParameter("@Custo", nfi.Custo));
                    command.Parameters.Add(new SqlParameter("@CustoVenda", nfi.CustoVenda));
                    command.Parameters.Add(new SqlParameter("@CustoMedioImportado", nfi.CustoMedioImportado));
                    command.Parameters.Add(new SqlParameter("@CustoUnitImp", nfi.CustoUnitImp));

                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    #region Tratamento da exceção

                    throw new Exception("MVDAL - Falha na regravação de item " + nseq.ToString() + " de nota \n" + ex.Message);

                    #endregion
                }

            }
            #endregion

            // Returns the collected messages. An empty string means none of the called methods
            // contributed any text.
            return msgRetorno;

        }
    }
}
