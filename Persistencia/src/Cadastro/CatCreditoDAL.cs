/*
 * Reads, validates, inserts, updates, deletes and lists rows of the CatCredito table in SQL
 * Server, mapping them to and from Modelo.Cadastro.CatCredito objects. Each method that touches
 * the database opens its own connection from Modelo.Configuracao.RegraNegocio.Conexao and wraps
 * any failure in a System.Exception whose message starts with a class-name prefix and keeps only
 * the inner message. Incluir and the object-based Alterar first run Consistir, which joins the
 * messages of the per-field ConsistirX checks, and then call Existe before writing. Incluir, that
 * Alterar and Excluir record an INCL, ALTE or EXCL entry through LoggDAL.Incluir after their
 * statement runs. ListarCodigosCategoriasAPartirLogg later reads those entries back so a caller
 * can find the categories changed after a given log number.
 */
namespace Persistencia.Cadastro
{
    /// <summary>
    /// All members are static and the class holds no fields, so methods share no state and can be
    /// called in any order; the only required ordering is inside each method.
    /// </summary>
    public class CatCreditoDAL
    {
        /// <summary>
        /// Fills the given object in place from the row whose Codigo matches categoria.Codigo. It
        /// returns an empty string on success, or a "Não existe" message when no row matches, so a
        /// missing row is reported through the return value and not through an exception. Every
        /// property, including Codigo, is overwritten from the database, and text columns are
        /// trimmed.
        /// </summary>
        public static string Ler(Modelo.Cadastro.CatCredito categoria)
        {
            string retorno = "";
            using (Microsoft.Data.SqlClient.SqlConnection objConn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                objConn.Open();
                Microsoft.Data.SqlClient.SqlCommand objQuery = objConn.CreateCommand();
                objQuery.Connection = objConn;
                try
                {
                    // The query is built piece by piece, and each fragment starts or ends with a
                    // space so that concatenation never fuses two SQL tokens.
                    string txtAtributos = "";
                    txtAtributos += " select top 1 ";
                    txtAtributos += " Codigo, ";
                    txtAtributos += " Nome, ";
                    txtAtributos += " Limite, ";
                    txtAtributos += " AtrasoMaximo, ";
                    txtAtributos += " AtrasoPendente, ";
                    txtAtributos += " PrazoMaximo, ";
                    txtAtributos += " PrazoMinimo, ";
                    txtAtributos += " PercDescMax, ";
                    txtAtributos += " PercDescMin, ";
                    txtAtributos += " VrDescMax, ";
                    txtAtributos += " Status, ";
                    // StatusNome is derived in SQL: 'A' maps to Ativo, 'B' to Bloqueado, and any
                    // other value, including NULL, falls through to Inativo. For example, a stored
                    // 'X' reads back as Inativo.
                    txtAtributos += " case";
                    txtAtributos += "   when Status = 'A' then 'Ativo' ";
                    txtAtributos += "   when Status = 'B' then 'Bloqueado' ";
                    txtAtributos += "   else 'Inativo' ";
                    txtAtributos += " end as StatusNome, ";
                    txtAtributos += " Classe, ";
                    // ClasseNome works the same way: 'N' maps to Normal, 'E' to Especial, and
                    // anything else, NULL included, to SuperEspecial.
                    txtAtributos += " case";
                    txtAtributos += "   when Classe = 'N' then 'Normal' ";
                    txtAtributos += "   when Classe = 'E' then 'Especial' ";
                    txtAtributos += "   else 'SuperEspecial' ";
                    txtAtributos += " end as ClasseNome, ";
                    txtAtributos += " LimiteMensal, ";
                    txtAtributos += " DiasSemCompras ";
                    txtAtributos += "   from CatCredito ";
                    txtAtributos += "  where Codigo = @Codigo ";
                    objQuery.CommandText = txtAtributos;
                    // The code is sent as a parameter and not concatenated into the text, so its
                    // content is never parsed as SQL.
                    objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", categoria.Codigo));
                    // Records whether the reader produced a row; with top 1 the loop body runs at
                    // most once.
                    bool alterado = false;
                    using (Microsoft.Data.SqlClient.SqlDataReader objReader = objQuery.ExecuteReader())
                    {
                        while (objReader.Read())
                        {
                            alterado = true;
                            categoria.Codigo = objReader["Codigo"].ToString().Trim();
                            categoria.Nome = objReader["Nome"].ToString().Trim();
                            // Numeric columns are converted through their string form. ToString
                            // and Parse both use the current culture, so the round trip is
                            // consistent. A NULL column becomes an empty string, which makes Parse
                            // throw, and the catch below turns that into the reading-failure
                            // message.
                            categoria.Limite = decimal.Parse(objReader["Limite"].ToString());
                            categoria.AtrasoMaximo = int.Parse(objReader["AtrasoMaximo"].ToString());
                            categoria.AtrasoPendente = int.Parse(objReader["AtrasoPendente"].ToString());
                            categoria.PrazoMaximo = int.Parse(objReader["PrazoMaximo"].ToString());
                            categoria.PrazoMinimo = int.Parse(objReader["PrazoMinimo"].ToString());
                            categoria.PercDescMax = decimal.Parse(objReader["PercDescMax"].ToString());
                            categoria.PercDescMin = decimal.Parse(objReader["PercDescMin"].ToString());
                            categoria.VrDescMax = decimal.Parse(objReader["VrDescMax"].ToString());
                            categoria.Status = objReader["Status"].ToString().Trim();
                            categoria.StatusNome = objReader["StatusNome"].ToString().Trim();
                            categoria.Classe = objReader["Classe"].ToString().Trim();
                            categoria.ClasseNome = objReader["ClasseNome"].ToString().Trim();
                            categoria.LimiteMensal = decimal.Parse(objReader["LimiteMensal"].ToString());
                            categoria.DiasSemCompras = int.Parse(objReader["DiasSemCompras"].ToString());
                        }
                    }

                    // When there is no row, the object keeps the caller's values unchanged and
                    // only the returned message signals the miss.
                    if (!alterado)
                    {
                        retorno = "Não existe a categoria de crédito " + categoria.Codigo;
                        return retorno;
                    }
                    return retorno;
                }
                catch (System.Exception objErro)
                {
                    // Any database or parse error is rethrown with only its message text; the
                    // inner exception object and its stack trace are not attached.
                    throw new System.Exception("CatCreditoDAL - Falha na leitura de categoria de crédito. \n" + objErro.Message);
                }
            }
        }

        /// <summary>
        /// Counts the rows with exactly this Codigo and returns false only when the count is 0.
        /// Incluir, Alterar and Excluir use it as a precondition, each on a separate connection, so
        /// the answer reflects the table only at the moment of the call.
        /// </summary>
        public static bool Existe(string codigo)
        {
            bool retorno = true;
            using (Microsoft.Data.SqlClient.SqlConnection objConn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                objConn.Open();
                Microsoft.Data.SqlClient.SqlCommand objQuery = objConn.CreateCommand();
                objQuery.Connection = objConn;
                try
                {
                    objQuery.CommandText = "select count(*) from CatCredito where Codigo = @Codigo ";
                    objQuery.Parameters.Clear();
                    objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", codigo));
                    // count(*) yields an int in SQL Server, so the unboxing cast matches the
                    // scalar's runtime type.
                    int cont = (int)objQuery.ExecuteScalar();
                    if (cont == 0)
                    {
                        retorno = false;
                    }

                }
                catch (System.Exception objErro)
                {
                    throw new System.Exception("CatCreditoDAL - Falha na leitura rápida de categoria de crédito. \n" + objErro.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Inserts a new category after two guards. Any validation text from Consistir aborts with
        /// all the messages joined, and an existing Codigo aborts with "Já existe". On success it
        /// returns an empty string, and every failure surfaces as an exception, never as a returned
        /// message.
        /// </summary>
        public static string Incluir(Modelo.Cadastro.CatCredito cat)
        {
            string msgErro = Consistir(cat);
            if (!msgErro.Equals(""))
            {
                throw new System.Exception("CatCreditoDAL - Erros detectados.\n" + msgErro);
            }
            if (Existe(cat.Codigo))
            {
                throw new System.Exception("CatCreditoDAL - Já existe a categoria");
            }

            using (Microsoft.Data.SqlClient.SqlConnection objConn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (Microsoft.Data.SqlClient.SqlCommand objQuery = objConn.CreateCommand())
                {
                    try
                    {
                        objConn.Open();
                        string txtValores = "";
                        txtValores += " insert into CatCredito ( ";
                        txtValores += " Codigo, ";
                        txtValores += " Nome, ";
                        txtValores += " Limite, ";
                        txtValores += " AtrasoMaximo, ";
                        txtValores += " AtrasoPendente, ";
                        txtValores += " PrazoMaximo, ";
                        txtValores += " PrazoMinimo, ";
                        txtValores += " PercDescMax, ";
                        txtValores += " PercDescMin, ";
                        txtValores += " VrDescMax, ";
                        txtValores += " Status, ";
                        txtValores += " Classe, ";
                        txtValores += " LimiteMensal, ";
                        txtValores += " DiasSemCompras ";
                        txtValores += " ) Values ( ";
                        txtValores += " @Codigo, ";
                        txtValores += " @Nome, ";
                        txtValores += " @Limite, ";
                        txtValores += " @AtrasoMaximo, ";
                        txtValores += " @AtrasoPendente, ";
                        txtValores += " @PrazoMaximo, ";
                        txtValores += " @PrazoMinimo, ";
                        txtValores += " @PercDescMax, ";
                        txtValores += " @PercDescMin, ";
                        txtValores += " @VrDescMax, ";
                        txtValores += " @Status, ";
                        txtValores += " @Classe, ";
                        txtValores += " @LimiteMensal, ";
                        txtValores += " @DiasSemCompras ";
                        txtValores += " ) ";
                        // Parameters are added in a different order from the column list, with
                        // LimiteMensal third. SqlClient binds parameters by name, so the order
                        // does not matter.
                        objQuery.CommandText = txtValores;
                        #region
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", cat.Codigo));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Nome", cat.Nome));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Limite", cat.Limite));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@LimiteMensal", cat.LimiteMensal));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@AtrasoMaximo", cat.AtrasoMaximo));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@AtrasoPendente", cat.AtrasoPendente));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@PrazoMaximo", cat.PrazoMaximo));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@PrazoMinimo", cat.PrazoMinimo));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@PercDescMax", cat.PercDescMax));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@PercDescMin", cat.PercDescMin));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@VrDescMax", cat.VrDescMax));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Status", cat.Status));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Classe", cat.Classe));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@DiasSemCompras", cat.DiasSemCompras));
                        #endregion
                        objQuery.ExecuteNonQuery();
                        // The log entry is written only after the insert has run. No transaction
                        // spans both calls, so if logging throws, the row stays inserted while the
                        // caller receives the inclusion-failure message.
                        LoggDAL.Incluir("CatCredito", cat.Codigo, "INCL", "");
                    }
                    catch (System.Exception objErro)
                    {
                        throw new System.Exception("CatCreditoDAL - Falha na inclusão de categoria de crédito. \n" + objErro.Message);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Rewrites every column except Codigo for the row keyed by cat.Codigo; the code itself
        /// cannot be changed here. The guards mirror Incluir, except that the category must already
        /// exist. The returned msgErro is always empty at the end, because any validation text
        /// would already have been thrown.
        /// </summary>
        public static string Alterar(Modelo.Cadastro.CatCredito cat)
        {
            string msgErro = Consistir(cat);
            if (!msgErro.Equals(""))
            {
                throw new System.Exception("CatCreditoDAL - Erros detectados.\n" + msgErro);
            }
            if (!Existe(cat.Codigo))
            {
                throw new System.Exception("CatCreditoDAL - Não existe a categoria de crédito.");
            }
            using (Microsoft.Data.SqlClient.SqlConnection objConn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (Microsoft.Data.SqlClient.SqlCommand objQuery = objConn.CreateCommand())
                {
                    try
                    {
                        objConn.Open();
                        string txtValores = "";
                        txtValores += " update CatCredito set ";
                        txtValores += " Nome = @Nome, ";
                        txtValores += " Limite = @Limite, ";
                        txtValores += " AtrasoMaximo = @AtrasoMaximo, ";
                        txtValores += " AtrasoPendente = @AtrasoPendente, ";
                        txtValores += " PrazoMaximo = @PrazoMaximo, ";
                        txtValores += " PrazoMinimo = @PrazoMinimo, ";
                        txtValores += " PercDescMax = @PercDescMax, ";
                        txtValores += " PercDescMin = @PercDescMin, ";
                        txtValores += " VrDescMax = @VrDescMax, ";
                        txtValores += " Status = @Status, ";
                        txtValores += " Classe = @Classe, ";
                        txtValores += " LimiteMensal = @LimiteMensal, ";
                        txtValores += " DiasSemCompras = @DiasSemCompras ";
                        txtValores += " where Codigo = @Codigo ";
                        objQuery.CommandText = txtValores;
                        objQuery.Connection = objConn;
                        #region
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", cat.Codigo));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Nome", cat.Nome));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Limite", cat.Limite));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@LimiteMensal", cat.LimiteMensal));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@AtrasoMaximo", cat.AtrasoMaximo));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@AtrasoPendente", cat.AtrasoPendente));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@PrazoMaximo", cat.PrazoMaximo));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@PrazoMinimo", cat.PrazoMinimo));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@PercDescMax", cat.PercDescMax));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@PercDescMin", cat.PercDescMin));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@VrDescMax", cat.VrDescMax));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Status", cat.Status));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Classe", cat.Classe));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@DiasSemCompras", cat.DiasSemCompras));
                        #endregion
                        objQuery.ExecuteNonQuery();
                        // Logged as ALTE only after the update has run, outside any transaction,
                        // in the same way as in Incluir.
                        LoggDAL.Incluir("CatCredito", cat.Codigo, "ALTE", "");
                    }
                    catch (System.Exception objErro)
                    {
                        throw new System.Exception("CatCreditoDAL - Falha na alteração de categoria de crédito. \n" + objErro.Message);
                    }
                    return msgErro;
                }
            }
        }

        /// <summary>
        /// Repoints every Clifor row from category antiga to category nova and, when excluir is
        /// true, deletes antiga, all inside one transaction. Only nova is checked for existence;
        /// antiga is not. The text from ConsistirCodigo(nova) is returned to the caller instead of
        /// being thrown, so it does not stop the update. No log entry is written.
        /// </summary>
        public static string Alterar(string antiga, string nova, bool excluir)
        {
            string retorno = ConsistirCodigo(nova);
            if (!Existe(nova))
            {
                throw new System.Exception("CatCreditoDAL - Nova categoria inválida");
            }

            using (Microsoft.Data.SqlClient.SqlConnection objConn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (Microsoft.Data.SqlClient.SqlCommand objQuery = objConn.CreateCommand())
                {
                    objConn.Open();
                    objQuery.Connection = objConn;
                    Microsoft.Data.SqlClient.SqlTransaction trans = objConn.BeginTransaction();
                    objQuery.Transaction = trans;
                    try
                    {
                        objQuery.CommandText = "update Clifor set CatCredito = @Nova where CatCredito = @Antiga ";
                        objQuery.Parameters.Clear();
                        // The new code is upper-cased and trimmed, while the old one is only
                        // trimmed. For example, nova " ouro " is written as "OURO", and antiga "
                        // vip " is compared as "vip".
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Nova", nova.ToUpper().Trim()));
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Antiga", antiga.Trim()));
                        objQuery.ExecuteNonQuery();

                        if (excluir)
                        {
                            // The delete runs on the same command and transaction after the
                            // references have moved, so at commit no row updated above still
                            // points at the removed code.
                            objQuery.CommandText = "delete from CatCredito where Codigo = @Antiga ";
                            objQuery.Parameters.Clear();
                            objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Nova", nova.ToUpper().Trim()));
                            objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Antiga", antiga.Trim()));
                            objQuery.ExecuteNonQuery();
                        }
                        // Commit is reached only if every statement succeeded. On an exception it
                        // is skipped, and the uncommitted transaction is rolled back when the
                        // using block disposes the connection.
                        trans.Commit();

                    }
                    catch (System.Exception objErro)
                    {
                        throw new System.Exception("CatCreditoDAL - Falha na alteração global de categoria de crédito. \n" + objErro.Message);
                    }
                    return retorno;
                }
            }
        }

        /// <summary>
        /// Deletes the row for cat.Codigo after confirming that it exists; only Codigo is read from
        /// the object. Clifor rows that reference the code are not touched here, and the
        /// three-argument Alterar with excluir set to true is the method that moves them first.
        /// Returns an empty string on success.
        /// </summary>
        public static string Excluir(Modelo.Cadastro.CatCredito cat)
        {
            string retorno = "";
            if (!Existe(cat.Codigo))
            {
                throw new System.Exception("CatCreditoDAL - Não existe a categoria");
            }

            using (Microsoft.Data.SqlClient.SqlConnection objConn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (Microsoft.Data.SqlClient.SqlCommand objQuery = objConn.CreateCommand())
                {
                    try
                    {
                        objConn.Open();
                        objQuery.CommandText = " delete from CatCredito where Codigo = @Codigo ";
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", cat.Codigo));
                        objQuery.ExecuteNonQuery();
                        // Logged as EXCL after the delete, outside any transaction.
                        LoggDAL.Incluir("CatCredito", cat.Codigo, "EXCL", "");
                    }
                    catch (System.Exception objErro)
                    {
                        throw new System.Exception("CatCreditoDAL - Falha na exclusão de categoria de crédito. \n" + objErro.Message);
                    }
                    return retorno;
                }
            }
        }

        /// <summary>
        /// Runs each field check in sequence and concatenates their messages, each ending in a
        /// newline, so the caller gets all the problems at once. An empty result means the object
        /// passed. Numeric fields are turned into text with ToString in the current culture before
        /// checking. ConsistirAtrasos and ConsistirVrDescMin are not part of this chain.
        /// </summary>
        public static string Consistir(Modelo.Cadastro.CatCredito cat)
        {
            string msgErro = "";
            try
            {
                msgErro += ConsistirCodigo(cat.Codigo);
                msgErro += ConsistirNome(cat.Nome);
                msgErro += ConsistirLimite(cat.Limite.ToString());
                msgErro += ConsistirPrazoMaximo(cat.PrazoMaximo.ToString());
                msgErro += ConsistirPercDescMax(cat.PercDescMax.ToString());
                msgErro += ConsistirVrDescMax(cat.VrDescMax.ToString());
                msgErro += ConsistirAtrasoMaximo(cat.AtrasoMaximo.ToString());
                msgErro += ConsistirAtrasoPendente(cat.AtrasoPendente.ToString());
                msgErro += ConsistirPrazoMinimo(cat.PrazoMinimo.ToString());
                msgErro += ConsistirPercDescMin(cat.PercDescMin.ToString());
                msgErro += ConsistirStatus(cat.Status);
                msgErro += ConsistirClasse(cat.Classe);
                msgErro += ConsistirLimiteMensal(cat.LimiteMensal.ToString());
                msgErro += ConsistirDiasSemCompras(cat.DiasSemCompras.ToString());
            }
            catch (System.Exception objErro)
            {
                // Invalid values come back as messages, not exceptions, so only an exception
                // thrown inside a check reaches this wrapper.
                throw new System.Exception("CatCreditoDAL - Falha na consistência de categoria de crédito. \n" + objErro.Message);
            }
            return msgErro;
        }

        /// <summary>
        /// Each ConsistirX helper follows the same contract. The Util check returns an empty string
        /// for an acceptable value, and any non-empty result is replaced by a fixed message that
        /// echoes the rejected input and ends with a newline.
        /// </summary>
        public static string ConsistirCodigo(string x)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirAlfa(x, 16) != "")
            {
                retorno = "Código inválido. " + x + System.Environment.NewLine;
            }
            return retorno;
        }

        /// <summary>
        /// Same contract as ConsistirCodigo, with 40 passed to ConsistirAlfa instead of 16.
        /// </summary>
        public static string ConsistirNome(string x)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirAlfa(x, 40) != "")
            {
                retorno = "Nome inválido. " + x + System.Environment.NewLine;
            }
            return retorno;
        }

        /// <summary>
        /// Passes the text to ConsistirNum with 2, 0 and 999999999; ConsistirLimiteMensal and
        /// ConsistirVrDescMax pass the same arguments.
        /// </summary>
        public static string ConsistirLimite(string x)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirNum(x, 2, 0, 999999999) != "")
            {
                retorno = "Limite de crédito inválido. " + x + System.Environment.NewLine;
            }
            return retorno;
        }

        public static string ConsistirLimiteMensal(string x)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirNum(x, 2, 0, 999999999) != "")
            {
                retorno = "Limite mensal de crédito inválido. " + x + System.Environment.NewLine;
            }
            return retorno;
        }

        /// <summary>
        /// The accepted values come from CatCredito.Statuss. The queries in this class name only
        /// 'A' and 'B' and read every other stored value as Inativo.
        /// </summary>
        public static string ConsistirStatus(string x)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirFaixa(x, Modelo.Cadastro.CatCredito.Statuss) != "")
                retorno = "Status inválido. " + x + System.Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// The accepted values come from CatCredito.Classes. The queries name 'N' and 'E' and read
        /// every other stored value as SuperEspecial.
        /// </summary>
        public static string ConsistirClasse(string x)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirFaixa(x, Modelo.Cadastro.CatCredito.Classes) != "")
                retorno = "Classe inválida. " + x + System.Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Unlike ConsistirLimite, this check passes the text through LimparCaracteres first. The
        /// percent, value, AtrasoMaximo and PrazoMinimo checks do the same, while
        /// ConsistirAtrasoPendente and ConsistirDiasSemCompras check the raw text. The cleaned text
        /// is what the error message echoes.
        /// </summary>
        public static string ConsistirPrazoMaximo(string x)
        {
            string retorno = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (!Modelo._Util.Util.ConsistirNum(x, 0, 0, 1000000).Equals(""))
                retorno = "Prazo máximo inválido. " + x + System.Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// The percent checks pass 6 where the monetary checks pass 2, with 0 and 100 as the
        /// remaining arguments.
        /// </summary>
        public static string ConsistirPercDescMax(string x)
        {
            string retorno = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (!Modelo._Util.Util.ConsistirNum(x, 6, 0, 100).Equals(""))
                retorno = "Percentual de desconto máximo inválido. " + x + System.Environment.NewLine;
            return retorno;
        }

        public static string ConsistirVrDescMax(string x)
        {
            string retorno = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (!Modelo._Util.Util.ConsistirNum(x, 2, 0, 999999999).Equals(""))
                retorno = "Valor de desconto máximo inválido. " + x + System.Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Same arguments as ConsistirPrazoMaximo; only the message differs.
        /// </summary>
        public static string ConsistirAtrasoMaximo(string x)
        {
            string retorno = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (!Modelo._Util.Util.ConsistirNum(x, 0, 0, 1000000).Equals(""))
                retorno = "Atraso sem bloqueio inválido. " + x + System.Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Checks the raw text without LimparCaracteres, using the same arguments as
        /// ConsistirAtrasoMaximo.
        /// </summary>
        public static string ConsistirAtrasoPendente(string x)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirNum(x, 0, 0, 1000000) != "")
                retorno = "Atraso pendente inválido. " + x + System.Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Cross-checks the two delays and returns at the first failure instead of accumulating
        /// messages. First x is cleaned and checked, then y is checked as given, and finally y must
        /// not be less than x. For example, x "10" and y "5" pass both range checks, then 5 &lt; 10
        /// yields the "maior ou igual" message. int.Parse runs only after both ConsistirNum calls
        /// have returned empty.
        /// </summary>
        public static string ConsistirAtrasos(string x, string y)
        {
            string retorno = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirNum(x, 0, 0, 1000000) != "")
                return "Atraso sem bloqueio inválido. " + x + System.Environment.NewLine;
            else if (Modelo._Util.Util.ConsistirNum(y, 0, 0, 1000000) != "")
                return "Atraso pendente inválido. " + y + System.Environment.NewLine;
            else if (int.Parse(y) < int.Parse(x))
                return "Atraso pendente deve ser maior ou igual ao atraso sem bloqueio - inválido. " + x + System.Environment.NewLine;
            else
                return retorno;
        }

        /// <summary>
        /// Cleans the text first and passes 90000 as the last argument, where ConsistirPrazoMaximo
        /// passes 1000000.
        /// </summary>
        public static string ConsistirPrazoMinimo(string x)
        {
            string retorno = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (!Modelo._Util.Util.ConsistirNum(x, 0, 0, 90000).Equals(""))
                retorno = "Prazo mínimo inválido. " + x + System.Environment.NewLine;
            return retorno;
        }

        public static string ConsistirPercDescMin(string x)
        {
            string retorno = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (!Modelo._Util.Util.ConsistirNum(x, 6, 0, 100).Equals(""))
                retorno = "Percentual de desconto mínimo inválido. " + x + System.Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Same arguments and cleaning as ConsistirVrDescMax, with its own message.
        /// </summary>
        public static string ConsistirVrDescMin(string x)
        {
            string retorno = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (!Modelo._Util.Util.ConsistirNum(x, 2, 0, 999999999).Equals(""))
                retorno = "Valor de desconto mínimo inválido. " + x + System.Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Checks the raw text without cleaning, passing 999999999 as the upper argument.
        /// </summary>
        public static string ConsistirDiasSemCompras(string x)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirNum(x, 0, 0, 999999999) != "")
                retorno = "Dias sem compras inválido. " + x + System.Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Builds the data for a picker. The display text is "Nome [Codigo]" with trailing spaces
        /// removed from both, so Nome "Ouro  " and Codigo "OU " become "Ouro [OU]". Codigo is the
        /// value column, and rows are ordered by Codigo. The query and a null third argument go to
        /// PesquisaDAL.Pesquisar, which fills the returned DataSet.
        /// </summary>
        public static System.Data.DataSet GetCombo()
        {
            System.Data.DataSet objDataSet = new System.Data.DataSet();
            PesquisaDAL.Pesquisar(" select    (RTRIM(Nome) + ' [' + RTRIM(Codigo) + ']') as Nome,    Codigo as Codigo  from CatCredito  order by Codigo ", objDataSet, null);
            return objDataSet;
        }

        /// <summary>
        /// Returns the same column list as Ler and Listar with no where or order clause, so a
        /// caller can append its own filter. The text ends with a space after the table name, which
        /// keeps an appended clause separated.
        /// </summary>
        public static string GetQuery()
        {
            string sql = " select   Codigo, Nome, Limite, AtrasoMaximo, AtrasoPendente, PrazoMaximo,    PrazoMinimo, PercDescMax, PercDescMin,  VrDescMax,  Status,  case   when Status = 'A' then 'Ativo'    when Status = 'B' then 'Bloqueado'    else 'Inativo'  end as StatusNome,  Classe,  case   when Classe = 'N' then 'Normal'    when Classe = 'E' then 'Especial'    else 'SuperEspecial'  end as ClasseNome,  LimiteMensal,  DiasSemCompras    from CatCredito ";
            return sql;
        }

        /// <summary>
        /// Obtém as categorias de crédito, opcionalmente filtradas por código.
        /// </summary>
        /// <param name="listaCodigosCategorias">Códigos das categorias a obter; nulo ou vazio obtém todas.</param>
        /// <returns>Lista das categorias de crédito.</returns>
        public static System.Collections.Generic.List<Modelo.Cadastro.CatCredito> Listar(System.Collections.Generic.List<string> listaCodigosCategorias = null)
        {
            try
            {
                using (Microsoft.Data.SqlClient.SqlConnection objConn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    string txtConsulta = @"select 
    Codigo, 
    Nome, 
    Limite, 
    AtrasoMaximo, 
    AtrasoPendente,
    PrazoMaximo, 
    PrazoMinimo, 
    PercDescMax, 
    PercDescMin, 
    VrDescMax, 
    Status, 
    case
      when Status = 'A' then 'Ativo' 
      when Status = 'B' then 'Bloqueado' 
      else 'Inativo' 
    end as StatusNome, 
    Classe, 
    case
      when Classe = 'N' then 'Normal' 
      when Classe = 'E' then 'Especial' 
      else 'SuperEspecial' 
    end as ClasseNome, 
    LimiteMensal,
    DiasSemCompras
from CatCredito";
                    // Creates one parameter name per requested code: @Codigo0, @Codigo1 and so on.
                    // For example, three codes produce "Codigo in (@Codigo0,@Codigo1,@Codigo2)". A
                    // null or empty list adds no where clause, and every category is returned.
                    System.Collections.Generic.List<string> nomesParametros = new System.Collections.Generic.List<string>();
                    if (listaCodigosCategorias != null && listaCodigosCategorias.Count > 0)
                    {
                        for (int i = 0; i < listaCodigosCategorias.Count; i++)
                            nomesParametros.Add("@Codigo" + i);
                        txtConsulta = txtConsulta + @"
where
    Codigo in (" + string.Join(",", nomesParametros) + ")";
                    }

                    System.Collections.Generic.List<Modelo.Cadastro.CatCredito> listaCategorias = new System.Collections.Generic.List<Modelo.Cadastro.CatCredito>();
                    using (Microsoft.Data.SqlClient.SqlCommand objQuery = objConn.CreateCommand())
                    {
                        objQuery.Connection = objConn;
                        objQuery.CommandText = txtConsulta;
                        for (int i = 0; i < nomesParametros.Count; i++)
                            objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter(nomesParametros[i], (object)listaCodigosCategorias[i] ?? ""));
                        objConn.Open();
                        using (Microsoft.Data.SqlClient.SqlDataReader objReader = objQuery.ExecuteReader())
                        {
                            if (objReader != null)
                            {
                                while (objReader.Read())
                                {
                                    // Each row becomes a new object, so the result never shares
                                    // instances with the caller.
                                    Modelo.Cadastro.CatCredito objTemp = new Modelo.Cadastro.CatCredito();
                                    objTemp.Codigo = Modelo._Util.Util.ConverteParaString(objReader["Codigo"]);
                                    objTemp.Nome = Modelo._Util.Util.ConverteParaString(objReader["Nome"]);
                                    // Unlike Ler, the values go through the Util converters with
                                    // the raw column object instead of ToString and Parse. Every
                                    // decimal column uses the same arguments, 8 and null.
                                    objTemp.Limite = Modelo._Util.Util.ConverteParaDecimal(objReader["Limite"], 8, null);
                                    objTemp.AtrasoMaximo = Modelo._Util.Util.ConverteParaInteiro(objReader["AtrasoMaximo"]);
                                    objTemp.AtrasoPendente = Modelo._Util.Util.ConverteParaInteiro(objReader["AtrasoPendente"]);
                                    objTemp.PrazoMaximo = Modelo._Util.Util.ConverteParaInteiro(objReader["PrazoMaximo"]);
                                    objTemp.PrazoMinimo = Modelo._Util.Util.ConverteParaInteiro(objReader["PrazoMinimo"]);
                                    objTemp.PercDescMax = Modelo._Util.Util.ConverteParaDecimal(objReader["PercDescMax"], 8, null);
                                    objTemp.PercDescMin = Modelo._Util.Util.ConverteParaDecimal(objReader["PercDescMin"], 8, null);
                                    objTemp.VrDescMax = Modelo._Util.Util.ConverteParaDecimal(objReader["VrDescMax"], 8, null);
                                    objTemp.Status = Modelo._Util.Util.ConverteParaString(objReader["Status"]);
                                    objTemp.StatusNome = Modelo._Util.Util.ConverteParaString(objReader["StatusNome"]);
                                    objTemp.Classe = Modelo._Util.Util.ConverteParaString(objReader["Classe"]);
                                    objTemp.ClasseNome = Modelo._Util.Util.ConverteParaString(objReader["ClasseNome"]);
                                    objTemp.LimiteMensal = Modelo._Util.Util.ConverteParaDecimal(objReader["LimiteMensal"], 8, null);
                                    objTemp.DiasSemCompras = Modelo._Util.Util.ConverteParaInteiro(objReader["DiasSemCompras"]);
                                    listaCategorias.Add(objTemp);
                                }
                            }
                            else
                                return listaCategorias;
                        }
                    }
                    // The query has no order by clause, so the list follows whatever order SQL
                    // Server returns.
                    return listaCategorias;
                }
            }
            catch (System.Exception erro)
            {
                throw new System.Exception("CatCreditoDAL - Falha Listar. " + System.Environment.NewLine + erro.Message);
            }
        }

        /// <summary>
        /// Obtém todos os códigos de categorias com registros alterados na tabela de log que não foram processados.
        /// </summary>
        /// <param name="ultimoNumeroProcessado">Número identificador do último registro processado da tabela log.</param>
        /// <param name="ultimoNumeroAtualizar">Retorno com o novo número identificador do último registro a ser processado da tabela log.</param>
        /// <returns>Lista com os código das categorias de clientes/fornecedores com registros alterados que não foram processados.</returns>
        public static System.Collections.Generic.List<string> ListarCodigosCategoriasAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            System.Collections.Generic.List<string> retorno = new System.Collections.Generic.List<string>();
            // The out parameter must be assigned on every path, so it starts at the input value
            // before any query runs.
            ultimoNumeroAtualizar = ultimoNumeroProcessado;
            string txtTabelas = "'CatCredito'";
            // DISTINCT lists each code once, even when it was logged several times, and deletions
            // are included alongside inclusions and changes. Rows with an empty or NULL Codigo are
            // skipped. Operation names are lower-cased and trimmed first, so the "INCL", "ALTE"
            // and "EXCL" written by this class match.
            string txtApuracao = @"select  DISTINCT 
	Logg.Codigo AS Codigo 
from  
	Logg 
where   
	Logg.Numero > @UltimoNumeroProcessado  
	and Logg.Codigo  <> ''  
	and Logg.Codigo is not null  
	and lower(trim(Logg.Tabela)) in (" + txtTabelas + @")  
	and lower(trim(Logg.Operacao)) in ('incl', 'alte', 'excl')   ";
            string txtNovoNumero =
@"select  
	Max(Logg.Numero) as Numero 
from Logg";
            try
            {
                using (Microsoft.Data.SqlClient.SqlConnection objConn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (Microsoft.Data.SqlClient.SqlCommand objQuery = new Microsoft.Data.SqlClient.SqlCommand())
                    {
                        objQuery.Connection = objConn;
                        // The maximum log number is read before the change list. If the caller
                        // passes that number back on the next call, an entry logged between the
                        // two queries is listed now and again next time, rather than skipped.
                        objQuery.CommandText = txtNovoNumero;
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@UltimoNumeroProcessado", ultimoNumeroProcessado));
                        objConn.Open();
                        // The scalar is converted with ConverteParaInteiro, and its int result
                        // widens implicitly to the long out value.
                        ultimoNumeroAtualizar = Modelo._Util.Util.ConverteParaInteiro(objQuery.ExecuteScalar());
                        // The same command and open connection are reused. Clear drops the earlier
                        // parameter, and the filter is then bound to the input number, not to the
                        // maximum just read.
                        objQuery.CommandText = txtApuracao;
                        objQuery.Parameters.Clear();
                        objQuery.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@UltimoNumeroProcessado", ultimoNumeroProcessado));
                        using (Microsoft.Data.SqlClient.SqlDataReader objReader = objQuery.ExecuteReader())
                        {
                            while (objReader.Read())
                            {
                                retorno.Add(Modelo._Util.Util.ConverteParaString(objReader["Codigo"]));
                            }
                        }
                    }
                }
            }
            catch (System.Exception erro)
            {
                throw new System.Exception("LoggDAL - Falha na leitura de ListarCodigosCategoriasAPartirLogg.\n" + erro.Message);
            }
            return retorno;
        }
    }
}
