/*
 * Reads customer and supplier records from the Clifor table in SQL Server, along with a few lists
 * derived from it. Each method opens its own connection from
 * Modelo.Configuracao.RegraNegocio.Conexao and builds a query that ends in a base where clause. It
 * then hands the command and an optional ParametrosPesquisaClifor to FiltraQuery, and reads the
 * rows into CliFor models, strings or code/name pairs. ListarAPartirLogg feeds Listar: it first
 * asks ListarCodigosClientesAPartirLogg which client codes have insert, change or delete entries
 * in Logg after a given log number, then restricts the filter to those codes. The Logg path
 * overwrites the filter's Ordenacao for its own queries and puts it back afterwards. Every method
 * wraps its database work so that a failure is rethrown as a plain Exception whose text joins a
 * fixed prefix with the original message.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Cadastro;
using Modelo.Pesquisa;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Util = Modelo._Util.Util;

namespace Persistencia.Cadastro
{
    public partial class CliforDAL : Base.PersistenciaBase<CliFor>
    {
        /// <summary>
        /// Returns one CliFor per Clifor row that the filters let through, or an empty list when
        /// none match. filtros may be null and is passed to FiltraQuery as is. Each text column is
        /// trimmed, so a padded code 'C01   ' comes back as 'C01'.
        /// </summary>
        public static List<CliFor> Listar(ParametrosPesquisaClifor filtros = null)
        {
            try
            {
                using (SqlConnection conexao = new(Modelo.Configuracao.RegraNegocio.Conexao))
                {

                    string query = "";
                    query += "select ";
                    query += "  Clifor.Codigo, ";
                    query += "  Clifor.Nome, ";
                    query += "  Clifor.NomeReduzido, ";
                    query += "  Clifor.CNPJ, ";
                    query += "  Clifor.InscEstadual, ";
                    query += "  Clifor.InscMunicipal, ";
                    query += "  Clifor.TipoDoc, ";
                    query += "  Clifor.Doc, ";
                    query += "  Clifor.Endereco, ";
                    query += "  Clifor.Bairro, ";
                    query += "  Clifor.Cidade, ";
                    query += "  Clifor.CEP, ";
                    query += "  Clifor.Estado, ";
                    query += "  Clifor.Pais, ";
                    query += "  Clifor.PontoReferencia, ";
                    query += "  Clifor.Distrito, ";
                    query += "  Clifor.HorarioEntrega, ";
                    query += "  Clifor.CodigoMunicipio, ";
                    query += "  Clifor.EnderecoNumero, ";
                    query += "  Clifor.EnderecoComplemento, ";
                    query += "  Clifor.Territorio, ";
                    query += "  Clifor.GrupoImpostos, ";
                    query += "  Clifor.GrupoPrecos, ";
                    query += "  Clifor.CatCredito, ";
                    query += "  Clifor.Vendedor, ";
                    query += "  Clifor.VendedorLista,";
                    query += "  Clifor.Carteira, ";
                    query += "  Clifor.Centralizadora, ";
                    // Picks the name of the head client. If Centralizadora equals the row's own
                    // Codigo, the row's own short name is used. If it names another code, that
                    // client's short name is looked up. A NULL Centralizadora fails both
                    // comparisons and yields ' ', which the later Trim turns into "". A code with
                    // no matching row gives NULL, which also reads as "".
                    query += "  case";
                    query += "    when Centralizadora = Clifor.Codigo then Clifor.NomeReduzido ";
                    query += "    when Centralizadora <> Clifor.Codigo then (select HClifor.NomeReduzido from Clifor (ReadUncommitted) HClifor where HClifor.Codigo = Clifor.Centralizadora) ";
                    query += "    else ' ' ";
                    query += "  end as CentralizadoraNome, ";
                    query += "  Clifor.Renda, ";
                    query += "  Clifor.Compras, ";
                    query += "  Clifor.DiasAtraso, ";
                    // A client with no stored purchase date reads back as 1900-01-01 rather than
                    // null, and the same holds for the three dates below. DateTime.Parse can then
                    // always be given a value.
                    query += "  coalesce(Clifor.UltimaCompra, '1900-01-01') as UltimaCompra, ";
                    query += "  Clifor.MorAtraso, ";
                    query += "  Clifor.Pessoa, ";
                    // Any value other than 'F', including NULL, is labelled Jurídica.
                    query += "  case";
                    query += "    when Clifor.Pessoa = 'F' then 'Física'";
                    query += "  else  'Jurídica' ";
                    query += "  end as PessoaNome, ";
                    query += "  Clifor.Status, ";
                    // Only 'A' counts as Ativo; every other value and NULL becomes Inativo.
                    query += "  case";
                    query += "   when Clifor.Status = 'A' then 'Ativo'";
                    query += "   else 'Inativo' ";
                    query += "  end as StatusNome, ";
                    query += "  Clifor.Perfil, ";
                    query += "  Clifor.Sexo, ";
                    // A value that is neither 'M' nor 'F', or a NULL, is labelled Jurídico.
                    query += "  case";
                    query += "    when Clifor.Sexo = 'M' then 'Masculino' ";
                    query += "    when Clifor.Sexo = 'F' then 'Feminino' ";
                    query += "    else 'Jurídico' ";
                    query += "  end as SexoNome, ";
                    query += "  Clifor.Contato, ";
                    query += "  Clifor.Telefone, ";
                    query += "  Clifor.Celular, ";
                    query += "  Clifor.Fax, ";
                    query += "  Clifor.EMail, ";
                    query += "  Clifor.EMailNFe, ";
                    query += "  Clifor.EMailFinanceiro, ";
                    query += "  coalesce(Clifor.Data, '1900-01-01') as Data, ";
                    query += "  coalesce(Clifor.DataInclusao, '1900-01-01') as DataInclusao, ";
                    query += "  coalesce(Clifor.DataNascimento, '1900-01-01') as DataNascimento, ";
                    query += "  Clifor.XComissao, ";
                    query += "  Clifor.Texto, ";
                    query += "  Clifor.Arquivo, ";
                    query += "  Clifor.Ficha, ";
                    query += "  Clifor.Filiacao, ";
                    query += "  Clifor.XCusto, ";
                    query += "  Clifor.HabilitacaoSituacao, ";
                    query += "  case";
                    query += "    when Clifor.HabilitacaoSituacao = 'S' then 'Sim' ";
                    query += "    else 'Não' ";
                    query += "   end as HabilitacaoSituacaoNome, ";
                    query += "  Clifor.HabilitacaoData as HabilitacaoDataOriginal, ";
                    // The raw HabilitacaoData column is selected under another name, so the
                    // reader's lookup by name finds this one and a missing date is read as
                    // 1900-01-01.
                    query += "  coalesce(Clifor.HabilitacaoData, '1900-01-01') as HabilitacaoData, ";
                    query += "  Clifor.HabilitacaoCodigo, ";
                    query += "  Clifor.TipoContribuinte, ";
                    // An unknown or NULL TipoContribuinte gives ' ', which is read back as ""
                    // after Trim.
                    query += "  case";
                    query += "    when Clifor.TipoContribuinte = '1' then 'Contribuinte' ";
                    query += "    when Clifor.TipoContribuinte = '2' then 'Isento' ";
                    query += "    when Clifor.TipoContribuinte = '3' then 'Não Contribuinte' ";
                    query += "  else ' ' ";
                    query += "  end as TipoContribuinteNome, ";
                    query += "  Clifor.Qualidade, ";
                    query += "  Clifor.Essencia, ";
                    // The fallback 'Ambos ' has a trailing space, but the reader trims it, so an
                    // unknown Essencia shows the same label as 'A'.
                    query += "  case";
                    query += "   when Clifor.Essencia = 'C' then 'Cliente' ";
                    query += "   when Clifor.Essencia = 'F' then 'Fornecedor' ";
                    query += "   when Clifor.Essencia = 'A' then 'Ambos' ";
                    query += "   else 'Ambos ' ";
                    query += "  end as EssenciaNome, ";
                    query += "  Clifor.DescIncondicional, ";
                    query += "  Clifor.PercRedBaseISS, ";
                    query += "  Clifor.PercRedBasePIS, ";
                    query += "  Clifor.PercRedBaseCOFINS, ";
                    query += "  Clifor.PercRedBaseCSLL, ";
                    query += "  Clifor.PercRedBasePCC, ";
                    query += "  Clifor.CodContabil,";
                    query += "  Clifor.FlagDeducaoPISCOFINS,";
                    query += "  Clifor.FlagDeducaoISS ";
                    // The ReadUncommitted table hint lets the read see rows that other
                    // transactions have not yet committed, and the subquery for CentralizadoraNome
                    // does the same.
                    query += "from Clifor (ReadUncommitted) where 1 = 1 ";
                    List<CliFor> informacoes = new();

                    using (SqlCommand cmd = conexao.CreateCommand())
                    {
                        cmd.CommandText = query;
                        cmd.Connection = conexao;
                        // Allows 120 seconds for this full listing; the other methods here leave
                        // the timeout at its default.
                        cmd.CommandTimeout = 120;
                        cmd.Parameters.Clear();
                        // FiltraQuery gets the command after its text is set and before the
                        // connection opens. Whatever it adds therefore follows the query's where 1
                        // = 1.
                        FiltraQuery(cmd, filtros);

                        conexao.Open();

                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {

                            if (reader is null) return new List<CliFor>();
                            while (reader.Read())
                            {

                                // Vendedor, Endereco and Secundario are written to as members
                                // without being created here. CliFor must therefore come with them
                                // already set, or these assignments throw.
                                CliFor modelo = new();

                                modelo.Codigo = reader["Codigo"]?.ToString().Trim() ?? "";
                                modelo.Nome = reader["Nome"]?.ToString().Trim() ?? "";
                                modelo.NomeReduzido = reader["NomeReduzido"]?.ToString().Trim() ?? "";
                                modelo.CNPJ = reader["CNPJ"]?.ToString().Trim() ?? "";
                                // The state registration is upper-cased here. Further down, an
                                // empty value is replaced by ISENTO.
                                modelo.InscricaoEstadual = reader["InscEstadual"]?.ToString().Trim().ToUpper() ?? "";
                                modelo.TipoDocumento = reader["TipoDoc"]?.ToString().Trim() ?? "";
                                modelo.Documento = reader["Doc"]?.ToString().Trim() ?? "";
                                // Estado is read twice: once into the model itself and again below
                                // into Endereco.Estado and Secundario.Estado.
                                modelo.Estado = reader["Estado"]?.ToString().Trim() ?? "";
                                modelo.CodTerritorio = reader["Territorio"]?.ToString().Trim() ?? "";
                                modelo.CodGrupoImposto = reader["GrupoImpostos"]?.ToString().Trim() ?? "";
                                modelo.CodGrupoPreco = reader["GrupoPrecos"]?.ToString().Trim() ?? "";
                                modelo.CodCatCredito = reader["CatCredito"]?.ToString().Trim() ?? "";
                                modelo.Vendedor.Codigo = reader["Vendedor"]?.ToString().Trim() ?? "";
                                modelo.VendedorLista = reader["VendedorLista"]?.ToString().Trim() ?? "";
                                modelo.CodCarteira = reader["Carteira"]?.ToString().Trim() ?? "";
                                modelo.CodCentralizadora = reader["Centralizadora"]?.ToString().Trim() ?? "";
                                modelo.CentralizadoraNome = reader["CentralizadoraNome"]?.ToString().Trim() ?? "";
                                // A DBNull value turns into "" rather than null, so the ?? "0"
                                // fallback never applies. A NULL in any column parsed as a number
                                // makes the parse throw, which fails the whole listing; the dates
                                // are coalesced to 1900-01-01 in the query.
                                modelo.Renda = decimal.Parse(reader["Renda"]?.ToString().Trim() ?? "0");
                                modelo.Compras = int.Parse(reader["Compras"]?.ToString().Trim() ?? "0");
                                modelo.DiasAtraso = int.Parse(reader["DiasAtraso"]?.ToString().Trim() ?? "0");
                                // Dates pass through text. ToString and DateTime.Parse both use
                                // the current culture, so the value written is the value parsed
                                // back.
                                modelo.UltimaCompra = DateTime.Parse(reader["UltimaCompra"]?.ToString().Trim());
                                modelo.MorAtraso = int.Parse(reader["MorAtraso"]?.ToString().Trim() ?? "0");
                                modelo.Pessoa = reader["Pessoa"]?.ToString().Trim() ?? "";
                                modelo.PessoaNome = reader["PessoaNome"]?.ToString().Trim() ?? "";
                                modelo.Status = reader["Status"]?.ToString().Trim() ?? "";
                                modelo.StatusNome = reader["StatusNome"]?.ToString().Trim() ?? "";
                                modelo.CodPerfil = reader["Perfil"]?.ToString().Trim() ?? "";
                                modelo.Sexo = reader["Sexo"]?.ToString().Trim() ?? "";
                                modelo.SexoNome = reader["SexoNome"]?.ToString().Trim() ?? "";
                                modelo.Data = DateTime.Parse(reader["Data"]?.ToString());
                                modelo.DataInclusao = DateTime.Parse(reader["DataInclusao"]?.ToString());
                                modelo.DataNascimento = DateTime.Parse(reader["DataNascimento"]?.ToString());
                                // XComissao is parsed without Trim. decimal.Parse with default
                                // styles accepts leading and trailing white space anyway.
                                modelo.XComissao = decimal.Parse(reader["XComissao"]?.ToString() ?? "0");
                                modelo.Texto = reader["Texto"]?.ToString().Trim() ?? "";
                                modelo.Arquivo = reader["Arquivo"]?.ToString().Trim() ?? "";
                                modelo.Filiacao = reader["Filiacao"]?.ToString().Trim() ?? "";
                                modelo.Ficha = reader["Ficha"]?.ToString().Trim() ?? "";
                                modelo.XCusto = decimal.Parse(reader["XCusto"].ToString() ?? "0");
                                modelo.InscMunicipal = reader["InscMunicipal"]?.ToString().Trim() ?? "0";
                                modelo.HabilitacaoSituacao = reader["HabilitacaoSituacao"]?.ToString().Trim() ?? "0";
                                modelo.HabilitacaoSituacaoNome = reader["HabilitacaoSituacaoNome"]?.ToString().Trim() ?? "0";
                                modelo.HabilitacaoData = DateTime.Parse(reader["HabilitacaoData"]?.ToString());
                                modelo.HabilitacaoCodigo = reader["HabilitacaoCodigo"]?.ToString().Trim() ?? "0";
                                modelo.EMailNFe = reader["EMailNFe"]?.ToString().Trim() ?? "0";
                                modelo.EMailFinanceiro = reader["EMailFinanceiro"]?.ToString().Trim() ?? "0";
                                modelo.TipoContribuinte = reader["TipoContribuinte"]?.ToString().Trim() ?? "0";
                                // Qualidade has no fallback text, so it depends on the column
                                // holding a number in every row.
                                modelo.Qualidade = decimal.Parse(reader["Qualidade"]?.ToString());
                                modelo.Essencia = reader["Essencia"]?.ToString().Trim() ?? "0";
                                modelo.EssenciaNome = reader["EssenciaNome"]?.ToString().Trim() ?? "0";
                                modelo.DescIncondicional = decimal.Parse(reader["DescIncondicional"]?.ToString().Trim() ?? "0");
                                modelo.PercRedBaseISS = decimal.Parse(reader["PercRedBaseISS"]?.ToString().Trim() ?? "0");
                                modelo.PercRedBasePIS = decimal.Parse(reader["PercRedBasePIS"]?.ToString().Trim() ?? "0");
                                modelo.PercRedBaseCOFINS = decimal.Parse(reader["PercRedBaseCOFINS"]?.ToString().Trim() ?? "0");
                                modelo.PercRedBaseCSLL = decimal.Parse(reader["PercRedBaseCSLL"]?.ToString().Trim() ?? "0");
                                modelo.PercRedBasePCC = decimal.Parse(reader["PercRedBasePCC"]?.ToString().Trim() ?? "0");
                                modelo.CodContabil = reader["CodContabil"]?.ToString().Trim() ?? "0";
                                // The flags take the trimmed column text as stored. The "N"
                                // fallback is not reached, because a NULL already reads as "".
                                modelo.FlagDeducaoPISCOFINS = reader["FlagDeducaoPISCOFINS"]?.ToString().Trim() ?? "N";
                                modelo.FlagDeducaoISS = reader["FlagDeducaoISS"]?.ToString().Trim() ?? "N";
                                // An empty registration becomes "ISENTO". For example, '' gives
                                // "ISENTO", while ' 12ab ' has already become "12AB" and stays so.
                                modelo.InscricaoEstadual = modelo.InscricaoEstadual.Trim().Equals("") ? "ISENTO" : modelo.InscricaoEstadual;

                                // These lines skip the ?. used elsewhere. The result is the same,
                                // because the reader's indexer returns DBNull rather than null for
                                // a NULL column.
                                modelo.Endereco.Logradouro = reader["Endereco"].ToString().Trim();
                                modelo.Endereco.Bairro = reader["Bairro"].ToString().Trim();
                                modelo.Endereco.Cidade = reader["Cidade"].ToString().Trim();
                                modelo.Endereco.CEP = reader["CEP"].ToString().Trim();
                                modelo.Endereco.Estado = reader["Estado"].ToString().Trim();
                                modelo.Endereco.Pais = reader["Pais"].ToString().Trim();
                                modelo.Endereco.PontoReferencia = reader["PontoReferencia"].ToString().Trim();
                                modelo.Endereco.Distrito = reader["Distrito"].ToString().Trim();
                                modelo.Endereco.HorarioEntrega = reader["HorarioEntrega"].ToString().Trim();
                                modelo.Endereco.CodigoMunicipio = reader["CodigoMunicipio"].ToString().Trim();
                                // The street number must be plain integer text. A value such as
                                // '12A' or an empty one makes int.Parse throw, and the whole
                                // listing fails.
                                modelo.Endereco.Numero = int.Parse(reader["EnderecoNumero"].ToString());
                                modelo.Endereco.Complemento = reader["EnderecoComplemento"].ToString().Trim();

                                // Secundario is filled from the same address columns as Endereco.
                                // It also gets the contact name, phones and e-mail, which Endereco
                                // does not receive.
                                modelo.Secundario.Logradouro = reader["Endereco"]?.ToString().Trim() ?? "";
                                modelo.Secundario.Bairro = reader["Bairro"]?.ToString().Trim() ?? "";
                                modelo.Secundario.Cidade = reader["Cidade"]?.ToString().Trim() ?? "";
                                modelo.Secundario.CEP = reader["CEP"]?.ToString().Trim() ?? "";
                                modelo.Secundario.Estado = reader["Estado"]?.ToString().Trim() ?? "";
                                modelo.Secundario.Pais = reader["Pais"]?.ToString().Trim() ?? "";
                                modelo.Secundario.PontoReferencia = reader["PontoReferencia"]?.ToString().Trim() ?? "";
                                modelo.Secundario.Distrito = reader["Distrito"]?.ToString().Trim() ?? "";
                                modelo.Secundario.HorarioEntrega = reader["HorarioEntrega"]?.ToString().Trim() ?? "";
                                modelo.Secundario.CodigoMunicipio = reader["CodigoMunicipio"]?.ToString().Trim() ?? "";
                                modelo.Secundario.Numero = int.Parse(reader["EnderecoNumero"]?.ToString().Trim() ?? "0");
                                modelo.Secundario.Complemento = reader["EnderecoComplemento"]?.ToString().Trim() ?? "0";
                                modelo.Secundario.Contato = reader["Contato"]?.ToString().Trim() ?? "";
                                modelo.Secundario.TelefonePrincipal = reader["Telefone"]?.ToString().Trim() ?? "";
                                // The WhatsApp phone is taken from the Fax column, and the other
                                // phone from Celular.
                                modelo.Secundario.TelefoneWhatsApp = reader["Fax"]?.ToString().Trim() ?? "";
                                modelo.Secundario.TelefoneOutros = reader["Celular"]?.ToString().Trim() ?? "";
                                modelo.Secundario.EMail = reader["EMail"]?.ToString().Trim() ?? "";

                                informacoes.Add(modelo);

                            }
                        }

                    }

                    // The list is returned from inside the using block, so the connection is
                    // disposed only after every row has been read.
                    return informacoes;

                }
            }
            catch (Exception erro)
            {
                // Only the inner message is carried into the new exception; its type and stack
                // trace are not kept.
                throw new Exception("CliforDAL - Falha na listagem de Clifor. \n" + erro.Message);
            }
        }

        /// <summary>
        /// Returns full CliFor records only for clients whose log entries are newer than
        /// ultimoNumeroProcessado. It also reports, through ultimoNumeroAtualizar, the log number
        /// to use as the next checkpoint. The checkpoint advances even when the returned list is
        /// empty.
        /// </summary>
        public static List<CliFor> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaClifor filtros = null)
        {
            try
            {

                List<CliFor> informacoes = new();

                // When filtros is null, a temporary filter is used for the Logg queries. It is not
                // the same object as the one created below for Listar.
                List<string> clientesRetornar = ListarCodigosClientesAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, filtros ?? new());

                if (clientesRetornar is null) return informacoes;
                // No changed clients means no second query. ultimoNumeroAtualizar has already been
                // set by the call above.
                if (clientesRetornar.Count == 0) return informacoes;

                filtros ??= new();

                // When the caller passed a filter, the caller's own object is the one given the
                // code list. Listar then runs with it.
                filtros.FiltrarPorCodigoCliente(clientesRetornar);

                // Listar opens a second connection. A client changed between the two reads is
                // returned as it stands at this second read.
                return Listar(filtros);
            }
            catch (Exception erro)
            {
                // The prefix names ListarAPartir, but the inner message still comes from whichever
                // step failed.
                throw new Exception("CliforDAL - Falha ao executar método ListarAPartir. \n" + erro.Message);
            }
        }

        /// <summary>
        /// Collects the distinct codes of clients with logged inserts, changes or deletions after
        /// ultimoNumeroProcessado, and sets ultimoNumeroAtualizar to the highest such log number.
        /// The inner join to Clifor means a client whose row no longer exists is not returned, even
        /// for an 'excl' entry. filtros must not be null here, because its Ordenacao is read and
        /// written.
        /// </summary>
        public static List<string> ListarCodigosClientesAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaClifor filtros)
        {

            List<string> clientesRetornar = new();
            // The out value must be set before the method can return. This default is what the
            // caller gets when the max query finds nothing.
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            List<string> logsCliFor = new()
            {
                "FmClifor",
                "Clifor",
                "CliforTipo"
            };

            // Produces the text 'fmclifor','clifor','clifortipo' for the IN list. It matches
            // because the queries compare lower(trim(Logg.Tabela)).
            string textoLogSeparadoPorVirgula = string.Join(',', logsCliFor.Select(log => "'" + log.ToLower() + "'").ToList());



            // Kept so the caller's ordering can be put back once both queries have run.
            string ordenacaoOriginal = filtros.Ordenacao;

            string queryTraz = ""
                + " select DISTINCT "
                + "     Logg.Codigo AS Codigo " // mudado para distinct pq um cliente pode ter seu log diversas vezes atualizado.
                + "  from "
                + "      Logg (ReadUncommitted) "
                + "     inner join Clifor on Clifor.codigo = Logg.Codigo"
                + " where "
                + "      Logg.Numero > @UltimoNumeroProcessado "
                + "      and Logg.Codigo  <> '' "
                + "      and Logg.Codigo is not null "
                + "      and lower(trim(Logg.Tabela)) in (" + textoLogSeparadoPorVirgula + ")"
                + "      and lower(trim(Logg.Operacao)) in ('incl', 'alte', 'excl')  "; // apenas clientes que sofreram estas alterações deverão ser atualizados.

            // Uses the same conditions as queryTraz but returns only the highest matching log
            // number. That number becomes the next checkpoint.
            string queryUltimoNumero = ""
                + " select "
                + "      Max(Logg.Numero) as Numero  "
                + "  from "
                + "     Logg"
                + "     inner join Clifor on Clifor.codigo = Logg.Codigo"
                + " where "
                + "      Logg.Numero > @UltimoNumeroProcessado "
                + "      and Logg.Codigo  <> '' "
                + "      and Logg.Codigo is not null "
                + "      and lower(trim(Logg.Tabela)) in (" + textoLogSeparadoPorVirgula + ")"
                + "      and lower(trim(Logg.Operacao)) in ('incl', 'alte', 'excl')  "; // apenas clientes que sofreram estas alterações deverão ser atualizados.

            try
            {

                using (SqlConnection conexao = new(Modelo.Configuracao.RegraNegocio.Conexao))
                {

                    // One command object serves both queries in turn over the same open
                    // connection.
                    using (SqlCommand cmd = new())
                    {

                        cmd.Connection = conexao;
                        cmd.CommandText = queryUltimoNumero;

                        filtros.Ordenacao = " "; // Retirando ordenação original.
                        FiltraQuery(cmd, filtros);

                        // The checkpoint parameter is added after FiltraQuery, which runs again
                        // for the second query.
                        cmd.Parameters.Add(new SqlParameter("@UltimoNumeroProcessado", ultimoNumeroProcessado));

                        conexao.Open();
                        object ultimoNumeroLido = cmd.ExecuteScalar();
                        // For example, a checkpoint of 1000 with matching entries 1003 and 1007
                        // gives 1007. With no match the query returns NULL, and the checkpoint
                        // stays at 1000.
                        ultimoNumeroAtualizar = ultimoNumeroLido is null || ultimoNumeroLido is DBNull ? ultimoNumeroProcessado : Util.ConverteParaInteiro(ultimoNumeroLido);

                        // The maximum is read before the codes. A log row written between the two
                        // queries may be listed now and again on the next call, but it falls above
                        // the saved checkpoint and is not skipped.
                        cmd.CommandText = queryTraz;
                        // Clearing removes the parameters from the first run, so the same names
                        // are not added twice when FiltraQuery and the checkpoint are applied
                        // again.
                        cmd.Parameters.Clear();
                        // The ordering is set to Logg.Codigo, the only column this DISTINCT select
                        // returns.
                        filtros.Ordenacao = " Logg.Codigo ASC   ";
                        FiltraQuery(cmd, filtros);
                        cmd.Parameters.Add(new SqlParameter("@UltimoNumeroProcessado", ultimoNumeroProcessado));

                        // The connection opened for the max query is still open and is reused
                        // here.
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // A client logged several times after the checkpoint appears once,
                                // because of the DISTINCT.
                                clientesRetornar.Add(Util.ConverteParaString(reader["Codigo"]));
                            }
                        }

                    }

                }

            }
            catch (Exception erro)
            {
                throw new Exception("LoggDAL - Falha na leitura de ListarCodigosClientesAPartir.\n" + erro.Message);
            }

            // The original ordering is restored only on success. If an exception is thrown, the
            // filter keeps the ordering text set above.
            filtros.Ordenacao = ordenacaoOriginal;

            return clientesRetornar;

        }

        /// <summary>
        /// Returns a code and name pair for each client-to-route link in RotasCliFor whose route
        /// and client both exist. There is no DISTINCT, so a route used by three clients appears
        /// three times.
        /// </summary>
        public static List<Modelo.Configuracao.CodigoNomeModelo> ListarRotasEmUso(ParametrosPesquisaClifor filtros = null)
        {
            try
            {
                using (SqlConnection conexao = new(Modelo.Configuracao.RegraNegocio.Conexao))
                {

                    string query = @"SELECT 
    RotasCliFor.Rota AS Codigo,
    Rotas.Nome
FROM RotasCliFor (ReadUncommitted)
INNER JOIN rotas ON Rotas.Codigo = RotasCliFor.Rota
INNER JOIN Clifor ON clifor.Codigo = RotasCliFor.CliFor
WHERE 1 = 1";

                    List<Modelo.Configuracao.CodigoNomeModelo> informacoes = new();

                    using (SqlCommand cmd = conexao.CreateCommand())
                    {
                        cmd.CommandText = query;
                        // filtros may be null and is passed to FiltraQuery as is. This command
                        // keeps the default timeout.
                        FiltraQuery(cmd, filtros);

                        conexao.Open();

                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader is null) return new List<Modelo.Configuracao.CodigoNomeModelo>();

                            while (reader.Read())
                            {
                                Modelo.Configuracao.CodigoNomeModelo modelo = new();
                                modelo.Codigo = Util.ConverteParaString(reader["Codigo"]);
                                modelo.Nome = Util.ConverteParaString(reader["Nome"]);

                                informacoes.Add(modelo);

                            }
                        }

                    }

                    return informacoes;

                }
            }
            catch (Exception erro)
            {
                throw new Exception("CliforDAL - Falha na listagem de Rotas de clientes. \n" + erro.Message);
            }
        }

        /// <summary>
        /// Returns each distinct GrupoPrecos value found among the Clifor rows the filters let
        /// through. A NULL group, if present, is one of the rows read.
        /// </summary>
        public static List<string> ListarGruposPrecosEmUso(ParametrosPesquisaClifor filtros = null)
        {
            try
            {
                using (SqlConnection conexao = new(Modelo.Configuracao.RegraNegocio.Conexao))
                {

                    string query = @"
   select distinct 
      Clifor.grupoPrecos GrupoPrecos
  from 
     Clifor 
  where 
     1 = 1 ";

                    List<string> informacoes = new();

                    using (SqlCommand cmd = conexao.CreateCommand())
                    {
                        cmd.CommandText = query;
                        // The query reads Clifor without the ReadUncommitted hint that Listar
                        // uses.
                        FiltraQuery(cmd, filtros);

                        conexao.Open();

                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {

                            if (reader is null) return new List<string>();
                            while (reader.Read())
                            {
                                informacoes.Add(Util.ConverteParaString(reader["GrupoPrecos"]));
                            }
                        }

                    }

                    return informacoes;

                }
            }
            catch (Exception erro)
            {
                throw new Exception("CliforDAL - Falha na listagem de Clifor. \n" + erro.Message);
            }
        }

        /// <summary>
        /// Returns the bare Codigo of every Clifor row the filters let through. It is a light
        /// alternative to Listar when only the keys are needed.
        /// </summary>
        public static List<string> ListarCodigosClientes(ParametrosPesquisaClifor filtros = null)
        {
            try
            {
                using (SqlConnection conexao = new(Modelo.Configuracao.RegraNegocio.Conexao))
                {

                    string query = "";
                    query += "   select  ";
                    query += "      Codigo ";
                    query += "   from Clifor ";
                    query += "   where 1 = 1 ";

                    List<string> informacoes = new();

                    using (SqlCommand cmd = conexao.CreateCommand())
                    {
                        cmd.CommandText = query;
                        FiltraQuery(cmd, filtros);

                        conexao.Open();

                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {

                            if (reader is null) return new List<string>();
                            while (reader.Read())
                            {
                                // No ORDER BY is written here, so the order of the codes depends
                                // on what FiltraQuery adds.
                                informacoes.Add(Util.ConverteParaString(reader["Codigo"]));
                            }
                        }

                    }

                    return informacoes;

                }
            }
            catch (Exception erro)
            {
                // The prefix names a different method, but the inner message still reports the
                // actual failure.
                throw new Exception("CliforDAL - Falha em ListarCodigosAtivosPorVendedor. \n" + erro.Message);
            }
        }

    }
}
