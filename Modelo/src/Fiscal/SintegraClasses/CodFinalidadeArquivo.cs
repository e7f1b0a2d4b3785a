using System.Xml.Serialization;

namespace Modelo.Fiscal.SintegraClasses
{
    /// <summary>
    /// Enumeração com a indicação da finalidade do arquivo.
    /// </summary>
    public enum CodFinalidadeArquivo
    {
        /// <summary>
        /// Convênio 57 - Original
        /// </summary>
        Cod1 = 1,

        /// <summary>
        /// Convênio 57 - Retificação total de arquivo
        /// </summary>
        Cod2 = 2,

        /// <summary>
        /// Convênio 57 - Retificação aditiva de arquivo (*)
        /// </summary>
        Cod3 = 3,

        /// <summary>
        /// Exportação Convênio 57
        /// </summary>
        Cod5 = 5
    }
}
