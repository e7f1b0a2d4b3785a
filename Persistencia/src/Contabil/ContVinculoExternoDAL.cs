/*
 * Reads, validates, inserts, updates and deletes rows of ContVinculosExternos, which link an
 * especie and agente pair to a ContaExterna, and builds a listing query for those rows. Incluir
 * and Alterar first run Consistir. Incluir, Alterar and Excluir then check presence through
 * Existe, which calls Ler and treats an empty returned string as found. Each of these writes opens
 * its own SqlConnection on RegraNegocio.Conexao, binds values through Parametrizar and records the
 * action with LoggDAL.Incluir. Validation methods return concatenated messages, while broken
 * preconditions and database failures are thrown as Exception with a class-prefixed text.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using Modelo.Contabil;
using Modelo._Util;
using Persistencia.Cadastro;
using Persistencia.Financeiro;
using Persistencia.Patrimonio;
using System;

namespace Persistencia.Contabil
{
    /// <summary>
    /// Every member is static and no fields are kept, so calls share nothing but the database.
    /// </summary>
    public class ContVinculoExternoDAL
    {
        /// <summary>
        /// Looks up the row for vinculo's CodEspecie and CodAgente. When it is found, the three
        /// codes on the passed object are overwritten with the trimmed column values. Returns "" on
        /// success and "Não Existe" when no row matches, so callers test the returned string rather
        /// than a bool.
        /// </summary>
        public static string Ler(ContVinculoExterno vinculo)
        {
            string erro = "";
            string sql = "";
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();

                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    command.CommandText = sql;
                    sql = " select top 1 \r\n" +
                          "     ContVinculosExternos.Especie, \r\n" +
                          "     ContVinculosExternos.Agente, \r\n" +
                          "     ContVinculosExternos.ContaExterna \r\n" +
                          " from ContVinculosExternos\r\n" +
                          " where ContVinculosExternos.Especie = @Especie \r\n" +
                          "   and ContVinculosExternos.Agente  = @Agente ";
                    command.CommandText = sql;
                    command.Parameters.Clear();
                    // Only the two key values are bound here; ContaExterna is read back, not used
                    // as a filter.
                    command.Parameters.Add(new SqlParameter("@Especie", vinculo.CodEspecie));
                    command.Parameters.Add(new SqlParameter("@Agente", vinculo.CodAgente));
                    if (sql == "") return erro;

                    bool ok = false;
                    using (SqlDataReader registro = command.ExecuteReader())
                    {
                        // Because of top 1, the loop body runs at most once, and ok records
                        // whether it ran.
                        while (registro.Read())
                        {
                            ok = true;
                            vinculo.CodEspecie = registro["Especie"].ToString().Trim();
                            vinculo.CodAgente = registro["Agente"].ToString().Trim();
                            vinculo.CodContaExterna = registro["ContaExterna"].ToString().Trim();
                        }
                    }

                    if (ok == false)
                    {
                        erro = "Não Existe";
                    }
                }
                catch (System.Exception excecao)
                {
                    // Any connection, query or read failure is wrapped in a plain Exception with
                    // the query text appended. A missing row is not an exception; it is reported
                    // through the return value.
                    throw new Exception("ContVinculoExternoDAL - Falha na leitura de conta vinculada. " + excecao.Message + "\n" + sql);
                }
                return erro;
            }
        }
        /// <summary>
        /// True only when Ler returns "": Ler giving "Não Existe" yields false. The temporary
        /// object absorbs Ler's field overwrites, so the caller's data is untouched. A failure
        /// inside Ler propagates as an exception rather than as false.
        /// </summary>
        public static Boolean Existe(String especie, String agente)
        {
            ContVinculoExterno registro = new ContVinculoExterno { CodEspecie = especie, CodAgente = agente };
            String sql = ContVinculoExternoDAL.Ler(registro);
            if (sql == "")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Validation runs before the duplicate check, so invalid codes are reported even for a
        /// pair that already exists. Both problems throw instead of returning. The returned erro is
        /// always "" here, since any nonempty value has already thrown.
        /// </summary>
        public static string Incluir(ContVinculoExterno vinculo)
        {
            string erro = ContVinculoExternoDAL.Consistir(vinculo);
            if (erro != "")
            {
                throw new Exception("ContVinculoExternoDAL - Erros detectados.\n" + erro);
            }
            // Consiste se o vinculo ja foi incluido.
            if (ContVinculoExternoDAL.Existe(vinculo.CodEspecie, vinculo.CodAgente))
            {
                throw new Exception("ContVinculoExternoDAL - Já existe o vínculo.");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        string sql = "insert into ContVinculosExternos ( \r\n" +
                                     "  Especie,\r\n" +
                                     "  Agente, \r\n" +
                                     "  ContaExterna\r\n" +
                                     ") values ( \r\n" +
                                     "  @Especie, \r\n" +
                                     "  @Agente, \r\n" +
                                     "  @ContaExterna\r\n" +
                                     ") ";
                        command.CommandText = sql;
                        ContVinculoExternoDAL.Parametrizar(command, vinculo);
                        command.ExecuteNonQuery();

                        // The log key is especie and agente joined by a space, for example "CLIFOR
                        // 000123".
                        LoggDAL.Incluir("ContVinculoExterno", vinculo.CodEspecie.Trim() + " " + vinculo.CodAgente.Trim(), "INCL", "");
                    }
                    catch (System.Exception excecao)
                    {
                        // The catch covers both the insert and the log call. An error in
                        // LoggDAL.Incluir is therefore reported as an inclusion failure even
                        // though the insert has already run.
                        throw new Exception("ContVinculoExternoDAL - Falha na inclusão de conta vinculada. " + excecao.Message);
                    }
                    return erro;
                }
            }
        }
        /// <summary>
        /// Requires a valid vinculo whose especie and agente pair already exists. Otherwise it
        /// throws and the table is not touched.
        /// </summary>
        public static string Alterar(ContVinculoExterno vinculo)
        {
            string erro = ContVinculoExternoDAL.Consistir(vinculo);
            if (erro != "")
            {
                throw new Exception("ContVinculiDAL - Erros detectados.\n" + erro);
            }
            // Consiste se o vinculo existe.
            if (ContVinculoExternoDAL.Existe(vinculo.CodEspecie, vinculo.CodAgente) == false)
            {
                throw new Exception("ContVinculiDAL - Não existe o vínculo.");
            }
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        // Only ContaExterna changes. Especie and Agente act as the key in the
                        // WHERE clause, so moving a link to another pair needs Excluir followed by
                        // Incluir.
                        string sql = "update ContVinculosExternos set \r\n" +
                                     "  ContaExterna = @ContaExterna\r\n" +
                                     "where Especie = @Especie \r\n" +
                                     "  and Agente  = @Agente";
                        command.CommandText = sql;
                        command.Connection = connection;
                        ContVinculoExternoDAL.Parametrizar(command, vinculo);
                        command.ExecuteNonQuery();

                        LoggDAL.Incluir("ContVinculoExterno", vinculo.CodEspecie.Trim() + " " + vinculo.CodAgente.Trim(), "ALTE", "");
                    }
                    catch (System.Exception excecao)
                    {
                        throw new Exception("ContVinculoExternoDAL - Falha na alteração de conta vinculada. " + excecao.Message);
                    }
                    return erro;
                }
            }
        }
        /// <summary>
        /// Consistir is not called here, so a row whose codes no longer validate can still be
        /// removed; only its presence is required.
        /// </summary>
        public static string Excluir(ContVinculoExterno vinculo)
        {
            string erro = "";
            // Consiste se o vinculo existe.
            if (ContVinculoExternoDAL.Existe(vinculo.CodEspecie, vinculo.CodAgente) == false)
            {
                throw new Exception("ContVinculoExternoDAL - Não existe o vínculo.");
            }
            // Exclui vinculo.
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        command.CommandText = " delete from ContVinculosExternos ";
                        command.CommandText += " where Especie = @Especie  ";
                        command.CommandText += "   and Agente  = @Agente ";
                        // The delete reads only @Especie and @Agente from the shared parameter set
                        // that Parametrizar builds.
                        ContVinculoExternoDAL.Parametrizar(command, vinculo);
                        command.ExecuteNonQuery();

                        // This entry is logged under the agente code alone, while Incluir and
                        // Alterar log especie and agente together.
                        LoggDAL.Incluir("ContVinculoExterno", vinculo.CodAgente, "EXCL", "");
                    }
                    catch (System.Exception excecao)
                    {
                        throw new Exception("ContVinculoExternoDAL - Falha na exclusão de conta vinculada. " + excecao.Message);
                    }
                    return erro;
                }
            }
        }
        /// <summary>
        /// Concatenates the three check results, each of which ends in \r\n when it fails. An empty
        /// return means every check passed; otherwise there is one line per failure, so a bad
        /// especie plus a bad account gives two lines. An unrecognised especie matches no branch in
        /// ConsistirAgente and is caught only by ConsistirEspecie.
        /// </summary>
        public static String Consistir(ContVinculoExterno vinculo)
        {
            string erro = "";
            try
            {
                erro = erro + ContVinculoExternoDAL.ConsistirAgente(vinculo.CodEspecie, vinculo.CodAgente);
                erro = erro + ContVinculoExternoDAL.ConsistirEspecie(vinculo.CodEspecie);
                erro = erro + ContVinculoExternoDAL.ConsistirContaExterna(vinculo.CodContaExterna);
                return erro;
            }
            catch (Exception erro_Validacao)
            {
                // Exceptions thrown by the lookup DALs are wrapped here, so Incluir and Alterar
                // receive a consistency failure rather than a validation message.
                throw new Exception("ContVinculoExternoDAL - Falha na consistência de conta vinculada. " + erro_Validacao.Message);
            }
        }
        // ConsistirAgente
        public static String ConsistirAgente(String especie, String x)
        {
            String erro = "";
            if (especie == "BEM")
            {
                if (PatBemDAL.Existe(x).Equals("") == false) erro = " Bem inválido.  " + x + "\r\n";
            }
            if (especie == "CCAIXA")
            {
                if (CaixaDAL.Existe(x) == false) erro = " Conta Caixa inválida.  " + x + "\r\n";
            }
            if (especie == "CLIFOR")
            {
                if (CliforDAL.Existe(x) == false) erro = "Clifor inválido.  " + x + "\r\n";
            }
            if (especie == "CCUSTO")
            {
                if (CCustoDAL.Existe(x) == false) erro = " C Custo inválido.  " + x + "\r\n";
            }
            if (especie == "FILIAL")
            {
                if (FilialDAL.Existe(x) == false) erro = " Filial inválido.  " + x + "\r\n";
            }
            if (especie == "NATUREZA")
            {
                if (NaturezaDAL.Existe(x) == false) erro = "Natureza inválida.  " + x + "\r\n";
            }
            return erro;
        }
        // ConsistirEspecie
        public static String ConsistirEspecie(String x)
        {
            String erro = "";
            // A nonempty result from Util.ConsistirFaixa against ContVinculoExterno.Especies marks
            // x as outside the accepted values.
            if (Util.ConsistirFaixa(x, ContVinculoExterno.Especies).Equals("") == false) erro = "Espécie de vinculo inválido.  " + x + "\r\n";
            return erro;
        }
        // ConsistirContaExterna
        public static String ConsistirContaExterna(String x)
        {
            String erro = "";
            // Only whether Util.ConsistirAlfa returns an empty string is used; its own message is
            // replaced by this one.
            if (Util.ConsistirAlfa(x, 36) != "") erro = " Conta externa inválida " + x + "\r\n";
            return erro;
        }
        // Parametrizar
        public static void Parametrizar(SqlCommand command, ContVinculoExterno vinculo)
        {
            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@Agente", vinculo.CodAgente));
            command.Parameters.Add(new SqlParameter("@Especie", vinculo.CodEspecie));
            command.Parameters.Add(new SqlParameter("@ContaExterna", vinculo.CodContaExterna));
        }
        // Mostragem
        public static string Mostragem(string vinculo)
        {
            // The ReadUncommitted hint reads without waiting on locks, so rows from uncommitted
            // transactions can appear in the listing.
            string sql = "select \r\n" +
                         "   ContVinculosExternos.Agente, \r\n" +
                         "   case \r\n" +
                         "     when ContVinculosExternos.Especie = 'CLIFOR' then (select Clifor.Nome from Clifor where Clifor.Codigo = ContVinculosExternos.Agente) \r\n" +
                         "     when ContVinculosExternos.Especie = 'BEM' then (select PatBens.Descricao from PatBens where PatBens.Codigo = ContVinculosExternos.Agente) \r\n" +
                         "     when ContVinculosExternos.Especie = 'CCAIXA' then (select CaixaContas.Nome from CaixaContas where CaixaContas.Codigo = ContVinculosExternos.Agente) \r\n" +
                         "     when ContVinculosExternos.Especie = 'CCUSTO' then (select CCustos.Nome from CCustos where CCustos.Codigo = ContVinculosExternos.Agente) \r\n" +
                         "     when ContVinculosExternos.Especie = 'FILIAL' then (select Filiais.Nome from Filiais where Filiais.Codigo = ContVinculosExternos.Agente) \r\n" +
                         "     when ContVinculosExternos.Especie = 'NATUREZA' then (select Naturezas.Nome from Naturezas where Naturezas.Id = ContVinculosExternos.Agente) \r\n" +
                         "   else ContVinculosExternos.Agente  \r\n" +
                         "   end as 'AgenteNome', \r\n" +
                         "   ContVinculosExternos.ContaExterna  \r\n" +
                         "from ContVinculosExternos (ReadUncommitted) ";
            // The especie is inlined as a literal rather than bound as a parameter, so it is
            // uppercased, trimmed and has its quotes doubled first; " clifor " becomes 'CLIFOR'. A
            // null vinculo throws NullReferenceException at ToUpper.
            sql = sql + " where ContVinculosExternos.Especie = '" + vinculo.ToUpper().Trim().Replace("'", "''") + "' ";
            
            return sql;
        }    }
}
