/*
 * Serves as a spreadsheet import screen: on load it looks up the permission for the form's Name
 * and closes itself if that permission is blocked. The user picks a file through the open-file
 * dialog, and the import button runs the import routine for whichever table option is checked.
 * Small helpers turn cell values into trimmed strings or dates and fall back to defaults instead
 * of throwing.
 */
using System;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;

namespace TortaVio.Ferramentas;

public partial class FmImportaExcel : Form
{
	private Modelo.Cadastro.Permissao permissao = new Modelo.Cadastro.Permissao();

	public FmImportaExcel()
	{
		InitializeComponent();
	}

	private void fm_Load(object sender, EventArgs e)
	{
		// Fills the shared permissao object before Bloqueado reads it, so this call must come
		// first.
		Persistencia.Configuracao.MenuItemDAL.GetPermissao(Name, permissao);
		if (Persistencia.Cadastro.PermissaoDAL.Bloqueado(permissao))
			Close();
	}

	private void CmSair_Click(object sender, EventArgs e) => Close();

	private void CmBuscaArquivo_Click(object sender, EventArgs e)
	{
		if (CmOpenFileDialog.ShowDialog() == DialogResult.OK)
			CmArquivo.Text = CmOpenFileDialog.FileName;
	}

	/// <summary>
	/// Imports the file into the table whose option is checked. Clifor has no import.
	/// </summary>
	private void CmImportar_Click(object sender, EventArgs e)
	{
		// Options are tested in this order and the first checked one runs.
		if (CmProdutos.Checked) ImportaProdutos();
		else if (CmProdutosMitra.Checked) ImportaProdutosMitra();
		else if (CmPlano.Checked) ImportaPlanos();
		else if (CmUnidades.Checked) ImportaUnidades();
		else if (CmCategorias.Checked) ImportaCategorias();
		else if (CmMarcas.Checked) ImportaMarcas();
		else if (CmNCM.Checked) ImportaNCM();
		else if (CmCest.Checked) ImportaCest();
		else MessageBox.Show(Name + " - Escolha uma tabela com importação.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
	}

	private void CmTabela_CheckedChanged(object sender, EventArgs e)
	{
	}

	private void CmTabelas_Enter(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// A null value makes ToString throw, which is caught, so null yields an empty string.
	/// </summary>
	private string ConverteString(object value)
	{
		try
		{
			return value.ToString().Trim();
		}
		catch
		{
			return "";
		}
	}

	/// <summary>
	/// Null or unparseable input, such as "abc", returns 1 January 1900 instead of throwing.
	/// </summary>
	private DateTime ConverteData(object value)
	{
		try
		{
			return Convert.ToDateTime(value.ToString().Trim());
		}
		catch
		{
			return Convert.ToDateTime("01/01/1900");
		}
	}
}
