/*
 * Reads carrier rows from Transportadoras together with their supplier's Clifor data, validates
 * carrier objects field by field, and inserts, updates and deletes them over ADO.NET with the
 * connection string in RegraNegocio.Conexao. The single-record read fills a caller's object in
 * place and then passes its still-open command to CliforDAL.Ler, and LerPorCNPJ first resolves a
 * code and then chains into that same read. Each write comes as a pair: an outer overload that
 * owns the connection and command, and an inner overload that takes a command, checks Consistir
 * and Existe, and runs one statement. The Consistir checks return message text and do not throw,
 * so the inner writes turn non-empty text into an exception. The last Alterar moves references
 * from one carrier code to another across several tables and can delete the old carrier.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using Modelo._Util;
using System.Data.SqlTypes;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// Data access for the Transportadoras table. Every read joins the carrier to its Clifor row
    /// through Transportadoras.Fornecedor. Writes go through Consistir first, and the public
    /// overloads also write an audit entry through LoggDAL.
    /// </summary>
    public class TransportadoraDAL
    {

        // Busca no banco pelo código.

        public static string Ler( Modelo.Cadastro.Transportadora transportadora )
        {
            string ret = "";
            // The connection is disposed when this block exits, whether the inner Ler returns or
            // throws. The inner Ler and the CliforDAL.Ler it calls must therefore finish all their
            // work before this method returns.
            using ( SqlConnection conn = new SqlConnection(RegraNegocio.Conexao) )
            {
                conn.Open();
                // Nothing is set on the command beyond its connection. The inner overload writes
                // its own CommandText and parameters each time it runs.
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                // Overload that fills the given object in place. It returns "" when the carrier is
                // found and a message naming the code when it is not.
                ret = Ler(transportadora, command);
                return ret;
            }
        }
        
        // Busca no banco pelo código.

        public static string Ler( Modelo.Cadastro.Transportadora transportadora,
            SqlCommand command )
        {

            // ret stays "" when a row is found. Only the not-found branch gives it text, and every
            // other failure leaves through the catch as an exception rather than through ret.
            string ret = "";
  
            try
            {

                // Each fragment carries its own leading or trailing spaces, so keywords stay apart
                // once the pieces are joined. For example, "  case" is followed directly by "
                // when" without running the two words together.
                string comm = "";
                comm += "  select top 1 ";
                comm += "  Transportadoras.Codigo, ";
                comm += "  Transportadoras.Fornecedor, ";
                comm += "  Transportadoras.Nome, ";
                comm += "  Transportadoras.Placa, ";
                comm += "  Clifor.Endereco, ";
                comm += "  Clifor.EnderecoComplemento, ";
                comm += "  Clifor.EnderecoNumero, ";
                comm += "  Clifor.Cidade, ";
                // Clifor.Estado is aliased to EstadoEndereco because Transportadoras.Estado is
                // also selected under the name Estado. Without the alias, the reader would see two
                // columns called Estado, and dr["Estado"] could not tell them apart.
                comm += "  Clifor.Estado as EstadoEndereco, ";
                comm += "  Transportadoras.Estado, ";
                comm += "  Clifor.Pais, ";
                comm += "  Transportadoras.Via, ";
                comm += "  case";
                // Any Via code other than R, A, M or F is shown as road transport.
                comm += "   when Transportadoras.Via = 'R' then 'Rodoviária'";
                comm += "   when Transportadoras.Via = 'A' then 'Aérea'";
                comm += "   when Transportadoras.Via = 'M' then 'Marítima'";
                comm += "   when Transportadoras.Via = 'F' then 'Ferroviária'";
                comm += "   else 'Rodoviária' ";
                comm += "  end as ViaNome, ";
                comm += "  Transportadoras.Status, ";
                comm += "  case";
                comm += "   when Transportadoras.Status = 'A' then 'Ativo'";
                // Every Status other than 'A' is named Inactive here. ListarResumido and GetLista
                // show unknown codes as they are instead.
                comm += "   else 'Inativo' ";
                comm += "  end as StatusNome, ";
                comm += "  Transportadoras.Tipo, ";
                comm += "  case";
                // For Tipo 'C' the label ends in a space, and an unknown Tipo gives a single
                // space. The Trim when TipoNome is read turns these into "Cliente ou Sem Frete"
                // and "".
                comm += "    when Transportadoras.Tipo = 'C' then 'Cliente ou Sem Frete ' ";
                comm += "    when Transportadoras.Tipo = 'T' then 'Transportadora' ";
                comm += "    when Transportadoras.Tipo = 'A' then 'Autônomo' ";
                comm += "    when Transportadoras.Tipo = 'P' then 'Próprio' ";
                comm += "    else ' ' ";
                comm += "  end as TipoNome, ";
                comm += "  Transportadoras.EspecieVeiculo, ";
                comm += "  Transportadoras.TipoVeiculo, ";
                comm += "  Transportadoras.MarcaVeiculo, ";
                comm += "  Transportadoras.ModeloVeiculo, ";
                comm += "  Transportadoras.CorVeiculo, ";
                comm += "  Transportadoras.AnoVeiculo, ";
                comm += "  Transportadoras.ANTT, ";
                comm += "  Transportadoras.Peso, ";
                comm += "  Transportadoras.Cubagem, ";
                comm += "  Transportadoras.Cifob, ";
                comm += "  case";
                comm += "   when Cifob = '0' then 'CIF'";
                comm += "   when Cifob = '1' then 'FOB'";
                comm += "   when Cifob = '2' then 'FOB Terceiros'";
                comm += "   when Cifob = '3' then 'Transp Próprio Remetente'";
                comm += "   when Cifob = '4' then 'Transp próprio Destinário'";
                comm += "   when Cifob = '9' then 'Sem Ocorrência de Transporte'";
                // Cifob codes outside the listed set are shown as the raw code.
                comm += "   else Cifob ";
                comm += "  end as CifobNome, ";
                // The CNPJ that fills transportadora.CNPJ below is the supplier's, taken from the
                // joined Clifor row.
                comm += "  Clifor.CNPJ ";
                // This is an implicit inner join. A carrier whose Fornecedor has no matching
                // Clifor row is reported as not existing, even though its Transportadoras row is
                // there.
                comm += "   from Transportadoras, Clifor ";
                // The code is compared exactly as the caller passed it, with no Trim. Existe, by
                // contrast, trims the code before it runs its count.
                comm += "  where Transportadoras.Codigo = @Codigo ";
                comm += "    and Clifor.Codigo = Transportadoras.Fornecedor ";
                command.CommandText = comm;
                
                // The command may arrive already holding parameters from a caller, as LerPorCNPJ
                // does, so they are cleared before @Codigo is added.
                command.Parameters.Clear();
                command.Parameters.Add( new SqlParameter( "@Codigo", transportadora.Codigo ) );
                bool achou = false;
                
                using ( SqlDataReader dr = command.ExecuteReader() )
                {
                    // "top 1" limits the result to one row, so this loop runs at most once; achou
                    // records whether it ran.
                    while ( dr.Read() )
                    {
                        achou = true;
                        // Codigo, Nome, Placa, Via and CNPJ are copied without Trim. Any trailing
                        // blanks held in those columns therefore stay in the object, unlike most
                        // of the fields after them.
                        transportadora.Codigo = dr["Codigo"].ToString();
                        transportadora.Nome = dr["Nome"].ToString();
                        transportadora.Placa = dr["Placa"].ToString();
                        transportadora.Via = dr["Via"].ToString();
                        transportadora.CNPJ = dr["CNPJ"].ToString();
                        transportadora.ViaNome = dr["ViaNome"].ToString().Trim();
                        // transportadora.Fornecedor, Endereco and Variante must already be
                        // non-null, because this method assigns into them and does not create
                        // them. Fornecedor.Codigo is trimmed because it becomes the key
                        // CliforDAL.Ler uses below.
                        transportadora.Fornecedor.Codigo = dr["Fornecedor"].ToString().Trim();
                        transportadora.Status = dr["Status"].ToString().Trim();
                        transportadora.StatusNome = dr["StatusNome"].ToString().Trim();
                        // The Tipo column lands in TipoFrete. Incluir and Alterar write TipoFrete
                        // back into the same Tipo column.
                        transportadora.TipoFrete = dr["Tipo"].ToString().Trim();
                        transportadora.TipoNome = dr["TipoNome"].ToString().Trim();
                        transportadora.EspecieVeiculo = dr["EspecieVeiculo"].ToString().Trim();
                        transportadora.TipoVeiculo = dr["TipoVeiculo"].ToString().Trim();
                        transportadora.MarcaVeiculo = dr["MarcaVeiculo"].ToString().Trim();
                        transportadora.ModeloVeiculo = dr["ModeloVeiculo"].ToString().Trim();
                        transportadora.CorVeiculo = dr["CorVeiculo"].ToString().Trim(); ;
                        transportadora.AnoVeiculo = dr["AnoVeiculo"].ToString().Trim();
                        transportadora.ANTT = dr["ANTT"].ToString().Trim();
                        // A NULL Peso or Cubagem becomes "" through DBNull.ToString, and
                        // decimal.Parse throws on that. The catch below then turns it into a read
                        // failure instead of a zero.
                        transportadora.PesoLiquido = decimal.Parse( dr["Peso"].ToString().Trim() );
                        transportadora.Cubagem = decimal.Parse( dr["Cubagem"].ToString().Trim() );
                        // Cifob keeps the raw stored code, and CifobNome holds the label from the
                        // case expression. For example, '1' gives Cifob "1" and CifobNome "FOB".
                        transportadora.Cifob = dr["Cifob"].ToString().Trim();
                        transportadora.CifobNome = dr["CifobNome"].ToString().Trim();
                        transportadora.Endereco.Logradouro = dr["Endereco"].ToString();
                        transportadora.Endereco.Cidade = dr["Cidade"].ToString();
                        transportadora.Endereco.Estado = dr["EstadoEndereco"].ToString();
                        transportadora.Endereco.Complemento = dr["EnderecoComplemento"].ToString();
                        // int.Parse throws when EnderecoNumero is NULL or not numeric, which also
                        // fails the whole read. Endereco and Variante are filled from the same
                        // Clifor columns.
                        transportadora.Endereco.Numero = int.Parse( dr["EnderecoNumero"].ToString() );
                        transportadora.Endereco.Pais = dr["Pais"].ToString();
                        transportadora.Variante.Logradouro = dr["Endereco"].ToString();
                        transportadora.Variante.Cidade = dr["Cidade"].ToString();
                        transportadora.Variante.Estado = dr["EstadoEndereco"].ToString();
                        transportadora.Variante.Complemento = dr["EnderecoComplemento"].ToString();
                        transportadora.Variante.Numero = int.Parse( dr["EnderecoNumero"].ToString() );
                        transportadora.Variante.Pais = dr["Pais"].ToString();
                    }
                }

                if ( !achou )
                {
                    // The message uses the code the caller supplied, since no row was read to
                    // overwrite transportadora.Codigo.
                    ret = "Não existe a transportadora " + transportadora.Codigo;
                }


                if ( achou )
                {
                    // This runs only after the reader above is disposed. A SqlConnection allows
                    // one open reader at a time unless multiple active result sets are enabled,
                    // and CliforDAL.Ler reuses this same command and connection.
                    CliforDAL.Ler( transportadora.Fornecedor, command );
                }


            }
            catch ( Exception ex )
            {

                // Only the message of the inner exception is kept; its type and stack trace are
                // not passed on to the caller.
                throw new System.Exception("TransportadoraDAL - Falha na leitura de transportadora. \n"

                    + ex.Message );

            }

            // The caller gets "" when the carrier was found and the supplier load did not throw. A
            // missing carrier gives the message, and any failure arrives as the wrapped exception.
            return ret;
        }

        /// <summary>
        /// Resolves a carrier code from a supplier CNPJ through the Transportadoras–Clifor join,
        /// then loads the full record into the caller's object by calling Ler on the same open
        /// connection and command.
        /// </summary>
        public static string LerPorCNPJ(string cnpjTransportadora, Modelo.Cadastro.Transportadora transportadora)
        {
            string ret = "";
            string comm = "";

            // The CNPJ is compared for plain equality with Clifor.CNPJ. The caller's text must
            // therefore be formatted the same way as the stored value, or no row matches.
            comm = @"
            SELECT Transportadoras.Codigo
                 FROM Clifor, Transportadoras 
                 WHERE Clifor.CNPJ = @CnpjTransportadora 
                 AND Clifor.Codigo = Transportadoras.Fornecedor
            ";

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                command.CommandText = comm;
                command.Parameters.Clear();

                command.Parameters.Add(new SqlParameter("@CnpjTransportadora", cnpjTransportadora));

                // The reader is closed at the end of this block, before Ler reuses the command.
                // Ler opens its own reader on the same connection.
                using (SqlDataReader dr = command.ExecuteReader())
                {
                    
                    if (dr == null)
                        return "";

                    // If several carriers share the same CNPJ, the code from the last row read
                    // wins.
                    while (dr.Read())
                        ret = Util.ConverteParaString(dr["Codigo"]);
                }

                // An empty or blank code means no carrier was found, and the message is returned
                // without calling Ler.
                if (Util.StringVaziaNulaEmBranco(ret))
                    return "Nenhuma transportadora localizada com o CNPJ " + cnpjTransportadora;
                // Ler looks up by transportadora.Codigo, so the found code must be stored on the
                // object before the call.
                transportadora.Codigo = ret;
                // Ler clears the parameters and reuses this open connection, so the full record is
                // loaded into the caller's object.
                return Ler(transportadora, command);
            }
        }

        /// <summary>
        /// Returns only the code of a carrier matching both a supplier CNPJ and a plate. No object
        /// is filled, and no follow-up read is made.
        /// </summary>
        public static string LerCodigoPorCNPJEPlaca(string cnpjTransportadora, string placa)
        {
            string ret = "";
            string comm = "";

            // TOP 1 has no ORDER BY here. When several carriers share the CNPJ and the plate, the
            // query does not fix which of their codes comes back.
            comm = @"    SELECT TOP 1
        Transportadoras.Codigo 
    FROM Clifor, Transportadoras 
    WHERE 
        Clifor.Codigo = Transportadoras.Fornecedor
        AND Clifor.CNPJ = @CnpjTransportadora 
        AND Transportadoras.Placa = @Placa";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                // Parameters are attached before the connection is opened. CreateCommand has
                // already bound the command to conn.
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                command.CommandText = comm;
                command.Parameters.Clear();

                command.Parameters.Add(new SqlParameter("@CnpjTransportadora", cnpjTransportadora));
                command.Parameters.Add(new SqlParameter("@Placa", placa));

                // The connection is opened only after the parameters are set. It must be open
                // before ExecuteReader is called.
                command.Connection.Open();
                using (SqlDataReader dr = command.ExecuteReader())
                {
                    if (dr == null)
                        return "";

                    // Because of TOP 1 this loop runs at most once. ret keeps its "" start value
                    // when no row matches.
                    while (dr.Read())
                        ret = Util.ConverteParaString(dr["Codigo"]);
                }
            }
            // Returns "" when no carrier matches both the CNPJ and the plate. Unlike LerPorCNPJ,
            // there is no message in that case.
            return ret;

        }


        // Ve se existe no banco o código da transportadora

        public static bool Existe(string codigo)
        {
            // ret starts true and becomes false only on a zero count. A count above one, from
            // duplicate codes, still yields true.
            bool ret = true;

            using ( SqlConnection conn = new SqlConnection(RegraNegocio.Conexao) )
            {
                // The connection is opened outside the try. A connection failure therefore reaches
                // the caller as the raw exception, not the wrapped message below.
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    // Only Transportadoras is queried. Unlike Ler, a code whose Fornecedor has no
                    // Clifor row still counts as existing here.
                    command.CommandText =
                        "select count(*) from Transportadoras where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    // A null codigo makes Trim throw inside the try, and the catch rewraps it with
                    // the message below.
                    command.Parameters.Add( new SqlParameter( "@Codigo", codigo.Trim() ) );
                    // count(*) comes back as an int, so the cast holds. The code is trimmed here,
                    // so trailing blanks in the argument do not affect the match.
                    int count = (int)command.ExecuteScalar();
                    if ( count == 0 )
                    {
                        ret = false;
                    }
                }
                catch ( Exception ex )
                {
                    throw new System.Exception("TransportadoraDAL - Falha em ver se existe de transportadora. \n"
                        + ex.Message );
                }

                // Each call opens its own connection, separate from any command the caller already
                // holds.
                return ret;
            }
        }

        // Listar transportadora.

        public static List<Modelo.Cadastro.Transportadora> Listar()
        {

            // This is the same column list as in Ler, plus the supplier's name and CNPJ under
            // their own aliases, with no code filter. Every carrier with a matching Clifor row is
            // returned.
            string comm = "";

            comm += "  select ";
            comm += "  Transportadoras.Codigo, ";
            comm += "  Transportadoras.Fornecedor, ";
            comm += "  Clifor.Nome as FornecedorNome, ";
            comm += "  Clifor.CNPJ as FornecedorCNPJ, ";
            comm += "  Transportadoras.Nome, ";
            comm += "  Transportadoras.Placa, ";
            comm += "  Clifor.Endereco, ";
            comm += "  Clifor.EnderecoComplemento, ";
            comm += "  Clifor.EnderecoNumero, ";
            comm += "  Clifor.Cidade, ";
            comm += "  Clifor.Estado as EstadoEndereco, ";
            comm += "  Transportadoras.Estado, ";
            comm += "  Clifor.Pais, ";
            comm += "  Transportadoras.Via, ";
            comm += "  case";
            comm += "   when Transportadoras.Via = 'R' then 'Rodoviária'";
            comm += "   when Transportadoras.Via = 'A' then 'Aérea'";
            comm += "   when Transportadoras.Via = 'M' then 'Marítima'";
            comm += "   when Transportadoras.Via = 'F' then 'Ferroviária'";
            comm += "   else 'Rodoviária' ";
            comm += "  end as ViaNome, ";
            comm += "  Transportadoras.Status, ";
            comm += "  case";
            comm += "   when Transportadoras.Status = 'A' then 'Ativo'";
            comm += "   else 'Inativo' ";
            comm += "  end as StatusNome, ";
            comm += "  Transportadoras.Tipo, ";
            comm += "  case";
            comm += "    when Transportadoras.Tipo = 'C' then 'Cliente ou Sem Frete ' ";
            comm += "    when Transportadoras.Tipo = 'T' then 'Transportadora' ";
            comm += "    when Transportadoras.Tipo = 'A' then 'Autônomo' ";
            comm += "    when Transportadoras.Tipo = 'P' then 'Próprio' ";
            comm += "    else ' ' ";
            comm += "  end as TipoNome, ";
            comm += "  Transportadoras.EspecieVeiculo, ";
            comm += "  Transportadoras.TipoVeiculo, ";
            comm += "  Transportadoras.MarcaVeiculo, ";
            comm += "  Transportadoras.ModeloVeiculo, ";
            comm += "  Transportadoras.CorVeiculo, ";
            comm += "  Transportadoras.AnoVeiculo, ";
            comm += "  Transportadoras.ANTT, ";
            comm += "  Transportadoras.Peso, ";
            comm += "  Transportadoras.Cubagem, ";
            comm += "  Transportadoras.Cifob, ";
            comm += "  case";
            comm += "   when Cifob = '0' then 'CIF'";
            comm += "   when Cifob = '1' then 'FOB'";
            comm += "   when Cifob = '2' then 'FOB Terceiros'";
            comm += "   when Cifob = '3' then 'Transp Próprio Remetente'";
            comm += "   when Cifob = '4' then 'Transp próprio Destinário'";
            comm += "   when Cifob = '9' then 'Sem Ocorrência de Transporte'";
            comm += "   else Cifob ";
            comm += "  end as CifobNome, ";
            comm += "  Clifor.CNPJ ";
            comm += "   from Transportadoras, Clifor ";
            // There is no ORDER BY, so the list order is whatever the server returns.
            // ListarResumido and the DataSet methods sort by code.
            comm += "  where Clifor.Codigo = Transportadoras.Fornecedor ";

            List<Modelo.Cadastro.Transportadora> lista = new List<Modelo.Cadastro.Transportadora>();
             
            using ( SqlConnection conn = new SqlConnection(RegraNegocio.Conexao) )
            {
                using ( SqlCommand command = conn.CreateCommand() )
                {
                    command.Connection = conn;
                    command.CommandText = comm;
                    command.Parameters.Clear();

                    // command.Connection is conn, so this opens the connection created above.
                    // There is no try around the reader, and database errors reach the caller
                    // unwrapped.
                    command.Connection.Open();
                    using ( SqlDataReader dr = command.ExecuteReader() )
                    {
                        //se algum erro na base de dados, retorna lista vazia.
                        if ( dr == null )
                            return new List<Modelo.Cadastro.Transportadora>();
                        while ( dr.Read() )
                        {
                            // A fresh object is made for each row. Its Fornecedor, Endereco and
                            // Variante must come back from the constructor non-null, because the
                            // lines below assign into them.
                            Modelo.Cadastro.Transportadora transp = new Modelo.Cadastro.Transportadora();
                            transp.Codigo = Util.ConverteParaString( dr["Codigo"] );
                            transp.Nome = Util.ConverteParaString( dr["Nome"] );
                            transp.Placa = Util.ConverteParaString( dr["Placa"] );
                            transp.Via = Util.ConverteParaString( dr["Via"] );
                            transp.CNPJ = Util.ConverteParaString( dr["CNPJ"] );
                            transp.ViaNome = Util.ConverteParaString( dr["ViaNome"] );
                            transp.Fornecedor.Codigo = Util.ConverteParaString( dr["Fornecedor"] );
                            transp.Fornecedor.Nome = Util.ConverteParaString( dr["FornecedorNome"] );
                            // FornecedorCNPJ and CNPJ are both Clifor.CNPJ, so transp.CNPJ and
                            // transp.Fornecedor.CNPJ always receive the same value.
                            transp.Fornecedor.CNPJ = Util.ConverteParaString( dr["FornecedorCNPJ"] );
                            transp.Status = Util.ConverteParaString( dr["Status"] );
                            transp.StatusNome = Util.ConverteParaString( dr["StatusNome"] );
                            transp.TipoFrete = Util.ConverteParaString( dr["Tipo"] );
                            transp.TipoNome = Util.ConverteParaString( dr["TipoNome"] );
                            transp.EspecieVeiculo = Util.ConverteParaString( dr["EspecieVeiculo"] );
                            transp.TipoVeiculo = Util.ConverteParaString( dr["TipoVeiculo"] );
                            transp.MarcaVeiculo = Util.ConverteParaString( dr["MarcaVeiculo"] );
                            transp.ModeloVeiculo = Util.ConverteParaString( dr["ModeloVeiculo"] );
                            transp.CorVeiculo = Util.ConverteParaString( dr["CorVeiculo"] );
                            transp.AnoVeiculo = Util.ConverteParaString( dr["AnoVeiculo"] );
                            transp.ANTT = Util.ConverteParaString( dr["ANTT"] );
                            // The Util.ConverteParaX helpers are used here, unlike Ler, which
                            // calls Parse directly on each column.
                            transp.PesoLiquido = Util.ConverteParaDecimal( dr["Peso"] );
                            // PesoLiquido and PesoBruto both come from the single Peso column.
                            transp.PesoBruto = Util.ConverteParaDecimal( dr["Peso"] );
                            transp.Cubagem = Util.ConverteParaDecimal( dr["Cubagem"] );
                            transp.Cifob = Util.ConverteParaString( dr["Cifob"] );
                            transp.CifobNome = Util.ConverteParaString( dr["CifobNome"] );
                            transp.Endereco.Logradouro = Util.ConverteParaString( dr["Endereco"] );
                            transp.Endereco.Cidade = Util.ConverteParaString( dr["Cidade"] );
                            transp.Endereco.Estado = Util.ConverteParaString( dr["EstadoEndereco"] );
                            transp.Endereco.Complemento = Util.ConverteParaString( dr["EnderecoComplemento"] );
                            transp.Endereco.Numero = Util.ConverteParaInteiro( dr["EnderecoNumero"] );
                            transp.Endereco.Pais = Util.ConverteParaString( dr["Pais"] );
                            transp.Variante.Logradouro = Util.ConverteParaString( dr["Endereco"] );
                            transp.Variante.Cidade = Util.ConverteParaString( dr["Cidade"] );
                            transp.Variante.Estado = Util.ConverteParaString( dr["EstadoEndereco"] );
                            transp.Variante.Complemento = Util.ConverteParaString( dr["EnderecoComplemento"] );
                            transp.Variante.Numero = Util.ConverteParaInteiro( dr["EnderecoNumero"] );
                            transp.Variante.Pais = Util.ConverteParaString( dr["Pais"] );
                            lista.Add( transp );
                        }
                        // Returning inside the using blocks still disposes the reader, the command
                        // and the connection, in that order.
                        return lista;
                    }
                }
            }
        }

        // Listar transportadoras resumido.

        public static List<Modelo.Cadastro.TransportadorResumido> ListarResumido()
        {

            // Returns a reduced view of each carrier with a matching Clifor row. It is sorted by
            // code and carries the supplier's CNPJ and name alongside the carrier's own name and
            // plate.
            string comm = "";

            // Ordered by carrier code. Status keeps unknown codes as they are rather than mapping
            // them to Inactive.
            comm += @"  select 
    Transportadoras.Codigo as Codigo, 
    Transportadoras.Nome as Nome, 
    Transportadoras.Placa as Placa, 
    Transportadoras.Fornecedor as TransportadoraCodigo, 
	Clifor.CNPJ as TransportadoraCNPJ,
	Clifor.Nome as TransportadoraNome,
    case 
     when Transportadoras.Status = 'A' then 'Ativo' 
     when Transportadoras.Status = 'I' then 'Inativo' 
     else Transportadoras.Status 
    end as Status
  from Transportadoras, Clifor
  where Transportadoras.Fornecedor = Clifor.Codigo
  order by Codigo";

            List<Modelo.Cadastro.TransportadorResumido> lista = new List<Modelo.Cadastro.TransportadorResumido>();
             
            using ( SqlConnection conn = new SqlConnection(RegraNegocio.Conexao) )
            {
                using ( SqlCommand command = conn.CreateCommand() )
                {
                    command.Connection = conn;
                    command.CommandText = comm;
                    command.Parameters.Clear();

                    command.Connection.Open();
                    using ( SqlDataReader dr = command.ExecuteReader() )
                    {
                        //se algum erro na base de dados, retorna lista vazia.
                        if ( dr == null )
                            return new List<Modelo.Cadastro.TransportadorResumido>();
                        while ( dr.Read() )
                        {
                            Modelo.Cadastro.TransportadorResumido resu = new Modelo.Cadastro.TransportadorResumido();
                            resu.Codigo = Util.ConverteParaString( dr["Codigo"] );
                            resu.Nome = Util.ConverteParaString( dr["Nome"] );
                            resu.Placa = Util.ConverteParaString( dr["Placa"] );
                            // TransportadoraCodigo receives Transportadoras.Fornecedor, which is
                            // the supplier's code. The carrier's own code goes into Codigo.
                            resu.TransportadoraCodigo = Util.ConverteParaString( dr["TransportadoraCodigo"] );
                            // TransportadoraNome is the supplier's name from Clifor, while Nome
                            // above is the name stored on the carrier row itself.
                            resu.TransportadoraNome = Util.ConverteParaString( dr["TransportadoraNome"] );
                            resu.TransportadoraCNPJ = Util.ConverteParaString( dr["TransportadoraCNPJ"] );
                            lista.Add( resu );
                        }
                        return lista;
                    }
                }
            }
        }

        // Incluir transportadora.

        public static string Incluir( Modelo.Cadastro.Transportadora transportadora )
        {
            // Supplies a connection and command to the inner Incluir, then records an INCL audit
            // entry under the carrier's code.
            using ( SqlConnection conn = new SqlConnection(RegraNegocio.Conexao) )
            {
                conn.Open();
                using ( SqlTransaction transaction = conn.BeginTransaction() )
                {
                    using ( SqlCommand command = conn.CreateCommand() )
                    {
                        command.Transaction = transaction;
                        transaction.Commit();
                        Incluir( transportadora, command );
                        // The audit entry is written only if the insert above did not throw.
                        LoggDAL.Incluir( "Transportadora", transportadora.Codigo, "INCL", "" );
                        // Success is always "". Validation, duplicate and insert failures all
                        // arrive as exceptions from the inner overload.
                        return "";
                    }
                }
            }
        }

        /// <summary>
        /// Validates the carrier, refuses a code that already exists, then inserts one row through
        /// the given command. Parameters are added without clearing first, so the command must not
        /// already hold parameters with these names.
        /// </summary>
        public static string Incluir( Modelo.Cadastro.Transportadora transp,
            SqlCommand command )
        {
            //consistir.

            string ret = TransportadoraDAL.Consistir( transp );

            // Consistir returns every failure message joined together, so any non-empty text means
            // at least one field was rejected.
            if ( !ret.Equals( "" ) )
            {
                // The message lists every failed check, one per line, after a fixed first line.
                throw new System.Exception("TransportadoraDAL - Erros detectados \n"  + ret );
            }

            //ja existe codigo.

            if ( Existe( transp.Codigo ) )
            {
                // The duplicate check runs after validation, so invalid input is reported before
                // the database is asked whether the code exists.
                throw new System.Exception("TransportadoraDAL - Já existe a transportadora." );
            }

            //insere no banco.

            try
            {
                // The column list and the value list name the same 21 columns in the same order.
                // Only Transportadoras is written here; the Clifor row referenced by Fornecedor
                // must already exist.
                string comm = "";
                comm += " insert into Transportadoras ( ";
                comm += " Codigo, ";
                comm += " Fornecedor, ";
                comm += " Nome, ";
                comm += " Placa, ";
                comm += " Endereco, ";
                comm += " Municipio, ";
                comm += " Estado, ";
                comm += " Pais, ";
                comm += " Via, ";
                comm += " Status, ";
                comm += " Tipo, ";
                comm += " EspecieVeiculo, ";
                comm += " TipoVeiculo, ";
                comm += " MarcaVeiculo, ";
                comm += " ModeloVeiculo, ";
                comm += " CorVeiculo, ";
                comm += " AnoVeiculo, ";
                comm += " ANTT, ";
                comm += " Peso, ";
                comm += " Cubagem, ";
                comm += " Cifob ";
                comm += " ) Values ( ";
                comm += " @Codigo, ";
                comm += " @Fornecedor, ";
                comm += " @Nome, ";
                comm += " @Placa, ";
                comm += " @Endereco, ";
                comm += " @Municipio, ";
                comm += " @Estado, ";
                comm += " @Pais, ";
                comm += " @Via, ";
                comm += " @Status, ";
                comm += " @Tipo, ";
                comm += " @EspecieVeiculo, ";
                comm += " @TipoVeiculo, ";
                comm += " @MarcaVeiculo, ";
                comm += " @ModeloVeiculo, ";
                comm += " @CorVeiculo, ";
                comm += " @AnoVeiculo, ";
                comm += " @ANTT, ";
                comm += " @Peso, ";
                comm += " @Cubagem, ";
                comm += " @Cifob";
                comm += " ) ";
                command.CommandText = comm;

                command.Parameters.Add( new SqlParameter( "@Codigo", transp.Codigo ) );
                // Consistir has already confirmed through CliforDAL.Existe that this supplier code
                // has a Clifor row. The inner join in Ler relies on that row.
                command.Parameters.Add( new SqlParameter( "@Fornecedor", transp.Fornecedor.Codigo ) );
                command.Parameters.Add( new SqlParameter( "@Nome", transp.Nome ) );
                command.Parameters.Add( new SqlParameter( "@Placa", transp.Placa ) );
                // Address, state and country are taken from Variante, not Endereco. Municipio
                // receives the municipality code, not the city name.
                command.Parameters.Add( new SqlParameter( "@Endereco", transp.Variante.Logradouro ) );
                command.Parameters.Add( new SqlParameter( "@Municipio", transp.Variante.CodigoMunicipio ) );
                command.Parameters.Add( new SqlParameter( "@Estado", transp.Variante.Estado ) );
                command.Parameters.Add( new SqlParameter( "@Pais", transp.Variante.Pais ) );
                command.Parameters.Add( new SqlParameter( "@Via", transp.Via ) );
                command.Parameters.Add( new SqlParameter( "@Status", transp.Status ) );
                // TipoFrete is stored in the Tipo column, the same column Ler maps back into
                // TipoFrete.
                command.Parameters.Add( new SqlParameter( "@Tipo", transp.TipoFrete ) );
                command.Parameters.Add( new SqlParameter( "@EspecieVeiculo", transp.EspecieVeiculo ) );
                command.Parameters.Add( new SqlParameter( "@TipoVeiculo", transp.TipoVeiculo ) );
                command.Parameters.Add( new SqlParameter( "@MarcaVeiculo", transp.MarcaVeiculo ) );
                command.Parameters.Add( new SqlParameter( "@ModeloVeiculo", transp.ModeloVeiculo ) );
                command.Parameters.Add( new SqlParameter( "@CorVeiculo", transp.CorVeiculo ) );
                command.Parameters.Add( new SqlParameter( "@AnoVeiculo", transp.AnoVeiculo ) );
                command.Parameters.Add( new SqlParameter( "@ANTT", transp.ANTT ) );
                // The single Peso column stores PesoLiquido.
                command.Parameters.Add( new SqlParameter( "@Peso", transp.PesoLiquido ) );
                command.Parameters.Add( new SqlParameter( "@Cubagem", transp.Cubagem ) );
                command.Parameters.Add( new SqlParameter( "@Cifob", transp.Cifob ) );
                // The number of affected rows is not checked. Any SQL error, such as a constraint
                // violation, surfaces through the catch.
                command.ExecuteNonQuery();
            }
            catch ( Exception ex )
            {
                // The database's message is appended after a fixed prefix, so callers see both.
                throw new System.Exception("TransportadoraDAL - Falha na inclusão de transportadora. \n"
                    + ex.Message );

            }

            // Success is always "". The duplicate check and the insert run on different
            // connections, because Existe opens its own.
            return "";
        }

        // Alterar transportadora.

        public static string Alterar( Modelo.Cadastro.Transportadora transportadora )
        {
            // Same shape as the outer Incluir, but it calls the inner Alterar and logs ALTE.
            using ( SqlConnection conn = new SqlConnection(RegraNegocio.Conexao) )
            {
                conn.Open();
                using ( SqlTransaction transaction = conn.BeginTransaction() )
                {
                    using ( SqlCommand command = conn.CreateCommand() )
                    {
                        command.Transaction = transaction;
                        transaction.Commit();
                        Alterar( transportadora, command );
                        // The audit entry is written only when the update did not throw.
                        LoggDAL.Incluir( "Transportadora", transportadora.Codigo, "ALTE", "" );
                        // Success is always ""; every failure arrives as an exception.
                        return "";
                    }
                }
            }
        }

        /// <summary>
        /// Overwrites every stored column except Codigo with values from transp, after validation
        /// and an existence check. An empty field on the object replaces whatever the row held.
        /// </summary>
        public static string Alterar( Modelo.Cadastro.Transportadora transp,
            SqlCommand command )
        {

            //consistir.

            string ret = TransportadoraDAL.Consistir( transp );

            if ( !ret.Equals( "" ) )
            {
                // Same message form as in Incluir: one fixed line followed by every failed check.
                throw new System.Exception("TransportadoraDAL - Erros detectados \n"  + ret );
            }

            //não existe p/ alterar.

            if ( !Existe( transp.Codigo ) )
            {
                // The update is matched by Codigo, so Codigo itself is never changed by this
                // method.
                throw new System.Exception("TransportadoraDAL - Não existe a transportadora." );
            }

            //update no banco.

            try
            {
                // Endereco, Municipio, Estado and Pais are taken from Variante, as in Incluir.
                // Editing only transp.Endereco therefore changes nothing in the database.
                string comm = "";
                comm += " update Transportadoras set ";
                comm += " Fornecedor = @Fornecedor, ";
                comm += " Nome = @Nome, ";
                comm += " Placa = @Placa, ";
                comm += " Endereco = @Endereco, ";
                comm += " Municipio = @Municipio, ";
                comm += " Estado = @Estado, ";
                comm += " Pais = @Pais, ";
                comm += " Via = @Via, ";
                comm += " Status = @Status, ";
                comm += " Tipo = @Tipo, ";
                comm += " EspecieVeiculo = @EspecieVeiculo, ";
                comm += " TipoVeiculo = @TipoVeiculo, ";
                comm += " MarcaVeiculo = @MarcaVeiculo, ";
                comm += " ModeloVeiculo = @ModeloVeiculo, ";
                comm += " CorVeiculo = @CorVeiculo, ";
                comm += " AnoVeiculo = @AnoVeiculo, ";
                comm += " ANTT = @ANTT, ";
                comm += " Peso = @Peso, ";
                comm += " Cubagem = @Cubagem, ";
                comm += " Cifob = @Cifob ";
                comm += " where Codigo = @Codigo ";
                command.CommandText = comm;

                // The parameters are matched by name, so the order of these Add calls does not
                // have to follow the order of the SET list.
                command.Parameters.Add( new SqlParameter( "@Codigo", transp.Codigo ) );
                command.Parameters.Add( new SqlParameter( "@Fornecedor", transp.Fornecedor.Codigo ) );
                command.Parameters.Add( new SqlParameter( "@Nome", transp.Nome ) );
                command.Parameters.Add( new SqlParameter( "@Placa", transp.Placa ) );
                command.Parameters.Add( new SqlParameter( "@Endereco", transp.Variante.Logradouro ) );
                command.Parameters.Add( new SqlParameter( "@Municipio", transp.Variante.CodigoMunicipio ) );
                command.Parameters.Add( new SqlParameter( "@Estado", transp.Variante.Estado ) );
                command.Parameters.Add( new SqlParameter( "@Pais", transp.Variante.Pais ) );
                command.Parameters.Add( new SqlParameter( "@Via", transp.Via ) );
                command.Parameters.Add( new SqlParameter( "@Status", transp.Status ) );
                command.Parameters.Add( new SqlParameter( "@Tipo", transp.TipoFrete ) );
                command.Parameters.Add( new SqlParameter( "@EspecieVeiculo", transp.EspecieVeiculo ) );
                command.Parameters.Add( new SqlParameter( "@TipoVeiculo", transp.TipoVeiculo ) );
                command.Parameters.Add( new SqlParameter( "@MarcaVeiculo", transp.MarcaVeiculo ) );
                command.Parameters.Add( new SqlParameter( "@ModeloVeiculo", transp.ModeloVeiculo ) );
                command.Parameters.Add( new SqlParameter( "@CorVeiculo", transp.CorVeiculo ) );
                command.Parameters.Add( new SqlParameter( "@AnoVeiculo", transp.AnoVeiculo ) );
                command.Parameters.Add( new SqlParameter( "@ANTT", transp.ANTT ) );
                command.Parameters.Add( new SqlParameter( "@Peso", transp.PesoLiquido ) );
                command.Parameters.Add( new SqlParameter( "@Cubagem", transp.Cubagem ) );
                command.Parameters.Add( new SqlParameter( "@Cifob", transp.Cifob ) );
                // The update touches the rows whose Codigo equals transp.Codigo. Existe confirmed
                // that at least one existed when it ran.
                command.ExecuteNonQuery();
            }
            catch ( Exception ex )
            {
                // Any SQL failure of the update is reported with this prefix and the database's
                // message.
                throw new System.Exception("TransportadoraDAL - Falha na inclusão de alteração. \n"
                    + ex.Message );

            }

            // By this point ret is always "", because any non-empty validation result has already
            // been thrown.
            return ret;

        }

        // Excluir transportadora.

        public static string Excluir( Modelo.Cadastro.Transportadora transportadora )
        {
            // Same shape as the outer Incluir, but it calls the inner Excluir and logs EXCL.
            using ( SqlConnection conn = new SqlConnection(RegraNegocio.Conexao) )
            {
                conn.Open();
                using ( SqlTransaction transaction = conn.BeginTransaction() )
                {
                    using ( SqlCommand command = conn.CreateCommand() )
                    {
                        command.Transaction = transaction;
                        transaction.Commit();
                        Excluir( transportadora, command );
                        // The audit entry is written only when the delete did not throw.
                        LoggDAL.Incluir( "Transportadora", transportadora.Codigo, "EXCL", "" );
                        // Success is always ""; a missing carrier or a failed delete arrives as an
                        // exception.
                        return "";
                    }
                }
            }
        }

        /// <summary>
        /// Deletes a carrier by code after checking only that it exists. No field validation runs,
        /// so an object holding just a valid Codigo is enough.
        /// </summary>
        public static string Excluir( Modelo.Cadastro.Transportadora transp,
            SqlCommand command )
        {

            string ret = "";

            //nao existe?

            if ( !Existe( transp.Codigo ) )
            {
                throw new System.Exception("TransportadoraDAL - Não existe a transportadora." );
            }

            //tentar delete.

            try
            {
                // Only the Transportadoras row is deleted. Rows in other tables holding this code,
                // such as the ones the code-replacing Alterar updates, are left as they are.
                command.CommandText = " delete from Transportadoras where Codigo = @Codigo ";

                command.Parameters.Add( new SqlParameter( "@Codigo", transp.Codigo ) );
                // As in the insert, parameters are not cleared first, so the command must arrive
                // without an @Codigo parameter already attached.
                command.ExecuteNonQuery();

            }
            catch ( Exception ex )
            {
                // A delete that the database rejects is reported with this prefix and the
                // database's message.
                throw new System.Exception("TransportadoraDAL - Falha na exclusão de transportadora. \n"
                    + ex.Message );

            }

            // ret is never changed from "", so success always returns "".
            return ret;

        }

        // Consistir transportadora.

        public static string Consistir( Modelo.Cadastro.Transportadora transportadora )
        {
            // ret collects failure lines. "" at the end means every check passed.
            string ret = "";

            // Exceptions thrown by a check, such as a null field hitting Trim or a database error
            // in the supplier lookup, are rewrapped below and not added to the text.
            try
            {



                // Every check runs, even after one has failed. Each failure adds one line ending
                // in Environment.NewLine. For example, a bad name plus a bad plate yields two
                // lines.
                ret += ConsistirCodigo( transportadora.Codigo );
                ret += ConsistirNome( transportadora.Nome );
                ret += ConsistirPlaca( transportadora.Placa );
                ret += ConsistirEndereco( transportadora.Variante.Logradouro );
                ret += ConsistirMunicipio( transportadora.Variante.CodigoMunicipio );
                ret += ConsistirEstado( transportadora.Variante.Estado );
                ret += ConsistirVia( transportadora.Via );
                // The supplier is checked against the database, so this check depends on a Clifor
                // row existing with that code.
                ret += ConsistirFornecedor( transportadora.Fornecedor.Codigo );
                ret += ConsistirStatus( transportadora.Status );
                ret += ConsistirTipo( transportadora.TipoFrete );
                ret += ConsistirEspecieVeiculo( transportadora.EspecieVeiculo );
                ret += ConsistirTipoVeiculo( transportadora.TipoVeiculo);
                ret += ConsistirMarcaVeiculo( transportadora.MarcaVeiculo );
                ret += ConsistirModeloVeiculo( transportadora.ModeloVeiculo );
                ret += ConsistirCorVeiculo( transportadora.CorVeiculo );
                ret += ConsistirAnoVeiculo( transportadora.AnoVeiculo );
                ret += ConsistirANTT( transportadora.ANTT );
                // decimal.ToString uses the current culture, so 12.5 is passed on as "12,5" under
                // a Brazilian Portuguese culture.
                ret += ConsistirPeso( transportadora.PesoLiquido.ToString() );
                ret += ConsistirCubagem( transportadora.Cubagem.ToString() );
                // Cifob is validated against Modelo.Cadastro.MV.CifFobs, not a list on
                // Transportadora.
                ret += ConsistirCifob( transportadora.Cifob.ToString() );

            }
            catch ( Exception ex )
            {

                throw new System.Exception("TransportadoraDAL - Falha na consistência de transportadora. \n"

                    + ex.Message );

            }

            // Incluir and Alterar treat any non-empty result as failure and throw it.
            return ret;
        }

        // Consistir codigo.

        public static string ConsistirCodigo( string x )
        {
            // Util.ConsistirAlfa returns "" for an accepted value, and any other text counts as
            // rejection. The message echoes the raw value, so a rejected code can be seen as
            // given.
            string ret = "";
            if ( Util.ConsistirAlfa( x, 16 ) != "" )
                ret = "Id inválido. " + x + Environment.NewLine;

            return ret;
        }

        // Consistir nome.

        public static string ConsistirNome( string x )
        {

            string ret = "";
            // Nome goes through the same ConsistirAlfa helper as the code, with 40 passed instead
            // of 16.
            if ( Util.ConsistirAlfa( x, 40 ) != "" )
                ret = "Nome inválido. " + x + Environment.NewLine;

            return ret;
        }


        public static string ConsistirPlaca( string x )
        {

            string ret = "";
            // The plate uses ConsistirAlfaBranco, the same helper as the address and the vehicle
            // fields, not ConsistirAlfa like the code and name.
            if ( Util.ConsistirAlfaBranco( x, 12 ) != "" )
                ret = "Placa  inválida. " + x + Environment.NewLine;

            return ret;
        }


        public static string ConsistirEndereco( string x )
        {
            string ret = "";
            // Endereco validates Variante.Logradouro, which is the value Incluir and Alterar write
            // to the Endereco column.
            if ( Util.ConsistirAlfaBranco( x, 60 ) != "" )
                ret = "Endereço inválido. " + x + Environment.NewLine;

            return ret;
        }


        public static string ConsistirMunicipio( string x )
        {

            string ret = "";
            // This check receives Variante.CodigoMunicipio, the value written to the Municipio
            // column, and runs it through ConsistirAlfa.
            if ( Util.ConsistirAlfa( x, 60 ) != "" )
                ret = "Municipio inválido. " + x + Environment.NewLine;

            return ret;
        }


        public static string ConsistirEstado( string x )
        {
            // Unlike the other checks, this one returns directly rather than going through ret.
            if ( Util.IsEstado( x ) )
                return "";
            else
                return "Sigla estado inválida. " + x + Environment.NewLine;
        }


        public static string ConsistirVia( string x )
        {

            string ret = "";
            // A Via outside ViasTransporteValidas is rejected on write, even though Ler labels any
            // unknown Via as road transport.
            if ( !Util.ConsistirFaixa( x, Modelo.Cadastro.Transportadora.ViasTransporteValidas ).Equals( "" ) )
                ret = "Via inválida. " + x + Environment.NewLine;

            return ret;
        }


        public static string ConsistirStatus( string x )
        {

            string ret = "";
            // Status is checked against Transportadora.StatusValidos. The read queries map only
            // 'A', and in some cases 'I', to names.
            if ( !Util.ConsistirFaixa( x, Modelo.Cadastro.Transportadora.StatusValidos ).Equals( "" ) )
                ret = "Status inválido. " + x + Environment.NewLine;

            return ret;
        }


        public static string ConsistirFornecedor( string x )
        {

            string ret = "";
            // The code is trimmed before the lookup. x must not be null here, or Trim throws and
            // Consistir reports a consistency failure.
            if ( !CliforDAL.Existe( x.Trim() ) )
                ret = "Fornecedor inválido. " + x + Environment.NewLine;

            return ret;
        }


        public static string ConsistirTipo( string x )
        {

            string ret = "";
            // TipoFrete is checked against TiposFreteValidos before it is written to the Tipo
            // column.
            if ( !Util.ConsistirFaixa( x, Modelo.Cadastro.Transportadora.TiposFreteValidos ).Equals( "" ) )
                ret = "Tipo inválido. " + x + Environment.NewLine;

            return ret;
        }


        public static string ConsistirEspecieVeiculo( string x )
        {

            string ret = "";
            // The five vehicle-description checks, the year check and the ANTT check all call
            // ConsistirAlfaBranco with 30. They differ only in their message text.
            if ( Util.ConsistirAlfaBranco( x, 30 ) != "" )
                ret = "Espécie veículo inválida. " + x + Environment.NewLine;

            return ret;
        }


        public static string ConsistirTipoVeiculo( string x )
        {

            string ret = "";
            if ( Util.ConsistirAlfaBranco( x, 30 ) != "" )
                ret = "Tipo veículo inválida. " + x + Environment.NewLine;

            return ret;
        }


        public static string ConsistirMarcaVeiculo( string x )
        {

            string ret = "";
            if ( Util.ConsistirAlfaBranco( x, 30 ) != "" )
                ret = "Marca veículo inválida. " + x + Environment.NewLine;

            return ret;
        }


        public static string ConsistirModeloVeiculo( string x )
        {

            string ret = "";
            if ( Util.ConsistirAlfaBranco( x, 30 ) != "" )
                ret = "Modelo veículo inválida. " + x + Environment.NewLine;

            return ret;
        }


        public static string ConsistirCorVeiculo( string x )
        {

            string ret = "";
            if ( Util.ConsistirAlfaBranco( x, 30 ) != "" )
                ret = "Cor veículo inválida. " + x + Environment.NewLine;

            return ret;
        }


        public static string ConsistirAnoVeiculo( string x )
        {

            string ret = "";
            // AnoVeiculo is validated as text with the same helper as the descriptive fields, not
            // as a number.
            if ( Util.ConsistirAlfaBranco( x, 30 ) != "" )
                ret = "Ano veículo inválido. " + x + Environment.NewLine;

            return ret;
        }


        public static string ConsistirANTT( string x )
        {

            string ret = "";
            if ( Util.ConsistirAlfaBranco( x, 30 ) != "" )
                ret = "ANTT inválida. " + x + Environment.NewLine;

            return ret;
        }


        public static string ConsistirPeso( string x )
        {

            string ret = "";
            // Peso is checked as text with Util.ConsistirNum. The text comes from decimal.ToString
            // in Consistir, so its decimal separator follows the current culture.
            if ( Util.ConsistirNum( x, 0, 0, 99999 ) != "" )
                ret = "Peso inválido. " + x + Environment.NewLine;

            return ret;
        }


        public static string ConsistirCubagem( string x )
        {

            string ret = "";
            // Cubagem uses exactly the same ConsistirNum arguments as Peso.
            if ( Util.ConsistirNum( x, 0, 0, 99999 ) != "" )
                ret = "Cubagem inválida. " + x + Environment.NewLine;

            return ret;
        }


        public static string ConsistirCifob( string x )
        {

            string ret = "";
            // As with the other range checks, "" from ConsistirFaixa means the code is in
            // MV.CifFobs.
            if ( Util.ConsistirFaixa( x, Modelo.Cadastro.MV.CifFobs ) != "" )
                ret = "Cifob inválido. " + x + Environment.NewLine;

            return ret;
        }

        // Combo de id e nome de transportadora.

        public static DataSet GetCombo()
        {
            // The DataSet is filled by PesquisaDAL.Pesquisar, with one row per carrier and a
            // display text column and a code column.
            DataSet ds = new DataSet();
            // Each item shows the name and the code together, with trailing blanks removed. For
            // example, "Rapido" with code "T01" becomes "Rapido [T01]".
            PesquisaDAL.Pesquisar( @"
 select   
    (rtrim(Nome) + ' [' + rtrim(Codigo) + ']') as Nome,     
    Codigo as Codigo  
  from Transportadoras  
  order by Codigo 
", ds );
            // Every carrier appears here, since the query reads Transportadoras alone with no
            // Clifor join.
            return ds;
        }




        // Lista de identificação de transportadora.

        public static DataSet GetLista()
        {
            // Returns one row per carrier with trimmed text columns, a named status, and Peso and
            // Cubagem exactly as stored.
            DataSet ds = new DataSet();
            // With no join to Clifor, a carrier whose supplier row is missing still appears here,
            // although Ler and Listar leave it out.
            PesquisaDAL.Pesquisar( @"
 select   
    rtrim(Codigo) as Codigo,   
    rtrim(Fornecedor) as Fornecedor,   
    rtrim(Nome) as Nome,   
    rtrim(Placa) as Placa,   
    case    
     when Status = 'A' then 'Ativo'    
     when Status = 'I' then 'Inativo'    
     else Status   
    end as Status,   
    Peso as Peso,   
    Cubagem as Cubagem  
  from Transportadoras  
  order by Codigo 
", ds );
            return ds;
        }


        //substiruir transportadora por outra.

        public static string Alterar( string antiga, string nova, bool excluir )
        {

            // Only the new code is checked for existence. The old code is used as given, so an
            // unknown old code simply updates no rows.
            if ( !TransportadoraDAL.Existe( nova ) )
            {
                // Thrown before any connection is opened, so nothing has been changed. nova is
                // checked through Existe, which trims but does not uppercase it.
                throw new System.Exception("TransportadoraDAL - Nova transportadora inválida" );
            }

            // These statements run on their own connection with no transaction around them. Each
            // one stands on its own if a later one fails.
            using ( SqlConnection conn = new SqlConnection(RegraNegocio.Conexao) )
            {
                // Moves every reference to antiga onto nova in Cargas, MDFEVeiculo,
                // MVTransportadoras and Pedidos, in that order. It then optionally deletes the old
                // carrier's routes and the carrier row.
                using ( SqlCommand command = conn.CreateCommand() )
                {
                    // CreateCommand already ties the command to conn. Opening here, inside the
                    // using blocks, means the connection is closed when they exit.
                    conn.Open();
                    command.Connection = conn;
                    try
                    {
                        // This is the first of four reassignments. Each runs even when it matches
                        // no rows, so an antiga with no references passes through without error.
                        command.CommandText = "update Cargas set Transportadora = @Nova where Transportadora = @Antiga ";

                        command.Parameters.Clear();
                        // The new code is uppercased and trimmed, while the old code is only
                        // trimmed. Its case must therefore match the stored value for the where
                        // clause to find the rows.
                        command.Parameters.Add( new SqlParameter( "@Nova", nova.ToUpper().Trim() ) );
                        command.Parameters.Add( new SqlParameter( "@Antiga", antiga.Trim() ) );
                        // For example, with antiga "t01 " and nova " t02", existence is checked
                        // for "t02", rows holding "t01" are matched, and "T02" is written.
                        command.ExecuteNonQuery();

                        //precisa alterar em veiculos MDFEs

                        command.CommandText = "update MDFEVeiculo set Transportadora = @Nova where Transportadora = @Antiga ";

                        // Parameters are cleared and rebuilt before each statement because the
                        // command object is reused for all of them.
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        // In MVTransportadoras, the carrier reference is held in the Codigo
                        // column.
                        command.CommandText = "update MVTransportadoras set Codigo = @Nova where Codigo = @Antiga ";

                        // MVTransportadoras rows for antiga are renamed to nova rather than
                        // merged, so any rows already stored under nova sit beside the moved ones.
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();


                        // Pedidos is the last reference table updated. After this the old code is
                        // no longer referenced in any of the four tables, for rows that matched.
                        command.CommandText = "update Pedidos set Transportadora = @Nova where Transportadora = @Antiga ";

                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        // When excluir is false, the old carrier row and its routes are left in
                        // place, and only the references above are moved.
                        if ( excluir )
                        {
                            // Route rows for the old carrier are removed before the carrier
                            // itself, so no RotasTransportadoras row still points to it when the
                            // carrier is deleted.
                            command.CommandText = "delete from RotasTransportadoras where Transportadora = @Antiga ";

                            // The old carrier's routes are deleted, not moved to nova, so nova
                            // keeps only the routes it already had.
                            command.Parameters.Clear();
                            command.Parameters.Add( new SqlParameter( "@Nova", nova.ToUpper().Trim() ) );
                            command.Parameters.Add( new SqlParameter( "@Antiga", antiga.Trim() ) );
                            command.ExecuteNonQuery();


                            // If antiga and nova name the same carrier, the updates above change
                            // nothing, and with excluir true this deletes the carrier that every
                            // reference still points to.
                            command.CommandText = "delete from Transportadoras where Codigo = @Antiga ";

                            command.Parameters.Clear();
                            command.Parameters.Add( new SqlParameter( "@Nova", nova.ToUpper().Trim() ) );
                            command.Parameters.Add( new SqlParameter( "@Antiga", antiga.Trim() ) );
                            command.ExecuteNonQuery();
                        }
                    }
                    catch ( Exception ex )
                    {
                        // A failure at any step stops the remaining statements. The steps already
                        // executed stay in effect, and the caller gets the database's message
                        // after this prefix.
                        throw new System.Exception("TransportadoraDAL - Falha na substituicao global de Transportadora. \n"
                            + ex.Message );

                    }

                    // Returns "" on success. Any failure is thrown with the message of the
                    // statement that failed.
                    return "";
                }
            }
        }
    }
}
