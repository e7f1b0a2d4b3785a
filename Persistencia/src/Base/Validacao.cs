/*
 * Validates any object against its DataAnnotations attributes, checking all properties rather than
 * only required ones, and returns every failure; an empty result means valid.
 */
using System.ComponentModel.DataAnnotations;

namespace Persistencia.Base;

public class Validacao
{
    public static IEnumerable<ValidationResult> getErros(object obj)
    {
        //Realiza as validações e coloca na coleção "erros"
        List<ValidationResult> erros = new List<ValidationResult>();
        ValidationContext contexto = new ValidationContext(obj, null, null);
        Validator.TryValidateObject( obj, contexto, erros, validateAllProperties : true  );
        return erros;

    }
}
