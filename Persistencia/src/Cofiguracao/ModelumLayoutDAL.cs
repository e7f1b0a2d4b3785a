/*
 * Stores and reads form and listing layouts in the SQL Server table ModelosLayoutes, keeping the
 * layout body compressed in the database with COMPRESS and reading it back through DECOMPRESS.
 * Writes follow a fixed order: Consistir validates the fields, an Existe check on Codigo decides
 * whether the insert or update may go ahead, then the statement runs inside a transaction and
 * LoggDAL.Incluir records the action. Lookups fill one layout object, return a count-based yes or
 * no, or hand back Codigo/Nome pairs as lists or DataSets. Each method opens its own connection
 * from RegraNegocio.Conexao, so no state is shared between calls. Two file helpers compress and
 * expand files with DeflateStream.
 */
using Modelo;
using Modelo.Configuracao;
using Modelo._Util;
using Persistencia.Cadastro;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

namespace Persistencia.Cofiguracao
{
    public class ModelumLayoutDAL
    {
        /// <summary>
        /// Fills the given layout in place from the row whose Codigo matches layout.Codigo. It
        /// returns "" when the row is found and a not-found message otherwise, and throws only on
        /// database failures, so callers must check the returned string as well as catch
        /// exceptions.
        /// </summary>
        public static string Ler(ModelumLayout layout)
        {
            string erro = "";
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                // Open sits outside the try, so a connection failure reaches the caller as the raw
                // SqlException rather than the wrapped message below.
                conexao.Open();
                SqlCommand cm = conexao.CreateCommand();
                cm.Connection = conexao;
                try
                {
                    string strSelect = "";
                    strSelect += " select top 1  ";
                    strSelect += " Codigo, ";
                    strSelect += " Nome, ";
                    strSelect += " Origem, ";
                    // Turns the stored origin code into a display name, e.g. 'PEDIDO' becomes
                    // 'Pedidos'. Any code not listed here is returned unchanged, so other origins
                    // still show their raw code.
                    strSelect += " case";
                    strSelect += "   when Origem = 'NOTA' then 'Notas' ";
                    strSelect += "   when Origem = 'PEDIDO' then 'Pedidos' ";
                    strSelect += "   when Origem = 'CONTA' then 'Financeiro' ";
                    strSelect += "   when Origem = 'ORDEM' then 'Ordens' ";
                    strSelect += "   when Origem = 'FASE' then 'Fases' ";
                    strSelect += "   when Origem = 'ORCAMENTO' then 'Orçamentos' ";
                    strSelect += "   else Origem ";
                    strSelect += " end as OrigemNome, ";


                    strSelect += " Tipo, ";
                    // Same mapping for the kind: 'F' shows as 'Formulário', 'L' as 'Listagem', and
                    // anything else shows as stored.
                    strSelect += " case";
                    strSelect += "   when Tipo = 'F' then 'Formulário' ";
                    strSelect += "   when Tipo = 'L' then 'Listagem' ";
                    strSelect += "   else Tipo ";
                    strSelect += " end as TipoNome, ";




                    strSelect += " Descricao, ";
                    // DECOMPRESS yields varbinary. Casting it to nvarchar(max) reads the bytes
                    // back as UTF-16, which matches Incluir and Alterar compressing a .NET string
                    // parameter that is sent as nvarchar; a cast to varchar would not give back
                    // the same text.
                    strSelect += " cast(decompress(Conteudo) as nvarchar(max)) as Conteudo ";
                    strSelect += "   from ModelosLayoutes ";
                    strSelect += "  where Codigo = @Codigo ";
                    cm.CommandText = strSelect;
                    cm.Parameters.Clear();
                    cm.Parameters.Add(new SqlParameter("@Codigo", layout.Codigo));

                    // Set to true once a row is read; if it is still false after the loop, no
                    // layout has this Codigo.
                    bool naoAchou = false;
                    using (SqlDataReader rs = cm.ExecuteReader())
                    {
                        // With top 1 and an equality filter, the loop body runs at most once.
                        while (rs.Read())
                        {
                            naoAchou = true;
                            // Codigo is overwritten with the stored, trimmed value. A NULL column
                            // becomes "" because DBNull.ToString returns an empty string, so none
                            // of these properties is left null after a row is read.
                            layout.Codigo = rs["Codigo"].ToString().Trim();
                            layout.Origem = rs["Origem"].ToString().Trim();
                            layout.OrigemNome = rs["OrigemNome"].ToString().Trim();

                            layout.Nome = rs["Nome"].ToString().Trim();
                            layout.Descricao = rs["Descricao"].ToString().Trim();
                            layout.Tipo = rs["Tipo"].ToString().Trim();
                            layout.TipoNome = rs["TipoNome"].ToString().Trim();
                            layout.Conteudo = rs["Conteudo"].ToString().Trim();

                        }
                    }
                    // When nothing matched, the layout's properties are left untouched and only
                    // the message signals the miss.
                    if (naoAchou == false)
                    {
                        erro = "ModelumLayoutDAL - Não existe o layout de formulário. ";
                    }
                }
                catch (Exception err)
                {
                    throw new Exception("ModelumLayoutDAL - Falha na leitura de layout. \n" + err.Message);
                }
                return erro;
            }
        }

        /// <summary>
        /// Returns whether any row has this Codigo, whatever its origin: a zero count gives false
        /// and any other count gives true.
        /// </summary>
        public static bool Existe(string codigo) {

            bool existe = true;
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                using (SqlCommand cm = conexao.CreateCommand())
                {
                    cm.Connection = conexao;
                    try
                    {
                        cm.CommandText = "select count(*) from ModelosLayoutes where Codigo = @Codigo ";
                        cm.Parameters.Clear();
                        cm.Parameters.Add(new SqlParameter("@Codigo", codigo));
                        // COUNT(*) comes back as a boxed int, so the direct cast holds; a bigint
                        // result such as COUNT_BIG would make this cast throw
                        // InvalidCastException.
                        int conta = (int)cm.ExecuteScalar();
                        if (conta == 0)
                        {
                            existe = false;
                        }
                    }
                    catch (Exception err)
                    {
                        throw new Exception("ModelumLayoutDAL - Falha em ver se existe de layout. \n" + err.Message);
                    }
                }
            }
            return existe;
        }
        /// <summary>
        /// Narrower check that is true only when a row matches both the origin and the code, so a
        /// code stored under another origin still gives false.
        /// </summary>
        public static bool Existe(string origem, string codigo)
        {

            bool existe = true;
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                using (SqlCommand cm = conexao.CreateCommand())
                {
                    cm.Connection = conexao;
                    try
                    {
                        cm.CommandText = "select count(*) from ModelosLayoutes where Codigo = @Codigo and Origem = @Origem ";
                        cm.Parameters.Clear();
                        cm.Parameters.Add(new SqlParameter("@Origem", origem));
                        cm.Parameters.Add(new SqlParameter("@Codigo", codigo));
                        int conta = (int)cm.ExecuteScalar();
                        if (conta == 0)
                        {
                            existe = false;
                        }
                    }
                    catch (Exception err)
                    {
                        throw new Exception("ModelumLayoutDAL - Falha em ver se existe de layout da origem. \n" + err.Message);
                    }
                }
            }
            return existe;
        }




        /// <summary>
        /// Same count test as Existe, keyed on Nome; the name is passed exactly as given, without
        /// trimming.
        /// </summary>
        public static bool ExisteNome(string nomeLayout)
        {

            bool existe = true;
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                using (SqlCommand cm = conexao.CreateCommand())
                {
                    cm.Connection = conexao;
                    try
                    {
                        cm.CommandText = "select count(*) from ModelosLayoutes where Nome = @Nome ";
                        cm.Parameters.Clear();
                        cm.Parameters.Add(new SqlParameter("@Nome", nomeLayout));
                        int conta = (int)cm.ExecuteScalar();
                        if (conta == 0)
                        {
                            existe = false;
                        }
                    }
                    catch (Exception err)
                    {
                        throw new Exception("ModelumLayoutDAL - Falha em ver se existe de layout. \n" + err.Message);
                    }
                }
            }
            return existe;
        }


        /// <summary>
        /// Validation errors and an existing Codigo are turned into exceptions before any
        /// connection is opened, so the method either throws or returns "".
        /// </summary>
        public static string Incluir(ModelumLayout layout) {
            string erros = Consistir(layout);
            if (!erros.Equals("")) {
                throw new Exception("ModeloLayoutDAL - Erros detectados.\n" + erros);
            }
            // This existence check runs on its own connection, ahead of the transaction below.
            if (Existe(layout.Codigo)) {
                throw new Exception("ModeloLayoutDAL - Já existe o layout.");
            }
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                using (SqlTransaction tx = conexao.BeginTransaction())
                {
                    using (SqlCommand cm = conexao.CreateCommand())
                    {
                        // The command is bound to the transaction. If ExecuteNonQuery throws, the
                        // transaction is disposed without Commit and the insert is rolled back.
                        cm.Transaction = tx;
                        try
                        {
                            string strInsert = "";
                            strInsert += " insert into ModelosLayoutes ( ";
                            strInsert += " Codigo,  ";
                            strInsert += " Nome, ";
                            strInsert += " Origem, ";
                            strInsert += " Tipo, ";
                            strInsert += " Descricao, ";
                            strInsert += " Conteudo ";
                            strInsert += " ) values ( ";
                            strInsert += " @Codigo,  ";
                            strInsert += " @Nome, ";
                            strInsert += " @Origem, ";
                            strInsert += " @Tipo, ";
                            strInsert += " @Descricao, ";
                            // The body is stored compressed; Ler reverses this with decompress
                            // plus a cast to nvarchar(max).
                            strInsert += " compress(@Conteudo) ";
                            strInsert += ") ";
                            cm.CommandText = strInsert;
                            // Each value is trimmed before storage, so " AB1 " is saved as "AB1".
                            // ConsistirCodigo validated the trimmed code, while the other fields
                            // were validated as given.
                            cm.Parameters.Add(new SqlParameter("@Codigo", layout.Codigo.Trim()));
                            cm.Parameters.Add(new SqlParameter("@Nome", layout.Nome.Trim()));
                            cm.Parameters.Add(new SqlParameter("@Origem", layout.Origem.Trim()));
                            cm.Parameters.Add(new SqlParameter("@Tipo", layout.Tipo.Trim()));
                            cm.Parameters.Add(new SqlParameter("@Descricao", layout.Descricao.Trim()));
                            cm.Parameters.Add(new SqlParameter("@Conteudo", layout.Conteudo.Trim()));
                            cm.ExecuteNonQuery();
                            tx.Commit();

                            // Logging follows Commit, so the inserted row is kept whatever this
                            // call does; an exception from it is still wrapped by the catch below.
                            LoggDAL.Incluir("ModeloLayout", layout.Codigo, "INCL", "");
                        }
                        catch (Exception err)
                        {
                            throw new Exception("ModeloLayoutDAL - Falha na inclusão de layout. \n" + err.Message);
                        }
                    }
                }
                return "";
            }
        }




        /// <summary>
        /// Mirrors Incluir but requires the Codigo to exist already. Codigo itself is never
        /// changed, only the other columns of that row, and the returned erros is "" by this point.
        /// </summary>
        public static string Alterar(ModelumLayout layout) {

            string erros = Consistir(layout);
            if (!erros.Equals(""))
            {
                throw new Exception("ModeloLayoutDAL - Erros detectados.\n" + erros);
            }
            if (!Existe(layout.Codigo))
            {
                throw new Exception("ModeloLayoutDAL - Não existe o modelo.");
            }
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                using (SqlTransaction tx = conexao.BeginTransaction())
                {
                    using (SqlCommand cm = conexao.CreateCommand())
                    {
                        cm.Transaction = tx;
                        try
                        {
                            string strUpdate = "";
                            strUpdate += " update ModelosLayoutes set ";
                            strUpdate += " Nome = @Nome, ";
                            strUpdate += " Origem = @Origem, ";
                            strUpdate += " Tipo = @Tipo, ";
                            strUpdate += " Descricao = @Descricao, ";
                            strUpdate += " Conteudo = compress(@Conteudo) ";
                            strUpdate += " where Codigo = @Codigo ";
                            cm.CommandText = strUpdate;
                            cm.Connection = conexao;
                            cm.Parameters.Add(new SqlParameter("@Codigo", layout.Codigo.Trim()));
                            cm.Parameters.Add(new SqlParameter("@Nome", layout.Nome.Trim()));
                            cm.Parameters.Add(new SqlParameter("@Origem", layout.Origem.Trim()));
                            cm.Parameters.Add(new SqlParameter("@Tipo", layout.Tipo.Trim()));
                            cm.Parameters.Add(new SqlParameter("@Descricao", layout.Descricao.Trim()));
                            cm.Parameters.Add(new SqlParameter("@Conteudo", layout.Conteudo.Trim()));
                            cm.ExecuteNonQuery();
                            tx.Commit();
                            // As in Incluir, the log call runs after Commit, so the update is kept
                            // even if logging throws.
                            LoggDAL.Incluir("ModeloLayout", layout.Codigo, "ALTE", "");
                        }
                        catch (Exception err)
                        {
                            throw new Exception("ModeloLayoutDAL - Falha na alteração de layout. \n" + err.Message);
                        }
                    }
                    return erros;
                }
            }
        }




        /// <summary>
        /// Deletion needs only an existing Codigo: no field validation runs, and the code is used
        /// untrimmed, unlike in Incluir and Alterar. The method returns "" or throws.
        /// </summary>
        public static string Excluir(ModelumLayout layout) {
            string erros = "";
            if (!Existe(layout.Codigo))
            {
                throw new Exception("ModeloLayoutDAL - Não existe o layout.");
            }
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                using (SqlTransaction tx = conexao.BeginTransaction())
                {
                    using (SqlCommand cm = conexao.CreateCommand())
                    {
                        cm.Transaction = tx;
                        try
                        {
                            cm.CommandText = " delete from ModelosLayoutes where Codigo = @Codigo ";
                            cm.Parameters.Clear();
                            cm.Parameters.Add(new SqlParameter("@Codigo", layout.Codigo));
                            cm.ExecuteNonQuery();
                            // Logging comes before Commit here, so an exception from it skips
                            // Commit and the delete is rolled back when the transaction is
                            // disposed. The code is also passed as the last argument, unlike in
                            // the insert and update log calls.
                            LoggDAL.Incluir("ModeloLayout", layout.Codigo, "EXCL", layout.Codigo);
                            tx.Commit();
                        }
                        catch (Exception err)
                        {
                            throw new Exception("ModeloLayoutDAL - Falha na exclusão de layout. \n" + err.Message);
                        }
                    }
                    return erros;
                }
            }
        }


        /// <summary>
        /// Runs all six field checks and joins their messages. Each message ends with a newline, so
        /// a bad code plus a bad name yields two lines, and "" means the layout passed every check.
        /// </summary>
        public static string Consistir(ModelumLayout layout)
        {
            string erros = "";

            erros += ConsistirCodigo(layout.Codigo);
            erros += ConsistirNome(layout.Nome);
            erros += ConsistirOrigem(layout.Origem);
            erros += ConsistirTipo(layout.Tipo);
            erros += ConsistirDescricao(layout.Descricao);
            erros += ConsistirConteudo(layout.Conteudo);

            return erros;
        }


        public static string ConsistirCodigo(string codigo)
        {
            string erros = "";
            // The pattern is anchored and tested on the trimmed code: "AB12" passes, "AB-12" fails
            // on the hyphen, "" fails the minimum of one, and 37 characters fail the maximum of
            // 36. A null code throws at Trim.
            if (!Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Za-z]{1,36}$)"))
            {
                erros = "Código '" + codigo + "' inválido. Letras e números. Até 36 caracterers. " + Environment.NewLine;
            }
            return erros;
        }
        public static string ConsistirOrigem(string x)
        {
            string erros = "";
            // A non-empty result from Util.ConsistirFaixa counts as a failure; its text is
            // discarded and replaced by a message listing every entry of Modelum.OrigensValidas.
            if (!Modelo._Util.Util.ConsistirFaixa(x, Modelum.OrigensValidas).Equals(""))
                erros = $"Origem '{x}' inválido. Valores válidos: {string.Join(", ", Modelum.OrigensValidas)}.{Environment.NewLine}";
            return erros;
        }
        public static string ConsistirTipo(string x)
        {
            string erros = "";
            // Same test against Modelum.TiposValidos; unlike the origin message, the rejected
            // value is not quoted.
            if (!Modelo._Util.Util.ConsistirFaixa(x, Modelum.TiposValidos).Equals(""))
                erros = $"Tipo {x} inválido. Valores válidos: {string.Join(", ", Modelum.TiposValidos)}.{Environment.NewLine}";
            return erros;
        }
        public static string ConsistirNome(string x)
        {
            string erros = "";
            // Util.ConsistirAlfa is given a limit of 60, and any non-empty result counts as
            // invalid.
            if (!Util.ConsistirAlfa(x, 60).Equals(""))
                erros = "Nome do modelo '" + x +  "' inválido. Letras e números. Até 60 caracteres." + Environment.NewLine;
            return erros;
        }
        public static string ConsistirDescricao(string x)
        {
            string erros = "";
            // The description goes through ConsistirAlfaBranco with a limit of 200, while the name
            // and the content use ConsistirAlfa.
            if (!Util.ConsistirAlfaBranco(x, 200).Equals(""))
                erros = "Descrição do modelo inválida. Letras e números. Até 200 caracteres." + Environment.NewLine;
            return erros;
        }
        public static string ConsistirConteudo(string x)
        {
            string erros = "";
            // The 80000 limit applies to the text before compression, since Incluir and Alterar
            // compress it only when writing.
            if (!Util.ConsistirAlfa(x, 80000).Equals(""))
                erros = "Conteúdo inválido. Até 80.000 caracteres." + Environment.NewLine;
            return erros;
        }


        /// <summary>
        /// Writes the source file to the target as a raw Deflate stream, in the format Descompactar
        /// reads back.
        /// </summary>
        public static void Compactar(string arqOrigem, string arqCompactado)
        {
            
            try
            {
                using (System.IO.FileStream fdOrigem = System.IO.File.OpenRead(arqOrigem))
                {
                    using (System.IO.FileStream fdCompactado = System.IO.File.Create(arqCompactado))
                    {
                        // The Deflate stream is the innermost using, so it is disposed first and
                        // flushes its final compressed block into the file before the file stream
                        // closes; with the nesting reversed, the output would be cut short.
                        using (System.IO.Compression.DeflateStream fdCompress = new System.IO.Compression.DeflateStream(fdCompactado,
                        System.IO.Compression.CompressionMode.Compress))
                        {
                            // Copies in 8192-byte chunks. The last pass reads 0 bytes and writes
                            // nothing before the loop ends, so an empty source still yields a
                            // complete, empty Deflate stream.
                            byte[] buffer = new byte[8192];
                            int anBytes = 0;
                            do
                            {
                                anBytes = fdOrigem.Read(buffer, 0, 8192);
                                fdCompress.Write(buffer, 0, anBytes);
                            } while (anBytes != 0);
                        }
                    }
                }
            } catch
            {

            }
        }
        /// <summary>
        /// Reverses Compactar; the input must be a raw Deflate stream such as Compactar writes.
        /// </summary>
        public static void Descompactar(string arqCompactado, string arqDestino)
        {
            try
            { 
                using (System.IO.FileStream fdCompactado = System.IO.File.OpenRead(arqCompactado))
                {
                    using (System.IO.FileStream fdDestino = System.IO.File.Create(arqDestino))
                    {
                        using (System.IO.Compression.DeflateStream fdDescompressor = new System.IO.Compression.DeflateStream(fdCompactado, System.IO.Compression.CompressionMode.Decompress))
                        {
                            // Copies one byte at a time; ReadByte returns -1 at the end of the
                            // stream, which ends the loop.
                            int anByte = fdDescompressor.ReadByte();
                            while (!(anByte == -1))
                            {
                                fdDestino.WriteByte((byte)anByte);
                                anByte = fdDescompressor.ReadByte();
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns every layout as Codigo/Nome pairs ordered by Codigo, without trimming the values
        /// as Ler does; an empty table yields an empty list.
        /// </summary>
        public static List<CodigoNomeModelo> GetLista()
        {
            // Unlike in Ler, the try here also covers Open, so connection failures are wrapped
            // too.
            try
            { 
                List<CodigoNomeModelo> lista = new List<CodigoNomeModelo>();
                using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    conexao.Open();
                    SqlCommand cm = conexao.CreateCommand();
                    cm.Connection = conexao;
                    string strSelect = "";
                    strSelect += " select ";
                    strSelect += " Nome as Nome, ";
                    strSelect += " Codigo as Codigo ";
                    strSelect += " from ModelosLayoutes ";
                    strSelect += " order by Codigo ";
                    cm.CommandText = strSelect;
                    cm.Parameters.Clear();
                    using (SqlDataReader rs = cm.ExecuteReader())
                    {
                        while (rs.Read())
                        {
                            lista.Add(new CodigoNomeModelo(rs["Codigo"].ToString(), rs["Nome"].ToString()));
                        }
                    }
                }
                return lista;
            }
            catch (Exception err)
            {
                throw new Exception("ModelumLayoutDAL - Falha na leitura da lista de modelos GetLista. \n" + err.Message);
            }
        }

        /// <summary>
        /// Same list, filtered by origin and kind. The filters are trimmed and upper-cased, so "
        /// nota " matches 'NOTA'; a null filter becomes "" and, under the equality test, matches
        /// only rows holding an empty value.
        /// </summary>
        public static List<CodigoNomeModelo> GetLista(string origem, string tipo)
        {
            try
            {
                List<CodigoNomeModelo> lista = new List<CodigoNomeModelo>();
                using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    conexao.Open();
                    SqlCommand cm = conexao.CreateCommand();
                    cm.Connection = conexao;

                    string strSelect = "";
                    strSelect += " select ";
                    strSelect += " Nome as Nome, ";
                    strSelect += " Codigo as Codigo ";
                    strSelect += " from ModelosLayoutes ";
                    strSelect += " where Origem = @Origem ";
                    strSelect += "   and Tipo   = @Tipo ";
                    strSelect += " order by Codigo ";

                    cm.CommandText = strSelect;
                    cm.Parameters.Clear();
                    // The null-conditional Trim plus ?? "" keep a null argument from throwing
                    // here.
                    cm.Parameters.Add(new SqlParameter("@Origem", origem?.Trim().ToUpper() ?? ""));
                    cm.Parameters.Add(new SqlParameter("@Tipo", tipo?.Trim().ToUpper() ?? ""));

                    using (SqlDataReader rs = cm.ExecuteReader())
                    {
                        while (rs.Read())
                        {
                            lista.Add(new CodigoNomeModelo(rs["Codigo"].ToString(), rs["Nome"].ToString()));
                        }
                    }
                }
                return lista;
            }
            catch (Exception err)
            {
                throw new Exception("ModelumLayoutDAL - Falha na leitura da lista de modelos GetLista. \n" + err.Message);
            }
        }
        /// <summary>
        /// Same query as GetLista, returned as a DataSet; its contents come from
        /// PesquisaDAL.Pesquisar, which receives the SQL, the DataSet and null.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();
            string strSql = "";
            strSql += " select ";
            strSql += " Nome as Nome, ";
            strSql += " Codigo as Codigo ";
            strSql += " from ModelosLayoutes ";
            strSql += " order by Codigo ";
            PesquisaDAL.Pesquisar(strSql, ds, null);
            return ds;
        }
        public static DataSet GetCombo(string origem, string tipo)
        {
            DataSet ds = new DataSet();
            string strSql = "";
            strSql += " select ";
            strSql += " Nome as Nome, ";
            strSql += " Codigo as Codigo ";
            strSql += " from ModelosLayoutes ";

            // Each single quote is doubled so the literal stays closed, e.g. D'X becomes 'D''X'.
            // Unlike in GetLista, a null origin or kind throws at Trim.
            strSql += " where Origem = '" + origem.Trim().ToUpper().Replace("'", "''") + "' ";
            strSql += "   and Tipo   = '" + tipo.Trim().ToUpper().Replace("'", "''") + "' ";

            strSql += " order by Codigo ";
            PesquisaDAL.Pesquisar(strSql, ds, null);
            return ds;
        }
    }
}
