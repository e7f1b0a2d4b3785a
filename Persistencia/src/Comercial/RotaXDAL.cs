/*
 * Reads, validates and writes routes in SQL Server together with their CEP ranges, carriers and
 * salespeople, each kept in its own link table keyed by the route code. Every method opens its own
 * connection from RegraNegocio.Conexao. Reads fill a Rota passed in or build lists. Incluir and
 * Alterar first run Consistir and Existe, then write the Rotas row and hand the same transactional
 * command to Editar, which replaces all child rows before the commit. Lookup by CEP flows from
 * GetRotaCEP into GetVendedorPorCEP, and database errors are rethrown as new exceptions carrying a
 * context line plus the original message.
 */
using System;
using System.Data;
using Modelo;
using Modelo.API.V1.Cadastro;
using Modelo.Comercial;
using Modelo._Util;
using Persistencia.Cadastro;


namespace Persistencia.Comercial
{
    /// <summary>
    /// Stateless: every member is static and no field is shared, so calls affect each other only
    /// through the database.
    /// </summary>
    public class RotaXDAL
    {
        /// <summary>
        /// Fills the given Rota in place from the Rotas row whose Codigo equals rota.Id, then loads
        /// its three child lists. A missing row does not throw; the method returns an error text,
        /// and an empty string on success, so callers must test the result.
        /// </summary>
        public static string Ler(Rota rota)
        {
            string erro = "";

            using (Microsoft.Data.SqlClient.SqlConnection connection = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();

                Microsoft.Data.SqlClient.SqlCommand command = connection.CreateCommand();
                command.Connection=connection;

                try
                {
                    string stringSQL = "";

                    stringSQL+=" select ";
                    stringSQL+=" Rotas.Codigo, ";
                    stringSQL+=" Rotas.Nome, ";
                    stringSQL+=" Rotas.CEPInicial, ";
                    stringSQL+=" Rotas.CEPFinal, ";
                    stringSQL+=" Rotas.Observacao, ";
                    stringSQL+=" Rotas.VrFrete ";

                    stringSQL+="   from Rotas ";
                    stringSQL+="  where Rotas.Codigo = @Codigo ";

                    command.CommandText=stringSQL;

                    // rota.Id is sent exactly as the caller set it; when a row is found, its
                    // stored code then replaces the Id.
                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", rota.Id));

                    bool temRegistro = false;

                    using (Microsoft.Data.SqlClient.SqlDataReader dataReader = command.ExecuteReader())
                    {
                        // If several rows matched, each later row would overwrite the fields, so
                        // the last one read wins; with a single match the loop runs once.
                        while (dataReader.Read())
                        {
                            temRegistro=true;
                            // Overwriting Id with the trimmed stored value means the three child
                            // queries below are keyed on that trimmed code.
                            rota.Id = dataReader["Codigo"].ToString().Trim();
                            rota.Nome = dataReader["Nome"].ToString().Trim();
                            rota.Inicio = dataReader["CEPInicial"].ToString().Trim();
                            rota.Fim = dataReader["CEPFinal"].ToString().Trim();
                            rota.Observacao = dataReader["Observacao"].ToString().Trim();
                            // VrFrete goes through its string form; a NULL column becomes an empty
                            // string, which decimal.Parse rejects, so the read fails with the
                            // wrapped exception.
                            rota.VrFrete = decimal.Parse(dataReader["VrFrete"].ToString());

                            // The child loaders open their own connections, so they can query
                            // while this reader still holds the first connection. Each one
                            // replaces its list, discarding whatever rota.CEPs, Transportadoras
                            // and Vendedores held before.
                            AgregarCEP(rota);
                            AgregarTransportadora(rota);
                            AgregarVendedores(rota);
                        }
                    }

                    // temRegistro is the only signal of a missing route; in that case the fields
                    // of rota keep whatever the caller had set.
                    if (!temRegistro)
                    {
                        // For rota.Id "R9" the returned text is "Não existe a rota. R9".
                        erro=$"Não existe a rota. {rota.Id}";
                    }
                }
                catch (Exception ex)
                {
                    // Failures from the child loaders are caught here too, so their message
                    // arrives with two context lines before the original text.
                    throw new Exception("RotaDAL - Falha na leitura de rota.\n"+ex.Message);
                }
                return erro;
            }
        }
        /// <summary>
        /// Replaces rota.CEPs with a fresh list of every RotasCEPs row for rota.Id, trimming each
        /// field. A route with no ranges ends with an empty list, not null. Returns an empty
        /// string; failures throw.
        /// </summary>
        public static string AgregarCEP(Rota rota)
        {
            string erro = "";

            // The list is replaced before the query runs, so if the query fails the Rota is left
            // holding an empty list.
            rota.CEPs = new System.Collections.Generic.List<RotaCEP>();

            using (Microsoft.Data.SqlClient.SqlConnection connection = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();

                Microsoft.Data.SqlClient.SqlCommand command = connection.CreateCommand();
                command.Connection=connection;

                try
                {
                    string stringSQL = "";

                    stringSQL+=" select ";
                    stringSQL+="        Rota, ";
                    stringSQL+="        Inicio, ";
                    stringSQL+="        Fim ";

                    stringSQL+="   from RotasCEPs ";
                    stringSQL+="  where Rota = @Id ";

                    command.CommandText=stringSQL;

                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Id", rota.Id));

                    using (Microsoft.Data.SqlClient.SqlDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            RotaCEP regra = new RotaCEP();
                            regra.IdRota = dataReader["Rota"].ToString().Trim();
                            regra.Inicio = dataReader["Inicio"].ToString().Trim();
                            regra.Fim = dataReader["Fim"].ToString().Trim();

                            rota.CEPs.Add(regra);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("RotaDAL - Falha na agregação de ceps de rota.\n"+ex.Message);
                }
                return erro;
            }
        }
        /// <summary>
        /// Rebuilds rota.Transportadoras from RotasTransportadoras joined to Transportadoras on the
        /// carrier code, so each link also carries the carrier name. Link rows whose carrier code
        /// has no Transportadoras row are dropped by the join and do not appear.
        /// </summary>
        public static string AgregarTransportadora(Rota rota)
        {
            string erro = "";

            rota.Transportadoras = new System.Collections.Generic.List<RotaTransportadora>();

            using (Microsoft.Data.SqlClient.SqlConnection connection = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();

                Microsoft.Data.SqlClient.SqlCommand command = connection.CreateCommand();
                command.Connection=connection;

                try
                {
                    string stringSQL = "";

                    stringSQL+=" select ";
                    stringSQL+="        RotasTransportadoras.Rota, ";
                    stringSQL+="        RotasTransportadoras.Transportadora, ";
                    stringSQL+="        Transportadoras.Nome ";

                    stringSQL+="   from RotasTransportadoras, Transportadoras ";
                    stringSQL+="  where Rota = @Id ";
                    stringSQL+="    and Transportadoras.Codigo = RotasTransportadoras.Transportadora ";

                    command.CommandText=stringSQL;

                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Id", rota.Id));

                    using (Microsoft.Data.SqlClient.SqlDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            RotaTransportadora regra = new RotaTransportadora();
                            regra.IdRota = dataReader["Rota"].ToString().Trim();
                            regra.IdTransportadora = dataReader["Transportadora"].ToString().Trim();
                            regra.NomeTransportadora = dataReader["Nome"].ToString().Trim();

                            rota.Transportadoras.Add(regra);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("RotaDAL - Falha na agregação de transportadoras de rota.\n"+ex.Message);
                }
                return erro;
            }
        }
        /// <summary>
        /// Same pattern as AgregarTransportadora for salespeople: the join with Vendedores supplies
        /// the name, and link rows whose salesperson code has no Vendedores row are left out.
        /// </summary>
        public static string AgregarVendedores(Rota rota)
        {
            string erro = "";

            rota.Vendedores = new System.Collections.Generic.List<RotaVendedor>();

            using (Microsoft.Data.SqlClient.SqlConnection connection = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();

                Microsoft.Data.SqlClient.SqlCommand command = connection.CreateCommand();
                command.Connection=connection;

                try
                {
                    string stringSQL = "";

                    stringSQL+=" select ";
                    stringSQL+="        RotasVendedores.Rota, ";
                    stringSQL+="        RotasVendedores.Vendedor, ";
                    stringSQL+="        Vendedores.Nome ";

                    stringSQL+="   from RotasVendedores, Vendedores ";
                    stringSQL+="  where Rota = @Id ";
                    stringSQL+="    and Vendedores.Codigo = RotasVendedores.Vendedor ";

                    command.CommandText=stringSQL;

                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Id", rota.Id));

                    using (Microsoft.Data.SqlClient.SqlDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            RotaVendedor regra = new RotaVendedor();
                            regra.IdRota = dataReader["Rota"].ToString().Trim();
                            regra.IdVendedor = dataReader["Vendedor"].ToString().Trim();
                            regra.NomeVendedor = dataReader["Nome"].ToString().Trim();

                            rota.Vendedores.Add(regra);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("RotaDAL - Falha na agregação de vendedores de rota.\n"+ex.Message);
                }
                return erro;
            }
        }
        /// <summary>
        /// Counts Rotas rows with the trimmed code and returns false only when the count is zero.
        /// The argument must be non-null, since Trim is called on it while building the parameter,
        /// and that failure is rewrapped by the catch.
        /// </summary>
        public static bool Existe(string rota)
        {
            bool existe = true;

            using (Microsoft.Data.SqlClient.SqlConnection connection = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();

                Microsoft.Data.SqlClient.SqlCommand command = connection.CreateCommand();
                command.Connection=connection;

                try
                {
                    command.CommandText="select count(*) from Rotas where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", rota.Trim()));

                    // count(*) comes back from SQL Server as an int, which matches the direct cast
                    // of the scalar.
                    int count = (int)command.ExecuteScalar();

                    if (count==0)
                    {
                        existe=false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("RotaDAL - Falha em ver se existe de rota. \n"+ex.Message);
                }
                return existe;
            }
        }
        /// <summary>
        /// Inserts a new route and its child rows in one transaction. Validation errors throw first
        /// with the concatenated Consistir messages, then an existing code throws, and only then is
        /// a connection opened. On success it returns an empty string.
        /// </summary>
        public static string Incluir(Rota rota)
        {
            // Consistir walks rota.CEPs and rota.Transportadoras and Editar walks all three lists,
            // so they must be set even for a brand new route.
            string erro = Consistir(rota);

            if (erro!="")
                throw new Exception("RotaDAL - Erros detectados.\n"+erro);

            // The existence check runs on its own connection before this method opens the
            // transaction.
            if (Existe(rota.Id))
            {
                throw new Exception("RotaDAL - Já existe a rota.");
            }

            using (Microsoft.Data.SqlClient.SqlConnection connection = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                // If anything inside throws before Commit, disposing the transaction rolls back
                // the Rotas insert together with any child rows Editar already wrote.
                using (Microsoft.Data.SqlClient.SqlTransaction transaction = connection.BeginTransaction())
                {
                    using (Microsoft.Data.SqlClient.SqlCommand command = connection.CreateCommand())
                    {
                        command.Transaction=transaction;

                        try
                        {
                            string stringSQL = "";

                            stringSQL+=" insert into Rotas ( ";
                            stringSQL+=" Codigo, ";
                            stringSQL+=" Nome, ";
                            stringSQL+=" CEPInicial, ";
                            stringSQL+=" CEPFinal, ";
                            stringSQL+=" Observacao, ";
                            stringSQL+=" VrFrete ";
                            stringSQL+=" ) Values ( ";
                            stringSQL+=" @Codigo, ";
                            stringSQL+=" @Nome, ";
                            stringSQL+=" @CEPInicial, ";
                            stringSQL+=" @CEPFinal, ";
                            stringSQL+=" @Observacao, ";
                            stringSQL+=" @VrFrete ";
                            stringSQL+=" ) ";

                            command.CommandText=stringSQL;

                            command.Parameters.Clear();

                            // The code is stored trimmed and upper-cased, and Editar uses the same
                            // form for the child rows so they match this key; for example " rt01 "
                            // is stored as "RT01".
                            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", rota.Id.Trim().ToUpper()));
                            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Nome", rota.Nome.Trim()));
                            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CEPInicial", rota.Inicio.Trim()));
                            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CEPFinal", rota.Fim.Trim()));
                            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Observacao", rota.Observacao.Trim()));
                            // VrFrete is passed as a decimal, so no string formatting or culture
                            // applies on the way into the database.
                            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@VrFrete", rota.VrFrete));


                            command.ExecuteNonQuery();

                            // Editar runs on this same command, so its deletes and inserts join
                            // the open transaction and see the Rotas row just inserted.
                            Editar(rota, command);

                            transaction.Commit();

                            // The log entry is written only after Commit; if logging throws, the
                            // route stays committed and the caller still receives the wrapped
                            // failure.
                            LoggDAL.Incluir("Rotas", rota.Id, "INCL", "");
                        }
                        catch (Exception ex)
                        {
                            // Rethrowing inside the using blocks means the transaction is disposed
                            // uncommitted on the way out, which rolls it back.
                            throw new Exception("RotaDAL - Falha na inclusão de rota. \n"+ex.Message);
                        }
                        return "";
                    }
                }
            }
        }
        /// <summary>
        /// Updates an existing route with the same validation as Incluir, but a missing code throws
        /// instead. Only Nome, Observacao and VrFrete change on the Rotas row; CEPInicial and
        /// CEPFinal keep their stored values. The child lists are then replaced wholesale by
        /// Editar. Returns the Consistir result, which is empty by that point.
        /// </summary>
        public static string Alterar(Rota rota)
        {
            string erro = Consistir(rota);
            if (erro!="")
                throw new Exception("RotaDAL - Erros detectados.\n"+erro);

            if (!Existe(rota.Id))
            {
                throw new Exception("RotaDAL - Não existe a rota.");
            }

            using (Microsoft.Data.SqlClient.SqlConnection connection = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                using (Microsoft.Data.SqlClient.SqlTransaction transaction = connection.BeginTransaction())
                {
                    using (Microsoft.Data.SqlClient.SqlCommand command = connection.CreateCommand())
                    {
                        command.Transaction=transaction;

                        try
                        {
                            string stringSQL = "";

                            stringSQL+=" update Rotas  set ";
                            stringSQL+=" Nome = @Nome, ";
                            stringSQL+=" Observacao = @Observacao, ";
                            stringSQL+=" VrFrete = @VrFrete ";
                            stringSQL+=" where Codigo = @Codigo ";

                            command.CommandText=stringSQL;

                            command.Parameters.Clear();

                            // Codigo is matched in the trimmed, upper-cased form that Incluir
                            // stores.
                            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", rota.Id.Trim().ToUpper()));
                            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Nome", rota.Nome.Trim()));
                            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Observacao", rota.Observacao.Trim()));
                            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@VrFrete", rota.VrFrete));

                            command.ExecuteNonQuery();

                            Editar(rota, command);

                            // Commit covers both the header update and every child row replacement
                            // made by Editar; any earlier exception leaves both undone.
                            transaction.Commit();

                            LoggDAL.Incluir("Rotas", rota.Id, "ALTE", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("RotaDAL - Falha na alteração de rota. \n"+ex.Message);
                        }
                        return erro;
                    }
                }
            }
        }
        /// <summary>
        /// Deletes a route and all its link rows in one transaction after confirming it exists. No
        /// validation runs, so only rota.Id is read, and it must be non-null.
        /// </summary>
        public static string Excluir(Rota rota)
        {
            string erro = "";

            if (!Existe(rota.Id))
            {
                throw new Exception("RotaDAL - Não existe a rota.");
            }

            using (Microsoft.Data.SqlClient.SqlConnection connection = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                using (Microsoft.Data.SqlClient.SqlTransaction transaction = connection.BeginTransaction())
                {
                    using (Microsoft.Data.SqlClient.SqlCommand command = connection.CreateCommand())
                    {
                        command.Transaction=transaction;

                        try
                        {
                            string stringSQL = "";
                            // Child tables are cleared before Rotas, so no RotasCEPs,
                            // RotasTransportadoras or RotasVendedores row is left pointing at the
                            // removed code.
                            stringSQL+=" delete from RotasCEPs ";
                            stringSQL+=" where Rota = @Rota ";

                            command.CommandText=stringSQL;
                            // Parameters are cleared before each statement because the same
                            // command is reused and every statement declares its own parameter.
                            command.Parameters.Clear();
                            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Rota", rota.Id.Trim()));
                            command.ExecuteNonQuery();

                            stringSQL="";
                            stringSQL+=" delete from RotasTransportadoras ";
                            stringSQL+=" where Rota = @Codigo ";

                            command.CommandText=stringSQL;
                            command.Parameters.Clear();
                            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", rota.Id.Trim()));
                            command.ExecuteNonQuery();

                            stringSQL="";
                            stringSQL+=" delete from RotasVendedores ";
                            stringSQL+=" where Rota = @Codigo ";

                            command.CommandText=stringSQL;
                            command.Parameters.Clear();
                            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", rota.Id.Trim()));
                            command.ExecuteNonQuery();

                            stringSQL="";
                            stringSQL+=" delete from Rotas ";
                            stringSQL+=" where Codigo = @Codigo ";

                            command.CommandText=stringSQL;
                            command.Parameters.Clear();
                            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", rota.Id.Trim()));
                            command.ExecuteNonQuery();

                            // The log call comes before Commit, which sits after the catch; an
                            // exception anywhere above skips the commit, and the transaction is
                            // rolled back when disposed.
                            LoggDAL.Incluir("Rotas", rota.Id, "EXCL", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("RotaDAL - Falha na exclusão de rota. \n"+ex.Message);
                        }
                        // Commit is reached only when the whole try block finished without an
                        // exception.
                        transaction.Commit();

                        return erro;
                    }
                }
            }
        }
        /// <summary>
        /// Replaces the route's child rows through the caller's command: for CEPs, carriers and
        /// salespeople in turn, it deletes every row for the upper-cased code and inserts one row
        /// per list item. The command must already carry a connection and transaction; this method
        /// neither opens nor commits. The three lists must be non-null, since foreach over null
        /// throws. Each step's exception is rewrapped with a message naming that step.
        /// </summary>
        public static void Editar(Rota rota, Microsoft.Data.SqlClient.SqlCommand command)
        {
            //  CEPs
            try
            {
                // Deleting first makes this a full replacement: stored ranges for the route that
                // are not in rota.CEPs are removed.
                string stringSQL = " delete from RotasCEPs where Rota = @Rota  ";
                command.CommandText=stringSQL;
                command.Parameters.Clear();
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Rota", rota.Id.Trim().ToUpper()));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("RotaDAL - Falha na exclusão de cep na rota. \n"+ex.Message);
            }

            // An empty list leaves the route with no ranges after the delete above; duplicate
            // items are sent as separate inserts.
            foreach (RotaCEP cep in rota.CEPs)
            {
                try
                {
                    string stringSQL="";
                    stringSQL+=" insert into RotasCEPs ( ";
                    stringSQL+=" Rota, ";
                    stringSQL+=" Inicio, ";
                    stringSQL+=" Fim ";
                    stringSQL+=" ) values ( ";
                    stringSQL+=" @Rota, ";
                    stringSQL+=" @Inicio, ";
                    stringSQL+=" @Fim ";
                    stringSQL+=" ) ";

                    command.CommandText=stringSQL;
                    command.Parameters.Clear();
                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Rota", rota.Id.Trim().ToUpper()));
                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Inicio", cep.Inicio.Trim()));
                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Fim", cep.Fim.Trim()));

                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    throw new Exception("RotaDAL - Falha na inclusão de cep na rota. \n"+ex.Message);
                }
            }

            // Transportadoras
            try
            {
                string stringSQL = " delete from RotasTransportadoras where Rota = @Rota  ";
                command.CommandText=stringSQL;
                command.Parameters.Clear();
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Rota", rota.Id.Trim().ToUpper()));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("RotaDAL - Falha na exclusão de transportadora na rota. \n"+ex.Message);
            }

            // Only the carrier code is written; NomeTransportadora is not stored here and comes
            // back from the join on the next read.
            foreach (RotaTransportadora item in rota.Transportadoras)
            {
                try
                {
                    string stringSQL="";
                    stringSQL+=" insert into RotasTransportadoras ( ";
                    stringSQL+=" Rota, ";
                    stringSQL+=" Transportadora ";
                    stringSQL+=" ) values ( ";
                    stringSQL+=" @Rota, ";
                    stringSQL+=" @Transportadora ";
                    stringSQL+=" ) ";

                    command.CommandText=stringSQL;
                    command.Parameters.Clear();
                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Rota", rota.Id.Trim().ToUpper()));
                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Transportadora", item.IdTransportadora.Trim()));

                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    throw new Exception("RotaDAL - Falha na inclusão de transportadora na rota. \n"+ex.Message);
                }
            }

            // Vendedores

            try
            {
                string stringSQL = " delete from RotasVendedores where Rota = @Rota  ";
                command.CommandText=stringSQL;
                command.Parameters.Clear();
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Rota", rota.Id.Trim().ToUpper()));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("RotaDAL - Falha na exclusão de vendedores na rota. \n"+ex.Message);
            }

            // As with carriers, only IdVendedor is stored; the salesperson name is rebuilt by the
            // join in AgregarVendedores.
            foreach (RotaVendedor item in rota.Vendedores)
            {
                try
                {
                    string stringSQL="";
                    stringSQL+=" insert into RotasVendedores ( ";
                    stringSQL+=" Rota, ";
                    stringSQL+=" Vendedor ";
                    stringSQL+=" ) values ( ";
                    stringSQL+=" @Rota, ";
                    stringSQL+=" @Vendedor ";
                    stringSQL+=" ) ";

                    command.CommandText=stringSQL;
                    command.Parameters.Clear();
                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Rota", rota.Id.Trim().ToUpper()));
                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Vendedor", item.IdVendedor.Trim()));

                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    throw new Exception("RotaDAL - Falha na inclusão de vendedor na rota. \n"+ex.Message);
                }
            }
        }
        /// <summary>
        /// Runs every field check and concatenates their messages; each non-empty message ends with
        /// a newline, so an empty result means the route passed. Example: an invalid code "x" and
        /// an invalid name "y" yield "Id inválido. x" and "Nome inválido. y" on two lines. CEP
        /// ranges reuse the header's Inicio and Fim checks, and each carrier is looked up in the
        /// database.
        /// </summary>
        public static string Consistir(Rota rota)
        {
            string erro = "";

            try
            {
                erro+=ConsistirCodigo(rota.Id);
                erro+=ConsistirNome(rota.Nome);
                erro+=ConsistirInicio(rota.Inicio);
                erro+=ConsistirFim(rota.Fim);
                erro+=ConsistirObservacao(rota.Observacao);
                // VrFrete is checked through its string form, produced by decimal.ToString with
                // the current culture.
                erro+=ConsistirVrFrete(rota.VrFrete.ToString());

                // A null rota.CEPs or rota.Transportadoras throws here and is rewrapped by the
                // catch below.
                foreach (RotaCEP item in rota.CEPs)
                {
                    erro+=ConsistirInicio(item.Inicio);
                    erro+=ConsistirFim(item.Fim);
                }

                foreach (RotaTransportadora item in rota.Transportadoras)
                {
                    erro+=ConsistirTransportadora(item.IdTransportadora);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("RotaDAL - Falha na consistência de rota. \n"+ex.Message);
            }

            return erro;
        }
        /// <summary>
        /// Delegates to Util.ConsistirAlfa with 16 as the second argument; any non-empty result is
        /// replaced by a fixed message that quotes the rejected code.
        /// </summary>
        public static string ConsistirCodigo(string codigo)
        {
            string resultado = Modelo._Util.Util.ConsistirAlfa(codigo, 16);

            if (resultado!="")
            {
                resultado="Id inválido. "+codigo+Environment.NewLine;
            }

            return resultado;
        }
        /// <summary>
        /// Same pattern as ConsistirCodigo, calling ConsistirAlfa with 40.
        /// </summary>
        public static string ConsistirNome(string x)
        {
            string resultado = Modelo._Util.Util.ConsistirAlfa(x, 40);

            if (resultado!="")
                resultado="Nome inválido. "+x+Environment.NewLine;

            return resultado;
        }
        /// <summary>
        /// Calls ConsistirAlfaBranco with 10; shared by the route's own CEPInicial and by every
        /// range start that Consistir checks.
        /// </summary>
        public static string ConsistirInicio(string x)
        {
            string resultado = Modelo._Util.Util.ConsistirAlfaBranco(x, 10);

            if (resultado!="")
                resultado="Início inválido. "+x+Environment.NewLine;

            return resultado;
        }
        /// <summary>
        /// Same as ConsistirInicio with its own message; used for the route's CEPFinal and every
        /// range end.
        /// </summary>
        public static string ConsistirFim(string x)
        {
            string resultado = Modelo._Util.Util.ConsistirAlfaBranco(x, 10);

            if (resultado!="")
                resultado="Fim inválido. "+x+Environment.NewLine;

            return resultado;
        }
        /// <summary>
        /// Calls ConsistirAlfaBranco with 120; any non-empty result becomes the fixed message with
        /// the value quoted.
        /// </summary>
        public static string ConsistirObservacao(string x)
        {
            string resultado = Modelo._Util.Util.ConsistirAlfaBranco(x, 120);

            if (resultado!="")
                resultado="Observação inválida. "+x+Environment.NewLine;

            return resultado;
        }
        /// <summary>
        /// Checks the carrier code through TransportadoraDAL.Existe, so Consistir makes one extra
        /// database query per carrier in the list.
        /// </summary>
        public static string ConsistirTransportadora(string x)
        {
            string resultado = "";

            if (!TransportadoraDAL.Existe(x))
                resultado="Transportadora inválida. "+x+Environment.NewLine;

            return resultado;
        }
        /// <summary>
        /// Calls Util.ConsistirNum with 2 as the second argument, on the text that Consistir built
        /// from the decimal.
        /// </summary>
        public static string ConsistirVrFrete(string x)
        {
            string resultado = Modelo._Util.Util.ConsistirNum(x, 2);

            if (resultado!="")
                resultado="Valor do frete inválido. "+x+Environment.NewLine;

            return resultado;
        }
        /// <summary>
        /// Returns a DataSet with Nome and Codigo for every route, ordered by code, filled by
        /// PesquisaDAL.Pesquisar with null as its third argument. The aliases keep the result
        /// columns named Nome and Codigo.
        /// </summary>
        public static System.Data.DataSet GetCombo()
        {
            System.Data.DataSet dataSet = new System.Data.DataSet();

            string stringSQL = "";
            stringSQL+=" select ";
            stringSQL+="   Nome as Nome, ";
            stringSQL+="   Codigo as Codigo ";
            stringSQL+=" from Rotas ";
            stringSQL+=" order by Codigo ";

            PesquisaDAL.Pesquisar(stringSQL, dataSet, null);

            return dataSet;
        }
        /// <summary>
        /// Lists every route ordered by code with its header fields only; child lists are not
        /// loaded. Unlike Ler, the strings are not trimmed, so padded stored values come back
        /// padded.
        /// </summary>
        public static System.Collections.Generic.IList<Rota> GetTable()
        {
            System.Collections.Generic.IList<Rota> lista = new System.Collections.Generic.List<Rota>();

            using (Microsoft.Data.SqlClient.SqlConnection connection = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();

                Microsoft.Data.SqlClient.SqlCommand command = connection.CreateCommand();
                command.Connection=connection;

                try
                {
                    string stringSQL = "";

                    stringSQL+=" select  ";
                    stringSQL+=" Codigo,  ";
                    stringSQL+=" Nome,  ";
                    stringSQL+=" CEPInicial, ";
                    stringSQL+=" CEPFinal,  ";
                    stringSQL+=" VRFrete,  ";
                    stringSQL+=" Observacao  ";
                    stringSQL+=" from Rotas ";
                    stringSQL+=" order by Codigo ";

                    command.CommandText=stringSQL;

                    using (Microsoft.Data.SqlClient.SqlDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            Rota Rota = new Rota();

                            Rota.Id = dataReader["Codigo"].ToString();
                            Rota.Nome = dataReader["Nome"].ToString();
                            Rota.Inicio = dataReader["CEPInicial"].ToString();
                            Rota.Fim = dataReader["CEPFinal"].ToString();
                            Rota.Observacao = dataReader["Observacao"].ToString();
                            // A NULL VRFrete in any row makes decimal.Parse fail, and the whole
                            // list is lost to the wrapped exception.
                            Rota.VrFrete = decimal.Parse(dataReader["VRFrete"].ToString());
                            lista.Add(Rota);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("RotaDAL - Falha na coleta de Rotas. \n"+ex.Message);
                }
                return lista;
            }
        }
        /// <summary>
        /// Returns every route-to-carrier link across all routes, joined to Transportadoras for the
        /// name and Peso, ordered by carrier code. Peso goes into Capacidade through decimal.Parse
        /// on its string form, so a NULL Peso in any row fails the whole call.
        /// </summary>
        public static System.Collections.Generic.IList<RotaTransportadora> GetTransportadoras()
        {
            System.Collections.Generic.IList<RotaTransportadora> lista = new System.Collections.Generic.List<RotaTransportadora>();

            using (Microsoft.Data.SqlClient.SqlConnection connection = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();

                Microsoft.Data.SqlClient.SqlCommand command = connection.CreateCommand();
                command.Connection=connection;

                try
                {
                    string stringSQL = "";

                    stringSQL+=" select  ";
                    stringSQL+=" RotasTransportadoras.Rota as Rota,  ";
                    stringSQL+=" Transportadoras.Codigo as Transportadora,  ";
                    stringSQL+=" Transportadoras.Nome as Nome,  ";
                    stringSQL+=" Transportadoras.Peso as Peso  ";
                    stringSQL+=" from RotasTransportadoras, Transportadoras ";
                    stringSQL+=" where Transportadoras.Codigo = RotasTransportadoras.Transportadora ";
                    stringSQL+=" order by Transportadoras.Codigo ";

                    command.CommandText=stringSQL;

                    using (Microsoft.Data.SqlClient.SqlDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            RotaTransportadora regra = new RotaTransportadora();

                            regra.IdRota = dataReader["Rota"].ToString();
                            regra.IdTransportadora = dataReader["Transportadora"].ToString();
                            regra.NomeTransportadora = dataReader["Nome"].ToString();
                            regra.Capacidade = decimal.Parse(dataReader["Peso"].ToString());

                            lista.Add(regra);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("RotaDAL - Falha na coleta de transportadoras  em rotas. \n"+ex.Message);
                }
                return lista;
            }
        }
        /// <returns>Código da rota</returns>
        public static string GetRotaCEP(string cep)
        {
            // Finds the route whose range contains the trimmed CEP; BETWEEN is inclusive at both
            // ends. When ranges overlap, ordering by Rota makes top 1 the smallest route code:
            // with A covering 01000000 to 01999999 and B covering 01500000 to 02999999, CEP
            // 01600000 yields A. No match leaves string.Empty.
            string rota = string.Empty;

            using (Microsoft.Data.SqlClient.SqlConnection connection = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();

                Microsoft.Data.SqlClient.SqlCommand command = connection.CreateCommand();
                command.Connection=connection;

                try
                {
                    string stringSQL = "";

                    stringSQL+=" select top 1 ";
                    stringSQL+="       Rota  ";
                    stringSQL+="  from RotasCEPs ";
                    stringSQL+=" where @CEP ";
                    stringSQL+=" between Inicio and Fim ";
                    stringSQL+=" order by Rota ";

                    command.CommandText=stringSQL;
                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CEP", cep.Trim()));

                    using (Microsoft.Data.SqlClient.SqlDataReader dataReader = command.ExecuteReader())
                    {
                        // top 1 means this loop runs at most once.
                        while (dataReader.Read())
                        {
                            rota = dataReader["Rota"].ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("RotaDAL - Falha na busca de rota pelo CEP "+cep+". \n"+ex.Message);
                }
                return rota;
            }
        }
        /// <summary>
        /// Resolves a CEP to a route through GetRotaCEP, then returns that route's salesperson with
        /// the route name and contact fields. It throws when no route is found or no salesperson is
        /// linked. Unlike the other methods here, database errors propagate without being
        /// rewrapped.
        /// </summary>
        public static RotaVendedorAPI GetVendedorPorCEP(string cep)
        {
            string rota = GetRotaCEP(cep);

            // When the Util test on the returned code holds, the call stops here with a message
            // naming the CEP, before any salesperson query.
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(rota))
                throw new Exception($"Não foi possível localizar uma rota para o cep {cep}.");

            RotaVendedorAPI resultado = null;

            // The inner joins drop link rows whose salesperson or route row is missing, so such
            // links count as no salesperson at all.
            string stringSQL = @"select 
    Rotas.Nome as RotaNome,
    RotasVendedores.Rota,
    RotasVendedores.Vendedor,
    Vendedores.Nome as VendedorNome,
    Vendedores.Celular as VendedorCelular,
    Vendedores.EMail as VendedorEmail
from RotasVendedores
inner join Vendedores on Vendedores.Codigo = RotasVendedores.Vendedor
inner join Rotas on Rotas.Codigo = RotasVendedores.Rota
where RotasVendedores.Rota = @Rota";

            using (Microsoft.Data.SqlClient.SqlConnection connection = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (Microsoft.Data.SqlClient.SqlCommand command = connection.CreateCommand())
                {
                    command.CommandText=stringSQL;
                    command.Parameters.Clear();
                    // rota is passed exactly as GetRotaCEP returned it, without trimming.
                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Rota", rota));

                    // The connection is opened only after the command is built; CreateCommand has
                    // already bound the command to it.
                    connection.Open();

                    using (Microsoft.Data.SqlClient.SqlDataReader dataReader = command.ExecuteReader())
                    {
                        // HasRows lets the empty case throw before any row is read.
                        if (dataReader!=null && dataReader.HasRows)
                        {
                            // Each row replaces resultado, so with several salespeople on the
                            // route the last row read is returned; the query has no ORDER BY to
                            // fix which one.
                            while (dataReader.Read())
                            {
                                resultado=new RotaVendedorAPI();
                                resultado.RotaCodigo=Modelo._Util.Util.ConverteParaString(dataReader["Rota"]);
                                resultado.RotaNome=Modelo._Util.Util.ConverteParaString(dataReader["RotaNome"]);
                                resultado.VendedorCodigo=Modelo._Util.Util.ConverteParaString(dataReader["Vendedor"]);
                                resultado.VendedorNome=Modelo._Util.Util.ConverteParaString(dataReader["VendedorNome"]);
                                resultado.VendedorCelular=Modelo._Util.Util.ConverteParaString(dataReader["VendedorCelular"]);
                                resultado.VendedorEmail=Modelo._Util.Util.ConverteParaString(dataReader["VendedorEmail"]);
                            }
                        }
                        else
                            throw new Exception($"Não foi possível localizar um vendedor para a rota {rota}.");
                    }
                    
                    // resultado is non-null here: the empty case threw above, and reading any row
                    // assigns it.
                    return resultado;
                }
            }
        }
        /// <summary>
        /// Returns three values from one connection: [0] the highest route code, [1] the Codigo of
        /// the newest Logg entry whose Tabela is 'Rota', [2] the first route code above the given
        /// one. [1] and [2] stay null when their query finds no row, for instance [2] when codigo
        /// is already the highest code.
        /// </summary>
        public static string[] GetProximo(string codigo)
        {
            string[] resultado = new string[3];
            string stringSQL = "";

            using (Microsoft.Data.SqlClient.SqlConnection connection = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();

                Microsoft.Data.SqlClient.SqlCommand command = connection.CreateCommand();
                command.Connection=connection;

                try
                {
                    stringSQL=" select coalesce(max(Rotas.Codigo), '') as Codigo from Rotas ";

                    command.CommandText=stringSQL;

                    using (Microsoft.Data.SqlClient.SqlDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            // max with coalesce always yields exactly one row, so [0] is never
                            // null and is '' when Rotas is empty.
                            resultado[0]=dataReader["Codigo"].ToString();
                        }
                    }

                    // The subquery picks the largest Numero among entries for 'Rota'; if several
                    // rows share that Numero, the loop keeps the last one read.
                    stringSQL=" select Logg.Codigo ";
                    stringSQL+=" from Logg ";
                    stringSQL+=" where Logg.Numero in  ";
                    stringSQL+=" (select max(Logg.Numero) from Logg where Logg.Tabela = 'Rota') ";

                    command.CommandText=stringSQL;

                    using (Microsoft.Data.SqlClient.SqlDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            resultado[1]=dataReader["Codigo"].ToString();
                        }
                    }

                    // The comparison is a string comparison on the trimmed code. The ORDER BY
                    // makes top 1 the smallest greater code.
                    stringSQL=" select top 1 Rotas.Codigo from Rotas where Rotas.Codigo > @Codigo order by Rotas.Codigo ";

                    command.CommandText=stringSQL;
                    command.Parameters.Clear();
                    // codigo must be non-null because Trim is called on it; that failure is also
                    // rewrapped by the catch below.
                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", codigo.Trim()));

                    using (Microsoft.Data.SqlClient.SqlDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            resultado[2]=dataReader["Codigo"].ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("RotaDAL - Falha na leitura da rota seguinte. \n"+ex.Message);
                }
                return resultado;
            }
        }
    }
}
