/*
 * Maintains the CanaisMarcas rows that tie a channel's own brand Id to an internal product brand.
 * Ler fills an object in place, Existe counts by the composite key Canal plus Id, and GetTable
 * lists a channel's brands. Incluir and Alterar share one path: Consistir validates the fields
 * against other tables, then the key's presence is checked, then the row is written and an entry
 * is logged through LoggDAL.Incluir. Validation problems come back as returned text, while
 * database failures are thrown as a new Exception with a class prefix.
 */
using Modelo._Util;
using Modelo.Comercial;
using Persistencia.Cadastro;
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;

namespace Persistencia.CanalComercial
{
    /// <summary>
    /// Data access for the mapping between a channel's own brands and internal product brands
    /// (table CanaisMarcas, keyed by Canal and Id).
    /// </summary>
    public class CanalMarcaDAL
    {
        /// <summary>
        /// Fills marca in place from the row matching IdCanal and Id and returns "" on success, or a
        /// message when no row exists.
        /// </summary>
        public static string Ler(CanalMarca marca)
        {
            // Remains "" when the row is found; any other value is the not-found message.
            string mmsg = "";
            using (SqlConnection sConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                sConexao.Open();
                SqlCommand sCommand = sConexao.CreateCommand();
                try
                {
                    // The left join lets a brand whose MarcaInterna has no ProdutosMarcas row
                    // still load, with NomeMarcaInterna taken from a null column.
                    sCommand.CommandText = " select top 1 " + Environment.NewLine +
                    "      CanaisMarcas.Canal as Canal," + Environment.NewLine +
                    "      CanaisMarcas.Id as Id, " + Environment.NewLine +
                    "      CanaisMarcas.Nome as Nome," + Environment.NewLine +
                    "      CanaisMarcas.MarcaInterna as MarcaInterna," + Environment.NewLine +
                    "      ProdutosMarcas.Nome as NomeMarcaInterna" + Environment.NewLine +
                    " from CanaisMarcas " + Environment.NewLine +
                    " left join ProdutosMarcas on ProdutosMarcas.Codigo = CanaisMarcas.MarcaInterna" + Environment.NewLine +
                    "where Canal = @Canal" + Environment.NewLine +
                    "  and Id = @Id ";
                    // Canal and Id are passed exactly as held in the object, without the null or
                    // trim handling GetTable applies.
                    sCommand.Parameters.Add(new SqlParameter("@Canal", marca.IdCanal));
                    sCommand.Parameters.Add(new SqlParameter("@Id", marca.Id));
                    bool ok = false;
                    using (var reader = sCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            ok = true;
                            marca.IdCanal = Util.ConverteParaString(reader["Canal"]);
                            marca.Id = Util.ConverteParaString(reader["Id"]);
                            marca.Nome = Util.ConverteParaString(reader["Nome"]);
                            marca.MarcaInterna = Util.ConverteParaString(reader["MarcaInterna"]);
                            marca.NomeMarcaInterna = Util.ConverteParaString(reader["NomeMarcaInterna"]);
                        }
                    }
                    // Reached with ok false only when the query returned no row, leaving the
                    // object's fields as the caller set them.
                    if (!ok)
                        mmsg = "Não existe a marca de canal";
                }
                catch (SqlException objError)
                {
                    // Only SqlException is rewrapped here; any other exception from reading or
                    // converting propagates as thrown.
                    throw (new Exception("CanalMarcaDAL - Falha na leitura de marca de canal. \n" + objError.Message));
                }
                return mmsg;
            }
        }

        /// <summary>
        /// True when a row exists for this exact channel and Id pair; the same Id under another
        /// channel does not count.
        /// </summary>
        public static bool Existe(string canal, string id)
        {
            using (SqlConnection sConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                sConexao.Open();
                SqlCommand sCommand = sConexao.CreateCommand();
                try
                {
                    sCommand.CommandText = "select count(*) from CanaisMarcas where Canal = @Canal and Id = @Id ";
                    sCommand.Parameters.Add(new SqlParameter("@Canal", canal));
                    sCommand.Parameters.Add(new SqlParameter("@Id", id));
                    return Convert.ToInt32(sCommand.ExecuteScalar()) > 0;
                }
                catch (Exception objError)
                {
                    throw (new Exception("CanalMarcaDAL - Falha na existência de marca de canal. \n" + objError.Message));
                }
            }
        }

        /// <summary>
        /// Inserts the brand after checking its fields; returns "" on success, otherwise the
        /// problems found.
        /// </summary>
        public static string Incluir(CanalMarca marca)
        {
            // All validation problems are collected before returning, so a bad channel plus a bad
            // name come back as two lines in one message.
            string mmsg = Consistir(marca);
            if (mmsg != "")
                return mmsg;
            // A duplicate key is reported as returned text, not an exception, before any write is
            // attempted.
            if (Existe(marca.IdCanal, marca.Id))
                return "Já existe a marca " + marca.Id + ".";

            using (SqlConnection sConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            using (SqlCommand command = sConexao.CreateCommand())
            {
                try
                {
                    // Opening inside the try means connection failures are also rewrapped with the
                    // inclusion prefix.
                    sConexao.Open();
                    command.CommandText = " insert into CanaisMarcas ( Canal, Id, Nome, MarcaInterna ) values ( @Canal, @Id, @Nome, @MarcaInterna ) ";
                    command.Parameters.Add(new SqlParameter("@Canal", marca.IdCanal));
                    command.Parameters.Add(new SqlParameter("@Id", marca.Id));
                    command.Parameters.Add(new SqlParameter("@Nome", marca.Nome));
                    command.Parameters.Add(new SqlParameter("@MarcaInterna", marca.MarcaInterna));
                    command.ExecuteNonQuery();
                    // The log records the name "CanalMarca", the brand Id and "INCL"; it runs
                    // after the insert in the same try, so a logging failure is reported as an
                    // inclusion failure even though the insert has already executed.
                    LoggDAL.Incluir("CanalMarca", marca.Id, "INCL", "");
                }
                catch (Exception objError)
                {
                    throw (new Exception("CanalMarcaDAL - Falha na inclusão de marca. \n" + objError.Message));
                }
            }
            return "";
        }

        /// <summary>
        /// Updates Nome and MarcaInterna of the brand keyed by channel and Id; returns "" on
        /// success, otherwise the problems found.
        /// </summary>
        public static string Alterar(CanalMarca marca)
        {
            string mmsg = Consistir(marca);
            if (mmsg != "")
                return mmsg;
            // An update needs an existing row; the key itself never changes, since Canal and Id
            // appear only in the where clause.
            if (!Existe(marca.IdCanal, marca.Id))
                return "Marca não existe. " + marca.Id;

            using (SqlConnection sConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            using (SqlCommand command = sConexao.CreateCommand())
            {
                try
                {
                    sConexao.Open();
                    // Only Nome and MarcaInterna are rewritten, matched by the full Canal and Id
                    // key.
                    command.CommandText = " update CanaisMarcas set Nome = @Nome, MarcaInterna = @MarcaInterna where Canal = @Canal and Id = @Id ";
                    command.Parameters.Add(new SqlParameter("@Canal", marca.IdCanal));
                    command.Parameters.Add(new SqlParameter("@Id", marca.Id));
                    command.Parameters.Add(new SqlParameter("@Nome", marca.Nome));
                    command.Parameters.Add(new SqlParameter("@MarcaInterna", marca.MarcaInterna));
                    command.ExecuteNonQuery();
                    // Logged as "ALTE" with the same name and Id as inclusions, after the update
                    // has run.
                    LoggDAL.Incluir("CanalMarca", marca.Id, "ALTE", "");
                }
                catch (Exception objError)
                {
                    throw (new Exception("CanalMarcaDAL - Falha na alteração de marca. \n" + objError.Message));
                }
            }
            return "";
        }

        /// <summary>
        /// Each failed check appends one line ending in Environment.NewLine, so "" means every
        /// check passed.
        /// </summary>
        private static string Consistir(CanalMarca marca)
        {
            string mmsg = "";
            if (!CanalDAL.Existe(marca.IdCanal))
                mmsg += "Canal inválido. " + marca.IdCanal + Environment.NewLine;
            // Any non-empty result from Util.ConsistirAlfa counts as a failure, with 16 as the
            // argument for Id and 60 for Nome.
            if (Util.ConsistirAlfa(marca.Id, 16) != "")
                mmsg += "Id inválido. " + marca.Id + Environment.NewLine;
            if (Util.ConsistirAlfa(marca.Nome, 60) != "")
                mmsg += "Nome invalido. " + marca.Nome + Environment.NewLine;
            // The internal brand must already exist, checked through ProdutoMarcaDAL.Existe.
            if (!ProdutoMarcaDAL.Existe(marca.MarcaInterna))
                mmsg += "Marca interna inválida. " + marca.MarcaInterna + Environment.NewLine;
            return mmsg;
        }

        /// <summary>
        /// Every brand of the channel ordered by Id, or an empty list when none exist.
        /// </summary>
        public static List<CanalMarca> GetTable(string idCanal)
        {
            // Returned empty, not null, when the channel has no brands.
            List<CanalMarca> lista = new List<CanalMarca>();
            using (SqlConnection sConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                sConexao.Open();
                SqlCommand sCommand = sConexao.CreateCommand();
                try
                {
                    sCommand.CommandText = " select Canal, Id, Nome, MarcaInterna from CanaisMarcas where Canal = @Canal order by Id ";
                    // A null channel is searched as "" and surrounding spaces are removed before
                    // matching.
                    sCommand.Parameters.Add(new SqlParameter("@Canal", (idCanal ?? "").Trim()));
                    using (var reader = sCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            CanalMarca marca = new CanalMarca();
                            // Values are copied with plain ToString and are not trimmed, and
                            // NomeMarcaInterna is left unset because this query has no join.
                            marca.IdCanal = reader["Canal"].ToString();
                            marca.Id = reader["Id"].ToString();
                            marca.Nome = reader["Nome"].ToString();
                            marca.MarcaInterna = reader["MarcaInterna"].ToString();
                            lista.Add(marca);
                        }
                    }
                }
                catch (Exception objError)
                {
                    // Failures while opening the reader or reading rows are rewrapped with the
                    // collection prefix; Open runs before the try and propagates as thrown.
                    throw (new Exception("CanalMarcaDAL - Falha na coleta de marcas. \n" + objError.Message));
                }
                return lista;
            }
        }
    }
}
