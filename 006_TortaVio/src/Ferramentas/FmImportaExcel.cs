using System;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;

namespace TortaVio.Ferramentas;

public partial class FmImportaExcel : Form
{
	/// <summary>
	/// Null cells throw on ToString; the catch returns an empty string instead.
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

	private DateTime ConverteData(object value)
	{
		try
		{
			// Parsing follows the current culture; null or invalid values fall back to 1900-01-01.
			return Convert.ToDateTime(value.ToString().Trim());
		}
		catch
		{
			return Convert.ToDateTime("01/01/1900");
		}
	}
}
