/*
 * Reads, validates, inserts, updates and deletes print templates kept in the Modelos table and in
 * the child tables ModelosColunas, ModelosTotalizadores and ModelosPermissoes, and builds the
 * lists and combo data sets that select them. Incluir and Alterar first run Consistir, which
 * chains the per-field Consistir methods, then check existence through ExisteCodigo and ExisteNome
 * on separate connections, and only then open one transaction that writes the header row and
 * rebuilds the child rows. Ler goes the other way: it fills a caller's Modelum from the header
 * row, loads its layout and logo through ModelumLayoutDAL and ImagemDAL, and then reads the child
 * rows by the same code. The data methods rethrow failures as a plain Exception whose text is a
 * fixed prefix plus the inner message.
 */
using Modelo.Configuracao;
using Microsoft.Data.SqlClient;
using Modelo._Util;
using Persistencia.Cadastro;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Persistencia.Cofiguracao
{
    /// <summary>
    /// Every member is static and the class has no fields, so calls share no state in memory; the
    /// database is the only thing that links one call to the next.
    /// </summary>
    public class ModelumDAL
    {
        /// <summary>
        /// Fills the given template in place from its code and returns an error text, empty when
        /// found; columns, totalizers and permissions are only read when the header row exists.
        /// </summary>
        public static string Ler(Modelum modelo)
        {
            // This text only changes when no header row matches; database failures never come back
            // through it, because the catch below turns them into exceptions.
            string erro = "";
            // The using block closes the connection on every path, including the rethrow in the
            // catch and the early return of erro.
            using (SqlConnection cx = new SqlConnection(RegraNegocio.Conexao))
            {
                cx.Open();

                // One command object runs all four queries in turn, and its parameters are cleared
                // before each one so that an @Codigo left over from the previous query does not
                // make the next Add fail with a duplicate name.
                SqlCommand cm = cx.CreateCommand();
                cm.Connection = cx;

                try
                {
                    string cs = "";

                    // With Codigo in the where clause and top 1, at most one row comes back; the
                    // CASE turns the stored origin into a display name, for example 'CONTA' into
                    // 'Financeiro', and any origin not listed, such as 'LAUDO', is passed through
                    // unchanged.
                    cs = @" select top 1  
                                    Codigo, 
                                    Origem, 
                                    case
                                        when Modelos.Origem = 'NOTA' then 'Notas' 
                                        when Modelos.Origem = 'PEDIDO' then 'Pedidos' 
                                        when Modelos.Origem = 'CONTA' then 'Financeiro' 
                                        when Modelos.Origem = 'ORDEM' then 'Ordens' 
                                        when Modelos.Origem = 'FASE' then 'Fases' 
                                        when Modelos.Origem = 'ORCAMENTO' then 'Orçamentos' 
                                        else Modelos.Origem 
                                    end as OrigemNome, 
                                    Tipo, 
                                    Nome, 
                                    Descricao, 
                                    Layout, 
                                    LogoMarca, 
                                    Titulo, 
                                    PrimeiroTexto, 
                                    SegundoTexto, 
                                    TerceiroTexto 
                               from Modelos 
                              where Codigo = @Codigo ";

                    cm.CommandText = cs;
                    cm.Parameters.Clear();

                    // The code is sent as the caller set it, without Trim; SQL Server ignores
                    // trailing spaces in an equality test, so 'NF01 ' still matches a stored
                    // 'NF01', but leading spaces do not.
                    cm.Parameters.Add(new SqlParameter("@Codigo", modelo.Codigo));

                    // This flag decides both the error text below and whether the column,
                    // totalizer and permission queries run at all.
                    bool achou = false;

                    using (SqlDataReader dr = cm.ExecuteReader())
                    {
                        // Because of top 1 the loop body runs once or not at all, so the
                        // assignments below are never repeated for a second row.
                        while (dr.Read())
                        {
                            achou = true;

                            // These values replace whatever the caller had set; Codigo becomes the
                            // trimmed stored code, and the three child queries below use that
                            // value rather than the one passed in.
                            modelo.Codigo = dr["Codigo"].ToString().Trim() ?? "";
                            modelo.Origem = dr["Origem"].ToString().Trim() ?? "";
                            modelo.OrigemNome = dr["OrigemNome"].ToString().Trim() ?? "";
                            modelo.Tipo = dr["Tipo"].ToString().Trim() ?? "";
                            // Only a Tipo equal to the name of EnumModelumTipo.L, that is "L",
                            // gives "Listagem"; every other value, including an empty one, gives
                            // "Formulário".
                            modelo.TipoNome = modelo.Tipo == Modelo.Configuracao.Enums.EnumModelumTipo.L.ToString() ? "Listagem" : "Formulário";
                            modelo.Nome = dr["Nome"].ToString().Trim() ?? "";
                            modelo.Descricao = dr["Descricao"].ToString().Trim() ?? "";
                            modelo.Titulo = dr["Titulo"].ToString().Trim() ?? "";
                            modelo.PrimeiroTexto = dr["PrimeiroTexto"].ToString().Trim() ?? "";
                            modelo.SegundoTexto = dr["SegundoTexto"].ToString().Trim() ?? "";
                            modelo.TerceiroTexto = dr["TerceiroTexto"].ToString().Trim() ?? "";

                            // The layout row is read on its own connection through
                            // ModelumLayoutDAL while this reader is still open, so a slow or
                            // missing layout delays or fails the whole read.
                            string codigoLayout = dr["Layout"]?.ToString().Trim() ?? "";
                            ModelumLayout m = new ModelumLayout(codigoLayout);
                            ModelumLayoutDAL.Ler(m);
                            modelo.Layout = m;

                            // Origem is overwritten with the layout's origin, so the stored Origem
                            // column is ignored after reading; TemColunas and TemTotalizadores
                            // below depend on this layout value.
                            modelo.Origem = modelo.Layout.Origem;

                            // Both flags are only ever set to true here and never reset to false,
                            // so they are accurate only when the Modelum passed in starts with
                            // them false.
                            if (modelo.Layout.Origem == "NOTA" || modelo.Layout.Origem == "PEDIDO")
                            {
                                modelo.TemColunas = true;
                            }

                            // The origin sets differ: NOTA and PEDIDO get both columns and
                            // totalizers, while ORDEM gets totalizers but no columns, and CONTA,
                            // FASE or ORCAMENTO get neither.
                            if (modelo.Layout.Origem == "NOTA" || modelo.Layout.Origem == "PEDIDO" || modelo.Layout.Origem == "ORDEM")
                            {
                                modelo.TemTotalizadores = true;
                            }

                            // Convert.ToInt32 throws on a DB null LogoMarca, and the catch below
                            // turns that into a read failure for the whole template.
                            int logo = Convert.ToInt32(dr["LogoMarca"]);
                            // The logo is loaded through ImagemDAL.Ler on the Imagem built from
                            // the stored id, and the filled object is attached as Logomarca.
                            Modelo.Configuracao.Imagem image = new Imagem(logo);
                            ImagemDAL.Ler(image);
                            modelo.Logomarca = image;

                        }
                    }

                    // A missing template is reported only through the returned text, not an
                    // exception, so a caller that ignores the string gets back a Modelum whose
                    // fields are unchanged.
                    if (!achou)
                    {
                        erro = "Não existe o modelo de formulário. ";
                    }

                    if (achou)
                    {
                        // This query runs only after the header reader has been closed by its
                        // using block, so the shared command and connection are free to execute
                        // again.
                        cs = "";
                        cs += " select ";
                        cs += " ModelosColunas.Ordem, ";
                        cs += " ModelosColunas.Coluna, ";
                        cs += " ModelosColunas.Cabecalho, ";
                        cs += " ModelosColunas.Formatacao, ";
                        cs += " ModelosColunas.Alinhamento, ";
                        cs += " ModelosColunas.Largura, ";
                        cs += " ModelosColunas.TipoDado, ";
                        cs += " ModelosColunas.Visivel ";
                        cs += "   from ModelosColunas ";
                        cs += "  where ModelosColunas.Modelo = @Codigo ";
                        cs += "  order by ModelosColunas.Ordem ";

                        cm.CommandText = cs;
                        cm.Parameters.Clear();
                        cm.Parameters.Add(new SqlParameter("@Codigo", modelo.Codigo));
                        using (SqlDataReader dr = cm.ExecuteReader())
                        {

                            // Columns come back ordered by Ordem; the list is cleared so repeated
                            // reads into the same object do not accumulate.
                            if (modelo.Colunas == null) modelo.Colunas = new List<ModelumColuna>();

                            modelo.Colunas.Clear();
                            while (dr.Read())
                            {
                                // All nine values are converted with ToString and passed
                                // untrimmed, so any parsing of Ordem, Largura or Visivel is left
                                // to the ModelumColuna constructor.
                                ModelumColuna m = new ModelumColuna(modelo.Codigo,
                                    dr["TipoDado"].ToString(),
                                    dr["Coluna"].ToString(),
                                    dr["Cabecalho"].ToString(),
                                    dr["Ordem"].ToString(),
                                    dr["Formatacao"].ToString(),
                                    dr["Alinhamento"].ToString(),
                                    dr["Largura"].ToString(),
                                    dr["Visivel"].ToString()
                                    );

                                modelo.Colunas.Add(m);

                            }
                        }

                        // Ordering by Ordem returns the totalizers in the same order in which
                        // Incluir and Alterar wrote them, which is their position in the list.
                        cs = "";
                        cs += " select ";
                        cs += " ModelosTotalizadores.Modelo, ";
                        cs += " ModelosTotalizadores.Totalizador ";
                        cs += "   from ModelosTotalizadores ";
                        cs += "  where ModelosTotalizadores.Modelo = @Codigo ";
                        cs += "  order by Ordem ";
                        cm.CommandText = cs;
                        cm.Parameters.Clear();
                        cm.Parameters.Add(new SqlParameter("@Codigo", modelo.Codigo));

                        // A fresh list replaces any earlier one instead of being cleared, so a
                        // list the caller still holds a reference to is left as it was.
                        modelo.Totalizadores = new List<string>();

                        using (SqlDataReader dr = cm.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                // Totalizer text is added exactly as stored, without Trim, unlike
                                // the header fields above.
                                modelo.Totalizadores.Add(dr["Totalizador"].ToString());
                            }
                        }

                        if (achou)
                        {
                            // This query has no order by, so the order of Permissoes follows
                            // whatever order the database returns the rows in.
                            cs = "";
                            cs += " select ";
                            cs += " ModelosPermissoes.RegraSeguranca ";
                            cs += " from ModelosPermissoes ";
                            cs += " where ModelosPermissoes.Modelo = @Codigo ";

                            cm.CommandText = cs;
                            cm.Parameters.Clear();
                            cm.Parameters.Add(new SqlParameter("@Codigo", modelo.Codigo));
                            using (SqlDataReader dr = cm.ExecuteReader())
                            {
                                // Permissoes is cleared without a null check, so the Modelum
                                // passed in must already have this list created.
                                modelo.Permissoes.Clear();
                                while (dr.Read())
                                {
                                    ModelumPermissao m = new ModelumPermissao();
                                    // Each permission carries only its rule, trimmed; no other
                                    // column of ModelosPermissoes is read.
                                    m.RegraSeguranca = dr["RegraSeguranca"].ToString().Trim();  

                                    modelo.Permissoes.Add(m);

                                }
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Only the message is kept, so the original stack trace and exception type are
                    // lost to the caller.
                    throw new Exception("ModelumDAL - Falha na leitura de modelo. \n" + ex.Message);
                }

                // The return sits inside the using block, so the connection is closed after erro
                // is handed back.
                return erro;
            }
        }


        /// <summary>
        /// Counts by code only; returns true on any count above zero, so duplicates are not
        /// distinguished from a single match.
        /// </summary>
        public static bool Existe(string codigoModelo)
        {
            // The result starts as true and only turns false when the count is zero; on a failure
            // an exception is thrown instead, so false never means the check could not run.
            bool retorno = true;

            using (SqlConnection cx = new SqlConnection(RegraNegocio.Conexao))
            {
                cx.Open();

                using (SqlCommand cm = cx.CreateCommand())
                {
                    cm.Connection = cx;

                    try
                    {
                        // The code is compared as passed, without Trim, and this overload gives
                        // the same answer as ExisteCodigo for the same input.
                        cm.CommandText = @" select count(*) from Modelos where Codigo = @Codigo ";

                        cm.Parameters.Clear();
                        cm.Parameters.Add(new SqlParameter("@Codigo", codigoModelo));

                        // count(*) always yields exactly one row, so ExecuteScalar returns a
                        // number even when nothing matches and Convert.ToInt32 receives zero.
                        int num = Convert.ToInt32(cm.ExecuteScalar());

                        if (num == 0)
                        {
                            retorno = false;
                        }

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ModelumDAL - Falha em ver se existe de modelo. \n" + ex.Message);
                    }
                }
            }

            return retorno;
        }


        /// <summary>
        /// True only if a template with this code exists for this exact origin.
        /// </summary>
        public static bool Existe(string codigoModelo, string origem)
        {
            // Same pattern as the single-code overload: true unless the count comes back as zero.
            bool retorno = true;

            using (SqlConnection cx = new SqlConnection(RegraNegocio.Conexao))
            {
                cx.Open();

                using (SqlCommand cm = cx.CreateCommand())
                {
                    cm.Connection = cx;

                    try
                    {
                        // Both conditions must hold on the same row, so a code that exists under
                        // another origin, for example 'NF01' stored as 'PEDIDO' but asked for as
                        // 'NOTA', counts as absent.
                        cm.CommandText = @" select count(*) from Modelos where Codigo = @Codigo and Origem = @Origem ";

                        cm.Parameters.Clear();
                        cm.Parameters.Add(new SqlParameter("@Codigo", codigoModelo));
                        cm.Parameters.Add(new SqlParameter("@Origem", origem));

                        int num = Convert.ToInt32(cm.ExecuteScalar());

                        if (num == 0)
                        {
                            retorno = false;
                        }

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ModelumDAL - Falha em ver se existe de modelo e origem. \n" + ex.Message);
                    }
                }
            }

            return retorno;
        }


        /// <summary>
        /// True if either the code or the name is already taken, using two separate connections.
        /// </summary>
        public static bool Existe(Modelum modelo)
        {
            // The || stops early, so ExisteNome is queried only when the code is free; a caller
            // therefore cannot tell from the result which of the two clashed.
            return ExisteCodigo(modelo.Codigo) || ExisteNome(modelo.Nome);
        }

        /// <summary>
        /// Same count as Existe(string) with the same error text; Incluir, Alterar and Excluir rely
        /// on this one for their existence checks.
        /// </summary>
        public static bool ExisteCodigo(string codigoModelo)
        {
            bool retorno = true;

            using (SqlConnection cx = new SqlConnection(RegraNegocio.Conexao))
            {
                cx.Open();

                using (SqlCommand cm = cx.CreateCommand())
                {
                    cm.Connection = cx;

                    try
                    {
                        // Only the header table is counted, so child rows left under a code
                        // without a Modelos row do not make this return true.
                        cm.CommandText = @" select count(*) from Modelos where Codigo = @Codigo ";


                        cm.Parameters.Clear();
                        cm.Parameters.Add(new SqlParameter("@Codigo", codigoModelo));

                        int num = Convert.ToInt32(cm.ExecuteScalar());

                        if (num == 0)
                        {
                            retorno = false;
                        }

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ModelumDAL - Falha em ver se existe de modelo. \n" + ex.Message);
                    }
                }
            }

            return retorno;
        }


        /// <summary>
        /// The name is compared as passed while Incluir stores it trimmed; with SQL Server ignoring
        /// trailing spaces 'Nota ' matches a stored 'Nota', but a leading space does not.
        /// </summary>
        public static bool ExisteNome(string nomeModelo)
        {
            bool retorno = true;

            using (SqlConnection cx = new SqlConnection(RegraNegocio.Conexao))
            {
                cx.Open();

                using (SqlCommand cm = cx.CreateCommand())
                {
                    cm.Connection = cx;

                    try
                    {
                        // Counting by Nome lets Incluir reject a new template whose name is
                        // already used by any other template, whatever its origin or type.
                        cm.CommandText = @" select count(*) from Modelos where Nome = @Nome ";

                        cm.Parameters.Clear();
                        cm.Parameters.Add(new SqlParameter("@Nome", nomeModelo));

                        int num = Convert.ToInt32(cm.ExecuteScalar());

                        if (num == 0)
                        {
                            retorno = false;
                        }

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ModelumDAL - Falha em ver se existe de modelo. \n" + ex.Message);
                    }
                }
            }

            return retorno;
        }


        /// <summary>
        /// Returns "" on success; validation errors, clashes and database failures all surface as
        /// exceptions, so the returned string carries no information.
        /// </summary>
        public static string Incluir(Modelum modelo)
        {
            // Validation runs before any connection is opened, so a template with bad fields never
            // reaches the database; the error text lists every failing field, one per line.
            string erro = Consistir(modelo);

            if (!erro.Equals(""))
            {
                throw new Exception("ModeloDAL - Erros detectados.\n" + erro);
            }

            // Both checks run before the transaction and on separate connections, so two
            // concurrent inserts with the same code or name can both pass here; only a database
            // constraint would stop the second one.
            bool existeCodigo = ExisteCodigo(modelo.Codigo);
            bool existeNome = ExisteNome(modelo.Nome);
            if (existeCodigo || existeNome)
            {
                // The message names each clash separately, for example "Código X existente." and
                // "Nome Y existente." on their own lines when both collide.
                throw new Exception("ModeloDAL - Já existe o modelo." +
                    (existeCodigo ? Environment.NewLine + "Código " + modelo.Codigo + " existente." : "") +
                    (existeNome ? Environment.NewLine + "Nome " + modelo.Nome + " existente." : ""));
            }

            // Header, columns, totalizers and permissions share one connection and one
            // transaction; if any statement throws, the transaction is disposed without Commit and
            // SqlClient rolls all of them back.
            using (SqlConnection cx = new SqlConnection(RegraNegocio.Conexao))
            {
                cx.Open();

                using (SqlTransaction tr = cx.BeginTransaction())
                {
                    using (SqlCommand cm = cx.CreateCommand())
                    {
                        // SqlClient requires a command on a connection with a pending transaction
                        // to be enlisted in it, otherwise ExecuteNonQuery throws.
                        cm.Transaction = tr;

                        try
                        {
                            string cs = "";

                            cs += " insert into Modelos ( ";
                            cs += " Codigo,  ";
                            cs += " Origem, ";
                            cs += " Tipo, ";
                            cs += " Nome, ";
                            cs += " Descricao, ";
                            cs += " Layout, ";
                            cs += " LogoMarca, ";
                            cs += " Titulo, ";
                            cs += " PrimeiroTexto, ";
                            cs += " SegundoTexto, ";
                            cs += " TerceiroTexto ";
                            cs += " ) values ( ";
                            cs += " @Codigo,  ";
                            cs += " @Origem, ";
                            cs += " @Tipo, ";
                            cs += " @Nome, ";
                            cs += " @Descricao, ";
                            cs += " @Layout, ";
                            cs += " @LogoMarca, ";
                            cs += " @Titulo, ";
                            cs += " @PrimeiroTexto, ";
                            cs += " @SegundoTexto, ";
                            cs += " @TerceiroTexto ";
                            cs += ") ";


                            cm.CommandText = cs;


                            // The text fields are trimmed before they are stored, so a value such
                            // as ' Nota ' is saved as 'Nota', and Ler later reads back the trimmed
                            // value.
                            cm.Parameters.Add(new SqlParameter("@Codigo", modelo.Codigo.Trim()));
                            cm.Parameters.Add(new SqlParameter("@Origem", modelo.Origem.Trim()));
                            cm.Parameters.Add(new SqlParameter("@Tipo", modelo.Tipo.Trim()));
                            cm.Parameters.Add(new SqlParameter("@Nome", modelo.Nome.Trim()));
                            cm.Parameters.Add(new SqlParameter("@Descricao", modelo.Descricao.Trim()));
                            // Only the layout's code is stored; Ler rebuilds the full layout by
                            // that code through ModelumLayoutDAL.
                            cm.Parameters.Add(new SqlParameter("@Layout", modelo.Layout.Codigo.Trim()));
                            // On insert an Id of 0 is stored as image 1, but Alterar sends the Id
                            // unchanged, so a 0 logo only survives on update if Consistir accepts
                            // it.
                            cm.Parameters.Add(new SqlParameter("@LogoMarca", modelo.Logomarca.Id == 0 ? 1 : modelo.Logomarca.Id));
                            cm.Parameters.Add(new SqlParameter("@Titulo", modelo.Titulo.Trim()));
                            cm.Parameters.Add(new SqlParameter("@PrimeiroTexto", modelo.PrimeiroTexto.Trim()));
                            cm.Parameters.Add(new SqlParameter("@SegundoTexto", modelo.SegundoTexto.Trim()));
                            cm.Parameters.Add(new SqlParameter("@TerceiroTexto", modelo.TerceiroTexto.Trim()));


                            cm.ExecuteNonQuery();

                            //excluir as colunas e adicionar novamente.
                            cm.CommandText = @" delete from ModelosColunas  where ModelosColunas.Modelo = @Codex ";
                            // The delete leaves no column rows under this code, so the inserts
                            // below write the complete set instead of adding to rows stored
                            // earlier.
                            cm.Parameters.Clear();
                            cm.Parameters.Add(new SqlParameter("@Codex", modelo.Codigo));
                            cm.ExecuteNonQuery();
                            cm.Parameters.Clear();


                            // Assigning a new list here also changes the caller's object, which
                            // holds an empty Colunas list afterwards rather than null.
                            if (modelo.Colunas == null) modelo.Colunas = new List<ModelumColuna>();

                            //Inclui as colunas
                            foreach (ModelumColuna c in modelo.Colunas)
                            {
                                // Rows marked "Limpar Coluna" are placeholders from the editor and
                                // are dropped rather than stored, so clearing a column removes it
                                // from the template.
                                if (c.Coluna.Equals("Limpar Coluna")) continue;

                                cs = "";
                                cs += " insert into ModelosColunas ( ";
                                cs += " Modelo,  ";
                                cs += " Ordem, ";
                                cs += " Coluna, ";
                                cs += " Cabecalho, ";
                                cs += " Formatacao, ";
                                cs += " Alinhamento, ";
                                cs += " Largura, ";
                                cs += " TipoDado, ";
                                cs += " Visivel ";
                                cs += " ) values ( ";
                                cs += " @Modelo, ";
                                cs += " @Ordem, ";
                                cs += " @Coluna, ";
                                cs += " @Cabecalho, ";
                                cs += " @Formatacao, ";
                                cs += " @Alinhamento, ";
                                cs += " @Largura, ";
                                cs += " @TipoDado, ";
                                cs += " @Visivel ";
                                cs += " ) ";

                                cm.CommandText = cs;
                                cm.Parameters.Clear();
                                cm.Parameters.Add(new SqlParameter("@Modelo", modelo.Codigo));
                                // Ordem is stored exactly as the column object holds it; gaps or
                                // repeated values are not checked, and Ler simply sorts by them.
                                cm.Parameters.Add(new SqlParameter("@Ordem", c.Ordem));
                                cm.Parameters.Add(new SqlParameter("@Coluna", c.Coluna));
                                cm.Parameters.Add(new SqlParameter("@Cabecalho", c.Cabecalho));
                                cm.Parameters.Add(new SqlParameter("@Formatacao", c.Formatacao));
                                cm.Parameters.Add(new SqlParameter("@Alinhamento", c.Alinhamento));
                                cm.Parameters.Add(new SqlParameter("@Largura", c.Largura));
                                cm.Parameters.Add(new SqlParameter("@TipoDado", c.TipoDado));
                                // Visivel is stored as "S" or "N"; the reader passes the raw text
                                // back to ModelumColuna, so both sides must agree on these two
                                // letters.
                                cm.Parameters.Add(new SqlParameter("@Visivel", c.Visivel ? "S" : "N"));
                                cm.ExecuteNonQuery();
                                cm.Parameters.Clear();

                            }

                            // The totalizer rows are cleared the same way as the columns, so the
                            // list written below becomes the complete stored set.
                            cm.CommandText = @" delete from ModelosTotalizadores where ModelosTotalizadores.Modelo = @Codex ";
                            cm.Parameters.Clear();
                            cm.Parameters.Add(new SqlParameter("@Codex", modelo.Codigo));
                            cm.ExecuteNonQuery();
                            cm.Parameters.Clear();

                            // A null list is treated as empty, so a template can be inserted with
                            // no totalizers at all.
                            if (modelo.Totalizadores == null) modelo.Totalizadores = new List<string>();

                            // Totalizer order is the list position starting at 0, for example
                            // ["A","B"] is stored as A=0 and B=1, and Ler reads them back ordered
                            // by this value.
                            int i = 0;
                            foreach (string c in modelo.Totalizadores)
                            {
                                cs = "";
                                cs += " insert into ModelosTotalizadores ( ";
                                cs += " Modelo,  ";
                                cs += " Totalizador, ";
                                cs += " Ordem ";
                                cs += " ) values ( ";
                                cs += " @Modelo, ";
                                cs += " @Totalizador, ";
                                cs += " @Ordem ";
                                cs += " ) ";

                                cm.CommandText = cs;
                                cm.Parameters.Clear();
                                cm.Parameters.Add(new SqlParameter("@Modelo", modelo.Codigo));
                                cm.Parameters.Add(new SqlParameter("@Totalizador", c));
                                cm.Parameters.Add(new SqlParameter("@Ordem", i));
                                cm.ExecuteNonQuery();
                                cm.Parameters.Clear();
                                i++;

                            }


                            // Unlike Alterar, insert neither deletes existing permissions first
                            // nor skips entries whose rule is "Nenhum", so every entry in
                            // Permissoes is written.
                            for (int i1 = 0; i1 < modelo.Permissoes.Count; i1++)
                            {
                                cs = "";
                                cs += " insert into ModelosPermissoes ( ";
                                cs += " Modelo, ";
                                cs += " RegraSeguranca ";
                                cs += " ) values ( ";
                                cs += " @Modelo, ";
                                cs += " @RegraSeguranca ";
                                cs += " ) ";

                                cm.CommandText = cs;
                                cm.Parameters.Clear();
                                cm.Parameters.Add(new SqlParameter("@Modelo", modelo.Codigo));
                                // Each permission gives one row holding only the template code and
                                // its rule text, untrimmed.
                                cm.Parameters.Add(new SqlParameter("@RegraSeguranca", modelo.Permissoes[i1].RegraSeguranca));
                                cm.ExecuteNonQuery();

                            }

                            // The log entry is written after commit, so a logging failure reports
                            // a failed insert even though the template is already saved.
                            tr.Commit();
                            // The log entry uses the action code "INCL" and the template code as
                            // the key.
                            LoggDAL.Incluir("Modelo", modelo.Codigo, "INCL", "");

                        }
                        catch (Exception ex)
                        {
                            // The inner message is appended after a line break; because the throw
                            // leaves the transaction's using block before Commit, every statement
                            // of this insert is rolled back.
                            throw new Exception("ModeloDAL - Falha na inclusão de modelo. \n" + ex.Message);
                        }
                    }
                }


                // This line is reached only after Commit succeeded, so an empty string here always
                // means the template was written.
                return "";
            }
        }

        /// <summary>
        /// Validates like Incluir but requires the code to exist already; Nome is not checked
        /// against other templates here, so an update may give it a name another template already
        /// uses.
        /// </summary>
        public static string Alterar(Modelum modelo)
        {
            // The same Consistir rules as Incluir apply, so a template that could not be inserted
            // with its current fields cannot be updated to them either.
            string erro = Consistir(modelo);

            if (!erro.Equals(""))
            {
                throw new Exception("ModeloDAL - Erros detectados.\n" + erro);
            }

            // Existence is checked outside the transaction; if the row is deleted in between, the
            // update below changes zero rows and the child rows are still rewritten.
            if (!ExisteCodigo(modelo.Codigo))
            {
                throw new Exception("ModeloDAL - Modelo código " + modelo.Codigo + " não localizado.");
            }


            using (SqlConnection cx = new SqlConnection(RegraNegocio.Conexao))
            {
                cx.Open();

                using (SqlTransaction tr = cx.BeginTransaction())
                {
                    using (SqlCommand cm = cx.CreateCommand())
                    {
                        cm.Transaction = tr;

                        try
                        {
                            string cs = "";

                            cs += " update Modelos set ";
                            cs += " Origem = @Origem, ";
                            cs += " Tipo = @Tipo, ";
                            cs += " Nome = @Nome, ";
                            cs += " Descricao = @Descricao, ";
                            cs += " Layout = @Layout, ";
                            cs += " LogoMarca = @LogoMarca, ";
                            cs += " Titulo = @Titulo, ";
                            cs += " PrimeiroTexto = @PrimeiroTexto, ";
                            cs += " SegundoTexto = @SegundoTexto, ";
                            cs += " TerceiroTexto = @TerceiroTexto ";
                            cs += " where Codigo = @Codigo ";

                            cm.CommandText = cs;
                            cm.Connection = cx;

                            // Codigo appears only in the where clause, so the key itself cannot be
                            // changed through this method; a new code needs Excluir followed by
                            // Incluir.
                            cm.Parameters.Add(new SqlParameter("@Codigo", modelo.Codigo.Trim()));
                            cm.Parameters.Add(new SqlParameter("@Origem", modelo.Origem.Trim()));
                            cm.Parameters.Add(new SqlParameter("@Tipo", modelo.Tipo.Trim()));
                            cm.Parameters.Add(new SqlParameter("@Nome", modelo.Nome.Trim()));
                            cm.Parameters.Add(new SqlParameter("@Descricao", modelo.Descricao.Trim()));
                            cm.Parameters.Add(new SqlParameter("@Layout", modelo.Layout.Codigo.Trim()));
                            cm.Parameters.Add(new SqlParameter("@LogoMarca", modelo.Logomarca.Id));
                            cm.Parameters.Add(new SqlParameter("@Titulo", modelo.Titulo.Trim()));
                            cm.Parameters.Add(new SqlParameter("@PrimeiroTexto", modelo.PrimeiroTexto.Trim()));
                            cm.Parameters.Add(new SqlParameter("@SegundoTexto", modelo.SegundoTexto.Trim()));
                            cm.Parameters.Add(new SqlParameter("@TerceiroTexto", modelo.TerceiroTexto.Trim()));


                            cm.ExecuteNonQuery();


                            //excluir as colunas e adicionar novamente.
                            cm.CommandText = @" delete from ModelosColunas  where ModelosColunas.Modelo = @Codex ";
                            // As in Incluir, the columns are deleted and then inserted again, so
                            // the stored column set always equals the list minus the placeholder
                            // rows.
                            cm.Parameters.Clear();
                            cm.Parameters.Add(new SqlParameter("@Codex", modelo.Codigo));
                            cm.ExecuteNonQuery();
                            cm.Parameters.Clear();


                            if (modelo.Colunas == null) modelo.Colunas = new List<ModelumColuna>();

                            //Inclui as colunas
                            foreach (ModelumColuna c in modelo.Colunas)
                            {
                                // The same "Limpar Coluna" placeholder rule as in Incluir applies,
                                // so both paths store the same rows for the same list.
                                if (c.Coluna.Equals("Limpar Coluna")) continue;

                                cs = "";
                                cs += " insert into ModelosColunas ( ";
                                cs += " Modelo,  ";
                                cs += " Ordem, ";
                                cs += " Coluna, ";
                                cs += " Cabecalho, ";
                                cs += " Formatacao, ";
                                cs += " Alinhamento, ";
                                cs += " Largura, ";
                                cs += " TipoDado, ";
                                cs += " Visivel ";
                                cs += " ) values ( ";
                                cs += " @Modelo, ";
                                cs += " @Ordem, ";
                                cs += " @Coluna, ";
                                cs += " @Cabecalho, ";
                                cs += " @Formatacao, ";
                                cs += " @Alinhamento, ";
                                cs += " @Largura, ";
                                cs += " @TipoDado, ";
                                cs += " @Visivel ";
                                cs += " ) ";

                                cm.CommandText = cs;
                                cm.Parameters.Clear();
                                cm.Parameters.Add(new SqlParameter("@Modelo", modelo.Codigo));
                                cm.Parameters.Add(new SqlParameter("@Ordem", c.Ordem));
                                cm.Parameters.Add(new SqlParameter("@Coluna", c.Coluna));
                                cm.Parameters.Add(new SqlParameter("@Cabecalho", c.Cabecalho));
                                cm.Parameters.Add(new SqlParameter("@Formatacao", c.Formatacao));
                                cm.Parameters.Add(new SqlParameter("@Alinhamento", c.Alinhamento));
                                cm.Parameters.Add(new SqlParameter("@Largura", c.Largura));
                                cm.Parameters.Add(new SqlParameter("@TipoDado", c.TipoDado));
                                cm.Parameters.Add(new SqlParameter("@Visivel", c.Visivel ? "S" : "N"));
                                cm.ExecuteNonQuery();
                                cm.Parameters.Clear();

                            }


                            // The totalizers are rebuilt the same way, with Ordem restarting at 0
                            // on every update.
                            cm.CommandText = @" delete from ModelosTotalizadores where ModelosTotalizadores.Modelo = @Codex ";
                            cm.Parameters.Clear();
                            cm.Parameters.Add(new SqlParameter("@Codex", modelo.Codigo));
                            cm.ExecuteNonQuery();
                            cm.Parameters.Clear();

                            // Totalizadores is not null-guarded here as it is in Incluir, so a
                            // null list makes the foreach throw and the whole update rolls back.
                            int i = 0;
                            foreach (string c in modelo.Totalizadores)
                            {
                                cs = "";
                                cs += " insert into ModelosTotalizadores ( ";
                                cs += " Modelo,  ";
                                cs += " Totalizador, ";
                                cs += " Ordem ";
                                cs += " ) values ( ";
                                cs += " @Modelo, ";
                                cs += " @Totalizador, ";
                                cs += " @Ordem ";
                                cs += " ) ";

                                cm.CommandText = cs;
                                cm.Parameters.Clear();
                                cm.Parameters.Add(new SqlParameter("@Modelo", modelo.Codigo));
                                cm.Parameters.Add(new SqlParameter("@Totalizador", c));
                                cm.Parameters.Add(new SqlParameter("@Ordem", i));
                                cm.ExecuteNonQuery();
                                cm.Parameters.Clear();
                                i++;

                            }

                            cm.Parameters.Clear();
                            // Here the old permissions are deleted before the inserts, so after an
                            // update the stored rules are exactly the list minus any "Nenhum"
                            // entries.
                            cm.CommandText = @" delete from ModelosPermissoes  where ModelosPermissoes.Modelo = @Codex ";
                            cm.Parameters.Add(new SqlParameter("@Codex", modelo.Codigo));
                            cm.ExecuteNonQuery();

                            for (int i2 = 0; i2 < modelo.Permissoes.Count; i2++)
                            {
                                // "Nenhum" is the editor's value for no rule and is never stored,
                                // so a template with only "Nenhum" ends up with no permission
                                // rows.
                                if (modelo.Permissoes[i2].RegraSeguranca.Equals("Nenhum")) continue;

                                cs = "";
                                cs += " insert into ModelosPermissoes ( ";
                                cs += " Modelo,  ";
                                cs += " RegraSeguranca ";
                                cs += " ) values ( ";
                                cs += " @Modelo, ";
                                cs += " @RegraSeguranca ";
                                cs += " ) ";

                                cm.CommandText = cs;
                                cm.Parameters.Clear();
                                cm.Parameters.Add(new SqlParameter("@Modelo", modelo.Codigo));
                                cm.Parameters.Add(new SqlParameter("@RegraSeguranca", modelo.Permissoes[i2].RegraSeguranca));
                                cm.ExecuteNonQuery();
                                cm.Parameters.Clear();

                            }

                            // Commit comes before the "ALTE" log entry, so as in Incluir a logging
                            // failure raises an error for an update that is already saved.
                            tr.Commit();
                            LoggDAL.Incluir("Modelo", modelo.Codigo, "ALTE", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("ModeloDAL - Falha na alteração de modelo. \n" + ex.Message);
                        }
                    }


                    // Any non-empty erro threw before this point, so the value returned here is
                    // always "".
                    return erro;
                }
            }
        }

        /// <summary>
        /// Only the code is used; the other fields of the Modelum are neither validated nor read.
        /// </summary>
        public static string Excluir(Modelum modelo)
        {
            // Nothing assigns erro after this line, so a successful call always returns "" and
            // every failure is an exception.
            string erro = "";

            if (!ExisteCodigo(modelo.Codigo))
            {
                throw new Exception("ModeloDAL - Modelo código " + modelo.Codigo + " não localizado.");
            }

            using (SqlConnection cx = new SqlConnection(RegraNegocio.Conexao))
            {
                cx.Open();

                using (SqlTransaction tr = cx.BeginTransaction())
                {
                    using (SqlCommand cm = cx.CreateCommand())
                    {
                        cm.Transaction = tr;


                        try
                        {
                            // Child rows are deleted before the Modelos row so that any foreign
                            // keys from the child tables to Modelos do not block the delete.
                            cm.CommandText = " delete from ModelosColunas where Modelo = @Codigo ";
                            cm.Parameters.Clear();
                            cm.Parameters.Add(new SqlParameter("@Codigo", modelo.Codigo));
                            cm.ExecuteNonQuery();

                            cm.CommandText = " delete from ModelosTotalizadores where ModelosTotalizadores.Modelo = @Codigo ";
                            cm.Parameters.Clear();
                            cm.Parameters.Add(new SqlParameter("@Codigo", modelo.Codigo));
                            cm.ExecuteNonQuery();

                            // All three child tables are cleared for the code before the header
                            // row is removed.
                            cm.CommandText = " delete from ModelosPermissoes where Modelo = @Codigo ";
                            cm.Parameters.Clear();
                            cm.Parameters.Add(new SqlParameter("@Codigo", modelo.Codigo));
                            cm.ExecuteNonQuery();


                            // By this point the code was confirmed to exist by ExisteCodigo, but
                            // that check ran outside the transaction.
                            cm.CommandText = " delete from Modelos where Codigo = @Codigo ";
                            cm.Parameters.Clear();
                            cm.Parameters.Add(new SqlParameter("@Codigo", modelo.Codigo));
                            cm.ExecuteNonQuery();


                            // Here the log is written before commit, unlike Incluir and Alterar; a
                            // logging failure therefore rolls back the deletion.
                            LoggDAL.Incluir("Modelo", modelo.Codigo, "EXCL", modelo.Codigo);
                            tr.Commit();
                        }
                        catch (Exception ex)
                        {
                            // The deletions and, because it runs before Commit, the log entry are
                            // rolled back together when anything in the try block throws.
                            throw new Exception("ModeloDAL - Falha na exclusão de modelo. \n" + ex.Message);
                        }

                        return erro;
                    }
                }
            }
        }

        /// <summary>
        /// Every rule runs even after one fails, so the result concatenates all messages; an empty
        /// string means the template is valid. Totalizers are not checked here.
        /// </summary>
        public static string Consistir(Modelum modelo)
        {
            // Each rule returns either "" or one message ending in a line break, so the result has
            // one line per failing field.
            string erro = "";


            // Example: a code "NF-01" and an empty Nome would yield two lines, the code message
            // first, because the rules run in the order listed here.
            erro += ConsistirCodigo(modelo.Codigo);
            erro += ConsistirOrigem(modelo.Origem);
            erro += ConsistirTipo(modelo.Tipo);
            erro += ConsistirNome(modelo.Nome);
            erro += ConsistirDescricao(modelo.Descricao);
            // Layout and Logomarca are dereferenced without a null check, so a Modelum without
            // them throws a NullReferenceException before any rule reports a message.
            erro += ConsistirLayout(modelo.Layout.Codigo);
            // The id is turned into text so that ConsistirLogomarca can apply the numeric text
            // check before it parses the value back.
            erro += ConsistirLogomarca(modelo.Logomarca.Id.ToString());
            erro += ConsistirTitulo(modelo.Titulo);
            erro += ConsistirPrimeiroTexto(modelo.PrimeiroTexto);
            erro += ConsistirSegundoTexto(modelo.SegundoTexto);
            erro += ConsistirTerceiroTexto(modelo.TerceiroTexto);

            return erro;

        }


        /// <summary>
        /// Calls Trim on the code directly, so a null code throws here instead of returning a
        /// message.
        /// </summary>
        public static string ConsistirCodigo(string codigo)
        {
            string erro = "";

            // The code must be 1 to 36 ASCII letters or digits after trimming, for example "NF01"
            // passes and "NF-01" or a 37 character code fails.
            if (!System.Text.RegularExpressions.Regex.IsMatch(codigo.Trim(), "(^[0-9A-Za-z]{1,36}$)"))
            {
                // The message shows the code as passed, untrimmed, so surrounding spaces are
                // visible in the error text.
                erro = "Código inválido. " + codigo + Environment.NewLine;
            }

            return erro;

        }

        /// <summary>
        /// Util.ConsistirFaixa is treated as returning "" when the value is in
        /// Modelum.OrigensValidas; any other result is replaced by this single message.
        /// </summary>
        public static string ConsistirOrigem(string valor)
        {
            string erro = "";

            if (!Util.ConsistirFaixa(valor, Modelum.OrigensValidas).Equals("")) erro = "Origem inválido.  " + valor + Environment.NewLine;

            return erro;
        }

        /// <summary>
        /// Same range check as ConsistirOrigem, against Modelum.TiposValidos.
        /// </summary>
        public static string ConsistirTipo(string valor)
        {
            string erro = "";

            if (!Util.ConsistirFaixa(valor, Modelum.TiposValidos).Equals("")) erro = "Tipo inválido.  " + valor + Environment.NewLine;

            return erro;
        }

        /// <summary>
        /// Nome is limited to 60 and checked with ConsistirAlfa, a different Util check from the
        /// ConsistirAlfaBranco used for Descricao and the three texts.
        /// </summary>
        public static string ConsistirNome(string valor)
        {
            string erro = "";

            if (!Util.ConsistirAlfa(valor, 60).Equals("")) erro = "Nome da modelo inválido.  " + valor + Environment.NewLine;

            return erro;
        }

        /// <summary>
        /// Descricao allows up to 200 through ConsistirAlfaBranco, and only the fixed message is
        /// kept, not the text Util returned.
        /// </summary>
        public static string ConsistirDescricao(string valor)
        {
            string erro = "";

            if (!Util.ConsistirAlfaBranco(valor, 200).Equals("")) erro = "Descrição da modelo inválida.  " + valor + Environment.NewLine;

            return erro;
        }

        public static string ConsistirLayout(string valor)
        {
            string erro = "";

            // The 80000 limit is far above the other fields; Layout holds a layout code, so this
            // only rejects what ConsistirAlfa itself rejects.
            if (Util.ConsistirAlfa(valor, 80000) != "") erro = "Layout emissor inválido.  " + valor + Environment.NewLine;

            return erro;
        }

        /// <summary>
        /// Returns as soon as the numeric check fails, so a non-numeric logo id never reaches
        /// int.Parse or the database.
        /// </summary>
        public static string ConsistirLogomarca(string valor)
        {
            string erro = "";
            // ConsistirNum is checked first and returns early, so int.Parse below only runs on
            // text that already passed the numeric range check of 0 to 9999999.
            if (Util.ConsistirNum(valor, 0, 0m, 9999999) != "") return "Logotipo da modelo inválido.  " + valor + Environment.NewLine;

            int codigo = int.Parse(valor);
            // This opens its own connection per call, so validating a template costs one extra
            // round trip for the logo even when every other field is fine.
            if (!ImagemDAL.Existe(codigo)) erro = "LogoMarca do modelo não existe.  " + valor + Environment.NewLine;

            // The database check runs only for ids that pass the numeric range, so a template with
            // a valid number that has no image still gets this message.
            return erro;
        }

        /// <summary>
        /// The title limit of 180 is checked with ConsistirAlfa, the same check used for Nome.
        /// </summary>
        public static string ConsistirTitulo(string valor)
        {
            string erro = "";

            if (!Util.ConsistirAlfa(valor, 180).Equals("")) erro = "Título de modelo inválido.  " + valor + Environment.NewLine;

            return erro;
        }

        /// <summary>
        /// Each of the three free texts allows up to 8000 through ConsistirAlfaBranco, with its own
        /// message naming which text failed.
        /// </summary>
        public static string ConsistirPrimeiroTexto(string valor)
        {
            string erro = "";

            if (!Util.ConsistirAlfaBranco(valor, 8000).Equals("")) erro = "Primeiro texto inválido.  " + valor + Environment.NewLine;

            return erro;
        }

        public static string ConsistirSegundoTexto(string valor)
        {
            string erro = "";

            if (!Util.ConsistirAlfaBranco(valor, 8000).Equals("")) erro = "Segundo texto inválido.  " + valor + Environment.NewLine;

            return erro;
        }

        public static string ConsistirTerceiroTexto(string valor)
        {
            string erro = "";

            if (!Util.ConsistirAlfaBranco(valor, 8000).Equals("")) erro = "Terceiro texto inválido.  " + valor + Environment.NewLine;

            return erro;
        }

        /// <summary>
        /// Each invalid entry appends its message with no separator, so two bad entries run
        /// together in one line; an empty list returns "".
        /// </summary>
        public static string ConsistirTotalizadores(List<string> listaTotalizadores)
        {
            // Consistir does not call this method, so totalizer names are checked only where a
            // caller runs it separately.
            string erro = "";

            foreach (string word in listaTotalizadores)
            {
                // The match is exact on Modelum.ListaTotalizadores; for example an entry "X" not
                // in that list adds "X não é um totalizador válido". A null list makes the foreach
                // throw.
                if (!Modelum.ListaTotalizadores.Contains(word))
                    erro += (word + " não é um totalizador válido");
            }

            return erro;
        }

        /// <summary>
        /// Lists full templates for one origin and type, reading each layout and logo with extra
        /// queries per row, so cost grows with the number of templates.
        /// </summary>
        public static List<Modelum> ListarPorOrigem(string origem, string tipo, bool exibeEmbranco = false, bool exibeNaoImprimir = false)
        {
            // The list is returned even when empty, but only after the optional leading entries
            // below have been inserted.
            List<Modelum> colecao = new List<Modelum>();

            using (SqlConnection cx = new SqlConnection(RegraNegocio.Conexao))
            {
                cx.Open();

                // One command runs a single query, and each row's layout and logo are read on
                // their own connections inside ModelumLayoutDAL.Ler and ImagemDAL.Ler while this
                // reader is still open.
                SqlCommand cm = cx.CreateCommand();
                cm.Connection = cx;

                try
                {
                    string sql = "";
                    sql += " select  ";
                    sql += " Codigo,  ";
                    sql += " Nome,  ";
                    sql += " Origem,  ";
                    sql += " case";
                    sql += "   when Modelos.Origem = 'NOTA' then 'Notas' ";
                    sql += "   when Modelos.Origem = 'PEDIDO' then 'Pedidos' ";
                    sql += "   when Modelos.Origem = 'CONTA' then 'Financeiro' ";
                    // These display names are singular for ORDEM, FASE and ORCAMENTO, unlike the
                    // plural names in Ler, and LAUDO is only mapped here.
                    sql += "   when Modelos.Origem = 'ORDEM' then 'Ordem' ";
                    sql += "   when Modelos.Origem = 'FASE' then 'Fase' ";
                    sql += "   when Modelos.Origem = 'ORCAMENTO' then 'Orçamento' ";
                    sql += "   when Modelos.Origem = 'LAUDO' then 'Laudo' ";
                    sql += "   else Modelos.Origem ";
                    sql += " end as OrigemNome, ";
                    sql += " Tipo, ";
                    sql += " Layout, ";
                    sql += " LogoMarca, ";
                    sql += " Titulo, ";
                    sql += " PrimeiroTexto, ";
                    sql += " SegundoTexto, ";
                    sql += " TerceiroTexto ";
                    sql += " from Modelos ";
                    // Both filters are required and exact, and rows come back sorted by Codigo.
                    sql += " where Origem = @Origem ";
                    sql += " and Tipo = @Tipo ";
                    sql += " order by Codigo ";

                    cm.CommandText = sql;
                    cm.Parameters.Clear();
                    // The filters are trimmed before they are sent, unlike the code in Ler and
                    // Existe.
                    cm.Parameters.Add(new SqlParameter("@Origem", origem.Trim()));
                    cm.Parameters.Add(new SqlParameter("@Tipo", tipo.Trim()));
                    using (SqlDataReader dr = cm.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // Unlike Ler, no Descricao, columns, totalizers or permissions are
                            // loaded, TemColunas and TemTotalizadores are not set, and Origem
                            // keeps the stored value instead of the layout's origin.
                            Modelum m = new Modelum();

                            m.Codigo = dr["Codigo"]?.ToString().Trim() ?? "";
                            m.Nome = dr["Nome"]?.ToString().Trim() ?? "";
                            m.Origem = dr["Origem"]?.ToString().Trim() ?? "";
                            m.OrigemNome = dr["OrigemNome"]?.ToString().Trim() ?? "";
                            m.Tipo = dr["Tipo"].ToString().Trim();
                            // Same TipoNome rule as in Ler: only "L" gives "Listagem".
                            m.TipoNome = m.Tipo == Modelo.Configuracao.Enums.EnumModelumTipo.L.ToString() ? "Listagem" : "Formulário";

                            m.Titulo = dr["Titulo"]?.ToString().Trim() ?? "";
                            m.PrimeiroTexto = dr["PrimeiroTexto"]?.ToString().Trim() ?? "";
                            m.SegundoTexto = dr["SegundoTexto"]?.ToString().Trim() ?? "";
                            m.TerceiroTexto = dr["TerceiroTexto"]?.ToString().Trim() ?? "";

                            string codigoLayout = dr["Layout"]?.ToString().Trim() ?? "";
                            ModelumLayout layout = new ModelumLayout(codigoLayout);
                            ModelumLayoutDAL.Ler(layout);
                            m.Layout = layout;

                            // A DB null LogoMarca makes Convert.ToInt32 throw, and the catch below
                            // turns that into a failure of the whole list rather than skipping the
                            // row.
                            int logomarca = Convert.ToInt32(dr["LogoMarca"]);
                            Modelo.Configuracao.Imagem image = new Imagem(logomarca);
                            ImagemDAL.Ler(image);
                            m.Logomarca = image;

                            colecao.Add(m);

                        }

                    }
                }
                catch (Exception ex)
                {
                    // The trimmed origin is joined straight onto the inner message with no
                    // separator, for example "NOTA" followed directly by the database text.
                    throw new Exception("ModeloDAL - Falha na coleta de modelos. \n" + origem.Trim() + ex.Message);
                }


                // The "Não Imprimir" entry is inserted first and the blank one after, so when both
                // flags are set the blank entry ends up at index 0 and "Não Imprimir" at index 1.
                if (exibeNaoImprimir) colecao.Insert(0, new Modelum() {  Codigo = "naoimprimir", Nome = "Não Imprimir", Layout = new ModelumLayout("naoimprimir") });
                // The blank entry has an empty code and a layout with an empty code, and it
                // carries no logo.
                if (exibeEmbranco) colecao.Insert(0, new Modelum() { Codigo = "",  Nome = "",  Layout = new ModelumLayout("") });


                return colecao;
            }
        }

        /// <summary>
        /// Lighter version of ListarPorOrigem returning only code and name, with the same optional
        /// leading entries in the same order.
        /// </summary>
        public static List<CodigoNomeModelo> GetTable(string origem, string tipo, bool exibeEmbranco = false, bool exibeNaoImprimir = false)
        {
            // Same query filters and sort as ListarPorOrigem, but without layout or logo lookups,
            // so it costs a single query.
            List<CodigoNomeModelo> colecao = new List<CodigoNomeModelo>();

            using (SqlConnection cx = new SqlConnection(RegraNegocio.Conexao))
            {
                cx.Open();

                SqlCommand cm = cx.CreateCommand();
                cm.Connection = cx;

                try
                {
                    string sql = "";
                    sql += " select  ";
                    sql += " Codigo,  ";
                    sql += " Nome  ";
                    sql += " from Modelos ";
                    sql += " where Origem = @Origem ";
                    sql += " and Tipo = @Tipo ";
                    sql += " order by Codigo ";

                    cm.CommandText = sql;
                    cm.Parameters.Clear();
                    cm.Parameters.Add(new SqlParameter("@Origem", origem.Trim()));
                    cm.Parameters.Add(new SqlParameter("@Tipo", tipo.Trim()));
                    using (SqlDataReader dr = cm.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // Code and name are passed as stored, untrimmed, unlike
                            // ListarPorOrigem, which trims both.
                            CodigoNomeModelo m = new CodigoNomeModelo(dr["Codigo"].ToString(), dr["Nome"].ToString());
                            colecao.Add(m);
                        }

                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ModeloDAL - Falha na coleta de modelos. \n" + origem.Trim() + ex.Message);
                }

                // The same two fixed entries as in ListarPorOrigem are added in the same order, so
                // with both flags the blank one ends up first.
                if (exibeNaoImprimir) colecao.Insert(0, new CodigoNomeModelo("naoimprimir", "Não Imprimir"));
                if (exibeEmbranco) colecao.Insert(0, new CodigoNomeModelo("", ""));


                return colecao;
            }
        }

        /// <summary>
        /// Loads every template's name and code, sorted by code, into a new DataSet through
        /// PesquisaDAL.Pesquisar with a null third argument.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();
            string sql = "";
            sql += " select ";
            sql += " Nome as Nome, ";
            sql += " Codigo as Codigo ";
            sql += " from Modelos ";
            sql += " order by Codigo ";
            PesquisaDAL.Pesquisar(sql, ds, null);
            return ds;
        }

        /// <summary>
        /// Same as GetCombo but with an extra "Não definido" row that has an empty code.
        /// </summary>
        public static DataSet GetComboNenhum()
        {
            DataSet ds = new DataSet();
            string sql = "";
            sql += " select ";
            sql += " Nome as Nome, ";
            sql += " Codigo as Codigo ";
            sql += " from Modelos ";
            sql += " union ";
            sql += " select ";
            sql += " 'Não definido' as Nome, ";
            sql += " '' as Codigo ";
            // Ordering by column 2 (Codigo) puts the "Não definido" row with empty code first;
            // UNION also removes duplicate name and code pairs.
            sql += " order by 2 ";
            PesquisaDAL.Pesquisar(sql, ds, null);
            return ds;
        }

        /// <summary>
        /// Lists only the templates of one origin, shown as name plus code in brackets.
        /// </summary>
        public static DataSet GetCombo(string origem)
        {
            DataSet ds = new DataSet();
            string sql = "";
            sql += " select ";
            // The display name includes the code in brackets, for example "Nota fiscal [NF01]", so
            // templates with the same name can be told apart.
            sql += " (RTRIM(Nome) + ' [' + RTRIM(Codigo) + ']') as Nome, ";
            sql += " Codigo as Codigo ";
            sql += " from Modelos ";
            // Origem is concatenated into the SQL text with single quotes doubled, since
            // PesquisaDAL.Pesquisar is called here with no parameters.
            sql += " where Origem = '" + origem.Trim().Replace("'", "''") + "' ";
            // Column 2 is Codigo, so the list is sorted by code and not by the bracketed display
            // name.
            sql += " order by 2 ";
            PesquisaDAL.Pesquisar(sql, ds, null);
            return ds;
        }

        /// <summary>
        /// The "Não definido" row lies outside the where clause, so it is present for any origin,
        /// even one that has no templates.
        /// </summary>
        public static DataSet GetComboNenhum(string origem)
        {
            DataSet ds = new DataSet();
            string sql = "";
            sql += " select ";
            // RTRIM removes the trailing padding before the code is appended, so "Nota" with code
            // "NF01" shows as "Nota [NF01]".
            sql += " (RTRIM(Nome) + ' [' + RTRIM(Codigo) + ']') as Nome, ";
            sql += " Codigo as Codigo ";
            sql += " from Modelos ";
            sql += " where Origem = '" + origem.Trim().Replace("'", "''") + "' ";
            sql += " union ";
            sql += " select ";
            sql += " 'Não definido' as Nome, ";
            sql += " '' as Codigo ";
            sql += " order by 2 ";
            PesquisaDAL.Pesquisar(sql, ds, null);
            return ds;
        }

        /// <summary>
        /// Returns the columns a source offers; any origin other than the six listed, such as
        /// LAUDO, gets an empty array, and the comparison is case-sensitive.
        /// </summary>
        public static string[] GetColunas(string modelo)
        {
            // Starts as an empty array, so an unknown origin, or a lowercase one such as "nota",
            // returns no columns rather than null.
            string[] colunas = { };

            if (modelo.Equals("NOTA"))
            {
                // The array is handed back by reference, not copied, so a caller that changes an
                // element changes Modelum.ColunasNotas for every later call.
                colunas = Modelum.ColunasNotas;
            }

            if (modelo.Equals("PEDIDO"))
            {
                colunas = Modelum.ColunasPedidos;
            }


            if (modelo.Equals("CONTA"))
            {
                colunas = Modelum.ColunasContas;
            }


            if (modelo.Equals("ORDEM"))
            {
                colunas = Modelum.ColunasOrdens;
            }

            if (modelo.Equals("FASE"))
            {
                colunas = Modelum.ColunasFases;
            }

            if (modelo.Equals("ORCAMENTO"))
            {
                colunas = Modelum.ColunasOrcamentos;
            }


            // The checks are independent if statements, but the values are distinct, so at most
            // one of them matches; a null argument throws at the first Equals.
            return colunas;

        }




    }
}
