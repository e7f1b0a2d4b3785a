/*
 * Stores collection-letter models as name/value tuples in the "recentes" table through Memoria and
 * MemoriaDAL, keyed by a prefix plus the model code. The standard models use the "FmCartaCobranca"
 * prefix and the Beldario region uses "CartaCobNovo", so each variant needs its own reader, lister
 * and delete. Listing reads the distinct keys for a prefix, then calls the matching reader once
 * per key and sorts the results. Writes are a delete of every row under the key followed by a
 * fresh MemoriaDAL.Gravar. Most methods return an empty string on success and error text on
 * failure, while the list and existence methods throw.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Financeiro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Modelo._Util;

namespace Persistencia.Financeiro
{
    public class ContaModeloCobrancaDAL
    {
        /// <summary>
        /// Fills the given model from its stored tuples and returns "" on success or an error
        /// message; errors raised while reading are caught and returned as text.
        /// </summary>
        public static string Ler(ContaModeloCobranca modelo)
        {
            var erro = string.Empty;

            try
            {
                // The check ignores case, so a code that Listar passes in as
                // "FmCartaCobranca..." keeps its prefix and does not get a second one.
                if (modelo.Codigo.IndexOf("FMCARTACOBRANCA", StringComparison.OrdinalIgnoreCase) < 0)
                    modelo.Codigo = "FMCARTACOBRANCA" + modelo.Codigo;

                // The Memoria carries the prefixed code and the current user's code into
                // MemoriaDAL.Ler, whose tuples are then read from m.Memorias.
                var m = new Memoria();
                m.Funcionalidade = modelo.Codigo ?? "";
                m.CodUsuario = Comum.CodUsuario;
                var m1 = Persistencia.Cadastro.MemoriaDAL.Ler(m);

                // Each tuple has a field name in C1 and its text in C2. Names not listed below are
                // ignored, and a later tuple with the same name overwrites an earlier one. The
                // "Codigo" tuple replaces the prefixed key with the bare code that Incluir stored.
                foreach (var memoria in m.Memorias)
                    switch (memoria.C1)
                    {
                        case "Codigo":
                            modelo.Codigo = memoria.C2;
                            break;
                        case "Nome":
                            modelo.Nome = memoria.C2;
                            break;
                        case "Para":
                            modelo.Para = memoria.C2;
                            break;
                        case "CC":
                            modelo.CC = memoria.C2;
                            break;
                        case "CCO":
                            modelo.CCO = memoria.C2;
                            break;
                        case "Assunto":
                            modelo.Assunto = memoria.C2;
                            break;
                        case "Mensagem":
                            modelo.Mensagem = memoria.C2;
                            break;
                        case "EnvioProgramado":
                            // Incluir writes these two values with ToString, and the Util helpers
                            // turn that text back into bool and int.
                            modelo.EnvioProgramado = Util.ConverteParaBool(memoria.C2);
                            break;
                        case "DiasEnvio":
                            modelo.DiasEnvio = Util.ConverteParaInteiro(memoria.C2);
                            break;
                        case "CondicaoEnvio":
                            modelo.CondicaoEnvio = memoria.C2;
                            break;
                    }

                // When no tuple came back, the upper-case prefix added above is removed so the
                // caller sees the code it passed in. Replace is case-sensitive, so only that
                // spelling is removed.
                if (m.Memorias.Count == 0)
                    modelo.Codigo = modelo.Codigo.Replace("FMCARTACOBRANCA", "");
            }
            catch (Exception excecao)
            {
                // The message shows the code as it stands at this point, which may still carry the
                // prefix.
                erro =
                    $"Erro ao ler modelo {modelo.Codigo}.{Environment.NewLine}{excecao.Message}";
            }

            return erro;
        }

        /// <summary>
        /// Counts the saved rows for the standard-variant prefix. GravarBeldario uses its own check
        /// for the "CartaCobNovo" rows.
        /// </summary>
        public static bool VerSeExiste(string codigoModelo)
        {
            // Starts as true, and only a count of zero sets it to false.
            var existe = true;
            using (var conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                var comando = conexao.CreateCommand();
                comando.Connection = conexao;
                try
                {
                    // The filter is on Funcionalidade alone, so rows saved under any user are
                    // counted.
                    comando.CommandText = @"select count(Funcionalidade)
    from recentes
    where funcionalidade = @Funcionalidade";
                    comando.Parameters.Clear();
                    comando.Parameters.Add(new SqlParameter("@Funcionalidade", "FmCartaCobranca" + codigoModelo));
                    var existeModelo = (int)comando.ExecuteScalar();

                    if (existeModelo == 0)
                        existe = false;
                }
                catch (Exception excecao)
                {
                    // Unlike Incluir and Excluir, this method rethrows instead of returning text,
                    // and Incluir calls it outside its own try, so a database failure here escapes
                    // Incluir as an exception.
                    throw new Exception("ContaModeloCobrancaDAL - Falha em ver se existe modelo. \n" + excecao.Message);
                }

                return existe;
            }
        }

        /// <summary>
        /// Saves a new model as ten tuples under "FmCartaCobranca" plus its code. Returns "" on
        /// success; a null model, a blank code or an existing code returns a message and writes
        /// nothing.
        /// </summary>
        public static string Incluir(ContaModeloCobranca modelo)
        {
            var retorno = string.Empty;

            if (modelo == null || Util.StringVaziaNulaEmBranco(modelo.Codigo))
                return "Erro ao consistir campos do modelo";

            if (VerSeExiste(modelo.Codigo))
                return "ContaModeloCobrancaDAL - Já existe o modelo com código " + modelo.Codigo + ".";

            try
            {
                // The key uses the same prefix and spelling as VerSeExiste, Excluir and Listar, so
                // all of them find these rows.
                var mem = new Memoria(Comum.CodUsuario, "FmCartaCobranca" + modelo.Codigo);

                // The bare code is also kept as a tuple, which lets Ler restore it without the
                // prefix.
                mem.Memorias.Add(new Tupla { C1 = "Codigo", C2 = modelo.Codigo });
                mem.Memorias.Add(new Tupla { C1 = "Nome", C2 = modelo.Nome });
                mem.Memorias.Add(new Tupla { C1 = "Para", C2 = modelo.Para });
                mem.Memorias.Add(new Tupla { C1 = "CC", C2 = modelo.CC });
                mem.Memorias.Add(new Tupla { C1 = "CCO", C2 = modelo.CCO });
                mem.Memorias.Add(new Tupla { C1 = "Assunto", C2 = modelo.Assunto });
                mem.Memorias.Add(new Tupla { C1 = "Mensagem", C2 = modelo.Mensagem });
                // The bool and int fields are stored as ToString text and converted back in Ler.
                mem.Memorias.Add(new Tupla { C1 = "EnvioProgramado", C2 = modelo.EnvioProgramado.ToString() });
                mem.Memorias.Add(new Tupla { C1 = "DiasEnvio", C2 = modelo.DiasEnvio.ToString() });
                mem.Memorias.Add(new Tupla { C1 = "CondicaoEnvio", C2 = modelo.CondicaoEnvio });

                Persistencia.Cadastro.MemoriaDAL.Gravar(mem);
            }
            catch (Exception e)
            {
                retorno = "ContaModeloCobrancaDAL - Erro ao gravar critérios." + Environment.NewLine + e.Message;
            }

            return retorno;
        }

        /// <summary>
        /// Replaces a model by deleting its rows and inserting it again; the delete must come first
        /// or Incluir's existence check would refuse the code. If Excluir fails, its message is
        /// returned and nothing is written. If Incluir fails afterwards, the old rows are already
        /// gone.
        /// </summary>
        public static string Alterar(ContaModeloCobranca modelo)
        {
            // For a code that was never saved, the delete removes nothing and returns "", so this
            // simply inserts.
            var retorno = Excluir(modelo.Codigo);

            if (!string.IsNullOrEmpty(retorno))
                return retorno;

            retorno = Incluir(modelo);

            return retorno;
        }

        /// <summary>
        /// Deletes every recentes row under "FmCartaCobranca" plus the code, whatever the user, and
        /// returns "" on success or error text.
        /// </summary>
        public static string Excluir(string codigoModelo)
        {
            try
            {
                var retorno = string.Empty;

                using (var conexao = new SqlConnection(RegraNegocio.Conexao))
                using (var comando = conexao.CreateCommand())
                {
                    conexao.Open();

                    // The inner catch covers the delete command; the outer catch covers failures
                    // outside it, such as opening the connection.
                    try
                    {
                        comando.CommandText = @" delete from Recentes where Funcionalidade = @Funcionalidade ";
                        comando.Parameters.Add(new SqlParameter("@Funcionalidade", "FmCartaCobranca" + codigoModelo));
                        comando.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        retorno = "ContaModeloCobrancaDAL - Falha na exclusão de modelo. \n" + ex.Message;
                    }
                }

                return retorno;
            }
            catch (Exception ex)
            {
                var retorno = "ContaModeloCobrancaDAL - Falha na exclusão de modelo. " + Environment.NewLine + ex.Message;
                return retorno;
            }
        }

        /// <summary>
        /// Reads the distinct stored keys, then loads each model through Ler. Read failures are
        /// collected and thrown together after every key has been tried, and the models come back
        /// sorted by DiasEnvio.
        /// </summary>
        public static List<ContaModeloCobranca> Listar()
        {
            var retorno = string.Empty;
            var listaCodigos = new List<string>();
            var listaRetorno = new List<ContaModeloCobranca>();

            var sql = "select distinct funcionalidade from recentes where funcionalidade like 'FmCartaCobranca%'";

            try
            {
                using (var conexao = new SqlConnection(RegraNegocio.Conexao))
                using (var comando = conexao.CreateCommand())
                {
                    comando.Connection = conexao;
                    comando.CommandText = sql;
                    comando.Parameters.Clear();
                    conexao.Open();

                    using (var reader = comando.ExecuteReader())
                        while (reader.Read())
                        {
                            var Codigo = reader.GetString(0);
                            listaCodigos.Add(Codigo);
                        }
                }
            }
            catch (Exception excecao)
            {
                throw new Exception("ContaModeloCobrancaDAL - Falha na listagem de codigos de modelos. \n" + excecao.Message);
            }

            // With no keys there is nothing to read, so an empty list returns without calling Ler.
            if (listaCodigos.Count == 0)
                return new List<ContaModeloCobranca>();

            foreach (var modeloCodigo in listaCodigos)
            {
                var mod = new ContaModeloCobranca();
                mod.Codigo = modeloCodigo;
                var m = Ler(mod);
                if (string.IsNullOrEmpty(m))
                    listaRetorno.Add(mod);
                else
                    retorno = retorno + Environment.NewLine + m;
            }

            // One model that fails to read makes the whole listing throw, even if the others were
            // read without error.
            if (!string.IsNullOrEmpty(retorno))
                throw new Exception("ContaModeloCobrancaDAL - Falha na listagem de modelos. \n" + retorno);

            // OrderBy is stable, so models with equal DiasEnvio keep the order the query returned.
            // For example, values 10, 3, 3 come back as 3, 3, 10.
            return listaRetorno.OrderBy(x => x.DiasEnvio).ToList();
        }


        #region Beldario

        /// <summary>
        /// Works like Ler for the "CARTACOBNOVO" prefix and five fields, returning "" on success or
        /// error text.
        /// </summary>
        public static string LerBeldario(ContaModeloCobrancaBeldario modelo)
        {
            var erro = string.Empty;

            try
            {
                if (modelo.Codigo.IndexOf("CARTACOBNOVO", StringComparison.OrdinalIgnoreCase) < 0)
                {
                    modelo.Codigo = "CARTACOBNOVO" + modelo.Codigo;
                }

                var m = new Memoria();
                m.Funcionalidade = modelo.Codigo ?? "";
                m.CodUsuario = Comum.CodUsuario;
                var m1 = Persistencia.Cadastro.MemoriaDAL.Ler(m);

                foreach (var memoria in m.Memorias)
                    switch (memoria.C1)
                    {
                        case "Codigo":
                            modelo.Codigo = memoria.C2;
                            break;
                        case "Nome":
                            modelo.Nome = memoria.C2;
                            break;
                        case "IntervaloDias":
                            modelo.IntervaloDias = Util.ConverteParaInteiro(memoria.C2);
                            break;
                        case "CondicaoEnvio":
                            modelo.CondicaoEnvio = memoria.C2;
                            break;
                        case "TextoCodigo":
                            modelo.TextoCodigo = memoria.C2;
                            break;
                    }

                // Here the prefix is removed when Nome is still blank after reading, rather than
                // when no tuple came back as in Ler. A stored model with an empty Nome therefore
                // goes through this step as well.
                if (Util.StringVaziaNulaEmBranco(modelo.Nome))
                    modelo.Codigo = modelo.Codigo.Replace("CARTACOBNOVO", "");
            }
            catch (Exception excecao)
            {
                erro =
                    $"Erro ao ler modelo {modelo.Codigo}.{Environment.NewLine}{excecao.Message}";
            }

            return erro;
        }

        /// <summary>
        /// Works like Listar for keys starting with "CartaCobNovo", calling LerBeldario for each
        /// key and sorting by IntervaloDias.
        /// </summary>
        public static List<ContaModeloCobrancaBeldario> ListarBeldario()
        {
            var retorno = string.Empty;
            var listaCodigos = new List<string>();
            var listaRetorno = new List<ContaModeloCobrancaBeldario>();

            var sql = "select distinct funcionalidade from recentes where funcionalidade like 'CartaCobNovo%'";

            try
            {
                using (var conexao = new SqlConnection(RegraNegocio.Conexao))
                using (var comando = conexao.CreateCommand())
                {
                    comando.Connection = conexao;
                    comando.CommandText = sql;
                    comando.Parameters.Clear();
                    conexao.Open();

                    using (var reader = comando.ExecuteReader())
                        while (reader.Read())
                        {
                            var Codigo = reader.GetString(0);
                            listaCodigos.Add(Codigo);
                        }
                }
            }
            catch (Exception excecao)
            {
                throw new Exception("ContaModeloCobrancaDAL - Falha na listagem de codigos de modelos. \n" + excecao.Message);
            }

            if (listaCodigos.Count == 0)
                return new List<ContaModeloCobrancaBeldario>();

            foreach (var modeloCodigo in listaCodigos)
            {
                var mod = new ContaModeloCobrancaBeldario();
                mod.Codigo = modeloCodigo;
                var m = LerBeldario(mod);
                if (string.IsNullOrEmpty(m))
                    listaRetorno.Add(mod);
                else
                    retorno = retorno + Environment.NewLine + m;
            }

            if (!string.IsNullOrEmpty(retorno))
                throw new Exception("ContaModeloCobrancaDAL - Falha na listagem de modelos. \n" + retorno);

            return listaRetorno.OrderBy(x => x.IntervaloDias).ToList();
        }

        /// <summary>
        /// Saves a Beldario model whether or not it already exists: an existing key is deleted
        /// first and then written again. Returns "" on success or a message, and a null model or
        /// blank code is rejected before any database access.
        /// </summary>
        public static string GravarBeldario(ContaModeloCobrancaBeldario modelo)
        {
            var retorno = string.Empty;

            if (modelo == null || Util.StringVaziaNulaEmBranco(modelo.Codigo))
                return "Erro ao consistir campos do modelo";

            // This check and the delete run outside the try below, so database errors from the
            // check reach the caller as exceptions.
            if (VerSeExisteBeldario(modelo.Codigo))
            {
                ExcluirBeldario(modelo.Codigo);
            }

            try
            {
                // This key must match the prefix in ExcluirBeldario and ListarBeldario.
                var mem = new Memoria(Comum.CodUsuario, "CartaCobNovo" + modelo.Codigo);

                mem.Memorias.Add(new Tupla { C1 = "Codigo", C2 = modelo.Codigo });
                mem.Memorias.Add(new Tupla { C1 = "Nome", C2 = modelo.Nome });
                mem.Memorias.Add(new Tupla { C1 = "IntervaloDias", C2 = modelo.IntervaloDias.ToString() });
                mem.Memorias.Add(new Tupla { C1 = "CondicaoEnvio", C2 = modelo.CondicaoEnvio });
                mem.Memorias.Add(new Tupla { C1 = "TextoCodigo", C2 = modelo.TextoCodigo });

                Persistencia.Cadastro.MemoriaDAL.Gravar(mem);
            }
            catch (Exception e)
            {
                retorno = "ContaModeloCobrancaDAL - Erro ao gravar critérios." + Environment.NewLine + e.Message;
            }

            return retorno;
        }

        /// <summary>
        /// Returns true when at least one row exists under "CartaCobNovo" plus the code. There is
        /// no catch, so database errors reach the caller unchanged.
        /// </summary>
        private static bool VerSeExisteBeldario(string codigoModelo)
        {
            using (var conexao = new SqlConnection(RegraNegocio.Conexao))
            using (var comando = conexao.CreateCommand())
            {
                conexao.Open();
                comando.CommandText = @"select count(Funcionalidade) from recentes where funcionalidade = @Funcionalidade";
                comando.Parameters.Add(new SqlParameter("@Funcionalidade", "CartaCobNovo" + codigoModelo));
                return (int)comando.ExecuteScalar() > 0;
            }
        }

        /// <summary>
        /// Works like Excluir for the "CartaCobNovo" prefix, deleting all rows under that key and
        /// returning "" or error text.
        /// </summary>
        public static string ExcluirBeldario(string codigoModelo)
        {
            try
            {
                var retorno = string.Empty;

                using (var conexao = new SqlConnection(RegraNegocio.Conexao))
                using (var comando = conexao.CreateCommand())
                {
                    conexao.Open();

                    try
                    {
                        comando.CommandText = @" delete from Recentes where Funcionalidade = @Funcionalidade ";
                        comando.Parameters.Add(new SqlParameter("@Funcionalidade", "CartaCobNovo" + codigoModelo));
                        comando.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        retorno = "ContaModeloCobrancaDAL - Falha na exclusão de modelo. \n" + ex.Message;
                    }
                }

                return retorno;
            }
            catch (Exception ex)
            {
                var retorno = "ContaModeloCobrancaDAL - Falha na exclusão de modelo. " + Environment.NewLine + ex.Message;
                return retorno;
            }
        }

        #endregion
    }
}
