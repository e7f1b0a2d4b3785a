/*
 * Saves and validates a clifor record's address, annotation and contact lists, and builds the text
 * report of field problems for the whole record. The Editar methods share one caller-supplied
 * SqlCommand and reset its CommandText and Parameters before every statement. Addresses (the
 * Variantes table) are matched to the previous list by Id: matched rows are updated, rows that
 * vanished are deleted and new Ids are inserted. Annotations and contacts are deleted outright and
 * then inserted again. Consistir joins the single-field checks into one string, where an empty
 * result means no problem was found.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Text.RegularExpressions;

namespace Persistencia.Cadastro
{

    public partial class CliforDAL : Base.PersistenciaBase<Modelo.Cadastro.CliFor>
    {

        /// <summary>
        /// Brings the Variantes rows of clifor.Codigo in line with clifor.Enderecos, taking
        /// clifor.EnderecosVelhos as the rows that now exist. It runs on the caller's command, so
        /// any connection or transaction is the caller's. It returns "" on success. Any failure is
        /// rethrown with only the original message text attached.
        /// </summary>
        public static string EditarSecundarios(Modelo.Cadastro.CliFor clifor, SqlCommand command)
        {
            try
            {
                // x holds the SQL text being built, and achou records whether the current Id was
                // found in the other list.
                string x= "";
               bool achou=false;
               // First pass, over the previous addresses. Each one is either updated from its
               // matching new entry or deleted when no new entry has the same trimmed Id.
               foreach (Modelo.Cadastro.CliforEndereco end in clifor.EnderecosVelhos)
               {
                   achou=false;
                   // This nested scan is quadratic in the list sizes. If two new entries share an
                   // Id with one old entry, the update runs once for each of them, and the last
                   // one wins.
                   foreach (Modelo.Cadastro.CliforEndereco novo in clifor.Enderecos)
                   {
                       // Personalidade is worked out from the CNPJ text, not read from the model.
                       // A trimmed value of up to 11 characters (CPF size) gives "F", and anything
                       // longer gives "J". For example, 11 digits gives F and 14 digits gives J.
                       // The value is written back onto the address object.
                       novo.Personalidade = "F";
                       if (novo.CNPJ.Trim().Length > 11) {
                           novo.Personalidade = "J";
                       }
                       // Ids are compared after trimming, so "01" and " 01" count as the same
                       // address.
                       if (end.Id.Trim() == novo.Id.Trim())
                       {
                           achou=true;
                           x = "";
                           x += " update Variantes set ";
                           x += " Nome = @Nome, ";
                           x += " Tipo = @Tipo, ";
                           x += " Classe = @Classe, ";
                           x += " Endereco = @Endereco, ";
                           x += " EnderecoNumero = @EnderecoNumero, ";
                           x += " EnderecoComplemento = @EnderecoComplemento, ";
                           x += " Bairro = @Bairro, ";
                           x += " Cidade = @Cidade, ";
                           x += " CEP = @CEP, ";
                           x += " Estado = @Estado, ";
                           x += " Pais = @Pais, ";
                           x += " Distrito = @Distrito, ";
                           x += " PontoReferencia = @PontoReferencia, ";
                           x += " HorarioEntrega = @HorarioEntrega, ";
                           x += " Contato = @Contato, ";
                           x += " Telefone = @Telefone, ";
                           x += " Celular = @Celular, ";
                           x += " EMail = @EMail, ";
                           x += " CNPJ = @CNPJ, ";
                           x += " CodigoMunicipio = @CodigoMunicipio, ";
                           x += " Personalidade = @Personalidade, ";
                           x += " Ficha = @Ficha ";
                           x += " where Clifor = @CodigoClifor ";
                           x += "   and Codigo = @CodigoVariante ";
                           // Parameters must be cleared before each statement, because the command
                           // is reused. Without this, names such as @Nome would be added twice and
                           // the statement would fail.
                           command.CommandText = x;
                           command.Parameters.Clear();
                           // SqlClient binds these parameters by name, so the order they are added
                           // in does not have to follow the SET list.
                           command.Parameters.Add(new SqlParameter("@CodigoClifor", clifor.Codigo.Trim()));
                           command.Parameters.Add(new SqlParameter("@CodigoVariante", novo.Id.Trim()));
                           command.Parameters.Add(new SqlParameter("@Nome", novo.Nome.Trim()));
                           command.Parameters.Add(new SqlParameter("@Tipo", novo.Tipo));
                           command.Parameters.Add(new SqlParameter("@Classe", novo.Classe));
                           command.Parameters.Add(new SqlParameter("@Endereco", novo.Logradouro.Trim()));
                           command.Parameters.Add(new SqlParameter("@EnderecoNumero", novo.Numero));
                           command.Parameters.Add(new SqlParameter("@EnderecoComplemento", novo.Complemento.Trim()));
                           command.Parameters.Add(new SqlParameter("@Bairro", novo.Bairro.Trim()));
                           command.Parameters.Add(new SqlParameter("@Cidade", novo.Cidade.Trim()));
                           command.Parameters.Add(new SqlParameter("@CEP", novo.CEP.Trim()));
                           command.Parameters.Add(new SqlParameter("@Estado", novo.Estado.Trim()));
                           command.Parameters.Add(new SqlParameter("@Pais", novo.Pais.Trim()));
                           command.Parameters.Add(new SqlParameter("@Distrito", novo.Distrito.Trim()));
                           command.Parameters.Add(new SqlParameter("@PontoReferencia", novo.PontoReferencia.Trim()));
                           command.Parameters.Add(new SqlParameter("@HorarioEntrega", novo.HorarioEntrega.Trim()));
                           command.Parameters.Add(new SqlParameter("@Contato", novo.Contato.Trim()));
                           command.Parameters.Add(new SqlParameter("@Telefone", novo.TelefonePrincipal.Trim()));
                           command.Parameters.Add(new SqlParameter("@Celular", novo.TelefoneOutros.Trim()));
                           command.Parameters.Add(new SqlParameter("@EMail", novo.EMail.Trim()));
                           command.Parameters.Add(new SqlParameter("@CNPJ", novo.CNPJ.Trim()));
                           command.Parameters.Add(new SqlParameter("@CodigoMunicipio", novo.CodigoMunicipio.Trim()));
                           command.Parameters.Add(new SqlParameter("@Personalidade", novo.Personalidade.Trim()));
                           command.Parameters.Add(new SqlParameter("@Ficha", novo.Ficha.Trim()));
                           command.ExecuteNonQuery();
                       }
                   }
                   // No new entry carries this old Id, so the address was removed in the model and
                   // its row is deleted.
                   if (achou==false)
                   {
                       // Unlike the update, the delete passes Codigo and Id without trimming.
                       command.CommandText = " delete from Variantes where Clifor = @CodigoClifor and Codigo = @CodigoVariante ";
                       command.Parameters.Clear();
                       command.Parameters.Add(new SqlParameter("@CodigoClifor", clifor.Codigo));
                       command.Parameters.Add(new SqlParameter("@CodigoVariante", end.Id));
                       command.ExecuteNonQuery();
                   }
               };


               // Second pass, over the new addresses. Any entry whose Id is not among the previous
               // ones is inserted. Ids that were found were already updated in the first pass.
               foreach (Modelo.Cadastro.CliforEndereco novo in clifor.Enderecos)
               {
                   // Personalidade is set again here. When EnderecosVelhos is empty, the first
                   // pass never runs and never sets it.
                   novo.Personalidade = "F";
                   if (novo.CNPJ.Trim().Length > 11) {
                       novo.Personalidade = "J";
                   }
                   achou=false;
                   // This is a linear search of the old list for the trimmed Id. It only sets
                   // achou and runs no SQL.
                   foreach (Modelo.Cadastro.CliforEndereco end in clifor.EnderecosVelhos)
                   {
                       if (end.Id.Trim().Equals(novo.Id.Trim())) {
                           achou=true;
                       }
                   }
                   if (achou==false)
                   {
                       x = "";
                       x += " insert into Variantes ( ";
                       x += " Clifor, ";
                       x += " Codigo, ";
                       x += " Nome, ";
                       x += " Tipo, ";
                       x += " Classe, ";
                       x += " Endereco, ";
                       x += " EnderecoNumero, ";
                       x += " EnderecoComplemento, ";
                       x += " Bairro, ";
                       x += " Cidade, ";
                       x += " CEP, ";
                       x += " Estado, ";
                       x += " Pais, ";
                       x += " Distrito, ";
                       x += " PontoReferencia, ";
                       x += " HorarioEntrega, ";
                       x += " Contato, ";
                       x += " Telefone, ";
                       x += " Celular, ";
                       x += " EMail, ";
                       x += " CNPJ, ";
                       x += " CodigoMunicipio, ";
                       x += " Personalidade, ";
                       x += " Ficha ";
                       x += " ) values ( ";
                       x += " @Clifor, ";
                       x += " @Codigo, ";
                       x += " @Nome, ";
                       x += " @Tipo, ";
                       x += " @Classe, ";
                       x += " @Endereco, ";
                       x += " @EnderecoNumero, ";
                       x += " @EnderecoComplemento, ";
                       x += " @Bairro, ";
                       x += " @Cidade, ";
                       x += " @CEP, ";
                       x += " @Estado, ";
                       x += " @Pais, ";
                       x += " @Distrito, ";
                       x += " @PontoReferencia, ";
                       x += " @HorarioEntrega, ";
                       x += " @Contato, ";
                       x += " @Telefone, ";
                       x += " @Celular, ";
                       x += " @EMail, ";
                       x += " @CNPJ, ";
                       x += " @CodigoMunicipio, ";
                       x += " @Personalidade, ";
                       x += " @Ficha ";
                       x += " ) ";
                       // The insert uses @Clifor and @Codigo, while the update used @CodigoClifor
                       // and @CodigoVariante, so the two parameter sets are built separately.
                       command.CommandText = x;
                       command.Parameters.Clear();
                       command.Parameters.Add(new SqlParameter("@Clifor", clifor.Codigo.Trim()));
                       command.Parameters.Add(new SqlParameter("@Codigo", novo.Id.Trim()));
                       command.Parameters.Add(new SqlParameter("@Nome", novo.Nome));
                       command.Parameters.Add(new SqlParameter("@Tipo", novo.Tipo));
                       command.Parameters.Add(new SqlParameter("@Classe", novo.Classe));
                       command.Parameters.Add(new SqlParameter("@Endereco", novo.Logradouro.Trim()));
                       command.Parameters.Add(new SqlParameter("@EnderecoNumero", novo.Numero));
                       command.Parameters.Add(new SqlParameter("@EnderecoComplemento", novo.Complemento.Trim()));
                       command.Parameters.Add(new SqlParameter("@Bairro", novo.Bairro.Trim()));
                       command.Parameters.Add(new SqlParameter("@Cidade", novo.Cidade.Trim()));
                       command.Parameters.Add(new SqlParameter("@CEP", novo.CEP.Trim()));
                       command.Parameters.Add(new SqlParameter("@Estado", novo.Estado.Trim()));
                       command.Parameters.Add(new SqlParameter("@Pais", novo.Pais.Trim()));
                       command.Parameters.Add(new SqlParameter("@Distrito", novo.Distrito.Trim()));
                       command.Parameters.Add(new SqlParameter("@PontoReferencia", novo.PontoReferencia.Trim()));
                       command.Parameters.Add(new SqlParameter("@HorarioEntrega", novo.HorarioEntrega.Trim()));
                       command.Parameters.Add(new SqlParameter("@Contato", novo.Contato.Trim()));
                       command.Parameters.Add(new SqlParameter("@Telefone", novo.TelefonePrincipal.Trim()));
                       command.Parameters.Add(new SqlParameter("@Celular", novo.TelefoneOutros.Trim()));
                       command.Parameters.Add(new SqlParameter("@EMail", novo.EMail.Trim()));
                       command.Parameters.Add(new SqlParameter("@CNPJ", novo.CNPJ.Trim()));
                       command.Parameters.Add(new SqlParameter("@CodigoMunicipio", novo.CodigoMunicipio.Trim()));
                       command.Parameters.Add(new SqlParameter("@Personalidade", novo.Personalidade.Trim()));
                       command.Parameters.Add(new SqlParameter("@Ficha", novo.Ficha.Trim()));
                       command.ExecuteNonQuery();
                   }
               };
            }
            catch (Exception ex)
            {
                // The new exception carries the original message text after a context line. The
                // original exception object is not attached as InnerException.
                throw new Exception("CliforDAL - Falha na gravação de endereços (variantes) de clifor. \n" + ex.Message);
            };
            // The return value is always "" when no exception occurs. Callers learn of failure
            // only through the exception.
            return "";
        }

        /// <summary>
        /// Replaces every CliforAnotacoes row of clifor.Codigo with the entries of
        /// clifor.Anotacoes, using the caller's command. Rows go first and are then inserted again
        /// one by one. If Anotacoes is empty, the clifor ends with no annotation rows.
        /// </summary>
        public static string EditarAnotacoes(Modelo.Cadastro.CliFor clifor, SqlCommand command)
        {
            try
            {
                // The delete must run before the inserts. Otherwise, rows that are still in the
                // list would be duplicated on every save.
                command.CommandText = " delete from CliforAnotacoes where Clifor = @Codigo ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", clifor.Codigo));
                command.ExecuteNonQuery();

                string x = "";
                // Each annotation becomes one insert of Data, Clifor and Observacao. Entries are
                // written in list order.
                foreach (Modelo.Cadastro.CliForAnotacao nover in clifor.Anotacoes)
                {
                    x = "";
                    x += " insert into CliforAnotacoes ( ";
                    x += " Data, ";
                    x += " Clifor, ";
                    x += " Observacao ";
                    x += " ) values ( ";
                    x += " @Data, ";
                    x += " @Clifor, ";
                    x += " @Observacao ";
                    x += " ) ";
                    command.CommandText = x;
                    // Parameters are cleared per row so that values from the previous annotation
                    // are never reused.
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Clifor", clifor.Codigo));
                    command.Parameters.Add(new SqlParameter("@Numero", nover.Numero));
                    command.Parameters.Add(new SqlParameter("@Data", nover.Data));
                    command.Parameters.Add(new SqlParameter("@Observacao", nover.Observacao));
                    command.ExecuteNonQuery();
                };
            }
            catch (Exception ex)
            {
                // The message prefix names the annotation step, so the caller can tell which child
                // list failed.
                throw new Exception("CliforDAL - Falha na gravação de anotações de clifor. \n" + ex.Message);
            };
            return "";
        }

        /// <summary>
        /// Replaces every CliforContatos row of clifor.Codigo with clifor.Contatos, using the same
        /// delete-then-insert approach as annotations. Contact values are passed as they are,
        /// without the trimming used for addresses.
        /// </summary>
        public static string EditarContatos(Modelo.Cadastro.CliFor clifor, SqlCommand command)
        {
            try
            {
                // All existing contacts of this clifor are removed first. This makes a contact
                // missing from the list disappear from the table.
                command.CommandText = " delete from CliforContatos where Clifor = @Codigo ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", clifor.Codigo));
                command.ExecuteNonQuery();

                string x = "";
                // There is one insert per contact. Codigo comes from the model, so any repeat in
                // the list is written as given.
                foreach (Modelo.Cadastro.CliForContato novo in clifor.Contatos)
                {
                    x = "";
                    x += " insert into CliforContatos ( ";
                    x += " Clifor, ";
                    x += " Codigo, ";
                    x += " Nome, ";
                    x += " Setor, ";
                    x += " Cargo, ";
                    x += " Telefone, ";
                    x += " Celular, ";
                    x += " Fax, ";
                    x += " EMail, ";
                    x += " Texto, ";
                    x += " Tipo, ";
                    x += " Data ";
                    x += " ) values ( ";
                    x += " @Clifor, ";
                    x += " @Codigo, ";
                    x += " @Nome, ";
                    x += " @Setor, ";
                    x += " @Cargo, ";
                    x += " @Telefone, ";
                    x += " @Celular, ";
                    x += " @Fax, ";
                    x += " @EMail, ";
                    x += " @Texto, ";
                    x += " @Tipo, ";
                    x += " @Data ";
                    x += " ) ";
                    // @Tipo and @Data are added in the reverse order of the column list. Binding
                    // is by name, so only the names must match the SQL text.
                    command.CommandText = x;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Clifor", clifor.Codigo));
                    command.Parameters.Add(new SqlParameter("@Codigo", novo.Codigo));
                    command.Parameters.Add(new SqlParameter("@Nome", novo.Nome));
                    command.Parameters.Add(new SqlParameter("@Setor", novo.Setor));
                    command.Parameters.Add(new SqlParameter("@Cargo", novo.Cargo));
                    command.Parameters.Add(new SqlParameter("@Telefone", novo.Telefone));
                    command.Parameters.Add(new SqlParameter("@Celular", novo.Celular));
                    command.Parameters.Add(new SqlParameter("@Fax", novo.Fax));
                    command.Parameters.Add(new SqlParameter("@EMail", novo.EMail));
                    command.Parameters.Add(new SqlParameter("@Texto", novo.Texto));
                    command.Parameters.Add(new SqlParameter("@Data", novo.Data));
                    command.Parameters.Add(new SqlParameter("@Tipo", novo.Tipo));
                    command.ExecuteNonQuery();
                };

            }
            catch (Exception ex)
            {
                // The message wraps only ex.Message, like the other Editar methods.
                throw new Exception("CliforDAL - Falha na edição de contatos de clifor. \n" + ex.Message);
            };
            return "";
        }


        /// <summary>
        /// Validates the whole clifor and returns every problem found as one string, one line per
        /// message. An empty string means valid. Exceptions from any check are wrapped twice: first
        /// by the address, annotation or contact block, then by the outer "consistência geral"
        /// handler.
        /// </summary>
        public static string Consistir(Modelo.Cadastro.CliFor clifor)
        {
            // x accumulates the messages. Checks never stop early, so the caller sees all problems
            // at once.
            string x = "";
            try
            {
                // Header fields come first. Many address-like values come from clifor.Secundario
                // rather than from the Enderecos list.
                x += ConsistirCodigo(clifor.Codigo);
                x += ConsistirNome(clifor.Nome);
                x += ConsistirNomeReduzido(clifor.NomeReduzido);
                // Blank CNPJ/CPF is allowed only when the state is exactly "EX". This comparison
                // does not trim, unlike ConsistirCNPJImportacao.
                x += ConsistirCNPJ(clifor.CNPJ, (clifor.Secundario.Estado == "EX"));
                // This is a second CNPJ rule based on the state. An "EX" clifor must have a blank
                // CNPJ, and any other state must have one filled in.
                x += ConsistirCNPJImportacao(clifor.CNPJ, clifor.Secundario.Estado);
                // The state and taxpayer type are passed so the registration check can depend on
                // both.
                x += ConsistirInscricao(clifor.InscricaoEstadual, clifor.Secundario.Estado,clifor.TipoContribuinte);
                x += ConsistirTipoDoc(clifor.TipoDocumento);
                x += ConsistirDoc(clifor.Documento);
                x += ConsistirEndereco(clifor.Secundario.Logradouro);
                x += ConsistirBairro(clifor.Secundario.Bairro);
                x += ConsistirCidade(clifor.Secundario.Cidade);
                x += ConsistirEstado(clifor.Secundario.Estado);
                x += ConsistirTerritorio(clifor.CodTerritorio);
                x += ConsistirGrupoImposto(clifor.CodGrupoImposto);
                x += ConsistirGrupoPrecos(clifor.CodGrupoPreco);
                x += ConsistirCategoriaCredito(clifor.CodCatCredito);
                x += ConsistirVendedor(clifor.Vendedor.Codigo);
                x += ConsistirVendedorLista(clifor.VendedorLista);
                x += ConsistirCarteira(clifor.CodCarteira);
                x += ConsistirCentralizadora(clifor.Codigo, clifor.CodCentralizadora);
                // Numeric and date values are passed as ToString() text, so the checks see
                // culture-formatted strings.
                x += ConsistirRenda(clifor.Renda.ToString());
                x += ConsistirCompras(clifor.Compras.ToString());
                x += ConsistirDiasAtraso(clifor.DiasAtraso.ToString());
                x += ConsistirUltimaCompra(clifor.UltimaCompra.ToString());
                x += ConsistirMorAtraso(clifor.MorAtraso.ToString());
                x += ConsistirPessoa(clifor.Pessoa);
                x += ConsistirStatus(clifor.Status);
                x += ConsistirPerfil(clifor.CodPerfil);
                x += ConsistirSexo(clifor.Sexo);
                x += ConsistirContato(clifor.Secundario.Contato);
                x += ConsistirTelefonePrincipal(clifor.Secundario.TelefonePrincipal);
                x += ConsistirCelular(clifor.Secundario.TelefoneOutros);
                x += ConsistirFax(clifor.Secundario.TelefoneWhatsApp);
                x += ConsistirCodContabil(clifor.CodContabil);
                x += ConsistirFlagDeducaoPISCOFINS(clifor.FlagDeducaoPISCOFINS);
                x += ConsistirFlagDeducaoISS(clifor.FlagDeducaoISS);
                x += ConsistirEMail(clifor.Secundario.EMail);
                x += ConsistirData(clifor.Data.ToString());
                x += ConsistirDataNascimento(clifor.DataNascimento.ToString());
                x += ConsistirXComissao(clifor.XComissao.ToString());
                x += ConsistirTexto(clifor.Texto);
                x += ConsistirArquivo(clifor.Arquivo);
                x += ConsistirFiliacao(clifor.Filiacao);
                x += ConsistirFicha(clifor.Ficha);
                x += ConsistirXCusto(clifor.XCusto.ToString());
                x += ConsistirPontoReferencia(clifor.Secundario.PontoReferencia);
                x += ConsistirDistrito(clifor.Secundario.Distrito);
                x += ConsistirHorarioEntrega(clifor.Secundario.HorarioEntrega);
                x += ConsistirCodigoMunicipio(clifor.Secundario.CodigoMunicipio);
                x += ConsistirEnderecoNumero(clifor.Secundario.Numero.ToString());
                x += ConsistirEnderecoComplemento(clifor.Secundario.Complemento);
                x += ConsistirInscMunicipal(clifor.InscMunicipal);
                x += ConsistirHabilitacaoSituacao(clifor.HabilitacaoSituacao);
                x += ConsistirHabilitacaoData(clifor.HabilitacaoData.ToString());
                x += ConsistirHabilitacaoCodigo(clifor.HabilitacaoCodigo);
                x += ConsistirEMailNFe(clifor.EMailNFe);
                x += ConsistirEMailFinanceiro(clifor.EMailFinanceiro);
                x += ConsistirTipoContribuinte(clifor.TipoContribuinte);
                x += ConsistirQualidade(clifor.Qualidade.ToString());
                x += ConsistirEssencia(clifor.Essencia);
                x += ConsistirDescIncondicional(clifor.DescIncondicional.ToString());
                x += ConsistirPercRedBaseISS(clifor.PercRedBaseISS.ToString());
                x += ConsistirPercRedBasePIS(clifor.PercRedBasePIS.ToString());
                x += ConsistirPercRedBaseCOFINS(clifor.PercRedBaseCOFINS.ToString());
                x += ConsistirPercRedBaseCSLL(clifor.PercRedBaseCSLL.ToString());
                x += ConsistirPercRedBasePCC(clifor.PercRedBasePCC.ToString());

                // Each address in Enderecos is checked field by field, together with an
                // Id-uniqueness check. That check matters because EditarSecundarios matches rows
                // by Id.
                try
                {
                    foreach (Modelo.Cadastro.CliforEndereco nover in clifor.Enderecos)
                    {
                        // Address fields reuse several of the header validators, such as
                        // ConsistirEndereco, ConsistirBairro, ConsistirCidade and ConsistirEstado.
                        x += ConsistirEnderecoCodigo(nover.Id);
                        x += ConsistirEnderecoNome(nover.Nome);
                        x += ConsistirEnderecoTipo(nover.Tipo);
                        x += ConsistirEnderecoClasse(nover.Classe);
                        x += ConsistirEndereco(nover.Logradouro);
                        x += ConsistirEnderecoNumero(nover.Numero.ToString());
                        x += ConsistirEnderecoComplemento(nover.Complemento);
                        x += ConsistirBairro(nover.Bairro);
                        x += ConsistirCidade(nover.Cidade);
                        x += ConsistirEstado(nover.Estado);
                        x += ConsistirEnderecoCEP(nover.CEP);
                        x += ConsistirContato(nover.Contato);
                        x += ConsistirTelefoneOutros(nover.TelefonePrincipal);
                        x += ConsistirCelular(nover.TelefoneOutros);
                        x += ConsistirEMailEndereco(nover.EMail);
                        x += ConsistirEnderecoDistrito(nover.Distrito);
                        x += ConsistirEnderecoPontoReferencia(nover.PontoReferencia);
                        x += ConsistirEnderecoHorarioEntrega(nover.HorarioEntrega);
                        x += ConsistirEnderecoCNPJ(nover.CNPJ);
                        x += ConsistirEnderecoCodigoMunicipio(nover.CodigoMunicipio);
                        
                        // cont counts the entries whose trimmed Id equals this one, including the
                        // entry itself. A value of 1 therefore means unique.
                        int cont = 0;
                        foreach (Modelo.Cadastro.CliforEndereco novic in clifor.Enderecos)
                        {
                            if (nover.Id.Trim().Equals(novic.Id.Trim()))
                            {
                                cont++;
                            }
                        };
                        // Two entries with Id "01" each add this line, so the message appears
                        // twice, once per duplicate entry.
                        if (cont > 1) x += "Código de endereço em duplicidade. " + nover.Id +Environment.NewLine;
                    };
                }
                catch (Exception ex)
                {
                    // This wraps any exception from the address checks, such as a null field
                    // reaching Trim.
                    throw new Exception("CliforDAL - Falha na consistência de endereço" + ex.Message);
                };

                try
                {
                    // Annotations are checked on Numero, Data and Observacao, with the numbers and
                    // dates turned into text first.
                    foreach (Modelo.Cadastro.CliForAnotacao nover in clifor.Anotacoes)
                    {
                        x += ConsistirAnotacaoNumero(nover.Numero.ToString());
                        x += ConsistirAnotacaoData(nover.Data.ToString());
                        x += ConsistirAnotacaoObservacao(nover.Observacao);
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("CliforDAL - Falha na consistência de anotações" + ex.Message);
                };

                try
                {
                    // Each contact is checked on every column that EditarContatos writes.
                    foreach (Modelo.Cadastro.CliForContato nover in clifor.Contatos)
                    {
                        x += ConsistirContatoCodigo(nover.Codigo);
                        x += ConsistirContatoNome(nover.Nome);
                        x += ConsistirContatoSetor(nover.Setor);
                        x += ConsistirContatoCargo(nover.Cargo);
                        x += ConsistirContatoTelefone(nover.Telefone);
                        x += ConsistirContatoCelular(nover.Celular);
                        x += ConsistirContatoFax(nover.Fax);
                        x += ConsistirContatoEMail(nover.EMail);
                        x += ConsistirContatoTexto(nover.Texto);
                        x += ConsistirContatoTipo(nover.Tipo);
                        x += ConsistirContatoData(nover.Data.ToString());
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("CliforDAL - Falha na consistência de contatos.\n" + ex.Message);
                };
                // The combined message string is returned as is. Each line already ends with
                // Environment.NewLine.
                return x;
            }
            catch (Exception ex)
            {
                // This outer handler also catches the wrapped exceptions from the inner blocks and
                // adds its own prefix.
                throw new Exception("CliforDAL - Falha na consistência geral" + ex.Message);
            }
        }

        /// <summary>
        /// The trimmed code must be 1 to 16 characters, all digits or uppercase ASCII letters.
        /// "A12" passes, "a12" fails because of the lowercase letter, and "" fails. A null code
        /// throws at Trim.
        /// </summary>
        public static string ConsistirCodigo(string codigo)
        {
            string x = "";
            if (!Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Z]{1,16}$)"))
            {
                x = "Código inválido. " + codigo + Environment.NewLine;
            }
            return x;
        }

        /// <summary>
        /// Any non-empty reply from Util.ConsistirAlfa, called with 60, marks the name invalid. The
        /// reply text itself is discarded.
        /// </summary>
        public static string ConsistirNome(string sval)
        {
            string x = "";
           if (Modelo._Util.Util.ConsistirAlfa(sval, 60)!="") x = "Nome inválido. " + sval + Environment.NewLine;
            return x;
        }

        /// <summary>
        /// This is the same pattern as ConsistirNome, with 25 passed to Util.ConsistirAlfa.
        /// </summary>
        public static string ConsistirNomeReduzido(string sval)
        {
            string x = "";
            if (Modelo._Util.Util.ConsistirAlfa(sval, 25) != "") x = "Nome reduzido inválido. " + sval + Environment.NewLine;
            return x;
        }

        /// <summary>
        /// A trimmed length of 12 or more is checked as a CNPJ, and 11 or less as a CPF.
        /// ignoraCNPJEmBranco only skips the check when the value is blank.
        /// </summary>
        public static string ConsistirCNPJ(string x, bool ignoraCNPJEmBranco = false)
        {
            // The early return applies only when both conditions hold. A blank value without the
            // flag falls through to the CPF check.
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(x) && ignoraCNPJEmBranco) return "";
            if (x.Trim().Length > 11) if (!Modelo._Util.Util.IsCnpj(x)) return "CNPJ inválido. " + x + Environment.NewLine;
            // The two length tests cannot both be true, so at most one message is returned.
            if (x.Trim().Length < 12) if (!Modelo._Util.Util.IsCpf(x)) return "CPF inválido. " + x + Environment.NewLine;
            return "";
        }

        /// <summary>
        /// Reports a CPF/CNPJ that another clifor already uses. codigoClifor is passed on to
        /// LerCNPJDuplo together with the number.
        /// </summary>
        public static string ConsistirCNPJDuplo(string cnpj, string codigoClifor)
        {
            string x = "";
            // A blank number is never reported as a duplicate.
            if (cnpj.Trim() != "")
            {
                // The duplicate lookup runs only when the business rule CliforDuplicidadeCNPJCPF
                // is not "S". With "S", duplicates are accepted.
                if (Modelo.Configuracao.RegraNegocio.CliforDuplicidadeCNPJCPF!= "S") {
                    // Any result above zero from LerCNPJDuplo is treated as a duplicate.
                    int b = LerCNPJDuplo(cnpj, codigoClifor);
                    if (b > 0)
                    {
                        x = "CPF / CNPJ em duplicidade. " + cnpj + Environment.NewLine;
                    }
                }
            }
            return x;
        }

        /// <summary>
        /// The state code decides whether a CNPJ/CPF is required. "EX" (import) must be blank, and
        /// every other state must be filled in.
        /// </summary>
        public static string ConsistirCNPJImportacao(string cnpj, string estado)
        {
            string x = "";
            // Both the state and the CNPJ are trimmed here, so " EX " counts as "EX".
            if (estado.Trim().Equals("EX"))
            {
                if (!cnpj.Trim().Equals(""))
                {
                    x = "CNPJ para importador deve ser brancos. " + cnpj + Environment.NewLine;
                }
            }
            // This is the complement of the first test. Exactly one branch can set x.
            if (!estado.Trim().Equals("EX"))
            {
                if (cnpj.Trim().Equals(""))
                {
                    x = "CNPJ ou CPF não informado. " + cnpj + Environment.NewLine;
                }
            }
            return x;
        }

        /// <summary>
        /// Checks the state registration x in three steps. Each later step replaces y instead of
        /// adding to it, so at most one message is returned, and the last rule that fails decides
        /// it.
        /// </summary>
        public static string ConsistirInscricao(string x, string estado, string tipoContribuinte)
        {
            string y = "";
            // Any value other than "ISENTO" (case-insensitive, trimmed) must pass Util.IsInscricao
            // for the given state.
            if (!x.ToUpper().Trim().Equals("ISENTO"))
            {
                if (!Modelo._Util.Util.IsInscricao(x.ToUpper().Trim(), estado))
                {
                    y = "Inscrição inválida. " + x + Environment.NewLine;
                }
            }

            // Taxpayer type "1" needs a real registration. "ISENTO", or an untrimmed empty string,
            // replaces any earlier message with this one.
            if (tipoContribuinte.Equals("1")) {
                if (x.ToUpper().Trim().Equals("ISENTO")  || x.Equals("")) {
                    y = "Inscrição inválida. Deve ser informada para contribuinte. " + x + Environment.NewLine;
                }
            }


            // Type "2" needs "ISENTO". For example, type "2" with "ISENTO" skips the first step,
            // passes this one and returns "".
            if (tipoContribuinte=="2") {
               if (!x.ToUpper().Trim().Equals("ISENTO")) {
                   y = "Inscrição inválida. Deve ser ISENTO. " + x + Environment.NewLine;
                }
            }


            // y is "" when no step failed.
            return y;
        }

        /// <summary>
        /// The document type is checked with Util.ConsistirAlfaBranco, passing 3. Any non-empty
        /// reply means invalid.
        /// </summary>
        public static string ConsistirTipoDoc(string x)
        {
            string sRet = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 3) != "") sRet = "Tipo documento inválido. " + x+Environment.NewLine;
            return sRet;
        }

        /// <summary>
        /// The document number is checked with Util.ConsistirAlfaBranco, passing 14.
        /// </summary>
        public static string ConsistirDoc(string x)
        {
            string sRet = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 14) != "") sRet = "Documento inválido. " + x + Environment.NewLine;
            return sRet;
        }

        /// <summary>
        /// Used for both the main street and each address's Logradouro. It calls Util.ConsistirAlfa
        /// with 60.
        /// </summary>
        public static string ConsistirEndereco(string x)
        {
            string sRet = "";
            if (Modelo._Util.Util.ConsistirAlfa(x, 60) != "") sRet = "Endereço inválido. " + x + Environment.NewLine;
            return sRet;
        }

        /// <summary>
        /// The number arrives as text from ToString() and is checked by Util.ConsistirNum with the
        /// arguments 0, 0 and 99999.
        /// </summary>
        public static string ConsistirEnderecoNumero(string x)
        {
            string sRet = "";
            // Any non-empty reply from ConsistirNum is turned into this fixed message, and its own
            // text is dropped.
            if (Modelo._Util.Util.ConsistirNum(x, 0, 0, 99999) != "") sRet = "Número do endereço inválido. " + x + Environment.NewLine;
            return sRet;
        }

        public static string ConsistirEnderecoComplemento(string x)
        {
            string sRet = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 60) != "") sRet = "Complemento de endereço inválido. " + x + Environment.NewLine;
            return sRet;
        }

        /// <summary>
        /// The district fails either on Util.ConsistirAlfaBranco with 35 or when it has fewer than
        /// 2 characters after trimming. "A" fails, and "Centro" passes the length test.
        /// </summary>
        public static string ConsistirBairro(string x)
        {
            string sRet = "";
            if (!Modelo._Util.Util.ConsistirAlfaBranco(x, 35).Equals("") ||
               x.Trim().Length < 2) sRet = "Bairro inválido. " + x + Environment.NewLine;
            return sRet;
        }

        /// <summary>
        /// The city is checked with Util.ConsistirAlfa, passing 35.
        /// </summary>
        public static string ConsistirCidade(string x)
        {
            string sRet = "";
            if (Modelo._Util.Util.ConsistirAlfa(x, 35) != "") sRet = "Cidade inválida. " + x + Environment.NewLine;
            return sRet;

        }

        /// <summary>
        /// The CEP is valid only when CEPDAL.Existe returns true for it.
        /// </summary>
        public static string ConsistirCEP(string x)
        {
            string sRet = "";
            if (!CEPDAL.Existe(x)) sRet = "CEP inválido. " + x + Environment.NewLine;
            return sRet;
        }

        /// <summary>
        /// The state must be accepted by Util.IsEstado. The same check runs for the main record and
        /// for each address.
        /// </summary>
        public static string ConsistirEstado(string x)
        {
            string sRet = "";
            if (!Modelo._Util.Util.IsEstado(x)) sRet = "Estado inválido. " + x + Environment.NewLine;
            return sRet;
        }

        /// <summary>
        /// The country is valid only when PaisDAL.Existe returns true.
        /// </summary>
        public static string ConsistirPais(string x)
        {
            string sRet = "";
            if (!PaisDAL.Existe(x)) sRet = "Pais inválido. " + x + Environment.NewLine;
            return sRet;
        }

        /// <summary>
        /// The territory code is valid only when TerritorioDAL.Existe returns true.
        /// </summary>
        public static string ConsistirTerritorio(string x)
        {
            string sRet = "";
            sRet = "";

            if (!TerritorioDAL.Existe(x)) sRet = "Território Inválido. " + x + Environment.NewLine;

            return sRet;
        }

        /// <summary>
        /// The tax group code is valid only when GrupoImpostoDAL.Existe returns true.
        /// </summary>
        public static string ConsistirGrupoImposto(string x)
        {
            string sRet = "";
            if (!GrupoImpostoDAL.Existe(x)) sRet = "Grupo de imposto inválido. " + x + Environment.NewLine;
            return sRet;
        }

        /// <summary>
        /// Here GrupoPrecoDAL.Existe returns a string rather than a bool. An empty string means the
        /// group was accepted.
        /// </summary>
        public static string ConsistirGrupoPrecos(string x)
        {
            string sRet = "";
            // A non-empty reply is replaced by the standard message, so the lookup's own text
            // never reaches the report.
            sRet = GrupoPrecoDAL.Existe(x);
            if (!sRet.Equals("")) sRet = "Grupo para Preços Inválido. " + x + Environment.NewLine;
            return sRet;
        }
    }
}
