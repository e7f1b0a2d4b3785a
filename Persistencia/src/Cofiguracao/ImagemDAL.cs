/*
 * Stores and reads image records in the SQL Server table Imagens and turns image files into Base64
 * text and back. Image content travels as a string: the write methods compress it with the
 * server's compress() and the read queries expand it with decompress(). Every database method
 * opens its own connection from RegraNegocio.Conexao, except the Existe overload that borrows a
 * caller's command. Writes run in a transaction and are then recorded through Cadastro.LoggDAL.
 * The Consistir methods check a record before a write, returning messages rather than throwing.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;
using Modelo;
using Modelo.Cadastro;
using Modelo._Util;
using Modelo.Configuracao;

namespace Persistencia.Cofiguracao
{
    /// <summary>
    /// Holds only static methods, so callers use it without an instance; every failure in the
    /// database methods is rethrown as a plain Exception whose message starts with "ImagemDAL - ".
    /// </summary>
    public class ImagemDAL : Base.PersistenciaBase<Imagem>
    {
        /// <summary>
        /// Reads the whole file into memory and returns its bytes as Base64 text. A null or empty
        /// path throws before any file access. Any I/O error is rethrown with only its message text
        /// kept.
        /// </summary>
        public static string ConverteImagemParaBase64(string caminhoArquivo)
        {
            if (string.IsNullOrEmpty(caminhoArquivo))
                throw new Exception($"ImagemDAL - Falha na conversao da imagem em BASE64.{Environment.NewLine}Parametro caminhoArquivo nulo ou em branco.");
            try
            {
                byte[] ImageArray = System.IO.File.ReadAllBytes(caminhoArquivo);
                string ImageString = Convert.ToBase64String(ImageArray);
                return ImageString;
            }
            catch (Exception ex)
            {
                throw new Exception($"ImagemDAL - Falha na conversao da imagem em BASE64.{Environment.NewLine}{ex.Message}");
            }
        }

        /// <summary>
        /// Decodes Base64 text into bytes and loads them as a System.Drawing image. Empty input,
        /// text that is not valid Base64 and bytes that are not a readable image all end in the
        /// same wrapped exception.
        /// </summary>
        public static System.Drawing.Image ConverteBase64ParaImagem(string imagemBase64)
        {
            if (string.IsNullOrEmpty(imagemBase64))
                throw new Exception($"ImagemDAL - Falha na conversao da imagem BASE64 em imagem.{Environment.NewLine}Parametro imagemBase64 nulo ou em branco.");
            try
            {
                byte[] imageBytes = Convert.FromBase64String(imagemBase64);
                // The MemoryStream is left open because GDI+ requires the stream to stay open for
                // as long as the Image is used.
                System.Drawing.Image image = System.Drawing.Image.FromStream(new System.IO.MemoryStream(imageBytes));
                return image;
            }
            catch (Exception ex)
            {
                throw new Exception($"ImagemDAL - Falha na conversao da imagem BASE64 em imagem.{Environment.NewLine}{ex.Message}");
            }
        }

        /// <summary>
        /// Loads one image by key and throws instead of returning a message. An id whose 64-bit
        /// conversion gives 0 is rejected at once, without a query.
        /// </summary>
        public static Imagem Ler(object idImagem)
        {
            if (Util.ConverteParaInteiro64(idImagem) == 0)
            {
                throw new Exception("Não é possível ler uma imagem com ID 0 (zero).");
            }
            Imagem imagem = new Imagem(idImagem);

            // The string overload fills the same instance in place. A non-empty result means no
            // row matched, and it becomes the exception text here.
            string msgErro = Ler(imagem);
            if (!Util.StringVaziaNulaEmBranco(msgErro))
            {
                throw new Exception(msgErro);
            }
            return imagem;
        }

        /// <summary>
        /// Fills Nome, Origem, Descricao and Conteudo of the given instance from the row with its
        /// Id. Returns an empty string when the row exists and a message when it does not.
        /// Connection or SQL failures throw instead.
        /// </summary>
        public static string Ler(Imagem imagem)
        {
            string msg = "";
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    conexao.Open();
                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        command.Connection = conexao;

                        // Conteudo is stored compressed. It is cast back to nvarchar because
                        // compress() received a .NET string parameter, which is sent as nvarchar.
                        // Casting to varchar would therefore not reproduce the original text.
                        string sql = @" select top 1  
     Id, 
     Origem,
     Nome, 
     Descricao, 
     cast(decompress(Conteudo) as nvarchar(max)) as Conteudo 
 from Imagens 
where Id = @Id ";
                        command.CommandText = sql;
                        command.Parameters.Clear();

                        command.Parameters.Add(new SqlParameter("@Id", imagem.Id));

                        using (SqlDataReader dr = command.ExecuteReader())
                        {
                            bool encontrou = false;
                            // With top 1 the loop runs at most once; the flag only separates "no
                            // row" from "row found".
                            while (dr.Read())
                            {
                                encontrou = true;
                                imagem.Nome = dr["Nome"].ToString();
                                imagem.Origem = dr["Origem"].ToString();
                                imagem.Descricao = dr["Descricao"].ToString();
                                imagem.Conteudo = dr["Conteudo"].ToString();

                            }
                            if (!encontrou)
                            {
                                msg += "ImagemDAL - Não existe o Imagem. ";
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ImagemDAL - Falha na leitura de Imagem. \n" + ex.Message);
                }
                return msg;
            }
        }

        /// <summary>
        /// Returns true when a row with this Id exists, by counting matches. The id is sent as
        /// given, so its runtime type decides the SQL parameter type. A call with an int literal
        /// binds to the int overload below, not this one.
        /// </summary>
        public static bool Existe(object id)
        {
            bool retorno = true;
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    conexao.Open();
                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        command.Connection = conexao;
                        command.CommandText = "select count(*) from Imagens where Id = @Id ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Id", id));

                        // count(*) comes back as a SQL int, so the direct cast to int holds; any
                        // count above zero leaves the result true.
                        int nr = (int)command.ExecuteScalar();

                        if (nr == 0)
                        {
                            retorno = false;
                        }
                    }
                }
                catch (Exception ex)
                {

                    throw new Exception("ImagemDAL - Falha em ver se existe de Imagem.\n" + ex.Message);
                }
            }
            return retorno;
        }

        /// <summary>
        /// Same check as the object overload, with the parameter typed as int; chosen by overload
        /// resolution whenever the caller passes an int.
        /// </summary>
        public static bool Existe(int id)
        {
            bool retorno = true;
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    conexao.Open();
                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        command.Connection = conexao;
                        command.CommandText = "select count(*) from Imagens where Id = @Id ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Id", id));

                        int nr = (int)command.ExecuteScalar();

                        if (nr == 0)
                        {
                            retorno = false;
                        }
                    }
                }
                catch (Exception ex)
                {

                    throw new Exception("ImagemDAL - Falha em ver se existe de Imagem.\n" + ex.Message);
                }
            }
            return retorno;
        }

        /// <summary>
        /// Checks for a row with both this Id and this Origem. The origem argument is upper-cased
        /// and trimmed before comparing; a null origem fails inside the try and comes out as the
        /// wrapped exception.
        /// </summary>
        public static bool Existe(string origem, int id)
        {
            bool retorno = true;
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    conexao.Open();
                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        command.Connection = conexao;
                        command.CommandText = "select count(*) from Imagens where Id = @Id and Origem = @Origem";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Id", id));
                        // Incluir and Alterar store Origem trimmed but not upper-cased. This match
                        // therefore depends on stored values already being upper case, or on the
                        // column's collation ignoring case.
                        command.Parameters.Add(new SqlParameter("@Origem", origem.ToUpper().Trim()));

                        int nr = (int)command.ExecuteScalar();

                        if (nr == 0)
                        {
                            retorno = false;
                        }
                    }
                }
                catch (Exception ex)
                {

                    throw new Exception("ImagemDAL - Falha em ver se existe de imagem com origem.\n" + ex.Message);
                }
            }
            return retorno;
        }

        /// <summary>
        /// Runs the existence check on a command the caller supplies, so it joins that command's
        /// open connection and transaction. The caller's CommandText and parameters are
        /// overwritten. The caller must set them again before reusing the command.
        /// </summary>
        public static bool Existe(int id, SqlCommand command)
        {
            bool retorno = true;
            try
            {

                command.CommandText = "select count(*) from Imagens where Id = @Id ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Id", id));

                int nr = (int)command.ExecuteScalar();

                if (nr == 0)
                {
                    retorno = false;
                }
            }
            catch (Exception ex)
            {

                throw new Exception("ImagemDAL - Falha em ver se existe de Imagem.\n" + ex.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Inserts a new row from the given instance and writes the generated key back into it
        /// through DefineId. Origem, Nome, Descricao and Conteudo must all be non-null. Trim on a
        /// null value throws and is reported as an insert failure.
        /// </summary>
        public static string Incluir(Imagem imagem)
        {
            string msg = "";

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    conexao.Open();
                    using (SqlTransaction transaction = conexao.BeginTransaction())
                    {
                        using (SqlCommand command = conexao.CreateCommand())
                        {
                            command.Transaction = transaction;
                            // output INSERTED.Id returns the identity value from the same
                            // statement, so ExecuteScalar gives the new key without a second
                            // query.
                            string sql = @"insert into Imagens ( 
   Origem,
   Nome, 
   Descricao, 
   Conteudo 
) output INSERTED.Id Values  ( 
   @Origem,
   @Nome, 
   @Descricao, 
   compress(@Conteudo) 
) ";
                            command.CommandText = sql;

                            command.Parameters.Add(new SqlParameter("@Origem", imagem.Origem.Trim()));
                            command.Parameters.Add(new SqlParameter("@Nome", imagem.Nome.Trim()));
                            command.Parameters.Add(new SqlParameter("@Descricao", imagem.Descricao.Trim()));
                            // Conteudo is trimmed before compression, so whitespace-only content
                            // ends up stored as an empty string.
                            command.Parameters.Add(new SqlParameter("@Conteudo", imagem.Conteudo.Trim()));

                            int idGerado = Convert.ToInt32(command.ExecuteScalar());

                            imagem.DefineId(idGerado);

                            // The log entry is written after the commit. If logging fails, the row
                            // stays inserted but the caller still receives the "Falha na inclusão"
                            // exception.
                            transaction.Commit();

                            Cadastro.LoggDAL.Incluir("Imagem", imagem.Id.ToString(), "INCL", "");
                        }

                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ImagemDAL - Falha na inclusão.\n" + ex.Message);
                }
            }
            return "";
        }

        /// <summary>
        /// Rewrites every column of the row matching imagem.Id. The affected row count is not
        /// checked, so an Id with no row completes without error and still writes an ALTE log
        /// entry.
        /// </summary>
        public static string Alterar(Imagem imagem)
        {
            string msg = "";

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    conexao.Open();
                    using (SqlTransaction transaction = conexao.BeginTransaction())
                    {
                        using (SqlCommand command = conexao.CreateCommand())
                        {
                            command.Transaction = transaction;

                            string sql = @"update Imagens set 
 Origem = @Origem,
 Nome = @Nome, 
 Descricao = @Descricao, 
 Conteudo = compress(@Conteudo) 
where Id = @Id ";
                            command.CommandText = sql;
                            command.Connection = conexao;

                            command.Parameters.Add(new SqlParameter("@Origem", imagem.Origem.Trim()));
                            command.Parameters.Add(new SqlParameter("@Nome", imagem.Nome.Trim()));
                            command.Parameters.Add(new SqlParameter("@Descricao", imagem.Descricao.Trim()));
                            command.Parameters.Add(new SqlParameter("@Conteudo", imagem.Conteudo.Trim()));
                            command.Parameters.Add(new SqlParameter("@Id", imagem.Id));

                            command.ExecuteNonQuery();

                            // As in Incluir, the commit comes before the log call, so a logging
                            // error does not undo the update.
                            transaction.Commit();

                            Cadastro.LoggDAL.Incluir("Imagem", imagem.Id.ToString(), "ALTE", "");
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ImagemDAL - Falha na alteração.\n" + ex.Message);
                }
            }
            return msg;
        }

        /// <summary>
        /// The cast to object selects the Imagem constructor that takes an object id, the same one
        /// Ler uses.
        /// </summary>
        public static string Excluir(int idImagem)
        {
            Imagem imagem = new Imagem((object)idImagem);

            return Excluir(imagem);
        }

        /// <summary>
        /// Deletes an image and first detaches it from the tables that point to it. Id 1 is the
        /// placeholder image ("Sem Imagem"). It is refused with a message before any connection is
        /// opened.
        /// </summary>
        public static string Excluir(Imagem imagem)
        {
            if (imagem.Id == 1)
                return "A imagem 'Sem Imagem' não pode ser removida.";

            string msg = "";

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    conexao.Open();
                    using (SqlTransaction transaction = conexao.BeginTransaction())
                    {
                        using (SqlCommand command = conexao.CreateCommand())
                        {
                            command.Transaction = transaction;

                            // The order in this batch matters. Product links are removed first,
                            // and Modelos and Filiais logos that use this image fall back to image
                            // 1. Only then is the Imagens row deleted, so none of these tables is
                            // left pointing at a removed Id.
                            string sql = @"delete from ProdutosImagens where Imagem = @Id;
update Modelos set Logomarca = 1 where Logomarca = @Id;
update Filiais set Logomarca = 1 where Logomarca = @Id;
delete from Imagens where Id = @Id;";

                            command.CommandText = sql;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Id", imagem.Id.ToString()));

                            command.ExecuteNonQuery();

                            // Here the log call runs before the commit. If it throws, the
                            // transaction is disposed uncommitted and the whole batch, delete
                            // included, is rolled back.
                            Cadastro.LoggDAL.Incluir("Imagem", imagem.Id.ToString(), "EXCL", imagem.Id.ToString());

                            transaction.Commit();
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ImagemDAL - Falha na exclusão.\n" + ex.Message);
                }
            }

            return msg;
        }

        /// <summary>
        /// Runs every field check and concatenates their messages. An empty result means the record
        /// is valid. Each failing field adds its own line, so several errors can be reported
        /// together.
        /// </summary>
        public static string Consistir(Imagem imagem)
        {
            string msg = "";

            msg += ConsistirId(imagem.Id.ToString());
            msg += ConsistirOrigem(imagem.Origem);
            msg += ConsistirNome(imagem.Nome);
            msg += ConsistirDescricao(imagem.Descricao);
            msg += ConsistirConteudo(imagem.Conteudo);

            return msg;
        }

        /// <summary>
        /// Any non-empty result from Util.ConsistirNum marks the id as invalid; the rejected value
        /// is echoed in the message.
        /// </summary>
        public static string ConsistirId(string sId)
        {
            string msg = "";
            if ((Util.ConsistirNum(sId, 0, 0, 999999) != ""))
                msg = "Idf inválido.  " + sId + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Origem is valid only if Util.ConsistirFaixa accepts it against Imagem.OrigensValidas.
        /// </summary>
        public static string ConsistirOrigem(string sOrigem)
        {
            string msg = "";
            if ((Util.ConsistirFaixa(sOrigem, Imagem.OrigensValidas) != ""))
                msg = "Origem inválida.  " + sOrigem + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Nome is checked by Util.ConsistirAlfa with 60 as its second argument; a non-empty result
        /// means invalid.
        /// </summary>
        public static string ConsistirNome(string sNome)
        {
            string msg = "";
            if ((Util.ConsistirAlfa(sNome, 60) != ""))
                msg = "Nome inválido.  " + sNome + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Descricao uses Util.ConsistirAlfaBranco with 200 as its second argument, a different
        /// helper from the one used for Nome.
        /// </summary>
        public static string ConsistirDescricao(string sDescricao)
        {
            string msg = "";
            if ((Util.ConsistirAlfaBranco(sDescricao, 200) != ""))
                msg = "Descrição inválida.  " + sDescricao + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Only null or empty content is rejected. Whitespace-only content passes here, but Incluir
        /// and Alterar trim it to an empty string before storing.
        /// </summary>
        public static string ConsistirConteudo(string sConteudo)
        {
            string msg = "";
            if ((string.IsNullOrEmpty(sConteudo)))
                msg = "Conteúdo inválido.  " + sConteudo + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Appends every image, in Id order, to the caller's list and returns an empty string. Each
        /// appended item gets a position index counting from 0 within this call. The list is not
        /// cleared first, so with two items already present the first new item still gets index 0.
        /// Origem is not selected here.
        /// </summary>
        public static string LerGaleria(List<Imagem> listaRetorno)
        {
            string msg = "";

            try
            {
                using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
                {
                    SqlCommand command = conexao.CreateCommand();
                    command.Connection = conexao;

                    string sql = "";
                    sql += @" select ";
                    sql += @" Id, ";
                    sql += @" Nome, ";
                    sql += @" Descricao, ";
                    sql += @" cast(decompress(Conteudo) as nvarchar(max)) as Conteudo ";
                    sql += @"   from Imagens ";
                    sql += " order by Id ";

                    command.CommandText = sql;
                    command.Parameters.Clear();

                    // The connection is opened only after the command is built; nothing before
                    // ExecuteReader needs it open.
                    conexao.Open();

                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        int index = 0;

                        while (dr.Read())
                        {
                            listaRetorno.Add(
                                new Imagem(
                                    Util.ConverteParaInteiro(dr["Id"]),
                                    Util.ConverteParaString(dr["Nome"]),
                                    Util.ConverteParaString(dr["Descricao"]),
                                    Util.ConverteParaString(dr["Conteudo"]),
                                    index));

                            index++;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception("ImagemDAL - Falha na leitura de lista de imagens.\n" + ex.Message);
            }
            return msg;
        }

        /// <summary>
        /// Appends the images linked to one product through ProdutosImagens, numbering them 0, 1,
        /// 2... in the order the server returns them. There is no order by, so that order is not
        /// fixed by the query. A product with no links leaves the list unchanged.
        /// </summary>
        public static string LerGaleriaProduto(List<Imagem> listaRetorno, string codigoProduto)
        {
            string msg = "";

            try
            {
                using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
                {
                    SqlCommand command = conexao.CreateCommand();
                    command.Connection = conexao;
                    string sql = $@"select 
    Imagens.Id,
    Imagens.Nome,
    Imagens.Descricao,
    cast(decompress(Imagens.Conteudo) as nvarchar(max)) as Conteudo
from Imagens
inner join ProdutosImagens on ProdutosImagens.Imagem = Imagens.Id
    and ProdutosImagens.Produto = @codigoProduto";
                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@codigoProduto", codigoProduto));

                    conexao.Open();
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        int index = 0;

                        while (dr.Read())
                        {
                            listaRetorno.Add(
                                new Imagem(
                                    Util.ConverteParaInteiro(dr["Id"]),
                                    Util.ConverteParaString(dr["Nome"]),
                                    Util.ConverteParaString(dr["Descricao"]),
                                    Util.ConverteParaString(dr["Conteudo"]),
                                    index));
                            index++;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception("ImagemDAL - Falha na leitura de lista de imagens do produto " + codigoProduto + ".\n" + ex.Message);
            }
            return msg;
        }

        /// <summary>
        /// Same pattern as LerGaleriaProduto, but links come from MVImagens and idMV is matched
        /// against its SeqNota column. The id is passed as object, so its runtime type sets the
        /// parameter type.
        /// </summary>
        public static string LerGaleriaMV(List<Imagem> listaRetorno, object idMV)
        {
            string msg = "";

            try
            {
                using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
                {
                    SqlCommand command = conexao.CreateCommand();
                    command.Connection = conexao;
                    string sql = $@"select 
    Imagens.Id,
    Imagens.Nome,
    Imagens.Descricao,
    cast(decompress(Imagens.Conteudo) as nvarchar(max)) as Conteudo
from Imagens
inner join MVImagens on MVImagens.Imagem = Imagens.Id
	and MVImagens.SeqNota = @idMV";
                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@idMV", idMV));

                    conexao.Open();
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        int index = 0;

                        while (dr.Read())
                        {
                            listaRetorno.Add(
                                new Imagem(
                                    Util.ConverteParaInteiro(dr["Id"]),
                                    Util.ConverteParaString(dr["Nome"]),
                                    Util.ConverteParaString(dr["Descricao"]),
                                    Util.ConverteParaString(dr["Conteudo"]),
                                    index));
                            index++;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception($"ImagemDAL - Falha na leitura de lista de imagens da MV {idMV}.\n" + ex.Message);
            }
            return msg;
        }

        /// <summary>
        /// Same pattern for orders: images linked through PedidosImagens whose Pedido equals
        /// idPedido, appended to the caller's list with indexes from 0.
        /// </summary>
        public static string LerGaleriaPedido(List<Imagem> listaRetorno, object idPedido)
        {
            string msg = "";

            try
            {
                using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
                {
                    SqlCommand command = conexao.CreateCommand();
                    command.Connection = conexao;
                    string sql = $@"select 
    Imagens.Id,
    Imagens.Nome,
    Imagens.Descricao,
    cast(decompress(Imagens.Conteudo) as nvarchar(max)) as Conteudo
from Imagens
inner join PedidosImagens on PedidosImagens.Imagem = Imagens.Id
	and PedidosImagens.Pedido = @idPedido";
                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@idPedido", idPedido));

                    conexao.Open();
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        int index = 0;

                        while (dr.Read())
                        {
                            listaRetorno.Add(
                                new Imagem(
                                    Util.ConverteParaInteiro(dr["Id"]),
                                    Util.ConverteParaString(dr["Nome"]),
                                    Util.ConverteParaString(dr["Descricao"]),
                                    Util.ConverteParaString(dr["Conteudo"]),
                                    index));
                            index++;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception($"ImagemDAL - Falha na leitura de lista de imagens do pedido {idPedido}.\n" + ex.Message);
            }
            return msg;
        }

        /// <summary>
        /// Same pattern for CliforImagens, matching its Clifor column to codigoClifor. The value is
        /// also put into the exception text if the read fails.
        /// </summary>
        public static string LerGaleriaClifor(List<Imagem> listaRetorno, object codigoClifor)
        {
            string msg = "";

            try
            {
                using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
                {
                    SqlCommand command = conexao.CreateCommand();
                    command.Connection = conexao;
                    string sql = $@"select 
    Imagens.Id,
    Imagens.Nome,
    Imagens.Descricao,
    cast(decompress(Imagens.Conteudo) as nvarchar(max)) as Conteudo
from Imagens
inner join CliforImagens on CliforImagens.Imagem = Imagens.Id
	and CliforImagens.Clifor = @codigoClifor";
                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@codigoClifor", codigoClifor));

                    conexao.Open();
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        int index = 0;

                        while (dr.Read())
                        {
                            listaRetorno.Add(
                                new Imagem(
                                    Util.ConverteParaInteiro(dr["Id"]),
                                    Util.ConverteParaString(dr["Nome"]),
                                    Util.ConverteParaString(dr["Descricao"]),
                                    Util.ConverteParaString(dr["Conteudo"]),
                                    index));
                            index++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception($"ImagemDAL - Falha na leitura de lista de imagens do Clifor {codigoClifor}.\n" + ex.Message);
            }
            return msg;
        }

        /// <summary>
        /// Returns a new list of Id and Nome pairs for every image, sorted by name, with both
        /// values converted to strings. Database failures throw rather than returning a partial
        /// list.
        /// </summary>
        public static List<CodigoNomeModelo> GetList()
        {
            List<CodigoNomeModelo> listaRetorno = new List<CodigoNomeModelo>();

            try
            {
                using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
                {
                    conexao.Open();
                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        command.Connection = conexao;

                        string sql = @"";
                        sql += @" select ";
                        sql += @"  Nome as Nome, ";
                        sql += @"  Id as Id ";
                        sql += @" from Imagens ";
                        sql += @" order by Nome ";
                        command.CommandText = sql;

                        command.Parameters.Clear();

                        using (SqlDataReader dr = command.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                listaRetorno.Add(new CodigoNomeModelo(dr["Id"].ToString(), dr["Nome"]?.ToString()));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ImagemDAL - Falha na leitura da lista de Imagens - GetLista. \n" + ex.Message);
            }
            return listaRetorno;
        }

        /// <summary>
        /// Builds the same Nome and Id query as GetList and lets Cadastro.PesquisaDAL.Pesquisar
        /// fill a new DataSet with it. The third argument is passed as null. The filled DataSet is
        /// returned to the caller.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();

            string sql = "";
            sql += @" select ";
            sql += @" Nome as Nome, ";
            sql += @" Id as Id ";
            sql += @" from Imagens ";
            sql += @" order by Nome ";

            Cadastro.PesquisaDAL.Pesquisar(sql, ds, null);

            return ds;
        }

    }
}
