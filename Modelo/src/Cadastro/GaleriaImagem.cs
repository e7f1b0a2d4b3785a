/*
 * An empty class with no members, usable only as a type.
 */
using Modelo._Util;

namespace Modelo.Cadastro
{
  public class GaleriaImagem
  {
  }
}
