/*
 * Reads, lists, validates, inserts, updates and deletes salesperson rows in SQL Server, and feeds
 * a point-of-sale sync from the Logg table. Most methods build fixed SQL text, run it on a new
 * connection opened from RegraNegocio.Conexao, and copy each column into a Vendedor, trimming text
 * and parsing the commission as a decimal. Incluir and Alterar first run Consistir, which gathers
 * one message line per failed field check, and then Existe, and they write only when both pass.
 * Incluir, Alterar and Excluir each add a Logg entry after their statement runs, and
 * ListarPdvAPartir later reads those entries to report what changed since a given log number. The
 * overload Alterar(antiga, nova, excluir) moves one code to another across several tables inside
 * one transaction.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Data.Common;

using Modelo;
using Modelo.Cadastro;
using Modelo.Pesquisa;
using Modelo._Util;
using Modelo.Configuracao;
using Persistencia._Util;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// Data access for the Vendedores table: read, list, point-of-sale sync, validation, save,
    /// selection lists and moving references from one salesperson to another.
    /// </summary>
    public class VendedorDAL
    {
        /// <summary>
        /// Opens its own connection and hands a fresh command to the overload below. Returns an
        /// empty string when found, or a message when not found.
        /// </summary>
        public static string Ler(Vendedor vendedor)
        {
            string ret = "";

            // The connection is disposed when this using block ends, which also happens after the
            // return inside it, so the command created here must not be kept or reused after the
            // call.
            using (var cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                // CreateCommand already ties the command to cn. The Connection assignment below
                // sets the same link again, and the overload relies on that link when it runs the
                // reader.
                var cm = cn.CreateCommand();
                cm.Connection = cn;
                // All query and mapping work happens in the overload. Its result, empty for a hit
                // or a message for a miss, is passed straight back, and its exceptions reach the
                // caller unchanged.
                ret = Ler(vendedor, cm);
                return ret;
            }
        }

        /// <summary>
        /// Reuses the caller's command, so it can run on a caller's open connection. Parameters are
        /// cleared first, so earlier parameters on that command are lost.
        /// </summary>
        public static string Ler(Vendedor vendedor, SqlCommand command)
        {
            string ret = "";
            try
            {
                // The lookup tables are inner-joined through the where clause. A salesperson whose
                // Estado, Territorio, Filial or Equipe has no matching row is reported as not
                // found, even if the Vendedores row exists.
                string sql = "select top 1 " +
                       "     Vendedores.Codigo, " +
                       "     Vendedores.Nome, " +
                       "     Vendedores.NomeReduzido, " +
                       "     Vendedores.CNPJ, " +
                       "     Vendedores.InscEstadual, " +
                       "     Vendedores.TipoDoc, " +
                       "     Vendedores.Doc, " +
                       "     Vendedores.Endereco, " +
                       "     Vendedores.Bairro, " +
                       "     Vendedores.Cidade, " +
                       "     Vendedores.CEP, " +
                       "     Vendedores.Estado, " +
                       "     Vendedores.Pais, " +
                       "     Vendedores.Territorio, " +
                       "     Vendedores.Pessoa, " +
                       "     case " +
                       "      when Vendedores.Pessoa = 'F' then 'Física' " +
                       "      when Vendedores.Pessoa = 'J' then 'Jurídica' " +
                       "      else 'Física' " +
                       "     end as PessoaNome, " +
                       "     Vendedores.Status, " +
                       "     case " +
                       "      when Vendedores.Status = 'A' then 'Ativa' " +
                       "      when Vendedores.Status = 'I' then 'Inativa' " +
                       "      else 'Ativa' " +
                       "     end as StatusNome, " +
                       "     Vendedores.Filial, " +
                       "     Vendedores.Equipe, " +
                       "     Vendedores.Tipo, " +
                       "     case " +
                       "      when Vendedores.Tipo = 'I' then 'Interno' " +
                       "      when Vendedores.Tipo = 'E' then 'Externo' " +
                       "      when Vendedores.Tipo = 'R' then 'Representante' " +
                       "      when Vendedores.Tipo = 'C' then 'Comprador' " +
                       "      when Vendedores.Tipo = 'G' then 'Gerente' " +
                       "      when Vendedores.Tipo = 'P' then 'Promotor' " +
                       "      else 'Interno' " +
                       "     end as TipoNome, " +
                       "     Vendedores.Telefone, " +
                       "     Vendedores.Celular, " +
                       "     Vendedores.EMail, " +
                       "     Vendedores.XComissao, " +
                       "     Estados.Nome as EstadoNome, " +
                       "     Territorios.Nome as TerritorioNome, " +
                       "     Filiais.Nome as FilialNome, " +
                       "     Equipes.Nome as EquipeNome " +
                       "       from Estados, Territorios, Filiais, Equipes, Vendedores " +
                       "      where Vendedores.Codigo  = @Codigo " +
                       "        and Estados.Sigla      = Vendedores.Estado " +
                       "        and Territorios.Codigo = Vendedores.Territorio " +
                       "        and Filiais.Codigo     = Vendedores.Filial " +
                       "        and Equipes.Codigo     = Vendedores.Equipe ";

                // The command text is replaced outright, so any earlier statement on a reused
                // command is discarded along with its parameters below.
                command.CommandText = sql;
                command.Parameters.Clear();
                // The code is trimmed before matching, so trailing spaces in the input do not stop
                // a match.
                command.Parameters.Add(new SqlParameter("@Codigo", vendedor.Codigo.Trim()));

                // Stays false when no row comes back. The loop then leaves the object untouched,
                // and a message is returned instead of an exception.
                bool achou = false;
                // The reader is closed by this using block before the method returns. A caller's
                // connection can then run its next command, because SqlClient allows only one open
                // reader per connection unless multiple result sets are enabled.
                using (var reader = command.ExecuteReader())
                {
                    // With top 1 and a single code in the where clause, the loop body runs once or
                    // not at all. The loop form only wraps the Read call.
                    while (reader.Read())
                    {
                        achou = true;
                        // Codigo is overwritten with the stored value, trimmed, so after a hit the
                        // object holds the database's form of the code rather than the caller's
                        // input. Before this, a null Codigo on the passed object makes the earlier
                        // Trim throw, and that is reported as a read failure.
                        vendedor.Codigo = reader["Codigo"].ToString().Trim();
                        vendedor.Nome = reader["Nome"].ToString().Trim();
                        vendedor.NomeReduzido = reader["NomeReduzido"].ToString().Trim();
                        vendedor.CNPJ = reader["CNPJ"].ToString().Trim();
                        vendedor.InscEstadual = reader["InscEstadual"].ToString().Trim();
                        vendedor.TipoDoc = reader["TipoDoc"].ToString().Trim();
                        vendedor.Doc = reader["Doc"].ToString().Trim();
                        // The address columns are stored flat in Vendedores but are copied into
                        // the nested Endereco object. Endereco must be non-null on the passed
                        // object, or this line throws and the whole read fails through the catch
                        // below.
                        vendedor.Endereco.Logradouro = reader["Endereco"].ToString().Trim();
                        vendedor.Endereco.Bairro = reader["Bairro"].ToString().Trim();
                        vendedor.Endereco.Cidade = reader["Cidade"].ToString().Trim();
                        vendedor.Endereco.CEP = reader["CEP"].ToString().Trim();
                        vendedor.Endereco.Estado = reader["Estado"].ToString().Trim();
                        vendedor.Endereco.Pais = reader["Pais"].ToString().Trim();
                        vendedor.CodTerritorio = reader["Territorio"].ToString().Trim();
                        vendedor.Pessoa = reader["Pessoa"].ToString().Trim();
                        vendedor.Status = reader["Status"].ToString().Trim();
                        vendedor.CodFilial = reader["Filial"].ToString().Trim();
                        vendedor.CodEquipe = reader["Equipe"].ToString().Trim();
                        vendedor.Tipo = reader["Tipo"].ToString().Trim();
                        // Telefone maps to TelefonePrincipal and Celular to TelefoneWhatsApp.
                        // Incluir and Alterar write them back through the same pairs, so a round
                        // trip keeps each number in its column.
                        vendedor.Endereco.TelefonePrincipal = reader["Telefone"].ToString().Trim();
                        vendedor.Endereco.TelefoneWhatsApp = reader["Celular"].ToString().Trim();
                        vendedor.Endereco.EMail = reader["EMail"].ToString().Trim();
                        // Parsed without a null guard. A NULL XComissao becomes an empty string,
                        // which fails here and is rethrown as a read failure.
                        vendedor.XComissao = decimal.Parse(reader["XComissao"].ToString());
                        // These display names come from the CASE expressions in the query, so an
                        // unknown code still gets a name. For example, a stored Tipo of 'X' leaves
                        // Tipo as 'X' but sets TipoNome to 'Interno', because the else branch
                        // supplies it.
                        vendedor.PessoaNome = reader["PessoaNome"].ToString().Trim();
                        vendedor.StatusNome = reader["StatusNome"].ToString().Trim();
                        vendedor.TipoNome = reader["TipoNome"].ToString().Trim();
                    }
                }
                if (!achou)
                {
                    // The loop never ran on this path, so vendedor.Codigo still holds the caller's
                    // value, untrimmed, and the message shows it exactly as it was passed in.
                    ret = "Não existe vendedor " + vendedor.Codigo;
                }
            }
            catch (Exception ex)
            {
                // Every failure, including parse errors, surfaces as a plain Exception that
                // carries only the inner message.
                throw new Exception("VendedorDAL - Falha na leitura de vendedor. \n" + ex.Message);
            }
            // An empty string means the object was filled. A missing salesperson does not throw,
            // so callers have to test the returned text to tell a hit from a miss.
            return ret;
        }

        /// <summary>
        /// With no parameters, every salesperson that has matching lookup rows is returned, in no
        /// defined order.
        /// </summary>
        public static List<Vendedor> Listar(ParametrosPesquisaVendedor parametros = null)
        {
            try
            {
                var ret = new List<Vendedor>();

                // The select list matches Ler without top 1, so the same CASE fallbacks apply to
                // every row: 'Física' for Pessoa, 'Ativa' for Status and 'Interno' for Tipo when
                // the stored code is not listed.
                var sql = "";
                sql += " select ";
                sql += " Vendedores.Codigo, ";
                sql += " Vendedores.Nome, ";
                sql += " Vendedores.NomeReduzido, ";
                sql += " Vendedores.CNPJ, ";
                sql += " Vendedores.InscEstadual, ";
                sql += " Vendedores.TipoDoc, ";
                sql += " Vendedores.Doc, ";
                sql += " Vendedores.Endereco, ";
                sql += " Vendedores.Bairro, ";
                sql += " Vendedores.Cidade, ";
                sql += " Vendedores.CEP, ";
                sql += " Vendedores.Estado, ";
                sql += " Vendedores.Pais, ";
                sql += " Vendedores.Territorio, ";
                sql += " Vendedores.Pessoa, ";
                sql += " case ";
                sql += "  when Vendedores.Pessoa = 'F' then 'Física' ";
                sql += "  when Vendedores.Pessoa = 'J' then 'Jurídica' ";
                sql += "  else 'Física' ";
                sql += " end as PessoaNome, ";

                sql += " Vendedores.Status, ";
                sql += " case ";
                sql += "  when Vendedores.Status = 'A' then 'Ativa' ";
                sql += "  when Vendedores.Status = 'I' then 'Inativa' ";
                sql += "  else 'Ativa' ";
                sql += " end as StatusNome, ";

                sql += " Vendedores.Filial, ";
                sql += " Vendedores.Equipe, ";
                sql += " Vendedores.Tipo, ";
                sql += " case ";
                sql += "  when Vendedores.Tipo = 'I' then 'Interno' ";
                sql += "  when Vendedores.Tipo = 'E' then 'Externo' ";
                sql += "  when Vendedores.Tipo = 'R' then 'Representante' ";
                sql += "  when Vendedores.Tipo = 'C' then 'Comprador' ";
                sql += "  when Vendedores.Tipo = 'G' then 'Gerente' ";
                sql += "  when Vendedores.Tipo = 'P' then 'Promotor' ";
                sql += "  else 'Interno' ";
                sql += " end as TipoNome, ";

                sql += " Vendedores.Telefone, ";
                sql += " Vendedores.Celular, ";
                sql += " Vendedores.EMail, ";
                sql += " Vendedores.XComissao, ";
                sql += " Estados.Nome as EstadoNome, ";
                sql += " Territorios.Nome as TerritorioNome, ";
                sql += " Filiais.Nome as FilialNome, ";
                sql += " Equipes.Nome as EquipeNome ";
                // Same joins as Ler, so rows with a missing lookup entry are left out of the list.
                sql += "   from Vendedores, Estados, Territorios, Filiais, Equipes ";
                sql += "  where Estados.Sigla      = Vendedores.Estado ";
                sql += "    and Territorios.Codigo = Vendedores.Territorio ";
                sql += "    and Filiais.Codigo     = Vendedores.Filial ";
                sql += "    and Equipes.Codigo     = Vendedores.Equipe ";

                // The connection object is created here but opened only after FiltraQuery has
                // finished the SQL. A rejected Ordenacao therefore throws before any round trip to
                // the server.
                using (var cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (var cm = cn.CreateCommand())
                    {
                        cm.CommandText = sql;

                        // Filters, order by and paging are appended to CommandText before the
                        // connection opens. Nothing may be added to the SQL after this call.
                        FiltraQuery(cm, parametros);

                        cn.Open();
                        using (var reader = cm.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                Vendedor vendedor = new Vendedor();
                                // A NULL column comes back from the reader as DBNull, whose
                                // ToString is empty. Text fields therefore read as empty strings,
                                // and the Trim call never sees null.
                                vendedor.Codigo = reader["Codigo"]?.ToString().Trim() ?? "";
                                vendedor.Nome = reader["Nome"]?.ToString().Trim() ?? "";
                                vendedor.NomeReduzido = reader["NomeReduzido"]?.ToString().Trim() ?? "";
                                vendedor.CNPJ = reader["CNPJ"]?.ToString().Trim() ?? "";
                                vendedor.InscEstadual = reader["InscEstadual"]?.ToString().Trim() ?? "";
                                vendedor.TipoDoc = reader["TipoDoc"]?.ToString().Trim() ?? "";
                                vendedor.Doc = reader["Doc"]?.ToString().Trim() ?? "";
                                vendedor.Endereco.Logradouro = reader["Endereco"]?.ToString().Trim() ?? "";
                                vendedor.Endereco.Bairro = reader["Bairro"]?.ToString().Trim() ?? "";
                                vendedor.Endereco.Cidade = reader["Cidade"]?.ToString().Trim() ?? "";
                                vendedor.Endereco.CEP = reader["CEP"]?.ToString().Trim() ?? "";
                                vendedor.Endereco.Estado = reader["Estado"]?.ToString().Trim() ?? "";
                                vendedor.Endereco.Pais = reader["Pais"]?.ToString().Trim() ?? "";
                                vendedor.CodTerritorio = reader["Territorio"]?.ToString().Trim() ?? "";
                                vendedor.Pessoa = reader["Pessoa"]?.ToString().Trim() ?? "";
                                vendedor.Status = reader["Status"]?.ToString().Trim() ?? "";
                                vendedor.CodFilial = reader["Filial"]?.ToString().Trim() ?? "";
                                vendedor.CodEquipe = reader["Equipe"]?.ToString().Trim() ?? "";
                                vendedor.Tipo = reader["Tipo"]?.ToString().Trim() ?? "";
                                vendedor.Endereco.TelefonePrincipal = reader["Telefone"]?.ToString().Trim() ?? "";
                                vendedor.Endereco.TelefoneWhatsApp = reader["Celular"]?.ToString().Trim() ?? "";
                                vendedor.Endereco.EMail = reader["EMail"]?.ToString().Trim() ?? "";
                                // Same rule as Ler: a NULL commission makes decimal.Parse throw,
                                // and the whole list fails.
                                vendedor.XComissao = decimal.Parse(reader["XComissao"]?.ToString().Trim() ?? "");
                                vendedor.PessoaNome = reader["PessoaNome"]?.ToString().Trim() ?? "";
                                vendedor.StatusNome = reader["StatusNome"]?.ToString().Trim() ?? "";
                                vendedor.TipoNome = reader["TipoNome"]?.ToString().Trim() ?? "";

                                // Rows are added in the order the reader returns them. That order
                                // is defined only when FiltraQuery appended an order by, either
                                // from Ordenacao or the paging default.
                                ret.Add(vendedor);
                            }
                        }
                    }
                }
                return ret;
            }
            catch (Exception ex)
            {
                // This wrap also catches the ArgumentException thrown by FiltraQuery, so a
                // rejected Ordenacao reaches the caller as a plain Exception with this prefix and
                // the original message after a line break.
                throw new Exception("VendedorDAL - Falha na lista de vendedor. \n" + ex.Message);
            }
        }


        /// <summary>
        /// Appends where conditions, an optional order by and optional paging to the command. Null
        /// parametros leaves the command unchanged.
        /// </summary>
        public static SqlCommand FiltraQuery(SqlCommand command, ParametrosPesquisaVendedor parametros)
        {
            #region VERIFICA SE A LISTA DE PARAMETROS NÃO É NULA
            if (parametros == null)
                return command;
            #endregion

            #region MONTA OS FILTROS DO SQL
            // The filters are applied before the order by and paging below, because any condition
            // they add to the text must come before order by in the final SQL. Each call gets the
            // qualified column name, the search value and the same command.
            UtilPersistencia.FiltraQuery("Vendedores.Codigo", parametros.Codigo, command, pColuna: "");

            UtilPersistencia.FiltraQuery("Vendedores.Nome", parametros.Nome, command, pColuna: "");

            UtilPersistencia.FiltraQuery("Vendedores.NomeReduzido", parametros.NomeReduzido, command, pColuna: "");

            UtilPersistencia.FiltraQuery("Vendedores.CNPJ", parametros.CNPJ, command, pColuna: "");

            UtilPersistencia.FiltraQuery("Vendedores.Territorio", parametros.Territorio, command, pColuna: "");

            UtilPersistencia.FiltraQuery("Vendedores.Email", parametros.Email, command, pColuna: "");

            #endregion

            #region ORDENAÇÃO DA PAGINAÇÃO

            // Ordenacao is concatenated into the SQL, so only a comma list of identifiers is let
            // through. Identifiers may contain dots and brackets, and each may be followed by asc
            // or desc. For example, "Vendedores.Nome desc, Codigo" passes, while anything with
            // quotes, parentheses or semicolons throws before the text is appended.
            if (!Util.StringVaziaNulaEmBranco(parametros.Ordenacao) &&
                !Regex.IsMatch(parametros.Ordenacao, @"\A\s*[\w\.\[\]]+(\s+(asc|desc))?\s*(,\s*[\w\.\[\]]+(\s+(asc|desc))?\s*)*\z", RegexOptions.IgnoreCase))
            {
                // ArgumentException is thrown directly. FiltraQuery has no try block of its own,
                // so whether the caller sees it wrapped depends on the caller. Listar wraps it as
                // a list failure.
                throw new ArgumentException("VendedorDAL - Ordenação inválida. " + parametros.Ordenacao);
            }

            // An empty or blank Ordenacao adds no order by here. Paging below then supplies its
            // own.
            command.CommandText += Util.StringVaziaNulaEmBranco(parametros.Ordenacao) ? "" : " order by " + parametros.Ordenacao + " ";

            #endregion

            #region PAGINAÇÃO
            //traz os dados realizando o filtro e a paginação
            if (parametros.AtivaPaginacao)
            {
                //Se a ordenação não for informada, é passada uma ordenação padrão para dar certo a paginação
                if (Util.StringVaziaNulaEmBranco(parametros.Ordenacao))
                    command.CommandText += " order by Vendedores.Nome ";
                
                // Paging needs a defined order, which is why Vendedores.Nome is forced above when
                // none was given. The order by must already be in the text before this rewrite.
                command.CommandText = UtilPersistencia.InserePaginacaoQuery(command.CommandText, parametros.PaginaAtual, parametros.ItensPorPagina);
            }
                
            #endregion

            // The same command is returned with CommandText changed in place. Listar ignores the
            // return value and keeps using its own reference, which holds the same changes.
            return command;
        }
        /// <summary>
        /// Exact match on Codigo with no trimming, unlike Ler.
        /// </summary>
        public static bool Existe(string codigo)
        {
            // Starts true and turns false only on a zero count. Two or more rows with the same
            // code therefore also report true.
            bool existe = true;

            using (var cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                var cm = cn.CreateCommand();
                cm.Connection = cn;
                try
                {
                    cm.CommandText = "select count(*) from Vendedores where Codigo = @Codigo ";
                    cm.Parameters.Clear();
                    cm.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // count(*) returns an int in SQL Server, so the cast holds.
                    int quantidade = (int)cm.ExecuteScalar();
                    if (quantidade == 0)
                    {
                        existe = false;
                    }

                }
                catch (Exception ex)
                {
                    // Connection and query errors surface as an exception, never as false. Incluir
                    // therefore cannot mistake a database failure for a free code and go on to
                    // insert.
                    throw new Exception("VendedorDAL - Falha em ver se existe de vendedor. \n" + ex.Message);
                }
                return existe;
            }
        }



        /// <summary>
        /// Returns the salespeople touched in Logg after idUltimoProc, one row per code.
        /// idUltimoProc is written into the SQL as a number, not a parameter.
        /// </summary>
        public static List<Vendedor> ListarPdvAPartir(long idUltimoProc, out long ultimoNumeroAtualizar, ParametrosPesquisaVendedor parametros = null)
        {
            // Starts at the caller's value, so an empty result leaves the sync position where it
            // was.
            ultimoNumeroAtualizar = idUltimoProc;
            try
            {
                var ret = new List<Vendedor>();

                var sql  = "";
                    sql += " select ";
                    // LogNumero is the Numero of the log entry. It only feeds
                    // ultimoNumeroAtualizar and is not stored on the Vendedor that is returned.
                    sql += " Lg.Numero LogNumero, ";
                    // The code comes from Logg, not from Vendedores, so it is present even when
                    // the salesperson row no longer exists and every other column falls back to
                    // its Coalesce value.
                    sql += " Lg.Codigo, ";
                    // Deleted salespeople have no Vendedores row after the left join. They still
                    // come back, with Nome 'EXCLUIDO', Status 'I' and empty fields, so the point
                    // of sale can remove them.
                    sql += " Coalesce(Vendedores.Nome, 'EXCLUIDO') Nome, ";
                    sql += " Coalesce(Vendedores.NomeReduzido,'') NomeReduzido, ";
                    sql += " Coalesce(Vendedores.CNPJ,'') CNPJ,";
                    sql += " Coalesce(Vendedores.InscEstadual,'') InscEstadual,";
                    sql += " Coalesce(Vendedores.TipoDoc,'') TipoDoc,";
                    sql += " Coalesce(Vendedores.Doc,'') Doc, ";
                    sql += " Coalesce(Vendedores.Endereco,'') Endereco, ";
                    sql += " Coalesce(Vendedores.Bairro,'') Bairro,  ";
                    sql += " Coalesce(Vendedores.Cidade,'') Cidade,  ";
                    sql += " Coalesce(Vendedores.CEP,'') CEP,  ";
                    sql += " Coalesce(Vendedores.Estado,'') Estado,  ";
                    sql += " Coalesce(Vendedores.Pais,'') Pais,  ";
                    sql += " Coalesce(Vendedores.Territorio,'') Territorio,  ";
                    sql += " Coalesce(Vendedores.Pessoa,'') Pessoa,  ";
                    // For a deleted salesperson the CASE tests see NULL and fall to their else
                    // branches. PessoaNome then reads 'Física' and TipoNome reads 'Interno', while
                    // Pessoa and Tipo themselves come back empty.
                    sql += " case ";
                    sql += "  when Vendedores.Pessoa = 'F' then 'Física' ";
                    sql += "  when Vendedores.Pessoa = 'J' then 'Jurídica' ";
                    sql += "  else 'Física' ";
                    sql += " end as PessoaNome, ";
                    // A missing row gets Status 'I', which agrees with the 'Inativa' fallback
                    // chosen for StatusNome below.
                    sql += " Coalesce(Vendedores.Status,'I') Status, ";
                    sql += " case ";
                    sql += "  when Vendedores.Status = 'A' then 'Ativa' ";
                    sql += "  when Vendedores.Status = 'I' then 'Inativa' ";
                    // Here the fallback is 'Inativa', unlike Ler and Listar, so a missing row
                    // reads as inactive.
                    sql += "  else 'Inativa' ";
                    sql += " end as StatusNome, ";
                    sql += " Coalesce(Vendedores.Filial,'') Filial,  ";
                    sql += " Coalesce(Vendedores.Equipe,'') Equipe,  ";
                    sql += " Coalesce(Vendedores.Tipo,'') Tipo,  ";
                    sql += " case ";
                    sql += "  when Vendedores.Tipo = 'I' then 'Interno' ";
                    sql += "  when Vendedores.Tipo = 'E' then 'Externo' ";
                    sql += "  when Vendedores.Tipo = 'R' then 'Representante' ";
                    sql += "  when Vendedores.Tipo = 'C' then 'Comprador' ";
                    sql += "  when Vendedores.Tipo = 'G' then 'Gerente' ";
                    sql += "  when Vendedores.Tipo = 'P' then 'Promotor' ";
                    sql += "  else 'Interno' ";
                    sql += " end as TipoNome, ";
                    sql += " Coalesce(Vendedores.Telefone,'') Telefone,  ";
                    sql += " Coalesce(Vendedores.Celular,'') Celular,  ";
                    sql += " Coalesce(Vendedores.EMail,'') EMail,  ";
                    // Coalesce to 0 keeps the decimal.Parse below from failing on deleted rows.
                    sql += " Coalesce(Vendedores.XComissao,0) XComissao,  ";
                    // The lookup names are coalesced to empty text, so the same mapping code can
                    // read both existing and deleted entries without a null check.
                    sql += " Coalesce(Estados.Nome ,'') EstadoNome, ";
                    sql += " Coalesce(Territorios.Nome , '') TerritorioNome, ";
                    sql += " Coalesce(Filiais.Nome ,'') FilialNome,  ";
                    sql += " Coalesce(Equipes.Nome , '') EquipeNome ";
                    // The numbering sits in a derived table because the outer WHERE rn = 1 must
                    // filter rows after ROW_NUMBER has been computed. A window function cannot be
                    // tested in the where clause of its own select.
                    sql += " FROM  (SELECT Numero, Tabela, Codigo, Operacao, ";
                    // Numbering per Tabela and Codigo by Numero descending, with rn = 1 below,
                    // keeps only the latest log entry for each code. For example, entries 10 incl,
                    // 12 alte and 15 excl for the same code yield a single row with LogNumero 15.
                    sql += " ROW_NUMBER() OVER(PARTITION BY Tabela, Codigo ORDER BY Numero DESC) as rn ";
                    sql += " FROM Logg WHERE Tabela = 'Vendedor' ";
                    // Only include, change and delete operations count. Case and surrounding
                    // spaces in Operacao are ignored.
                    sql += "    and lower(trim(Operacao)) in ('incl', 'alte', 'excl') ";
                    // The Numero filter sits inside the numbered set, so rn = 1 picks the latest
                    // entry after idUltimoProc for each code. Passing the previous
                    // ultimoNumeroAtualizar back in resumes where the last call stopped. For
                    // example, starting from 0 reads the whole history for this table, and a later
                    // call from 105 only sees entries numbered 106 and above.
                    sql += "    and Numero > " + idUltimoProc.ToString() + " ) AS Lg ";
                    sql += " LEFT JOIN ";
                    // The lookup tables are inner-joined inside the left join. An existing
                    // salesperson with a missing lookup row therefore comes back the same way as a
                    // deleted one.
                    sql += " (Vendedores inner join Estados on Estados.Sigla = Vendedores.Estado ";
                    sql += "  inner join Territorios on Territorios.Codigo = Vendedores.Territorio ";
                    sql += "  inner join Filiais on Filiais.Codigo     = Vendedores.Filial ";
                    sql += "  inner join Equipes on Equipes.Codigo     = Vendedores.Equipe )";
                    // The match uses the code as stored in Logg. A log code with no matching
                    // Vendedores row, or whose lookups fail the inner joins, comes back with the
                    // deleted-row defaults.
                    sql += " ON Lg.Codigo = Vendedores.Codigo ";
                    // rn = 1 is tested after the left join. Every log code yields exactly one row
                    // whether or not a salesperson matches.
                    sql += " WHERE rn = 1 ";

                using (var cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (var cm = cn.CreateCommand())
                    {
                        cm.CommandText = sql;

                        // No parameters are added, because the only variable part, idUltimoProc,
                        // is already written into the text.
                        cn.Open();
                        using (var reader = cm.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                Vendedor vendedor = new Vendedor();
                                vendedor.Codigo = reader["Codigo"]?.ToString().Trim() ?? "";
                                vendedor.Nome = reader["Nome"]?.ToString().Trim() ?? "";
                                vendedor.NomeReduzido = reader["NomeReduzido"]?.ToString().Trim() ?? "";
                                vendedor.CNPJ = reader["CNPJ"]?.ToString().Trim() ?? "";
                                vendedor.InscEstadual = reader["InscEstadual"]?.ToString().Trim() ?? "";
                                vendedor.TipoDoc = reader["TipoDoc"]?.ToString().Trim() ?? "";
                                vendedor.Doc = reader["Doc"]?.ToString().Trim() ?? "";
                                vendedor.Endereco.Logradouro = reader["Endereco"]?.ToString().Trim() ?? "";
                                vendedor.Endereco.Bairro = reader["Bairro"]?.ToString().Trim() ?? "";
                                vendedor.Endereco.Cidade = reader["Cidade"]?.ToString().Trim() ?? "";
                                vendedor.Endereco.CEP = reader["CEP"]?.ToString().Trim() ?? "";
                                vendedor.Endereco.Estado = reader["Estado"]?.ToString().Trim() ?? "";
                                vendedor.Endereco.Pais = reader["Pais"]?.ToString().Trim() ?? "";
                                vendedor.CodTerritorio = reader["Territorio"]?.ToString().Trim() ?? "";
                                vendedor.Pessoa = reader["Pessoa"]?.ToString().Trim() ?? "";
                                // For a deleted entry this reads 'I', so callers can test Status
                                // alone to find rows that should be removed or disabled.
                                vendedor.Status = reader["Status"]?.ToString().Trim() ?? "";
                                vendedor.CodFilial = reader["Filial"]?.ToString().Trim() ?? "";
                                vendedor.CodEquipe = reader["Equipe"]?.ToString().Trim() ?? "";
                                vendedor.Tipo = reader["Tipo"]?.ToString().Trim() ?? "";
                                vendedor.Endereco.TelefonePrincipal = reader["Telefone"]?.ToString().Trim() ?? "";
                                vendedor.Endereco.TelefoneWhatsApp = reader["Celular"]?.ToString().Trim() ?? "";
                                vendedor.Endereco.EMail = reader["EMail"]?.ToString().Trim() ?? "";
                                vendedor.XComissao = decimal.Parse(reader["XComissao"]?.ToString().Trim() ?? "");
                                vendedor.PessoaNome = reader["PessoaNome"]?.ToString().Trim() ?? "";
                                vendedor.StatusNome = reader["StatusNome"]?.ToString().Trim() ?? "";
                                vendedor.TipoNome = reader["TipoNome"]?.ToString().Trim() ?? "";
                                // Keeps the highest LogNumero seen, since the query has no order by.
                                ultimoNumeroAtualizar = Math.Max(ultimoNumeroAtualizar, int.Parse(reader["LogNumero"]?.ToString()));

                                // Rows are added in reader order, which is not defined, so callers
                                // must not assume the list is sorted by code or by log number.
                                ret.Add(vendedor);
                            }
                        }
                    }
                }
                return ret;
            }
            catch (Exception ex)
            {
                // The out value is written through to the caller as rows are read. After an
                // exception, the caller's variable can already hold the number of a row that was
                // never returned. For example, a start of 100 with rows 103 and 105 gives 105, and
                // no rows leaves 100.
                throw new Exception("VendedorDAL - Falha na lista de vendedor. \n" + ex.Message);
            }
        }
        /// <summary>
        /// Validation runs before the existence check, and both throw instead of returning the
        /// message. On success it returns an empty string.
        /// </summary>
        public static string Incluir(Vendedor vendedor)
        {
            // Consistir runs first, so a record with several bad fields is rejected with all their
            // messages joined before any insert is tried.
            string ret = Consistir(vendedor);
            if (!ret.Equals(""))
            {
                throw new Exception("VendedorDAL - Erros detectados \n" + ret);
            }
            // Existe compares the code exactly as given, while ConsistirCodigo tested a trimmed
            // copy. The insert below also stores vendedor.Codigo exactly as given.
            if (Existe(vendedor.Codigo))
            {
                throw new Exception("VendedorDAL - Já existe o vendedor.");
            }

            using (var cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var cm = cn.CreateCommand())
                {
                    // The connection opens only after both checks pass. Existe used a connection
                    // of its own, which is already closed by this point.
                    cn.Open();
                    try
                    {
                        string sql = "";
                        sql += " insert into Vendedores ( ";
                        sql += " Codigo, ";
                        sql += " Nome, ";
                        sql += " NomeReduzido, ";
                        sql += " CNPJ, ";
                        sql += " InscEstadual, ";
                        sql += " TipoDoc, ";
                        sql += " Doc, ";
                        sql += " Endereco, ";
                        sql += " Bairro, ";
                        sql += " Cidade, ";
                        sql += " CEP, ";
                        sql += " Estado, ";
                        sql += " Pais, ";
                        sql += " Territorio, ";
                        sql += " Pessoa, ";
                        sql += " Status, ";
                        sql += " Filial, ";
                        sql += " Equipe, ";
                        sql += " Tipo, ";
                        sql += " Telefone, ";
                        sql += " Celular, ";
                        sql += " EMail, ";
                        sql += " XComissao ";
                        sql += " ) Values ( ";
                        sql += " @Codigo, ";
                        sql += " @Nome, ";
                        sql += " @NomeReduzido, ";
                        sql += " @CNPJ, ";
                        sql += " @InscEstadual, ";
                        sql += " @TipoDoc, ";
                        sql += " @Doc, ";
                        sql += " @Endereco, ";
                        sql += " @Bairro, ";
                        sql += " @Cidade, ";
                        sql += " @CEP, ";
                        sql += " @Estado, ";
                        sql += " @Pais, ";
                        sql += " @Territorio, ";
                        sql += " @Pessoa, ";
                        sql += " @Status, ";
                        sql += " @Filial, ";
                        sql += " @Equipe, ";
                        sql += " @Tipo, ";
                        sql += " @Telefone, ";
                        sql += " @Celular, ";
                        sql += " @EMail, ";
                        sql += " @XComissao ";
                        sql += " ) ";

                        cm.CommandText = sql;

                        cm.Parameters.Clear();
                        // Each value goes in as a parameter, with its SQL type inferred from the
                        // .NET value. The flat columns are fed from Endereco in the reverse of the
                        // mapping used by Ler.
                        cm.Parameters.Add(new SqlParameter("@Codigo", vendedor.Codigo));
                        cm.Parameters.Add(new SqlParameter("@Nome", vendedor.Nome));
                        cm.Parameters.Add(new SqlParameter("@NomeReduzido", vendedor.NomeReduzido));
                        cm.Parameters.Add(new SqlParameter("@CNPJ", vendedor.CNPJ));
                        cm.Parameters.Add(new SqlParameter("@InscEstadual", vendedor.InscEstadual));
                        cm.Parameters.Add(new SqlParameter("@TipoDoc", vendedor.TipoDoc));
                        cm.Parameters.Add(new SqlParameter("@Doc", vendedor.Doc));
                        cm.Parameters.Add(new SqlParameter("@Endereco", vendedor.Endereco.Logradouro));
                        cm.Parameters.Add(new SqlParameter("@Bairro", vendedor.Endereco.Bairro));
                        cm.Parameters.Add(new SqlParameter("@Cidade", vendedor.Endereco.Cidade));
                        cm.Parameters.Add(new SqlParameter("@CEP", vendedor.Endereco.CEP));
                        cm.Parameters.Add(new SqlParameter("@Estado", vendedor.Endereco.Estado));
                        cm.Parameters.Add(new SqlParameter("@Pais", vendedor.Endereco.Pais));
                        cm.Parameters.Add(new SqlParameter("@Territorio", vendedor.CodTerritorio));
                        cm.Parameters.Add(new SqlParameter("@Pessoa", vendedor.Pessoa));
                        cm.Parameters.Add(new SqlParameter("@Status", vendedor.Status));
                        cm.Parameters.Add(new SqlParameter("@Filial", vendedor.CodFilial));
                        cm.Parameters.Add(new SqlParameter("@Equipe", vendedor.CodEquipe));
                        cm.Parameters.Add(new SqlParameter("@Tipo", vendedor.Tipo));
                        cm.Parameters.Add(new SqlParameter("@Telefone", vendedor.Endereco.TelefonePrincipal));
                        cm.Parameters.Add(new SqlParameter("@Celular", vendedor.Endereco.TelefoneWhatsApp));
                        cm.Parameters.Add(new SqlParameter("@EMail", vendedor.Endereco.EMail));
                        cm.Parameters.Add(new SqlParameter("@XComissao", vendedor.XComissao));
                        cm.ExecuteNonQuery();
                        // Logged only after the insert succeeds, so a failed insert leaves no INCL
                        // entry.
                        LoggDAL.Incluir("Vendedor", vendedor.Codigo, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        // No transaction spans the insert and the LoggDAL call. If logging throws,
                        // the inserted row stays, and the caller still receives this inclusion
                        // failure.
                        throw new Exception("VendedorDAL - Falha na inclusão de vendedor. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }
        /// <summary>
        /// Same checks as Incluir, but the row must already exist.
        /// </summary>
        public static string Alterar(Vendedor vendedor)
        {
            string ret = Consistir(vendedor);
            if (!ret.Equals(""))
            {
                throw new Exception("VendedorDAL - Erros detectados \n" + ret);
            }
            // Existence is checked after validation. An unknown code that also has bad fields
            // reports the field errors, not the missing row.
            if (!Existe(vendedor.Codigo))
            {
                throw new Exception("VendedorDAL - Não existe o vendedor");
            }
            using (var cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var cm = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        string sql = "";
                        sql += " update Vendedores set ";
                        // Codigo is both set and used in the where clause, so this update never
                        // changes a code.
                        sql += " Codigo = @Codigo, ";
                        sql += " Nome = @Nome, ";
                        sql += " NomeReduzido = @NomeReduzido, ";
                        sql += " CNPJ = @CNPJ, ";
                        sql += " InscEstadual = @InscEstadual, ";
                        sql += " TipoDoc = @TipoDoc, ";
                        sql += " Doc = @Doc, ";
                        sql += " Endereco = @Endereco, ";
                        sql += " Bairro = @Bairro, ";
                        sql += " Cidade = @Cidade, ";
                        sql += " CEP = @CEP, ";
                        sql += " Estado = @Estado, ";
                        sql += " Pais = @Pais, ";
                        sql += " Territorio = @Territorio, ";
                        sql += " Pessoa = @Pessoa, ";
                        sql += " Status = @Status, ";
                        sql += " Filial = @Filial, ";
                        sql += " Equipe = @Equipe, ";
                        sql += " Tipo = @Tipo, ";
                        sql += " Telefone = @Telefone, ";
                        sql += " Celular = @Celular, ";
                        sql += " EMail = @EMail, ";
                        sql += " xComissao = @XComissao ";
                        sql += " where Codigo = @Codigo ";

                        cm.CommandText = sql;
                        cm.Parameters.Clear();
                        // The single @Codigo value serves both the set list and the where clause,
                        // so the row is found and rewritten through one parameter.
                        cm.Parameters.Add(new SqlParameter("@Codigo", vendedor.Codigo));
                        cm.Parameters.Add(new SqlParameter("@Nome", vendedor.Nome));
                        cm.Parameters.Add(new SqlParameter("@NomeReduzido", vendedor.NomeReduzido));
                        cm.Parameters.Add(new SqlParameter("@CNPJ", vendedor.CNPJ));
                        cm.Parameters.Add(new SqlParameter("@InscEstadual", vendedor.InscEstadual));
                        cm.Parameters.Add(new SqlParameter("@TipoDoc", vendedor.TipoDoc));
                        cm.Parameters.Add(new SqlParameter("@Doc", vendedor.Doc));
                        cm.Parameters.Add(new SqlParameter("@Endereco", vendedor.Endereco.Logradouro));
                        cm.Parameters.Add(new SqlParameter("@Bairro", vendedor.Endereco.Bairro));
                        cm.Parameters.Add(new SqlParameter("@Cidade", vendedor.Endereco.Cidade));
                        cm.Parameters.Add(new SqlParameter("@CEP", vendedor.Endereco.CEP));
                        cm.Parameters.Add(new SqlParameter("@Estado", vendedor.Endereco.Estado));
                        cm.Parameters.Add(new SqlParameter("@Pais", vendedor.Endereco.Pais));
                        cm.Parameters.Add(new SqlParameter("@Territorio", vendedor.CodTerritorio));
                        cm.Parameters.Add(new SqlParameter("@Pessoa", vendedor.Pessoa));
                        cm.Parameters.Add(new SqlParameter("@Status", vendedor.Status));
                        cm.Parameters.Add(new SqlParameter("@Filial", vendedor.CodFilial));
                        cm.Parameters.Add(new SqlParameter("@Equipe", vendedor.CodEquipe));
                        cm.Parameters.Add(new SqlParameter("@Tipo", vendedor.Tipo));
                        cm.Parameters.Add(new SqlParameter("@Telefone", vendedor.Endereco.TelefonePrincipal));
                        cm.Parameters.Add(new SqlParameter("@Celular", vendedor.Endereco.TelefoneWhatsApp));
                        cm.Parameters.Add(new SqlParameter("@EMail", vendedor.Endereco.EMail));
                        cm.Parameters.Add(new SqlParameter("@XComissao", vendedor.XComissao));
                        cm.ExecuteNonQuery();
                        // The ALTE log entry lets ListarPdvAPartir pick up the change.
                        LoggDAL.Incluir("Vendedor", vendedor.Codigo, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        // As in Incluir, the update and its ALTE entry are separate steps. A
                        // logging failure after a successful update is still reported as a change
                        // failure.
                        throw new Exception("VendedorDAL - Falha na alteração de vendedor. \n" + ex.Message);
                    }
                    // ret is still empty here, because any Consistir message would already have
                    // thrown above.
                    return ret;
                }
            }
        }
        /// <summary>
        /// No validation beyond existence. Delete errors, such as rows still referencing the code,
        /// are rethrown.
        /// </summary>
        public static string Excluir(Vendedor vendedor)
        {
            string ret = "";
            // Only the code is used to find and delete the row. The log entry records whatever
            // Nome the passed object holds, and the row is not read again first.
            if (!Existe(vendedor.Codigo))
            {
                throw new Exception("VendedorDAL - Não existe o vendedor.");
            }
            using (var cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var cm = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        cm.CommandText = " delete from Vendedores where Codigo = @Codigo ";
                        // The parameters are not cleared here because the command is new.
                        cm.Parameters.Add(new SqlParameter("@Codigo", vendedor.Codigo));
                        // The statement removes every row whose Codigo matches the parameter.
                        // Existe has only confirmed that at least one such row exists.
                        cm.ExecuteNonQuery();
                        // Nome is stored in the log because the row is already gone when the entry
                        // is written.
                        LoggDAL.Incluir("Vendedor", vendedor.Codigo, "EXCL", vendedor.Nome);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("VendedorDAL - Falha na exclusão de vendedor. \n" + ex.Message);
                    }
                    // ret is never set in this method, so success always returns an empty string.
                    return ret;
                }
            }
        }
        /// <summary>
        /// Runs every check and joins their messages, one per line. An empty result means valid;
        /// anything else lists every failing field.
        /// </summary>
        public static string Consistir(Vendedor vendedor)
        {
            string ret = "";
            try
            {
                // Every check runs even after one fails, and each failure ends in
                // Environment.NewLine. For example, Codigo "v1" adds the line "Código inválido..
                // v1", and a bad CEP on the same record adds a second line after it.
                ret += ConsistirCodigo(vendedor.Codigo);
                ret += ConsistirNome(vendedor.Nome);
                ret += ConsistirNomeReduzido(vendedor.NomeReduzido);
                ret += ConsistirCNPJ(vendedor.CNPJ);
                // Inscrição is checked against the address state, so the state must be set for it
                // to pass.
                ret += ConsistirInscricao(vendedor.InscEstadual, vendedor.Endereco.Estado);
                ret += ConsistirTipoDoc(vendedor.TipoDoc);
                ret += ConsistirDoc(vendedor.Doc);
                ret += ConsistirEndereco(vendedor.Endereco.Logradouro);
                ret += ConsistirBairro(vendedor.Endereco.Bairro);
                ret += ConsistirCidade(vendedor.Endereco.Cidade);
                ret += ConsistirCEP(vendedor.Endereco.CEP);
                // Estado is trimmed for this check only; the other checks receive values as they
                // stand.
                ret += ConsistirEstado(vendedor.Endereco.Estado.Trim());
                ret += ConsistirTerritorio(vendedor.CodTerritorio);
                ret += ConsistirPessoa(vendedor.Pessoa);
                ret += ConsistirStatus(vendedor.Status);
                ret += ConsistirFilial(vendedor.CodFilial);
                ret += ConsistirEquipe(vendedor.CodEquipe);
                ret += ConsistirTipo(vendedor.Tipo);
                ret += ConsistirTelefone(vendedor.Endereco.TelefonePrincipal);
                ret += ConsistirCelular(vendedor.Endereco.TelefoneWhatsApp);
                ret += ConsistirEMail(vendedor.Endereco.EMail);
                // The commission is checked in its string form, so the culture's decimal separator
                // applies.
                ret += ConsistirXComissao(vendedor.XComissao.ToString());
            }
            catch (Exception ex)
            {
                // A null text property makes one of the Trim calls in the checks throw. That case
                // is reported through this catch as a consistency failure rather than as a message
                // line.
                throw new Exception("VendedorDAL - Falha na consistência de vendedor. \n" + ex.Message);
            }

            return ret;
        }
        /// <summary>
        /// Only a trimmed copy is tested, and the value itself is left alone. A code with
        /// surrounding spaces therefore passes here and is still stored with those spaces by
        /// Incluir.
        /// </summary>
        public static string ConsistirCodigo(string codigo)
        {
            string ret = "";
            // After trimming, 1 to 16 uppercase letters or digits are allowed. For example, "V01"
            // passes, while "v01" and "V-01" fail.
            if (!Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Z]{1,16}$)"))
            {
                // The message shows the code as received, untrimmed, so spaces stay visible in the
                // error text.
                ret = "Código inválido.. " + codigo + Environment.NewLine;
            }
            return ret;
        }

        public static string ConsistirNome(string str)
        {
            string ret = "";

            // Only whether Util.ConsistirAlfa returns empty text matters, with 40 passed as its
            // limit. Its own text is dropped and replaced by this fixed message followed by the
            // value.
            if (!Util.ConsistirAlfa(str, 40).Equals("")) ret = "Nome inválido. " + str + Environment.NewLine;

            return ret;
        }

        public static string ConsistirNomeReduzido(string str)
        {
            string ret = "";

            // Same pattern as ConsistirNome, with 15 passed to Util.ConsistirAlfa instead of 40.
            if (!Util.ConsistirAlfa(str, 15).Equals("")) ret = "Nome reduzido inválido. " + str + Environment.NewLine;

            return ret;
        }

        public static string ConsistirCNPJ(string str)
        {
            string ret = "";

            // An empty or blank value is allowed. Otherwise either a valid CPF or a valid CNPJ is
            // accepted.
            if (!str.Trim().Equals(""))
            {
                // The raw value, including any surrounding spaces, is passed to both checks, and
                // only the emptiness test trims it. A valid CPF passes just as a valid CNPJ does.
                if (!Modelo._Util.Util.IsCpf(str) && !Modelo._Util.Util.IsCnpj(str))
                {
                    ret = "CNPJ / CPF inválido. " + str + Environment.NewLine;
                }
            }
            return ret;
        }

        public static string ConsistirInscricao(string str, string estado)
        {
            string ret = "";

            // Empty is allowed, as is "ISENTO" in any case. Anything else must be valid for the
            // given state.
            if (str.Trim() != "")
            {
                if (str.Trim().ToUpper() != "ISENTO")
                {
                    // The state is the address state as stored on the object, untrimmed, unlike
                    // the trimmed copy that Consistir passes to ConsistirEstado.
                    if (!Util.IsInscricao(str, estado))
                    {
                        ret = "Inscrição inválida. " + str + Environment.NewLine;
                    }
                }
            }
            return ret;
        }

        public static string ConsistirTipoDoc(string str)
        {
            string ret = "";

            // The checks from here on use Util.ConsistirAlfaBranco and differ only in the number
            // passed and in the message: 3 here, 14 for Doc, 40 for Endereco, 35 for Bairro and
            // Cidade, 10 for CEP, and 48 for the phones.
            if (!Util.ConsistirAlfaBranco(str, 3).Equals("")) ret = "Tipo documento inválido. " + str + Environment.NewLine;

            return ret;
        }

        public static string ConsistirDoc(string str)
        {
            string ret = "";

            if (!Util.ConsistirAlfaBranco(str, 14).Equals("")) ret = "Documento inválido. " + str + Environment.NewLine;

            return ret;
        }

        public static string ConsistirEndereco(string str)
        {
            string ret = "";

            if (!Util.ConsistirAlfaBranco(str, 40).Equals("")) ret = "Endereço inválido. " + str + Environment.NewLine;

            return ret;
        }

        public static string ConsistirBairro(string str)
        {
            string ret = "";

            if (!Util.ConsistirAlfaBranco(str, 35).Equals("")) ret = "Bairro inválido. " + str + Environment.NewLine;

            return ret;
        }

        public static string ConsistirCidade(string str)
        {
            string ret = "";

            if (!Util.ConsistirAlfaBranco(str, 35).Equals("")) ret = "Cidade inválida. " + str + Environment.NewLine;

            return ret;
        }

        public static string ConsistirCEP(string str)
        {
            string ret = "";

            if (!Util.ConsistirAlfaBranco(str, 10).Equals("")) ret = "CEP inválido. " + str + Environment.NewLine;

            return ret;
        }

        /// <summary>
        /// Consistir trims the state before calling this, so a state code with trailing spaces
        /// reaches Util.IsEstado without them. A direct caller gets no such trimming.
        /// </summary>
        public static string ConsistirEstado(string str)
        {
            if (Util.IsEstado(str)) return "";
            else return "Sigla Estado inválida. " + str + Environment.NewLine;
        }

        public static string ConsistirTerritorio(string str)
        {
            string ret = "";

            ret = "";
            // Checked against the Territorios table, so a code that exists there passes whatever
            // its content.
            if (!TerritorioDAL.Existe(str)) ret = "Teritório de vendas inválido. " + str + Environment.NewLine;

            return ret;
        }

        public static string ConsistirPessoa(string str)
        {
            string ret = "";

            // Must be one of Vendedor.PessoasValidas.
            if (!Util.ConsistirFaixa(str, Vendedor.PessoasValidas).Equals("")) ret = "Pessoa inválida. " + str + Environment.NewLine;

            return ret;
        }

        public static string ConsistirStatus(string str)
        {
            string ret = "";

            // Must be one of Vendedor.StatussValidos.
            if (!Util.ConsistirFaixa(str, Vendedor.StatussValidos).Equals("")) ret = "Status inválido. " + str + Environment.NewLine;

            return ret;
        }

        public static string ConsistirFilial(string str)
        {
            string ret = "";

            ret = "";
            // Same approach as ConsistirTerritorio, with FilialDAL.Existe deciding. The code is
            // passed untrimmed.
            if (!FilialDAL.Existe(str)) ret = "Filial inválida. " + str + Environment.NewLine;

            return ret;
        }
        public static string ConsistirEquipe(string str)
        {
            string ret = "";

            ret = "";
            // Same approach again, with EquipeDAL.Existe deciding. A failure here adds its own
            // message line even when territory and branch also failed.
            if (!EquipeDAL.Existe(str)) ret = "Equipe inválida. " + str + Environment.NewLine;

            return ret;
        }

        public static string ConsistirTipo(string str)
        {
            string ret = "";

            // Must be one of Vendedor.Tipos.
            if (Util.ConsistirFaixa(str, Vendedor.Tipos) != "") ret = "Tipo inválido. " + str + Environment.NewLine;

            return ret;
        }

        public static string ConsistirTelefone(string str)
        {
            string ret = "";

            // Telefone and Celular share the same limit of 48, so a number valid in one field is
            // also valid in the other.
            if (!Util.ConsistirAlfaBranco(str, 48).Equals("")) ret = "Telefone inválido. " + str + Environment.NewLine;

            return ret;
        }

        public static string ConsistirCelular(string str)
        {
            string ret = "";

            if (!Util.ConsistirAlfaBranco(str, 48).Equals("")) ret = "Celular inválido. " + str + Environment.NewLine;

            return ret;
        }

        public static string ConsistirEMail(string str)
        {
            string ret = "";

            // E-mail gets the largest value passed in this file, 240, and this method applies no
            // check of its own beyond Util.ConsistirAlfaBranco.
            if (!Util.ConsistirAlfaBranco(str, 240).Equals("")) ret = "EMail inválido. " + str + Environment.NewLine;

            return ret;
        }
        public static string ConsistirXComissao(string str)
        {
            string ret = "";

            // Numeric check with limit 8 and range 0 to 100.
            if (!Util.ConsistirNum(str, 8, 0, 100).Equals("")) ret = "X Comissão inválido. " + str + Environment.NewLine;

            return ret;
        }

        /// <summary>
        /// Selection list for one branch. Each entry reads as "NAME &lt;CODE&gt;", for example
        /// "JOAO &lt;V01&gt;". Quotes in filial are doubled before the value is placed in the SQL.
        /// </summary>
        public static DataSet GetCombo(string filial)
        {
            DataSet ret = new DataSet();

            // The SQL text and the new DataSet are handed to PesquisaDAL.Pesquisar, and the same
            // DataSet instance is returned. Quote doubling turns a filial of A'B into 'A''B'
            // inside the literal. A null filial makes Trim throw before the call, with no wrap.
            PesquisaDAL.Pesquisar(
                " select " +
                "    (rtrim(Nome) + ' <' + rtrim(Codigo) + '>') as Nome, " +
                "     Codigo as Codigo " +
                "  from Vendedores " +
                " where Vendedores.Filial = '" + filial.Trim().Replace("'", "''") + "' " +
                " order by Vendedores.Codigo ", ret);

            return ret;
        }
        /// <summary>
        /// Lists every salesperson regardless of branch or status, ordered by code, with the same
        /// "NAME &lt;CODE&gt;" display text and a right-trimmed code.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet ret = new DataSet();

            PesquisaDAL.Pesquisar(
                " select " +
                "    (rtrim(Nome) + ' <' + rtrim(Codigo) + '>') as Nome, " +
                "     rtrim(Codigo) as Codigo " +
                "  from Vendedores " +
                " order by Vendedores.Codigo ", ret);

            return ret;
        }
        /// <summary>
        /// Only salespeople with Status 'A' are listed.
        /// </summary>
        public static DataSet GetComboAtivos()
        {
            DataSet ret = new DataSet();

            // Same shape as the parameterless overload plus the Status filter. A salesperson whose
            // Status is anything other than 'A', including empty, is left out.
            PesquisaDAL.Pesquisar(
                " select " +
                "  (rtrim(Nome) + ' <' + rtrim(Codigo) + '>') as Nome, " +
                "  rtrim(Codigo) as Codigo " +
                " from Vendedores " +
                " where Status = 'A' " +
                " order by Vendedores.Codigo ", ret);

            return ret;
        }

        /// <summary>
        /// Moves every reference from antiga to nova across the listed tables. With excluir set, it
        /// also removes antiga's routes, user links and its own row.
        /// </summary>
        public static string Alterar(string antiga, string nova, bool excluir)
        {
            // Only the new code is checked. A missing old code simply updates nothing.
            if (!Existe(nova))
            {
                // Existe sees nova exactly as given, while the updates below write
                // nova.ToUpper().Trim(). When antiga and nova name the same code, the updates
                // change nothing, and with excluir set the deletes remove that code's own row.
                throw new Exception("VendedorDAL - Novo vendedor inválido");
            }
            using (var cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var cm = cn.CreateCommand())
                {
                    cn.Open();
                    cm.Connection = cn;
                    // The command is bound to the transaction before any statement runs. SqlClient
                    // refuses to run a command on a connection with a pending transaction unless
                    // the command's Transaction is set.
                    var trans = cn.BeginTransaction();
                    cm.Transaction = trans;
                    try
                    {
                        // The statements run in this order in one transaction. A failure stops
                        // the sequence, and no table keeps the new code.
                        cm.CommandText = "update ContratosItens set Vendedor = @Nova where Vendedor = @Antiga ";
                        cm.Parameters.Clear();
                        // nova is uppercased and trimmed, while antiga is only trimmed. The old
                        // code must match the stored value in case.
                        cm.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        cm.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        cm.ExecuteNonQuery();

                        // Each block replaces the text and clears and re-adds the parameters on
                        // the same command, so every statement runs inside the transaction set
                        // above.
                        cm.CommandText = "update MVItens set Vendedor = @Nova where Vendedor = @Antiga ";
                        cm.Parameters.Clear();
                        cm.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        cm.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        cm.ExecuteNonQuery();

                        cm.CommandText = "update MVClifor set Vendedor = @Nova where Vendedor = @Antiga ";
                        cm.Parameters.Clear();
                        cm.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        cm.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        cm.ExecuteNonQuery();

                        // MVClifor holds the salesperson in two columns, so Promotor is moved as
                        // well as Vendedor.
                        cm.CommandText = "update MVClifor set Promotor = @Nova where Promotor = @Antiga ";
                        cm.Parameters.Clear();
                        cm.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        cm.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        cm.ExecuteNonQuery();

                        // A table that holds the code in a column not named in these statements
                        // keeps the old code. Only the listed table and column pairs are
                        // rewritten.
                        cm.CommandText = "update PcpOrcamentos set Vendedor = @Nova where Vendedor = @Antiga ";
                        cm.Parameters.Clear();
                        cm.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        cm.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        cm.ExecuteNonQuery();

                        cm.CommandText = "update PedidosItens set Vendedor = @Nova where Vendedor = @Antiga ";
                        cm.Parameters.Clear();
                        cm.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        cm.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        cm.ExecuteNonQuery();

                        cm.CommandText = "update PedidosClifor set Vendedor = @Nova where Vendedor = @Antiga ";
                        cm.Parameters.Clear();
                        cm.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        cm.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        cm.ExecuteNonQuery();

                        // Clifor and Contas follow the same Vendedor column pattern. If antiga
                        // matches no rows in a table, that update affects nothing and the sequence
                        // continues.
                        cm.CommandText = "update Clifor set Vendedor = @Nova where Vendedor = @Antiga ";
                        cm.Parameters.Clear();
                        cm.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        cm.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        cm.ExecuteNonQuery();

                        cm.CommandText = "update Contas set Vendedor = @Nova where Vendedor = @Antiga ";
                        cm.Parameters.Clear();
                        cm.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        cm.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        cm.ExecuteNonQuery();

                        cm.CommandText = "update Comissoes set Vendedor = @Nova where Vendedor = @Antiga ";
                        cm.Parameters.Clear();
                        cm.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        cm.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        cm.ExecuteNonQuery();

                        // The deletes run only after all references are moved. The Vendedores row
                        // is deleted last, after RotasVendedores and UsuariosVendedores.
                        if (excluir)
                        {
                            // RotasVendedores and UsuariosVendedores rows for antiga are removed,
                            // not moved to nova, so routes and user links are not carried over.
                            cm.CommandText = "delete from RotasVendedores where Vendedor = @Antiga ";
                            cm.Parameters.Clear();
                            // The @Nova parameter is added but not used by this statement.
                            cm.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                            cm.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                            cm.ExecuteNonQuery();

                            cm.CommandText = "delete from UsuariosVendedores where Vendedor = @Antiga ";
                            cm.Parameters.Clear();
                            cm.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                            cm.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                            cm.ExecuteNonQuery();

                            // By this point no listed table refers to antiga in the columns
                            // updated above, so the salesperson row is removed last.
                            cm.CommandText = "delete from Vendedores where Codigo = @Antiga ";
                            cm.Parameters.Clear();
                            cm.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                            cm.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                            cm.ExecuteNonQuery();
                        }
                        // Commit is reached only when every statement has succeeded. On an
                        // exception the transaction is never committed, and disposing the
                        // connection rolls it back.
                        trans.Commit();
                    }
                    catch (Exception ex)
                    {
                        // The message carries only the inner text, so the caller cannot tell from
                        // the exception type which table's statement failed.
                        throw new Exception("VendedorDAL - Falha na alteração global de Vendedor. \n" + ex.Message);
                    }
                    // An empty string means every statement committed. No Logg entry is written
                    // here for the moved references or the deleted row.
                    return "";
                }
            }
        }

    }
}
