/*
 * Manages the links between a clifor and its images in the CliforImagens table, joining Imagens to
 * return each image's name, description and content as text. The read and existence methods come
 * in pairs: one opens its own connection and hands off to the overload that takes a SqlCommand, so
 * a caller can run the same query on a connection or transaction it already holds. Editar replaces
 * a clifor's whole image set: it validates the clifor and every image, reads what is stored,
 * deletes and inserts the difference inside one transaction, and logs once after the commit. The
 * Consistir methods report invalid input as returned messages rather than exceptions.
 */
using System;
using System.Collections.Generic;
using FiscalBr.EFDFiscal;
using Microsoft.Data.SqlClient;

using Modelo.Configuracao;
using Modelo.Cadastro;
using Persistencia.Cofiguracao;

namespace Persistencia.Cadastro
{
    public class CliforImagemDAL
    {

        /// <summary>
        /// Ler uma imagem de Clifor do Banco de Dados
        /// </summary>
        /// <param name="imagem">Modelo.Cadastro.CliforImagem</param>
        public static string Ler(CliforImagem imagem)
        {
            string retorno = "";
            using (SqlConnection c = new SqlConnection(RegraNegocio.Conexao))
            {
                c.Open();
                using (SqlCommand command = c.CreateCommand())
                {
                    command.Connection = c;
                    // The command is already bound to the open connection; the overload fills
                    // imagem in place and returns its message.
                    retorno = Ler(imagem, command);
                }
            }
            return retorno;
        }


        /// <summary>
        /// Ler uma imagem de Clifor do Banco de Dados usando Transação
        /// </summary>
        /// <param name="cliforImagem">Modelo.Cadastro.CliforImagem</param>
        public static string Ler(CliforImagem cliforImagem, SqlCommand command)
        {
            String retorno = "";
            String SqlText = "";
            try
            {
                SqlText += "select top 1   \r\n";
                SqlText += "   CliforImagens.Clifor,   \r\n";
                SqlText += "   CliforImagens.Imagem,\r\n";

                SqlText += "   Imagens.Nome,\r\n";
                SqlText += "   Imagens.Descricao,\r\n";
                // Conteudo is stored compressed, so SQL Server's DECOMPRESS expands it and the
                // cast to nvarchar(max) turns the bytes into Unicode text.
                SqlText += "   cast(decompress(Imagens.Conteudo) as nvarchar(max)) as Conteudo \r\n";
                SqlText += " from CliforImagens\r\n";
                SqlText += "     inner join Imagens   \r\n";
                // Because this is an inner join, a link row whose image is missing from Imagens is
                // not returned.
                SqlText += "        on Imagens.Id = CliforImagens.Imagem\r\n";
                SqlText += "where CliforImagens.Clifor = @Clifor\r\n";
                SqlText += "  and CliforImagens.Imagem = @Imagem";

                command.CommandText = SqlText;
                // Parameters are cleared because a command supplied by the caller may still carry
                // parameters from an earlier use.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Clifor", cliforImagem.IdClifor));
                // cliforImagem.Imagem must be set, since its Id is part of the search key.
                command.Parameters.Add(new SqlParameter("@Imagem", cliforImagem.Imagem.Id));

                Boolean tudo_ok = false;
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            // Both keys read back overwrite the values used for the search, and
                            // the three texts are trimmed before they are stored.
                            tudo_ok = true;

                            cliforImagem.IdClifor = reader["Clifor"].ToString();
                            // The Imagem column is read as text and parsed back to an int.
                            cliforImagem.Imagem.Id = Int32.Parse(reader["Imagem"].ToString());

                            cliforImagem.Imagem.Nome =      reader["Nome"].ToString().Trim();
                            cliforImagem.Imagem.Descricao = reader["Descricao"].ToString().Trim();
                            cliforImagem.Imagem.Conteudo =  reader["Conteudo"].ToString().Trim();
                        }
                    }
                    else
                    {
                        retorno = "CliforImagemDAL - Erro ao executar a leitura de imagem de clifor.. " + cliforImagem.Imagem.Id.ToString();
                    }

                }

                // No row means the link or its image is absent, and this is returned as a message,
                // not thrown.
                if (!tudo_ok)
                {
                    retorno = "CliforImagemDAL - Não existe a imagem. " + cliforImagem.Imagem.Id.ToString();
                }
            }
            catch (Exception e)
            {
                throw new Exception("CliforImagemDAL - Falha na leitura de imagem de clifor. \n" + e.Message);
            }

            return retorno;
        }



        /// <summary>
        /// Consulta a existência da imagem de Clifor logado
        /// </summary>
        public static Boolean Existe(int id, string clifor)
        {
            Boolean retorno = false;
            using (SqlConnection c = new SqlConnection(RegraNegocio.Conexao))
            {
                c.Open();
                using (SqlCommand command = c.CreateCommand())
                {
                    command.Connection = c;
                    // Opens its own connection only for this one count; use the three-argument
                    // overload to stay inside an existing connection or transaction.
                    retorno = Existe(id, clifor, command);
                }
            }
            return retorno;
        }


        /// <summary>
        /// Consulta a existência da imagem de Clifor logado
        /// </summary>
        public static Boolean Existe( int id, string clifor, SqlCommand command)
        {
            // Starts as true and becomes false only when the count comes back as zero.
            Boolean retorno = true;
            try
            {
                command.CommandText = "select count(*) from CliforImagens where Clifor = @Clifor and Imagem = @Imagem ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Imagem", id));
                command.Parameters.Add(new SqlParameter("@Clifor", clifor));

                // Convert.ToInt32 accepts the boxed count from ExecuteScalar without needing its
                // exact type.
                int x = Convert.ToInt32(command.ExecuteScalar());
                if (x == 0)
                {
                    retorno = false;
                }
            }
            catch (Exception e)
            {
                throw new Exception("CliforImagemDAL - Falha em ver se existe imagem de clifor. \n" + e.Message);
            }
            return retorno;
        }



        /// <summary>
        /// Get Imagens de um Clifor
        /// </summary>
        public static List<CliforImagem> GetImagens( string idClifor)
        {
            // Errors from the inner overload are wrapped a second time, so the final message
            // carries both prefixes.
            try
            {
                List<CliforImagem> imagens = new List<CliforImagem>();

                using (SqlConnection c = new SqlConnection(RegraNegocio.Conexao))
                {
                    c.Open();
                    using (SqlCommand command = c.CreateCommand())
                    {
                        command.Connection = c;
                        imagens = GetImagens( idClifor, command);
                    }
                }
                return imagens;
            }
            catch (Exception e)
            {
                throw new Exception("CliforImagensDAL - Falha leitura isolada de coleção de imagens de uma clifor.\n" + e.Message +"\n");
            }
        }


        /// <summary>
        /// Get Imagens de um Clifor
        /// </summary>
        public static List<CliforImagem> GetImagens(string idClifor, SqlCommand command)
        {
            try
            {
                // Returns an empty list when the clifor has no linked images.
                List<CliforImagem> imagens = new List<CliforImagem>();

                String SqlText = "";
                SqlText += "select   \r\n";
                SqlText += "      CliforImagens.Clifor,   \r\n";
                SqlText += "      CliforImagens.Imagem,\r\n";
                SqlText += "      Imagens.Nome,\r\n";
                SqlText += "      Imagens.Descricao,\r\n";
                SqlText += "      cast(decompress(Imagens.Conteudo) as nvarchar(max)) as Conteudo \r\n";
                SqlText += " from CliforImagens\r\n";
                SqlText += "      inner join Imagens   \r\n";
                SqlText += "       on Imagens.Id = CliforImagens.Imagem\r\n";
                // Unlike Ler, this query sets no order and the texts are not trimmed.
                SqlText += "where CliforImagens.Clifor = @Clifor";

                command.CommandText = SqlText;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Clifor", idClifor));

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        CliforImagem imagem = new CliforImagem();
                        imagem.IdClifor = reader["Clifor"].ToString();
                        imagem.Imagem.Id = Int32.Parse(reader["Imagem"].ToString());

                        imagem.Imagem.Nome = reader["Nome"].ToString();
                        imagem.Imagem.Descricao = reader["Descricao"].ToString();
                        imagem.Imagem.Conteudo = reader["Conteudo"].ToString();

                        imagens.Add(imagem);
                    }
                }
                return imagens;
            }
            catch (Exception e)
            {
                throw new Exception("CliforImagensDAL - Falha leitura de coleção de imagens de uma clifor.\n" + e.Message + "\n");
            }
        }



        /// <summary>
        /// Editar a collecão
        /// </summary>
        public static String Editar(string idClifor, List<CliforImagem> imagens)
        {
            // All checks run before the transaction opens, each on its own connection: the clifor
            // must exist and every image in the new list must exist in Imagens, otherwise nothing
            // is changed.
            if (CliforDAL.Existe(idClifor) == false)
            {
                throw new Exception("CliforImagemDAL - Clifor não existe");
            }

            foreach (CliforImagem imagem in imagens)
            {
                if (ImagemDAL.Existe(imagem.Imagem.Id) == false)
                {
                    throw new Exception("CliforImagemDAL - Imagem não existe - " + imagem.Imagem.Id.ToString());
                }
            }


            try
            {
                using (SqlConnection c = new SqlConnection(RegraNegocio.Conexao))
                {
                    c.Open();
                    using (SqlTransaction tran = c.BeginTransaction())
                    {

                        using (SqlCommand command = c.CreateCommand())
                        {
                            // The stored set is read through the overload that opens its own
                            // connection, so this read runs on a separate connection, outside
                            // tran.
                            List<CliforImagem> imagens_do_banco = GetImagens(idClifor);
                            // Every statement below runs in tran, so the deletes and inserts
                            // commit or roll back together.
                            command.Transaction = tran;

                            Boolean existe = false;

                            // para cada imagem do banco ...
                            foreach (CliforImagem item_banco in imagens_do_banco)
                            {
                                // First pass: each stored image whose Id is absent from the new
                                // list is deleted. For example, stored {1, 2, 3} and new {2, 4}
                                // delete 1 and 3 and leave 2 untouched. An empty imagens list
                                // deletes every stored link.
                                existe = false;
                                // para cada imagem da tela ...
                                foreach (CliforImagem item_tela in imagens)
                                {
                                    // ver se imagem do banco está na tela ...
                                    if (item_banco.Imagem.Id == item_tela.Imagem.Id )
                                    {
                                        existe = true;
                                        break;
                                    }
                                }

                                if (!existe)
                                {
                                    try
                                    {
                                        command.CommandText = " delete from CliforImagens where Clifor = @Clifor and Imagem = @Imagem ";
                                        command.Parameters.Clear();
                                        command.Parameters.Add(new SqlParameter("@Imagem", item_banco.Imagem.Id));
                                        // The clifor key comes from the stored row, which was read
                                        // by idClifor, so it matches idClifor.
                                        command.Parameters.Add(new SqlParameter("@Clifor", item_banco.IdClifor));
                                        command.ExecuteNonQuery();

                                    }
                                    catch (Exception e)
                                    {
                                        throw new Exception("CliforImagemDAL - Falha na exclusão de imagem de clifor. \n" + e.Message);
                                    }
                                }
                            }


                            // para cada imagem da tela ...
                            foreach (CliforImagem item_tela in imagens)
                            {
                                // Second pass: each new image whose Id is not among the stored
                                // ones is inserted, so in the example above only 4 is added. The
                                // comparison is made only against the stored list, so an Id that
                                // is not stored yet but appears twice in imagens is inserted once
                                // per occurrence.
                                existe = false;
                                // para cada imagem do banco ...
                                foreach (CliforImagem item_banco in imagens_do_banco)
                                {
                                    // ver se imagem do banco está na tela ...
                                    if (item_banco.Imagem.Id == item_tela.Imagem.Id)
                                    {
                                        existe = true;
                                        break;
                                    }
                                }

                                if (!existe)
                                {
                                    try
                                    {
                                        String strSQL = "";
                                        strSQL += "insert into CliforImagens ( \r\n";
                                        strSQL += "   Clifor, \r\n";
                                        strSQL += "   Imagem \r\n";
                                        strSQL += ") values ( \r\n";
                                        strSQL += "   @Clifor, \r\n";
                                        strSQL += "   @Imagem \r\n";
                                        strSQL += ") ";

                                        command.CommandText = strSQL;
                                        command.Parameters.Clear();
                                        command.Parameters.Add(new SqlParameter("@Imagem", item_tela.Imagem.Id));
                                        command.Parameters.Add(new SqlParameter("@Clifor", idClifor));
                                        command.ExecuteNonQuery();
                                    }
                                    catch (Exception e)
                                    {

                                        throw new Exception("CliforImagemDAL - Falha na inclusão de imagem de clifor. \n" + e.Message);
                                    }
                                }
                            }
                        }

                        // The commit comes after both passes. An exception before it leaves tran
                        // uncommitted, and disposing tran rolls the changes back.
                        tran.Commit();
                        // Writes one log entry for the whole collection, always with action INCL,
                        // even when rows were only deleted, and only after the commit.
                        LoggDAL.Incluir("CliforImagem", idClifor.ToString(), "INCL", "Coleção");

                    }
                }

            }
            catch (Exception e)
            {
                // Failures from the inner blocks arrive here already wrapped, so their message
                // carries two prefixes.
                throw new Exception("CliforImagemDAL - Falha na edição de coleção de imagens de clifor. \n" + e.Message);
            }

            // Success returns an empty string, since every failure throws.
            return "";
        }




        /// <summary>
        /// Consistir 
        /// </summary>
        public static String Consistir( CliforImagem cliforImagem)
        {
            String retorno = "";
            try
            {
                // Both checks query the database; the image check runs first and the two messages
                // are appended in that order.
                retorno += ConsistirImagem(cliforImagem.Imagem.Id.ToString());
                // IdClifor must not be null, because ToString is called on it.
                retorno += ConsistirClifor(cliforImagem.IdClifor.ToString());

                return retorno;
            }
            catch (Exception e)
            {
                throw new Exception("CliforImagemDAL - Falha na consistência de imagem de clifor. \n" + e.Message);
            }

        }



        /// <summary>
        /// Consistir o código
        /// </summary>
        public static String ConsistirImagem(String x)
        {
            // consistência de Id da imagem
            String valor = Modelo._Util.Util.ConsistirNum( x, 0);
            // Any non-empty result from ConsistirNum, called with 0, marks the Id invalid and
            // skips the existence check below.
            if (valor != "")
            {
                return "Id de imagem inválido. " + x + Environment.NewLine;
            }
            else if (ImagemDAL.Existe(Int32.Parse(x)) == false)
            {
                return "Imagem não existe. " + x + Environment.NewLine;
            }
            // valor is empty here, so a valid Id of an existing image yields an empty string.
            return valor;

        }


        /// <summary>
        /// Consistir clifor
        /// </summary>
        /// <param name="x">clifor</param>
        public static String ConsistirClifor(String x)
        {
            // Only existence is checked, through CliforDAL; the format of x is not examined.
            if (CliforDAL.Existe(x) == false)
            {
                return "Clifor não existe. " + x + Environment.NewLine;
            }
            return "";
        }
    }
}
