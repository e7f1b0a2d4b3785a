/*
 * Stores and checks CST rules in the RegrasCST table and finds the rule that applies to one tax on
 * a document line. Ler loads one rule by code into the caller's object. Incluir and Alterar first
 * run Consistir and VerSeExiste, then bind values through the shared Parametrizar, write the row,
 * and log the action through LoggDAL. Excluir only checks that the rule exists before deleting it.
 * The Integrar overloads copy the criteria from a movement or order line into a RegraCST and run
 * the range-matching lookup once per tax; the lookup keeps the lowest Ordem and loads the matching
 * CST through CSTDAL. Each call opens and disposes its own connection from
 * Modelo.Configuracao.RegraNegocio.Conexao, so no transaction spans two calls.
 */
using System;
using System.Linq;
namespace Persistencia.Cadastro
{
    /// <summary>
    /// Holds only static methods and no state. Callers pass model objects in, and Ler and Integrar
    /// write their results back into those same objects instead of returning new ones.
    /// </summary>
    public class RegraCSTDAL
    {
        /// <summary>
        /// Fills the passed regra in place from the row whose Codigo equals regra.Codigo. Returns
        /// "" when the row is found, or a message naming the code when it is not. A missing row
        /// never throws. Every column goes through ToString().Trim(), so a database NULL arrives as
        /// "".
        /// </summary>
        public static string Ler(Modelo.Cadastro.RegraCST regra)
        {
            string msgRetorno = "";
            string strSql = "";
            Microsoft.Data.SqlClient.SqlDataReader dr = null;
            // cn.Open() runs before the try block, so a connection failure reaches the caller as
            // the raw SqlClient exception, without the RegraCSTDAL prefix.
            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                cn.Open();
                Microsoft.Data.SqlClient.SqlCommand cm = cn.CreateCommand();
                cm.Connection = cn;
                try
                {
                    // Codigo is matched by equality and "top 1" is added, so the read loop runs at
                    // most once.
                    strSql += " select top 1 ";
                    strSql += " RegrasCST.Codigo, ";
                    strSql += " RegrasCST.Fato, ";
                    strSql += " RegrasCST.Imposto, ";
                    strSql += " RegrasCST.CST, ";
                    strSql += " RegrasCST.Ordem,  ";
                    strSql += " RegrasCST.Nome, ";
                    strSql += " RegrasCST.AgenteI, ";
                    strSql += " RegrasCST.AgenteS, ";
                    strSql += " RegrasCST.TipoNotaI, ";
                    strSql += " RegrasCST.TipoNotaS, ";
                    strSql += " RegrasCST.GrImpAgenteI, ";
                    strSql += " RegrasCST.GrImpAgenteS, ";
                    strSql += " RegrasCST.GrImpProdI, ";
                    strSql += " RegrasCST.GrImpProdS, ";
                    strSql += " RegrasCST.NCMI, ";
                    strSql += " RegrasCST.NCMS, ";
                    strSql += " RegrasCST.CFOPI, ";
                    strSql += " RegrasCST.CFOPS, ";
                    strSql += " RegrasCST.OperadorI, ";
                    strSql += " RegrasCST.OperadorS, ";
                    strSql += " RegrasCST.DestinacaoI, ";
                    strSql += " RegrasCST.DestinacaoS, ";
                    strSql += " RegrasCST.FilialI, ";
                    strSql += " RegrasCST.FilialS, ";
                    strSql += " RegrasCST.EstadoOrigemI, ";
                    strSql += " RegrasCST.EstadoOrigemS, ";
                    strSql += " RegrasCST.EstadoDestinoI, ";
                    strSql += " RegrasCST.EstadoDestinoS, ";
                    strSql += " RegrasCST.OperacaoI, ";
                    strSql += " RegrasCST.OperacaoS, ";
                    strSql += " RegrasCST.CategoriaI, ";
                    strSql += " RegrasCST.CategoriaS, ";
                    strSql += " RegrasCST.ProdutoI, ";
                    strSql += " RegrasCST.ProdutoS, ";
                    strSql += " RegrasCST.NaturezaI, ";
                    strSql += " RegrasCST.NaturezaS, ";
                    strSql += " RegrasCST.CestI, ";
                    strSql += " RegrasCST.CestS, ";
                    strSql += " RegrasCST.TipoContribuinteI, ";
                    strSql += " RegrasCST.TipoContribuinteS ";
                    strSql += " from RegrasCST ";
                    strSql += " where RegrasCST.Codigo = @Codigo ";
                    cm.CommandText = strSql;
                    // Only regra.Codigo is read from the object before the query. All other
                    // properties are overwritten when a row is found.
                    cm.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", regra.Codigo));
                    dr = cm.ExecuteReader();
                    bool flagAchouRegistro = false;
                    // Leitura do Registro
                    while (dr.Read())
                    {
                        flagAchouRegistro = true;
                        // Codigo is replaced by the trimmed stored value, so padding the caller
                        // passed in is dropped.
                        regra.Codigo = dr["Codigo"].ToString().Trim();
                        regra.Fato = dr["Fato"].ToString().Trim();
                        regra.Imposto = dr["Imposto"].ToString().Trim();
                        // The CST column goes to CodCST, a plain string. The CST property is
                        // reserved for the CST object that Integrar loads.
                        regra.CodCST = dr["CST"].ToString().Trim();
                        regra.Ordem = dr["Ordem"].ToString().Trim();
                        regra.Nome = dr["Nome"].ToString().Trim();
                        regra.AgenteI = dr["AgenteI"].ToString().Trim();
                        regra.AgenteS = dr["AgenteS"].ToString().Trim();
                        regra.TipoNotaI = dr["TipoNotaI"].ToString().Trim();
                        regra.TipoNotaS = dr["TipoNotaS"].ToString().Trim();
                        regra.GrImpAgenteI = dr["GrImpAgenteI"].ToString().Trim();
                        regra.GrImpAgenteS = dr["GrImpAgenteS"].ToString().Trim();
                        regra.GrImpProdI = dr["GrImpProdI"].ToString().Trim();
                        regra.GrImpProdS = dr["GrImpProdS"].ToString().Trim();
                        regra.NCMI = dr["NCMI"].ToString().Trim();
                        regra.NCMS = dr["NCMS"].ToString().Trim();
                        regra.CFOPI = dr["CFOPI"].ToString().Trim();
                        regra.CFOPS = dr["CFOPS"].ToString().Trim();
                        regra.OperadorI = dr["OperadorI"].ToString().Trim();
                        regra.OperadorS = dr["OperadorS"].ToString().Trim();
                        regra.DestinacaoI = dr["DestinacaoI"].ToString().Trim();
                        regra.DestinacaoS = dr["DestinacaoS"].ToString().Trim();
                        regra.FilialI = dr["FilialI"].ToString().Trim();
                        regra.FilialS = dr["FilialS"].ToString().Trim();
                        regra.EstadoOrigemI = dr["EstadoOrigemI"].ToString().Trim();
                        regra.EstadoOrigemS = dr["EstadoOrigemS"].ToString().Trim();
                        regra.EstadoDestinoI = dr["EstadoDestinoI"].ToString().Trim();
                        regra.EstadoDestinoS = dr["EstadoDestinoS"].ToString().Trim();
                        regra.OperacaoI = dr["OperacaoI"].ToString().Trim();
                        regra.OperacaoS = dr["OperacaoS"].ToString().Trim();
                        regra.CategoriaI = dr["CategoriaI"].ToString().Trim();
                        regra.CategoriaS = dr["CategoriaS"].ToString().Trim();
                        regra.ProdutoI = dr["ProdutoI"].ToString().Trim();
                        regra.ProdutoS = dr["ProdutoS"].ToString().Trim();
                        regra.NaturezaI = dr["NaturezaI"].ToString().Trim();
                        regra.NaturezaS = dr["NaturezaS"].ToString().Trim();
                        regra.CestI = dr["CestI"].ToString().Trim();
                        regra.CestS = dr["CestS"].ToString().Trim();
                        regra.TipoContribuinteI = dr["TipoContribuinteI"].ToString().Trim();
                        regra.TipoContribuinteS = dr["TipoContribuinteS"].ToString().Trim();
                        // Clamps every upper-bound "S" field that compares greater than "z" under
                        // culture-sensitive string.CompareTo. For example, a stored AgenteS of
                        // "zzz" becomes "z", while "" or "M" stays as it is. Only the in-memory
                        // object changes; the row in the table keeps its stored value unless the
                        // caller saves the object back with Alterar.
                        if (regra.AgenteS.CompareTo("z") > 0) regra.AgenteS = "z";
                        if (regra.NaturezaS.CompareTo("z") > 0) regra.NaturezaS = "z";
                        if (regra.TipoNotaS.CompareTo("z") > 0) regra.TipoNotaS = "z";
                        if (regra.GrImpAgenteS.CompareTo("z") > 0) regra.GrImpAgenteS = "z";
                        if (regra.GrImpProdS.CompareTo("z") > 0) regra.GrImpProdS = "z";
                        if (regra.NCMS.CompareTo("z") > 0) regra.NCMS = "z";
                        if (regra.CFOPS.CompareTo("z") > 0) regra.CFOPS = "z";
                        if (regra.OperadorS.CompareTo("z") > 0) regra.OperadorS = "z";
                        if (regra.DestinacaoS.CompareTo("z") > 0) regra.DestinacaoS = "z";
                        if (regra.FilialS.CompareTo("z") > 0) regra.FilialS = "z";
                        if (regra.EstadoOrigemS.CompareTo("z") > 0) regra.EstadoOrigemS = "z";
                        if (regra.EstadoDestinoS.CompareTo("z") > 0) regra.EstadoDestinoS = "z";
                        if (regra.OperacaoS.CompareTo("z") > 0) regra.OperacaoS = "z";
                        if (regra.CategoriaS.CompareTo("z") > 0) regra.CategoriaS = "z";
                        if (regra.ProdutoS.CompareTo("z") > 0) regra.ProdutoS = "z";
                        if (regra.NaturezaS.CompareTo("z") > 0) regra.NaturezaS = "z";
                        if (regra.TipoContribuinteS.CompareTo("z") > 0) regra.TipoContribuinteS = "z";
                        if (regra.CestS.CompareTo("z") > 0) regra.CestS = "z";
                    }
                    // When no row matched, regra keeps whatever values the caller put in it, apart
                    // from this message.
                    if (!flagAchouRegistro)
                    {
                        msgRetorno = "Não existe regra CST " + regra.Codigo;
                    }
                }
                catch (Exception e)
                {
                    // The new exception carries only the text of the caught one. Its type and
                    // stack trace are not attached as an inner exception.
                    throw new Exception("RegraCSTDAL - Falha na leitura de regra de CST. " + e.Message);
                }
                return msgRetorno;
            }
        }
        /// <summary>
        /// Returns false only when count(*) for the exact code is 0. Any other count, including
        /// more than one, gives true. The (int) cast relies on count(*) coming back as a SQL int.
        /// </summary>
        public static bool VerSeExiste(string codigo)
        {
            bool flagExiste = true;
            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                cn.Open();
                Microsoft.Data.SqlClient.SqlCommand cm = cn.CreateCommand();
                cm.Connection = cn;
                try
                {
                    cm.CommandText = "select count(*) from RegrasCST where Codigo = @Codigo ";
                    cm.Parameters.Clear();
                    cm.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", codigo));
                    int quantidade = (int)cm.ExecuteScalar();
                    if (quantidade == 0)
                    {
                        flagExiste = false;
                    }
                }
                catch (Exception f)
                {
                    // Like Ler, this wraps only failures after Open. A failure to connect reaches
                    // the caller unwrapped.
                    throw new Exception("RegraCSTDAL - Falha em ver se existe de regra de CST. \n" + f.Message);
                }
                return flagExiste;
            }
        }
        /// <summary>
        /// Runs its steps in a fixed order: validation, then a duplicate check, then the insert,
        /// then the log entry. Validation failures throw with all field messages joined. An
        /// existing code throws "Já existe a regra.". On success it returns "", because msgRetorno
        /// is still the empty result of Consistir.
        /// </summary>
        public static string Incluir(Modelo.Cadastro.RegraCST local)
        {
            string msgRetorno = Consistir(local);
            if (!msgRetorno.Equals(""))
            {
                throw (new Exception("RegraCSTDAL - Erros detectados. \n" + msgRetorno));
            }
            if (VerSeExiste(local.Codigo) == true)
            {
                throw new Exception("RegraCSTDAL - Já existe a regra.");
            }
            // VerSeExiste used its own connection, and this one is new. Nothing shown here locks
            // the code between the check and the insert.
            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (Microsoft.Data.SqlClient.SqlCommand cm = cn.CreateCommand())
                {
                    // Open sits inside the using blocks but outside the try, so connection errors
                    // are not prefixed.
                    cn.Open();
                    try
                    {
                        string strSql = "";
                        // The 40 columns listed here must stay in the same positional order as the
                        // 40 placeholders after "values". The placeholders themselves are bound by
                        // name in Parametrizar.
                        strSql += " insert into RegrasCST ( ";
                        strSql += " RegrasCST.Codigo, ";
                        strSql += " RegrasCST.Fato, ";
                        strSql += " RegrasCST.Imposto, ";
                        strSql += " RegrasCST.CST,  ";
                        strSql += " RegrasCST.Ordem,  ";
                        strSql += " RegrasCST.Nome, ";
                        strSql += " RegrasCST.AgenteI, ";
                        strSql += " RegrasCST.AgenteS, ";
                        strSql += " RegrasCST.TipoNotaI, ";
                        strSql += " RegrasCST.TipoNotaS, ";
                        strSql += " RegrasCST.GrImpAgenteI, ";
                        strSql += " RegrasCST.GrImpAgenteS, ";
                        strSql += " RegrasCST.GrImpProdI, ";
                        strSql += " RegrasCST.GrImpProdS, ";
                        strSql += " RegrasCST.NCMI, ";
                        strSql += " RegrasCST.NCMS, ";
                        strSql += " RegrasCST.CFOPI, ";
                        strSql += " RegrasCST.CFOPS, ";
                        strSql += " RegrasCST.OperadorI, ";
                        strSql += " RegrasCST.OperadorS, ";
                        strSql += " RegrasCST.DestinacaoI, ";
                        strSql += " RegrasCST.DestinacaoS, ";
                        strSql += " RegrasCST.FilialI, ";
                        strSql += " RegrasCST.FilialS, ";
                        strSql += " RegrasCST.EstadoOrigemI, ";
                        strSql += " RegrasCST.EstadoOrigemS, ";
                        strSql += " RegrasCST.EstadoDestinoI, ";
                        strSql += " RegrasCST.EstadoDestinoS, ";
                        strSql += " RegrasCST.OperacaoI, ";
                        strSql += " RegrasCST.OperacaoS, ";
                        strSql += " RegrasCST.CategoriaI, ";
                        strSql += " RegrasCST.CategoriaS, ";
                        strSql += " RegrasCST.ProdutoI, ";
                        strSql += " RegrasCST.ProdutoS, ";
                        strSql += " RegrasCST.NaturezaI, ";
                        strSql += " RegrasCST.NaturezaS, ";
                        strSql += " RegrasCST.CestI, ";
                        strSql += " RegrasCST.CestS, ";
                        strSql += " RegrasCST.TipoContribuinteI, ";
                        strSql += " RegrasCST.TipoContribuinteS ";
                        strSql += " ) values ( ";
                        strSql += " @Codigo, ";
                        strSql += " @Fato, ";
                        strSql += " @Imposto, ";
                        strSql += " @CST, ";
                        strSql += " @Ordem, ";
                        strSql += " @Nome, ";
                        strSql += " @AgenteI, ";
                        strSql += " @AgenteS, ";
                        strSql += " @TipoNotaI, ";
                        strSql += " @TipoNotaS, ";
                        strSql += " @GrImpAgenteI, ";
                        strSql += " @GrImpAgenteS, ";
                        strSql += " @GrImpProdI, ";
                        strSql += " @GrImpProdS, ";
                        strSql += " @NCMI, ";
                        strSql += " @NCMS, ";
                        strSql += " @CFOPI, ";
                        strSql += " @CFOPS, ";
                        strSql += " @OperadorI, ";
                        strSql += " @OperadorS, ";
                        strSql += " @DestinacaoI, ";
                        strSql += " @DestinacaoS, ";
                        strSql += " @FilialI, ";
                        strSql += " @FilialS, ";
                        strSql += " @EstadoOrigemI, ";
                        strSql += " @EstadoOrigemS, ";
                        strSql += " @EstadoDestinoI, ";
                        strSql += " @EstadoDestinoS, ";
                        strSql += " @OperacaoI, ";
                        strSql += " @OperacaoS, ";
                        strSql += " @CategoriaI, ";
                        strSql += " @CategoriaS, ";
                        strSql += " @ProdutoI, ";
                        strSql += " @ProdutoS, ";
                        strSql += " @NaturezaI, ";
                        strSql += " @NaturezaS, ";
                        strSql += " @CestI, ";
                        strSql += " @CestS, ";
                        strSql += " @TipoContribuinteI, ";
                        strSql += " @TipoContribuinteS ";
                        strSql += " ) ";
                        cm.CommandText = strSql;
                        // Adds all 40 named parameters, including @Codigo. Every placeholder in
                        // the statement needs a parameter with the same name, or SqlClient rejects
                        // the command.
                        Parametrizar(cm, local);
                        cm.ExecuteNonQuery();
                        // The log entry is written only after ExecuteNonQuery returns. If logging
                        // throws, the row is already stored, but the caller still receives the
                        // "Falha na inclusão" exception.
                        LoggDAL.Incluir("RegraCST", local.Codigo, "INCL", "");
                    }
                    catch (Exception f)
                    {
                        throw new Exception("RegraCSTDAL - Falha na inclusão de regra de CST. " + f.Message);
                    }
                    return msgRetorno;
                }
            }
        }
        /// <summary>
        /// Mirrors Incluir, except that the rule must already exist ("Não existe a regra."
        /// otherwise). It rewrites every column except Codigo, which is only the WHERE key, so a
        /// rule's code cannot be changed through this method. Returns "" on success and logs
        /// "ALTE".
        /// </summary>
        public static string Alterar(Modelo.Cadastro.RegraCST local)
        {
            string msgRetorno = Consistir(local);
            if (!msgRetorno.Equals(""))
            {
                throw (new Exception("RegraCSTDAL - Erros detectados. \n" + msgRetorno));
            }
            if (VerSeExiste(local.Codigo) == false)
            {
                throw new Exception("RegraCSTDAL - Não existe a regra.");
            }
            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (Microsoft.Data.SqlClient.SqlCommand cm = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        string strSql = "";
                        // Parametrizar adds the same 40 parameters here. @Codigo feeds only the
                        // WHERE clause, and each other parameter feeds its SET entry.
                        strSql += " update RegrasCST set ";
                        strSql += " Fato = @Fato, ";
                        strSql += " Imposto = @Imposto, ";
                        strSql += " CST = @CST, ";
                        strSql += " Ordem = @Ordem, ";
                        strSql += " Nome = @Nome, ";
                        strSql += " AgenteI = @AgenteI, ";
                        strSql += " AgenteS = @AgenteS, ";
                        strSql += " TipoNotaI = @TipoNotaI, ";
                        strSql += " TipoNotaS = @TipoNotaS, ";
                        strSql += " GrImpAgenteI = @GrImpAgenteI, ";
                        strSql += " GrImpAgenteS = @GrImpAgenteS, ";
                        strSql += " GrImpProdI = @GrImpProdI, ";
                        strSql += " GrImpProdS = @GrImpProdS, ";
                        strSql += " NCMI = @NCMI, ";
                        strSql += " NCMS = @NCMS, ";
                        strSql += " CFOPI = @CFOPI, ";
                        strSql += " CFOPS = @CFOPS, ";
                        strSql += " OperadorI = @OperadorI, ";
                        strSql += " OperadorS = @OperadorS, ";
                        strSql += " DestinacaoI = @DestinacaoI, ";
                        strSql += " DestinacaoS = @DestinacaoS, ";
                        strSql += " FilialI = @FilialI, ";
                        strSql += " FilialS = @FilialS, ";
                        strSql += " EstadoOrigemI = @EstadoOrigemI, ";
                        strSql += " EstadoOrigemS = @EstadoOrigemS, ";
                        strSql += " EstadoDestinoI = @EstadoDestinoI, ";
                        strSql += " EstadoDestinoS = @EstadoDestinoS, ";
                        strSql += " OperacaoI = @OperacaoI, ";
                        strSql += " OperacaoS = @OperacaoS, ";
                        strSql += " CategoriaI = @CategoriaI, ";
                        strSql += " CategoriaS = @CategoriaS, ";
                        strSql += " ProdutoI = @ProdutoI, ";
                        strSql += " ProdutoS = @ProdutoS, ";
                        strSql += " NaturezaI = @NaturezaI, ";
                        strSql += " NaturezaS = @NaturezaS, ";
                        strSql += " CestI = @CestI, ";
                        strSql += " CestS = @CestS, ";
                        strSql += " TipoContribuinteI = @TipoContribuinteI, ";
                        strSql += " TipoContribuinteS = @TipoContribuinteS ";
                        strSql += " where Codigo = @Codigo ";
                        cm.CommandText = strSql;
                        cm.Connection = cn;
                        Parametrizar(cm, local);
                        cm.ExecuteNonQuery();
                        LoggDAL.Incluir("RegraCST", local.Codigo, "ALTE", "");
                    }
                    catch (Exception f)
                    {
                        throw new Exception("RegraCSTDAL - Falha na alteração de regra CST. " + f.Message);
                    }
                    return msgRetorno;
                }
            }
        }
        /// <summary>
        /// Skips Consistir and checks only that the code exists, so a rule that would now fail
        /// validation can still be deleted. Returns "" on success and logs "EXCL" after the delete.
        /// </summary>
        public static string Excluir(Modelo.Cadastro.RegraCST local)
        {
            string msgRetorno = "";
            if (VerSeExiste(local.Codigo) == false)
            {
                throw new Exception("RegraCSTDAL - Não existe a regra.");
            }
            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (Microsoft.Data.SqlClient.SqlCommand cm = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        cm.CommandText = " delete from RegrasCST where Codigo = @Codigo1 ";
                        cm.Parameters.Clear();
                        // The parameter is named @Codigo1 to match the command text. Renaming one
                        // without the other breaks the delete.
                        cm.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo1", local.Codigo));
                        cm.ExecuteNonQuery();
                        LoggDAL.Incluir("RegraCST", local.Codigo, "EXCL", "");
                    }
                    catch (Exception f)
                    {
                        throw new Exception("RegraCSTDAL - Falha na exclusão de regra de CST. " + f.Message);
                    }
                    return msgRetorno;
                }
            }
        }
        /// <summary>
        /// Runs six checks in a fixed order and concatenates their messages. Each message ends in
        /// Environment.NewLine, and an empty result means the rule is valid. For example, an
        /// invalid code plus an invalid name gives two lines: the code message, then the name
        /// message. A check that throws, such as Trim on a null Codigo, is rethrown with the
        /// "CSTRegraDAL" prefix and the remaining checks do not run. ConsistirCST queries the
        /// database, so validation needs a working connection.
        /// </summary>
        public static string Consistir(Modelo.Cadastro.RegraCST regra)
        {
            string msgRetorno = "";
            try
            {
                msgRetorno += ConsistirCodigo(regra.Codigo);
                msgRetorno += ConsistirFato(regra.Fato);
                msgRetorno += ConsistirImposto(regra.Imposto);
                msgRetorno += ConsistirNome(regra.Nome);
                msgRetorno += ConsistirOrdem(regra.Ordem);
                msgRetorno += ConsistirCST(regra.Imposto, regra.Fato, regra.CodCST);
            }
            catch (Exception f)
            {
                throw new Exception("CSTRegraDAL - Falha na consistência de regra de CST. " + f.Message);
            }
            return msgRetorno;
        }
        /// <summary>
        /// After trimming, the code must be 1 to 16 characters of ASCII digits or uppercase
        /// letters. "A12" passes, while "a12", "A-1", an empty string and a 17-character string
        /// fail. The message shows the code as passed, untrimmed.
        /// </summary>
        public static string ConsistirCodigo(string codigo)
        {
            string msgRetorno = "";
            if (!System.Text.RegularExpressions.Regex.IsMatch(codigo.Trim(), "(^[0-9A-Z]{1,16}$)"))
            {
                msgRetorno = "Código inválido. " + codigo + Environment.NewLine;
            }
            return msgRetorno;
        }
        /// <summary>
        /// Any non-empty text from Util.ConsistirFaixa against RegraCST.FatosValidos counts as
        /// failure. That text is discarded and replaced by this message.
        /// </summary>
        public static string ConsistirFato(string fato)
        {
            string msgRetorno = "";
            if (!Modelo._Util.Util.ConsistirFaixa(fato, Modelo.Cadastro.RegraCST.FatosValidos).Equals(""))
                msgRetorno = "Fato inválido.  " + fato + Environment.NewLine;
            return msgRetorno;
        }
        /// <summary>
        /// Works like ConsistirFato but checks against RegraCST.ImpostosValidos.
        /// </summary>
        public static string ConsistirImposto(string imposto)
        {
            string msgRetorno = "";
            if (!Modelo._Util.Util.ConsistirFaixa(imposto, Modelo.Cadastro.RegraCST.ImpostosValidos).Equals(""))
                msgRetorno = "Imposto inválido.  " + imposto + Environment.NewLine;
            return msgRetorno;
        }
        /// <summary>
        /// Passes 45 as the second argument to Util.ConsistirAlfa. Any non-empty result is reported
        /// with the trimmed name.
        /// </summary>
        public static string ConsistirNome(string nome)
        {
            string msgRetorno = "";
            if (!Modelo._Util.Util.ConsistirAlfa(nome, 45).Equals(""))
                msgRetorno = "Nome inválido. " + nome.Trim() + Environment.NewLine;
            return msgRetorno;
        }
        /// <summary>
        /// Uses Util.ConsistirAlfaBranco with 6 as its second argument. Ordem decides which rule
        /// wins in Integrar, so its stored form sets the priority.
        /// </summary>
        public static string ConsistirOrdem(string ordem)
        {
            string msgRetorno = "";
            if (!Modelo._Util.Util.ConsistirAlfaBranco(ordem, 6).Equals(""))
                msgRetorno = "Ordem inválida. " + ordem + Environment.NewLine;
            return msgRetorno;
        }
        /// <summary>
        /// The CST must exist in the CST catalog for this exact combination of tax, fact and code.
        /// The same code can pass under one tax and fail under another. The arguments go to
        /// CSTDAL.Existe in the order imposto, fato, codigo.
        /// </summary>
        public static string ConsistirCST(string imposto, string fato, string codigo)
        {
            string msgRetorno = "";
            if (!CSTDAL.Existe(imposto, fato, codigo))
                msgRetorno = "CST inválido.  " + codigo + Environment.NewLine;
            return msgRetorno;
        }
        /// <summary>
        /// Adds parameters without clearing first, so it expects a command that has none yet;
        /// calling it twice on one command would add each name twice. Parameters bind by name, so
        /// the order they are added in need not match the SQL, as the
        /// EstadoDestino-before-EstadoOrigem order shows. A null property is not sent as NULL,
        /// because SqlClient treats a parameter whose Value is null as missing.
        /// </summary>
        public static void Parametrizar(Microsoft.Data.SqlClient.SqlCommand command, Modelo.Cadastro.RegraCST local)
        {
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", local.Codigo));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Fato", local.Fato));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Imposto", local.Imposto));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CST", local.CodCST));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Ordem", local.Ordem));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Nome", local.Nome));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@AgenteI", local.AgenteI));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@AgenteS", local.AgenteS));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@TipoNotaI", local.TipoNotaI));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@TipoNotaS", local.TipoNotaS));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@GrImpAgenteI", local.GrImpAgenteI));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@GrImpAgenteS", local.GrImpAgenteS));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@GrImpProdI", local.GrImpProdI));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@GrImpProdS", local.GrImpProdS));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@NCMI", local.NCMI));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@NCMS", local.NCMS));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CFOPI", local.CFOPI));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CFOPS", local.CFOPS));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@OperadorI", local.OperadorI));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@OperadorS", local.OperadorS));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@DestinacaoI", local.DestinacaoI));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@DestinacaoS", local.DestinacaoS));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@FilialI", local.FilialI));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@FilialS", local.FilialS));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@EstadoDestinoI", local.EstadoDestinoI));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@EstadoDestinoS", local.EstadoDestinoS));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@EstadoOrigemI", local.EstadoOrigemI));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@EstadoOrigemS", local.EstadoOrigemS));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@OperacaoI", local.OperacaoI));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@OperacaoS", local.OperacaoS));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CategoriaI", local.CategoriaI));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CategoriaS", local.CategoriaS));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@ProdutoI", local.ProdutoI));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@ProdutoS", local.ProdutoS));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@NaturezaI", local.NaturezaI));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@NaturezaS", local.NaturezaS));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CestI", local.CestI));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CestS", local.CestS));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@TipoContribuinteI", local.TipoContribuinteI));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@TipoContribuinteS", local.TipoContribuinteS));
        }
        /// <summary>
        /// Only builds and returns SQL text; it runs nothing. The implicit join on RegrasCST.CST =
        /// CST.Codigo drops rules whose CST code has no catalog row. If several CST rows share one
        /// code, the rule appears once for each of them.
        /// </summary>
        public static string GetQuery()
        {
            string q = "";
            q += " select  ";
            q += "   RegrasCST.Codigo, ";
            q += "   RegrasCST.Nome, ";
            q += "   RegrasCST.Fato, ";
            q += "   RegrasCST.Imposto, ";
            q += "   RegrasCST.CST, ";
            q += "   CST.Descricao ";
            q += " from RegrasCST, CST ";
            q += " where RegrasCST.CST = CST.Codigo ";
            q += " order by Codigo ";
            return q;
        }
        /// <summary>
        /// Builds lookup criteria from a movement header and one item, then resolves a CST for each
        /// tax in turn. Every navigation property used here, such as mv.Agente or item.Produto.NCM,
        /// must be non-null, or a NullReferenceException occurs before any query runs. CFOP is
        /// copied without Trim, unlike the other fields. Operador comes from the static
        /// Modelo.Cadastro.Comum.CodUsuario, not from the movement.
        /// </summary>
        public static void Integrar(Modelo.Cadastro.MV mv, Modelo.Cadastro.MVItem item)
        {
            Modelo.Cadastro.RegraCST regra = new Modelo.Cadastro.RegraCST();
            regra.Fato = mv.Fato.Trim();
            regra.CFOP = item.CFOP.Codigo;
            regra.Agente = mv.Agente.Codigo.Trim();
            regra.TipoNota = mv.TipoNota.Trim();
            regra.GrImpAgente = mv.Agente.CodGrupoImposto.Trim();
            regra.GrImpProd = item.Produto.CodTributacao.Trim();
            regra.NCM = item.Produto.NCM.Codigo.Trim();
            regra.Destinacao = item.Destinacao.Trim();
            regra.Filial = mv.Filial.Codigo.Trim();
            regra.EstadoOrigem = mv.Filial.Estado.Trim();
            regra.EstadoDestino = mv.Agente.Estado.Trim();
            regra.Operacao = mv.Operacao.Id.Trim();
            regra.Natureza = mv.Natureza.Id.Trim();
            regra.Produto = item.Produto.Codigo.Trim();
            regra.Categoria = item.Produto.Categoria.Id.Trim();
            regra.Operador = Modelo.Cadastro.Comum.CodUsuario.Trim();
            regra.Natureza = mv.Natureza.Id.Trim();
            // One lookup runs per tax, reusing the same regra object each time. When it ends,
            // regra.Imposto holds "II".
            string[] impostos = new string[] { "IPI", "ICMS", "ICMR", "ISS", "PIS", "COFINS", "II" };
            // Each call to Integrar(regra) may rewrite regra.Fato with its mapping. The mapping
            // targets are never mapping sources, so later taxes see the same mapped value. Values
            // from a match, such as CodCST and CST, stay on regra, so a later tax with no match
            // still shows the previous tax's values.
            foreach (string item2 in impostos)
            {
                regra.Imposto = item2;
                Integrar(regra);
            }
        }
        // Regras de CST para Pedidos
        public static void Integrar(Modelo.Cadastro.Pedido pedido, Modelo.Cadastro.PedidoItem item)
        {
            Modelo.Cadastro.RegraCST regra = new Modelo.Cadastro.RegraCST();
            regra.Fato = pedido.Fato.Trim();
            regra.CFOP = item.CFOP.Codigo;
            regra.Agente = pedido.Agente.Codigo.Trim();
            // With TipoNota fixed to "N", only rules whose TipoNotaI to TipoNotaS range contains
            // "N" can match an order line.
            regra.TipoNota = "N";
            regra.GrImpAgente = pedido.Agente.CodGrupoImposto.Trim();
            regra.GrImpProd = item.Produto.CodTributacao.Trim();
            regra.NCM = item.Produto.NCM.Codigo.Trim();
            regra.Destinacao = item.Destinacao.Trim();
            regra.Filial = pedido.Filial.Codigo.Trim();
            regra.EstadoOrigem = pedido.Filial.Estado.Trim();
            regra.EstadoDestino = pedido.Agente.Estado.Trim();
            regra.Operacao = pedido.Operacao.Id.Trim();
            regra.Natureza = pedido.Natureza.Id.Trim();
            regra.Produto = item.Produto.Codigo.Trim();
            regra.Categoria = item.Produto.Categoria.Id.Trim();
            regra.Operador = Modelo.Cadastro.Comum.CodUsuario.Trim();
            regra.Natureza = pedido.Natureza.Id.Trim();
            string[] impostos = new string[] { "IPI", "ICMS", "ICMR", "ISS", "PIS", "COFINS", "II" };
            foreach (string item2 in impostos)
            {
                regra.Imposto = item2;
                Integrar(regra);
            }
        }
        /// <summary>
        /// Finds the single rule that applies to regra's criteria for regra.Imposto and writes the
        /// result into regra. It returns "&lt;tax&gt; &lt;CST&gt;" on a match and "Não existe regra
        /// de CST." otherwise. A missing rule never throws; only database or lookup errors do.
        /// </summary>
        public static string Integrar(Modelo.Cadastro.RegraCST regra)
        {
            string msgRetorno = "";
            // Mapping rewrites five fact codes before matching: EC→SC, SF→EF, ET→ST, EI→SI and
            // SP→EP. This changes the caller's regra.Fato as well, and the first letter of the
            // result later becomes EntSai.
            if (regra.Fato.Equals("EC")) regra.Fato = "SC";
            if (regra.Fato.Equals("SF")) regra.Fato = "EF";
            if (regra.Fato.Equals("ET")) regra.Fato = "ST";
            if (regra.Fato.Equals("EI")) regra.Fato = "SI";
            if (regra.Fato.Equals("SP")) regra.Fato = "EP";
            string strSql = "";
            strSql += " select  top 1 ";
            strSql += " RegrasCST.Codigo, ";
            strSql += " RegrasCST.CST, ";
            strSql += " RegrasCST.Imposto ";
            strSql += " from RegrasCST ";
            strSql += " where RegrasCST.Fato = @Fato ";
            strSql += "   and RegrasCST.Imposto = @Imposto ";
            strSql += "   and @CFOP between RegrasCST.CFOPI and RegrasCST.CFOPS ";
            strSql += "   and @Agente between RegrasCST.AgenteI and RegrasCST.AgenteS ";
            strSql += "   and @TipoNota between RegrasCST.TipoNotaI and RegrasCST.TipoNotaS ";
            strSql += "   and @GrupoImpostoAgente between RegrasCST.GrImpAgenteI and RegrasCST.GrImpAgenteS ";
            strSql += "   and @GrupoImpostoProduto between RegrasCST.GrImpProdI and RegrasCST.GrImpProdS ";
            strSql += "   and @NCM between RegrasCST.NCMI and RegrasCST.NCMS ";
            strSql += "   and @Destinacao between RegrasCST.DestinacaoI and RegrasCST.DestinacaoS ";
            strSql += "   and @Operador between RegrasCST.OperadorI and RegrasCST.OperadorS ";
            strSql += "   and @Filial between RegrasCST.FilialI and RegrasCST.FilialS ";
            strSql += "   and @EstadoOrigem between RegrasCST.EstadoOrigemI and RegrasCST.EstadoOrigemS ";
            strSql += "   and @EstadoDestino between RegrasCST.EstadoDestinoI and RegrasCST.EstadoDestinoS ";
            strSql += "   and @Operacao between RegrasCST.OperacaoI and RegrasCST.OperacaoS ";
            strSql += "   and @Categoria between RegrasCST.CategoriaI and RegrasCST.CategoriaS ";
            strSql += "   and @Produto between RegrasCST.ProdutoI and RegrasCST.ProdutoS ";
            strSql += "   and @Natureza between RegrasCST.NaturezaI and RegrasCST.NaturezaS ";
            // Among all matching rules, the one with the lowest Ordem wins, and Codigo breaks
            // ties. For example, rules "B" (Ordem 1) and "A" (Ordem 2) both match, and "B" is
            // chosen.
            strSql += " order by RegrasCST.Ordem, RegrasCST.Codigo ";
            Microsoft.Data.SqlClient.SqlDataReader dr = null;
            using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                // As in the other methods, Open sits outside the try, so connection failures are
                // not wrapped.
                cn.Open();
                Microsoft.Data.SqlClient.SqlCommand cm = cn.CreateCommand();
                cm.Connection = cn;
                try
                {
                    cm.CommandText = strSql;
                    cm.Parameters.Clear();
                    cm.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Fato", regra.Fato));
                    cm.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Imposto", regra.Imposto));
                    cm.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CFOP", regra.CFOP));
                    cm.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Agente", regra.Agente));
                    cm.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@TipoNota", regra.TipoNota));
                    cm.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@GrupoImpostoAgente", regra.GrImpAgente));
                    cm.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@GrupoImpostoProduto", regra.GrImpProd));
                    cm.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@NCM", regra.NCM));
                    cm.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Destinacao", regra.Destinacao));
                    cm.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Operador", regra.Operador));
                    cm.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Filial", regra.Filial));
                    cm.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@EstadoOrigem", regra.EstadoOrigem));
                    cm.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@EstadoDestino", regra.EstadoDestino));
                    cm.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Operacao", regra.Operacao));
                    cm.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Categoria", regra.Categoria));
                    cm.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Produto", regra.Produto));
                    cm.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Natureza", regra.Natureza));
                    dr = cm.ExecuteReader();
                    bool flagAchouRegistro = false;
                    while (dr.Read())
                    {
                        flagAchouRegistro = true;
                        // Codigo is stored untrimmed, unlike Ler, which trims it.
                        regra.Codigo = dr["Codigo"].ToString();
                        regra.Imposto = dr["Imposto"].ToString().Trim();
                        regra.CodCST = dr["CST"].ToString().Trim();
                        // Only IPI, ICMS, ISS, PIS, COFINS and II have a branch. For ICMR just
                        // Codigo and CodCST are set, and regra.CST keeps its previous value.
                        // EntSai is the first letter of the mapped Fato, so "EC" mapped to "SC"
                        // gives "S". An empty Fato would make Substring throw, and that error is
                        // wrapped below.
                        if (regra.Imposto.Trim().Equals("IPI"))
                        {
                            regra.CSTIPI.CodImposto = "IPI";
                            regra.CSTIPI.EntSai = regra.Fato.Substring(0, 1);
                            regra.CSTIPI.Codigo = regra.CodCST;
                            // CSTDAL.Ler fills the tax-specific CST object. That same object is
                            // then assigned to regra.CST, so both point at it.
                            CSTDAL.Ler(regra.CSTIPI);
                            regra.CST = regra.CSTIPI;
                        }
                        if (regra.Imposto.Trim().Equals("ICMS"))
                        {
                            regra.CSTICMS.CodImposto = "ICMS";
                            regra.CSTICMS.EntSai = regra.Fato.Substring(0, 1);
                            regra.CSTICMS.Codigo = regra.CodCST;
                            CSTDAL.Ler(regra.CSTICMS);
                            regra.CST = regra.CSTICMS;
                        }
                        if (regra.Imposto.Trim().Equals("ISS"))
                        {
                            regra.CSTISS.CodImposto = "ISS";
                            regra.CSTISS.EntSai = regra.Fato.Substring(0, 1);
                            regra.CSTISS.Codigo = regra.CodCST;
                            CSTDAL.Ler(regra.CSTISS);
                            regra.CST = regra.CSTISS;
                        }
                        if (regra.Imposto.Trim().Equals("PIS"))
                        {
                            regra.CSTPIS.CodImposto = "PIS";
                            regra.CSTPIS.EntSai = regra.Fato.Substring(0, 1);
                            regra.CSTPIS.Codigo = regra.CodCST;
                            CSTDAL.Ler(regra.CSTPIS);
                            regra.CST = regra.CSTPIS;
                        }
                        if (regra.Imposto.Trim().Equals("COFINS"))
                        {
                            regra.CSTCOFINS.CodImposto = "COFINS";
                            regra.CSTCOFINS.EntSai = regra.Fato.Substring(0, 1);
                            regra.CSTCOFINS.Codigo = regra.CodCST;
                            CSTDAL.Ler(regra.CSTCOFINS);
                            regra.CST = regra.CSTCOFINS;
                        }
                        if (regra.Imposto.Trim().Equals("II"))
                        {
                            regra.CSTII.CodImposto = "II";
                            regra.CSTII.EntSai = regra.Fato.Substring(0, 1);
                            regra.CSTII.Codigo = regra.CodCST;
                            CSTDAL.Ler(regra.CSTII);
                            regra.CST = regra.CSTII;
                        }
                    }
                    // Built whether or not a row matched. For example, ICMS matched to CST "00"
                    // gives "ICMS 00". When nothing matched, the next step replaces it.
                    msgRetorno += regra.Imposto + " " + regra.CodCST;
                    if (!flagAchouRegistro)
                    {
                        msgRetorno = "Não existe regra de CST.";
                    }
                }
                catch (Exception f)
                {
                    // The prefix here reads "CSTRegraDAL", as in Consistir, not the class name
                    // RegraCSTDAL. Message text searches need both forms.
                    throw new Exception("CSTRegraDAL - Falha na integração. \n" + f.Message);
                }
                return msgRetorno;
            }
        }
    }
}
