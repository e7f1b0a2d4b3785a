/*
 * Loads, lists, checks, inserts or updates, deletes and validates rows of the Variantes table,
 * each identified by the pair Clifor and Codigo and carried in a CliforEndereco object. Every
 * method except the Ler overload that takes an SqlCommand opens its own SqlConnection from
 * RegraNegocio.Conexao and disposes it before returning. Editar and Excluir call Existe first, on
 * a separate connection, and then write on a new one. Database failures are rethrown as a new
 * Exception whose message is a fixed prefix plus the inner message text. The Consistir methods
 * return an empty string when a value passes, or a message line naming the value when it fails.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;
using Persistencia.Base;
using System;
using System.Collections.Generic;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// Every member shown is static and works on CliforEndereco objects, although the base class is
    /// typed on CliFor.
    /// </summary>
    public class CliforSecundarioDAL : PersistenciaBase<CliFor>
    {
        /// <summary>
        /// Opens a connection, builds a command on it and hands both the object and the command to
        /// the overload below, returning that overload's message. The connection is disposed when
        /// the using block exits on return. An empty string means the row was found and copied into
        /// the object.
        /// </summary>
        static public string Ler(CliforEndereco clifor)
        {
            string retorno = "";

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand comm = conn.CreateCommand();
                comm.Connection = conn;
                retorno = Ler(clifor, comm);
                return retorno;
            }
        }

        /// <summary>
        /// Fills the passed object in place from the row whose key matches its CodClifor and Id,
        /// running on the caller's command. It returns an empty string on success or a "not found"
        /// message, and throws only when the query itself fails. The filtros argument is not read
        /// here.
        /// </summary>
        static public string Ler(CliforEndereco secundario, SqlCommand command, params SqlParameter[] filtros)
        {
            string retorno = "";

            try
            {		        
                // The top 1 limits the result to one row. TipoNome comes from a subquery on
                // VariantesTipos and is NULL when no type matches. ClasseNome maps C, E and P to
                // labels, and any other Classe, including NULL, to Outros, because a comparison
                // with NULL never matches a when branch.
                string cmdText = @"select top 1    
      Codigo,     
      Nome,     
      Tipo,  
      (select top 1 rtrim(Nome) from VariantesTipos where VariantesTipos.Codigo = Variantes.Tipo) as TipoNome, 
      Classe,
      case
         when Classe = 'C' then 'Cobrança'
         when Classe = 'E' then 'Entrega'
         when Classe = 'P' then 'Prospect'
         else 'Outros'
      end as ClasseNome,
      Endereco,     
      EnderecoNumero,     
      EnderecoComplemento,     
      Bairro,     
      Cidade,     
      CEP,     
      Estado,     
      Pais,     
      Distrito,     
      PontoReferencia,     
      HorarioEntrega,     
      Contato,     
      Celular,     
      Telefone,     
      EMail,     
      CNPJ,     
      CodigoMunicipio,     
      Personalidade,
      Ficha
 from Variantes     
where Clifor = @Clifor
  and Codigo = @Codigo";
                command.CommandText = cmdText;
                // The command belongs to the caller and may still hold parameters from an earlier
                // use, so they are cleared before this query's two parameters are added.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Clifor", secundario.CodClifor));
                command.Parameters.Add(new SqlParameter("@Codigo", secundario.Id));

                // This flag separates "no row" from "a row with blank fields". A found row can
                // leave every property empty, so the properties cannot be used to tell the two
                // cases apart.
                bool encontrado = false;

                using (var reader = command.ExecuteReader())
                {
                    // Because of top 1, the body runs at most once.
                    while (reader.Read())
                    {
                        encontrado = true;

                        // Id is overwritten with the stored value. DBNull.ToString() yields an
                        // empty string, so a NULL text column becomes "" rather than null. Trim
                        // removes the padding of fixed-width columns, for example "AB  " becomes
                        // "AB".
                        secundario.Id = reader["Codigo"].ToString().Trim();
                        secundario.Nome = reader["Nome"].ToString().Trim();
                        secundario.Tipo = reader["Tipo"].ToString().Trim();
                        secundario.TipoNome = reader["TipoNome"].ToString().Trim();
                        secundario.Classe = reader["Classe"].ToString().Trim();
                        secundario.ClasseNome = reader["ClasseNome"].ToString().Trim();
                        // The database column Endereco maps to Logradouro. Editar writes
                        // Logradouro back into the same column.
                        secundario.Logradouro = reader["Endereco"].ToString().Trim();
                        // Unlike the text fields, the number goes through Util's conversion, as in
                        // LerSecundarios, so a NULL column is handled there.
                        secundario.Numero = Util.ConverteParaInteiro(reader["EnderecoNumero"]);
                        secundario.Complemento = reader["EnderecoComplemento"].ToString().Trim();
                        secundario.Bairro = reader["Bairro"].ToString().Trim();
                        secundario.Cidade = reader["Cidade"].ToString().Trim();
                        secundario.CEP = reader["CEP"].ToString().Trim();
                        secundario.Estado = reader["Estado"].ToString().Trim();
                        secundario.Pais = reader["Pais"].ToString().Trim();
                        secundario.Distrito = reader["Distrito"].ToString().Trim();
                        secundario.PontoReferencia = reader["PontoReferencia"].ToString().Trim();
                        secundario.HorarioEntrega = reader["HorarioEntrega"].ToString().Trim();
                        secundario.Contato = reader["Contato"].ToString().Trim();
                        // The column names and property names cross over here: Telefone goes to
                        // TelefonePrincipal and Celular goes to TelefoneWhatsApp. Editar uses the
                        // same pairing when it writes.
                        secundario.TelefonePrincipal = reader["Telefone"].ToString().Trim();
                        secundario.TelefoneWhatsApp = reader["Celular"].ToString().Trim();
                        secundario.EMail = reader["EMail"].ToString().Trim();
                        secundario.CNPJ = reader["CNPJ"].ToString().Trim();
                        secundario.CodigoMunicipio = reader["CodigoMunicipio"].ToString().Trim();
                        secundario.Personalidade = reader["Personalidade"].ToString().Trim();
                        secundario.Ficha = reader["Ficha"].ToString().Trim();
                    }
                }

                if (!encontrado)
                {
                    // No row was read, so Id still holds the value the caller passed in, and the
                    // message names the code that was looked up.
                    retorno = "Não existe o clifor secundário. " + secundario.Id;
                }
            }
            catch (Exception erro)
            {
                // Any exception thrown by the query or the reading loop is replaced by this one.
                // Only the text of the inner message is kept.
                throw new Exception("CliforSecundarioDAL - Falha na leitura de clifor secundario. \n" + erro.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Returns true when at least one Variantes row has this Clifor and Codigo. The result
        /// starts at true and becomes false only when the count is zero. A failure throws instead
        /// of returning false.
        /// </summary>
        static public bool Existe(string codClifor, string codSecundario)
        {
            bool retorno = true;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    conn.Open();
                    SqlCommand comm = conn.CreateCommand();
                    comm.Connection = conn;

                    comm.CommandText = "select count(*) from Variantes where Clifor = @Clifor and Codigo = @Codigo ";
                    comm.Parameters.Clear();
                    comm.Parameters.Add(new SqlParameter("@Clifor", codClifor));
                    comm.Parameters.Add(new SqlParameter("@Codigo", codSecundario));
                    // In SQL Server, count(*) returns an int, so the direct cast matches the
                    // scalar's type. A count of 2 or more still counts as existing.
                    int existe = (int)comm.ExecuteScalar();

                    if (existe == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("CliforSecundarioDAL - Falha na consistência da existência de clifor secundario. \n" + erro.Message);

                }

                return retorno;
            }
        }

        /// <summary>
        /// Returns a new list with one object per Variantes row of the given Clifor. The list is
        /// empty when nothing matches. The inner join leaves out variant rows whose Clifor code has
        /// no matching row in the Clifor table. Unlike Ler, this method does not read TipoNome,
        /// ClasseNome or Personalidade, and it does not assign CodClifor on the objects it returns.
        /// </summary>
        static public List<CliforEndereco> LerSecundarios(string codClifor)
        {
            try
            {
                // Both the connection and the command are disposed at the end of the block. The
                // connection is opened only after the command is prepared, just before the reader
                // runs.
                using (var conn = new SqlConnection(RegraNegocio.Conexao))
                using (var comm = conn.CreateCommand())
                {
                    string sql =
                    @"  select 
      Variantes.Codigo, 
      Variantes.Nome, 
      Variantes.Tipo, 
      Variantes.Classe, 
      Variantes.Endereco, 
      Variantes.EnderecoNumero, 
      Variantes.EnderecoComplemento, 
      Variantes.Bairro, 
      Variantes.Cidade, 
      Variantes.CEP, 
      Variantes.Estado, 
      Variantes.Pais, 
      Variantes.Distrito, 
      Variantes.PontoReferencia, 
      Variantes.HorarioEntrega, 
      Variantes.Contato, 
      Variantes.Celular, 
      Variantes.Telefone, 
      Variantes.EMail, 
      Variantes.CNPJ, 
      Variantes.CodigoMunicipio,
      Variantes.Ficha
   from Variantes 
   inner join Clifor on Clifor.Codigo = Variantes.Clifor 
   where Clifor = @Clifor";

                    comm.CommandText = sql;
                    comm.Parameters.Clear();
                    comm.Parameters.Add(new SqlParameter("@Clifor", codClifor));
                    conn.Open();

                    var lista = new List<CliforEndereco>();
                    using (var rd = comm.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            var sec = new CliforEndereco();
                            // Values here go through Util's conversions instead of
                            // ToString().Trim() as in Ler. Padding and NULL handling therefore
                            // follow those helpers.
                            sec.Id = Util.ConverteParaString(rd["Codigo"]);
                            sec.Nome = Util.ConverteParaString(rd["Nome"]);
                            sec.Tipo = Util.ConverteParaString(rd["Tipo"]);
                            sec.Classe = Util.ConverteParaString(rd["Classe"]);
                            sec.Logradouro = Util.ConverteParaString(rd["Endereco"]);
                            sec.Numero = Util.ConverteParaInteiro(rd["EnderecoNumero"]);
                            sec.Complemento = Util.ConverteParaString(rd["EnderecoComplemento"]);
                            sec.Bairro = Util.ConverteParaString(rd["Bairro"]);
                            sec.Cidade = Util.ConverteParaString(rd["Cidade"]);
                            sec.CEP = Util.ConverteParaString(rd["CEP"]);
                            sec.Estado = Util.ConverteParaString(rd["Estado"]);
                            sec.Pais = Util.ConverteParaString(rd["Pais"]);
                            sec.Distrito = Util.ConverteParaString(rd["Distrito"]);
                            sec.PontoReferencia = Util.ConverteParaString(rd["PontoReferencia"]);
                            sec.HorarioEntrega = Util.ConverteParaString(rd["HorarioEntrega"]);
                            sec.Contato = Util.ConverteParaString(rd["Contato"]);
                            sec.TelefonePrincipal = Util.ConverteParaString(rd["Telefone"]);
                            sec.TelefoneWhatsApp = Util.ConverteParaString(rd["Celular"]);
                            sec.EMail = Util.ConverteParaString(rd["EMail"]);
                            sec.CNPJ = Util.ConverteParaString(rd["CNPJ"]);
                            sec.CodigoMunicipio = Util.ConverteParaString(rd["CodigoMunicipio"]);
                            sec.Ficha = Util.ConverteParaString(rd["Ficha"]);

                            lista.Add(sec);
                        }
                    }
                    return lista;
                }
            }
            catch(Exception erro)
            {
                // Wraps any failure with its own message prefix. Only the inner message text is
                // kept.
                throw new Exception("CliforDAL - Falha na consulta de secundários." + Environment.NewLine + erro.Message);
            }
        }

        /// <summary>
        /// Saves one variant: Existe decides whether it is updated or inserted. The method returns
        /// an empty string on success and throws a wrapped exception on failure. Every string
        /// property that gets trimmed must be non-null, or Trim throws, and that error is also
        /// wrapped by the catch below.
        /// </summary>
        static public string Editar(CliforEndereco sec)
        {
            try
            {
                string retorno = "";

                bool existe = false;
                // This check runs on its own connection before the write connection is opened. The
                // existence test and the write are therefore separate round trips.
                existe = CliforSecundarioDAL.Existe(sec.CodClifor,sec.Id);


                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    conn.Open();

                    SqlCommand comm = conn.CreateCommand();
                    comm.Connection = conn;

                    // Personalidade is derived from the length of the trimmed CNPJ and is written
                    // into the caller's object as well. An 11-character document gives "F", while
                    // 12 to 14 characters give "J". The object's previous value is always
                    // replaced.
                    sec.Personalidade = "F";
                    if (sec.CNPJ.Trim().Length > 11)
                    {
                        sec.Personalidade = "J";
                    }

                    if (existe)
                    {
                        // retorno is used here only as the buffer for the SQL text. The method's
                        // return value is the literal empty string at the end.
                        retorno = "";
                        retorno += " update Variantes set ";
                        retorno += " Nome = @Nome, ";
                        retorno += " Tipo = @Tipo, ";
                        retorno += " Classe = @Classe, ";
                        retorno += " Endereco = @Endereco, ";
                        retorno += " EnderecoNumero = @EnderecoNumero, ";
                        retorno += " EnderecoComplemento = @EnderecoComplemento, ";
                        retorno += " Bairro = @Bairro, ";
                        retorno += " Cidade = @Cidade, ";
                        retorno += " CEP = @CEP, ";
                        retorno += " Estado = @Estado, ";
                        retorno += " Pais = @Pais, ";
                        retorno += " Distrito = @Distrito, ";
                        retorno += " PontoReferencia = @PontoReferencia, ";
                        retorno += " HorarioEntrega = @HorarioEntrega, ";
                        retorno += " Contato = @Contato, ";
                        retorno += " Telefone = @Telefone, ";
                        retorno += " Celular = @Celular, ";
                        retorno += " EMail = @EMail, ";
                        retorno += " CNPJ = @CNPJ, ";
                        retorno += " CodigoMunicipio = @CodigoMunicipio, ";
                        retorno += " Personalidade = @Personalidade, ";
						retorno += " Ficha = @Ficha ";
                        // The key parameters are named @CodigoClifor and @CodigoVariante in this
                        // branch and @Clifor and @Codigo in the insert branch. Parameters.Clear()
                        // before each set keeps the two sets from mixing.
                        retorno += " where Clifor = @CodigoClifor ";
                        retorno += "   and Codigo = @CodigoVariante ";

                        comm.CommandText = retorno;
                        comm.Parameters.Clear();

                        comm.Parameters.Add(new SqlParameter("@CodigoClifor", sec.CodClifor.Trim()));
                        comm.Parameters.Add(new SqlParameter("@CodigoVariante", sec.Id.Trim()));
                        // Nome is trimmed in this update branch but passed as is in the insert
                        // branch. Tipo and Classe are passed without trimming in both branches.
                        comm.Parameters.Add(new SqlParameter("@Nome", sec.Nome.Trim()));
                        comm.Parameters.Add(new SqlParameter("@Tipo", sec.Tipo));
                        comm.Parameters.Add(new SqlParameter("@Classe", sec.Classe));
                        comm.Parameters.Add(new SqlParameter("@Endereco", sec.Logradouro.Trim()));
                        // Numero is passed as a value, not as text, and it is the only field of
                        // the set that is not trimmed.
                        comm.Parameters.Add(new SqlParameter("@EnderecoNumero", sec.Numero));
                        comm.Parameters.Add(new SqlParameter("@EnderecoComplemento", sec.Complemento.Trim()));
                        comm.Parameters.Add(new SqlParameter("@Bairro", sec.Bairro.Trim()));
                        comm.Parameters.Add(new SqlParameter("@Cidade", sec.Cidade.Trim()));
                        comm.Parameters.Add(new SqlParameter("@CEP", sec.CEP.Trim()));
                        comm.Parameters.Add(new SqlParameter("@Estado", sec.Estado.Trim()));
                        comm.Parameters.Add(new SqlParameter("@Pais", sec.Pais.Trim()));
                        comm.Parameters.Add(new SqlParameter("@Distrito", sec.Distrito.Trim()));
                        comm.Parameters.Add(new SqlParameter("@PontoReferencia", sec.PontoReferencia.Trim()));
                        comm.Parameters.Add(new SqlParameter("@HorarioEntrega", sec.HorarioEntrega.Trim()));
                        comm.Parameters.Add(new SqlParameter("@Contato", sec.Contato.Trim()));
                        comm.Parameters.Add(new SqlParameter("@Telefone", sec.TelefonePrincipal.Trim()));
                        comm.Parameters.Add(new SqlParameter("@Celular", sec.TelefoneWhatsApp.Trim()));
                        comm.Parameters.Add(new SqlParameter("@EMail", sec.EMail.Trim()));
                        comm.Parameters.Add(new SqlParameter("@CNPJ", sec.CNPJ.Trim()));
                        comm.Parameters.Add(new SqlParameter("@CodigoMunicipio", sec.CodigoMunicipio.Trim()));
                        comm.Parameters.Add(new SqlParameter("@Personalidade", sec.Personalidade.Trim()));
						comm.Parameters.Add(new SqlParameter("@Ficha", sec.Ficha.Trim()));

                        comm.ExecuteNonQuery();
                    }



                    // existe does not change after it is first set, so exactly one of the two
                    // branches runs.
                    if (!existe)
                    {
                        retorno = "";
                        retorno += " insert into Variantes ( ";
                        retorno += " Clifor, ";
                        retorno += " Codigo, ";
                        retorno += " Nome, ";
                        retorno += " Tipo, ";
                        retorno += " Classe, ";
                        retorno += " Endereco, ";
                        retorno += " EnderecoNumero, ";
                        retorno += " EnderecoComplemento, ";
                        retorno += " Bairro, ";
                        retorno += " Cidade, ";
                        retorno += " CEP, ";
                        retorno += " Estado, ";
                        retorno += " Pais, ";
                        retorno += " Distrito, ";
                        retorno += " PontoReferencia, ";
                        retorno += " HorarioEntrega, ";
                        retorno += " Contato, ";
                        retorno += " Telefone, ";
                        retorno += " Celular, ";
                        retorno += " EMail, ";
                        retorno += " CNPJ, ";
                        retorno += " CodigoMunicipio, ";
                        retorno += " Personalidade, ";
						retorno += " Ficha ";
                        retorno += " ) values ( ";
                        retorno += " @Clifor, ";
                        retorno += " @Codigo, ";
                        retorno += " @Nome, ";
                        retorno += " @Tipo, ";
                        retorno += " @Classe, ";
                        retorno += " @Endereco, ";
                        retorno += " @EnderecoNumero, ";
                        retorno += " @EnderecoComplemento, ";
                        retorno += " @Bairro, ";
                        retorno += " @Cidade, ";
                        retorno += " @CEP, ";
                        retorno += " @Estado, ";
                        retorno += " @Pais, ";
                        retorno += " @Distrito, ";
                        retorno += " @PontoReferencia, ";
                        retorno += " @HorarioEntrega, ";
                        retorno += " @Contato, ";
                        retorno += " @Telefone, ";
                        retorno += " @Celular, ";
                        retorno += " @EMail, ";
                        retorno += " @CNPJ, ";
                        retorno += " @CodigoMunicipio, ";
                        retorno += " @Personalidade, ";
						retorno += " @Ficha ";
                        retorno += " ) ";

                        comm.CommandText = retorno;
                        comm.Parameters.Clear();

                        // Clifor and Codigo form the key that Ler, Existe and Excluir later match
                        // on. Both are trimmed here, as they are in the update's where clause.
                        comm.Parameters.Add(new SqlParameter("@Clifor", sec.CodClifor.Trim()));
                        comm.Parameters.Add(new SqlParameter("@Codigo", sec.Id.Trim()));
                        comm.Parameters.Add(new SqlParameter("@Nome", sec.Nome));
                        comm.Parameters.Add(new SqlParameter("@Tipo", sec.Tipo));
                        comm.Parameters.Add(new SqlParameter("@Classe", sec.Classe));
                        comm.Parameters.Add(new SqlParameter("@Endereco", sec.Logradouro.Trim()));
                        comm.Parameters.Add(new SqlParameter("@EnderecoNumero", sec.Numero));
                        comm.Parameters.Add(new SqlParameter("@EnderecoComplemento", sec.Complemento.Trim()));
                        comm.Parameters.Add(new SqlParameter("@Bairro", sec.Bairro.Trim()));
                        comm.Parameters.Add(new SqlParameter("@Cidade", sec.Cidade.Trim()));
                        comm.Parameters.Add(new SqlParameter("@CEP", sec.CEP.Trim()));
                        comm.Parameters.Add(new SqlParameter("@Estado", sec.Estado.Trim()));
                        comm.Parameters.Add(new SqlParameter("@Pais", sec.Pais.Trim()));
                        comm.Parameters.Add(new SqlParameter("@Distrito", sec.Distrito.Trim()));
                        comm.Parameters.Add(new SqlParameter("@PontoReferencia", sec.PontoReferencia.Trim()));
                        comm.Parameters.Add(new SqlParameter("@HorarioEntrega", sec.HorarioEntrega.Trim()));
                        comm.Parameters.Add(new SqlParameter("@Contato", sec.Contato.Trim()));
                        comm.Parameters.Add(new SqlParameter("@Telefone", sec.TelefonePrincipal.Trim()));
                        comm.Parameters.Add(new SqlParameter("@Celular", sec.TelefoneWhatsApp.Trim()));
                        comm.Parameters.Add(new SqlParameter("@EMail", sec.EMail.Trim()));
                        comm.Parameters.Add(new SqlParameter("@CNPJ", sec.CNPJ.Trim()));
                        comm.Parameters.Add(new SqlParameter("@CodigoMunicipio", sec.CodigoMunicipio.Trim()));
                        comm.Parameters.Add(new SqlParameter("@Personalidade", sec.Personalidade.Trim()));
						comm.Parameters.Add(new SqlParameter("@Ficha", sec.Ficha.Trim()));

                        // The number of affected rows is not checked, and an insert that violates
                        // a constraint surfaces through the catch below.
                        comm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception erro)
            {
                throw new Exception("CliforDAL - Falha na gravação de secundários de clifor. \n" + erro.Message);

            }
            // Reaching this line means one statement ran without error.
            return "";
        }

        /// <summary>
        /// Deletes the variant matching CodClifor and Id and returns an empty string. A missing row
        /// is reported by throwing, not by a return message.
        /// </summary>
        static public string Excluir(CliforEndereco sec)
        {
            try
            {
                string retorno = "";

                if (!CliforSecundarioDAL.Existe(sec.CodClifor, sec.Id))
                {
                    // This throw is caught by the method's own catch and wrapped again. The caller
                    // therefore receives the exclusion-failure prefix, a line break, and then this
                    // text.
                    throw new Exception("CliforDAL - Não existe secundários de clifor.");
                }

                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    // The existence check above used its own connection, so this one is opened
                    // only once the row is known to exist.
                    conn.Open();

                    SqlCommand comm = conn.CreateCommand();
                    comm.Connection = conn;

                    retorno = "";
                    retorno += " delete from Variantes ";
                    retorno += " where Clifor = @CodigoClifor ";
                    retorno += "   and Codigo = @CodigoVariante ";

                    comm.CommandText = retorno;
                    comm.Parameters.Clear();

                    comm.Parameters.Add(new SqlParameter("@CodigoClifor", sec.CodClifor.Trim()));
                    comm.Parameters.Add(new SqlParameter("@CodigoVariante", sec.Id.Trim()));

                    // The count of deleted rows is not read.
                    comm.ExecuteNonQuery();

                }

            }
            catch (Exception erro)
            {
                throw new Exception("CliforDAL - Falha na exclusão de secundários de clifor. \n" + erro.Message);

            }
            return "";
        }

        /// <summary>
        /// Runs the field checks in a fixed order and concatenates their messages, each ending in a
        /// line break. An empty result means every check passed. For example, a bad Estado and a
        /// bad CEP give two lines, with Estado first. Pais, Celular and Ficha are not checked here,
        /// and the municipality code gets only the format check, not the lookup.
        /// </summary>
        static public string Consistir(CliforEndereco sec)
        {
            string retorno = "";
            try
            {
                retorno += ConsistirCodigo(sec.Id);
                retorno += ConsistirEnderecoNome(sec.Nome);
                // ConsistirEnderecoTipo queries the database through CliforSecundarioTipoDAL.
                // Validation can therefore fail with an exception, which the catch below wraps.
                retorno += ConsistirEnderecoTipo(sec.Tipo);
                retorno += ConsistirEnderecoClasse(sec.Classe);
                retorno += ConsistirEndereco(sec.Logradouro);
                // The number is checked as text, so ConsistirNum sees the decimal form of Numero.
                retorno += ConsistirEnderecoNumero(sec.Numero.ToString());
                retorno += ConsistirEnderecoComplemento(sec.Complemento);
                retorno += ConsistirBairro(sec.Bairro);
                retorno += ConsistirCidade(sec.Cidade);
                retorno += ConsistirEstado(sec.Estado);
                retorno += ConsistirEnderecoCEP(sec.CEP);
                retorno += ConsistirContato(sec.Contato);
                retorno += ConsistirTelefone(sec.TelefonePrincipal);
                retorno += ConsistirEMailEndereco(sec.EMail);
                // The Endereco variants of the Nome and Distrito checks are the ones used here.
                // ConsistirNome and ConsistirDistrito apply the same Util check but with a
                // different message or are not called.
                retorno += ConsistirEnderecoDistrito(sec.Distrito);
                retorno += ConsistirEnderecoPontoReferencia(sec.PontoReferencia);
                retorno += ConsistirEnderecoHorarioEntrega(sec.HorarioEntrega);
                retorno += ConsistirEnderecoCNPJ(sec.CNPJ);
                retorno += ConsistirEnderecoCodigoMunicipio(sec.CodigoMunicipio);

            }
            catch (Exception erro)
            {
                // No line break separates the prefix from the inner message, unlike the other
                // wrappers in this class.
                throw new Exception("CliforDAL - Falha na consistência geral" + erro.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Util's result is treated as a flag: any non-empty string marks the value as invalid. The
        /// message is this class's own, not Util's. 16 is the length handed to the check.
        /// </summary>
        static public string ConsistirCodigo(string x)
        {
            string retorno = "";
            if (Util.ConsistirAlfa(x, 16) != "")
                retorno = "Código secundário inválido. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// This method applies the same Util check and limit as ConsistirEnderecoNome and differs
        /// only in its message. Consistir calls the other one.
        /// </summary>
        static public string ConsistirNome(string x)
        {
            string retorno = "";
            if (Util.ConsistirAlfa(x, 60) != "")
                retorno = "Nome inválido. " + x + Environment.NewLine;
            return retorno;
        }

        static public string ConsistirEndereco(string x)
        {
            string retorno = "";
            if (Util.ConsistirAlfa(x, 60) != "")
                retorno = "Endereço inválido. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// The arguments are passed to Util.ConsistirNum unchanged, and only whether the result is
        /// empty matters.
        /// </summary>
        static public string ConsistirEnderecoNumero(string x)
        {
            string retorno = "";
            if (Util.ConsistirNum(x, 0, 0, 99999) != "")
                retorno = "Número do endereço inválido. " + x + Environment.NewLine;
            return retorno;
        }

        static public string ConsistirEnderecoComplemento(string x)
        {
            string retorno = "";
            // From here on, the optional-looking fields use ConsistirAlfaBranco, while Codigo,
            // Nome, Endereco and Cidade use ConsistirAlfa. What separates the two depends on Util.
            if (Util.ConsistirAlfaBranco(x, 60) != "")
                retorno = "Complemento de endereço inválido. " + x + Environment.NewLine;
            return retorno;
        }

        static public string ConsistirBairro(string x)
        {
            string retorno = "";
            if (Util.ConsistirAlfaBranco(x, 35) != "")
                retorno = "Bairro inválido. " + x + Environment.NewLine;
            return retorno;
        }

        static public string ConsistirCidade(string x)
        {
            string retorno = "";
            if (Util.ConsistirAlfa(x, 35) != "")
                retorno = "Cidade inválida. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Unlike the length checks, this one uses Util's boolean IsEstado instead of a returned
        /// message.
        /// </summary>
        static public string ConsistirEstado(string x)
        {
            string retorno = "";
            if (!Util.IsEstado(x))
                retorno = "Estado inválido. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Checks the country against stored data through PaisDAL, so it needs a database
        /// connection. Consistir does not call it.
        /// </summary>
        static public string ConsistirPais(string x)
        {
            string retorno = "";

            if (!PaisDAL.Existe(x))
                retorno = "Pais inválido. " + x + Environment.NewLine;

            return retorno;
        }

        static public string ConsistirContato(string x)
        {
            string retorno = "";
            if (Util.ConsistirAlfaBranco(x, 512) != "")
                retorno = "Contato inválido. " + x + Environment.NewLine;
            return retorno;
        }

        static public string ConsistirTelefone(string x)
        {
            string retorno = "";
            if (Util.ConsistirAlfaBranco(x, 48) != "")
                retorno = "Telefone inválido. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// This is the same check and message as ConsistirEnderecoDistrito, and Consistir calls
        /// only that one.
        /// </summary>
        static public string ConsistirDistrito(string x)
        {
            string retorno = "";
            if (Util.ConsistirAlfaBranco(x, 60) != "")
                retorno = "Distrito inválido. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Validates by existence through MunicipioDAL. It is separate from
        /// ConsistirEnderecoCodigoMunicipio, which applies only a length-7 format check and is the
        /// one Consistir calls.
        /// </summary>
        static public string ConsistirCodigoMunicipio(string x)
        {
            string retorno = "";

            if (!MunicipioDAL.Existe(x))
                retorno = "Código de Município inválido. " + x + Environment.NewLine;

            return retorno;
        }

        static public string ConsistirEnderecoNome(string x)
        {
            string retorno = "";
            if (Util.ConsistirAlfa(x, 60) != "")
                retorno = "Nome do endereço inválido. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// The type must exist according to CliforSecundarioTipoDAL.Existe. A blank or unknown code
        /// yields the message.
        /// </summary>
        static public string ConsistirEnderecoTipo(string x)
        {
            string retorno = "";

            if (!CliforSecundarioTipoDAL.Existe(x))
                retorno = "Tipo de variante inválido. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Classe is checked against the Endereco.Tipos set. In Ler, a stored Classe other than C,
        /// E or P is shown as Outros.
        /// </summary>
        static public string ConsistirEnderecoClasse(string x)
        {
            string retorno = "";
            if (Util.ConsistirFaixa(x, Endereco.Tipos) != "")
                retorno = "Classe inválida. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// The limit of 10 is the only constraint applied here, and any digit or format rule is
        /// left to Util.
        /// </summary>
        static public string ConsistirEnderecoCEP(string x)
        {
            string retorno = "";
            if (Util.ConsistirAlfaBranco(x, 10) != "")
                retorno = "CEP inválido. " + x + Environment.NewLine;
            return retorno;
        }

        static public string ConsistirEnderecoDistrito(string x)
        {
            string retorno = "";
            if (Util.ConsistirAlfaBranco(x, 60) != "")
                retorno = "Distrito inválido. " + x + Environment.NewLine;
            return retorno;
        }

        static public string ConsistirEnderecoPontoReferencia(string x)
        {
            string retorno = "";
            if (Util.ConsistirAlfaBranco(x, 60) != "")
                retorno = "Ponto de referência inválido. " + x + Environment.NewLine;
            return retorno;
        }

        static public string ConsistirEnderecoHorarioEntrega(string x)
        {
            string retorno = "";
            if (Util.ConsistirAlfaBranco(x, 60) != "")
                retorno = "Horário de entrega inválido. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// The limit of 14 combines with Editar's threshold: a trimmed CNPJ of 12 to 14 characters
        /// passes and is stored with Personalidade "J", while 11 or fewer characters are stored as
        /// "F".
        /// </summary>
        static public string ConsistirEnderecoCNPJ(string x)
        {
            string retorno = "";
            if (Util.ConsistirAlfaBranco(x, 14) != "")
                retorno = "CNPJ inválido. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// This is the format check used by Consistir. ConsistirCodigoMunicipio is the one that
        /// looks the code up.
        /// </summary>
        static public string ConsistirEnderecoCodigoMunicipio(string x)
        {
            string retorno = "";
            if (Util.ConsistirAlfaBranco(x, 7) != "")
                retorno = "Código do municipio inválido. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Only the length limit of 240 is applied through Util, and the address pattern itself is
        /// not checked here.
        /// </summary>
        static public string ConsistirEMailEndereco(string x)
        {
            string retorno = "";
            if (Util.ConsistirAlfaBranco(x, 240) != "")
                retorno = "EMail inválido. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Ficha gets the largest limit in the class, 8000. Consistir does not call this check, so
        /// Editar can store a Ficha that was never validated.
        /// </summary>
        static public string ConsistirFichaEndereco(string x)
        {
            string retorno = "";
            if (Util.ConsistirAlfaBranco(x, 8000) != "")
                retorno = "Ficha inválida. " + x + Environment.NewLine;
            return retorno;
        }
    }
}
