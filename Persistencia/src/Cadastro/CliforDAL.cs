/*
 * Loads one Clifor row into a CliFor object that the caller already holds. The row is picked by
 * its code, or by column filters that are joined with AND. Both wrappers open a connection from
 * RegraNegocio.Conexao and hand a command to the command-based Ler. That Ler builds the select,
 * maps the columns onto the object, and then reuses the same command so VendedorDAL.Ler can fill
 * clifor.Vendedor. The result is a string: a "Não existe" message when no row matches, otherwise
 * whatever the seller read returns. Failures are rethrown as Exception with a class prefix and the
 * inner message.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using System;
using System.ComponentModel.DataAnnotations;

namespace Persistencia.Cadastro
{
    public partial class CliforDAL : Base.PersistenciaBase<CliFor>
    {
        /// <summary>
        /// Opens its own connection and passes a fresh command to the overload below with no
        /// filters, so the lookup is by clifor.Codigo. The using block disposes the connection on
        /// the return inside it, after the seller read that shares this command has finished.
        /// </summary>
        public static string Ler(CliFor clifor)
        {
            string resultado = "";
            using (var conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;
                // Cadastro.CliforDAL resolves to this class, because the file lives in namespace
                // Persistencia.Cadastro.
                resultado = Cadastro.CliforDAL.Ler(clifor, command);
                return resultado;
            }
        }

        /// <summary>
        /// Fills clifor in place from the row whose Codigo equals clifor.Codigo, or from the row
        /// matching the given filters when any are passed. The command must
        /// already have an open connection.
        /// </summary>
        public static string Ler(CliFor clifor, SqlCommand command, params SqlParameter[] filtros)
        {
            // Stays empty only if no row is found and no message is set. A found row overwrites it
            // with VendedorDAL.Ler's result.
            string retorno = "";
            try
            {
                // Text columns are read as stored, while the ...Nome columns are labels computed
                // by the CASE expressions. Examples: Pessoa 'F' gives 'Física', and any other
                // value, null included, gives 'Jurídica'. Sexo 'M' gives 'Masculino', 'F' gives
                // 'Feminino', and anything else gives 'Jurídico'. CentralizadoraNome is the row's
                // own NomeReduzido when Centralizadora equals its Codigo, the other row's
                // NomeReduzido otherwise, and ' ' when Centralizadora is null; Trim later turns '
                // ' into "". Nullable dates are coalesced to 1900-01-01. The query must keep the
                // exact ending "where Clifor.Codigo = @Codigo " because the filter branch replaces
                // that text.
                string query = @" select top 1 
    Clifor.Codigo, 
    Clifor.Nome, 
    Clifor.NomeReduzido, 
    Clifor.CNPJ, 
    Clifor.InscEstadual, 
    Clifor.InscMunicipal, 
    Clifor.TipoDoc, 
    Clifor.Doc, 
    Clifor.Endereco, 
    Clifor.Bairro, 
    Clifor.Cidade, 
    Clifor.CEP, 
    Clifor.Estado, 
    Clifor.Pais, 
    Clifor.PontoReferencia, 
    Clifor.Distrito, 
    Clifor.HorarioEntrega, 
    Clifor.CodigoMunicipio, 
    Clifor.EnderecoNumero, 
    Clifor.EnderecoComplemento, 
    Clifor.Territorio, 
    Clifor.GrupoImpostos, 
    Clifor.GrupoPrecos, 
    Clifor.CatCredito, 
    Clifor.Vendedor, 
    Clifor.VendedorLista,
    Clifor.Carteira, 
    Clifor.Centralizadora, 
    case
      when Centralizadora = Clifor.Codigo then Clifor.NomeReduzido 
      when Centralizadora <> Clifor.Codigo then (select HClifor.NomeReduzido from Clifor (ReadUncommitted) HClifor where HClifor.Codigo = Clifor.Centralizadora) 
      else ' ' 
    end as CentralizadoraNome, 
    Clifor.Renda, 
    Clifor.Compras, 
    Clifor.DiasAtraso, 
    coalesce(Clifor.UltimaCompra, '1900-01-01') as UltimaCompra, 
    Clifor.MorAtraso, 
    Clifor.Pessoa, 
    case
      when Clifor.Pessoa = 'F' then 'Física'
    else  'Jurídica' 
    end as PessoaNome, 
    Clifor.Status, 
    case
     when Clifor.Status = 'A' then 'Ativo'
     else 'Inativo' 
    end as StatusNome, 
    Clifor.Perfil, 
    Clifor.Sexo, 
    case
      when Clifor.Sexo = 'M' then 'Masculino' 
      when Clifor.Sexo = 'F' then 'Feminino' 
      else 'Jurídico' 
    end as SexoNome, 
    Clifor.Contato, 
    rtrim(Clifor.Telefone) as Telefone, 
    Clifor.Celular, 
    Clifor.Fax, 
    Clifor.EMail, 
    Clifor.EMailNFe, 
    Clifor.EMailFinanceiro, 
    coalesce(Clifor.Data, '1900-01-01') as Data, 
    coalesce(Clifor.DataInclusao, '1900-01-01') as DataInclusao, 
    coalesce(Clifor.DataNascimento, '1900-01-01') as DataNascimento, 
    Clifor.XComissao, 
    Clifor.Texto, 
    Clifor.Arquivo, 
    Clifor.Ficha, 
    Clifor.Filiacao, 
    Clifor.XCusto, 
    Clifor.HabilitacaoSituacao, 
    case
      when Clifor.HabilitacaoSituacao = 'S' then 'Sim' 
      else 'Não' 
     end as HabilitacaoSituacaoNome, 
    coalesce(Clifor.HabilitacaoData, '1900-01-01') as HabilitacaoData, 
    Clifor.HabilitacaoCodigo, 
    Clifor.TipoContribuinte, 
    case
      when Clifor.TipoContribuinte = '1' then 'Contribuinte' 
      when Clifor.TipoContribuinte = '2' then 'Isento' 
      when Clifor.TipoContribuinte = '9' then 'Não Contribuinte' 
    else ' ' 
    end as TipoContribuinteNome, 
    Clifor.Qualidade, 
    Clifor.Essencia, 
    case
     when Clifor.Essencia = 'C' then 'Cliente' 
     when Clifor.Essencia = 'F' then 'Fornecedor' 
     when Clifor.Essencia = 'A' then 'Ambos' 
     else 'Ambos ' 
    end as EssenciaNome, 
    Clifor.DescIncondicional, 
    Clifor.PercRedBaseISS, 
    Clifor.PercRedBasePIS, 
    Clifor.PercRedBaseCOFINS, 
    Clifor.PercRedBaseCSLL, 
    Clifor.PercRedBasePCC, 
    Clifor.CodContabil,
    Clifor.FlagDeducaoPISCOFINS,
    Clifor.FlagDeducaoISS
 from Clifor (ReadUncommitted)
where Clifor.Codigo = @Codigo ";

                // The caller may have used this command before, and it is used again later by
                // VendedorDAL.Ler. Clearing stops leftover parameters from clashing with @Codigo
                // or @Filtro names.
                command.Parameters.Clear();
                // A null or empty filter array means lookup by code. In that case clifor.Codigo
                // must already be set, and clifor itself must not be null.
                if (filtros == null || filtros.Length == 0)
                    command.Parameters.Add(new SqlParameter("@Codigo", clifor.Codigo));
                else
                {
                    // Replace only works if the string matches the query exactly, trailing space
                    // included. If it doesn't match, the @Codigo clause stays in the SQL with no
                    // value supplied for it, and the command fails.
                    query = query.Replace("where Clifor.Codigo = @Codigo ", "where 1 = 1 ");
                    for (int i = 0; i < filtros.Length; i++)
                    {
                        // The column name comes from the filter's ParameterName with the leading
                        // '@' removed. For example, "@Clifor.CNPJ" at i = 0 appends " and
                        // Clifor.CNPJ = @Filtro0 ". Only the filter's Value is carried into the
                        // new parameter; its declared type and size are not.
                        query += " and " + filtros[i].ParameterName.TrimStart('@') + " = @Filtro" + i + " ";
                        command.Parameters.Add(new SqlParameter("@Filtro" + i, filtros[i].Value));
                    }
                }
                command.CommandText = query;
                // Lets the code after the reader choose between loading the seller and returning
                // the not-found message.
                bool encontrou = false;

                // The using closes the reader before the command is reused below. By default a
                // SqlConnection allows only one open data reader, so VendedorDAL.Ler needs this
                // one closed first.
                using (var reader = command.ExecuteReader())
                {
                    // Because of "top 1", this loop body runs at most once.
                    while (reader.Read())
                    {
                        encontrou = true;
                        // Codigo is copied back from the row, which matters when the row was found
                        // by filter and the caller had no code set.
                        clifor.Codigo = reader["Codigo"].ToString().Trim();
                        clifor.Nome = reader["Nome"].ToString().Trim();
                        clifor.NomeReduzido = reader["NomeReduzido"].ToString().Trim();
                        clifor.CNPJ = reader["CNPJ"].ToString().Trim();
                        clifor.InscricaoEstadual = reader["InscEstadual"].ToString().Trim().ToUpper();
                        clifor.InscMunicipal = reader["InscMunicipal"].ToString().Trim().ToUpper();
                        clifor.TipoDocumento = reader["TipoDoc"].ToString().Trim();
                        clifor.Documento = reader["Doc"].ToString().Trim();

                        // clifor.Endereco must already exist. A DBNull in a text column becomes ""
                        // through ToString. The numeric columns instead go through int.Parse or
                        // decimal.Parse, so a null there throws FormatException, which the catch
                        // below wraps.
                        clifor.Endereco.Logradouro = reader["Endereco"].ToString().Trim();
                        clifor.Endereco.Bairro = reader["Bairro"].ToString().Trim();
                        clifor.Endereco.Cidade = reader["Cidade"].ToString().Trim();
                        clifor.Endereco.CEP = reader["CEP"].ToString().Trim();
                        clifor.Endereco.Estado = reader["Estado"].ToString().Trim();
                        clifor.Endereco.Pais = reader["Pais"].ToString().Trim();
                        clifor.Endereco.PontoReferencia = reader["PontoReferencia"].ToString().Trim();
                        clifor.Endereco.Distrito = reader["Distrito"].ToString().Trim();
                        clifor.Endereco.HorarioEntrega = reader["HorarioEntrega"].ToString().Trim();
                        clifor.Endereco.CodigoMunicipio = reader["CodigoMunicipio"].ToString().Trim();
                        // The number is parsed from its text form. ToString and Parse both use the
                        // current culture, and the same holds for the decimal and DateTime fields
                        // below.
                        clifor.Endereco.Numero = int.Parse(reader["EnderecoNumero"].ToString());
                        clifor.Endereco.Complemento = reader["EnderecoComplemento"].ToString().Trim();
                        clifor.Endereco.Contato = reader["Contato"].ToString().Trim();
                        clifor.Endereco.Telefone = reader["Telefone"].ToString().Trim();

                        // Secundario gets the same address columns as Endereco. For the phones,
                        // Telefone maps to TelefonePrincipal, Fax to TelefoneWhatsApp and Celular
                        // to TelefoneOutros.
                        clifor.Secundario.Logradouro = reader["Endereco"].ToString().Trim();
                        clifor.Secundario.Bairro = reader["Bairro"].ToString().Trim();
                        clifor.Secundario.Cidade = reader["Cidade"].ToString().Trim();
                        clifor.Secundario.CEP = reader["CEP"].ToString().Trim();
                        clifor.Secundario.Estado = reader["Estado"].ToString().Trim();
                        clifor.Secundario.Pais = reader["Pais"].ToString().Trim();
                        clifor.Secundario.PontoReferencia = reader["PontoReferencia"].ToString().Trim();
                        clifor.Secundario.Distrito = reader["Distrito"].ToString().Trim();
                        clifor.Secundario.HorarioEntrega = reader["HorarioEntrega"].ToString().Trim();
                        clifor.Secundario.CodigoMunicipio = reader["CodigoMunicipio"].ToString().Trim();
                        clifor.Secundario.Numero = int.Parse(reader["EnderecoNumero"].ToString());
                        clifor.Secundario.Complemento = reader["EnderecoComplemento"].ToString().Trim();
                        clifor.Secundario.Contato = reader["Contato"].ToString().Trim();
                        clifor.Secundario.TelefonePrincipal = reader["Telefone"].ToString().Trim();
                        clifor.Secundario.TelefoneWhatsApp = reader["Fax"].ToString().Trim();
                        clifor.Secundario.TelefoneOutros = reader["Celular"].ToString().Trim();
                        clifor.Secundario.EMail = reader["EMail"].ToString().Trim();

                        clifor.CodTerritorio = reader["Territorio"].ToString().Trim();
                        clifor.CodGrupoImposto = reader["GrupoImpostos"].ToString().Trim();
                        clifor.CodGrupoPreco = reader["GrupoPrecos"].ToString().Trim();
                        clifor.CodCatCredito = reader["CatCredito"].ToString().Trim();
                        // Only the seller's code is set here; VendedorDAL.Ler fills in the rest
                        // afterwards. clifor.Vendedor must therefore already exist.
                        clifor.Vendedor.Codigo = reader["Vendedor"].ToString().Trim();
                        clifor.VendedorLista = reader["VendedorLista"].ToString().Trim();
                        clifor.CodCarteira = reader["Carteira"].ToString().Trim();
                        clifor.CodCentralizadora = reader["Centralizadora"].ToString().Trim();
                        clifor.CentralizadoraNome = reader["CentralizadoraNome"].ToString().Trim();

                        // Renda, Compras and DiasAtraso are parsed from the reader's text form. A
                        // null in these columns throws, and the catch below wraps the error.
                        clifor.Renda = decimal.Parse(reader["Renda"].ToString());
                        clifor.Compras = int.Parse(reader["Compras"].ToString());
                        clifor.DiasAtraso = int.Parse(reader["DiasAtraso"].ToString());
                        // UltimaCompra, HabilitacaoData, Data, DataInclusao and DataNascimento
                        // are coalesced to 1900-01-01 in the query, so DateTime.Parse always gets
                        // a date for them.
                        clifor.UltimaCompra = DateTime.Parse(reader["UltimaCompra"].ToString());
                        clifor.MorAtraso = int.Parse(reader["MorAtraso"].ToString());
                        clifor.Pessoa = reader["Pessoa"].ToString().Trim();
                        clifor.PessoaNome = reader["PessoaNome"].ToString().Trim();
                        clifor.Status = reader["Status"].ToString().Trim();
                        clifor.StatusNome = reader["StatusNome"].ToString().Trim();
                        clifor.CodPerfil = reader["Perfil"].ToString().Trim();
                        clifor.Sexo = reader["Sexo"].ToString().Trim();
                        clifor.SexoNome = reader["SexoNome"].ToString().Trim();

                        // Estado is copied to the top-level object too, in addition to both
                        // address objects.
                        clifor.Estado = reader["Estado"].ToString().Trim();
                        clifor.Data = DateTime.Parse(reader["Data"].ToString());
                        clifor.DataInclusao = DateTime.Parse(reader["DataInclusao"].ToString());
                        clifor.DataNascimento = DateTime.Parse(reader["DataNascimento"].ToString());
                        clifor.XComissao = decimal.Parse(reader["XComissao"].ToString());
                        clifor.Texto = reader["Texto"].ToString().Trim();
                        clifor.Arquivo = reader["Arquivo"].ToString().Trim();
                        clifor.Filiacao = reader["Filiacao"].ToString().Trim();
                        clifor.Ficha = reader["Ficha"].ToString().Trim();
                        clifor.XCusto = decimal.Parse(reader["XCusto"].ToString());
                        clifor.InscMunicipal = reader["InscMunicipal"].ToString().Trim();

                        clifor.HabilitacaoSituacao = reader["HabilitacaoSituacao"].ToString().Trim();
                        clifor.HabilitacaoSituacaoNome = reader["HabilitacaoSituacaoNome"].ToString().Trim();
                        clifor.HabilitacaoData = DateTime.Parse(reader["HabilitacaoData"].ToString());
                        clifor.HabilitacaoCodigo = reader["HabilitacaoCodigo"].ToString().Trim();
                        clifor.EMailNFe = reader["EMailNFe"].ToString().Trim();
                        clifor.EMailFinanceiro = reader["EMailFinanceiro"].ToString().Trim();

                        clifor.TipoContribuinte = reader["TipoContribuinte"].ToString().Trim();
                        clifor.Qualidade = decimal.Parse(reader["Qualidade"].ToString());
                        clifor.Essencia = reader["Essencia"].ToString().Trim();
                        // EssenciaNome's fallback 'Ambos ' has a trailing space, and Trim makes it
                        // equal to the 'A' label 'Ambos'.
                        clifor.EssenciaNome = reader["EssenciaNome"].ToString().Trim();
                        clifor.DescIncondicional = decimal.Parse(reader["DescIncondicional"].ToString());
                        clifor.PercRedBaseISS = decimal.Parse(reader["PercRedBaseISS"].ToString());
                        clifor.PercRedBasePIS = decimal.Parse(reader["PercRedBasePIS"].ToString());
                        clifor.PercRedBaseCOFINS = decimal.Parse(reader["PercRedBaseCOFINS"].ToString());
                        clifor.PercRedBaseCSLL = decimal.Parse(reader["PercRedBaseCSLL"].ToString());
                        clifor.PercRedBasePCC = decimal.Parse(reader["PercRedBasePCC"].ToString());
                        clifor.CodContabil = reader["CodContabil"].ToString().Trim();
                        clifor.FlagDeducaoPISCOFINS = reader["FlagDeducaoPISCOFINS"].ToString().Trim();
                        clifor.FlagDeducaoISS = reader["FlagDeducaoISS"].ToString().Trim();
                        // After mapping, an empty state registration becomes "ISENTO". A found
                        // record therefore never carries an empty InscricaoEstadual.
                        if (clifor.InscricaoEstadual.Trim().Equals("")) clifor.InscricaoEstadual = "ISENTO";
                    }
                }

                // The seller read reuses this command on the still-open connection and replaces
                // its parameters and text. Its return value becomes this method's result.
                if (encontrou)
                {
                    retorno = VendedorDAL.Ler(clifor.Vendedor, command);
                }

                if (!encontrou)
                {
                    // Nothing on clifor was changed in this case. The message shows the code the
                    // caller passed in, which may be empty when filters were used.
                    retorno = "Não existe o clifor. " + clifor.Codigo;
                }

            }
            catch (Exception erro)
            {
                // Every failure, including parse errors, is rethrown as a plain Exception. The
                // original is not attached as the inner exception, so only its message survives.
                throw new Exception("CliforDAL - Falha na leitura de clifor. \n" + erro.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Finds a record by CNPJ instead of code and fills clifor with it. When no row matches,
        /// the result is the not-found message from Ler, not an exception.
        /// </summary>
        public static string LerPorCNPJ(CliFor clifor, string cnpj)
        {
            // Both checks run before any connection is opened, so invalid arguments never reach
            // the database.
            if (clifor == null)
                throw new Exception("Parametro clifor nulo.");
            else if (Modelo._Util.Util.StringVaziaNulaEmBranco(cnpj))
                throw new Exception("Parametro cnpj nulo, ou vazio.");

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    string retorno = "";
                    using (var command = conexao.CreateCommand())
                    {
                        // The connection is opened before Ler runs, which the command-based
                        // overload requires.
                        conexao.Open();
                        command.Connection = conexao;
                        // The parameter name "@Clifor.CNPJ" is not sent to the server as a
                        // parameter. Ler uses it only to name the filtered column, Clifor.CNPJ,
                        // and binds cnpj as @Filtro0.
                        retorno = Cadastro.CliforDAL.Ler(clifor, command, new SqlParameter("@Clifor.CNPJ", cnpj));
                    }
                    return retorno;
                }
                catch (Exception erro)
                {
                    // Errors from Ler already carry their own prefix, so the final message nests
                    // both texts after the CNPJ.
                    throw new Exception("CliforDAL - Falha na leitura de Clifor por CNPJ: " + cnpj + "\n" + erro.Message);
                }
            }
        }
    }
}
