/*
 * Reads, writes, validates and queries electronic transport manifests kept in the MDFE table and
 * its six child tables (vehicles, unloading notes, route states, loading municipalities, seals and
 * toll vouchers) on SQL Server. Public entry points such as Ler, Incluir, Alterar and Excluir open
 * their own connection and, for writes, a transaction. They then hand one SqlCommand to overloads
 * that reuse it for every statement, clearing and re-adding parameters each time. The header row
 * is inserted first so its identity Seq can key the children, and an update replaces all children
 * by deleting and re-inserting them. The Consistir family returns accumulated error text that is
 * empty when valid, and the write paths throw when that text is not empty.
 */
namespace Persistencia.Cadastro
{
    using Microsoft.Data.SqlClient;
    using Modelo.Cadastro;
    using Modelo.Configuracao;
    using Persistencia._Util;
    using Persistencia.Base;
    using Persistencia.Cadastro;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using SysUtil = global::Modelo._Util.Util;

    /// <summary>
    /// Every member is static and works on the Mdfe passed in, filling or reading its header
    /// properties and child lists in place; no state is kept between calls.
    /// </summary>
    public class MdfeDAL : PersistenciaBase<Mdfe>
    {
        /// <summary>
        /// Opens a connection of its own and delegates to the command-taking overload, so the Mdfe
        /// must already carry the Seq to look up. The returned text is empty when the header and
        /// the required children were found; otherwise it holds the not-found messages,
        /// concatenated.
        /// </summary>
        public static string Ler(Mdfe mdfe)
        {
            string msg = "";
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                using (SqlCommand command = connection.CreateCommand())
                {
                    command.Connection = connection;
                    msg = Ler(mdfe, command);
                }
            }

            return msg;
        }

        /// <summary>
        /// Loads the header and then each child list through one shared command, concatenating
        /// their not-found messages. LerMdfe must run first because it also loads the Filial. The
        /// child readers key on mdfe.Seq, which the header read sets from the row it matched and so
        /// leaves at the same value. A missing header does not stop the chain, so the result can
        /// list several absences at once.
        /// </summary>
        public static string Ler(Mdfe mdfe, SqlCommand command)
        {
            string erro = "";
            try
            {
                erro = LerMdfe(mdfe, command);
                erro += LerMdfeVeiculo(mdfe, command);
                erro += LerMdfeNotasDescarga(mdfe, command);
                // Route states, seals and toll vouchers add nothing when absent: their readers
                // return an empty string for zero rows, so a manifest without them still reads
                // without a message.
                erro += LerMdfeUfPercurso(mdfe, command);
                erro += LerMdfeMunicipiosCarga(mdfe, command);
                erro += LerMdfeLacre(mdfe, command);
                erro += LerMdfeValePedagio(mdfe, command);
            }
            catch (Exception excecao)
            {
                // The original exception is not attached as InnerException; only its message text
                // survives, under this prefix.
                throw new Exception("MdfeDAL - Falha na leitura de pedido. \n" + excecao.Message);
            }

            return erro;
        }

        /// <summary>
        /// Fills the header from the MDFE row with the given Seq, then loads the related Filial on
        /// the same command. Dates that may be NULL are coalesced to 1900-01-01 in SQL, so
        /// DateTime.Parse never receives the empty string that DBNull turns into. The remaining
        /// numeric and date columns are parsed from their text and must therefore be non-null, or
        /// the parse throws and is rethrown with the header prefix.
        /// </summary>
        private static string LerMdfe(Mdfe mdfe, SqlCommand command)
        {
            string msg = "";
            string comandoSql = "";

            try
            {
                // The closure municipality, country, state and user are coalesced to empty strings
                // in SQL, so those properties come back as "" rather than from a NULL.
                comandoSql = $"""
                    SELECT Seq
                    , Filial
                    , Serie
                    , Numero
                    , Modalidade
                    , DataEmissao
                    , PaisCarga
                    , UFCarga
                    , PaisDescarga
                    , UFDescarga
                    , Coalesce(DataHoraInicio, '1900-01-01') as DataHoraInicio
                    , Status
                    , Coalesce(DataHoraAutorizacao, '1900-01-01') as DataHoraAutorizacao
                    , ValorCarga
                    , UnidMedida
                    , PesoBruto
                    , FormaEmissao
                    , TipoTransp
                    , Chave
                    , Protocolo
                    , CSTAT
                    , Justificativa
                    , InfAdicional
                    , InfAdFisco
                    , DataHoraEncerra 
                    , Coalesce(MunicipioEncerra, '') as MunicipioEncerra
                    , Coalesce(PaisEncerra, '') as PaisEncerra
                    , Coalesce(UFEncerra, '') as UFEncerra
                    , Coalesce(UsuarioEncerra, '') as UsuarioEncerra
                    , CNPJAUTORIZADO1
                    , CNPJAUTORIZADO2
                    , CNPJAUTORIZADO3
                    , RNTRC
                    , CIOT
                    , CIOTCNPJ
                    , CODAGPORTO
                    , CPFCONDUTOR1
                    , NOMECONDUTOR1
                    , CPFCONDUTOR2
                    , NOMECONDUTOR2
                    , CPFCONDUTOR3
                    , NOMECONDUTOR3
                    , Coalesce(DataSaida, '1900-01-01') as DataSaida 
                    FROM MDFE
                    where Seq = @Seq  
                """;

                command.CommandText = comandoSql;
                // Cleared first because the command is shared across every read in Ler and still
                // holds the parameters of the previous query.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Seq", mdfe.Seq));

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    bool achou = false;
                    // If more than one row matched, each would overwrite the properties in turn
                    // and the last row read would win.
                    while (reader.Read())
                    {
                        achou = true;
                        mdfe.Seq = int.Parse(reader["Seq"].ToString().Trim());
                        mdfe.Filial.Codigo = reader["Filial"].ToString();
                        mdfe.Serie.Codigo = reader["Serie"].ToString();
                        mdfe.Numero = int.Parse(reader["Numero"].ToString());
                        mdfe.Modalidade = reader["Modalidade"].ToString();
                        // Dates travel through text: ToString and DateTime.Parse both use the
                        // current culture, so the value round-trips, minus any fractional seconds
                        // the general format drops.
                        mdfe.DataEmissao = DateTime.Parse(reader["DataEmissao"].ToString());
                        mdfe.PaisCarga = reader["PaisCarga"].ToString();
                        mdfe.UFCarga = reader["UFCarga"].ToString();
                        mdfe.PaisDescarga = reader["PaisDescarga"].ToString();
                        mdfe.UFDescarga = reader["UFDescarga"].ToString();
                        mdfe.DataHoraInicio = DateTime.Parse(reader["DataHoraInicio"].ToString());
                        mdfe.Status = reader["Status"].ToString();
                        mdfe.DataHoraAutorizacao = DateTime.Parse(reader["DataHoraAutorizacao"].ToString());
                        // Decimals are also parsed back from text in the current culture, matching
                        // the decimal separator that ToString produced a moment earlier.
                        mdfe.ValorCarga = decimal.Parse(reader["ValorCarga"].ToString());
                        mdfe.UnidMedida = reader["UnidMedida"].ToString();
                        mdfe.PesoBruto = decimal.Parse(reader["PesoBruto"].ToString());
                        mdfe.FormaEmissao = reader["FormaEmissao"].ToString();
                        mdfe.TipoTransp = reader["TipoTransp"].ToString();
                        mdfe.Chave = reader["Chave"].ToString();
                        mdfe.Protocolo = reader["Protocolo"].ToString();
                        mdfe.CSTAT = reader["CSTAT"].ToString();
                        mdfe.Justificativa = reader["Justificativa"].ToString();
                        mdfe.InfAdicional = reader["InfAdicional"].ToString();
                        mdfe.InfAdFisco = reader["InfAdFisco"].ToString();
                        // DataHoraEncerra is the one date not coalesced in SQL; a NULL arrives as
                        // an empty string and is handed to SysUtil.ConverteStringParaData instead
                        // of DateTime.Parse.
                        mdfe.DataHoraEncerra = SysUtil.ConverteStringParaData(reader["DataHoraEncerra"].ToString());
                        mdfe.MunicipioEncerra = reader["MunicipioEncerra"].ToString();
                        mdfe.PaisEncerra = reader["PaisEncerra"].ToString();
                        mdfe.UFEncerra = reader["UFEncerra"].ToString();
                        mdfe.UsuarioEncerra = reader["UsuarioEncerra"].ToString();
                        mdfe.CNPJAUTORIZADO1 = reader["CNPJAUTORIZADO1"].ToString();
                        mdfe.CNPJAUTORIZADO2 = reader["CNPJAUTORIZADO2"].ToString();
                        mdfe.CNPJAUTORIZADO3 = reader["CNPJAUTORIZADO3"].ToString();
                        // RNTRC is parsed as int; a NULL or non-numeric value makes int.Parse
                        // throw, which the catch turns into a header-read failure.
                        mdfe.RNTRC = int.Parse(reader["RNTRC"].ToString());
                        mdfe.CIOT = reader["CIOT"].ToString();
                        mdfe.CIOTCNPJ = reader["CIOTCNPJ"].ToString();
                        mdfe.CODAGPORTO = reader["CODAGPORTO"].ToString();
                        mdfe.CPFCONDUTOR1 = reader["CPFCONDUTOR1"].ToString();
                        mdfe.NOMECONDUTOR1 = reader["NOMECONDUTOR1"].ToString();
                        mdfe.CPFCONDUTOR2 = reader["CPFCONDUTOR2"].ToString();
                        mdfe.NOMECONDUTOR2 = reader["NOMECONDUTOR2"].ToString();
                        mdfe.CPFCONDUTOR3 = reader["CPFCONDUTOR3"].ToString();
                        mdfe.NOMECONDUTOR3 = reader["NOMECONDUTOR3"].ToString();
                        mdfe.DataSaida = DateTime.Parse(reader["DataSaida"].ToString());

                    }

                    // No row means the header is missing: the method returns that message at once
                    // and skips the Filial load below.
                    if (!achou)
                        return "Não existe Mdfe " + mdfe.Seq.ToString() + " " + mdfe.Seq.ToString();
                }
                // This call sits after the reader's using block on purpose: the reader has been
                // disposed, since one connection can keep only one open reader at a time by
                // default, and FilialDAL.Ler reuses the same command.
                FilialDAL.Ler(mdfe.Filial, command);
            }
            catch (Exception excecao)
            {
                throw new Exception("MdfeDAL - Falha na leitura de cabeçalho de Mdfe. \n" + excecao.Message);
            }

            return msg;
        }

        /// <summary>
        /// Rebuilds mdfe.MdfeVeiculos from the MDFEVeiculo rows keyed by SeqMdfe. The list is
        /// cleared first so a repeated read on the same object does not duplicate entries. Every
        /// text field is trimmed and every numeric one is parsed from trimmed text, so a NULL in
        /// Tara, either capacity or RNTRCPROP throws. At least one vehicle is expected: zero rows
        /// yield a not-found message.
        /// </summary>
        private static string LerMdfeVeiculo(Mdfe mdfe, SqlCommand command)
        {
            string msg = "";
            string comandoSql = "";

            try
            {
                comandoSql = $"""
                SELECT Seq
                , Tipo
                , SEQMDFE
                , Transportadora
                , Placa
                , TARA
                , CAPACIDADEKG
                , CAPACIDADEM3
                , TIPORODADO
                , CARROCERIA
                , PAIS
                , UF
                , RENAVAM
                , CNPJPROP
                , RNTRCPROP
                , NOMEPROP
                , IEPROP
                , UFPROP
                , TIPOPROP
                , CARROCERIAPROP
                  FROM MDFEVeiculo
                  WHERE SeqMdfe = @SeqMdfe 
                """;

                mdfe.MdfeVeiculos.Clear();
                command.CommandText = comandoSql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqMdfe", mdfe.Seq));

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    bool achou = false;
                    while (reader.Read())
                    {
                        achou = true;
                        MdfeVeiculo mdfeVeiculo = new MdfeVeiculo();
                        mdfeVeiculo.Seq = int.Parse(reader["Seq"].ToString().Trim());
                        mdfeVeiculo.Tipo = reader["Tipo"].ToString().Trim();
                        mdfeVeiculo.SeqMdfe = int.Parse(reader["SEQMDFE"].ToString().Trim());
                        mdfeVeiculo.Transportadora = reader["Transportadora"].ToString().Trim();
                        mdfeVeiculo.Placa = reader["Placa"].ToString().Trim();
                        // The indexer uses "Tara" while the query selects TARA; the reader's name
                        // lookup falls back to a case-insensitive match, so both spell the same
                        // column.
                        mdfeVeiculo.Tara = decimal.Parse(reader["Tara"].ToString().Trim());
                        mdfeVeiculo.CapacidadeKG = decimal.Parse(reader["CAPACIDADEKG"].ToString().Trim());
                        mdfeVeiculo.CapacidadeM3 = decimal.Parse(reader["CAPACIDADEM3"].ToString().Trim());
                        mdfeVeiculo.TipoRodado = reader["TIPORODADO"].ToString().Trim();
                        mdfeVeiculo.Carroceria = reader["CARROCERIA"].ToString().Trim();
                        mdfeVeiculo.Pais = reader["PAIS"].ToString().Trim();
                        mdfeVeiculo.UF = reader["UF"].ToString().Trim();
                        mdfeVeiculo.Renavam = reader["RENAVAM"].ToString().Trim();
                        mdfeVeiculo.CNPJProp = reader["CNPJPROP"].ToString().Trim();
                        // RNTRCProp is read as decimal, unlike the header RNTRC, which is parsed
                        // as int.
                        mdfeVeiculo.RNTRCProp = decimal.Parse(reader["RNTRCPROP"].ToString().Trim());
                        mdfeVeiculo.NomeProp = reader["NOMEPROP"].ToString().Trim();
                        mdfeVeiculo.IEProp = reader["IEPROP"].ToString().Trim();
                        mdfeVeiculo.UFProp = reader["UFPROP"].ToString().Trim();
                        mdfeVeiculo.TipoProp = reader["TIPOPROP"].ToString().Trim();
                        mdfeVeiculo.CarroceriaProp = reader["CARROCERIAPROP"].ToString().Trim();
                        mdfe.MdfeVeiculos.Add(mdfeVeiculo);
                    }

                    if (!achou)
                        return "Não existe MdfeVeiculos " + mdfe.Seq;
                }
            }
            catch (Exception excecao)
            {
                throw new Exception("MdfeDAL - Falha na leitura de MdfeVeiculos. \n" + excecao.Message);
            }

            return msg;
        }

        /// <summary>
        /// Rebuilds mdfe.MdfeNotaDescargas ordered by municipality code, so notes of the same
        /// unloading municipality sit together in the list. The ChaveAvulsa column is stored in the
        /// ChaveNfe property, the same pairing the insert in IncluirMdfeFilhos uses in reverse.
        /// SeqNota must be non-null for int.Parse, and zero rows give a not-found message.
        /// </summary>
        private static string LerMdfeNotasDescarga(Mdfe mdfe, SqlCommand command)
        {
            string msg = "";
            string comandoSql = "";

            try
            {
                comandoSql = $"""
                SELECT Seq
                , SEQMDFE
                , CodMunicipio
                , SeqNota
                , ChaveAvulsa
                , Reentrega
                  FROM MDFENotaDescarga
                  WHERE SeqMdfe = @SeqMdfe 
                  Order by CodMunicipio 
                """;

                // Cleared before querying so the list ends up holding exactly the stored rows,
                // even when the object was read before.
                mdfe.MdfeNotaDescargas.Clear();
                command.CommandText = comandoSql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqMdfe", mdfe.Seq));

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    bool achou = false;
                    while (reader.Read())
                    {
                        achou = true;
                        MdfeNotaDescarga mdfeNota = new MdfeNotaDescarga();
                        mdfeNota.Seq = int.Parse(reader["Seq"].ToString().Trim());
                        mdfeNota.SeqMdfe = int.Parse(reader["SEQMDFE"].ToString().Trim());
                        mdfeNota.CodMunicipio = reader["CodMunicipio"].ToString().Trim();
                        mdfeNota.SeqNota = int.Parse(reader["SeqNota"].ToString().Trim());
                        mdfeNota.ChaveNfe = reader["ChaveAvulsa"].ToString().Trim();
                        mdfeNota.Reentrega = reader["Reentrega"].ToString().Trim();
                        mdfe.MdfeNotaDescargas.Add(mdfeNota);
                    }

                    if (!achou)
                        return "Não existe MdfeNotasDescarga " + mdfe.Seq;
                }
            }
            catch (Exception excecao)
            {
                throw new Exception("MdfeDAL - Falha na leitura de cabeçalho de Mdfe. \n" + excecao.Message);
            }

            return msg;
        }

        /// <summary>
        /// Rebuilds mdfe.MdfeUFPercursos in ascending Ordem, so the list order follows that column
        /// rather than insertion order. No rows leave the list empty and return an empty string;
        /// unlike the vehicle and note readers, a route is not required.
        /// </summary>
        private static string LerMdfeUfPercurso(Mdfe mdfe, SqlCommand command)
        {
            string msg = "";
            string comandoSql = "";

            try
            {
                comandoSql = $"""
                SELECT SEQMDFE
                , Pais
                , Estado
                , Ordem
                  FROM MDFEUFPercurso
                  WHERE SEQMDFE = @SeqMdfe 
                  ORDER BY Ordem 
                """;

                mdfe.MdfeUFPercursos.Clear();
                command.CommandText = comandoSql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqMdfe", mdfe.Seq));

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    bool achou = false;
                    while (reader.Read())
                    {
                        achou = true;
                        MdfeUFPercurso mdfeUFPercurso = new MdfeUFPercurso();
                        mdfeUFPercurso.SeqMdfe = int.Parse(reader["SEQMDFE"].ToString().Trim());
                        mdfeUFPercurso.Pais = reader["Pais"].ToString().Trim();
                        mdfeUFPercurso.Estado = reader["Estado"].ToString().Trim();
                        mdfeUFPercurso.Ordem = int.Parse(reader["Ordem"].ToString().Trim());
                        mdfe.MdfeUFPercursos.Add(mdfeUFPercurso);
                    }

                }
            }
            catch (Exception excecao)
            {
                throw new Exception("MdfeDAL - Falha na leitura de MDFEUFPercurso. \n" + excecao.Message);
            }

            return msg;
        }

        /// <summary>
        /// Rebuilds mdfe.MdfeMunicipiosCargas from MDFEMunicipiosCarga. At least one loading
        /// municipality is expected, so zero rows yield a not-found message. The query has no ORDER
        /// BY, so list order is whatever SQL Server returns.
        /// </summary>
        private static string LerMdfeMunicipiosCarga(Mdfe mdfe, SqlCommand command)
        {
            string msg = "";
            string comandoSql = "";

            try
            {
                comandoSql = $"""
                SELECT SeqMDFE, CodMunicipio
                  FROM MDFEMunicipiosCarga
                  WHERE SEQMDFE = @SeqMdfe 
                """;

                mdfe.MdfeMunicipiosCargas.Clear();
                command.CommandText = comandoSql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqMdfe", mdfe.Seq));

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    bool achou = false;
                    while (reader.Read())
                    {
                        achou = true;
                        MdfeMunicipiosCarga mdfeCarga = new MdfeMunicipiosCarga();
                        mdfeCarga.SeqMdfe = int.Parse(reader["SEQMDFE"].ToString().Trim());
                        mdfeCarga.CodMunicipio = reader["CodMunicipio"].ToString().Trim();
                        mdfe.MdfeMunicipiosCargas.Add(mdfeCarga);
                    }

                    if (!achou)
                        return "Não existe MDFEMunicipiosCarga " + mdfe.Seq;
                }
            }
            catch (Exception excecao)
            {
                throw new Exception("MdfeDAL - Falha na leitura de MDFEMunicipiosCarga. \n" + excecao.Message);
            }

            return msg;
        }

        /// <summary>
        /// Rebuilds mdfe.MdfeLacres; seals are optional, so an empty result leaves the list empty
        /// without a message.
        /// </summary>
        private static string LerMdfeLacre(Mdfe mdfe, SqlCommand command)
        {
            string msg = "";
            string comandoSql = "";

            try
            {
                comandoSql = $"""
                SELECT SeqMDFE, Lacre
                  FROM MDFELacre
                  WHERE SEQMDFE = @SeqMdfe 
                """;

                mdfe.MdfeLacres.Clear();
                command.CommandText = comandoSql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqMdfe", mdfe.Seq));

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        MdfeLacre mdfeLacre = new MdfeLacre();
                        mdfeLacre.SeqMdfe = int.Parse(reader["SeqMDFE"].ToString().Trim());
                        mdfeLacre.Lacre = reader["Lacre"].ToString().Trim();
                        mdfe.MdfeLacres.Add(mdfeLacre);
                    }
                }
            }
            catch (Exception excecao)
            {
                throw new Exception("MdfeDAL - Falha na leitura de MDFELacre. \n" + excecao.Message);
            }

            return msg;
        }

        /// <summary>
        /// Rebuilds mdfe.MdfeValePedagios; vouchers are optional like seals. Valor must be non-null
        /// and parseable as decimal, or the read fails with the voucher prefix.
        /// </summary>
        private static string LerMdfeValePedagio(Mdfe mdfe, SqlCommand command)
        {
            string msg = "";
            string comandoSql = "";

            try
            {
                comandoSql = $"""
                SELECT Seq, SeqMDFE, CNPJFornec, CNPJPagto, NroCompra, Valor
                  FROM MDFEValePedagio
                  WHERE SeqMDFE = @SeqMdfe 
                """;

                mdfe.MdfeValePedagios.Clear();
                command.CommandText = comandoSql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqMdfe", mdfe.Seq));

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        MdfeValePedagio mdfeValePedagio = new MdfeValePedagio();
                        mdfeValePedagio.Seq = int.Parse(reader["Seq"].ToString().Trim());
                        mdfeValePedagio.SeqMdfe = int.Parse(reader["SeqMDFE"].ToString().Trim());
                        mdfeValePedagio.CNPJFornec = reader["CNPJFornec"].ToString().Trim();
                        mdfeValePedagio.CNPJPagto = reader["CNPJPagto"].ToString().Trim();
                        mdfeValePedagio.NroCompra = reader["NroCompra"].ToString().Trim();
                        mdfeValePedagio.Valor = decimal.Parse(reader["Valor"].ToString().Trim());
                        mdfe.MdfeValePedagios.Add(mdfeValePedagio);
                    }
                }
            }
            catch (Exception excecao)
            {
                throw new Exception("MdfeDAL - Falha na leitura de MDFEValePedagio. \n" + excecao.Message);
            }

            return msg;
        }

        /// <summary>
        /// Checks whether an MDFE row with this Seq exists, on a connection of its own, returning
        /// an empty string when it does and a message when it does not; it never reads the row's
        /// data.
        /// </summary>
        public static string VerSeExiste(int seq)
        {
            string msg = "";
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {

                    string comandoSql = "";
                    comandoSql += @"  select top 1 ";
                    comandoSql += @"  Mdfe.Seq ";
                    comandoSql += @"  from Mdfe ";
                    comandoSql += @"  where Mdfe.Seq = @Seq ";

                    command.CommandText = comandoSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Seq", seq));

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        bool achou = false;
                        while (reader.Read())
                        {
                            achou = true;
                        }

                        // msg stays empty when at least one row came back.
                        if (!achou)
                            msg = "Não existe manifesto eletrônico  com este seq.";
                    }
                }
                catch (Exception excecao)
                {
                    throw new Exception("MdfeDAL - Falha na consistencia de mdfe via seq.\n" + excecao.Message);
                }

                return msg;
            }
        }

        /// <summary>
        /// Looks up a manifest by its Filial, Serie and Numero and returns its Seq, or 0 when none
        /// matches, so callers test for zero instead of a message.
        /// </summary>
        public static int VerSeExiste(string filial, string serie, int numero)
        {
            int seq = 0;
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {

                    string comandoSql = "";
                    comandoSql += @"  select top 1 ";
                    comandoSql += @"  Mdfe.Seq ";
                    comandoSql += @"  from Mdfe ";
                    comandoSql += @" where Mdfe.Filial = @Filial ";
                    comandoSql += @"   and Mdfe.Serie  = @Serie  ";
                    comandoSql += @"   and Mdfe.Numero = @Numero ";

                    command.CommandText = comandoSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Filial", filial));
                    command.Parameters.Add(new SqlParameter("@Serie", serie));
                    command.Parameters.Add(new SqlParameter("@Numero", numero));

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // With TOP 1 the loop runs at most once, so seq ends as either 0 or
                            // the found Seq.
                            seq = int.Parse(reader["Seq"].ToString().Trim());
                        }
                    }
                }
                catch (Exception excecao)
                {
                    throw new Exception("MdfeDAL - Falha na consistencia de Mdfe via seq.\n" + excecao.Message);
                }

                return seq;
            }
        }


        /// <summary>
        /// Returns one more than the highest Numero stored for the filial and series. MAX over no
        /// rows gives NULL, which COALESCE turns into 0, so the aggregate always yields one row:
        /// with numbers 1 to 57 stored the result is 58, and for a new series it is 1. It opens its
        /// own connection instead of using any caller's command or transaction.
        /// </summary>
        public static int GetProximoNumero(string filial, string serie)
        {
            int numero = 0;
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    try
                    {
                        connection.Open();
                        string comandoSql = "";
                        comandoSql += @"select coalesce((max(Mdfe.Numero)), 0) as Numero
                                        from Mdfe
                                        where Mdfe.Filial = @Filial
                                        and Mdfe.Serie = @Serie";
                        command.CommandText = comandoSql;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Filial", filial));
                        command.Parameters.Add(new SqlParameter("@Serie", serie));

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                numero = int.Parse(reader["Numero"].ToString());
                            }
                        }
                    }
                    catch (Exception excecao)
                    {
                        throw new Exception("MDFeDAL Falha na procura de próximo número de manifesto \n" + excecao.Message);
                    }
                }
            }

            return numero = numero + 1;
        }

        /// <summary>
        /// Returns a grid of notes that can be attached to a manifest, each marked 'N' in
        /// Selecionado. Municipality, state and code come from a Variantes row of class 'E' when
        /// the customer line has one, else from the customer's own municipality. The MDFE join
        /// carries Status = 'N' in its ON clause, so a note linked only to manifests of another
        /// status still appears, with NumeroMDFE coalesced to 0. A note referenced by several
        /// MDFENotaDescarga rows appears once per such row.
        /// </summary>
        public static DataTable ObtemNotasMdfe(List<Tuple<string, string>> parametros)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // where 1 = 1 lets the filters below be appended each starting with "and",
                        // as the CmNotasSemMdfe clause does.
                        string comandoSql = @"Select 'N' as Selecionado, MV.Seq as ID, MV.Filial, MV.Serie, MV.Numero, 
                        MV.Fato, MV.DataEmissao, MVClifor.Clifor + ' - ' + Clifor.NomeReduzido as Agente,
                        MV.Valor, 
                        Case when Variantes.cidade is null then Municipios.Nome else Variantes.cidade end as Municipio,
                        Case when Variantes.cidade is null then Clifor.Estado else Variantes.Estado end as Estado,
                        MVTransportadoras.PesoBruto, MV.ChaveNFe,
                        Coalesce(MDFE.Numero, 0) as NumeroMDFE,
                        Case when Variantes.cidade is null then Clifor.CodigoMunicipio else Variantes.CodigoMunicipio end as codigo
                        from MV 
                        inner join MVClifor on MVClifor.seqnota = mv.seq 
                        inner join Clifor on Clifor.codigo = MVClifor.Clifor
                        inner join Municipios on Municipios.codigo = Clifor.CodigoMunicipio
                        inner join MVTransportadoras on MVTransportadoras.SeqNota = MV.Seq
                        left join MDFENotaDescarga on MDFENotaDescarga.SeqNota = MV.Seq
                        left join MDFE on MDFE.Seq = MDFENotaDescarga.SeqMDFe
                        and MDFE.Status = 'N'
                        left join Variantes on Variantes.Codigo = MVClifor.Variante and Variantes.Classe = 'E'
                        where 1 = 1 ";

                        // Each tuple pairs a filter name with its value. CmNotasSemMdfe is handled
                        // here: "True" keeps only rows whose joined MDFE.Numero is null, and any
                        // other value adds nothing. For the other names a value of "*" means no
                        // filter, and the rest are turned into SQL text by
                        // UtilPersistencia.GetWhere and appended to the query.
                        foreach (Tuple<string, string> item in parametros)
                        {
                            if (item.Item1.Trim().Equals("CmNotasSemMdfe"))
                            {
                                if (item.Item2.Trim().Equals("True"))
                                    comandoSql += " and  MDFE.Numero is null ";
                            }
                            else if (!item.Item2.Trim().Equals("*"))
                                comandoSql += UtilPersistencia.GetWhere(item.Item1, item.Item2);
                        }


                        command.CommandText = comandoSql;
                        connection.Open();
                        // The connection is opened before Fill, so Fill leaves it open and it is
                        // closed explicitly; the single result set lands in Tables[0].
                        SqlDataAdapter sqlData = new SqlDataAdapter(command);
                        DataSet dataDs = new DataSet();
                        sqlData.Fill(dataDs);
                        connection.Close();
                        return dataDs.Tables[0];
                    }
                }
            }
            catch (Exception excecao)
            {
                // Query failures and filter-building failures both land here and get the same
                // message.
                throw new Exception("Falha ao obter notas para o MDfe." + Environment.NewLine + excecao.Message);
            }
        }

        /// <summary>
        /// Returns the notes already attached to this manifest, marked 'S', with the same column
        /// names in the same order as ObtemNotasMdfe, so rows of both tables line up column for
        /// column. Municipality and state come from the code stored on each unloading row, and
        /// PesoBruto is the header's gross weight repeated on every row. Inner joins drop any
        /// unloading row whose note, customer or municipality is missing.
        /// </summary>
        public static DataTable ObtemNotasDoMdfe(Mdfe mdfe)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        string comandoSql = @"Select 'S' as Selecionado, MV.Seq as ID, MV.Filial, MV.Serie, MV.Numero, 
                        MV.Fato, MV.DataEmissao, MVClifor.Clifor 
                        + ' - ' + Clifor.NomeReduzido as Agente, 
                        MV.Valor, Municipios.Nome as Municipio, Municipios.Estado, 
                        MDFE.PesoBruto, MV.ChaveNFe, 
                        Coalesce(MDFE.Numero, 0) as NumeroMDFE,
                        Municipios.codigo
                        from MDFE 
                        inner join MDFENotaDescarga on MDFENotaDescarga.SeqMDFe = MDFE.Seq
                        inner join Municipios on Municipios.codigo = MDFENotaDescarga.CodMunicipio
                        inner join MV on MV.Seq = MDFENotaDescarga.SeqNota
                        inner join MVClifor on MVClifor.seqnota = mv.seq 
                        inner join Clifor on Clifor.codigo = MVClifor.Clifor
                        where MDFE.Seq = @SeqMdfe";

                        command.CommandText = comandoSql;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@SeqMdfe", mdfe.Seq));
                        connection.Open();
                        SqlDataAdapter sqlData = new SqlDataAdapter(command);
                        DataSet dataDs = new DataSet();
                        sqlData.Fill(dataDs);
                        connection.Close();
                        return dataDs.Tables[0];
                    }
                }
            }
            catch (Exception excecao)
            {
                throw new Exception("Falha ao obter notas para o MDfe." + Environment.NewLine + excecao.Message);
            }
        }

        /// <summary>
        /// Validates, then inserts the manifest and all its children in one transaction. Consistir
        /// and ConsistirDuplicidade both run before any connection is opened, and their combined
        /// text, one problem per line, is thrown as a single exception. Any failure while writing
        /// escapes the using blocks, whose disposal rolls the uncommitted transaction back, so no
        /// partial manifest is kept. The log entry is written only after the transaction block
        /// ends.
        /// </summary>
        public static string Incluir(Mdfe mdfe)
        {
            string msg = Consistir(mdfe);
            msg += ConsistirDuplicidade(mdfe);

            // Validation messages end with line breaks, so any non-empty text means at least one
            // rule failed.
            if (!msg.Equals(""))
            {
                throw new Exception("MdfeDAL - Erros detectados na inclusão de Mdfe.\n" + msg);
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    connection.Open();

                    using (SqlTransaction transaction = connection.BeginTransaction())
                    {
                        using (SqlCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            msg = Incluir(mdfe, command);
                            // The inner Incluir returns an empty string or throws, so the commit
                            // runs whenever no exception occurred.
                            if (msg.Equals(""))
                            {
                                transaction.Commit();
                            }
                        }
                    }
                }
                catch (Exception excecao)
                {
                    // msg is appended, but here it holds only what the inner call returned, since
                    // validation errors were already thrown above.
                    throw new Exception("MdfeDAL - Falha na gravação de mdfe.\n" + excecao.Message + Environment.NewLine + msg);
                }

                // The log key is filial, series and number separated by spaces, e.g. "01 1 58",
                // and the Seq produced by the insert is logged alongside it.
                LoggDAL.Incluir("MDFE", mdfe.Filial.Codigo.Trim() + " " + mdfe.Serie.Codigo.Trim() + " " + mdfe.Numero.ToString(), "INCL", mdfe.Seq.ToString());
            }
            return msg;
        }

        /// <summary>
        /// Inserts the header on the caller's command, which must be open and, to be atomic,
        /// enlisted in the caller's transaction; then it inserts the children with the new Seq.
        /// ValorCarga is cut, not rounded, to two decimals and PesoBruto to four, and both cut
        /// values stay on the object. A Numero of zero is replaced by the next free number before
        /// its parameter is built.
        /// </summary>
        public static string Incluir(Mdfe mdfe, SqlCommand command)
        {
            string msg = "";
            string comandoSql = "";

            try
            {
                // decimal.Truncate drops the fraction toward zero: 1234.5678 × 100 = 123456.78 →
                // 123456 → 1234.56; a weight of 12.345678 becomes 123456.78 → 123456 → 12.3456; a
                // value of -1.239 becomes -1.23.
                mdfe.ValorCarga = decimal.Truncate(mdfe.ValorCarga * 100) / 100;
                mdfe.PesoBruto = decimal.Truncate(mdfe.PesoBruto * 10000) / 10000;

                comandoSql += " insert into MDFE ( ";
                comandoSql += " Filial,";
                comandoSql += " Serie,";
                comandoSql += " Numero,";
                comandoSql += " Modalidade,";
                comandoSql += " DataEmissao,";
                comandoSql += " PaisCarga,";
                comandoSql += " UFCarga,";
                comandoSql += " PaisDescarga,";
                comandoSql += " UFDescarga,";
                comandoSql += " DataHoraInicio,";
                comandoSql += " Status,";
                comandoSql += " DataHoraAutorizacao,";
                comandoSql += " ValorCarga,";
                comandoSql += " UnidMedida,";
                comandoSql += " PesoBruto,";
                comandoSql += " FormaEmissao,";
                comandoSql += " TipoTransp,";
                comandoSql += " Chave,";
                comandoSql += " Protocolo,";
                comandoSql += " CSTAT,";
                comandoSql += " Justificativa,";
                comandoSql += " InfAdicional,";
                comandoSql += " InfAdFisco,";
                comandoSql += " DataHoraEncerra,";
                comandoSql += " MunicipioEncerra,";
                comandoSql += " PaisEncerra,";
                comandoSql += " UFEncerra,";
                comandoSql += " UsuarioEncerra,";
                comandoSql += " CNPJAUTORIZADO1,";
                comandoSql += " CNPJAUTORIZADO2,";
                comandoSql += " CNPJAUTORIZADO3,";
                comandoSql += " RNTRC,";
                comandoSql += " CIOT,";
                comandoSql += " CIOTCNPJ,";
                comandoSql += " CODAGPORTO,";
                comandoSql += " CPFCONDUTOR1,";
                comandoSql += " NOMECONDUTOR1,";
                comandoSql += " CPFCONDUTOR2,";
                comandoSql += " NOMECONDUTOR2,";
                comandoSql += " CPFCONDUTOR3,";
                comandoSql += " NOMECONDUTOR3,";
                comandoSql += " DataSaida ";
                comandoSql += " ) Values ( ";
                comandoSql += " @Filial,";
                comandoSql += " @Serie,";
                comandoSql += " @Numero,";
                comandoSql += " @Modalidade,";
                comandoSql += " @DataEmissao,";
                comandoSql += " @PaisCarga,";
                comandoSql += " @UFCarga,";
                comandoSql += " @PaisDescarga,";
                comandoSql += " @UFDescarga,";
                comandoSql += " @DataHoraInicio,";
                comandoSql += " @Status,";
                comandoSql += " @DataHoraAutorizacao,";
                comandoSql += " @ValorCarga,";
                comandoSql += " @UnidMedida,";
                comandoSql += " @PesoBruto,";
                comandoSql += " @FormaEmissao,";
                comandoSql += " @TipoTransp,";
                comandoSql += " @Chave,";
                comandoSql += " @Protocolo,";
                comandoSql += " @CSTAT,";
                comandoSql += " @Justificativa,";
                comandoSql += " @InfAdicional,";
                comandoSql += " @InfAdFisco,";
                comandoSql += " @DataHoraEncerra,";
                comandoSql += " @MunicipioEncerra,";
                comandoSql += " @PaisEncerra,";
                comandoSql += " @UFEncerra,";
                comandoSql += " @UsuarioEncerra,";
                comandoSql += " @CNPJAUTORIZADO1,";
                comandoSql += " @CNPJAUTORIZADO2,";
                comandoSql += " @CNPJAUTORIZADO3,";
                comandoSql += " @RNTRC,";
                comandoSql += " @CIOT,";
                comandoSql += " @CIOTCNPJ,";
                comandoSql += " @CODAGPORTO,";
                comandoSql += " @CPFCONDUTOR1,";
                comandoSql += " @NOMECONDUTOR1,";
                comandoSql += " @CPFCONDUTOR2,";
                comandoSql += " @NOMECONDUTOR2,";
                comandoSql += " @CPFCONDUTOR3,";
                comandoSql += " @NOMECONDUTOR3,";
                comandoSql += " @DataSaida";
                // The trailing SELECT SCOPE_IDENTITY() returns the identity generated by this
                // insert in this scope, which ExecuteScalar reads as the first column of the first
                // row; it arrives as a decimal, and Convert.ToInt32 stores it in mdfe.Seq.
                comandoSql += "); select Scope_Identity(); ";

                command.CommandText = comandoSql;
                command.Parameters.Clear();
                // Numbering happens after the command text is built but before @Numero is added,
                // so the parameter carries the assigned number and mdfe.Numero keeps it for the
                // log line in Incluir.
                if (mdfe.Numero == 0)
                {
                    mdfe.Numero = GetProximoNumero(mdfe.Filial.Codigo, mdfe.Serie.Codigo);
                }
                // Filial and Serie codes are trimmed before storing, so padding held in the object
                // does not reach the table.
                command.Parameters.Add(new SqlParameter("@Filial", mdfe.Filial.Codigo.Trim()));
                command.Parameters.Add(new SqlParameter("@Serie", mdfe.Serie.Codigo.Trim()));
                command.Parameters.Add(new SqlParameter("@Numero", mdfe.Numero));
                command.Parameters.Add(new SqlParameter("@Modalidade", mdfe.Modalidade));
                command.Parameters.Add(new SqlParameter("@DataEmissao", mdfe.DataEmissao));
                command.Parameters.Add(new SqlParameter("@PaisCarga", mdfe.PaisCarga));
                command.Parameters.Add(new SqlParameter("@UFCarga", mdfe.UFCarga));
                command.Parameters.Add(new SqlParameter("@PaisDescarga", mdfe.PaisDescarga));
                command.Parameters.Add(new SqlParameter("@UFDescarga", mdfe.UFDescarga));
                command.Parameters.Add(new SqlParameter("@DataHoraInicio", mdfe.DataHoraInicio));
                command.Parameters.Add(new SqlParameter("@Status", mdfe.Status));
                // GetDBNull wraps the optional dates and closure fields, the same helper used for
                // them in Alterar and Encerrar; the other fields are sent as they are.
                command.Parameters.Add(new SqlParameter("@DataHoraAutorizacao", global::Modelo._Util.Util.GetDBNull<DateTime?>(mdfe.DataHoraAutorizacao)));
                command.Parameters.Add(new SqlParameter("@ValorCarga", mdfe.ValorCarga));
                command.Parameters.Add(new SqlParameter("@UnidMedida", mdfe.UnidMedida));
                command.Parameters.Add(new SqlParameter("@PesoBruto", mdfe.PesoBruto));
                command.Parameters.Add(new SqlParameter("@FormaEmissao", mdfe.FormaEmissao));
                command.Parameters.Add(new SqlParameter("@TipoTransp", mdfe.TipoTransp));
                command.Parameters.Add(new SqlParameter("@Chave", mdfe.Chave));
                command.Parameters.Add(new SqlParameter("@Protocolo", mdfe.Protocolo));
                command.Parameters.Add(new SqlParameter("@CSTAT", mdfe.CSTAT));
                command.Parameters.Add(new SqlParameter("@Justificativa", mdfe.Justificativa));
                command.Parameters.Add(new SqlParameter("@InfAdicional", mdfe.InfAdicional));
                command.Parameters.Add(new SqlParameter("@InfAdFisco", mdfe.InfAdFisco));
                command.Parameters.Add(new SqlParameter("@DataHoraEncerra", global::Modelo._Util.Util.GetDBNull<DateTime?>(mdfe.DataHoraEncerra)));
                command.Parameters.Add(new SqlParameter("@MunicipioEncerra", global::Modelo._Util.Util.GetDBNull(mdfe.MunicipioEncerra)));
                command.Parameters.Add(new SqlParameter("@PaisEncerra", global::Modelo._Util.Util.GetDBNull(mdfe.PaisEncerra)));
                command.Parameters.Add(new SqlParameter("@UFEncerra", global::Modelo._Util.Util.GetDBNull(mdfe.UFEncerra)));
                command.Parameters.Add(new SqlParameter("@UsuarioEncerra", global::Modelo._Util.Util.GetDBNull(mdfe.UsuarioEncerra)));
                command.Parameters.Add(new SqlParameter("@CNPJAUTORIZADO1", mdfe.CNPJAUTORIZADO1));
                command.Parameters.Add(new SqlParameter("@CNPJAUTORIZADO2", mdfe.CNPJAUTORIZADO2));
                command.Parameters.Add(new SqlParameter("@CNPJAUTORIZADO3", mdfe.CNPJAUTORIZADO3));
                command.Parameters.Add(new SqlParameter("@RNTRC", mdfe.RNTRC));
                command.Parameters.Add(new SqlParameter("@CIOT", mdfe.CIOT));
                command.Parameters.Add(new SqlParameter("@CIOTCNPJ", mdfe.CIOTCNPJ));
                command.Parameters.Add(new SqlParameter("@CODAGPORTO", mdfe.CODAGPORTO));
                command.Parameters.Add(new SqlParameter("@CPFCONDUTOR1", mdfe.CPFCONDUTOR1));
                // CPF parameters are added before the names, unlike the column list; SqlClient
                // binds by name, so the order of Add calls does not matter.
                command.Parameters.Add(new SqlParameter("@CPFCONDUTOR2", mdfe.CPFCONDUTOR2));
                command.Parameters.Add(new SqlParameter("@CPFCONDUTOR3", mdfe.CPFCONDUTOR3));
                command.Parameters.Add(new SqlParameter("@NOMECONDUTOR1", mdfe.NOMECONDUTOR1));
                command.Parameters.Add(new SqlParameter("@NOMECONDUTOR2", mdfe.NOMECONDUTOR2));
                command.Parameters.Add(new SqlParameter("@NOMECONDUTOR3", mdfe.NOMECONDUTOR3));
                command.Parameters.Add(new SqlParameter("@DataSaida", global::Modelo._Util.Util.GetDBNull<DateTime?>(mdfe.DataSaida)));
                mdfe.Seq = Convert.ToInt32(command.ExecuteScalar());
            }
            catch (Exception excecao)
            {
                // comandoSql is reused to hold a short summary of key values that is appended to
                // the rethrown message; the insert text itself is not included.
                comandoSql = "";
                comandoSql += "\nFilial " + mdfe.Filial.Codigo;
                comandoSql += "\nSerie " + mdfe.Serie;
                comandoSql += "\nNumero " + mdfe.Numero.ToString();
                comandoSql += "\nValorCarga " + mdfe.ValorCarga.ToString();
                throw new Exception("MdfeDAL - Falha na gravação de cabeçalho de manifesto\n" + excecao.Message + comandoSql);
            }

            // Children are written outside the header's try block, so their failures carry the
            // child-specific prefixes from IncluirMdfeFilhos instead of the header one; they need
            // the Seq set just above.
            IncluirMdfeFilhos(mdfe, command);

            return msg;
        }

        /// <summary>
        /// Inserts every item of the six child lists, keyed by mdfe.Seq, reusing the one command
        /// and clearing its parameters for each row. Each table has its own try so the thrown
        /// message names the table that failed, and the first failure stops the rest. Seq values
        /// held in child objects are in no insert column list, and whatever Seq the database
        /// assigns is not written back to the objects. Empty lists insert nothing.
        /// </summary>
        private static void IncluirMdfeFilhos(Mdfe mdfe, SqlCommand command)
        {
            string comandoSql = "";

            try
            {
                // Tables are filled in this fixed order: loading municipalities, seals, unloading
                // notes, route states, vouchers, vehicles.
                foreach (MdfeMunicipiosCarga mdfeCarga in mdfe.MdfeMunicipiosCargas)
                {
                    comandoSql = "";
                    comandoSql += "  insert into MDFEMunicipiosCarga ( ";
                    comandoSql += "  SeqMdfe,  ";
                    comandoSql += "  CodMunicipio ";
                    comandoSql += "  ) values ( ";
                    comandoSql += "  @SeqMdfe,  ";
                    comandoSql += "  @CodMunicipio ";
                    comandoSql += "  ) ";

                    command.CommandText = comandoSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@SeqMdfe", mdfe.Seq));
                    command.Parameters.Add(new SqlParameter("@CodMunicipio", mdfeCarga.CodMunicipio));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception excecao)
            {
                throw new Exception("MdfeDAL - Falha na gravação de MDFEMunicipiosCarga. \n" + excecao.Message);
            }

            try
            {
                foreach (MdfeLacre mdfeLacre in mdfe.MdfeLacres)
                {
                    comandoSql = "";
                    comandoSql += "  insert into MDFELacre ( ";
                    comandoSql += "  SeqMdfe,  ";
                    comandoSql += "  Lacre ";
                    comandoSql += "  ) values ( ";
                    comandoSql += "  @SeqMdfe,  ";
                    comandoSql += "  @Lacre ";
                    comandoSql += "  ) ";
                    command.CommandText = comandoSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@SeqMdfe", mdfe.Seq));
                    command.Parameters.Add(new SqlParameter("@Lacre", mdfeLacre.Lacre));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception excecao)
            {
                throw new Exception("MdfeDAL - Falha na gravação de MDFELacre. \n" + excecao.Message);
            }

            try
            {
                // ChaveNfe is written into the ChaveAvulsa column, the same pairing
                // LerMdfeNotasDescarga uses when reading.
                foreach (MdfeNotaDescarga mdfeNota in mdfe.MdfeNotaDescargas)
                {
                    comandoSql = "insert into MDFENotaDescarga ( ";
                    comandoSql += "  SeqMdfe, ";
                    comandoSql += "  CodMunicipio, ";
                    comandoSql += "  SeqNota, ";
                    comandoSql += "  ChaveAvulsa, ";
                    comandoSql += "  Reentrega ";
                    comandoSql += "  ) values ( ";
                    comandoSql += "  @SeqMdfe,  ";
                    comandoSql += "  @CodMunicipio, ";
                    comandoSql += "  @SeqNota, ";
                    comandoSql += "  @ChaveAvulsa, ";
                    comandoSql += "  @Reentrega ";
                    comandoSql += "  ) ";
                    command.CommandText = comandoSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@SeqMdfe", mdfe.Seq));
                    command.Parameters.Add(new SqlParameter("@CodMunicipio", mdfeNota.CodMunicipio));
                    command.Parameters.Add(new SqlParameter("@SeqNota", mdfeNota.SeqNota));
                    command.Parameters.Add(new SqlParameter("@ChaveAvulsa", mdfeNota.ChaveNfe));
                    command.Parameters.Add(new SqlParameter("@Reentrega", mdfeNota.Reentrega));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception excecao)
            {
                throw new Exception("MdfeDAL - Falha na gravação de MDFENotaDescarga . \n" + excecao.Message);
            }

            try
            {
                // Ordem is written as held in each object; nothing here renumbers the route, so
                // the caller's values decide the order LerMdfeUfPercurso returns.
                foreach (MdfeUFPercurso mdfeUFPercurso in mdfe.MdfeUFPercursos)
                {
                    comandoSql = "insert into MDFEUFPercurso ( ";
                    comandoSql += "  SeqMdfe,  ";
                    comandoSql += "  Pais, ";
                    comandoSql += "  Estado, ";
                    comandoSql += "  Ordem ";
                    comandoSql += "  ) values ( ";
                    comandoSql += "  @SeqMdfe,  ";
                    comandoSql += "  @Pais, ";
                    comandoSql += "  @Estado, ";
                    comandoSql += "  @Ordem ";
                    comandoSql += "  ) ";
                    command.CommandText = comandoSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@SeqMdfe", mdfe.Seq));
                    command.Parameters.Add(new SqlParameter("@Pais", mdfeUFPercurso.Pais));
                    command.Parameters.Add(new SqlParameter("@Estado", mdfeUFPercurso.Estado));
                    command.Parameters.Add(new SqlParameter("@Ordem", mdfeUFPercurso.Ordem));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception excecao)
            {
                throw new Exception("MdfeDAL - Falha na gravação de MDFEUFPercurso. \n" + excecao.Message);
            }

            try
            {
                // Valor is sent as held in each voucher, without the truncation applied to the
                // header amounts.
                foreach (MdfeValePedagio mdfePedagio in mdfe.MdfeValePedagios)
                {
                    comandoSql = "insert into MDFEValePedagio ( ";
                    comandoSql += "  SeqMdfe,  ";
                    comandoSql += "  CNPJFornec, ";
                    comandoSql += "  CNPJPagto, ";
                    comandoSql += "  NroCompra, ";
                    comandoSql += "  Valor ";
                    comandoSql += "  ) values ( ";
                    comandoSql += "  @SeqMdfe,  ";
                    comandoSql += "  @CNPJFornec, ";
                    comandoSql += "  @CNPJPagto, ";
                    comandoSql += "  @NroCompra, ";
                    comandoSql += "  @Valor ";
                    comandoSql += "  ) ";
                    command.CommandText = comandoSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@SeqMdfe", mdfe.Seq));
                    command.Parameters.Add(new SqlParameter("@CNPJFornec", mdfePedagio.CNPJFornec));
                    command.Parameters.Add(new SqlParameter("@CNPJPagto", mdfePedagio.CNPJPagto));
                    command.Parameters.Add(new SqlParameter("@NroCompra", mdfePedagio.NroCompra));
                    command.Parameters.Add(new SqlParameter("@Valor", mdfePedagio.Valor));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception excecao)
            {
                throw new Exception("MdfeDAL - Falha na gravação de MDFEValePedagio. \n" + excecao.Message);
            }

            try
            {
                // Only Transportadora among the vehicle fields goes through GetDBNull, and it is
                // also the one field ConsistirTransportadora lets be blank.
                foreach (MdfeVeiculo mdfeVeiculo in mdfe.MdfeVeiculos)
                {
                    comandoSql = "insert into MdfeVeiculo ( ";
                    comandoSql += " Tipo,  ";
                    comandoSql += " SeqMdfe,  ";
                    comandoSql += " Transportadora, ";
                    comandoSql += " Placa, ";
                    comandoSql += " Tara, ";
                    comandoSql += " CapacidadeKg, ";
                    comandoSql += " CapacidadeM3, ";
                    comandoSql += " TipoRodado, ";
                    comandoSql += " Carroceria, ";
                    comandoSql += " Pais, ";
                    comandoSql += " UF, ";
                    comandoSql += " Renavam, ";
                    comandoSql += " CnpjProp, ";
                    comandoSql += " RntrcProp, ";
                    comandoSql += " NomeProp, ";
                    comandoSql += " IeProp, ";
                    comandoSql += " UFProp, ";
                    comandoSql += " TipoProp, ";
                    comandoSql += " CarroceriaProp ";
                    comandoSql += " ) values ( ";
                    comandoSql += " @Tipo,  ";
                    comandoSql += " @SeqMdfe,  ";
                    comandoSql += " @Transportadora, ";
                    comandoSql += " @Placa, ";
                    comandoSql += " @Tara, ";
                    comandoSql += " @CapacidadeKg, ";
                    comandoSql += " @CapacidadeM3, ";
                    comandoSql += " @TipoRodado, ";
                    comandoSql += " @Carroceria, ";
                    comandoSql += " @Pais, ";
                    comandoSql += " @UF, ";
                    comandoSql += " @Renavam, ";
                    comandoSql += " @CnpjProp, ";
                    comandoSql += " @RntrcProp, ";
                    comandoSql += " @NomeProp, ";
                    comandoSql += " @IeProp, ";
                    comandoSql += " @UfProp, ";
                    comandoSql += " @TipoProp, ";
                    comandoSql += " @CarroceriaProp ";
                    comandoSql += " ) ";
                    command.CommandText = comandoSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Tipo", mdfeVeiculo.Tipo));
                    command.Parameters.Add(new SqlParameter("@SeqMdfe", mdfe.Seq));
                    command.Parameters.Add(new SqlParameter("@Transportadora", global::Modelo._Util.Util.GetDBNull(mdfeVeiculo.Transportadora)));
                    command.Parameters.Add(new SqlParameter("@Placa", mdfeVeiculo.Placa));
                    command.Parameters.Add(new SqlParameter("@Tara", mdfeVeiculo.Tara));
                    command.Parameters.Add(new SqlParameter("@CapacidadeKg", mdfeVeiculo.CapacidadeKG));
                    command.Parameters.Add(new SqlParameter("@CapacidadeM3", mdfeVeiculo.CapacidadeM3));
                    command.Parameters.Add(new SqlParameter("@TipoRodado", mdfeVeiculo.TipoRodado));
                    command.Parameters.Add(new SqlParameter("@Carroceria", mdfeVeiculo.Carroceria));
                    command.Parameters.Add(new SqlParameter("@Pais", mdfeVeiculo.Pais));
                    command.Parameters.Add(new SqlParameter("@UF", mdfeVeiculo.UF));
                    command.Parameters.Add(new SqlParameter("@Renavam", mdfeVeiculo.Renavam));
                    command.Parameters.Add(new SqlParameter("@CnpjProp", mdfeVeiculo.CNPJProp));
                    command.Parameters.Add(new SqlParameter("@RntrcProp", mdfeVeiculo.RNTRCProp));
                    command.Parameters.Add(new SqlParameter("@NomeProp", mdfeVeiculo.NomeProp));
                    command.Parameters.Add(new SqlParameter("@IeProp", mdfeVeiculo.IEProp));
                    command.Parameters.Add(new SqlParameter("@UfProp", mdfeVeiculo.UFProp));
                    command.Parameters.Add(new SqlParameter("@TipoProp", mdfeVeiculo.TipoProp));
                    command.Parameters.Add(new SqlParameter("@CarroceriaProp", mdfeVeiculo.CarroceriaProp));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception excecao)
            {
                throw new Exception("MdfeDAL - Falha na gravação de MdfeVeiculo . \n" + excecao.Message);
            }
        }

        /// <summary>
        /// Validates with Consistir only, then rewrites header and children in one transaction. The
        /// duplicate check is left out because ConsistirDuplicidade does not exclude the row's own
        /// Seq, so an unchanged manifest would match its own row. Failure anywhere rolls back
        /// through disposal of the uncommitted transaction.
        /// </summary>
        public static string Alterar(Mdfe mdfe)
        {
            string msg = Consistir(mdfe);
            if (!msg.Equals(""))
            {
                throw new Exception("MdfeDAL - Erros detectados na alteração de Mdfe.\n" + msg);
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    connection.Open();

                    using (SqlTransaction transaction = connection.BeginTransaction())
                    {
                        using (SqlCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            msg = Alterar(mdfe, command);
                            if (msg.Equals(""))
                            {
                                transaction.Commit();
                            }
                        }
                    }
                }
                catch (Exception excecao)
                {
                    throw new Exception("MdfeDAL - Falha na alteração de mdfe.\n" + excecao.Message + Environment.NewLine + msg);
                }

                LoggDAL.Incluir("MDFE", mdfe.Filial.Codigo.Trim() + " " + mdfe.Serie.Codigo.Trim() + " " + mdfe.Numero.ToString(), "INCL", mdfe.Seq.ToString());
            }
            return msg;
        }

        /// <summary>
        /// Updates every header column of the row with mdfe.Seq on the caller's command, with the
        /// same truncation as the insert, then deletes all child rows and inserts the current
        /// lists. The children are thus replaced wholesale: an item removed from a list is gone
        /// after the call, and an empty list clears that table for this manifest. Filial, Serie and
        /// Numero are in the SET list too, so this call can renumber a manifest.
        /// </summary>
        public static string Alterar(Mdfe mdfe, SqlCommand command)
        {
            string msg = "";
            string comandoSql = "";

            try
            {
                // Same cut as on insert, e.g. 10.999 becomes 10.99 and a weight of 0.123456
                // becomes 0.1234.
                mdfe.ValorCarga = decimal.Truncate(mdfe.ValorCarga * 100) / 100;
                mdfe.PesoBruto = decimal.Truncate(mdfe.PesoBruto * 10000) / 10000;
                comandoSql = "Update MDFE set ";
                comandoSql += " Filial=@Filial,";
                comandoSql += " Serie=@Serie,";
                comandoSql += " Numero=@Numero,";
                comandoSql += " Modalidade=@Modalidade,";
                comandoSql += " DataEmissao=@DataEmissao,";
                comandoSql += " PaisCarga=@PaisCarga,";
                comandoSql += " UFCarga=@UFCarga,";
                comandoSql += " PaisDescarga=@PaisDescarga,";
                comandoSql += " UFDescarga=@UFDescarga,";
                comandoSql += " DataHoraInicio=@DataHoraInicio,";
                comandoSql += " Status=@Status,";
                comandoSql += " DataHoraAutorizacao=@DataHoraAutorizacao,";
                comandoSql += " ValorCarga=@ValorCarga,";
                comandoSql += " UnidMedida=@UnidMedida,";
                comandoSql += " PesoBruto=@PesoBruto,";
                comandoSql += " FormaEmissao=@FormaEmissao,";
                comandoSql += " TipoTransp=@TipoTransp,";
                comandoSql += " Chave=@Chave,";
                comandoSql += " Protocolo=@Protocolo,";
                comandoSql += " CSTAT=@CSTAT,";
                comandoSql += " Justificativa=@Justificativa,";
                comandoSql += " InfAdicional=@InfAdicional,";
                comandoSql += " InfAdFisco=@InfAdFisco,";
                comandoSql += " DataHoraEncerra=@DataHoraEncerra,";
                comandoSql += " MunicipioEncerra=@MunicipioEncerra,";
                comandoSql += " PaisEncerra=@PaisEncerra,";
                comandoSql += " UFEncerra=@UFEncerra,";
                comandoSql += " UsuarioEncerra=@UsuarioEncerra,";
                comandoSql += " CNPJAUTORIZADO1=@CNPJAUTORIZADO1,";
                comandoSql += " CNPJAUTORIZADO2=@CNPJAUTORIZADO2,";
                comandoSql += " CNPJAUTORIZADO3=@CNPJAUTORIZADO3,";
                comandoSql += " RNTRC=@RNTRC,";
                comandoSql += " CIOT=@CIOT,";
                comandoSql += " CIOTCNPJ=@CIOTCNPJ,";
                comandoSql += " CODAGPORTO=@CODAGPORTO,";
                comandoSql += " CPFCONDUTOR1=@CPFCONDUTOR1,";
                comandoSql += " NOMECONDUTOR1=@NOMECONDUTOR1,";
                comandoSql += " CPFCONDUTOR2=@CPFCONDUTOR2,";
                comandoSql += " NOMECONDUTOR2=@NOMECONDUTOR2,";
                comandoSql += " CPFCONDUTOR3=@CPFCONDUTOR3,";
                comandoSql += " NOMECONDUTOR3=@NOMECONDUTOR3,";
                comandoSql += " DataSaida=@DataSaida ";
                comandoSql += " Where Seq=@Seq";


                command.CommandText = comandoSql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Filial", mdfe.Filial.Codigo.Trim()));
                command.Parameters.Add(new SqlParameter("@Serie", mdfe.Serie.Codigo.Trim()));
                command.Parameters.Add(new SqlParameter("@Numero", mdfe.Numero));
                command.Parameters.Add(new SqlParameter("@Modalidade", mdfe.Modalidade));
                command.Parameters.Add(new SqlParameter("@DataEmissao", mdfe.DataEmissao));
                command.Parameters.Add(new SqlParameter("@PaisCarga", mdfe.PaisCarga));
                command.Parameters.Add(new SqlParameter("@UFCarga", mdfe.UFCarga));
                command.Parameters.Add(new SqlParameter("@PaisDescarga", mdfe.PaisDescarga));
                command.Parameters.Add(new SqlParameter("@UFDescarga", mdfe.UFDescarga));
                command.Parameters.Add(new SqlParameter("@DataHoraInicio", mdfe.DataHoraInicio));
                command.Parameters.Add(new SqlParameter("@Status", mdfe.Status));
                command.Parameters.Add(new SqlParameter("@DataHoraAutorizacao", global::Modelo._Util.Util.GetDBNull<DateTime?>(mdfe.DataHoraAutorizacao)));
                command.Parameters.Add(new SqlParameter("@ValorCarga", mdfe.ValorCarga));
                command.Parameters.Add(new SqlParameter("@UnidMedida", mdfe.UnidMedida));
                command.Parameters.Add(new SqlParameter("@PesoBruto", mdfe.PesoBruto));
                command.Parameters.Add(new SqlParameter("@FormaEmissao", mdfe.FormaEmissao));
                command.Parameters.Add(new SqlParameter("@TipoTransp", mdfe.TipoTransp));
                command.Parameters.Add(new SqlParameter("@Chave", mdfe.Chave));
                command.Parameters.Add(new SqlParameter("@Protocolo", mdfe.Protocolo));
                command.Parameters.Add(new SqlParameter("@CSTAT", mdfe.CSTAT));
                command.Parameters.Add(new SqlParameter("@Justificativa", mdfe.Justificativa));
                command.Parameters.Add(new SqlParameter("@InfAdicional", mdfe.InfAdicional));
                command.Parameters.Add(new SqlParameter("@InfAdFisco", mdfe.InfAdFisco));
                command.Parameters.Add(new SqlParameter("@DataHoraEncerra", global::Modelo._Util.Util.GetDBNull<DateTime?>(mdfe.DataHoraEncerra)));
                command.Parameters.Add(new SqlParameter("@MunicipioEncerra", global::Modelo._Util.Util.GetDBNull(mdfe.MunicipioEncerra)));
                command.Parameters.Add(new SqlParameter("@PaisEncerra", global::Modelo._Util.Util.GetDBNull(mdfe.PaisEncerra)));
                command.Parameters.Add(new SqlParameter("@UFEncerra", global::Modelo._Util.Util.GetDBNull(mdfe.UFEncerra)));
                command.Parameters.Add(new SqlParameter("@UsuarioEncerra", global::Modelo._Util.Util.GetDBNull(mdfe.UsuarioEncerra)));
                command.Parameters.Add(new SqlParameter("@CNPJAUTORIZADO1", mdfe.CNPJAUTORIZADO1));
                command.Parameters.Add(new SqlParameter("@CNPJAUTORIZADO2", mdfe.CNPJAUTORIZADO2));
                command.Parameters.Add(new SqlParameter("@CNPJAUTORIZADO3", mdfe.CNPJAUTORIZADO3));
                command.Parameters.Add(new SqlParameter("@RNTRC", mdfe.RNTRC));
                command.Parameters.Add(new SqlParameter("@CIOT", mdfe.CIOT));
                command.Parameters.Add(new SqlParameter("@CIOTCNPJ", mdfe.CIOTCNPJ));
                command.Parameters.Add(new SqlParameter("@CODAGPORTO", mdfe.CODAGPORTO));
                command.Parameters.Add(new SqlParameter("@CPFCONDUTOR1", mdfe.CPFCONDUTOR1));
                command.Parameters.Add(new SqlParameter("@CPFCONDUTOR2", mdfe.CPFCONDUTOR2));
                command.Parameters.Add(new SqlParameter("@CPFCONDUTOR3", mdfe.CPFCONDUTOR3));
                command.Parameters.Add(new SqlParameter("@NOMECONDUTOR1", mdfe.NOMECONDUTOR1));
                command.Parameters.Add(new SqlParameter("@NOMECONDUTOR2", mdfe.NOMECONDUTOR2));
                command.Parameters.Add(new SqlParameter("@NOMECONDUTOR3", mdfe.NOMECONDUTOR3));
                command.Parameters.Add(new SqlParameter("@DataSaida", global::Modelo._Util.Util.GetDBNull<DateTime?>(mdfe.DataSaida)));
                command.Parameters.Add(new SqlParameter("@SEq", mdfe.Seq));
                // The affected-row count is not read, so a Seq with no row updates nothing without
                // an error and the child steps below still run.
                command.ExecuteNonQuery();
            }
            catch (Exception excecao)
            {
                comandoSql = "";
                comandoSql += "\nFilial " + mdfe.Filial.Codigo;
                comandoSql += "\nSerie " + mdfe.Serie;
                comandoSql += "\nNumero " + mdfe.Numero.ToString();
                comandoSql += "\nValorCarga " + mdfe.ValorCarga.ToString();
                throw new Exception("MdfeDAL - Falha na atualização de cabeçalho de manifesto\n" + excecao.Message + comandoSql);
            }

            //Exclui antes de incluir
            ExcluirMdfeFilhos(mdfe, command);
            // Insertion must follow deletion on the same command and transaction; in the reverse
            // order the fresh rows would be deleted along with the old ones.
            IncluirMdfeFilhos(mdfe, command);
            return msg;
        }

        /// <summary>
        /// Deletes the children and then the header inside one transaction, and logs an "EXCL"
        /// entry after committing. Errors are wrapped twice, by the inner catch and again by the
        /// outer one, so the caller's message carries both prefixes. Returns an empty string
        /// whenever it does not throw; an unknown Seq deletes nothing and still commits and logs.
        /// </summary>
        public static string Excluir(Mdfe mdfe)
        {
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    connection.Open();

                    using (SqlTransaction transaction = connection.BeginTransaction())
                    {
                        using (SqlCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            try
                            {
                                // Children go first so the header is never removed while rows
                                // keyed by its Seq remain.
                                ExcluirMdfeFilhos(mdfe, command);
                                command.CommandText = "delete from Mdfe where Seq = @Seq ";
                                command.Parameters.Clear();
                                command.Parameters.Add(new SqlParameter("@Seq", mdfe.Seq));
                                command.ExecuteNonQuery();
                                command.Parameters.Clear();
                                transaction.Commit();
                                // Logging runs after Commit inside the same try, so an exception
                                // from LoggDAL surfaces through both catches even though the rows
                                // are already deleted.
                                LoggDAL.Incluir("Mdfe", mdfe.Filial.Codigo.Trim() + " " + mdfe.Serie.Codigo.Trim() + " " + mdfe.Numero.ToString(), "EXCL", mdfe.Seq.ToString());
                            }
                            catch (Exception excecao)
                            {
                                throw new Exception("MdfeDAL - Falha na exclusão de Mdfe \n" + excecao.Message);
                            }
                        }
                    }
                }
                catch (Exception excecao)
                {
                    throw new Exception("MVDAL - Falha na exclusão de nota. \n" + excecao.Message);
                }
            }
            return "";
        }

        /// <summary>
        /// Deletes this manifest's rows from all six child tables on the caller's command, so it
        /// joins whatever transaction that command carries. Tables with no matching rows are left
        /// unchanged. Alterar calls it before reinserting and Excluir before removing the header;
        /// it returns an empty string or throws.
        /// </summary>
        public static string ExcluirMdfeFilhos(Mdfe mdfe, SqlCommand command)
        {
            try
            {
                command.CommandText = "delete from MdfeVeiculo where SeqMdfe = @SeqMdfe ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqMdfe", mdfe.Seq));
                command.ExecuteNonQuery();


                command.CommandText = "delete from MDFEValePedagio where SeqMdfe = @SeqMdfe ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqMdfe", mdfe.Seq));
                command.ExecuteNonQuery();


                command.CommandText = "delete from MDFEUFPercurso where SeqMdfe = @SeqMdfe ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqMdfe", mdfe.Seq));
                command.ExecuteNonQuery();

                command.CommandText = "delete from MDFENotaDescarga where SeqMdfe = @SeqMdfe ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqMdfe", mdfe.Seq));
                command.ExecuteNonQuery();


                command.CommandText = "delete from MDFEMunicipiosCarga where SeqMdfe = @SeqMdfe ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqMdfe", mdfe.Seq));
                command.ExecuteNonQuery();

                command.CommandText = "delete from MDFELacre where SeqMdfe = @SeqMdfe ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqMdfe", mdfe.Seq));
                command.ExecuteNonQuery();
            }
            catch (Exception excecao)
            {
                throw new Exception("MdfeDAL - Falha na exclusão de Mdfe Filhos\n" + excecao.Message);
            }
            return "";
        }

        /// <summary>
        /// Stores the authorisation results (Chave, Protocolo, CSTAT) on an existing manifest
        /// without touching any other column. Protocolo and Chave must be non-empty, checked before
        /// any connection opens, and Protocolo is cut to its first 40 characters, e.g. a
        /// 45-character value keeps characters 1 to 40, with the cut applied to the object too.
        /// CSTAT must be non-null since it is trimmed. msg stays empty on every path that reaches
        /// the commit, so a successful update is always committed and logged as "ALTE".
        /// </summary>
        public static string AlterarProtocolo(Mdfe mdfe)
        {
            string msg = "";

            if (string.IsNullOrEmpty(mdfe.Protocolo))
            {
                msg = "Protocolo não preenchido.";
                throw new Exception("MdfeDAL - Erros detectados Mdfe.\n" + msg);
            }
            if (string.IsNullOrEmpty(mdfe.Chave))
            {
                msg = "Chave não preenchida.";
                throw new Exception("MdfeDAL - Erros detectados Mdfe.\n" + msg);
            }

            // The length check runs before Trim, so leading or trailing spaces count toward the
            // 40.
            if (mdfe.Protocolo.Length > 40)
                mdfe.Protocolo = mdfe.Protocolo.Substring(0, 40);

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    connection.Open();
                    using (SqlTransaction transaction = connection.BeginTransaction())
                    {
                        using (SqlCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;

                            //Atualiza o cabeçalho.
                            string comandoSql = "";
                            try
                            {
                                comandoSql += "update Mdfe set ";
                                comandoSql += " Chave=@Chave,";
                                comandoSql += " Protocolo=@Protocolo,";
                                comandoSql += " CSTAT=@CSTAT ";
                                comandoSql += " Where Seq = @Seq ";
                                command.CommandText = comandoSql;
                                command.Parameters.Clear();
                                command.Parameters.Add(new SqlParameter("@Seq", mdfe.Seq));
                                command.Parameters.Add(new SqlParameter("@Protocolo", mdfe.Protocolo.Trim()));
                                command.Parameters.Add(new SqlParameter("@Chave", mdfe.Chave.Trim()));
                                command.Parameters.Add(new SqlParameter("@Cstat", mdfe.CSTAT.Trim()));
                                command.ExecuteNonQuery();
                            }
                            catch (Exception excecao)
                            {
                                comandoSql = "";
                                comandoSql += "\nNumero " + mdfe.Numero.ToString();
                                throw new Exception("MdfeDAL - Falha na alteração de chave/protocolo do manifesto\n" + excecao.Message + comandoSql);
                            }

                            if (msg.Equals(""))
                            {
                                transaction.Commit();
                                LoggDAL.Incluir("Mdfe", mdfe.Filial.Codigo.Trim() + " " + mdfe.Serie.Codigo.Trim() + " " + mdfe.Numero.ToString(), "ALTE", mdfe.Seq.ToString());
                            }
                        }
                    }
                }
                catch (Exception excecao)
                {
                    throw new Exception("MdfeDAL - Falha na alteração de chave/protocolo do mdfe. \n" + excecao.Message);
                }
            }

            return msg;
        }

        /// <summary>
        /// Records the closure of a manifest: CSTAT plus the closure date, municipality, country,
        /// state and user, all taken from the object as the caller set them. Only Protocolo is
        /// required, and no Consistir rule runs, so the closure values are not validated here. The
        /// update and its "ALTE" log entry follow the same commit pattern as AlterarProtocolo.
        /// </summary>
        public static string Encerrar(Mdfe mdfe)
        {
            string msg = "";

            if (string.IsNullOrEmpty(mdfe.Protocolo))
            {
                msg = "Chave/Protocolo não preenchidos.";
                throw new Exception("MdfeDAL - Erros detectados Mdfe.\n" + msg);
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    connection.Open();
                    using (SqlTransaction transaction = connection.BeginTransaction())
                    {
                        using (SqlCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;

                            //Atualiza o cabeçalho.
                            string comandoSql = "";
                            try
                            {
                                comandoSql += "update Mdfe set ";
                                comandoSql += " CSTAT=@CSTAT, ";
                                comandoSql += " DataHoraEncerra=@DataHoraEncerra,";
                                comandoSql += " MunicipioEncerra=@MunicipioEncerra,";
                                comandoSql += " PaisEncerra=@PaisEncerra,";
                                comandoSql += " UFEncerra=@UFEncerra,";
                                comandoSql += " UsuarioEncerra=@UsuarioEncerra";
                                comandoSql += " Where Seq = @Seq ";
                                command.CommandText = comandoSql;
                                command.Parameters.Clear();
                                command.Parameters.Add(new SqlParameter("@Seq", mdfe.Seq));
                                // CSTAT is trimmed, so a null CSTAT throws before the update runs
                                // and surfaces through both catches.
                                command.Parameters.Add(new SqlParameter("@Cstat", mdfe.CSTAT.Trim()));
                                command.Parameters.Add(new SqlParameter("@DataHoraEncerra", global::Modelo._Util.Util.GetDBNull<DateTime?>(mdfe.DataHoraEncerra)));
                                command.Parameters.Add(new SqlParameter("@MunicipioEncerra", global::Modelo._Util.Util.GetDBNull(mdfe.MunicipioEncerra)));
                                command.Parameters.Add(new SqlParameter("@PaisEncerra", global::Modelo._Util.Util.GetDBNull(mdfe.PaisEncerra)));
                                command.Parameters.Add(new SqlParameter("@UFEncerra", global::Modelo._Util.Util.GetDBNull(mdfe.UFEncerra)));
                                command.Parameters.Add(new SqlParameter("@UsuarioEncerra", global::Modelo._Util.Util.GetDBNull(mdfe.UsuarioEncerra)));
                                command.ExecuteNonQuery();
                            }
                            catch (Exception excecao)
                            {
                                comandoSql = "";
                                comandoSql += "\nNumero " + mdfe.Numero.ToString();
                                throw new Exception("MdfeDAL - Falha na alteração de chave/protocolo do manifesto\n" + excecao.Message + comandoSql);
                            }

                            if (msg.Equals(""))
                            {
                                transaction.Commit();
                                LoggDAL.Incluir("Mdfe", mdfe.Filial.Codigo.Trim() + " " + mdfe.Serie.Codigo.Trim() + " " + mdfe.Numero.ToString(), "ALTE", mdfe.Seq.ToString());
                            }
                        }
                    }
                }
                catch (Exception excecao)
                {
                    throw new Exception("MdfeDAL - Falha na alteração de chave/protocolo do mdfe. \n" + excecao.Message);
                }
            }

            return msg;
        }

        /// <summary>
        /// Writes CSTAT, Status and Justificativa from the object; the method does not set Status
        /// itself, so the caller chooses the value stored. Requires a non-empty Protocolo and
        /// otherwise mirrors Encerrar's transaction and logging.
        /// </summary>
        public static string Cancelar(Mdfe mdfe)
        {
            string msg = "";

            if (string.IsNullOrEmpty(mdfe.Protocolo))
            {
                msg = "Chave/Protocolo não preenchidos.";
                throw new Exception("MdfeDAL - Erros detectados Mdfe.\n" + msg);
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    connection.Open();
                    using (SqlTransaction transaction = connection.BeginTransaction())
                    {
                        using (SqlCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;

                            //Atualiza o cabeçalho.
                            string comandoSql = "";
                            try
                            {
                                comandoSql += "update Mdfe set ";
                                comandoSql += " CSTAT=@CSTAT, ";
                                comandoSql += " Status=@Status,";
                                comandoSql += " Justificativa=@Justificativa";
                                comandoSql += " Where Seq = @Seq ";
                                command.CommandText = comandoSql;
                                command.Parameters.Clear();
                                command.Parameters.Add(new SqlParameter("@Seq", mdfe.Seq));
                                command.Parameters.Add(new SqlParameter("@Cstat", mdfe.CSTAT.Trim()));
                                // Status and Justificativa are sent untrimmed, unlike CSTAT.
                                command.Parameters.Add(new SqlParameter("@Status", mdfe.Status));
                                command.Parameters.Add(new SqlParameter("@Justificativa", mdfe.Justificativa));

                                command.ExecuteNonQuery();
                            }
                            catch (Exception excecao)
                            {
                                comandoSql = "";
                                comandoSql += "\nNumero " + mdfe.Numero.ToString();
                                throw new Exception("MdfeDAL - Falha no cncelamento do manifesto\n" + excecao.Message + comandoSql);
                            }

                            if (msg.Equals(""))
                            {
                                transaction.Commit();
                                LoggDAL.Incluir("Mdfe", mdfe.Filial.Codigo.Trim() + " " + mdfe.Serie.Codigo.Trim() + " " + mdfe.Numero.ToString(), "ALTE", mdfe.Seq.ToString());
                            }
                        }
                    }
                }
                catch (Exception excecao)
                {
                    throw new Exception("MdfeDAL - Falha no cancelamento do mdfe. \n" + excecao.Message);
                }
            }

            return msg;
        }

        /// <summary>
        /// Runs every field rule and concatenates their messages instead of stopping at the first,
        /// so the result lists all problems, one per line, and is empty only when everything
        /// passes. Header fields come first, then each loading municipality, unloading note, route
        /// state, voucher and vehicle. Several rules call other DAL classes. Any exception,
        /// including a null string reaching Trim inside a rule, is rethrown with its message under
        /// a generic prefix.
        /// </summary>
        public static string Consistir(Mdfe mdfe)
        {
            string msg = "";
            try
            {
                // The series check also receives the filial code, because the series carries its
                // own list of filiais allowed to use it.
                msg += ConsistirFilial(mdfe.Filial.Codigo);
                msg += ConsistirSerie(mdfe.Filial.Codigo, mdfe.Serie.Codigo);
                msg += ConsistirNumero(mdfe.Numero.ToString());
                msg += ConsistirDataEmissao(mdfe.DataEmissao.ToString());
                // UF de Carga and UF de Descarga are required; the closure state and route states
                // are optional and pass when empty.
                msg += ConsistirEstado(mdfe.UFCarga, "UF de Carga", true);
                msg += ConsistirEstado(mdfe.UFDescarga, "UF de Descarga", true);
                msg += ConsistirStatus(mdfe.Status);
                msg += ConsistirValor(mdfe.ValorCarga.ToString());
                msg += ConsistirUnidMedida(mdfe.UnidMedida);
                msg += ConsistirFormaEmissao(mdfe.FormaEmissao);
                msg += ConsistirPeso(mdfe.PesoBruto.ToString(), "Peso Bruto", false);
                // Both dates are passed as text through ToString and parsed back by
                // ConsistirDataEncerra, which also re-runs the emission check, so an invalid
                // emission date can produce two messages.
                msg += ConsistirDataEncerra(mdfe.DataEmissao.ToString(), mdfe.DataHoraEncerra.ToString());
                msg += ConsistirCodigoMunicipio(mdfe.MunicipioEncerra, "Município de Encerramento");
                msg += ConsistirEstado(mdfe.UFEncerra, "UF de Encerramento");
                msg += ConsistirCPFCNPJ(mdfe.CIOTCNPJ, "CNPJ CIOT");
                msg += ConsistirCNPJ(mdfe.CNPJAUTORIZADO1, "1o CNPJ Autorizado a Baixar XML");
                msg += ConsistirCNPJ(mdfe.CNPJAUTORIZADO2, "2o CNPJ Autorizado a Baixar XML");
                msg += ConsistirCNPJ(mdfe.CNPJAUTORIZADO3, "3o CNPJ Autorizado a Baixar XML");
                // Only the first driver is required; the second and third CPF and name pass when
                // blank, and each is checked on its own, so a CPF without a name is accepted.
                msg += ConsistirCPF(mdfe.CPFCONDUTOR1, "CPF do 1o Condutor", true);
                msg += ConsistirNome(mdfe.NOMECONDUTOR1, "Nome do 1o Condutor", true);
                msg += ConsistirCPF(mdfe.CPFCONDUTOR2, "CPF do 2o Condutor");
                msg += ConsistirNome(mdfe.NOMECONDUTOR2, "Nome do 2o Condutor");
                msg += ConsistirCPF(mdfe.CPFCONDUTOR3, "CPF do 3o Condutor");
                msg += ConsistirNome(mdfe.NOMECONDUTOR3, "Nome do 3o Condutor");

                // Every loading municipality and unloading note municipality is checked as
                // required, unlike the header's closure municipality.
                foreach (MdfeMunicipiosCarga municipioCarga in mdfe.MdfeMunicipiosCargas)
                {
                    msg += ConsistirCodigoMunicipio(municipioCarga.CodMunicipio, "Código do Município de Carga", true);
                }
                foreach (MdfeNotaDescarga mdfeNotaDescarga in mdfe.MdfeNotaDescargas)
                {
                    msg += ConsistirCodigoMunicipio(mdfeNotaDescarga.CodMunicipio, "Código do Município de Descarga", true);
                }
                // Route states are optional, so blank entries pass.
                foreach (MdfeUFPercurso mdfeUFPercurso in mdfe.MdfeUFPercursos)
                {
                    msg += ConsistirEstado(mdfeUFPercurso.Estado, "UF do Percurso");
                }
                foreach (MdfeValePedagio mdfeValePedagio in mdfe.MdfeValePedagios)
                {
                    msg += ConsistirCNPJ(mdfeValePedagio.CNPJFornec, "CNPJ");
                    msg += ConsistirCNPJ(mdfeValePedagio.CNPJPagto, "CNPJ");
                }

                foreach (MdfeVeiculo mdfeVeiculo in mdfe.MdfeVeiculos)
                {
                    // Vehicle rules: the type must be P or V, the plate at least seven characters,
                    // the tare is checked with 1 as the minimum, and the body type must be one of
                    // 00 to 05.
                    msg += ConsistirTipo(mdfeVeiculo.Tipo);
                    msg += ConsistirTransportadora(mdfeVeiculo.Transportadora);
                    msg += ConsistirPlaca(mdfeVeiculo.Placa);
                    msg += ConsistirPeso(mdfeVeiculo.Tara.ToString(), "Tara(KG)", true);
                    msg += ConsistirCapacidade(mdfeVeiculo.CapacidadeKG.ToString(), "CapacidadeKG");
                    msg += ConsistirCapacidade(mdfeVeiculo.CapacidadeM3.ToString(), "CapacidadeM3");
                    msg += ConsistirTipoCarroceria(mdfeVeiculo.Carroceria.ToString());
                    msg += ConsistirEstado(mdfeVeiculo.UF, "UF do Veículo");
                }
            }
            catch (Exception excecao)
            {
                throw new Exception("MVDAL - Falha na consistência de nota \n" + excecao.Message);
            }
            return msg;
        }

        /// <summary>
        /// Duplicate check for an MV note. For FlagEmissao "P" it searches notes with the same
        /// filial, series and number also flagged 'P'; otherwise it searches notes flagged 'T' with
        /// the same series and number for the same customer code, in any filial. All four
        /// parameters are added for both queries, so Filial, Serie and Agente.Codigo must be
        /// non-null either way. Returns a message naming the found Seq, or an empty string.
        /// </summary>
        public static string ConsistirDuplicidade(MV nota)
        {
            string msg = "";
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {

                    string comandoSql = "";
                    if (nota.FlagEmissao.Equals("P"))
                    {
                        comandoSql += @"  select top 1 ";
                        comandoSql += @"  MV.Seq ";
                        comandoSql += @"  from MV ";
                        comandoSql += @"  where MV.Filial = @Filial ";
                        comandoSql += @"    and MV.Serie = @Serie ";
                        comandoSql += @"    and MV.Numero = @Numero ";
                        comandoSql += @"    and MV.FlagEmissao = 'P' ";
                    }
                    else
                    {
                        comandoSql += @"  select top 1 ";
                        comandoSql += @"  MV.Seq ";
                        comandoSql += @"  from MV, MVClifor ";
                        comandoSql += @"  where MV.Serie = @Serie ";
                        comandoSql += @"    and MV.Numero = @Numero ";
                        comandoSql += @"    and MVClifor.SeqNota = MV.Seq ";
                        comandoSql += @"    and MVClifor.Clifor = @Agente ";
                        comandoSql += @"    and MV.FlagEmissao = 'T' ";

                    }
                    command.CommandText = comandoSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Filial", nota.Filial.Codigo.Trim()));
                    command.Parameters.Add(new SqlParameter("@Serie", nota.Serie.Codigo.Trim()));
                    command.Parameters.Add(new SqlParameter("@Numero", nota.Numero));
                    command.Parameters.Add(new SqlParameter("@Agente", nota.Agente.Codigo.Trim()));

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // With TOP 1 the loop body runs at most once, so the message names a
                        // single Seq.
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                msg = "Duplicidade com a nota de id " + int.Parse(reader["Seq"].ToString());
                            }
                        }
                    }
                }
                catch (Exception excecao)
                {
                    throw new Exception("MVDAL - Falha na consistencia de duplicidade de nota.\n" + excecao.Message);
                }

                return msg;
            }
        }

        /// <summary>
        /// Returns a message when SysUtil.ConsistirFaixa reports that x is not among
        /// MV.OperacoesValidas; an empty string from ConsistirFaixa means the value is accepted.
        /// </summary>
        public static string ConsistirOperacao(string x)
        {
            string msg = "";
            if (!SysUtil.ConsistirFaixa(x, MV.OperacoesValidas).Equals(""))
                msg = "Operação inválida.  " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Same test as ConsistirOperacao, against MV.Fatos.
        /// </summary>
        public static string ConsistirFato(string x)
        {
            string msg = "";
            if (SysUtil.ConsistirFaixa(x, MV.Fatos) != "")
                msg = "Fato inválido.  " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Checks that the filial exists through FilialDAL.Ler and, when
        /// Comum.FiliaisRestritasLista is not blank, that x is one of Comum.FiliaisRestritas. Both
        /// sides are trimmed before comparing, so " 01" matches "01". A blank list means no
        /// restriction; a filial that does not exist gets only the invalid message, without the
        /// restriction check.
        /// </summary>
        public static string ConsistirFilial(string x)
        {
            Filial filial = new Filial();
            filial.Codigo = x;
            string msg = FilialDAL.Ler(filial);
            if (!msg.Equals(""))
            {
                msg = "Filial inválida. " + x + Environment.NewLine;
            }
            else
            {
                bool pode = true;
                if (!Comum.FiliaisRestritasLista.Trim().Equals(""))
                {
                    pode = false;
                    for (int i = 0; i < Comum.FiliaisRestritas.Length; i++)
                    {
                        if (x.Trim().Equals(Comum.FiliaisRestritas[i].Trim()))
                        {
                            pode = true;
                        }
                    }
                }

                if (!pode)
                {
                    msg += "Filial restrita. " + x + Environment.NewLine;
                }
            }

            return msg;
        }

        /// <summary>
        /// Loads the series through SerieNotaDAL.Ler and, if the series lists restricted filiais,
        /// requires the given filial to be among them. Only the filial is trimmed, so list entries
        /// match only when stored without padding. An empty restriction list allows every filial;
        /// when the series is valid and allowed, msg is still the empty result of the read.
        /// </summary>
        public static string ConsistirSerie(string filial, string x)
        {
            string msg = "";
            SerieNota serieNota = new SerieNota();
            serieNota.Codigo = x.Trim();
            msg = SerieNotaDAL.Ler(serieNota);
            if (!msg.Equals(""))
            {
                return "Série inválida. " + x + Environment.NewLine;
            }
            else
            {
                bool pode = true;
                if (!serieNota.FiliaisRestritasLista.Equals(""))
                {
                    pode = false;
                    for (int i = 0; i < serieNota.FiliaisRestritas.Length; i++)
                    {
                        if (filial.Trim().Equals(serieNota.FiliaisRestritas[i]))
                        {
                            pode = true;
                        }
                    }
                }

                if (!pode)
                {
                    return "Esta série não pode ser usada nesta filial. " + x + Environment.NewLine;
                }
            }

            return msg;
        }

        /// <summary>
        /// Accepts 0 to 99999999, so an id of zero passes, while ConsistirNumero starts at 1.
        /// </summary>
        public static string ConsistirId(string x)
        {
            string msg = "";
            if (!SysUtil.ConsistirNum(x, 0, 0, 99999999).Equals(""))
                msg = "Id Nota inválida. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// The number must be from 1 to 99999999; Consistir passes Numero as text, so an unset 0
        /// fails here.
        /// </summary>
        public static string ConsistirNumero(string x)
        {
            string msg = "";
            if (!SysUtil.ConsistirNum(x, 0, 1, 99999999).Equals(""))
                msg = "Número inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Three checks in sequence, each overwriting msg rather than appending: format and range
        /// through SysUtil.ConsistirData, then the tolerance of RegraNegocio.DiasAntesNota days
        /// back from now, then the period release from EmpresaDAL.VerLiberacaoData. If several
        /// fail, only the last message remains. The tolerance test only bounds dates in the past.
        /// </summary>
        public static string ConsistirDataEmissao(string x)
        {
            string msg = "";
            if (!SysUtil.ConsistirData(x, 7200, 1).Equals(""))
            {
                msg = "Data de emissão inválida. " + x + Environment.NewLine;
            }
            else
            {
                DateTime data = DateTime.Parse(x);
                // The comparison uses DateTime.Now with its time of day: with DiasAntesNota 5 and
                // now at 10:00 on day 20, the limit is 10:00 on day 15, so a date-only value for
                // day 15 (midnight) counts as too old while day 16 passes.
                double dias = (double)RegraNegocio.DiasAntesNota * (-1);
                if (data.CompareTo(DateTime.Now.AddDays(dias)) < 0)
                {
                    msg = "Data de emissão inválida. Inferior à tolerância de " + RegraNegocio.DiasAntesNota.ToString() + " dias." + Environment.NewLine;
                }

                // This runs even when the tolerance test failed and, if it fails too, replaces
                // that message.
                if (!EmpresaDAL.VerLiberacaoData(data, Comum.CodUsuario))
                {
                    msg = "Data de emissão inválida. - Bloqueado. " + x + Environment.NewLine;
                }
            }

            return msg;
        }

        /// <summary>
        /// Optional fields pass when null or empty. A required field that is null gets a "nulo"
        /// message without a line break, and a required empty string falls through to
        /// SysUtil.IsEstado.
        /// </summary>
        public static string ConsistirEstado(string x, string nomeDoCampo = "UF", bool obrigatorio = false)
        {
            string msg = "";
            if (string.IsNullOrEmpty(x) && !obrigatorio)
                return msg;
            else if (x == null) return nomeDoCampo + " nulo. ";
            else
            {
                if (!SysUtil.IsEstado(x))
                    msg = nomeDoCampo + " inválida. " + x + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// Only N and C are accepted, compared case-sensitively.
        /// </summary>
        public static string ConsistirStatus(string x)
        {
            string msg = "";
            if (x != "N" && x != "C")
                msg = "Status inválido.  " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Accepts only the two-character codes 01 and 02; "1" without the leading zero is
        /// rejected.
        /// </summary>
        public static string ConsistirUnidMedida(string x)
        {
            string msg = "";
            if (x != "01" && x != "02")
                msg = "Unidade de Medida inválida.  " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Accepts only the single characters 1 or 2.
        /// </summary>
        public static string ConsistirFormaEmissao(string x)
        {
            string msg = "";
            if (x != "1" && x != "2")
                msg = "Forma de Emissao inválida.  " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Passes 0.01 as the lower bound and 99999999999 as the upper one to SysUtil.ConsistirNum.
        /// </summary>
        public static string ConsistirValor(string x)
        {
            string msg = "";
            if (!SysUtil.ConsistirNum(x, 2, 0.01M, 99999999999).Equals(""))
                msg = "Valor inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Passes 1 as the minimum when the weight is required and 0 otherwise; Consistir checks
        /// the gross weight as optional and the vehicle tare as required.
        /// </summary>
        public static string ConsistirPeso(string x, string nomeCampo, bool obrigatorio = false)
        {
            string msg = "";
            decimal minimo = 0;
            if (obrigatorio)
                minimo = 1;
            if (!SysUtil.ConsistirNum(x, 4, minimo, 99999999999).Equals(""))
                msg = nomeCampo + " inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Validates the closure date against the emission date. Empty closure text returns at
        /// once, and a closure date of 1900-01-01 skips the range checks. Otherwise the closure day
        /// must not precede the emission day, must be at most 30 days after it, and its period must
        /// be released; as in ConsistirDataEmissao, a later failing check replaces an earlier
        /// message.
        /// </summary>
        public static string ConsistirDataEncerra(string dataEmissao, string dataEncerra)
        {
            string msg = "";
            if (string.IsNullOrEmpty(dataEncerra))
                return msg;
            else if (!ConsistirDataEmissao(dataEmissao).Equals(""))
            {
                // This generic message replaces the detailed one ConsistirDataEmissao produced.
                return "Data emissão inválida. " + dataEmissao + Environment.NewLine;
            }
            else if (!SysUtil.ConsistirData(dataEncerra).Equals(""))
            {
                // SysUtil.ConsistirData gets only the text here; the call with range arguments
                // comes after the 1900-01-01 test below.
                return "Data de encerramento inválida. " + Environment.NewLine;
            }
            else
            {
                // The yyyyMMdd form gives a culture-independent string to compare against the
                // 1900-01-01 date.
                string data = DateTime.Parse(dataEncerra).ToString("yyyyMMdd");
                if (!data.Equals("19000101"))
                {
                    if (!SysUtil.ConsistirData(dataEncerra, 7200, 40).Equals(""))
                    {
                        return "Data de saída inválida. " + Environment.NewLine;
                    }

                    // Only date parts are compared: with emission on day 1 of a 31-day month,
                    // inicio plus 30 days is day 31, so a closure on day 31 passes and one on the
                    // next day fails, whatever the times of day.
                    DateTime inicio = DateTime.Parse(dataEmissao).Date;
                    DateTime fim = DateTime.Parse(dataEncerra).Date;


                    if (fim.CompareTo(inicio) < 0)
                    {
                        msg = "Data de encerramento inválida. Inferior à data de emissão." + Environment.NewLine;
                    }
                    if (fim.CompareTo(inicio.AddDays(30D)) > 0)
                    {
                        msg = "Data de encerramento inválida. Superior à data de emissão em 30 dias." + Environment.NewLine;
                    }
                    // The closure day must also fall in a period released for Comum.CodUsuario.
                    if (!EmpresaDAL.VerLiberacaoData(fim, Comum.CodUsuario))
                    {
                        msg = "Data de encerramento inválida. - Mês fechado. " + dataEncerra + Environment.NewLine;
                    }
                }
            }
            return msg;
        }

        /// <summary>
        /// Same null and empty handling as ConsistirEstado; existence is checked through
        /// MunicipioDAL.Existe.
        /// </summary>
        public static string ConsistirCodigoMunicipio(string x, string nomeDoCampo = "Código do Município", bool obrigatorio = false)
        {
            string msg = "";
            if (string.IsNullOrEmpty(x) && !obrigatorio)
                return msg;
            else if (x == null) return nomeDoCampo + " nulo. ";
            else
            {
                if (!MunicipioDAL.Existe(x))
                    msg = nomeDoCampo + " inválido. " + x + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// Accepts a value that is a valid CPF or a valid CNPJ; blank optional values pass. x must
        /// not be null, since Trim is called on it first.
        /// </summary>
        public static string ConsistirCPFCNPJ(string x, string nomeDoCampo = "CNPJ", bool obrigatorio = false)
        {
            string msg = "";
            if (x.Trim() == string.Empty && !obrigatorio)
                return msg;
            else
            {
                if (!SysUtil.IsCpf(x))
                {
                    if (!SysUtil.IsCnpj(x))
                        msg = nomeDoCampo + "inválido. " + x + Environment.NewLine;
                }
            }
            return msg;
        }

        /// <summary>
        /// Accepts only a valid CNPJ; a blank value passes unless obrigatorio is true, and a null
        /// one throws from Trim.
        /// </summary>
        public static string ConsistirCNPJ(string x, string nomeDoCampo = "CNPJ", bool obrigatorio = false)
        {
            string msg = "";
            if (x.Trim() == string.Empty && !obrigatorio)
                return msg;
            else
            {

                if (!SysUtil.IsCnpj(x))
                {
                    msg = nomeDoCampo + "inválido. " + x + Environment.NewLine;
                }
            }
            return msg;
        }

        /// <summary>
        /// Same shape as ConsistirCNPJ, checked with SysUtil.IsCpf instead.
        /// </summary>
        public static string ConsistirCPF(string x, string nomeDoCampo = "CPF", bool obrigatorio = false)
        {
            string msg = "";
            if (x.Trim() == string.Empty && !obrigatorio)
                return msg;
            else
            {

                if (!SysUtil.IsCpf(x))
                {
                    msg = nomeDoCampo + "inválido. " + x + Environment.NewLine;
                }
            }
            return msg;
        }

        /// <summary>
        /// The vehicle type must be exactly "P" or "V", case-sensitively.
        /// </summary>
        public static string ConsistirTipo(string x)
        {
            string msg = "";
            if (x != "P" && x != "V")
                msg = "Tipo de Veículo Inválido.  " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// A blank transport company is allowed; otherwise TransportadoraDAL.Existe must find it. A
        /// null x throws from Trim.
        /// </summary>
        public static string ConsistirTransportadora(string x)
        {
            string msg = "";
            if (x.Trim() != "")
                if (!TransportadoraDAL.Existe(x))
                {
                    msg = "Transportadora inválida. " + x + Environment.NewLine;
                }
            return msg;
        }

        /// <summary>
        /// Only the length is checked, at least 7 characters, untrimmed, so padding spaces count
        /// toward it.
        /// </summary>
        public static string ConsistirPlaca(string x)
        {
            string msg = "";
            if (x.Length < 7)
                msg = "Placa do veículo inválida." + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Passes 0 as the lower bound, unlike ConsistirValor, which passes 0.01.
        /// </summary>
        public static string ConsistirCapacidade(string x, string nomeCampo)
        {
            string msg = "";
            if (!SysUtil.ConsistirNum(x, 4, 0M, 99999999999).Equals(""))
                msg = nomeCampo + " inválida. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Accepts codes 01 to 06 as two-character strings.
        /// </summary>
        public static string ConsistirTipoRodado(string x)
        {
            string msg = "";
            if (x != "01" && x != "02" && x != "03" && x != "04" && x != "05" && x != "06")
                msg = "Tipo de Rodado Inválido.  " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Accepts codes 00 to 05; Consistir applies it to each vehicle's Carroceria.
        /// </summary>
        public static string ConsistirTipoCarroceria(string x)
        {
            string msg = "";
            if (x != "00" && x != "01" && x != "02" && x != "03" && x != "04" && x != "05")
                msg = "Tipo de Rodado Inválido.  " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Blank optional names pass; otherwise the untrimmed value goes to SysUtil.ConsistirAlfa
        /// with 40, while the message shows the trimmed value.
        /// </summary>
        public static string ConsistirNome(string x, string nomeDoCampo = "Nome", bool obrigatorio = false)
        {
            string msg = "";
            if (x.Trim() == string.Empty && !obrigatorio)
                return msg;
            else
            {
                if (!SysUtil.ConsistirAlfa(x, 40).Equals(""))
                    msg = nomeDoCampo + " com conteúdo inválido." + x.Trim() + Environment.NewLine;
            }
            return msg;
        }


        /// <summary>
        /// Looks for any manifest with the same filial, series and number and returns a message
        /// with its Seq, or an empty string. The manifest's own Seq is not excluded, so an already
        /// stored manifest matches itself; Incluir runs it before the insert, when Seq is not yet
        /// assigned.
        /// </summary>
        public static string ConsistirDuplicidade(Mdfe mdfe)
        {
            string msg = "";
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {

                    string comandoSql = "";

                    comandoSql += @"  select top 1 ";
                    comandoSql += @"  Mdfe.Seq ";
                    comandoSql += @"  from Mdfe ";
                    comandoSql += @"  where Mdfe.Filial = @Filial ";
                    comandoSql += @"    and Mdfe.Serie = @Serie ";
                    comandoSql += @"    and Mdfe.Numero = @Numero ";

                    command.CommandText = comandoSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Filial", mdfe.Filial.Codigo.Trim()));
                    command.Parameters.Add(new SqlParameter("@Serie", mdfe.Serie.Codigo.Trim()));
                    command.Parameters.Add(new SqlParameter("@Numero", mdfe.Numero));

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                msg = "Duplicidade com o MDFe  de id " + int.Parse(reader["Seq"].ToString());
                            }
                        }
                    }
                }
                catch (Exception excecao)
                {
                    throw new Exception("MDFe - Falha na consistencia de duplicidade de manifesto.\n" + excecao.Message);
                }

                return msg;
            }
        }

    }
}
