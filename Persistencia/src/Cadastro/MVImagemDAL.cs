/*
 * Reads, checks and replaces the links between notes and images stored in MVImagens, joined to
 * Imagens for each image's name, description and content. Each database operation comes in two
 * forms: one opens its own connection and passes its command to an overload that takes a
 * SqlCommand, and that overload sets its own text and clears old parameters first. Editar checks
 * the note and every image, reads the current links, then in one transaction deletes links missing
 * from the new list and inserts links not yet stored. The Consistir methods return message text,
 * and an empty string means no problem was found.
 */
using Modelo.Cadastro;
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;

namespace Persistencia.Cadastro;

public class MVImagemDAL
{

    /// <summary>
    /// Opens a connection just for this read and passes its command to the overload below. The
    /// connection and command are disposed when the method returns. The result comes from that
    /// overload: an empty string when the row is found, otherwise a message.
    /// </summary>
    public static string Ler(MVImagem imagem)
    {
        string retorno = "";
        using var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao);
        conn.Open();
        using var command = conn.CreateCommand();
        command.Connection = conn;
        retorno = Ler(imagem, command);
        return retorno;
    }

    /// <summary>
    /// Fills mvImagem in place from the row that matches its IdNota and Imagem.Id. Returns an empty
    /// string on success, or a message naming the image id when no row matched. Any database or
    /// parse error is rethrown as a new Exception that keeps only the original message.
    /// </summary>
    public static string Ler(MVImagem mvImagem, SqlCommand command)
    {
        string retorno = "";
        string sql = "";
        try
        {
            // SQL Server's DECOMPRESS expands the stored content, and the cast turns the resulting
            // bytes into text so ToString can read it below.
            sql += """
select top 1   
   MVImagens.SeqNota,   
   MVImagens.Imagem,
   Imagens.Nome,
   Imagens.Descricao,
   cast(decompress(Imagens.Conteudo) as nvarchar(max)) as Conteudo 
 from MVImagens
     inner join Imagens   
        on Imagens.Id = MVImagens.Imagem
where MVImagens.SeqNota = @Nota
  and MVImagens.Imagem = @Imagem
""";
            command.CommandText = sql;
            // Clearing is needed because the command may have been used for another statement, and
            // leftover parameters would stay attached.
            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@Nota", mvImagem.IdNota));
            command.Parameters.Add(new SqlParameter("@Imagem", mvImagem.Imagem.Id));
            bool existeImagem = false;
            using (var reader = command.ExecuteReader())
            {
                if (reader != null)
                {
                    // Because of top 1 this loop runs at most once. The flag set inside it is the
                    // only thing that separates "found" from "no row".
                    while (reader.Read())
                    {
                        existeImagem = true;
                        mvImagem.IdNota = int.Parse(reader["SeqNota"].ToString());
                        mvImagem.Imagem.Id = int.Parse(reader["Imagem"].ToString());
                        mvImagem.Imagem.Nome = reader["Nome"].ToString().Trim();
                        mvImagem.Imagem.Descricao = reader["Descricao"].ToString().Trim();
                        // The values are trimmed here but not in GetImagens, so the two reads can
                        // return slightly different strings for the same row.
                        mvImagem.Imagem.Conteudo = reader["Conteudo"].ToString().Trim();
                    }
                }
                else
                {
                    retorno = "MVImagemDAL - Erro ao executar a leitura de imagem de nota.. " + mvImagem.Imagem.Id.ToString();
                }
            }
            // This overwrites any earlier message, so a read that finds no row always ends with
            // the "Não existe" text.
            if (!existeImagem)
            {
                retorno = "MVImagemDAL - Não existe a imagem. " + mvImagem.Imagem.Id.ToString();
            }
        }
        catch (Exception ex)
        {
            throw new Exception("MVImagemDAL - Falha na leitura de imagem de nota. \n" + ex.Message);
        }
        return retorno;
    }

    public static bool Existe (int id, int nota)
    {
        bool retorno = false;
        using var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao);
        conn.Open();
        using var command = conn.CreateCommand();
        command.Connection = conn;
        retorno = Existe(id, nota, command);
        return retorno;
    }

    /// <summary>
    /// Returns true when at least one MVImagens row links image id to note nota. The result starts
    /// as true and becomes false only when the count is zero.
    /// </summary>
    public static bool Existe(int id, int nota, SqlCommand command)
    {
        bool retorno = true;
        try
        {
            command.CommandText = "select count(*) from MVImagens where SeqNota = @Nota and Imagem = @Imagem ";
            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@Imagem", id));
            command.Parameters.Add(new SqlParameter("@Nota", nota));
            // ExecuteScalar returns the count as an object, and Convert.ToInt32 turns it into the
            // number tested below.
            int qteReg = System.Convert.ToInt32(command.ExecuteScalar());
            if (qteReg == 0)
            {
                retorno = false;
            }
        }
        catch (Exception ex)
        {
            throw new Exception("MVImagemDAL - Falha em ver se existe imagem de nota. \n" + ex.Message);
        }
        return retorno;
    }

    /// <summary>
    /// Runs the same query as the overload below on a connection of its own. Errors are wrapped at
    /// both levels, so a failed read carries two message prefixes.
    /// </summary>
    public static List<MVImagem> GetImagens(int idNota)
    {
        try
        {
            var retorno = new List<MVImagem>();
            using var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao);
            conn.Open();
            using var command = conn.CreateCommand();
            command.Connection = conn;
            retorno = GetImagens(idNota, command);
            return retorno;
        }
        catch (Exception ex)
        {
            throw new Exception("MVImagensDAL - Falha leitura isolada de coleção de imagens de uma nota.\n" + ex.Message + "\n");
        }
    }       

    /// <summary>
    /// Builds one new MVImagem for each linked row of the note. A note with no images gives an
    /// empty list, not null. The values are copied without trimming.
    /// </summary>
    public static List<MVImagem> GetImagens(int idNota, SqlCommand command)
    {
        try
        {
            var colImagens = new List<MVImagem>();
            string sql = """
select   
      MVImagens.SeqNota,   
      MVImagens.Imagem,
      Imagens.Nome,
      Imagens.Descricao,
      cast(decompress(Imagens.Conteudo) as nvarchar(max)) as Conteudo 
 from MVImagens
      inner join Imagens   
       on Imagens.Id = MVImagens.Imagem
where MVImagens.SeqNota = @Nota
""";
            command.CommandText = sql; 
            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@Nota", idNota));
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    MVImagem mvImagem = new MVImagem();
                    mvImagem.IdNota = int.Parse(reader["SeqNota"].ToString());
                    mvImagem.Imagem.Id = int.Parse(reader["Imagem"].ToString());
                    mvImagem.Imagem.Nome = reader["Nome"].ToString();
                    mvImagem.Imagem.Descricao = reader["Descricao"].ToString();
                    mvImagem.Imagem.Conteudo = reader["Conteudo"].ToString();
                    colImagens.Add(mvImagem);                }
            }
            return colImagens;
        }
        catch (Exception ex)
        {
            throw new Exception("MVImagensDAL - Falha leitura de coleção de imagens de uma nota.\n" + ex.Message + "\n");
        }
    }

    /// <summary>
    /// Makes the stored image set for idNota match the ids in imagens. Example: stored {1, 2, 3}
    /// and new {2, 4} deletes 1 and 3, inserts 4 and leaves 2 untouched. Returns an empty string
    /// when done; any failure throws.
    /// </summary>
    public static string Editar(int idNota, List<MVImagem> imagens)
    {
        // These checks run before any connection is opened here, so a missing note or image stops
        // the edit with nothing changed.
        if (!MVDAL.Existe(idNota))
        {
            throw new Exception("MVImagemDAL - Nota não existe");
        }
        //Verifico se todas as imagens da coleção existem.
        foreach (var imagem in imagens)
        {
            if (!Cofiguracao.ImagemDAL.Existe(imagem.Imagem.Id))
            {
                throw new Exception("MVImagemDAL - Imagem não existe - " + imagem.Imagem.Id.ToString());
            }
        }
        try
        {
            using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();
                using (var tran = conn.BeginTransaction())
                {
                    using (var command = conn.CreateCommand())
                    {
                        // The current set is read through its own connection, outside the
                        // transaction below. It is the baseline for both loops.
                        List<MVImagem> imagensCol = GetImagens(idNota);
                        // Every delete and insert runs on this command, so they commit or roll
                        // back together. If an exception leaves the using block before Commit, the
                        // transaction is disposed without being committed.
                        command.Transaction = tran;
                        bool achouImagem = false;
                        //primeiro excluo os que existe na coleção, mas não estão na nova coleção.
                        foreach (var imagemCol in imagensCol)
                        {
                            achouImagem = false;
                            // Items are matched only by Imagem.Id, so other fields of the new
                            // items play no part in the comparison.
                            foreach (var imagemNova in imagens)
                            {
                                if (imagemCol.Imagem.Id == imagemNova.Imagem.Id)
                                {
                                    achouImagem = true;
                                    break;
                                }
                            }
                            if (!achouImagem)
                            {
                                try
                                {
                                    command.CommandText = " delete from MVImagens where SeqNota = @Nota and Imagem = @Imagem ";
                                    command.Parameters.Clear();
                                    command.Parameters.Add(new SqlParameter("@Imagem", imagemCol.Imagem.Id));
                                    // The note id comes from the stored row. It equals idNota
                                    // because GetImagens filtered on that value.
                                    command.Parameters.Add(new SqlParameter("@Nota", imagemCol.IdNota));
                                    command.ExecuteNonQuery();
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("MVImagemDAL - Falha na exclusão de imagem de nota. \n" + ex.Message);
                                }
                            }
                        }
                        //depois inserção os que existe na nova coleção, mas não estão na coleção
                        foreach (var imagemNova in imagens)
                        {
                            // imagensCol is not updated inside this loop, so an id listed twice in
                            // imagens and not yet stored is inserted once for each occurrence.
                            achouImagem = false;
                            foreach (var imagemCol in imagensCol)
                            {
                                if (imagemCol.Imagem.Id == imagemNova.Imagem.Id)
                                {
                                    achouImagem = true;
                                    break;
                                }
                            }
                            if (!achouImagem)
                            {
                                try
                                {
                                    string sql = """
insert into MVImagens ( 
   SeqNota, 
   Imagem 
) values ( 
   @Nota, 
   @Imagem 
) 
""";
                                    command.CommandText = sql;
                                    command.Parameters.Clear();
                                    command.Parameters.Add(new SqlParameter("@Imagem", imagemNova.Imagem.Id));
                                    // The insert uses the validated idNota, so items need not
                                    // carry the target invoice id.
                                    command.Parameters.Add(new SqlParameter("@Nota", idNota));
                                    command.ExecuteNonQuery();
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("MVImagemDAL - Falha na inclusão de imagem de nota. \n" + ex.Message);
                                }
                            }
                        }

                    }
                    // Commit runs only after both loops have finished. The log entry is written
                    // only after the commit succeeds.
                    tran.Commit();
                    LoggDAL.Incluir(nameof(MVImagem), idNota.ToString(), "INCL", "Coleção");
                }
            }
        }
        catch (Exception ex)
        {
            throw new Exception("MVImagemDAL - Falha na edição de coleção de imagens de nota. \n" + ex.Message);
        }
        return "";
    }

    /// <summary>
    /// Joins the image check and the note check. An empty result means both ids passed the numeric
    /// check and were found.
    /// </summary>
    public static string Consistir(MVImagem mvImagem)
    {
        string retorno = "";
        try
        {
            retorno += ConsistirImagem(mvImagem.Imagem.Id.ToString());
            retorno += ConsistirNota(mvImagem.IdNota.ToString());
            return retorno;
        }
        catch (Exception ex)
        {
            throw new Exception("MVImagemDAL - Falha na consistência de imagem de nota. \n" + ex.Message);
        }
    }

    /// <summary>
    /// If ConsistirNum returns anything other than an empty string, the invalid-id message is
    /// returned and the lookup is skipped. int.Parse therefore only runs on text that check
    /// accepted.
    /// </summary>
    public static string ConsistirImagem (string x)
    {
        string retorno = Modelo._Util.Util.ConsistirNum(x, 0);
        if (retorno != "")
        {
            return "Id de imagem inválido. " + x + Environment.NewLine;
        }
        else if (!Cofiguracao.ImagemDAL.Existe(int.Parse(x)))
        {
            return "Imagem não existe. " + x + Environment.NewLine;
        }
        return retorno;
    }

    /// <summary>
    /// Uses the same two-step check as ConsistirImagem, with the note looked up through
    /// MVDAL.Existe.
    /// </summary>
    public static string ConsistirNota(string x)
    {
        string retorno = Modelo._Util.Util.ConsistirNum(x, 0);
        if (retorno != "")
        {
            return "Id de nota inválido. " + x + Environment.NewLine;
        }
        else if (!MVDAL.Existe(int.Parse(x)))
        {
            return "Nota não existe. " + x + Environment.NewLine;
        }
        return retorno;
    }

}
