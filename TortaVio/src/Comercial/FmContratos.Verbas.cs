/*
 * Edits an in-memory contract held in the form field contrato and saves or deletes it through
 * ContratoDAL. Attachments are keyed by trimmed Id, and verbas by the pair (Item, Parcela), where
 * Item must match one of the contract's items. Each add, replace or remove changes only contrato's
 * lists and then calls MostrarItens to redraw every grid. Nothing reaches the database until
 * CmGravar_Click calls Alterar or Incluir for the whole contract. Clicking a grid row copies its
 * key columns back into the input fields, which the edit and delete buttons then read.
 */
#region Using Directives

using System;
using Microsoft.Data.SqlClient;
using System.Windows.Forms;

using Syncfusion;

using Syncfusion.Windows.Forms.Tools;

using Modelo;

using Modelo.Cadastro;
using Persistencia.Cadastro;
using Modelo.Comercial;
using Persistencia.Comercial;
using Modelo.Contabil;
using Persistencia.Contabil;
using Modelo.Fiscal;
using Persistencia.Fiscal;
using Modelo.Patrimonio;
using Persistencia.Patrimonio;

#endregion

namespace TortaVio.Comercial
{
	public partial class FmContratos : System.Windows.Forms.Form
	{
        /// <summary>
        /// Adds or replaces an attachment. The search compares trimmed ids, so an entry " A2 " in
        /// the field matches a stored "A2". When one matches, that same stored object is
        /// overwritten field by field and stored back at its index. When none matches, the new
        /// object is appended.
        /// </summary>
        private void CmEditarAnexo_Click( System.Object sender, System.EventArgs e )
        {
            try
			{
                bool achou = false;
				int indice = 0;
                ContratoAnexo anexo = new ContratoAnexo();
				anexo.Id       = CmIdAnexo.Text;
				foreach ( ContratoAnexo contratoanexo in contrato.Anexos)
				{ 
					if ( anexo.Id.Trim().Equals(contratoanexo.Id.Trim()) )
					{
						achou = true;
						anexo = contratoanexo;
						break;
					}
					// indice counts only the entries before the match. With no match it ends equal
					// to Anexos.Count, but it is not used, because achou stays false.
					indice++;
				}
				
				{
					// Runs whether or not a match was found. The Id is stored trimmed here, so
					// later trimmed comparisons match it exactly.
					anexo.Id       		  = CmIdAnexo.Text.Trim();
					anexo.Data     		  = CmDataAnexo.Value;
					anexo.Arquivo 		  = CmArquivoAnexo.Text.Trim();
					anexo.Observacao 	  = CmObservacaoAnexo.Text.Trim();

					if ( achou )
					{
						contrato.Anexos[indice] = anexo;
					}
					if ( !(achou) )
					{
						contrato.Anexos.Add(anexo);
					}
				}
				// Redraws all four grids from contrato, so the attachment appears at once. It is
				// still only in memory until the contract is saved.
				MostrarItens(contrato);
			}
			catch ( Exception f  )
			{
				// Focus goes to CmSair here, but the final CmIdAnexo.Focus() runs after both paths
				// and moves it again.
				MessageBox.Show(this.Name + " - Falha na inserção de anexo.\n" + f.Message,"Falha",MessageBoxButtons.OK,MessageBoxIcon.Error);
				CmSair.Focus();
			}
            CmIdAnexo.Focus();
		} 

        /// <summary>
        /// Removes the first attachment whose trimmed id equals the field's trimmed text. When
        /// nothing matches, the list is left unchanged and only redrawn. The bare catch shows no
        /// exception detail.
        /// </summary>
        private void CmExcluirAnexo_Click( System.Object sender, System.EventArgs e )
        {
			try
			{
                bool achou = false;
				int indice = 0;
                ContratoAnexo anexo = new ContratoAnexo();
				anexo.Id = CmIdAnexo.Text;
				foreach ( ContratoAnexo contratoanexo in contrato.Anexos )
				{ 
					if ( anexo.Id.Trim().Equals(contratoanexo.Id.Trim()) )
					{
						achou = true;
						anexo = contratoanexo;
						break;
					}
					indice++;
				}
				
				if ( achou )
				{
					contrato.Anexos.RemoveAt(indice);
				}
				MostrarItens(contrato);
			}
			catch 
			{
				MessageBox.Show(this.Name + " - Falha na exclusão de anexo.","Falha",MessageBoxButtons.OK,MessageBoxIcon.Error);
				CmSair.Focus();
			}
			CmIdAnexo.Focus();
		} 

		/// <summary>
		/// Checks the verba item field when it loses focus. The text must pass ConsistirNum, and
		/// only then is it parsed with int.Parse. It must also equal the Item of some entry in
		/// contrato.Itens. The error marker is cleared first, so a corrected value removes an old
		/// mark.
		/// </summary>
		private void CmItemVerba_Leave( System.Object sender, System.EventArgs e )
		{
			CmErro.SetError(CmVerbaItem, "" );
			if ( Modelo._Util.Util.ConsistirNum(CmVerbaItem.Text, 0, 1, 99999) != "" )
			{
				CmErro.SetError(CmVerbaItem, "Item inválido");
				CmSair.Focus();
			}
			else
			{
				int item = int.Parse(CmVerbaItem.Text);
                bool achou = false;
				foreach (ContratoItem contratoitem in contrato.Itens)
				{ 
					if ( item == contratoitem.Item  )
					{
						achou = true;
						break;
					}
				}
				
				if (!achou)
				{
					CmErro.SetError(CmVerbaItem, "Item não existe no contrato");
					CmSair.Focus();
				}
			}
		} 
		/// <summary>
		/// Runs the same item check, then checks the parcela text. It then looks for an existing
		/// verba with the same (Item, Parcela) and loads its date and value into the fields. For
		/// example, with verbas (1,1) and (1,2), entering item 1 and parcela 2 loads the second one
		/// and enables deletion.
		/// </summary>
		private void CmParcelaVerba_Leave( System.Object sender, System.EventArgs e )
		{
			CmErro.SetError(CmVerbaItem, "" );
			if ( Modelo._Util.Util.ConsistirNum(CmVerbaItem.Text, 0, 1, 99999) != "" )
			{
				CmErro.SetError(CmVerbaItem, "Item inválido");
				CmSair.Focus();
			}
			else
			{
				int item = int.Parse(CmVerbaItem.Text);
                bool achou = false;
				foreach (ContratoItem contratoitem in contrato.Itens)
				{ 
					if ( item == contratoitem.Item  )
					{
						achou = true;
						break;
					}
				}
				
				if (!achou)
				{
					CmErro.SetError(CmVerbaItem, "Item não existe no contrato");
					CmSair.Focus();
				}
				else
				{
					CmErro.SetError(CmVerbaParcela, "" );
					if ( Modelo._Util.Util.ConsistirNum(CmVerbaParcela.Text, 0, 1, 99999) != "" )
					{
						CmErro.SetError(CmVerbaParcela, "Parcela inválida");
						CmSair.Focus();
					}
					else
					{
						// Deletion is disabled before the lookup and re-enabled only when a stored
						// verba matches. So it is offered only for an existing pair.
						CmVerbaExcluir.Enabled = false;
						ContratoVerbas verba = new ContratoVerbas();
						verba.Item = int.Parse(CmVerbaItem.Text);
						verba.Parcela = int.Parse(CmVerbaParcela.Text);
						achou = false;
						foreach ( Modelo.Comercial.ContratoVerbas contratoverba in contrato.Verbas )
						{ 
							if ( verba.Item == contratoverba.Item &&
								verba.Parcela == contratoverba.Parcela )
							{
								achou = true;
								verba = contratoverba;
								break;
							}
						}
				
                        // The button text starts as the include label and switches to the edit
                        // label only when a match was found.
                        CmVerbaEditar.Text = "Incluir Anexo";
						if ( achou )
						{
							CmVerbaEditar.Text = "Editar Anexo";
							CmVerbaExcluir.Enabled = true;
						}
					
						// With no match, verba is the freshly constructed ContratoVerbas, so the
						// fields show whatever its constructor leaves in Data and Valor.
						CmVerbaData.Value = verba.Data;
						CmVerbaValor.Text = verba.Valor.ToString();
					}
				}
			}
		} 

		/// <summary>
		/// A non-empty result from ConsistirDataVencimentoVerba marks the date field. Unlike the
		/// item checks, focus is not moved.
		/// </summary>
		private void CmDataVencimentoVerba_Leave( System.Object sender, System.EventArgs e )
		{
			CmErro.SetError(CmVerbaData, "" );
			if ( Persistencia.Comercial.ContratoDAL.ConsistirDataVencimentoVerba(CmVerbaData.Value.ToString()) != "" )
			{
				CmErro.SetError(CmVerbaData, "Data inválida.");
			}
		} 

		/// <summary>
		/// Same pattern for the value text: any message returned marks the field, and an empty
		/// string clears it.
		/// </summary>
		private void CmValorVerba_Leave( System.Object sender, System.EventArgs e )
		{
			CmErro.SetError(CmVerbaValor, "" );
			if ( Persistencia.Comercial.ContratoDAL.ConsistirValorVerba(CmVerbaValor.Text) != "" )
			{
				CmErro.SetError(CmVerbaValor, "Valor inválido.");
			}
		} 
		/// <summary>
		/// Adds or replaces a verba keyed by (Item, Parcela). The item must exist in
		/// contrato.Itens, and the parcela text must pass ConsistirNum. Value and date are then
		/// checked by ContratoDAL. For example, with verbas (1,1) and (1,2), saving item 1 parcela
		/// 2 replaces index 1, while item 2 parcela 1 is appended at the end.
		/// </summary>
		private void CmEditarVerba_Click( System.Object sender, System.EventArgs e )
        {
            try
			{
				CmErro.SetError(CmVerbaItem, "" );
				if ( Modelo._Util.Util.ConsistirNum(CmVerbaItem.Text, 0, 1, 99999) != "" )
				{
					CmErro.SetError(CmVerbaItem, "Item inválido");
					CmSair.Focus();
				}
				else
				{
					int item = int.Parse(CmVerbaItem.Text);
					bool achou = false;
					foreach (ContratoItem contratoitem in contrato.Itens)
					{ 
						if ( item == contratoitem.Item  )
						{
							achou = true;
							break;
						}
					}
				
					if (!achou)
					{
						CmErro.SetError(CmVerbaItem, "Item não existe no contrato");
						CmSair.Focus();
					}
					else
					{
						CmErro.SetError(CmVerbaParcela, "" );
						if ( Modelo._Util.Util.ConsistirNum(CmVerbaParcela.Text, 0, 1, 99999) != "" )
						{
							CmErro.SetError(CmVerbaParcela, "Parcela inválida");
							CmSair.Focus();
						}
						else
						{
							string erro = "";

							// Unlike the attachment case, verba stays a new object even when a
							// match exists. A replaced entry therefore keeps only the fields set
							// below, not any others the stored object had.
							ContratoVerbas verba = new ContratoVerbas();
							verba.Item = int.Parse(CmVerbaItem.Text);
							verba.Parcela = int.Parse(CmVerbaParcela.Text);
							achou = false;
							int indice = 0;
							for ( int i = 0; i < contrato.Verbas.Count; i++ )
							{ 
								if ( verba.Item == contrato.Verbas[i].Item &&
									verba.Parcela == contrato.Verbas[i].Parcela )
								{
									achou = true;
									indice = i;
									break;
								}
							}

							// Both checks append their message. erro stays empty only when each
							// returns an empty string, and the user sees every problem in one box.
							erro = "";
							erro += Persistencia.Comercial.ContratoDAL.ConsistirValorVerba(CmVerbaValor.Text);
							erro += Persistencia.Comercial.ContratoDAL.ConsistirDataVencimentoVerba(CmVerbaData.Text);

							if ( erro != "" )
							{
								MessageBox.Show(this.Name + " - Erros encontrados na parcela.\n" + erro,"Erro",MessageBoxButtons.OK,MessageBoxIcon.Error);
								CmSair.Focus();
							}
							else
							{
				
								{
									verba.Item 			= int.Parse(CmVerbaItem.Text);
									verba.Parcela 		= int.Parse(CmVerbaParcela.Text);
									// decimal.Parse and int.Parse use the current culture. Any
									// text they reject throws and ends in the catch below.
									verba.Valor 		= decimal.Parse(CmVerbaValor.Text);
									verba.Data 			= CmVerbaData.Value;
				                    // Every verba written through this form gets Essencia "P".
				                    verba.Essencia      = "P";

									if ( achou )
									{
										contrato.Verbas[indice] = verba;
									}
									if ( !(achou) )
									{
										contrato.Verbas.Add(verba);
									}
								}
								MostrarItens(contrato);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this.Name + " - Falha na inserção de verba.\n" + ex.Message,"Falha",MessageBoxButtons.OK,MessageBoxIcon.Error);
				CmSair.Focus();
			}
            // Runs after both success and failure, returning focus to the item field for the next
            // entry.
            CmVerbaItem.Focus();
		} 

		/// <summary>
		/// Deletes the verba matching (Item, Parcela). Unlike editing, this checks only that both
		/// texts pass ConsistirNum, not that the item exists in contrato.Itens. When no pair
		/// matches, nothing is removed and the grids are simply redrawn.
		/// </summary>
		private void CmExcluirVerba_Click( System.Object sender, System.EventArgs e )
        {
			try
			{
				CmErro.SetError(CmVerbaItem, "" );
				if ( Modelo._Util.Util.ConsistirNum(CmVerbaItem.Text, 0, 1, 99999) != "" )
				{
					CmErro.SetError(CmVerbaItem, "Item inválido");
					CmSair.Focus();
				}
				else
				{
					CmErro.SetError(CmVerbaParcela, "" );
					if ( Modelo._Util.Util.ConsistirNum(CmVerbaParcela.Text, 0, 1, 99999) != "" )
					{
						CmErro.SetError(CmVerbaParcela, "Parcela inválida");
						CmSair.Focus();
					}
					else
					{
                        ContratoVerbas verba = new ContratoVerbas();
						verba.Item = int.Parse(CmVerbaItem.Text);
						verba.Parcela = int.Parse(CmVerbaParcela.Text);
						bool achou = false;
						int indice = 0;
						for ( int i = 0; i < contrato.Verbas.Count; i++ )
						{ 
							if ( verba.Item == contrato.Verbas[i].Item &&
								verba.Parcela == contrato.Verbas[i].Parcela )
							{
								achou = true;
								indice = i;
								break;
							}
						}
				
						if ( achou )
						{
							contrato.Verbas.RemoveAt(indice);
						}
						MostrarItens(contrato);
					}
				}
			}
			catch
			{
				MessageBox.Show(this.Name + " - Falha na exclusão de anexo.","Falha",MessageBoxButtons.OK,MessageBoxIcon.Error);
				CmSair.Focus();
			}
			CmIdAnexo.Focus();
		} 

		/// <summary>
		/// Saves the whole contract. The id field must be numeric and equal contrato.Id, so saving
		/// only works on the contract currently loaded into the form. An Id of 0 means a new
		/// contract and goes to Incluir; any other Id goes to Alterar. Attachment and verba edits
		/// made earlier are saved here together with the header fields.
		/// </summary>
		private void CmGravar_Click( System.Object sender, System.EventArgs e )
        {
            try
            {
				CmErro.SetError(TbId, "" );
				if ( Modelo._Util.Util.ConsistirNum(TbId.Text, 0) != "" )
				{
					CmErro.SetError(TbId, "Id de contrato inválido.");
					CmSair.Focus();
					return;
				}

				// Catches a typed id that differs from the loaded contract. Without this check,
				// the header fields would be written over another contract's data.
				if ( contrato.Id != int.Parse(TbId.Text)  )
				{
					CmErro.SetError(TbId, "Contrato indefinido.");
					CmSair.Focus();
					return;
				}

				string erro = "";

                bool jaExiste = false;
				if ( contrato.Id != 0 )
					jaExiste = true;

				erro = "";
				// Each ConsistirX returns a message fragment, or an empty string when fine. They
				// are concatenated so that all problems are reported in one message.
				erro += Persistencia.Comercial.ContratoDAL.ConsistirId(TbId.Text);
				erro += Persistencia.Comercial.ContratoDAL.ConsistirCliente(CmCliente.Text);
				// The ?. and ?? turn a combo box with no selection into an empty string, which the
				// check then judges, instead of throwing on null.
				erro += Persistencia.Comercial.ContratoDAL.ConsistirCCusto(CmCCusto.SelectedValue?.ToString() ?? "");
				erro += Persistencia.Comercial.ContratoDAL.ConsistirTipo(CmTipo.SelectedValue?.ToString() ?? "");
				erro += Persistencia.Comercial.ContratoDAL.ConsistirNatureza(CmNatureza.SelectedValue?.ToString() ?? "");
				erro += Persistencia.Comercial.ContratoDAL.ConsistirStatus(CmStatus.SelectedValue?.ToString() ?? "");
				erro += Persistencia.Comercial.ContratoDAL.ConsistirTexto(CmTexto.Text);

				if ( erro != "" )
				{
					MessageBox.Show("Consistência " + erro, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error );
					CmSair.Focus();
					return;
				}

				{
					// DiaFaturamento, the money fields and Parcelas are parsed here without a
					// prior check in this method. Text that cannot be parsed throws, and the save
					// stops in the catch with "Falha na gravação".
					contrato.Id                    = int.Parse(TbId.Text);
					contrato.Cliente.Codigo        = CmCliente.Text.ToUpper().Trim();
					contrato.Tipo                  = CmTipo.SelectedValue?.ToString() ?? "";
					contrato.Status                = CmStatus.SelectedValue?.ToString() ?? "";
					contrato.CCusto.Codigo         = CmCCusto.SelectedValue?.ToString() ?? "";
					contrato.DiaFaturamento        = int.Parse(CmDiaFaturamento.Text);
					contrato.CodCPG                = CmCPG.SelectedValue?.ToString() ?? "";
					contrato.CodNatureza           = CmNatureza.SelectedValue?.ToString() ?? "";
					contrato.Texto                 = CmTexto.Text.Trim();
					contrato.Numero                = CmNumeroComplemento.Text.Trim();
					contrato.Data                  = CmDataContrato.Value;
					contrato.DataVigenciaInicial   = CmDataVigenciaInicial.Value;
					contrato.DataVigenciaFinal     = CmDataVigenciaFinal.Value;
					contrato.Valor                 = decimal.Parse(CmValorContrato.Text);
					contrato.ValorImplantacao      = decimal.Parse(CmValorImplantacao.Text);
					contrato.Parcelas              = int.Parse(CmNumParcelas.Text);
					contrato.ValorParcela          = decimal.Parse(CmValorParcela.Text);
					contrato.DataCancelamento      = CmDataCancelamento.Value;
					contrato.Objeto                = CmObjeto.Text.Trim();
					// Must come after CCusto.Codigo is set above: Ler fills the cost center from
					// that code. The filial is then taken from the cost center, so it always
					// follows the chosen cost center rather than any field of its own.
					Persistencia.Cadastro.CCustoDAL.Ler(contrato.CCusto);
					contrato.Filial.Codigo = contrato.CCusto.CodFilial;
				}

				if ( erro != "" )
				{
					MessageBox.Show(this.Name + " - Consistência para edição\n" + erro,"Erro.",MessageBoxButtons.OK,MessageBoxIcon.Error);
					CmSair.Focus();
					return;
				}

				// Alterar and Incluir return an empty string on success and an error text
				// otherwise.
				if ( jaExiste )
				{
					erro = Persistencia.Comercial.ContratoDAL.Alterar(contrato);
					if ( erro == "")
					{
						MessageBox.Show("Alterado","Confirmação",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
					else
					{
						MessageBox.Show(this.Name + " - Erros na alteração.\n" + erro,"Erro",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
				}
				else
				{
					erro = Persistencia.Comercial.ContratoDAL.Incluir(contrato);
					if ( erro == "")
					{
						// After a successful insert, the id field shows the Id the contract object
						// holds once Incluir returns. This way the next save matches it and goes
						// to Alterar.
						TbId.Text = contrato.Id.ToString();
						MessageBox.Show("Incluído","Confirmação",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
					else
					{
						MessageBox.Show(this.Name + " - Erros na inclusão.\n" + erro,"Erro",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
				}

				CmSair.Focus();

			} 
			catch (Exception ex)
			{
				MessageBox.Show(this.Name + " - Falha na gravação.\n" + ex.Message,"Falha",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		} 

        /// <summary>
        /// Deletes the contract whose id is typed in the field. It reads a separate Contrato object
        /// by that id, not the in-memory contrato, and treats any message from Ler as "does not
        /// exist". Deletion happens only after the user answers Yes. The form fields and contrato
        /// are left as they were.
        /// </summary>
        private void CmExcluir_Click( System.Object sender, System.EventArgs e )
        {
			try
			{
				CmErro.SetError( TbId, "" );
				if ( Modelo._Util.Util.ConsistirNum(TbId.Text, 0) != "" )
				{
					CmErro.SetError( TbId, "Id de contrato inválido.");
					CmSair.Focus();
					return;
				}
				string erro = "";
				Modelo.Comercial.Contrato vencimento = new Contrato();
				vencimento.Id                    = int.Parse(TbId.Text);
				erro = ContratoDAL.Ler(vencimento);
				if ( erro != "" )
				{
					MessageBox.Show("Não existe o contrato.", "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error );
					CmSair.Focus();
					return;
				}
				DialogResult result = MessageBox.Show("Foi solicitada uma exclusão. Confirma?", "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Warning );
				if ( result == DialogResult.Yes )
				{
					erro = ContratoDAL.Excluir(vencimento);
					if ( erro.Equals("") )
					{
						MessageBox.Show("Excluído","Confirmação",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
					else
					{
						MessageBox.Show(this.Name + " - Erros na exclusão.\n" + erro,"Erro",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
				}
				CmSair.Focus();
			} 
			catch (Exception ex)
			{
				MessageBox.Show(this.Name + " - Falha na exclusão.\n" + ex.Message,"Falha",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		} 

        /// <summary>
        /// Before closing, stores five field values under the current user code and this form's
        /// name as C1/C2 pairs: Cliente, Tipo, Natureza, CPG and Dia. MemoriaDAL.Gravar writes
        /// them. Each braced block scopes its own t, so the same name can be reused.
        /// </summary>
        private void CmSair_Click( System.Object sender, System.EventArgs e )
        {
			Modelo.Cadastro.Memoria memoria = new Modelo.Cadastro.Memoria(Modelo.Cadastro.Comum.CodUsuario,this.Name);
			{
				Modelo.Cadastro.Tupla t = new Modelo.Cadastro.Tupla();
				t.C1 = "Cliente";
				t.C2 = CmCliente.Text;
				memoria.Memorias.Add(t);
			}
			{
				Modelo.Cadastro.Tupla t = new Modelo.Cadastro.Tupla();
				t.C1 = "Tipo";
				t.C2 = CmTipo.SelectedValue?.ToString() ?? "";
				memoria.Memorias.Add(t);
			}
			{
				Modelo.Cadastro.Tupla t = new Modelo.Cadastro.Tupla();
				t.C1 = "Natureza";
				t.C2 = CmNatureza.SelectedValue?.ToString() ?? "";
				memoria.Memorias.Add(t);
			}
			{
				Modelo.Cadastro.Tupla t = new Modelo.Cadastro.Tupla();
				t.C1 = "CPG";
				t.C2 = CmCPG.SelectedValue?.ToString() ?? "";
				memoria.Memorias.Add(t);
			}
			{
				Modelo.Cadastro.Tupla t = new Modelo.Cadastro.Tupla();
				t.C1 = "Dia";
				t.C2 = CmDiaFaturamento.Text;
				memoria.Memorias.Add(t);
			}
			Persistencia.Cadastro.MemoriaDAL.Gravar(memoria);

            this.Close();
        }

        /// <summary>
        /// Opens a modal dialog chosen by CmFuncoes.Text and disposes it once it closes. A text
        /// matching none of the three names does nothing.
        /// </summary>
        private void BtFuncoes_SelectedIndexChanged( System.Object sender, System.EventArgs e )
        {
			string funcao = CmFuncoes.Text;
			if ( funcao == "Tipos" ) 
			{
				FmContratosTipos fm = new FmContratosTipos();
				fm.ShowDialog();
				fm.Dispose();
			}
			if ( funcao == "Faturamento" ) 
			{
				FmContratosFaturamento fm = new FmContratosFaturamento();
				// When the id field holds a valid number, the billing dialog is built with that
				// contract id. Otherwise the parameterless instance is shown.
				if((Modelo._Util.Util.ConsistirNum(TbId.Text, 0) == "")){
					fm = new FmContratosFaturamento(int.Parse(TbId.Text));
				}
				fm.ShowDialog();
				fm.Dispose();
			}
			if ( funcao == "Notas de Terceiros" ) 
			{
				FmContratosNotasTerceiros fm = new FmContratosNotasTerceiros();
				fm.ShowDialog();
				fm.Dispose();
			}
        }

		/// <summary>
		/// Rebuilds the items, addenda, attachments and verbas grids from the given contract,
		/// clearing columns and rows each time. Column order matters: the row-click handlers read
		/// SubItems[1] and SubItems[2] by position. Moving a column would make them copy the wrong
		/// values.
		/// </summary>
		private void MostrarItens( Modelo.Comercial.Contrato contrato ) 
		{
			CmLista.Columns.Clear();
			CmLista.Items.Clear();
            CmLista.Columns.Add("Item", 40, HorizontalAlignment.Left);
            CmLista.Columns.Add("Serviço", 100, HorizontalAlignment.Left);
            CmLista.Columns.Add("Descrição", 300, HorizontalAlignment.Left);
            CmLista.Columns.Add("Quant", 100, HorizontalAlignment.Right);
            CmLista.Columns.Add("Unid", 40, HorizontalAlignment.Left);
            CmLista.Columns.Add("Preço", 100, HorizontalAlignment.Right);
            CmLista.Columns.Add("Status", 70, HorizontalAlignment.Left);
            CmLista.Columns.Add("Últ Fat", 70, HorizontalAlignment.Left);
            CmLista.Columns.Add("Parcelas", 80, HorizontalAlignment.Right);
            CmLista.Columns.Add("Vendedor", 80, HorizontalAlignment.Left);
            CmLista.Columns.Add("Dia", 70, HorizontalAlignment.Right);
            CmLista.Columns.Add("CFOP", 80, HorizontalAlignment.Left);
            CmLista.Columns.Add("Município", 80, HorizontalAlignment.Left);
		    CmLista.Columns.Add("Produto Locado", 120, HorizontalAlignment.Left);
		    CmLista.Columns.Add("Nome do Produto", 160, HorizontalAlignment.Left);
            foreach ( Modelo.Comercial.ContratoItem contratoitem in contrato.Itens )
			{
				ListViewItem Lista = new ListViewItem(contratoitem.Item.ToString());
				Lista.SubItems.Add(contratoitem.Produto.Codigo.Trim());
				Lista.SubItems.Add(contratoitem.Descricao.Trim());
				// The quantity goes through Util.Truncar with 4 and then "N4", giving four
				// decimals with group separators. The price uses Truncar with 2 and default
				// formatting.
				Lista.SubItems.Add(Modelo._Util.Util.Truncar(contratoitem.Quantidade, 4).ToString("N4"));
				Lista.SubItems.Add(contratoitem.Produto.Unidade.Trim());
				Lista.SubItems.Add(Modelo._Util.Util.Truncar(contratoitem.Preco, 2).ToString());
				Lista.SubItems.Add(contratoitem.StatusNome);
				Lista.SubItems.Add(contratoitem.DataUltimoFaturamento.ToString("dd/MM/yy"));
				Lista.SubItems.Add(contratoitem.Prestacoes.ToString());
				Lista.SubItems.Add(contratoitem.CodVendedor);
				Lista.SubItems.Add(contratoitem.DiaFaturamento.ToString());
				Lista.SubItems.Add(contratoitem.CodCFOP);
				Lista.SubItems.Add(contratoitem.CodMunicipio);
				Lista.SubItems.Add(contratoitem.ProdutoLocado.Codigo);
				Lista.SubItems.Add(contratoitem.ProdutoLocado.Nome);
				CmLista.Items.Add(Lista);
			}

			CmListaAditivos.Columns.Clear();
			CmListaAditivos.Items.Clear();
			CmListaAditivos.Columns.Add("Aditivo", 120, HorizontalAlignment.Left);
			CmListaAditivos.Columns.Add("Data", 70, HorizontalAlignment.Left);
			CmListaAditivos.Columns.Add("Início", 70, HorizontalAlignment.Left);
			CmListaAditivos.Columns.Add("Final", 70, HorizontalAlignment.Left);
			CmListaAditivos.Columns.Add("Valor", 100, HorizontalAlignment.Right);
			CmListaAditivos.Columns.Add("Parcelas", 70, HorizontalAlignment.Right);
			CmListaAditivos.Columns.Add("Vr Mensal", 100, HorizontalAlignment.Right);
			CmListaAditivos.Columns.Add("Status", 80, HorizontalAlignment.Left);
			CmListaAditivos.Columns.Add("Observações", 300, HorizontalAlignment.Left);
			foreach (ContratoAditivo contratoaditivo in contrato.Aditivos)
			{
				ListViewItem Lista = new ListViewItem(contratoaditivo.Id.Trim());
				Lista.SubItems.Add(contratoaditivo.Data.ToString("dd/MM/yy"));
				Lista.SubItems.Add(contratoaditivo.DataVigenciaInicial.ToString("dd/MM/yy"));
				Lista.SubItems.Add(contratoaditivo.DataVigenciaFinal.ToString("dd/MM/yy"));
				Lista.SubItems.Add(contratoaditivo.Valor.ToString());
				Lista.SubItems.Add(contratoaditivo.Parcelas.ToString());
				Lista.SubItems.Add(contratoaditivo.VrMensal.ToString());
				Lista.SubItems.Add(contratoaditivo.Status);
				Lista.SubItems.Add(contratoaditivo.Observacao);
				CmListaAditivos.Items.Add(Lista);
			}

			//Anexos do Contrato
			CmListaAnexos.Columns.Clear();
			CmListaAnexos.Items.Clear();
			CmListaAnexos.Columns.Add("Id", 80, HorizontalAlignment.Left);
			CmListaAnexos.Columns.Add("Data", 100, HorizontalAlignment.Left);
			CmListaAnexos.Columns.Add("Arquivo", 260, HorizontalAlignment.Left);
			CmListaAnexos.Columns.Add("Observação", 400, HorizontalAlignment.Left);

			foreach (ContratoAnexo contratoanexo in contrato.Anexos)
			{
				// The first column holds the attachment Id. CmListaAnexos_Click copies it back
				// into CmIdAnexo, where edit and delete look it up.
				ListViewItem Lista = new ListViewItem(contratoanexo.Id.ToString() );
				Lista.SubItems.Add(contratoanexo.Data.ToString("dd/MM/yy"));
				Lista.SubItems.Add(contratoanexo.Arquivo.Trim());
				Lista.SubItems.Add(contratoanexo.Observacao );
				CmListaAnexos.Items.Add(Lista);
			}

			CmVerbaLista.Columns.Clear();
			CmVerbaLista.Items.Clear();
			CmVerbaLista.Columns.Add("Item", 100, HorizontalAlignment.Right);
			CmVerbaLista.Columns.Add("Parcela", 100, HorizontalAlignment.Right);
			CmVerbaLista.Columns.Add("Data", 100, HorizontalAlignment.Left);
			CmVerbaLista.Columns.Add("Valor", 100, HorizontalAlignment.Right);
			CmVerbaLista.Columns.Add("Essência", 100, HorizontalAlignment.Left);

			foreach (ContratoVerbas contratoverbas in contrato.Verbas)
			{
				ListViewItem Lista = new ListViewItem(contratoverbas.Item.ToString());
				Lista.SubItems.Add(contratoverbas.Parcela.ToString());
				Lista.SubItems.Add(contratoverbas.Data.ToString("dd/MM/yy"));
				Lista.SubItems.Add(contratoverbas.Valor.ToString("N2"));
				// The Essência column is filled with an empty string for every verba.
				Lista.SubItems.Add("");
				CmVerbaLista.Items.Add(Lista);
			}
		}

		/// <summary>
		/// Copies the clicked row's item number, service code and description from columns 0 to 2.
		/// It reads SelectedItems[0], so it relies on a row being selected when the click fires.
		/// </summary>
		private void CmLista_Click( System.Object sender, System.EventArgs e )
        {
			CmItem.Text = CmLista.SelectedItems[0].Text;
			CmServico.Text = CmLista.SelectedItems[0].SubItems[1].Text;
			CmServicoNome.Text = CmLista.SelectedItems[0].SubItems[2].Text;
            CmItem.Focus();
		} 

		/// <summary>
		/// Puts the clicked addendum's Id, the first column, into the addendum id field.
		/// </summary>
		private void CmListaAditivos_Click( System.Object sender, System.EventArgs e )
        {
			CmIdAditivo.Text = CmListaAditivos.SelectedItems[0].Text;
            CmIdAditivo.Focus();
		} 

		private void CmListaAnexos_Click( System.Object sender, System.EventArgs e )
        {
			CmIdAnexo.Text = CmListaAnexos.SelectedItems[0].Text;
            CmIdAnexo.Focus();
		} 

		/// <summary>
		/// Copies Item and Parcela from the first two columns. This is the same key that
		/// CmEditarVerba_Click and CmExcluirVerba_Click look up.
		/// </summary>
		private void CmVerbaLista_Click( System.Object sender, System.EventArgs e )
        {
			CmVerbaItem.Text = CmVerbaLista.SelectedItems[0].Text;
			CmVerbaParcela.Text = CmVerbaLista.SelectedItems[0].SubItems[1].Text;
            CmVerbaItem.Focus();
		} 

		/// <summary>
		/// Puts the chosen file's path in the attachment field.
		/// </summary>
		private void CmSelecionarArquivo_Click( System.Object sender, System.EventArgs e )
        {
			// A null result leaves the field unchanged. When several paths come back, only the
			// first is used.
			string[] arquivos = TortaVio._Util.UtilTortaVio.SelecionaArquivo("Todos|*.*", "");
			if (arquivos != null) CmArquivoAnexo.Text = arquivos[0];
            CmArquivoAnexo.Focus();
		} 

		/// <summary>
		/// Opens the attachment's file with the program the system gives it.
		/// </summary>
		private void CmVisualizarArquivo_Click( System.Object sender, System.EventArgs e )
        {
			try { System.Diagnostics.Process.Start(CmArquivoAnexo.Text.Trim()); }
			catch (Exception ex) { MessageBox.Show(Name + " - Falha ao abrir o arquivo anexo.\n" + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error); }
		} 

        /// <summary>
        /// Forwards the event to UtilTortaVio.HabilitaPularCamposDataDateTimePicker without using
        /// sender or the event arguments.
        /// </summary>
        private void EvPularCamposDataDateTimePicker(object sender, EventArgs e)
        {
            TortaVio._Util.UtilTortaVio.HabilitaPularCamposDataDateTimePicker();
        }
	}
}
