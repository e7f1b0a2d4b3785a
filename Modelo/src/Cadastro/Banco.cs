/*
 * Maps a bank to the Bancos table, with Codigo as its varchar key and Nome as a required name of
 * up to 40 characters.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime;

namespace Modelo.Cadastro
{
    [Table("Bancos")]
    public class Banco
    {
        /// <summary>
        /// Codigo starts empty, which Required and MinLength(1) reject, so it must be set before
        /// validation passes.
        /// </summary>
        [Key]
        [Required]
        [Column("Codigo", Order = 0, TypeName = "varchar")]
        [MaxLength(10, ErrorMessage = "Código deve ter 6 caracteres ou menos")]
        [MinLength(1, ErrorMessage = "Código deve ter de 1 a 6 caracteres")]
        [Display(Name = "Código")]
        public string Codigo { get; set; } = "";
        [Required(AllowEmptyStrings = false, ErrorMessage = "Nome deve ser informado")]
        [Column("Nome", Order = 1, TypeName = "varchar")]
        [MaxLength(40, ErrorMessage = "Nome deve ter 40 caracteres ou menos")]
        [MinLength(1, ErrorMessage = "Nome deve ter de 1 a 40 caracteres")]
        [Display(Name = "Nome")]
        public string Nome { get; set; } = "";
        /// <summary>
        /// Status has no mapping or validation attributes and starts as A, the active code also
        /// used by Agente.
        /// </summary>
        public string Status { get; set; } = "A";
    }
}
