/// <summary>
/// Listagem de tados os tipos de documentos envio na funcionalidade
/// </summary>
public enum EnumTiposDocumentosAPI
{
	/// <summary>
	/// Formats in which documents can be sent; the numeric values must stay fixed.
	/// </summary>
	Json = 0,
	XML = 1
}
