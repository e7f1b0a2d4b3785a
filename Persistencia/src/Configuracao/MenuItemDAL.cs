/*
 * Stores, reads and checks menu items in the MenusItens table. Each item is keyed by a menu code
 * plus a dotted item code, and the dots give its depth in the tree. Every database method opens
 * its own connection from RegraNegocio.Conexao, so no two calls share a transaction. Incluir and
 * Alterar first run Consistir, which chains per-field checks that call MenuDAL.Existe, this
 * class's Existe and the built-in screen catalogue from the parameterless GetTable. The write
 * methods then test the key with Existe, run their statement and log through LoggDAL.Incluir,
 * while GetPermissao turns Comum.UsuarioLiberacao and Comum.MenuAtivo into per-screen flags.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using Modelo.Cadastro;
using Modelo._Util;
using Persistencia.Cadastro;

namespace Persistencia.Configuracao
{
    /// <summary>
    /// All members are static and the class declares no fields, so it holds no state between calls.
    /// The only outside values it reads are RegraNegocio.Conexao, for every connection, and the two
    /// Comum values used by GetPermissao.
    /// </summary>
    public class MenuItemDAL
    {
        /// <summary>
        /// Ler fills the passed item in place and returns "" when it is found, or a message when it
        /// is not. Existe is reset to false first, so a miss leaves the item marked absent while
        /// its other fields keep their earlier values.
        /// </summary>
        public static string Ler(MenuItem item)
        {

            var erro = "";

            item.Existe = false;
            // The using block closes and disposes the connection on every exit path, including the
            // normal return below and the rethrow from the catch. The connection is therefore
            // released even when the query fails.
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                // CreateCommand already binds the command to conn, so the assignment on the
                // following line sets the same connection a second time and changes nothing.
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;
                try
                {
                    // Both key columns must match, so the same Codigo can exist under several
                    // menus as independent rows, and finding a code under one menu says nothing
                    // about another. A NULL parent or program comes back as "", which is the value
                    // the rest of this class tests for.
                    string sql = @"select top 1 
      MenusItens.Menu, 
      MenusItens.Codigo,  
      coalesce(MenusItens.CodigoSuperior, '') as CodigoSuperior, 
      MenusItens.Tipo, 
      coalesce(MenusItens.Programa, '') as Programa, 
      MenusItens.Texto, 
      MenusItens.Incluir, 
      MenusItens.Alterar, 
      MenusItens.Excluir, 
      MenusItens.Acessar 
 from MenusItens 
where MenusItens.Menu  = @Menu
  and MenusItens.Codigo = @Codigo ";



                    cmd.CommandText = sql;
                    // Key values are trimmed before the lookup here and in GetTable(menu), but not
                    // in Existe, Incluir, Alterar or Excluir, which use them exactly as given.
                    cmd.Parameters.Add(new SqlParameter("@Menu", item.CodMenu.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Codigo", item.Codigo.Trim()));


                    // The not-found message is decided by temRegistro, not by item.Existe, so the
                    // result does not depend on any value the caller left in the item.
                    var temRegistro = false;

                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        // "top 1" on the full key allows at most one row, so the loop runs once at
                        // most.
                        while (dr.Read())
                        {
                            temRegistro = true;
                            item.Existe = true;
                            // After a hit the key fields are overwritten with the stored values,
                            // trimmed. The item therefore ends up holding the database form of its
                            // key rather than what the caller passed: a lookup made with " 1.2"
                            // comes back with Codigo "1.2".
                            item.CodMenu = dr["Menu"].ToString().Trim();
                            item.Codigo = dr["Codigo"].ToString().Trim();
                            item.CodigoSuperior = dr["CodigoSuperior"].ToString().Trim();
                            item.Tipo = dr["Tipo"].ToString().Trim();
                            item.Programa = dr["Programa"].ToString().Trim();
                            // The Texto column maps to Nome. Acessar is selected but never read
                            // into the item.
                            item.Nome = dr["Texto"].ToString().Trim();
                            item.Incluir = dr["Incluir"].ToString().Trim();
                            item.Alterar = dr["Alterar"].ToString().Trim();
                            item.Excluir = dr["Excluir"].ToString().Trim();
                            // GetGrau must run after Codigo is assigned above, so the depth is
                            // counted on the trimmed stored code. For "2.1.3" it counts two dots
                            // and sets Grau to 2.
                            item.Grau = GetGrau(item.Codigo);
                        }
                    }
                    if (!temRegistro)
                    {
                        // The not-found case is reported through the return value, not an
                        // exception, so callers must test for a non-empty string. The trailing
                        // space is part of the message text.
                        erro = "Não existe o item de menu. ";
                    }
                }
                catch (Exception ex)
                {
                    // Every failure, including a failed connection open, is rethrown as a plain
                    // Exception that carries only the inner message, so the original exception
                    // type and stack trace are lost. Open() sits outside the try, so an open
                    // failure escapes without this wrapper.
                    throw new Exception("MenuItemDAL - Falha na leitura de item de menu. \n" + ex.Message);
                }

                return erro;

            }
        }

        /// <summary>
        /// Existe counts rows matching the key exactly as given, with no trimming, so codes that
        /// differ only by padding are treated as different rows.
        /// </summary>
        public static bool Existe(string menu, string codigo)
        {

            // existe starts true and is cleared only when the count is zero. Any positive count,
            // including more than one row under the same key, therefore reads as present.
            bool existe = true;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;
                try
                {
                    cmd.CommandText = "select count(*) from MenusItens where Menu = @Menu and Codigo = @Codigo ";
                    // The command is new, so Clear has nothing to remove. It only guarantees that
                    // @Menu and @Codigo are the two parameters sent.
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Menu", menu));
                    cmd.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // count(*) returns an int in SQL Server, so the direct cast holds even for 0
                    // rows.
                    int quantRegs = (int)cmd.ExecuteScalar();
                    if (quantRegs == 0)
                    {
                        existe = false;
                    }
                }
                catch (Exception ex)
                {
                    // This wrapped message begins with "MenuDAL -", while the other methods here
                    // use "MenuItemDAL -". Code that sorts these errors by their prefix has to
                    // accept both.
                    throw new Exception("MenuDAL - Falha em ver se existe de item de menu. \n" + ex.Message);
                }

                return existe;

            }
        }

        /// <summary>
        /// GetTable(menu) returns every item of one menu in server order, since there is no ORDER
        /// BY. An unknown menu gives an empty list, not an error. Callers that need the tree order
        /// must sort the list themselves.
        /// </summary>
        public static List<MenuItem> GetTable(string menu)
        {
            // The statement is built by appending fragments that each begin with a space, which
            // keeps keywords and column names separated after concatenation. Dropping a leading
            // space from a fragment would glue two tokens together and break the SQL.
            string sql = @"";
            
            List<MenuItem> lista = new List<MenuItem>();
            
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;
                try
                {
                    sql += " select ";
                    sql += " MenusItens.Menu, ";
                    sql += " MenusItens.Codigo,  ";
                    sql += " coalesce(MenusItens.CodigoSuperior, '') as CodigoSuperior, ";
                    sql += " MenusItens.Tipo, ";
                    // NomeTipo is built in SQL as "Sintético", "Analítico" or "Funcional", and any
                    // other code passes through raw. The catalogue below labels "F" as "Fantasma",
                    // so the same type shows different names depending on where the list came
                    // from.
                    sql += @" case ";
                    sql += @" when MenusItens.Tipo = 'S' then 'Sintético' ";
                    sql += @" when MenusItens.Tipo = 'A' then 'Analítico' ";
                    sql += @" when MenusItens.Tipo = 'F' then 'Funcional' ";
                    sql += @" else MenusItens.Tipo ";
                    sql += @" end as NomeTipo, ";
                    sql += @" coalesce(MenusItens.Programa, '') as Programa, ";
                    sql += @" MenusItens.Texto, ";
                    sql += @" MenusItens.Incluir, ";
                    sql += @" MenusItens.Alterar, ";
                    sql += @" MenusItens.Excluir, ";
                    sql += @" MenusItens.Acessar ";
                    sql += @" from MenusItens ";
                    sql += @"  where MenusItens.Menu  = @Menu ";

                    cmd.CommandText = sql;
                    // The menu is trimmed inside the try, so a null menu throws there. It reaches
                    // the caller wrapped in the collection-read message rather than as a bare null
                    // reference.
                    cmd.Parameters.Add(new SqlParameter("@Menu", menu.Trim()));

                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // Each row gets its own new MenuItem, so list entries never share an
                            // instance. Unlike in Ler, Existe is not assigned on these items, so
                            // it keeps whatever default MenuItem gives it.
                            MenuItem item = new MenuItem();
                            item.CodMenu = dr["Menu"].ToString().Trim();
                            item.Codigo = dr["Codigo"].ToString().Trim();
                            item.CodigoSuperior = dr["CodigoSuperior"].ToString().Trim();
                            item.Tipo = dr["Tipo"].ToString().Trim();
                            item.NomeTipo = dr["NomeTipo"].ToString().Trim();
                            item.Programa = dr["Programa"].ToString().Trim();
                            item.Nome = dr["Texto"].ToString().Trim();
                            item.Incluir = dr["Incluir"].ToString().Trim();
                            item.Alterar = dr["Alterar"].ToString().Trim();
                            item.Excluir = dr["Excluir"].ToString().Trim();
                            item.Grau = GetGrau(item.Codigo);
                            lista.Add(item);
                        }
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("MenuItemDAL - Falha na leitura de coleção de itens de menu. \n" + ex.Message);
                }

                return lista;

            }
        }

        /// <summary>
        /// Incluir returns "" on success. Every failure surfaces as an exception rather than
        /// through the return value.
        /// </summary>
        public static string Incluir(MenuItem item)
        {
            // Validation runs first, before any connection opens. All field errors are joined into
            // one exception, and nothing is written if any of them fails.
            string erro = Consistir(item);
            // Consistir builds its result by appending to "" and throws on failure. It therefore
            // never returns null, and the Equals call here is always made on a string.
            if (!erro.Equals(""))
            {
                throw new Exception("MenuItemDAL - Erros detectados.\n" + erro);
            }

            // The existence check and the insert run on separate connections with no transaction.
            // A row added in between makes the insert fail through the catch below instead of
            // through this message.
            if (Existe(item.CodMenu, item.Codigo))
            {
                // The duplicate test uses CodMenu and Codigo untrimmed, while ConsistirCodigo
                // checked the code after trimming. A value with surrounding spaces is therefore
                // validated in one form and looked up and inserted in another.
                throw new Exception("MenuItemDAL - Já existe o item de menu.");
            }


            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                // Here the command sits in its own using block, so it is disposed before the
                // connection at the end of the method.
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    try
                    {


                        string sql = "";



                        // The column list and the values list must stay in matching order. There
                        // are eleven columns against ten parameters plus the literal for Acessar,
                        // so adding a column means adding a name here and a value below in the
                        // same position.
                        sql += " insert into MenusItens ( ";
                        sql += "  Menu, ";
                        sql += "  Codigo, ";
                        sql += "  CodigoSuperior, ";
                        sql += "  Tipo,  ";
                        sql += "  Programa, ";
                        sql += "  Texto, ";
                        sql += "  Incluir, ";
                        sql += "  Alterar, ";
                        sql += "  Excluir, ";
                        sql += "  Acessar, ";
                        sql += "  Editar ";
                        sql += "  ) values ( ";
                        sql += "  @Menu, ";
                        sql += "  @Codigo, ";
                        sql += "  @CodigoSuperior, ";
                        sql += "  @Tipo,  ";
                        sql += "  @Programa, ";
                        sql += "  @Texto, ";
                        sql += "  @Incluir, ";
                        sql += "  @Alterar, ";
                        sql += "  @Excluir, ";
                        // Acessar is always inserted as 'S', whatever the item holds.
                        sql += "  'S', ";
                        sql += "  @Editar ";
                        sql += ") ";

                        cmd.CommandText = sql;
                        // Menu and Codigo are bound exactly as the item holds them, so any padding
                        // the caller left becomes part of the stored key.
                        cmd.Parameters.Add(new SqlParameter("@Menu", item.CodMenu));
                        cmd.Parameters.Add(new SqlParameter("@Codigo", item.Codigo));


                        // Empty strings become SQL NULL for CodigoSuperior and Programa. The
                        // readers turn NULL back into "" with coalesce, so "" and NULL mean the
                        // same thing on both paths.
                        if (item.CodigoSuperior == "")
                        {
                            // Only an exactly empty string is mapped to NULL, so "  " is sent as
                            // spaces. DBNull.Value is needed because SqlClient treats a parameter
                            // whose Value is C# null as not supplied, and the insert would then
                            // fail.
                            cmd.Parameters.Add(new SqlParameter("@CodigoSuperior", DBNull.Value));
                        }
                        else
                        {
                            cmd.Parameters.Add(new SqlParameter("@CodigoSuperior", item.CodigoSuperior));
                        }

                        cmd.Parameters.Add(new SqlParameter("@Tipo", item.Tipo));

                        if (item.Programa == "")
                        {
                            cmd.Parameters.Add(new SqlParameter("@Programa", DBNull.Value));
                        }
                        else
                        {
                            cmd.Parameters.Add(new SqlParameter("@Programa", item.Programa));
                        }

                        // Nome goes into the Texto column, the reverse of the mapping that Ler and
                        // GetTable(menu) use when reading.
                        cmd.Parameters.Add(new SqlParameter("@Texto", item.Nome));
                        cmd.Parameters.Add(new SqlParameter("@Incluir", item.Incluir));
                        cmd.Parameters.Add(new SqlParameter("@Alterar", item.Alterar));
                        cmd.Parameters.Add(new SqlParameter("@Excluir", item.Excluir));
                        item.Editar = "S";
                        // Editar is derived, not taken from the caller. It is "S" when any of
                        // Incluir, Alterar or Excluir is "S", and "N" only when all three are not
                        // "S". The value is also written back to item.
                        if (item.Incluir != "S" && item.Alterar != "S" && item.Excluir != "S")
                        {
                            // For flags "N", "N", "N" all three tests hold and Editar becomes "N".
                            // With "N", "S", "N" the Alterar test fails and Editar stays "S". The
                            // comparison is exact and case-sensitive, so a lowercase "s" counts as
                            // not granted.
                            item.Editar = "N";
                        }
                        cmd.Parameters.Add(new SqlParameter("@Editar", item.Editar));

                        // The returned row count is ignored, so success is judged only by the
                        // absence of an exception.
                        cmd.ExecuteNonQuery();
                        // The log entry is written only after the insert succeeds. A failure in
                        // LoggDAL.Incluir still lands in the catch and is reported as a failed
                        // insert, though the row already exists.
                        LoggDAL.Incluir("MenuItem", item.Codigo, "INCL", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("MenuItemDAL - Falha na inclusão de item de menu. \n" + ex.Message);
                    }

                    return "";
                }
            }

        }

        /// <summary>
        /// Alterar updates every column except Menu and Codigo, the key. Editar is not updated, so
        /// a change to the Incluir, Alterar or Excluir flags leaves the stored Editar as it was
        /// when the row was inserted.
        /// </summary>
        public static string Alterar(MenuItem item)
        {
            // Validation includes ConsistirCodigoSuperior, which requires CodigoSuperior to equal
            // the part of Codigo before its last dot. An update can therefore only keep the parent
            // that the item's own code implies, never assign another one.
            string erro = Consistir(item);
            if (!erro.Equals(""))
            {
                throw new Exception("MenuItemDAL - Erros detectados.\n" + erro);
            }

            // The key is checked untrimmed, the same form the WHERE clause below uses, so the
            // check and the update look for the same row.
            if (!Existe(item.CodMenu, item.Codigo))
            {
                throw new Exception("MenuItemDAL - Não existe o item de menu.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    // The connection opens inside the command's using block, and cmd.Connection is
                    // assigned again further down. Both point at the same conn that created the
                    // command.
                    conn.Open();
                    try
                    {
                        string sql = "";

                        // The WHERE clause names only the key, so the statement touches at most
                        // the rows under that exact Menu and Codigo pair and leaves the same code
                        // in other menus alone.
                        sql += " update MenusItens set ";
                        sql += "  CodigoSuperior = @CodigoSuperior, ";
                        sql += "  Tipo = @Tipo,  ";
                        sql += "  Programa = @Programa, ";
                        sql += "  Texto = @Texto, ";
                        sql += "  Incluir = @Incluir, ";
                        sql += "  Alterar = @Alterar, ";
                        sql += "  Excluir = @Excluir, ";
                        // Acessar is forced back to 'S' on every update.
                        sql += "  Acessar = 'S' ";
                        sql += " where Menu = @Menu ";
                        sql += "   and Codigo = @Codigo ";

                        cmd.CommandText = sql;
                        cmd.Connection = conn;

                        cmd.Parameters.Add(new SqlParameter("@Menu", item.CodMenu));
                        cmd.Parameters.Add(new SqlParameter("@Codigo", item.Codigo));

                        // A null CodigoSuperior or Programa never reaches this point, because
                        // Consistir calls Trim on both and would already have thrown. Only the
                        // empty string has to be handled here.
                        if (item.CodigoSuperior.Equals(""))
                        {
                            cmd.Parameters.Add(new SqlParameter("@CodigoSuperior", DBNull.Value));
                        }
                        else
                        {
                            cmd.Parameters.Add(new SqlParameter("@CodigoSuperior", item.CodigoSuperior));
                        }
                        cmd.Parameters.Add(new SqlParameter("@Tipo", item.Tipo));

                        if (item.Programa.Equals(""))
                        {
                            cmd.Parameters.Add(new SqlParameter("@Programa", DBNull.Value));
                        }
                        else
                        {
                            cmd.Parameters.Add(new SqlParameter("@Programa", item.Programa));
                        }


                        cmd.Parameters.Add(new SqlParameter("@Texto", item.Nome));
                        cmd.Parameters.Add(new SqlParameter("@Incluir", item.Incluir));
                        cmd.Parameters.Add(new SqlParameter("@Alterar", item.Alterar));
                        cmd.Parameters.Add(new SqlParameter("@Excluir", item.Excluir));

                        cmd.ExecuteNonQuery();
                        // The log is written after the update even when the WHERE matched no row,
                        // because the row count is never checked.
                        LoggDAL.Incluir("MenuItem", item.Codigo, "ALTE", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("MenuItemDAL - Falha na alteração de conta. \n" + ex.Message);
                    }
                    // erro is empty here, since any validation error has already thrown.
                    return erro;
                }
            }
        }

        /// <summary>
        /// Excluir deletes only the given code. Child items whose CodigoSuperior points at it are
        /// left in place, and nothing in this method checks for them. Consistir is not run, so the
        /// key is used as given, untrimmed.
        /// </summary>
        public static string Excluir(MenuItem item)
        {
            // erro is never changed, so a delete that completes always returns "".
            var erro = "";

            if (!Existe(item.CodMenu, item.Codigo))
            {
                throw new Exception("MenuItemDAL - Não existe o item de menu.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        // The statement matches on both key columns, so deleting code "1.2" in one
                        // menu leaves any "1.2" in other menus in place.
                        cmd.CommandText = " delete from MenusItens where Menu = @Menu and Codigo = @Codigo ";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Menu", item.CodMenu));
                        cmd.Parameters.Add(new SqlParameter("@Codigo", item.Codigo));
                        cmd.ExecuteNonQuery();
                        // The log records only the item code, not the menu, under "EXCL". Entries
                        // from Incluir and Alterar have the same shape with "INCL" and "ALTE", so
                        // menu items with equal codes in different menus log identically.
                        LoggDAL.Incluir("MenuItem", item.Codigo, "EXCL", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("MenuItemDAL - Falha na exclusão de item de menu. \n" + ex.Message);
                    }
                    return erro;
                }
            }
        }

        /// <summary>
        /// Consistir returns the messages of all failing fields joined together, each ending in a
        /// newline, or "" when the item is valid. Several checks hit the database or build the
        /// catalogue, so this call is not cheap.
        /// </summary>
        public static string Consistir(MenuItem item)
        {
            // Each check runs even after an earlier one failed, so one call reports every bad
            // field. A null field makes its check throw instead, and the catch turns that into one
            // consistency failure whose message replaces all the field messages gathered so far.
            var erro = "";

            try
            {
                erro += ConsistirMenu(item.CodMenu);
                erro += ConsistirCodigo(item.Codigo);
                // The parent is checked against the child's own code and menu, so CodMenu and
                // Codigo must be valid for this check to mean anything.
                erro += ConsistirCodigoSuperior(item.CodMenu, item.Codigo, item.CodigoSuperior);
                erro += ConsistirTipo(item.Tipo);
                erro += ConsistirPrograma(item.Programa);
                erro += ConsistirTexto(item.Nome);
                erro += ConsistirIncluir(item.Incluir);
                erro += ConsistirAlterar(item.Alterar);
                erro += ConsistirExcluir(item.Excluir);

                // An empty result means valid. A non-empty result ends with Environment.NewLine
                // from the last failing check, so callers can append it to a prefix line as
                // Incluir and Alterar do.
                return erro;
            }
            catch(Exception ex)
            {
                throw new Exception("MenuItemDAL - Falha na consistência de item de menu. \n" + ex.Message);
            }
        }

        /// <summary>
        /// A menu is valid only if MenuDAL.Existe finds it.
        /// </summary>
        public static string ConsistirMenu(string x)
        {
            var erro = "";

            // The code goes to MenuDAL.Existe as given, without trimming, so whether a padded
            // value passes depends entirely on that method.
            if (!MenuDAL.Existe(x))
                erro = "Menu inválido.  " + x + Environment.NewLine;

            return erro;
        }

        public static string ConsistirCodigo(string codigo)
        {
            var erro = "";

            // A valid code is 1 to 36 characters made only of digits and dots after trimming. The
            // pattern does not stop leading, trailing or doubled dots, such as ".1" or "1..2",
            // which GetGrau and the parent deduction would still count.
            if (!System.Text.RegularExpressions.Regex.IsMatch(codigo.Trim(), @"(^[0-9.]{1,36}$)"))
            {
                // Worked cases: "1.10.3" passes, and "1.a" fails on the letter. An empty or
                // all-space code fails because at least one character is required, and a
                // 37-character code fails on length. The message echoes the code untrimmed.
                erro = "Código inválido. " + codigo + Environment.NewLine;
            }

            return erro;
        }

        public static string ConsistirCodigoSuperior(string menu, string codigo, string codigoSuperior)
        {
            // erro holds at most one message, unlike Consistir's joined list. The deduction below
            // compares the parent after trimming it, but the existence lookup passes it untrimmed,
            // so " 4" can pass the first test and still be looked up with its space.
            var erro = "";

            int tam = codigo.Length;
            int posPonto = 0;
            //Coloca 4 espaços à direita para evitar erro na pesquisa pela última oorrência de ponto.
            codigo = codigo + "    ";
            int i = 0;
            // The codigo argument already has four spaces appended, but the loop stops at the
            // original length, so only real characters are scanned. posPonto keeps the index of
            // the last dot; with no dot it stays 0 and the expected parent is the empty string.
            while (i < tam)
            {
                // Each character is compared as a one-character string, and every dot moves
                // posPonto forward. For "10.20" it ends at 2, which makes "10" the expected
                // parent.
                if (codigo.Substring(i, 1).Equals("."))
                {
                    posPonto = i;
                }

                i++;
            }

            // The expected parent is the code up to its last dot: for "1.2.3" the last dot is at
            // index 3, so the parent must be "1.2". A top-level code such as "1" needs an empty
            // CodigoSuperior. Both sides are compared after trimming only the given parent.
            if (!codigoSuperior.Trim().Equals(codigo.Substring(0, posPonto)))
            {
                // For Codigo "4.2" the deduced parent is "4", so a CodigoSuperior of "4" or " 4 "
                // passes this test. A parent of "4.1" produces this message with both values,
                // "4.1" and "4". posPonto never exceeds the original length, so the added padding
                // never enters the deduced value.
                erro = "Código superior deduzido inválida.  " + codigoSuperior + " " + codigo.Substring(0, posPonto) + Environment.NewLine;
            }

            // This check runs after the deduction check and overwrites its message, so when both
            // fail only "Código superior inválido" is returned. An empty parent skips the lookup,
            // since top-level items have no parent row.
            if (!codigoSuperior.Trim().Equals(""))
            {
                // The parent is looked up in the same menu as the child, so a parent in another
                // menu does not count.
                if (!Existe(menu, codigoSuperior))
                    erro = "Código superior inválido.  " + codigoSuperior + Environment.NewLine;
            }

            return erro;
        }

        public static string ConsistirTipo(string x)
        {
            var erro = "";
            // Util.ConsistirFaixa returns "" when the value falls within MenuItem.Tipos. Any other
            // result is an error. The message names the three types as Analítico, Sintético and
            // Fantasma.
            if (Util.ConsistirFaixa(x, MenuItem.Tipos) != "")
                erro = "Tipo (Analítico, Sintético ou Fantasma) inválido.  " + x + Environment.NewLine;
            return erro;
        }

        public static string ConsistirPrograma(string x)
        {
            var erro = "";
            // existe matters only inside the non-empty branch. For an empty Programa the catalogue
            // is never built, and no existence error can arise.
            bool existe = false;

            // A non-empty result from Util.ConsistirAlfaBranco means the name is rejected. The 36
            // passed here is the maximum length of the program name.
            if (!Util.ConsistirAlfaBranco(x, 36).Equals(""))
            {
                erro = "Programa inválido. " + x + Environment.NewLine;
            }

            // A non-empty Programa must match a screen in the built-in catalogue from GetTable(),
            // not a row in the database. Catalogue names are compared trimmed and case-sensitive.
            // An empty Programa is allowed, which is how synthetic group entries are stored.
            if (!x.Trim().Equals(""))
            {
                // The catalogue is rebuilt on every call, several hundred objects each time. That
                // cost is paid on every Consistir.
                List<MenuItem> lista = GetTable();
                // Entries with an empty Programa can never match, since x is non-empty after
                // trimming in this branch. The scan is linear over the whole catalogue in the
                // worst case.
                foreach (MenuItem item in lista)
                {
                    if (item.Programa.Trim().Equals(x.Trim()))
                    {
                        existe = true;
                        break;
                    }
                }
                // This overwrites any format error found above, so an over-long name that is also
                // unknown reports only "Programa não existe".
                if (!existe) erro = "Programa não existe. " + x + Environment.NewLine;
            }
            return erro;
        }

        /// <summary>
        /// Texto goes through Util.ConsistirAlfa, while Programa uses Util.ConsistirAlfaBranco, so
        /// the two text fields are checked by different helpers with different length limits.
        /// </summary>
        public static string ConsistirTexto(string x)
        {
            var erro = "";
            // The 40 passed to Util.ConsistirAlfa is the maximum length of the menu text.
            if (!Util.ConsistirAlfa(x, 40).Equals("")) erro = "Texto inválido. " + x + Environment.NewLine;
            return erro;
        }

        public static string ConsistirIncluir(string x)
        {
            var erro = "";
            // Incluir, Alterar and Excluir share the same set of allowed values,
            // MenuItem.Operacoes.
            if (Util.ConsistirFaixa(x, MenuItem.Operacoes) != "")
                erro = "Incluir inválido. " + x + Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// Same rule as ConsistirIncluir. Only the field named in the message differs.
        /// </summary>
        public static string ConsistirAlterar(string x)
        {
            var erro = "";
            if (Util.ConsistirFaixa(x, MenuItem.Operacoes) != "")
                erro = "Alterar inválido. " + x + Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// The three flag checks are identical apart from their message, so a change to the allowed
        /// values belongs in MenuItem.Operacoes rather than in any one of them.
        /// </summary>
        public static string ConsistirExcluir(string x)
        {
            var erro = "";
            if (Util.ConsistirFaixa(x, MenuItem.Operacoes) != "")
                erro = "Excluir inválido. " + x + Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// GetSuperior returns the code up to its last dot, or "" when there is no dot. For
        /// "3.10.2" it returns "3.10". ConsistirCodigoSuperior repeats this same rule, so the two
        /// must change together.
        /// </summary>
        public static string GetSuperior(string codigo)
        {
            // Unlike ConsistirCodigoSuperior, no padding is added here. Substring(0, posPonto)
            // stays in range because posPonto is either 0 or an index inside the string. A null
            // code throws at Length.
            int tam = codigo.Length;
            int posPonto = 0;
            int i = 0;
            while (i < tam)
            {
                if (codigo.Substring(i, 1).Equals("."))
                {
                    posPonto = i;
                }

                i++;
            }

            // For "7" there is no dot, so posPonto stays 0 and the result is "". For "5.12.1" the
            // last dot is at index 4 and the result is "5.12".
            String superior = codigo.Substring(0, posPonto);

            return superior;

        }

        /// <summary>
        /// The level is the number of dots: "1" is 0, "1.4" is 1 and "1.4.2" is 2. Ler and
        /// GetTable(menu) recompute it from the code on every read, so it is never taken from the
        /// table.
        /// </summary>
        public static int GetGrau(string codigo)
        {
            // Every dot counts, wherever it sits, and "" returns 0. A null code throws at Length
            // before the loop starts.
            int tam = codigo.Length;
            int quant = 0;
            int i = 0;
            while (i < tam)
            {
                if (codigo.Substring(i, 1).Equals("."))
                {
                    quant++;
                }

                i++;
            }

            return quant;

        }

        /// <summary>
        /// GetPermissao fills the four flags for one screen in the active menu, based on
        /// Comum.UsuarioLiberacao. "B" leaves everything "N", "T" grants everything, and any other
        /// value reads the flags from MenusItens. The flags start as "N", so a screen with no row
        /// in the active menu stays fully denied.
        /// </summary>
        public static void GetPermissao(string programa, Permissao permissao)
        {

            permissao.Incluir = "N";
            permissao.Alterar = "N";
            permissao.Excluir = "N";
            permissao.Acessar = "N";

            // The "B" branch exits with all flags still "N".
            if (Comum.UsuarioLiberacao == "B")
            {
                //faz nada
            } else if (Comum.UsuarioLiberacao == "T")
            {
                // In the "T" branch Editar is not set here, so it keeps whatever value the
                // caller's Permissao object already had.
                permissao.Incluir = "S";
                permissao.Alterar = "S";
                permissao.Excluir = "S";
                permissao.Acessar = "S";
            }
            else
            {
                var sql = "";
                // Only this branch touches the database. The "B" and "T" branches answer from
                // Comum alone, without opening a connection.
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {

                    // The connection opens outside the try, so a connection failure propagates
                    // unwrapped, unlike the read failures handled below.
                    conn.Open();
                    SqlCommand cmd = conn.CreateCommand();
                    cmd.Connection = conn;
                    try
                    {
                        sql += " select top 1 ";
                        sql += " MenusItens.Incluir, ";
                        sql += " MenusItens.Alterar, ";
                        sql += " MenusItens.Excluir, ";
                        sql += " MenusItens.Acessar ";
                        sql += " from MenusItens ";
                        // The row is matched by Programa within Comum.MenuAtivo, not by code. With
                        // "top 1" and no ORDER BY, if the same screen sits under two codes of one
                        // menu, the row used is whichever the server returns first.
                        sql += "  where MenusItens.Programa  = @Programa ";
                        // Matching on Menu as well as Programa means a screen's rights come only
                        // from the menu in Comum.MenuAtivo. The same screen listed in another menu
                        // has no effect here.
                        sql += "    and MenusItens.Menu  = @Menu ";

                        cmd.CommandText = sql;
                        cmd.Parameters.Clear();
                        // Both values are trimmed inside the try, so a null programa or a null
                        // Comum.MenuAtivo throws there and surfaces as the permissions-read
                        // failure.
                        cmd.Parameters.Add(new SqlParameter("@Programa", programa.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Menu", Comum.MenuAtivo.Trim()));

                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            // With "top 1" the loop body runs at most once. If no row is returned,
                            // the four flags stay "N".
                            while (dr.Read())
                            {
                                // The values are copied untrimmed, unlike in Ler, so the
                                // comparisons with "S" below depend on the column holding exactly
                                // "S".
                                permissao.Incluir = dr["Incluir"].ToString();
                                permissao.Alterar = dr["Alterar"].ToString();
                                permissao.Excluir = dr["Excluir"].ToString();
                                permissao.Acessar = dr["Acessar"].ToString();
                                // Editar is set only to "S" and never reset to "N" here. If no row
                                // matches, the Permissao object keeps the Editar it arrived with.
                                if (permissao.Incluir == "S" || permissao.Alterar == "S" || permissao.Excluir == "S")
                                {
                                    // Example: a row with Incluir "N", Alterar "S", Excluir "N"
                                    // and Acessar "S" sets Editar to "S". A row of all "N" leaves
                                    // Editar as the caller had it.
                                    permissao.Editar = "S";
                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("MenuItemDAL - Falha na leitura de item de menu para permissões de tela. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The parameterless GetTable is the built-in catalogue of screens, not a database read.
        /// Its order is the display order, and Grau gives the depth: each item belongs to the
        /// nearest earlier item with a smaller Grau. Moving a line therefore moves the screen to a
        /// different group. Programa names are checked against this list by ConsistirPrograma, so
        /// removing an entry makes stored items that use that screen fail validation.
        /// </summary>
        public static List<MenuItem> GetTable()
        {
            // A new list of new objects is built on each call, so a caller may sort or edit the
            // result without affecting any other caller.
            List<MenuItem> lista = new List<MenuItem>();

            // Grau 0 entries are top-level modules. "S" entries group children and have no
            // Programa, "A" entries open a screen, and "F" entries may have an empty Programa.
            lista.Add(new MenuItem { Grau = 0, Tipo = "S", Programa = "", Nome = "Núcleo" });
            // Base is the first Grau 1 group under Núcleo. The Grau 2 entries that follow belong
            // to it until the next Grau 1 entry, Entradas e Saídas.
            lista.Add(new MenuItem { Grau = 1, Tipo = "S", Programa = "", Nome = "Base" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmProdutos", Nome = "Produtos" });
            // These "F" entries share Grau 2 with Produtos, so by the depth rule they are its
            // siblings inside Base, not its children.
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmProdutosAliquotas", Nome = "Produtos Alíquotas" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmProdutosLotes", Nome = "Produtos Lotes" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmProdutosGrades", Nome = "Produtos Grades" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmProdutosSeries", Nome = "Produtos Séries" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmProdutosSimilares", Nome = "Produtos Similares" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmProdutosTerceiros", Nome = "Produtos de Terceiros" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmProdutosSimulacao", Nome = "Simulação de Preços" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmProdutosCopia", Nome = "Produtos Cópia" });

            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmClifor", Nome = "Clientes e Fornecedores" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmCliforCredito", Nome = "CliFor Crédido" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmCliforImagens", Nome = "CliFor Imagens" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmVendedores", Nome = "Vendedores e Compradores" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmFiliais", Nome = "Filiais e Depósitos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmCCustos", Nome = "Centros de Custo" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmNaturezas", Nome = "Naturezas" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmOperacoes", Nome = "Operações" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmTransportadoras", Nome = "Transportadoras" });

            // Entradas e Saídas starts a new Grau 1 group and so closes Base. Its children are the
            // Grau 2 entries up to Pedidos.
            lista.Add(new MenuItem { Grau = 1, Tipo = "S", Programa = "", Nome = "Entradas e Saídas" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmExpresso", Nome = "Venda Expressa" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmMVSaida", Nome = "Saída" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmMVEntrada", Nome = "Entrada" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmMVEntradaXML", Nome = "Entrada via XML" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmVariacoesCusto", Nome = "Variações de Custo" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmMVSTF", Nome = "Transferência" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmMVETF", Nome = "Transferência Entrada" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmMVSIN", Nome = "Saída Interna" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmMVEIN", Nome = "Entrada Interna" });
            // An "F" entry with an empty Programa names no screen, so it adds nothing to the set
            // of program names that ConsistirPrograma accepts.
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "", Nome = "Despacho" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmMVListagem", Nome = "Listagem de Movimentação" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmMVEstatisticas", Nome = "Estatísticas de Movimentação" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "", Nome = "Emissão de Nota de Cupom" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "", Nome = "Lista Deduções" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "", Nome = "Lista Bonificações" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmRadarXML", Nome = "Radar XML" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmProdutosReservas", Nome = "Reserva de Produtos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmMVImagens", Nome = "Imagens de Notas" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmMVCopia", Nome = "Cópia de Nota" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmMVEmissao", Nome = "Emissão de Nota" });


            lista.Add(new MenuItem { Grau = 1, Tipo = "S", Programa = "", Nome = "Pedidos" });
            // The same Programa may appear under several groups, as FmExpresso does here and
            // above. Lookups by Programa, as in ConsistirPrograma, stop at the first match.
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmExpresso", Nome = "Pedido Expresso" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPedidosApontamentos", Nome = "Apontamentos de Pedidos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmPedidosDesbloqueio", Nome = "Desbloqueio de Pedidos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPedidosRomaneios", Nome = "Romaneios de Pedidos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPedidosSaida", Nome = "Pedidos de Saída" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmCargas", Nome = "Cargas e Despachos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPedidosEntrada", Nome = "Pedidos de Entrada" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPedidosTransferencias", Nome = "Pedidos para Transferências" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPedidosInternos", Nome = "Pedidos Internos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPedidosListagem", Nome = "Lista Pedidos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmPedidosLiberacoes", Nome = "Liberação de Pedidos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPedidosMotivos", Nome = "Motivos de Cancelamento de Pedidos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPedidosPosicoes", Nome = "Posições de Pedidos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmPedidosImpressaoAuto", Nome = "Impressão Automatizada" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmPedidosPainel", Nome = "Painel de Pedidos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmPedidosCopia", Nome = "Pedidos - Cópia" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmPedidosCancelamento", Nome = "Cancelamento de Pedidos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPedidosFechamentosVisual", Nome = "Fechamento Visual de Pedidos" });

            // Financeiro is the next Grau 1 group of Núcleo. It reaches a third level through the
            // Grau 2 groups Fluxo, Caixa and Cobrança below.
            lista.Add(new MenuItem { Grau = 1, Tipo = "S", Programa = "", Nome = "Financeiro" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmCReceber", Nome = "Contas a Receber" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmCReceberApontamentos", Nome = "Contas a Receber - Apontamentos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmRecebimentos", Nome = "Recebimentos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmRecebimentosMultiplos", Nome = "Recebimentos Múltiplos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmCPagar", Nome = "Contas a Pagar" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmCPagarApontamentos", Nome = "Contas a Pagar - Apontamentos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPagamentos", Nome = "Pagamentos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPagamentosMultiplos", Nome = "Pagamentos Múltiplos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPagamentosLiberacao", Nome = "Liberação de Pagamentos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmNegociacao", Nome = "Negociação" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmDistribuicao", Nome = "Distribuição" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmContasDiretas", Nome = "Contas Diretas" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "", Nome = "RPA" });
            // Fluxo is a Grau 2 "S" group, and the Grau 3 entries after it are its children.
            // Demonstrativo Financeiro, back at Grau 2, closes it.
            lista.Add(new MenuItem { Grau = 2, Tipo = "S", Programa = "", Nome = "Fluxo" });
            // This entry is Tipo "A" yet has an empty Programa. ConsistirPrograma accepts "", so
            // an analytic entry is not forced to name a screen.
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "", Nome = "Previsão Financeira" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmFluxoData", Nome = "Fluxo por Data" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "", Nome = "Fluxo por Natureza" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "", Nome = "Fluxo Analítico" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "", Nome = "Fluxo Clientes e Fornecedores" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "", Nome = "Fluxo por Centro de Custo" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmDemonstrativoFinanceiro", Nome = "Demonstrativo Financeiro" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "", Nome = "Estatísticas Financeiras" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "", Nome = "Acompanhamento de Metas" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "", Nome = "Apuração de Despesas" });

            // Caixa opens another third level inside Financeiro. Conta Corrente, at Grau 2, ends
            // it.
            lista.Add(new MenuItem { Grau = 2, Tipo = "S", Programa = "", Nome = "Caixa" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmCaixasLancamentos", Nome = "Caixa - Lançamentos" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmCaixasTransferencias", Nome = "Caixa - Transferências" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmCaixas", Nome = "Caixa - Contas" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmCaixasExtratoLista", Nome = "Caixa - Extrato" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmCaixasFechamentos", Nome = "Caixa - Fechamento" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "", Nome = "Caixa - Livro Caixa" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPainelContasCorrentes", Nome = "Conta Corrente" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmContasCorrentesAplicacoes", Nome = "Conta Corrente - Aplicações" });
            // This entry repeats the display name of the one above but has its own Programa, so
            // only Programa tells the two apart.
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmContasCorrentesEntradas", Nome = "Conta Corrente - Aplicações" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmContasCorrentesRemessas", Nome = "Conta Corrente - Remessas" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmCheques", Nome = "Cheques" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmChequesVinculacoes", Nome = "Cheques - Vinculações" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmChequesCompensacao", Nome = "Cheques - Compensações" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmBoleto", Nome = "Boleto" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmCarregandoBoleto", Nome = "BoletoNovo" });

            // Cobrança holds three Grau 3 entries. The Grau 2 entry after them returns to
            // Financeiro itself.
            lista.Add(new MenuItem { Grau = 2, Tipo = "S", Programa = "", Nome = "Cobrança" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmCNABRemessa", Nome = "Cobrança - Remessa" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmCNABRetorno", Nome = "Cobrança - Retorno" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmCNABContratos", Nome = "Cobrança - Contrato" });

            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmContasEstatistica", Nome = "Estatística Financeira" });


            // Compras has no third level. All of its entries sit at Grau 2 until Materiais begins.
            lista.Add(new MenuItem { Grau = 1, Tipo = "S", Programa = "", Nome = "Compras" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmMapaCompras", Nome = "Reposição e Abastecimento" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmComprasSolicitacoes", Nome = "Solicitações de Compras" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmComprasSolicitacoesLiberacao", Nome = "Solicitações de Compras - Liberação" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmComprasSolicitacoesPedidos", Nome = "Solicitações ==> Pedidos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmComprasCotacoes", Nome = "Cotações de Compras" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmComprasPropostas", Nome = "Cotações de Compras - Propostas" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmComprasCotacoesPedidos", Nome = "Cotações de Compras - Pedidos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmComprasDesignacoes", Nome = "Designações de Compras" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmComprasNegociacao", Nome = "Negociação de Compras" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmAvaliacoes", Nome = "Avaliação de Fornecedor" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "", Nome = "Compras por Filial" });

            // Materiais starts with a Grau 2 group, so its first screens sit at Grau 3.
            lista.Add(new MenuItem { Grau = 1, Tipo = "S", Programa = "", Nome = "Materiais" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "S", Programa = "", Nome = "Posições do Estoque" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmPosicaoEstoque", Nome = "Geral" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmPosicaoEstoqueLote", Nome = "Por Lote" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmPosicaoEstoqueSerie", Nome = "Por Série" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmPosicaoEstoqueCCusto", Nome = "Por C Custo" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "", Nome = "Por Grade" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "", Nome = "De Terceiros" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmLivroPreco", Nome = "Livro de Preços" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmMVDeslocamentos", Nome = "Deslocamentos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmBalancosRotativos", Nome = "Balanços Rotativos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmBalancosAplicacao", Nome = "Balanços - Aplicação" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmBalancosExpressos", Nome = "Balanços Expressos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmBalancosImporta", Nome = "Balanços - Importação de Planilha" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "", Nome = "Balanços - Lista para Coletas" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "S", Programa = "", Nome = "Ajustes" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmBalancosGrades", Nome = "Ajustes de Grades" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmBalancosLotes", Nome = "Ajustes de Lotes" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmBalancosCCustos", Nome = "Ajustes de C de Custo" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "", Nome = "Ajustes de Peças" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "", Nome = "Ajustes de Séries" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "", Nome = "Ajustes de Terceiros" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmContagens", Nome = "Contagens" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "", Nome = "Conferência Cega" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmKardex", Nome = "Kardex" });
            // FmMapaCompras is already listed under Compras with another name, so one screen can
            // appear under several names and groups.
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmMapaCompras", Nome = "Mapa de Compras (Reposição)" });
            // Several entries share this source line, but each Add is still its own list item. The
            // five Grau 3 entries after the Consignação group are its children, in this order.
            lista.Add(new MenuItem { Grau = 2, Tipo = "S", Programa = "", Nome = "Consignação" });			lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "", Nome = "Posição de Fornecedor" });			lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "", Nome = "Rastro de Fornecedor" });			lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "", Nome = "Posição de Cliente" });			lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "", Nome = "Rastro de Cliente" });			lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "", Nome = "Posição de Produto" });
            // Administração de Lotes is Tipo "A", yet the Grau 3 entries after it nest under it,
            // so an analytic entry can also have children.
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmProdutosLotesAdministracao", Nome = "Administração de Lotes" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "", Nome = "Geral" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "", Nome = "Série" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "", Nome = "Lote" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "", Nome = "Material de Terceiro" });

            // Fiscal is a Grau 1 group made mostly of Grau 2 groups that each hold Grau 3 screens.
            lista.Add(new MenuItem { Grau = 1, Tipo = "S", Programa = "", Nome = "Fiscal" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "S", Programa = "", Nome = "Livros Fiscais" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmLivroEntrada", Nome = "Entrada" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmLivroSaida", Nome = "Saída" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmLivroServico", Nome = "Serviço" });
            // Apuração de ICMS appears here as an "F" entry with no Programa, and again under
            // Apurações as an "A" entry with its own screen.
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "", Nome = "Apuração de ICMS" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "", Nome = "Apuração de IPI" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "", Nome = "DAPI" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmInventarioFiscal", Nome = "Inventário Fiscal Mensal" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "", Nome = "Produção" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "S", Programa = "", Nome = "Livros Fiscais Eletrônicos" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmSintegra", Nome = "Sintegra" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "", Nome = "Suframa" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "", Nome = "Sinco Fiscal" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "S", Programa = "", Nome = "SPED" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmSpedFiscal", Nome = "SPED Fiscal" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmSpedContribuicoes", Nome = "SPED Contribuições" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "S", Programa = "", Nome = "Apurações" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmResumoImpostos", Nome = "Resumo de Impostos" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmApuracaoICMS", Nome = "Apuração de ICMS" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmApuracaoIPI", Nome = "Apuração de IPI" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmConferePISCOFINS", Nome = "Conferência PIS/COFINS por CST" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "S", Programa = "", Nome = "XML" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmMonitorXML2", Nome = "Monitor XML" });
            // FmRadarXML also appears under Entradas e Saídas with a different display name.
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmRadarXML", Nome = "Radar" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmMVAcertos", Nome = "Acerta Nota" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "", Nome = "DES" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmMVCartaCorrecao", Nome = "Carta de Correção" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmMVInutilizacao", Nome = "Inutilizações" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPainelMdfe", Nome = "Manifesto Eletrônico" });

            // This Grau 1 group mixes direct Grau 2 screens with the Grau 2 groups Curvas ABC and
            // Acompanhamento de Metas.
            lista.Add(new MenuItem { Grau = 1, Tipo = "S", Programa = "", Nome = "Apurações e Estatísticas" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmAnaliseVenda", Nome = "Análise de Vendas" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmAnaliseEstoqueGiro", Nome = "Análise de Estoque e Giro" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmAnaliseRentabilidade", Nome = "Análise de Rentabilidade" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmAnaliseEvolucao", Nome = "Análise da Evolução de Vendas" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmVendasPeriodos", Nome = "Vendas por Períodos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPedidosPeriodos", Nome = "Pedidos por Períodos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmVendasProjecoes", Nome = "Venda Mensal com Projeção" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPedidosProjecoes", Nome = "Pedidos Mensais com Projeção" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmVendedoresPedidos", Nome = "Pedidos por Vendedor" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "", Nome = "Vendas Consolidadas" });

            // Curvas ABC is a Grau 2 group whose five Grau 3 entries each open their own screen.
            lista.Add(new MenuItem { Grau = 2, Tipo = "S", Programa = "", Nome = "Curvas ABC" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmABCClientes", Nome = "ABC de Clientes" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmABCFornecedores", Nome = "ABC de Fornecedores" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmABCProdutos", Nome = "ABC de Produtos" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmABCVendedores", Nome = "ABC de Vendedores" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmABCEstoques", Nome = "ABC de Estoque" });

            // This group reuses a display name also given to an "F" entry under Financeiro. The
            // two differ in Tipo and depth.
            lista.Add(new MenuItem { Grau = 2, Tipo = "S", Programa = "", Nome = "Acompanhamento de Metas" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmVendedoresMetasAcompanhamento", Nome = "Acompanhamento de Metas de Vendedores" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "FmVendedoresMetas", Nome = "Metas de Vendedores" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmEquipesMetasAcompanhamento", Nome = "Acompanhamento de Metas de Equipes" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "FmEquipesMetas", Nome = "Metas de Equipes" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmFiliaisMetasAcompanhamento", Nome = "Acompanhamento de Metas de Filiais" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "FmFiliaisMetas", Nome = "Metas de Filiais" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmEmpresasMetasAcompanhamento", Nome = "Acompanhamento de Metas de Empresas" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "FmEmpresasMetas", Nome = "Metas de Empresas" });

            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "", Nome = "Desempenho por C de Custo" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "", Nome = "Despesas por C de Custo" });

            // Configurações is the last Grau 1 group under Núcleo. CRM, at Grau 0, follows it.
            lista.Add(new MenuItem { Grau = 1, Tipo = "S", Programa = "", Nome = "Configurações" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "S", Programa = "", Nome = "Regras" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmRegrasCFOP", Nome = "Regras de CFOP" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmRegrasComissoes", Nome = "Regras de Comissão" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmRegrasCredito", Nome = "Regras de Crédito" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmRegrasFiscais", Nome = "Regras de Escriturações Fiscais" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmRegrasImpostos", Nome = "Regras de Impostos" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmRegrasNegocios", Nome = "Regras de Negócios - Parâmetros" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmRegrasPrecos", Nome = "Regras de Preços e Tabelas" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmRegrasQualidade", Nome = "Regras de Qualidade" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmRegrasSeguranca", Nome = "Regras de Segurança - Usuários" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "FmRegrasTributacoes", Nome = "Regras de Tributação" });
            // FmMenus is listed here as "F" and again under Tabelas as "A". ConsistirPrograma
            // accepts it either way, since it checks only the name.
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "FmMenus", Nome = "Menus" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "FmMenusItens", Nome = "Menus Itens" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "FmUsuarios", Nome = "Usuários" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "S", Programa = "", Nome = "Tabelas" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmBancos", Nome = "Bancos" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmCarteiras", Nome = "Carteiras" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmCategoriasCredito", Nome = "Categorias de Crédito" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmProdutosCategorias", Nome = "Categorias de Produtos" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmCCT", Nome = "CCT" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmCEP", Nome = "CEP e Municípios" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmCest", Nome = "CEST" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmCFOP", Nome = "CFOP" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmCST", Nome = "CST" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmEmpresas", Nome = "Empresa" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmEquipes", Nome = "Equipes" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmEspecies", Nome = "Espécies" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmEstados", Nome = "Estados e Países" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmFormasEntregas", Nome = "Formas de Entrega" });
            // FmProdutosGrades is also under Base, as "Produtos Grades", so the same screen has
            // two entries with different Tipo.
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmProdutosGrades", Nome = "Grades" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmImpostosGrupos", Nome = "Grupos de Impostos" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmGruposPrecos", Nome = "Grupos de Preços" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmImagens", Nome = "Imagens" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmImpostos", Nome = "Impostos" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmIntermediadores", Nome = "Intermediadores" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmProdutosMarcas", Nome = "Marcas" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmMenus", Nome = "Menus" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmNCM", Nome = "NCM" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "FmNCMGrid", Nome = "NCM via Grid" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmOperacoes", Nome = "Operações" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmOrigens", Nome = "Origens" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmCliforPerfis", Nome = "Perfis de Clifor" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmRotas", Nome = "Rotas" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmSeriesNotas", Nome = "Séries de Notas" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmTabelasPrecos", Nome = "Tabelas de Preços" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "FmTabelasPrecosListagem", Nome = "Tabelas de Preços Listagem" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "F", Programa = "FmReajuste", Nome = "Reajuste de Preços" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmTerritorios", Nome = "Territórios" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmTextos", Nome = "Textos" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmDespesasTipos", Nome = "Tipos de Despesas" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmReceitasTipos", Nome = "Tipos de Receitas" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmTributacoes", Nome = "Tributações" });
            lista.Add(new MenuItem { Grau = 3, Tipo = "A", Programa = "FmUnidades", Nome = "Unidades" });
            // These Grau 2 entries follow Grau 3 ones, so they belong to Configurações itself, not
            // to Tabelas.
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmCPG", Nome = "Condições de Pagamento" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmFormatos", Nome = "Formatos de Pesquisas" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmModeluns", Nome = "Modelos de Formulários" });

            // CRM is a Grau 0 module, so it ends Núcleo. Its direct screens sit at Grau 1.
            lista.Add(new MenuItem { Grau = 0, Tipo = "S", Programa = "", Nome = "CRM" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmCRMSAC", Nome = "SAC" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmCRMNegociacoesPainel", Nome = "Negociações" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "F", Programa = "FmCRMNegociacoes", Nome = "Negociações" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmCRMOS", Nome = "OS" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmCRMAgendas", Nome = "Agendas" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "S", Programa = "", Nome = "Administração CRM" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmCRMAtendimentos", Nome = "Atendimentos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmCRMProspects", Nome = "Prospects" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmCRMAssuntos", Nome = "Assuntos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmCRMAtividades", Nome = "Ramos de Atividades" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmCRMEstatisticas", Nome = "Estatísticas" });

            // Contabilidade is a flat Grau 0 module whose entries all sit at Grau 1.
            lista.Add(new MenuItem { Grau = 0, Tipo = "S", Programa = "", Nome = "Contabilidade" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmContPlanos", Nome = "Planos" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmContContas", Nome = "Contas" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmContLancamentos", Nome = "Lançamentos" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "F", Programa = "FmContClassificacaoNotas", Nome = "Classificação de Notas" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "F", Programa = "FmContClassificacaoFinanceiro", Nome = "Classificação do Financeiro" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmContDiario", Nome = "Diário" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmContRazaoAnalitico", Nome = "Razão Analítico" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmContRazaoSintetico", Nome = "Razão Sintético" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmContBalanco", Nome = "Balanço" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmContAnalise", Nome = "Análise" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "F", Programa = "FmContVinculos", Nome = "Vínculos" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "F", Programa = "FmContVinculosExternos", Nome = "Vínculos Contabilidades Externas" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmContRegras", Nome = "Regras para Contabilização" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmContExporta", Nome = "Exportação para Contabilidade Externa" });

            // Ferramentas starts another Grau 0 module. Its direct entries are Grau 1, and Painéis
            // below adds one nested level.
            lista.Add(new MenuItem { Grau = 0, Tipo = "S", Programa = "", Nome = "Ferramentas" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "F", Programa = "FmMudaBanco", Nome = "Muda Banco" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "F", Programa = "FmFavoritos", Nome = "Favoritos" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmExecucao", Nome = "Execução" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmAuditoria", Nome = "Auditor" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmLog", Nome = "Log" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmConsultas", Nome = "Consultas" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "F", Programa = "FmPrincipal", Nome = "Multitelas (Em Validação)" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "F", Programa = "FmImportaExcel", Nome = "Importação Excel" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "F", Programa = "FmTangerino", Nome = "Importação Tangerino" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "F", Programa = "FmCliforRenomeacao", Nome = "Clifor Renomeação" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "F", Programa = "FmModelunsSelecao", Nome = "Impressão de Formulários" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmConsultaPreco", Nome = "Consulta de Preços" });


            // Painéis is a Grau 1 group inside Ferramentas, not a new module, because its Grau is
            // 1.
            lista.Add(new MenuItem { Grau = 1, Tipo = "S", Programa = "", Nome = "Painéis" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmPainelNfe", Nome = "NFe" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPainelNotas", Nome = "Notas" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmEstoquePainel", Nome = "Estoque" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPainelPedidos", Nome = "Pedidos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmCReceberPainel", Nome = "Financeiro a Receber" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmPainelCobranca", Nome = "Cobrança" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmCPagarPainel", Nome = "Financeiro a Pagar" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPainelContasCorrentes", Nome = "Conta Corrente" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPcpOSPesq", Nome = "Produção" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmComprasPainel", Nome = "Compras" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmCliforPesq", Nome = "Clientes e Fornecedores" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmPainelContratos", Nome = "Contratos" });
            // Pesquisas Especiais returns to Grau 1, so it sits directly under Ferramentas after
            // Painéis closes.
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmEspeciaisPesq", Nome = "Pesquisas Especiais" });

            // Subsistemas is a Grau 0 module that mixes Grau 1 groups with direct Grau 1 screens,
            // some of which carry Grau 2 children.
            lista.Add(new MenuItem { Grau = 0, Tipo = "S", Programa = "", Nome = "Subsistemas" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "S", Programa = "", Nome = "Comissões pela Regra" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmComissoesApuracoes", Nome = "Apuração" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmComissoesAjustes", Nome = "Ajustes Manuais" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmComissoesFechamento", Nome = "Fechamento" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "S", Programa = "", Nome = "Comissões pela Meta" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmComissoesApuracoesMetas", Nome = "Apuração" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmMetas", Nome = "Metas" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmComissoesFaixas", Nome = "Faixas de Atingimento" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "S", Programa = "", Nome = "Comissões Simplificadas" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmComissoesSimplificada", Nome = "Comissão Simplificada Financeiro" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmComissoesSimplificadaPedido", Nome = "Comissão Simplificada Pedido" });
            // FmPainelContratos is also listed under Painéis, as an "F" entry named "Contratos".
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmPainelContratos", Nome = "Contratos e Obras" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "F", Programa = "FmContratos", Nome = "Contratos" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "F", Programa = "FmContratosNotasTerceiros", Nome = "Contratos - Notas Terceiros" });
            // This uses the same program as "Cargas e Despachos" under Pedidos, under a different
            // name.
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmCargas", Nome = "Romaneios de Pedidos" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmCargasNotas", Nome = "Romaneios de Notas" });
            // These Grau 2 entries follow the "A" entry Romaneios de Notas and so nest under it.
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmCargasFaturamento", Nome = "Romaneios - Faturamento" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmCargasManipulacao", Nome = "Romaneios - Manipulação" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmEntregas", Nome = "Pré-Entregas" });

            lista.Add(new MenuItem { Grau = 1, Tipo = "S", Programa = "", Nome = "Brindes" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmBrindesPremiacoes", Nome = "Premiações" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmBrindes", Nome = "Brindes" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmBrindesConfiguracoes", Nome = "Configurações" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmBrindesPontosExtras", Nome = "Pontos Extras" });

            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmCanais", Nome = "Canais de Venda" });
            // The Grau 2 entries after Canais de Venda nest under that "A" entry.
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmCanaisAdicionaCategorias", Nome = "Canais - Adiciona Categorias" });
            // These entries share one Programa with different names. Only the text tells them
            // apart, and permission lookups by Programa cannot separate them.
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmCanaisAdicionaCategorias", Nome = "Canais - Adiciona Produtos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmCanaisAdicionaCategorias", Nome = "Canais - Categorias" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmCanaisAdicionaCategorias", Nome = "Canais - Categorias API" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmCanaisAdicionaCategorias", Nome = "Canais - Categorias BULK" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmCanaisAdicionaCategorias", Nome = "Canais - CPGs" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmCanaisAdicionaCategorias", Nome = "Canais - Marcas" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmCanaisAdicionaCategorias", Nome = "Canais - Pedidos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmCanaisAdicionaCategorias", Nome = "Canais - Produtos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmCanaisAdicionaCategorias", Nome = "Canais - Produtos Bulk" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmCanaisAdicionaCategorias", Nome = "Canais - Transportadoras" });

            lista.Add(new MenuItem { Grau = 1, Tipo = "S", Programa = "", Nome = "Patrimônio" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPatBens", Nome = "Bens" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPatGrupos", Nome = "Grupos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPatResponsaveis", Nome = "Responsáveis" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPatLocalizacoes", Nome = "Localizações" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPatSeguradoras", Nome = "Seguradoras" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPatMotivosBaixas", Nome = "Motivos de Baixas" });

            // Armazém is an "F" entry used as a group: the Grau 2 entries after it are its
            // children even though its Tipo is not "S".
            lista.Add(new MenuItem { Grau = 1, Tipo = "F", Programa = "", Nome = "Armazém" }); 
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmWMSDeslocamentos", Nome = "Deslocamentos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmWMSMapas", Nome = "Mapas" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmWMSTiposEnderecos", Nome = "Tipos de Endereços" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmWMSTiposEstruturas", Nome = "Tipos de Estruturas" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmWMSEnderecos", Nome = "Endereços" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmWMSDocas", Nome = "Docas" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "FmWMSCaracteristicas", Nome = "Características" });



			// This entry has the same Programa and name as the Grau 2 entry under Materiais, here
			// as a Grau 1 "F" entry inside Subsistemas.
			lista.Add(new MenuItem { Grau = 1, Tipo = "F", Programa = "FmProdutosLotesAdministracao", Nome = "Administração de Lotes" });

            // Produção at Grau 0 closes Subsistemas. Its screens sit at Grau 1, with Planejamento
            // and Controle de Qualidade as nested groups.
            lista.Add(new MenuItem { Grau = 0, Tipo = "S", Programa = "", Nome = "Produção" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmPcpExpressa", Nome = "Produção Expressa" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmPcpOS", Nome = "OS" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmPcpOSExecucao", Nome = "Execução da OS" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmPcpEngenharia", Nome = "Ficha Técnica" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmPcpComposicoes", Nome = "Composições e Kits" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmPcpArvore", Nome = "Árvore Estrutural" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmPcpOperadores", Nome = "Operadores" });
            // Planejamento holds Grau 2 entries until Divisão e Fracionamento returns to Grau 1.
            lista.Add(new MenuItem { Grau = 1, Tipo = "S", Programa = "", Nome = "Planejamento" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPcpProgramacao", Nome = "Programação" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "", Nome = "Produção Planejada" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "F", Programa = "", Nome = "Levantamento de Necessidades" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmPcpDivisao", Nome = "Divisão e Fracionamento" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmPcpOrcamentos", Nome = "Orçamento" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "F", Programa = "FmPcpOrcamentosAutorizacao", Nome = "Orçamento Autorização" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "F", Programa = "", Nome = "Montagem" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "F", Programa = "", Nome = "Estoque em Produção" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "F", Programa = "", Nome = "Equipamentos" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "F", Programa = "", Nome = "Mão de Obra" });

            // Controle de Qualidade is the last nested group. The two Grau 1 entries after it
            // belong to Produção directly.
            lista.Add(new MenuItem { Grau = 1, Tipo = "S", Programa = "", Nome = "Controle de Qualidade" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPcpCQLaudos", Nome = "Laudos" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPcpCQExames", Nome = "Exames" });
            lista.Add(new MenuItem { Grau = 2, Tipo = "A", Programa = "FmPcpCQExamesProdutos", Nome = "Produtos X Exames" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmPcpMotivos", Nome = "Motivos de Não Conformidade" });
            lista.Add(new MenuItem { Grau = 1, Tipo = "A", Programa = "FmPcpPosições", Nome = "Posições de Produção" });

            // "Sair" is a Grau 0 entry like the modules, so it sits at the root of the tree.
            lista.Add(new MenuItem { Grau = 0, Tipo = "S", Programa = "", Nome = "Sair" });

            // Catalogue items get the same placeholder code and "Todas" as permissions. Codigo is
            // not unique in this list, so it cannot be used as a key, and GetGrau must not be
            // applied to it.
            foreach (MenuItem item in lista)
            {
                item.Codigo = "Completo Inicial";
                item.Permissoes = "Todas";
                // Every entry in this list uses A, S or F, so each one gets a NomeTipo. An entry
                // with any other Tipo would get no NomeTipo here.
                if (item.Tipo == "A") { item.NomeTipo = "Analítico"; }
                if (item.Tipo == "S") { item.NomeTipo = "Sintético"; }
                // Here "F" is labelled "Fantasma", while the database listing calls it
                // "Funcional".
                if (item.Tipo == "F") { item.NomeTipo = "Fantasma"; }
            }

            return lista;

        }
    }
}
