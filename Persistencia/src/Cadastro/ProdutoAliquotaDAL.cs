/*
 * Reads, validates, saves and searches the product tax-rate rows in the ProdutosAliquotas table on
 * SQL Server, each public method opening its own connection from RegraNegocio.Conexao. Incluir and
 * Alterar first run Consistir, which builds one text of error lines from the per-field Consistir*
 * checks, then confirm presence with Existe, bind every field through Parametrizar and record the
 * change with LoggDAL.Incluir. Excluir does the same presence check and log without validation.
 * Listar builds its where clause with FiltraQuery and MontaOrdenacao, and ListarAPartirLogg feeds
 * Listar with the codes found in the Logg table after a given log number.
 */
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Modelo._Util;
using Modelo._Util.Enums;
using Persistencia._Util;
using System;
using System.Collections.Generic;
using System.Data.Common;
using Microsoft.Data.SqlClient;
using System.Linq;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// Every method is static and no state is kept between calls. Failures are reported by throwing
    /// System.Exception with a "ProdutoAliquotaDAL" style prefix and the inner message appended
    /// after a newline. An empty string stands for success in the string results and in the
    /// validation texts.
    /// </summary>
    public class ProdutoAliquotaDAL
    {
        /// <summary>
        /// Fills the given object in place from the row whose Id equals aliquota.Id and returns an
        /// empty string when found, or a "Não existe" message (not an exception) when no row
        /// matches, leaving the object untouched in that case. The left join keeps the row when
        /// IdTexto has no matching Textos entry, and coalesce turns the missing text into an empty
        /// string.
        /// </summary>
        public static string Ler(ProdutoAliquota aliquota)
        {
            string mensagem = "";

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                // The connection is opened before the try, so a failure to open escapes without
                // the "Falha na leitura" wrapper.
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    // The municipality origin column is aliased as MunicipiosLista, and the reader
                    // below reads it under that name. MunicipiosDestinoLista is read under its own
                    // name.
                    string strSql = @" select top 1
       Id,
       CodImposto,
       RTRIM(NCMsLista) as NCMsLista,
       RTRIM(ProdutosLista) as ProdutosLista,
       RTRIM(CestsLista) as CestsLista,
       RTRIM(MunicipiosOrigemLista) as MunicipiosLista,
       RTRIM(MunicipiosDestinoLista) as MunicipiosDestinoLista,
       RTRIM(EstadosOrigemLista) as 'EstadosOrigemLista',
       RTRIM(EstadosDestinoLista) as 'EstadosDestinoLista',
       Aliquota,
       MVA,
       PercReducaoBase,
       AliquotaDestino,
       PercReducaoDestino,
       FormaCalculo,
       ImpostoBase,
       CST,
       CSTEntrada,
       CSTSaida,
       DataVigenciaInicial,
       DataVigenciaFinal,
       Pauta,
       VrMinimo,
       VrMaximo,
       ModalidadeBC,
       IdTexto,
       coalesce(Textos.Texto, '') as TextoTexto
  from ProdutosAliquotas
       left join Textos
         on Textos.Codigo = ProdutosAliquotas.IdTexto
 where Id = @Id";
                    // The id is bound as a parameter rather than concatenated into the text, and
                    // the collection is cleared first so only @Id is sent.
                    command.CommandText = strSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", aliquota.Id));

                    // The flag is the only way the method learns that the select matched nothing,
                    // because the loop body never runs on an empty result.
                    bool existeRegistro = false;
                    using (SqlDataReader dataReader = command.ExecuteReader())
                    {
                        // With "top 1" the loop runs at most once, so the object is assigned from
                        // a single row.
                        while (dataReader.Read())
                        {
                            existeRegistro = true;
                            aliquota.Id = int.Parse(dataReader["Id"].ToString());
                            aliquota.CodImposto = dataReader["CodImposto"].ToString().Trim();
                            // The model property keeps the spelling NCNsLista while the column is
                            // NCMsLista, and every read and write in this class maps one to the
                            // other.
                            aliquota.NCNsLista = dataReader["NCMsLista"].ToString().Trim();
                            aliquota.ProdutosLista = dataReader["ProdutosLista"].ToString().Trim();
                            aliquota.CestsLista = dataReader["CestsLista"].ToString().Trim();
                            aliquota.MunicipiosOrigemLista = dataReader["MunicipiosLista"].ToString().Trim();
                            aliquota.MunicipiosDestinoLista = dataReader["MunicipiosDestinoLista"].ToString().Trim();
                            aliquota.EstadosOrigemLista = dataReader["EstadosOrigemLista"].ToString().Trim();
                            aliquota.EstadosDestinoLista = dataReader["EstadosDestinoLista"].ToString().Trim();
                            // Numeric columns are converted through their text form with the
                            // current culture. A database null becomes an empty string,
                            // decimal.Parse throws on it, and the catch below rethrows it as a
                            // reading failure.
                            aliquota.Aliquota = decimal.Parse(dataReader["Aliquota"].ToString());
                            aliquota.MVA = decimal.Parse(dataReader["MVA"].ToString());
                            aliquota.PercReducaoBase = decimal.Parse(dataReader["PercReducaoBase"].ToString());
                            aliquota.AliquotaDestino = decimal.Parse(dataReader["AliquotaDestino"].ToString());
                            aliquota.PercReducaoDestino = decimal.Parse(dataReader["PercReducaoDestino"].ToString());
                            aliquota.FormaCalculo = dataReader["FormaCalculo"].ToString().Trim();
                            aliquota.ImpostoBase = dataReader["ImpostoBase"].ToString().Trim();
                            aliquota.CodCST = dataReader["CST"].ToString().Trim();
                            aliquota.CodCSTEntrada = dataReader["CSTEntrada"].ToString().Trim();
                            aliquota.CodCSTSaida = dataReader["CSTSaida"].ToString().Trim();
                            // Dates go through the same text round trip, so both validity columns
                            // must be non-null for the read to succeed.
                            aliquota.DataVigenciaInicial = DateTime.Parse(dataReader["DataVigenciaInicial"].ToString());
                            aliquota.DataVigenciaFinal = DateTime.Parse(dataReader["DataVigenciaFinal"].ToString());
                            aliquota.Pauta = decimal.Parse(dataReader["Pauta"].ToString());
                            aliquota.VrMinimo = decimal.Parse(dataReader["VrMinimo"].ToString());
                            aliquota.VrMaximo = decimal.Parse(dataReader["VrMaximo"].ToString());
                            aliquota.ModalidadeBC = dataReader["ModalidadeBC"].ToString().Trim();
                            aliquota.IdTexto = dataReader["IdTexto"].ToString().Trim();
                            // Only this method fills TextoTexto; GetTable and Listar do not select
                            // the joined text.
                            aliquota.TextoTexto = dataReader["TextoTexto"].ToString().Trim();
                        }
                    }

                    // A missing row is signalled through the return value, so callers must test
                    // for a non-empty result instead of catching.
                    if (!existeRegistro)
                    {
                        mensagem = "ProdutoAliquotaDAL - Não existe a alíquota. " + aliquota.Id.ToString();
                    }
                }
                catch (System.Exception em)
                {
                    // Any parse, SQL or reader error from the try is rethrown with the reading
                    // prefix and the original message, keeping only the text of the inner
                    // exception.
                    throw new System.Exception("ProdutoAliquotaDAL - Falha na leitura de alíquota de produto. \n" + em.Message);
                }

                return mensagem;
            }
        }
        /// <summary>
        /// Returns false only when count(*) for the id is zero, and true for one or more rows.
        /// Incluir, Alterar and Excluir all call it before opening their own connection, so each of
        /// those operations uses two connections in sequence.
        /// </summary>
        public static bool Existe(int id)
        {
            bool retorno = true;

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    string strSql = " select count(*) from ProdutosAliquotas where Id = @Id ";
                    command.CommandText = strSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", id));

                    // count(*) comes back from SQL Server as a boxed int, which is why a direct
                    // cast works here.
                    int num = (int)command.ExecuteScalar();

                    if (num == 0)
                    {
                        retorno = false;
                    }
                }
                catch (System.Exception ex)
                {
                    throw new System.Exception("ProdutoAliquotaDAL - Falha em ver se existe de alíquota de produto. \n" + ex.Message);
                }
                return retorno;
            }
        }
        /// <summary>
        /// Validates, refuses an id that already has a row, inserts and then logs the new row. On
        /// success it returns an empty string and writes the generated identity back into
        /// aliquota.Id. Validation errors are thrown together as one exception whose text lists
        /// every failing field.
        /// </summary>
        public static string Incluir(ProdutoAliquota aliquota)
        {
            // Consistir returns one line per failing field, so a single call reports all errors at
            // once instead of stopping at the first.
            string mensagem = Consistir(aliquota);
            if (!mensagem.Equals(""))
            {
                throw new System.Exception("ProdutoAliquotaDAL - Erros detectados. \n" + mensagem);
            }

            // With a new object whose Id is 0 this check passes unless some row already has Id 0;
            // the value is replaced by the identity returned from the insert below.
            if (Existe(aliquota.Id))
            {
                throw new System.Exception("ProdutoAliquotaDAL - Já existe. " + aliquota.Id.ToString());
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        // The Id column is absent from the insert list, and "output INSERTED.Id"
                        // returns the generated key as the single scalar read by ExecuteScalar.
                        string strSql = @"insert into ProdutosAliquotas (
       CodImposto,
       NCMsLista,
       ProdutosLista,
       CestsLista,
       MunicipiosOrigemLista,
       MunicipiosDestinoLista,
       EstadosOrigemLista,
       EstadosDestinoLista,
       Aliquota,
       MVA,
       PercReducaoBase,
       AliquotaDestino,
       PercReducaoDestino,
       FormaCalculo,
       ImpostoBase,
       ModalidadeBC,
       CST,
       CSTEntrada,
       CSTSaida,
       DataVigenciaInicial,
       DataVigenciaFinal,
       Pauta,
       VrMinimo,
       VrMaximo,
       IdTexto
  ) output INSERTED.Id Values (
       @CodImposto,
       @NCMsLista,
       @ProdutosLista,
       @CestsLista,
       @MunicipiosOrigemLista,
       @MunicipiosDestinoLista,
       @EstadosOrigemLista,
       @EstadosDestinoLista,
       @Aliquota,
       @MVA,
       @PercReducaoBase,
       @AliquotaDestino,
       @PercReducaoDestino,
       @FormaCalculo,
       @ImpostoBase,
       @ModalidadeBC,
       @CST,
       @CSTEntrada,
       @CSTSaida,
       @DataVigenciaInicial,
       @DataVigenciaFinal,
       @Pauta,
       @VrMinimo,
       @VrMaximo,
       @IdTexto
)";
                        command.CommandText = strSql;
                        // Parametrizar also adds @Id, which this insert text does not reference;
                        // SqlClient binds parameters by name, so their order does not need to
                        // match the column list.
                        Parametrizar(command, aliquota);
                        // The returned identity replaces whatever Id the caller set, so after the
                        // call the object points at the stored row.
                        aliquota.Id = Modelo._Util.Util.ConverteParaInteiro(command.ExecuteScalar());
                        // The log call sits inside the same try as the insert, so an error there
                        // is also reported as an inclusion failure, although the insert has
                        // already run by then.
                        LoggDAL.Incluir("ProdutoAliquota", aliquota.Id.ToString(), "INCL", aliquota.Id.ToString());
                    }
                    catch (System.Exception em)
                    {
                        throw new System.Exception("ProdutoAliquotaDAL - Falha na inclusão de alíquota de produto. \n" + em.Message);
                    }

                    // Errors never reach this point, since every failure path throws, so success
                    // is always the empty string.
                    return "";
                }
            }

        }
        /// <summary>
        /// Validates, requires an existing row with aliquota.Id, rewrites every column except Id
        /// from the object, and logs the change with operation "ALTE". Returns the empty validation
        /// text on success.
        /// </summary>
        public static string Alterar(ProdutoAliquota aliquota)
        {
            string mensagem = Consistir(aliquota);
            if (!mensagem.Equals(""))
            {
                throw new System.Exception("ProdutoAliquotaDAL - Erros detectados. \n" + mensagem);
            }

            // Without this check an update for an unknown id would affect zero rows silently,
            // since ExecuteNonQuery's row count is not inspected.
            if (!Existe(aliquota.Id))
            {
                throw new System.Exception("ProdutoAliquotaDAL - Não existe. ");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        string strSql = @"update ProdutosAliquotas set
       CodImposto = @CodImposto,
       NCMsLista = @NCMsLista,
       ProdutosLista = @ProdutosLista,
       CestsLista = @CestsLista,
       MunicipiosOrigemLista = @MunicipiosOrigemLista,
       MunicipiosDestinoLista = @MunicipiosDestinoLista,
       EstadosOrigemLista = @EstadosOrigemLista,
       EstadosDestinoLista = @EstadosDestinoLista,
       Aliquota = @Aliquota,
       MVA = @MVA,
       PercReducaoBase = @PercReducaoBase,
       AliquotaDestino = @AliquotaDestino,
       PercReducaoDestino = @PercReducaoDestino,
       FormaCalculo = @FormaCalculo,
       ModalidadeBC = @ModalidadeBC,
       ImpostoBase = @ImpostoBase,
       CST = @CST,
       CSTEntrada = @CSTEntrada,
       CSTSaida = @CSTSaida,
       DataVigenciaInicial = @DataVigenciaInicial,
       DataVigenciaFinal = @DataVigenciaFinal,
       Pauta = @Pauta,
       VrMinimo = @VrMinimo,
       VrMaximo = @VrMaximo,
       IdTexto = @IdTexto
where Id = @Id";
                        command.CommandText = strSql;
                        command.Connection = connection;
                        // Here @Id is used by the where clause, so Parametrizar must keep adding
                        // it even though the insert ignores it.
                        Parametrizar(command, aliquota);
                        command.ExecuteNonQuery();

                        // The log entry uses the id both as the record code and as the last
                        // argument, matching what Incluir writes for "INCL".
                        LoggDAL.Incluir("ProdutoAliquota", aliquota.Id.ToString(), "ALTE", aliquota.Id.ToString());
                    }
                    catch (System.Exception em)
                    {
                        throw new System.Exception("ProdutoAliquotaDAL - Falha na alteração de alíquota de produto. \n" + em.Message);
                    }
                    return mensagem;
                }
            }
        }
        /// <summary>
        /// Deletes the row with aliquota.Id after confirming it exists and logs "EXCL" with an
        /// empty last argument. No validation runs, so only the Id of the object matters.
        /// </summary>
        public static string Excluir(ProdutoAliquota aliquota)
        {
            string mensagem = "";

            // A missing id throws with a message that lacks the class prefix used by the other
            // errors.
            if (!Existe(aliquota.Id))
            {
                throw new System.Exception("Não existe a alíquota. " + aliquota.Id.ToString());
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();

                    try
                    {
                        string strSql = @"delete from ProdutosAliquotas
 where Id = @Id                        ";
                        command.CommandText = strSql;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Id", aliquota.Id));
                        command.ExecuteNonQuery();
                        // The log entry is what later lets ListarCodigosAliquotasAPartirLogg
                        // report the deleted id, even though Listar will no longer find a row for
                        // it.
                        LoggDAL.Incluir("ProdutoAliquota", aliquota.Id.ToString(), "EXCL", "");
                    }
                    catch (System.Exception em)
                    {
                        throw new System.Exception("ProdutoAliquotaDAL - Falha na exclusão de alíquota de produto. \n" + em.Message);
                    }
                    return mensagem;
                }
            }
        }

        /// <summary>
        /// Runs one field check per stored column and concatenates the results. Each check returns
        /// either an empty string or a message ending in Environment.NewLine, so an empty result
        /// means every field passed, and two failing fields give two lines.
        /// </summary>
        public static string Consistir(ProdutoAliquota aliquota)
        {
            string mensagem = "";
            // The Id is checked on insert too, even though the insert discards it, so a value that
            // fails the numeric check blocks an insert as well.
            mensagem += ConsistirId(aliquota.Id.ToString());
            mensagem += ConsistirCodImposto(aliquota.CodImposto);
            mensagem += ConsistirNCMLista(aliquota.NCNsLista);
            mensagem += ConsistirProdutosLista(aliquota.ProdutosLista);
            mensagem += ConsistirCestsLista(aliquota.CestsLista);
            // Origin and destination municipality lists share one validator, so a failure in
            // either produces the same message text and the two cannot be told apart from the
            // message alone.
            mensagem += ConsistirMunicipiosLista(aliquota.MunicipiosOrigemLista);
            mensagem += ConsistirMunicipiosLista(aliquota.MunicipiosDestinoLista);
            mensagem += ConsistirEstadosOrigemLista(aliquota.EstadosOrigemLista);
            mensagem += ConsistirEstadosDestinoLista(aliquota.EstadosDestinoLista);
            mensagem += ConsistirAliquota(aliquota.Aliquota.ToString());
            mensagem += ConsistirMVA(aliquota.MVA.ToString());
            mensagem += ConsistirPercReducaoBase(aliquota.PercReducaoBase.ToString());
            mensagem += ConsistirAliquotaDestino(aliquota.AliquotaDestino.ToString());
            mensagem += ConsistirPercReducaoDestino(aliquota.PercReducaoDestino.ToString());
            mensagem += ConsistirFormaCalculo(aliquota.FormaCalculo);
            mensagem += ConsistirImpostoBase(aliquota.ImpostoBase);
            mensagem += ConsistirCST(aliquota.CodCST);
            mensagem += ConsistirModalidadeBC(aliquota.ModalidadeBC);
            mensagem += ConsistirCSTEntrada(aliquota.CodCSTEntrada);
            mensagem += ConsistirCSTSaida(aliquota.CodCSTSaida);
            // Dates are checked in their current-culture text form, the same form
            // Util.ConsistirData receives.
            mensagem += ConsistirDataVigenciaInicial(aliquota.DataVigenciaInicial.ToString());
            mensagem += ConsistirDataVigenciaFinal(aliquota.DataVigenciaFinal.ToString());
            mensagem += ConsistirPauta(aliquota.Pauta.ToString());
            mensagem += ConsistirVrMinimo(aliquota.VrMinimo.ToString());
            mensagem += ConsistirVrMaximo(aliquota.VrMaximo.ToString());
            // This last check queries the database through TextoDAL.Existe, so validating an
            // object costs a round trip even when every other field is valid.
            mensagem += ConsistirIdTexto(aliquota.IdTexto); 

            return mensagem;
        }

        /// <summary>
        /// A non-empty result from Util.ConsistirNum is treated as failure, and the message then
        /// repeats the trimmed input so the offending value is visible.
        /// </summary>
        public static string ConsistirId(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirNum(x.Trim(), 0, Decimal.Zero, 99999999).Equals(""))
            {
                return mensagem = "Id inválido. " + x.Trim() + Environment.NewLine;
            }
            return mensagem;
        }
        /// <summary>
        /// The imposto code must pass Util.ConsistirFaixa against the set in Imposto.Tipos; any
        /// non-empty answer from it rejects the code.
        /// </summary>
        public static string ConsistirCodImposto(string x)
        {
            string mensagem = "";
            if (Util.ConsistirFaixa(x, Imposto.Tipos) != "")
                mensagem = "Imposto inválido. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        /// <summary>
        /// The NCM list gets a limit argument of 1024, twice the 512 used for the product, CEST,
        /// municipality and state lists below.
        /// </summary>
        public static string ConsistirNCMLista(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirAlfa(x, 1024).Equals(""))
                return mensagem = "Lista de NCM inválida. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirProdutosLista(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirAlfa(x, 512).Equals(""))
                return mensagem = "Lista de Produtos inválida. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        /// <summary>
        /// The CEST list uses the same check and limit as the product list, and its rejection
        /// message is the same text as the product list's.
        /// </summary>
        public static string ConsistirCestsLista(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirAlfa(x, 512).Equals(""))
                return mensagem = "Lista de Produtos inválida. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirMunicipiosLista(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirAlfa(x, 512).Equals(""))
                return mensagem = "Lista de municípios inválida. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        /// <summary>
        /// Origin and destination state lists each have their own validator, unlike the
        /// municipality lists, so their messages differ.
        /// </summary>
        public static string ConsistirEstadosOrigemLista(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirAlfa(x, 512).Equals(""))
                mensagem = "Lista de estados de origem inválido. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirEstadosDestinoLista(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirAlfa(x, 512).Equals(""))
                mensagem = "Lista de estados de destino inválido. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        /// <summary>
        /// The rate, MVA, base reduction, destination rate and destination reduction checks all
        /// pass the same arguments 8, 0 and 999999 to Util.ConsistirNum, so changing the accepted
        /// range for one of them means editing each method.
        /// </summary>
        public static string ConsistirAliquota(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirNum(x, 8, Decimal.Zero, 999999).Equals(""))
                mensagem = "Alíquota inválida. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirMVA(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirNum(x, 8, Decimal.Zero, 999999).Equals(""))
                mensagem = "MVA inválida. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirPercReducaoBase(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirNum(x, 8, Decimal.Zero, 999999).Equals(""))
                mensagem = "Percentual de redução da base inválida. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirAliquotaDestino(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirNum(x, 8, Decimal.Zero, 999999).Equals(""))
                mensagem = "Alíquota no destino inválida. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirPercReducaoDestino(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirNum(x, 8, Decimal.Zero, 999999).Equals(""))
                mensagem = "Percentual de redução no destino inválida. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        /// <summary>
        /// The code fields use Util.ConsistirAlfaBranco with their own limit argument: 10 for the
        /// calculation form, 5 for the base tax, 1 for the base-calculation mode and 4 for each CST
        /// field.
        /// </summary>
        public static string ConsistirFormaCalculo(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirAlfaBranco(x, 10).Equals(""))
                mensagem = "Forma de cálculo  inválida. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirImpostoBase(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirAlfaBranco(x, 5).Equals(""))
                mensagem = "Imposto base inválido. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirModalidadeBC(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirAlfaBranco(x, 1).Equals(""))
                mensagem = "Modalidade ce cálculo da base inválida. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirCST(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirAlfaBranco(x, 4).Equals(""))
                mensagem = "CST inválida. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirCSTEntrada(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirAlfaBranco(x, 4).Equals(""))
                mensagem = "CST de entrada inválida. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirCSTSaida(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirAlfaBranco(x, 4).Equals(""))
                mensagem = "CST de saída inválida. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirCSTSemST(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirAlfaBranco(x, 4).Equals(""))
                mensagem = "CST sem ST inválida. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirCSTComST(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirAlfaBranco(x, 4).Equals(""))
                mensagem = "CST com ST inválida. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        /// <summary>
        /// Both validity dates pass 7200 and 7200 to Util.ConsistirData, and the final-date check
        /// reports with the same message text as the initial-date check.
        /// </summary>
        public static string ConsistirDataVigenciaInicial(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirData(x, 7200, 7200).Equals(""))
                mensagem = "Data de vigência inicial inválida. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirDataVigenciaFinal(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirData(x, 7200, 7200).Equals(""))
                mensagem = "Data de vigência inicial inválida. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        /// <summary>
        /// Pauta keeps the argument 8 of the rate checks but takes a larger upper argument,
        /// 99999999.
        /// </summary>
        public static string ConsistirPauta(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirNum(x, 8, Decimal.Zero, 99999999).Equals(""))
                mensagem = "Valor de pauta inválida. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        /// <summary>
        /// The minimum and maximum values pass 2 instead of 8 as their second argument and
        /// 999999999 as the upper one.
        /// </summary>
        public static string ConsistirVrMinimo(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirNum(x, 2, Decimal.Zero, 999999999).Equals(""))
                mensagem = "Valor mínimo inválido. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirVrMaximo(string x)
        {
            string mensagem = "";
            if (!Util.ConsistirNum(x, 2, Decimal.Zero, 999999999).Equals(""))
                mensagem = "Valor máximo inválido. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        /// <summary>
        /// Rejects the object whenever TextoDAL.Existe returns false for the given IdTexto, so the
        /// linked text must exist before the tax rate can be saved.
        /// </summary>
        public static string ConsistirIdTexto(string x)
        {
            string mensagem = "";
            if (!TextoDAL.Existe(x))
                mensagem = "Texto não existe. " + x.Trim() + Environment.NewLine;
            return mensagem;
        }
        /// <summary>
        /// Binds every field of the object to the parameter names used by both the insert and the
        /// update, so adding a column means adding it here and in both SQL texts.
        /// </summary>
        public static void Parametrizar(SqlCommand command, ProdutoAliquota aliquota)
        {
            // Clearing first lets the same command be reused without duplicate names, which
            // SqlClient would reject.
            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@Id", aliquota.Id));
            command.Parameters.Add(new SqlParameter("@CodImposto", aliquota.CodImposto));
            command.Parameters.Add(new SqlParameter("@NCMsLista", aliquota.NCNsLista));
            command.Parameters.Add(new SqlParameter("@ProdutosLista", aliquota.ProdutosLista));
            command.Parameters.Add(new SqlParameter("@CestsLista", aliquota.CestsLista));
            command.Parameters.Add(new SqlParameter("@MunicipiosOrigemLista", aliquota.MunicipiosOrigemLista));
            command.Parameters.Add(new SqlParameter("@MunicipiosDestinoLista", aliquota.MunicipiosDestinoLista));
            command.Parameters.Add(new SqlParameter("@EstadosOrigemLista", aliquota.EstadosOrigemLista));
            command.Parameters.Add(new SqlParameter("@EstadosDestinoLista", aliquota.EstadosDestinoLista));
            command.Parameters.Add(new SqlParameter("@Aliquota", aliquota.Aliquota));
            command.Parameters.Add(new SqlParameter("@MVA", aliquota.MVA));
            command.Parameters.Add(new SqlParameter("@PercReducaoBase", aliquota.PercReducaoBase));
            command.Parameters.Add(new SqlParameter("@AliquotaDestino", aliquota.AliquotaDestino));
            command.Parameters.Add(new SqlParameter("@FormaCalculo", aliquota.FormaCalculo));
            command.Parameters.Add(new SqlParameter("@ImpostoBase", aliquota.ImpostoBase));
            command.Parameters.Add(new SqlParameter("@ModalidadeBC", aliquota.ModalidadeBC));
            command.Parameters.Add(new SqlParameter("@CST", aliquota.CodCST));
            command.Parameters.Add(new SqlParameter("@CSTEntrada", aliquota.CodCSTEntrada));
            command.Parameters.Add(new SqlParameter("@CSTSaida", aliquota.CodCSTSaida));
            command.Parameters.Add(new SqlParameter("@PercReducaoDestino", aliquota.PercReducaoDestino));
            command.Parameters.Add(new SqlParameter("@DataVigenciaInicial", aliquota.DataVigenciaInicial));
            command.Parameters.Add(new SqlParameter("@DataVigenciaFinal", aliquota.DataVigenciaFinal));
            command.Parameters.Add(new SqlParameter("@Pauta", aliquota.Pauta));
            command.Parameters.Add(new SqlParameter("@VrMinimo", aliquota.VrMinimo));
            command.Parameters.Add(new SqlParameter("@Vrmaximo", aliquota.VrMaximo));
            command.Parameters.Add(new SqlParameter("@IdTexto", aliquota.IdTexto)); 
        }

        /// <summary>
        /// Returns every rate whose comma-separated NCM list contains the given code exactly, plus
        /// every rate whose list is "*". For example, with NCMsLista "1001,2002" the codes "1001"
        /// and "2002" match while "100" does not, and a list written as "1001, 2002" would not
        /// match "2002" because string_split keeps the space.
        /// </summary>
        public static IList<ProdutoAliquota> GetTable(string ncm)
        {
            IList<ProdutoAliquota> vetor = new List<ProdutoAliquota>();

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    // The "*" test uses RTRIM so a padded wildcard still matches; the list items
                    // themselves are not trimmed before comparison.
                    string strSql = @"select Id,
       CodImposto,
       RTRIM(NCMsLista) as NCMsLista,
       RTRIM(ProdutosLista) as ProdutosLista,
       RTRIM(CestsLista) as CestsLista,
       RTRIM(MunicipiosOrigemLista) as MunicipiosOrigemLista,
       RTRIM(MunicipiosDestinoLista) as MunicipiosDestinoLista,
       RTRIM(EstadosOrigemLista) as 'EstadosOrigemLista',
       RTRIM(EstadosDestinoLista) as 'EstadosDestinoLista',
       Aliquota,
       MVA,
       PercReducaoBase,
       AliquotaDestino,
       PercReducaoDestino,
       FormaCalculo,
       ImpostoBase,
       ModalidadeBC,
       CST,
       CSTEntrada,
       CSTSaida,
       DataVigenciaInicial,
       DataVigenciaFinal,
       Pauta,
       VrMinimo,
       VrMaximo,
       IdTexto
  from ProdutosAliquotas
 where (@NCM in (select value from string_split(NCMsLista, ',')) or (RTRIM(NCMsLista) = '*')) ";

                    command.CommandText = strSql;
                    command.Parameters.Clear();
                    // Passing ncm as a parameter keeps the compared value out of the SQL text; an
                    // empty string matches only a list holding an empty item or the wildcard.
                    command.Parameters.Add(new SqlParameter("@NCM", ncm));
                    using (SqlDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            // Each row becomes a new object, so the returned list holds
                            // independent instances in reader order, with TextoTexto left unset.
                            ProdutoAliquota aliquota = new ProdutoAliquota();
                            aliquota.Id = int.Parse(dataReader["Id"].ToString());
                            aliquota.CodImposto = dataReader["CodImposto"].ToString().Trim();
                            aliquota.NCNsLista = dataReader["NCMsLista"].ToString().Trim();
                            aliquota.ProdutosLista = dataReader["ProdutosLista"].ToString().Trim();
                            aliquota.CestsLista = dataReader["CestsLista"].ToString().Trim();
                            aliquota.MunicipiosOrigemLista = dataReader["MunicipiosOrigemLista"].ToString().Trim();
                            aliquota.MunicipiosDestinoLista = dataReader["MunicipiosDestinoLista"].ToString().Trim();
                            aliquota.EstadosOrigemLista = dataReader["EstadosOrigemLista"].ToString().Trim();
                            aliquota.EstadosDestinoLista = dataReader["EstadosDestinoLista"].ToString().Trim();
                            aliquota.Aliquota = decimal.Parse(dataReader["Aliquota"].ToString());
                            aliquota.MVA = decimal.Parse(dataReader["MVA"].ToString());
                            aliquota.PercReducaoBase = decimal.Parse(dataReader["PercReducaoBase"].ToString());
                            aliquota.AliquotaDestino = decimal.Parse(dataReader["AliquotaDestino"].ToString());
                            aliquota.PercReducaoDestino = decimal.Parse(dataReader["PercReducaoDestino"].ToString());
                            aliquota.FormaCalculo = dataReader["FormaCalculo"].ToString().Trim();
                            aliquota.ImpostoBase = dataReader["ImpostoBase"].ToString().Trim();
                            aliquota.ModalidadeBC = dataReader["ModalidadeBC"].ToString().Trim();
                            aliquota.CodCST = dataReader["CST"].ToString().Trim();
                            aliquota.CodCSTEntrada = dataReader["CSTEntrada"].ToString().Trim();
                            aliquota.CodCSTSaida = dataReader["CSTSaida"].ToString().Trim();
                            aliquota.DataVigenciaInicial = DateTime.Parse(dataReader["DataVigenciaInicial"].ToString());
                            aliquota.DataVigenciaFinal = DateTime.Parse(dataReader["DataVigenciaFinal"].ToString());
                            aliquota.Pauta = decimal.Parse(dataReader["Pauta"].ToString());
                            aliquota.VrMinimo = decimal.Parse(dataReader["VrMinimo"].ToString());
                            aliquota.VrMaximo = decimal.Parse(dataReader["VrMaximo"].ToString());
                            aliquota.IdTexto = dataReader["IdTexto"].ToString().Trim();
                            vetor.Add(aliquota);
                        }
                    }
                }
                catch (System.Exception em)
                {
                    throw new System.Exception("ProdutoAliquotaDAL - Falha na coleta de códigos de alíquotas. \n" + em.Message);
                }
                return vetor;
            }
        }
        /// <summary>
        /// Runs the base select with the filters, order and paging that FiltraQuery appends to
        /// "where 1 = 1", and maps each row the same way GetTable does. The parameters object
        /// decides every clause; with no filters, no order and no paging it returns the whole
        /// table.
        /// </summary>
        public static List<ProdutoAliquota> Listar(ParametrosPesquisaProdutoAliquota parametros)
        {
            List<ProdutoAliquota> vetor = new List<ProdutoAliquota>();

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    string strSql = @"select Id,
       CodImposto,
       RTRIM(NCMsLista) as NCMsLista,
       RTRIM(ProdutosLista) as ProdutosLista,
       RTRIM(CestsLista) as CestsLista,
       RTRIM(MunicipiosOrigemLista) as MunicipiosOrigemLista,
       RTRIM(MunicipiosDestinoLista) as MunicipiosDestinoLista,
       RTRIM(EstadosOrigemLista) as 'EstadosOrigemLista',
       RTRIM(EstadosDestinoLista) as 'EstadosDestinoLista',
       Aliquota,
       MVA,
       PercReducaoBase,
       AliquotaDestino,
       PercReducaoDestino,
       FormaCalculo,
       ImpostoBase,
       ModalidadeBC,
       CST,
       CSTEntrada,
       CSTSaida,
       DataVigenciaInicial,
       DataVigenciaFinal,
       Pauta,
       VrMinimo,
       VrMaximo,
       IdTexto
 from ProdutosAliquotas
 where 1 = 1";

                    command.CommandText = strSql;
                    command.Parameters.Clear();
                    // FiltraQuery appends to the text already assigned and adds its own
                    // parameters, so it must run after CommandText is set and after the Clear
                    // call.
                    FiltraQuery(command, parametros);
                    // Opening inside the try, after the text is built, means connection failures
                    // here are wrapped as listing failures, unlike in Ler and GetTable.
                    connection.Open();

                    using (SqlDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            ProdutoAliquota aliquota = new ProdutoAliquota();
                            aliquota.Id = int.Parse(dataReader["Id"].ToString());
                            aliquota.CodImposto = dataReader["CodImposto"].ToString().Trim();
                            aliquota.NCNsLista = dataReader["NCMsLista"].ToString().Trim();
                            aliquota.ProdutosLista = dataReader["ProdutosLista"].ToString().Trim();
                            aliquota.CestsLista = dataReader["CestsLista"].ToString().Trim();
                            aliquota.MunicipiosOrigemLista = dataReader["MunicipiosOrigemLista"].ToString().Trim();
                            aliquota.MunicipiosDestinoLista = dataReader["MunicipiosDestinoLista"].ToString().Trim();
                            aliquota.EstadosOrigemLista = dataReader["EstadosOrigemLista"].ToString().Trim();
                            aliquota.EstadosDestinoLista = dataReader["EstadosDestinoLista"].ToString().Trim();
                            aliquota.Aliquota = decimal.Parse(dataReader["Aliquota"].ToString());
                            aliquota.MVA = decimal.Parse(dataReader["MVA"].ToString());
                            aliquota.PercReducaoBase = decimal.Parse(dataReader["PercReducaoBase"].ToString());
                            aliquota.AliquotaDestino = decimal.Parse(dataReader["AliquotaDestino"].ToString());
                            aliquota.PercReducaoDestino = decimal.Parse(dataReader["PercReducaoDestino"].ToString());
                            aliquota.FormaCalculo = dataReader["FormaCalculo"].ToString().Trim();
                            aliquota.ImpostoBase = dataReader["ImpostoBase"].ToString().Trim();
                            aliquota.ModalidadeBC = dataReader["ModalidadeBC"].ToString().Trim();
                            aliquota.CodCST = dataReader["CST"].ToString().Trim();
                            aliquota.CodCSTEntrada = dataReader["CSTEntrada"].ToString().Trim();
                            aliquota.CodCSTSaida = dataReader["CSTSaida"].ToString().Trim();
                            aliquota.DataVigenciaInicial = DateTime.Parse(dataReader["DataVigenciaInicial"].ToString());
                            aliquota.DataVigenciaFinal = DateTime.Parse(dataReader["DataVigenciaFinal"].ToString());
                            aliquota.Pauta = decimal.Parse(dataReader["Pauta"].ToString());
                            aliquota.VrMinimo = decimal.Parse(dataReader["VrMinimo"].ToString());
                            aliquota.VrMaximo = decimal.Parse(dataReader["VrMaximo"].ToString());
                            aliquota.IdTexto = dataReader["IdTexto"].ToString().Trim();
                            vetor.Add(aliquota);
                        }
                    }
                }
                catch (System.Exception em)
                {
                    throw new System.Exception("ProdutoAliquotaDAL - Falha na listagem de alíquotas. \n" + em.Message);
                }
                return vetor;
            }
        }
        /// <summary>
        /// Returns the current rows for every tax rate mentioned in the log after
        /// ultimoNumeroProcessado and reports through ultimoNumeroAtualizar the log mark to pass on
        /// the next call. The parameters object is modified: its IdAliquota filter is overwritten
        /// with the found codes before Listar runs.
        /// </summary>
        public static List<ProdutoAliquota> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProdutoAliquota parametros)
        {
            try
            {
                List<ProdutoAliquota> vetor = new List<ProdutoAliquota>();
                List<string> codigos = ListarCodigosAliquotasAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, parametros);

                // No codes means no change since the mark, so Listar is skipped; running it with
                // an empty In filter would not express "nothing".
                if (codigos == null)
                    return vetor;

                if (codigos.Count == 0)
                    return vetor;

                // Ids logged as deleted are part of this In list but have no row any more, so they
                // simply do not appear in the result.
                parametros.IdAliquota.DefineValores(codigos, EnumSQLClausulaOperador.In, "");
                return Listar(parametros);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("CliforDAL - Falha ao executar método ListarAPartirLogg. \n" + ex.Message);
            }
        }
        /// <summary>
        /// Appends "and" clauses for the id and imposto filters through UtilPersistencia, then one
        /// grouped clause per non-empty NCM, product and CEST list, then the order and paging. It
        /// returns the same command it received, now carrying the final text and all parameters.
        /// </summary>
        public static SqlCommand FiltraQuery(SqlCommand command, ParametrosPesquisaProdutoAliquota parametros)
        {
            // Both calls use the column name as stored, so the filter values are compared against
            // ProdutosAliquotas columns directly.
            UtilPersistencia.FiltraQuery("Id", parametros.IdAliquota, command, "and", "");
            UtilPersistencia.FiltraQuery("CodImposto", parametros.CodigoImposto, command, "and", "");

            // Within one list the values are joined with "or" inside one parenthesised group after
            // a leading "and". For example, NCM values X and Y with CodImposto Z match rows where
            // Z and (X or Y) holds.
            if (parametros.NCM.Valores.Count > 0)
            {
                for (int i = 0; i < parametros.NCM.Valores.Count; i++)
                {
                    object x = parametros.NCM.Valores[i];
                    // Numbering the parameters by position keeps names unique inside one list, and
                    // the prefixes differ per list; for two NCM values the names are @NCM0 and
                    // @NCM1.
                    string nomeParametro = $"@NCM{i}";
                    string operador = (i == 0) ? "and (" : "or";
                    // A row whose NCM list is "*" satisfies every term of the group, so wildcard
                    // rows appear in any NCM-filtered listing.
                    command.CommandText += $" {operador} ({nomeParametro} in (select value from string_split(NCMsLista, ',')) or (RTRIM(NCMsLista) = '*'))  ";
                    command.Parameters.AddWithValue(nomeParametro, x);
                }
                // The closing parenthesis matches the "and (" written for index 0, which is why it
                // is only added when the list has at least one value.
                command.CommandText += ") ";
            }
            if (parametros.CodigoProduto.Valores.Count > 0)
            {
                for (int i = 0; i < parametros.CodigoProduto.Valores.Count; i++)
                {
                    object x = parametros.CodigoProduto.Valores[i];
                    string nomeParametro = $"@ProdutosLista{i}";
                    string operador = (i == 0) ? "and (" : "or";
                    command.CommandText += $" {operador} ({nomeParametro} in (select value from string_split(ProdutosLista, ',')) or (RTRIM(ProdutosLista) = '*'))  ";
                    command.Parameters.AddWithValue(nomeParametro, x);
                }
                command.CommandText += ") ";
            }
            if (parametros.Cest.Valores.Count > 0)
            {
                for (int i = 0; i < parametros.Cest.Valores.Count; i++)
                {
                    object x = parametros.Cest.Valores[i];
                    string nomeParametro = $"@CestsLista{i}";
                    string operador = (i == 0) ? "and (" : "or";
                    command.CommandText += $" {operador} ({nomeParametro} in (select value from string_split(CestsLista, ',')) or (RTRIM(CestsLista) = '*'))  ";
                    command.Parameters.AddWithValue(nomeParametro, x);
                }
                command.CommandText += ") ";
            }

            // The requested order is passed through MontaOrdenacao, so only whitelisted columns
            // and asc or desc reach the SQL text; a blank value adds no order by.
            command.CommandText += Util.StringVaziaNulaEmBranco(parametros.Ordenacao) ? "" : " order by " + MontaOrdenacao(parametros.Ordenacao) + " ";

            // When paging is on and no order was given, "order by Id" is added before the paging
            // text so that every page is taken from one stable sequence.
            if (parametros.AtivaPaginacao)
            {
                if (Util.StringVaziaNulaEmBranco(parametros.Ordenacao))
                    command.CommandText += " order by Id ";

                // The paging helper receives the complete text, including the order by, and its
                // result replaces the command text.
                command.CommandText = UtilPersistencia.InserePaginacaoQuery(command.CommandText, parametros.PaginaAtual, parametros.ItensPorPagina);
            }

            return command;
        }
        /// <summary>
        /// Turns a comma-separated order request into a list of known column names with an optional
        /// direction, throwing on anything else. For example "ProdutosAliquotas.aliquota DESC, id"
        /// splits into "ProdutosAliquotas.aliquota DESC" and " id", giving "Aliquota desc" and
        /// "Id", and returns "Aliquota desc, Id".
        /// </summary>
        private static string MontaOrdenacao(string ordenacao)
        {
            string[] colunas = { "Id", "CodImposto", "NCMsLista", "ProdutosLista", "CestsLista", "MunicipiosOrigemLista",
                "MunicipiosDestinoLista", "EstadosOrigemLista", "EstadosDestinoLista", "Aliquota", "MVA", "PercReducaoBase",
                "AliquotaDestino", "PercReducaoDestino", "FormaCalculo", "ImpostoBase", "ModalidadeBC", "CST", "CSTEntrada",
                "CSTSaida", "DataVigenciaInicial", "DataVigenciaFinal", "Pauta", "VrMinimo", "VrMaximo", "IdTexto" };
            List<string> termos = new List<string>();
            foreach (string item in ordenacao.Split(','))
            {
                // Splitting with a null separator array breaks on any whitespace and drops empty
                // pieces, so one or two words are accepted; a trailing comma leaves an empty item
                // and zero words, which throws.
                string[] partes = item.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (partes.Length == 0 || partes.Length > 2)
                    throw new System.Exception("ProdutoAliquotaDAL - Ordenação inválida.");
                string coluna = partes[0];
                // The table prefix is removed case-insensitively, so "produtosaliquotas.MVA" and
                // "MVA" name the same column.
                if (coluna.StartsWith("ProdutosAliquotas.", StringComparison.OrdinalIgnoreCase))
                    coluna = coluna.Substring("ProdutosAliquotas.".Length);
                // The whitelist's own spelling is what gets written into the SQL, so the caller's
                // text never reaches the order by clause.
                string nome = colunas.FirstOrDefault(c => c.Equals(coluna, StringComparison.OrdinalIgnoreCase));
                if (nome == null)
                    throw new System.Exception("ProdutoAliquotaDAL - Ordenação inválida.");
                string direcao = "";
                if (partes.Length == 2)
                {
                    if (partes[1].Equals("asc", StringComparison.OrdinalIgnoreCase))
                        direcao = " asc";
                    else if (partes[1].Equals("desc", StringComparison.OrdinalIgnoreCase))
                        direcao = " desc";
                    else
                        throw new System.Exception("ProdutoAliquotaDAL - Ordenação inválida.");
                }
                termos.Add(nome + direcao);
            }
            return string.Join(", ", termos);
        }
        /// <summary>
        /// Collects the distinct record codes logged for table "ProdutoAliquota" with operation
        /// incl, alte or excl after the given log number, and reports the highest log number seen.
        /// If the queries fail, the out value stays at ultimoNumeroProcessado, since it is assigned
        /// before the try.
        /// </summary>
        public static List<string> ListarCodigosAliquotasAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProdutoAliquota parametros)
        {
            List<string> vetor = new List<string>();
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            // Rows with an empty or null Codigo are excluded, so every returned code is a
            // non-empty log code.
            string querySelect = @"select  DISTINCT 
    Logg.Codigo AS Codigo 
from  
    Logg 
where   
    Logg.Numero > @UltimoNumeroProcessado
    and Logg.Codigo  <> ''  
    and Logg.Codigo is not null  
    and lower(trim(Logg.Tabela)) in ('ProdutoAliquota')  
    and lower(trim(Logg.Operacao)) in ('incl', 'alte', 'excl')";
            string ultimoNumeroQuery = @"select  
    Max(Logg.Numero) as Numero 
from Logg ";

            try
            {
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = new SqlCommand())
                    {
                        command.Connection = connection;
                        // The maximum is read before the codes. An entry logged between the two
                        // queries can show up in this list while staying above the returned mark,
                        // so it is reported again on the next call instead of being lost.
                        command.CommandText = ultimoNumeroQuery;
                        command.Parameters.Add(new SqlParameter("@UltimoNumeroProcessado", ultimoNumeroProcessado));
                        connection.Open();
                        // The maximum is taken over the whole Logg table, not just this table's
                        // entries, so the mark also advances past log rows of other tables.
                        ultimoNumeroAtualizar = Util.ConverteParaInteiro(command.ExecuteScalar());
                        command.CommandText = querySelect;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@UltimoNumeroProcessado", ultimoNumeroProcessado));

                        using (SqlDataReader dataReader = command.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                // Codes are returned as text, in whatever order DISTINCT yields,
                                // and are later passed straight into the IdAliquota In filter.
                                vetor.Add(Util.ConverteParaString(dataReader["Codigo"]));
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("ProdutoAliquotaDAL - Falha na leitura de ListarCodigosProdutosAPartirLogg.\n" + ex.Message);
            }
            return vetor;
        }
    }
}
