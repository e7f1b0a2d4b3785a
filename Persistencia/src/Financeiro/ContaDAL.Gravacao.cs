/*
 * Writes financial accounts (Contas) and their change history (ContasApontamentos) to SQL Server:
 * insert, update, cancel, delete, settle and reverse. Most operations come in pairs. One overload
 * opens its own connection and transaction, checks the account with Consistir and Existe, and
 * writes a LoggDAL entry after commit. The other takes a caller's SqlCommand, so several writes
 * can share one transaction. Updates, settlements and reversals follow one order: read the stored
 * row into a scratch Conta, apply the change, then insert an annotation whose previous-state
 * fields come from that read.
 */
using System;
using System.Collections;
using Microsoft.Data.SqlClient;
using Modelo.Financeiro;
using Modelo.Cadastro;
using Persistencia.Cadastro;
using Modelo.Configuracao;
using System.Collections.Generic;

namespace Persistencia.Financeiro
{
    public partial class ContaDAL
    {
        /// <summary>
        /// Inclui a conta e atualiza numero da conta
        /// </summary>
        /// <param name="conta">objeto conta</param>
		public static string Incluir(Conta conta, SqlCommand command)
		{
            // Validation runs before the try block, so a Consistir failure surfaces with this
            // message rather than the generic insert-failure wrapper below, and nothing has been
            // sent on the caller's command yet.
            string mensagem = Consistir(conta);
            if (mensagem != "")
            {
                throw new Exception("ContaDAL - Erros detectados na inclusão de conta.\n" + mensagem);
            }

            try
            {
                // The originals are copied before parameters are built, so a new row starts with
                // ValorOriginal equal to Valor and DataVencimentoOriginal equal to DataVencimento;
                // the update statement never writes these columns, so they keep the values set
                // here.
                conta.ValorOriginal = conta.Valor;
                conta.DataVencOriginal = conta.DataVencimento;

                string s = " insert into Contas ( \r\n     Essencia,  \r\n     Clifor,  \r\n     Carteira,  \r\n     Vendedor,  \r\n     Especie,  \r\n     Natureza,  \r\n     Filial,  \r\n     Parcela,  \r\n     SeqNota, \r\n     Situacao,  \r\n     Motivo,  \r\n     Posicao,  \r\n     DataVencimento,  \r\n     DataVencimentoOriginal,  \r\n     Prazo, \r\n     DataPagamento, \r\n     DataCompensacao,\r\n     Valor,  \r\n     ValorOriginal,  \r\n     VrPago, \r\n     VrCancelado,  \r\n     VrDesconto,  \r\n     VrAcrescimo, \r\n     VrVariacao,  \r\n     Comissao, \r\n     NumInterno,  \r\n     NumExterno,  \r\n     Documento,  \r\n     DescIncondicional,  \r\n     TaxaPermanencia,  \r\n     DiasPermanencia,  \r\n     TaxaAdminist,  \r\n     FlagEmitido,  \r\n     Tic,  \r\n     Bordero,  \r\n     Texto,  \r\n     Liberacao,  \r\n     LiberacaoUsuario,  \r\n     DataEmissao,  \r\n     DataCompetencia,\r\n     DataEmissaoBoleto,  \r\n     FormaReajuste,  \r\n     Indice,  \r\n     VrIndexado,  \r\n     VrDespesas,  \r\n     CCusto, \r\n     PercMulta,  \r\n     CodigoBarra, \r\n     Remessa,\r\n     PixQRCode,\r\n     Usuario\r\n ) Values ( \r\n     @Essencia,  \r\n     @Clifor,  \r\n     @Carteira,  \r\n     @Vendedor,  \r\n     @Especie,  \r\n     @Natureza,  \r\n     @CodFilial,  \r\n     @Parcela,  \r\n     @SeqNota, \r\n     @Situacao,  \r\n     @Motivo,  \r\n     @Posicao,  \r\n     @DataVencimento,  \r\n     @DataVencimentoOriginal,  \r\n     @Prazo, \r\n     @DataPagamento, \r\n     @DataCompensacao,\r\n     @Valor,  \r\n     @ValorOriginal,  \r\n     @VrPago, \r\n     @VrCancelado,  \r\n     @VrDesconto,  \r\n     @VrAcrescimo, \r\n     @VrVariacao,  \r\n     @Comissao, \r\n     @NumInterno,  \r\n     @NumExterno,  \r\n     @Documento,  \r\n     @DescIncondicional,  \r\n     @TaxaPermanencia,  \r\n     @DiasPermanencia,  \r\n     @TaxaAdminist,  \r\n     @FlagEmitido,  \r\n     @Tic,  \r\n     @Bordero,  \r\n     @Texto,  \r\n     @Liberacao,  \r\n     @LiberacaoUsuario, \r\n     @DataEmissao,  \r\n     @DataCompetencia,  \r\n     @DataEmissaoBoleto,  \r\n     @FormaReajuste,  \r\n     @Indice,  \r\n     @VrIndexado,  \r\n     @VrDespesas,  \r\n     @CCusto, \r\n     @PercMulta,  \r\n     @CodigoBarra, \r\n     @Remessa, \r\n     @PixQRCode,\r\n     @Usuario\r\n); select Scope_Identity(); ";
                // The batch ends with select Scope_Identity(), which is why the result is read
                // with ExecuteScalar and converted to the new account number.
                command.CommandText = s;

                // Parametrizar runs after CommandText is set and must supply every @ name in the
                // statement; note that the Filial column is bound from @CodFilial.
                Parametrizar(command, conta);

                // The insert returns its own identity (Scope_Identity), so a concurrent insert
                // from another session cannot change the number read here.
                conta.Numero = Convert.ToInt32(command.ExecuteScalar());

                // A row inserted already in situation "L" is settled at once on the same command
                // and transaction. Empty cash-box codes are filled first. Caixa takes the user's
                // cash box, or Generico.ContaCaixa when that lookup returns empty. CaixaDestino
                // defaults to Caixa, and the settlement species defaults to the account's species.
                // Example: with no user cash box, empty Caixa and CaixaDestino both end as
                // Generico.ContaCaixa.
                if (conta.Situacao == "L")
                {
                    if (conta.Caixa.Codigo == "")
                    {
                        string codigoCaixa = Persistencia.Cadastro.UsuarioCaixaDAL.LerCaixaUsuario(conta.CodUsuario);
                        if (codigoCaixa == "") codigoCaixa = Generico.ContaCaixa;
                        conta.Caixa.Codigo = codigoCaixa;
                    }
                    if (conta.CaixaDestino.Codigo == "")
                    {
                        conta.CaixaDestino.Codigo = conta.Caixa.Codigo;
                    }
                    if (conta.EspecieQuitacao.Codigo.Trim() == "")
                    {
                        conta.EspecieQuitacao.Codigo = conta.Especie.Codigo;
                    }
                    // The settlement species is loaded in full before Quitacao runs. Quitacao then
                    // rereads the row just inserted, which it can find because conta.Numero is
                    // already set, and records an annotation.
                    EspecieDAL.Ler(conta.EspecieQuitacao);
                    Quitacao(conta, command);
                }

            }
            catch (Exception ex)
            {
                // Any failure, including one from the settlement step, is rethrown with only the
                // inner message kept after this prefix; rolling back the caller's transaction is
                // left to the caller.
                throw new Exception("ContaDAL - Falha na inclusão de conta. \n" + ex.Message);
            }

            // Success is signalled by an empty string; errors always arrive as exceptions.
            return "";

		}

	
		/// <summary>
		/// inclui a anotaçao de uma conta e atualiza numero do apontamento
		/// </summary>
		public static string Incluir(ContaAnotacao contaApontamento)
		{
			// Wraps the command-based insert in its own connection and transaction; if the insert
			// throws, Commit is skipped and disposing the uncommitted transaction rolls it back.
			using (SqlConnection xcon = new SqlConnection(RegraNegocio.Conexao))
			{
				xcon.Open(); 
				using (SqlTransaction xmyTrans =  xcon.BeginTransaction())
				{
					using (SqlCommand command = xcon.CreateCommand())	
					{
						command.Transaction = xmyTrans;
						Incluir(contaApontamento, command);
						xmyTrans.Commit();
						return "";

					} // using command
				}  // using trans 
			} // using conexao
		}

		/// <summary>
		/// Inserts every annotation in one transaction, so one failing insert leaves none of them
		/// saved. An empty list still commits and writes the single log entry, which follows the
		/// commit and names the list rather than any account.
		/// </summary>
		public static string Incluir(List<ContaAnotacao> Anotacoes)
		{
			using (SqlConnection xcon = new SqlConnection(RegraNegocio.Conexao))
			{
				xcon.Open(); 
				using (SqlTransaction xmyTrans =  xcon.BeginTransaction())
				{
					using (SqlCommand command = xcon.CreateCommand())	
					{
						command.Transaction = xmyTrans;

						foreach (ContaAnotacao Anotacao in Anotacoes) 
						{ 
							Incluir(Anotacao, command);
						} 

						xmyTrans.Commit();
						LoggDAL.Incluir("Contas", "Lista de anotações", "INCL","");

						return "";
					} // using command
				}  // using trans 
			} // using conexao
		}

		/// <summary>
		/// Inserts one history row on the caller's command, with no validation of its own; the
		/// account number comes from anotacao.IdConta.
		/// </summary>
		public static string Incluir(ContaAnotacao anotacao, SqlCommand command)
		{
			try
			{
				string s = "";
				s += " insert into ContasApontamentos ( \r\n";
				s += "     NumeroConta,\r\n";
				s += "     Data,\r\n";
				s += "     Responsavel,\r\n";
				s += "     Evento,\r\n";
				s += "     Observacao,\r\n";
				s += "     SituacaoAnterior,\r\n";
				s += "     SituacaoAtual,\r\n";
				s += "     MotivoAnterior,\r\n";
				s += "     MotivoAtual,\r\n";
				s += "     DataVencimentoAnterior,\r\n";
				s += "     DataVencimentoAtual,\r\n";
				s += "     ValorAnterior,\r\n";
				s += "     ValorAtual,\r\n";
				s += "     Clifor\r\n";
				s += " ) values ( \r\n";
				s += "     @NumeroConta,\r\n";
				s += "     @Data,\r\n";
				s += "     @Responsavel,\r\n";
				s += "     @Evento,\r\n";
				s += "     @Observacao,\r\n";
				s += "     @SituacaoAnterior,\r\n";
				s += "     @SituacaoAtual,\r\n";
				s += "     @MotivoAnterior,\r\n";
				s += "     @MotivoAtual,\r\n";
				s += "     @DataVencimentoAnterior,\r\n";
				s += "     @DataVencimentoAtual,\r\n";
				s += "     @ValorAnterior,\r\n";
				s += "     @ValorAtual,\r\n";
				s += "     @Clifor \r\n";
				s += ")";

				command.CommandText = s;

				// The command is shared with the account read and write that come before this
				// call, so its parameters are cleared first; otherwise the earlier names and
				// values would still be attached when this insert runs.
				command.Parameters.Clear();
				command.Parameters.Add(new SqlParameter("@NumeroConta",anotacao.IdConta)); 
				command.Parameters.Add(new SqlParameter("@Data",       anotacao.Data));
				// Each string value is trimmed before binding, so a null in any trimmed field
				// raises an exception here, which the catch below wraps with the
				// annotation-failure message.
				command.Parameters.Add(new SqlParameter("@Responsavel",anotacao.IdResponsavel.Trim()));
				command.Parameters.Add(new SqlParameter("@Evento",     anotacao.IdEvento.Trim()));
				command.Parameters.Add(new SqlParameter("@Observacao", anotacao.Observacao.Trim()));
				command.Parameters.Add(new SqlParameter("@SituacaoAnterior", anotacao.SituacaoAnterior.Trim()));
				command.Parameters.Add(new SqlParameter("@SituacaoAtual",    anotacao.SituacaoAtual.Trim()));
				command.Parameters.Add(new SqlParameter("@MotivoAnterior",   anotacao.MotivoAnterior.Trim()));
				command.Parameters.Add(new SqlParameter("@MotivoAtual",      anotacao.MotivoAtual.Trim()));
				command.Parameters.Add(new SqlParameter("@DataVencimentoAnterior", anotacao.DataVencimentoAnterior));
				command.Parameters.Add(new SqlParameter("@DataVencimentoAtual",    anotacao.DataVencimentoAtual));
				command.Parameters.Add(new SqlParameter("@ValorAnterior", anotacao.ValorAnterior));
				command.Parameters.Add(new SqlParameter("@ValorAtual",    anotacao.ValorAtual));
				command.Parameters.Add(new SqlParameter("@Clifor",        anotacao.Clifor.Codigo.Trim())); 

				command.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				throw new Exception("ContaDAL - Falha na inclusão de apontamento de conta. \n" + e.Message);
			}
			return "";
		}

		public static string Alterar(Conta conta)
		{
			// Validation and the existence check run before the transaction opens, so they throw
			// without anything being written.
			string mensagem = Consistir(conta);
			if (mensagem != "")
			{
				throw new Exception("ContaDAL - Erros detectados.\n" + mensagem);
			}
			if (!Existe(conta.Numero))
			{
				throw new Exception("ContaDAL - Não existe a conta.");
			}

			using (SqlConnection xcon = new SqlConnection(RegraNegocio.Conexao))
			{
				xcon.Open(); 
				using (SqlTransaction xmyTrans =  xcon.BeginTransaction())
				{
					using (SqlCommand command = xcon.CreateCommand())	
					{
						command.Transaction = xmyTrans;
						// The stored row is read into a fresh Conta before the update, because
						// afterwards the database holds only the new values. The annotation is
						// built from conta, and its previous-state fields are then set from this
						// earlier read.
						Conta aux = new Conta();
						aux.Numero = conta.Numero;
						Ler(aux, command);
						Alterar(conta, command);
							// inclui anotação
						ContaAnotacao anotacao = new ContaAnotacao(conta);
						anotacao.SituacaoAnterior = aux.Situacao;
						anotacao.MotivoAnterior   = aux.Motivo;
						anotacao.DataVencimentoAnterior = aux.DataVencimento;
						anotacao.ValorAnterior    = aux.Valor;
						Incluir(anotacao, command);

						// The log entry is written after Commit, so if logging throws, the update
						// and annotation stay committed.
						xmyTrans.Commit();
						LoggDAL.Incluir("Contas", conta.Numero.ToString(), "ALTE", "");
						return "";
					} // using command
				}  // using trans 
			} // using conexao

		}

        /// <summary>
        /// Updates each parcel and records its annotation inside one transaction, so a failure on
        /// any parcel rolls back all of them. Parcels go straight to the update without Consistir
        /// or Existe, and any failure, including opening the connection, is wrapped with the
        /// collection message.
        /// </summary>
        public static string Alterar(List<Conta> Parcelas)
        {
            try
            {
                using (SqlConnection xcon = new SqlConnection(RegraNegocio.Conexao))
                {
                    xcon.Open();
                    using (SqlTransaction xmyTrans = xcon.BeginTransaction())
                    {
                        using (SqlCommand command = xcon.CreateCommand())
                        {
                            command.Transaction = xmyTrans;

                            foreach (Conta Parcela in Parcelas)
                            {
                                Conta aux = new Conta();
                                aux.Numero = Parcela.Numero;
                                Ler(aux, command);
                                Alterar(Parcela, command);
                                // inclui anotação
                                ContaAnotacao anotacao = new ContaAnotacao(Parcela);
                                anotacao.SituacaoAnterior = aux.Situacao;
                                anotacao.MotivoAnterior = aux.Motivo;
                                anotacao.DataVencimentoAnterior = aux.DataVencimento;
                                anotacao.ValorAnterior = aux.Valor;
                                Incluir(anotacao, command);
                            }
                            xmyTrans.Commit();
                            LoggDAL.Incluir("Contas", "Lista de parcelas", "ALTE", "");
                            return "";
                        } // using command
                    }  // using trans 
                } // using conexao
            }
            catch (Exception e)
            {
                throw new Exception("ContaDAL - Falha na alteração de coleção de conta. \n" + e.Message);
            }
        }

		/// <summary>
		/// Writes the account's changeable columns to the row whose Numero matches conta.Numero, on
		/// the caller's command. It returns "" on success and wraps any failure.
		/// </summary>
		public static string Alterar(Conta conta, SqlCommand command)
		{
			string mensagem =  "";
			try
			{
                // Essencia, Clifor, Prazo, Usuario, ValorOriginal and DataVencimentoOriginal are
                // not in this list, so once inserted they keep their values through every later
                // update.
                string s = " update Contas set \r\n" +
                    "     Carteira = @Carteira,  \r\n" +
                    "     Vendedor = @Vendedor,  \r\n" +
                    "     Especie = @Especie,  \r\n" +
                    "     Natureza = @Natureza,  \r\n" +
                    "     Filial = @CodFilial,  \r\n" +
                    "     Parcela = @Parcela,  \r\n" +
                    "     SeqNota = @SeqNota, \r\n" +
                    "     Situacao = @Situacao,  \r\n" +
                    "     Motivo = @Motivo,  \r\n" +
                    "     Posicao = @Posicao,  \r\n" +
                    "     DataPagamento = @DataPagamento, \r\n" +
                    "     DataCompetencia = @DataCompetencia,\r\n" +
                    "     DataCompensacao = @DataCompensacao,\r\n" +
                    "     VrPago = @VrPago, \r\n" +
                    "     VrCancelado = @VrCancelado,  \r\n" +
                    "     VrDesconto = @VrDesconto,  \r\n" +
                    "     VrAcrescimo = @VrAcrescimo, \r\n" +
                    "     VrVariacao = @VrVariacao,  \r\n" +
                    "     Comissao = @Comissao, \r\n" +
                    "     NumInterno = @NumInterno,  \r\n" +
                    "     NumExterno = @NumExterno,  \r\n" +
                    "     Documento = @Documento,  \r\n" +
                    "     DescIncondicional = @DescIncondicional,  \r\n" +
                    "     TaxaPermanencia = @TaxaPermanencia,  \r\n" +
                    "     DiasPermanencia = @DiasPermanencia,  \r\n" +
                    "     TaxaAdminist = @TaxaAdminist,  \r\n" +
                    "     FlagEmitido = @FlagEmitido,  \r\n" +
                    "     Tic = @Tic,  \r\n" +
                    "     Bordero = @Bordero,  \r\n" +
                    "     Texto = @Texto,  \r\n" +
                    "     Liberacao = @Liberacao,  \r\n" +
                    "     LiberacaoUsuario = @LiberacaoUsuario,  \r\n" +
                    "     DataEmissao = @DataEmissao,  \r\n" +
                    "     DataEmissaoBoleto = @DataEmissaoBoleto,  \r\n" +
                    "     FormaReajuste = @FormaReajuste,  \r\n" +
                    "     Indice = @Indice,  \r\n" +
                    "     VrIndexado = @VrIndexado,  \r\n" +
                    "     DataVencimento = @DataVencimento,  \r\n" +
                    "     Valor = @Valor,  \r\n" +
                    "     VrDespesas = @VrDespesas,  \r\n" +
                    "     CCusto = @CCusto, \r\n" +
                    "     PercMulta = @PercMulta,  \r\n" +
                    "     CodigoBarra = @CodigoBarra, \r\n" +
                    "     Remessa = @Remessa,\r\n" +
                    "     PixQRCode = @PixQRCode\r\n" +
                    "where Numero = @Numero ";


				command.CommandText = s;

				// Parametrizar must also supply @Numero for the where clause, since nothing else
				// binds it here.
				Parametrizar(command, conta);
				command.ExecuteNonQuery();

			}
			catch (Exception e)
			{
				throw new Exception("ContaDAL - Falha na alteração de conta. \n" + e.Message);
			}
			return mensagem;
		}
		
		
		
		/// <summary>
		/// Stores the external number and barcode line for an account and marks it as emitted, with
		/// FlagEmitido fixed to 'S'. A missing account is reported through the return value rather
		/// than an exception, and an empty string means success. The update uses its own
		/// connection, with no transaction or annotation.
		/// </summary>
		public static string AlterarNumeroExternoLinhaDigitavelPixFlagEmitido(int numeroConta, string numeroExterno, string codigoBarras)
		{
			string mensagem =  "";

            if (!Existe(numeroConta))
            {
                return ($"Conta {numeroConta} inexistente.");
            }
			
			try
			{
				string s = "update Contas set \r\n" 
					+ "    NumExterno = @NumExterno,\r\n"
					+ "    CodigoBarra = @CodigoBarra,\r\n"
					+ "    FlagEmitido = 'S'\r\n"
					+ "where Numero = @Numero ";
				
				using (SqlConnection xcon = new SqlConnection(RegraNegocio.Conexao))
				{ 
					using (SqlCommand command = xcon.CreateCommand())
					{ 
						command.CommandText = s;
						command.Parameters.Add(new SqlParameter("@Numero", numeroConta ));
						command.Parameters.Add(new SqlParameter("@NumExterno", numeroExterno));
						// A null barcode is stored as an empty string; the log text below uses the
						// raw argument, where null concatenates as nothing.
						command.Parameters.Add(new SqlParameter("@CodigoBarra", codigoBarras??""));

						// The connection was created unopened, so it is opened through the command
						// here and closed when the using block disposes it.
						command.Connection.Open();
						command.ExecuteNonQuery();
					
                        LoggDAL.Incluir("Contas", numeroConta.ToString(), "ALTE", "Núm Ext:" + numeroExterno + "     Barras:" + codigoBarras);
					}

				}
				
			}
			catch (Exception e)
			{
				throw new Exception("ContaDAL - Falha na alteração Numero Externo e Linha Digitavel( de conta. \n" + e.Message);
			}
			return mensagem;
		}

        
        /// <summary>
        /// Same pattern as the previous method, but for the Pix QR code alone: a missing account
        /// returns a message, success returns "", and a null code is stored as an empty string.
        /// </summary>
        public static string AlterarQRCodePix(int numeroConta, string pixQRCode)
        {
			string mensagem =  "";

            if (!Existe(numeroConta))
            {
                return ($"Conta {numeroConta} inexistente.");
            }
			
			try
			{
				string s = "update Contas set \r\n" 
					+ "    PixQRCode = @PixQRCode\r\n"
					+ "where Numero = @Numero ";
				
				using (SqlConnection xcon = new SqlConnection(RegraNegocio.Conexao))
				{ 
					using (SqlCommand command = xcon.CreateCommand())
					{ 
						command.CommandText = s;
						command.Parameters.Add(new SqlParameter("@Numero", numeroConta));
						command.Parameters.Add(new SqlParameter("@PixQRCode", pixQRCode ?? ""));

						command.Connection.Open();
						command.ExecuteNonQuery();
					
                        // The log detail embeds the full QR code text passed in; a null argument
                        // interpolates as empty.
                        LoggDAL.Incluir("Contas", numeroConta.ToString(), "ALTE", $"Conta:{numeroConta}     PixQRCode:{pixQRCode}");
					}
                }
				
			}
			catch (Exception e)
			{
				throw new Exception("ContaDAL - Falha na alteração Numero Externo e Linha Digitavel( de conta. \n" + e.Message);
			}
			return mensagem;
		}


		/// <summary>
		/// Cancels one account in a single update. The account is marked "L" with motive "C", both
		/// payment and compensation dates become the due date, the whole Valor moves to VrCancelado
		/// and VrPago is zeroed. Example: Valor 150.00 with VrPago 40.00 becomes VrCancelado 150.00
		/// and VrPago 0.
		/// </summary>
		public static string Cancelar(Conta conta)
		{
			string mensagem = "";
			try
			{
				// The existence check sits inside the try, so a missing account is reported
				// wrapped in the cancellation-failure message.
				if (!Existe(conta.Numero))
				{
					throw new Exception("ContaDAL - Não existe a conta.");
				}

				using (SqlConnection xcon = new SqlConnection(RegraNegocio.Conexao))
				{ 
					xcon.Open(); 
					// This path runs without a transaction and writes no annotation or log entry;
					// the single statement is its only write.
					using (SqlCommand command = xcon.CreateCommand())
					{ 
					
					
						string s = "update Contas set \r\n"
							+ "   Situacao = 'L',  \r\n"
							+ "   Motivo = 'C',  \r\n"
							+ "   DataPagamento = DataVencimento, \r\n"
							+ "   DataCompensacao = DataVencimento,\r\n"
							+ "   VrCancelado = Valor,  \r\n"
							+ "   VrPago = 0  \r\n"
							+ " where Numero = @Numero ";

						command.CommandText = s;
						command.Parameters.Add(new SqlParameter("@Numero", conta.Numero));

						command.ExecuteNonQuery();


					} // using command
				}
			}
			catch (Exception e)
			{
				throw new Exception("ContaDAL - Falha no cancelamento de conta. \n" + e.Message);
			}
			return mensagem;
		}

        /// <summary>
        /// Cancels every account tied to one note, matched by SeqNota, on the caller's command and
        /// transaction. A Seq of 0 is rejected before the database is touched. Only situation,
        /// motive, payment date and VrCancelado are set; VrPago and DataCompensacao keep their
        /// stored values.
        /// </summary>
        public static string Cancelar(MV mvx, SqlCommand command)
		{
			string mensagem =  "";
			
			if (mvx.Seq == 0)
			{
				throw new Exception("Nota Inválida\n" + mensagem);

			}

			try
			{
                string s = "";
				s += " update Contas set ";
				s += " Situacao = 'L',  ";
				s += " Motivo = 'C',  ";
				s += " DataPagamento = DataVencimento, ";
				s += " VrCancelado = Valor  ";
				s += " where SeqNota = @SeqNota ";

				command.CommandText = s;

				// Clear is needed because the caller's command may still carry parameters from
				// earlier statements.
				command.Parameters.Clear();
				command.Parameters.Add(new SqlParameter("@SeqNota", mvx.Seq ));
				
				command.ExecuteNonQuery();


					
					
			}
			catch (Exception e)
			{
				throw new Exception("ContaDAL - Falha no cancelamento de conta. \n" + e.Message);
			}
			return mensagem;
		}

        /// <summary>
        /// The existence check runs before the transaction opens and throws unwrapped.
        /// </summary>
        public static string Excluir(Conta conta)
        {
            string mensagem = "";
            if (!Existe(conta.Numero))
            {
                throw new Exception("ContaDAL - Não existe a conta.");
            }

            using (SqlConnection xcon = new SqlConnection(RegraNegocio.Conexao))
            {
                xcon.Open();
                using (SqlTransaction xmyTrans = xcon.BeginTransaction()) 
                {
                    using (SqlCommand command = xcon.CreateCommand())
                    {
                        command.Transaction = xmyTrans;
                        try
                        {
                            // History rows are deleted before the account, both on one
                            // transaction, so either both deletes commit or neither does.
                            command.CommandText = " delete from ContasApontamentos where NumeroConta = @Conta ";
                            command.Parameters.Add(new SqlParameter("@Conta", conta.Numero));
                            command.ExecuteNonQuery();

                            command.CommandText = " delete from Contas where Numero = @Numero ";
                            // Parameters are not cleared between the two statements, so the second
                            // run sends both @Conta and @Numero; each statement uses only its own
                            // name.
                            command.Parameters.Add(new SqlParameter("@Numero", conta.Numero));
                            command.ExecuteNonQuery();
                            xmyTrans.Commit();
                            // The log text is built from the object passed in, not from the
                            // deleted row, and formats amounts with N2 in the current culture. For
                            // example, 1234.5 becomes "1,234.50" under en-US or "1.234,50" under
                            // pt-BR. Since it runs after Commit, an exception here reaches the
                            // catch with the delete already committed.
                            LoggDAL.Incluir("Contas", conta.Numero.ToString(), "EXCL", "Essência: " + conta.Essencia + " Valor: " + conta.Valor.ToString("N2") + " Clifor: " + conta.Clifor.Codigo.Trim() + " " + conta.Clifor.Nome.Trim() + " Vr Pago: " + conta.VrPago.ToString("N2"));
                        }
                        catch (Exception e)
                        {
                            throw new Exception("ContaDAL - Falha na exclusão de conta. \n" + e.Message);
                        } // try
                        return mensagem;
                    } // using command
                }  // using trans 
            } // using conexao
        }


		#region Quitacao e Estorno

		public static string Quitacao(Conta conta)
		{
			// Settles one account in its own transaction. The work is done by the three-argument
			// Quitacao with "REC", and its message is returned. A validation failure throws
			// Consistir's message with no prefix.
			string mensagem = Consistir(conta);
			if (mensagem != "")
			{
				throw new Exception(mensagem);
			}
			if (!Existe(conta.Numero))
			{
				throw new Exception("ContaDAL - Não existe a conta. ");
			}

			using (SqlConnection xcon = new SqlConnection(RegraNegocio.Conexao))
			{
				xcon.Open(); 
				using (SqlTransaction xmyTrans =  xcon.BeginTransaction())
				{
					using (SqlCommand command = xcon.CreateCommand())	
					{
						command.Transaction = xmyTrans;
						// The stored state is read before settling so the annotation records what
						// the account was; Essencia from this read also picks the log code below.
						Conta aux = new Conta();
						aux.Numero = conta.Numero;
						Ler(aux, command);
						mensagem = Quitacao(conta, "REC", command);
						// inclui anotação
						ContaAnotacao anotacao = new ContaAnotacao(conta);
						anotacao.SituacaoAnterior = aux.Situacao;
						anotacao.MotivoAnterior   = aux.Motivo;
						anotacao.DataVencimentoAnterior = aux.DataVencimento;
						anotacao.ValorAnterior    = aux.Valor;
						Incluir(anotacao, command);
						xmyTrans.Commit();

						// The log code is "PAG" when the stored essence is "P", otherwise "REC";
						// the operation passed to the settlement is "REC" either way.
						string tpLogg = "REC";
						if (aux.Essencia == "P")
						{
							tpLogg = "PAG";
						}
						LoggDAL.Incluir("Contas", conta.Numero.ToString(), tpLogg, "");

						return mensagem;

					} // using command
				}  // using trans 
			} // using conexao
		} // Quitacao

		/// <summary>
		/// Validates every account before opening the connection, so one invalid or missing account
		/// aborts the batch with nothing written.
		/// </summary>
		public static string Quitacao(IList<Conta> contas)
		{
			string mensagem = "";

			foreach (Conta conta in contas) 
			{
				mensagem = Consistir(conta);
				if (mensagem != "")
				{
					throw new Exception("ContaDAL - Erros detectados na conta a ser quitada.\n" + mensagem);
				}
				if (!Existe(conta.Numero))
				{
					throw new Exception("ContaDAL - Não existe a conta " + conta.Numero.ToString() + ". ");
				}
			} // foreach contas

			using (SqlConnection xcon = new SqlConnection(RegraNegocio.Conexao))
			{
				xcon.Open(); 
				// Situacao is overwritten on each pass, so the single log entry after commit
				// carries the code of the last account. A list ending with an essence-"P" account
				// logs "PAG" even if the others were "REC". An empty list commits nothing, logs
				// "REC" and returns "".
				string Situacao = "REC";
				using (SqlTransaction xmyTrans =  xcon.BeginTransaction())
				{
					using (SqlCommand command = xcon.CreateCommand())	
					{
						command.Transaction = xmyTrans;

						foreach (Conta conta in contas) 
						{
							Conta aux = new Conta();
							aux.Numero = conta.Numero;
							Ler(aux, command);
							mensagem = Quitacao(conta, "REC", command);
						
							// inclui anotação
							ContaAnotacao anotacao = new ContaAnotacao(conta);
							anotacao.SituacaoAnterior = aux.Situacao;
							anotacao.MotivoAnterior   = aux.Motivo;
							anotacao.DataVencimentoAnterior = aux.DataVencimento;
							anotacao.ValorAnterior    = aux.Valor;
							Incluir(anotacao, command);

							Situacao = "REC";
							if (aux.Essencia == "P")
							{
								Situacao = "PAG";
							}

						} // for contas

						xmyTrans.Commit();
						LoggDAL.Incluir("Contas", "Lista", Situacao, "");

						// The returned message is the one from the last account's settlement;
						// messages from earlier accounts are overwritten.
						return mensagem;

					} // using command
				}  // using trans 
			} // using conexao
		} // Quitacao

		/// <summary>
		/// Settles on a caller-owned transaction, as the insert path above does. It runs no
		/// validation and writes no log, and the three-argument Quitacao's message is discarded in
		/// favour of "".
		/// </summary>
		public static string Quitacao(Conta conta, SqlCommand command)
		{
			Conta aux = new Conta();
			aux.Numero = conta.Numero;
			Ler(aux, command);

			Quitacao(conta, "REC", command);
			// inclui anotação

			ContaAnotacao anotacao = new ContaAnotacao(conta);
			anotacao.SituacaoAnterior = aux.Situacao;
			anotacao.MotivoAnterior   = aux.Motivo;
			anotacao.DataVencimentoAnterior = aux.DataVencimento;
			anotacao.ValorAnterior    = aux.Valor;
			Incluir(anotacao, command);

			return "";
		}

		public static string Estorno(Conta conta)
		{
			// Reverses a settlement with the same flow as single-account Quitacao. It passes "EST"
			// to the settlement and always logs "EST", whatever the account's essence.
			string mensagem = Consistir(conta);
			if (mensagem != "")
			{
				throw new Exception(mensagem);
			}
			if (!Existe(conta.Numero))
			{
				throw new Exception("ContaDAL - Não existe a conta. ");
			}

			using (SqlConnection myCon = new SqlConnection(RegraNegocio.Conexao))
			{
				myCon.Open(); 
				using (SqlTransaction xmyTrans =  myCon.BeginTransaction())
				{
					using (SqlCommand command = myCon.CreateCommand())
					{
						command.Transaction = xmyTrans;
						Conta aux = new Conta();
						aux.Numero = conta.Numero;
						Ler(aux, command);
						mensagem = Quitacao(conta, "EST", command);

						// inclui anotação
						ContaAnotacao anotacao = new ContaAnotacao(conta);
						anotacao.SituacaoAnterior = aux.Situacao;
						anotacao.MotivoAnterior   = aux.Motivo;
						anotacao.DataVencimentoAnterior = aux.DataVencimento;
						anotacao.ValorAnterior    = aux.Valor;
						Incluir(anotacao, command);

						xmyTrans.Commit();
						LoggDAL.Incluir("Contas", conta.Numero.ToString(), "EST", "");

						return mensagem;

					} // using command
				} // using trans
			} // using conexao

		} // Estorno

		/// <summary>
		/// Transaction-sharing counterpart of Estorno, mirroring the command-based Quitacao. It
		/// reads the prior state, applies "EST" and writes the annotation, then returns "" with no
		/// validation or log.
		/// </summary>
		public static string Estorno(Conta conta, SqlCommand command)
		{
			Conta aux = new Conta();
			aux.Numero = conta.Numero;
			Ler(aux, command);

			Quitacao(conta, "EST", command);
			// inclui anotação
			ContaAnotacao anotacao = new ContaAnotacao(conta);
			anotacao.SituacaoAnterior = aux.Situacao;
			anotacao.MotivoAnterior   = aux.Motivo;
			anotacao.DataVencimentoAnterior = aux.DataVencimento;
			anotacao.ValorAnterior    = aux.Valor;
			Incluir(anotacao, command);

			return "";
		} // estorno

		#endregion Quitacao e Estorno

	} // ContaDAL
} // Persistencia
