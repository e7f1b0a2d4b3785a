/*
 * Records, for each item of a note, a mapping from the product to the supplier's own product code
 * when none exists yet for that product and the note's agent, reporting failures in message boxes.
 * A separate helper checks whether an item carries a given tax code.
 */
using System;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;

namespace TortaVio.Movimentacao;

public partial class FmMVEntradaXML : Form
{
	private void GravarCodigoFornecedor(MV nota)
	{
		try
		{
			foreach (MVItem item in nota.Itens)
			{
				// Items already mapped for this agent are skipped, so repeated runs add no
				// duplicates.
				if (!ProdutoTerceiroDAL.Existe(item.CodSecundario, nota.Agente.Codigo))
				{
					ProdutoTerceiro produtoTerceiro = new ProdutoTerceiro();
					produtoTerceiro.CodProduto = item.CodSecundario;
					produtoTerceiro.CodProdutoTerceiro = item.CodExternoProduto;
					produtoTerceiro.CodClifor = nota.Agente.Codigo;
					produtoTerceiro.Unidade = item.UnidadeOriginal;
					produtoTerceiro.Proporcao = item.Proporcao;
					produtoTerceiro.Nome = item.Nome;
					string text = ProdutoTerceiroDAL.Incluir(produtoTerceiro);
					// Incluir returns an empty string on success; other text is shown as the
					// error, and the loop carries on.
					if (text != "")
					{
						MessageBox.Show(Name + " - Falha na gravação do Código de Terceiro.\n" + text, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
			}
		}
		catch (Exception ex)
		{
			// An exception stops all remaining items.
			MessageBox.Show(Name + " - Falha na gravação do Código de Terceiro.\n" + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			CmSair.Focus();
		}
	}

	private bool VerificaImposto(MVItem item, string Imposto)
	{
		foreach (MVImposto imposto in item.Impostos)
		{
			// The comparison is ordinal and case-sensitive, and the first match returns; an item
			// with no taxes gives false.
			if (imposto.CodImposto == Imposto)
			{
				return true;
			}
		}
		return false;
	}
}
