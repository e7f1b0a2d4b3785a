/*
 * Holds one product's identifiers, supplier and category text, a Base value, four numbered Preco
 * values each paired with a Mark value, PMZ and Saldo, as a plain mutable record with no logic or
 * validation.
 */
namespace TortaVio.Cadastro;

public class ClProdutoAnalise
{
/// <summary>
/// String members start empty, so a new instance holds no null text until a caller assigns null.
/// </summary>
public string Id { get; set; } = "";
public string Nome { get; set; } = "";
/// <summary>
/// Each decimal property reads and writes its own backing field directly, so every numeric value
/// starts at zero and takes any decimal, negative included.
/// </summary>
decimal _Base = 0;
decimal _Preco1 = 0;
decimal _Preco1Mark = 0;
decimal _Preco2 = 0;
decimal _Preco2Mark = 0;
decimal _Preco3 = 0;
decimal _Preco3Mark = 0;
decimal _Preco4 = 0;
decimal _Preco4Mark = 0;
decimal _PMZ = 0;
public string Fornecedor { get; set; } = "";
public string FornecedorNome { get; set; } = "";
public string Categoria { get; set; } = "";
public string Tipo { get; set; } = "";
decimal _Saldo = 0;

public decimal Base
{
get => _Base;
set => _Base = value;
}

/// <summary>
/// Each Preco and its Mark are independent: setting one recalculates nothing in the other.
/// </summary>
public decimal Preco1
{
get => _Preco1;
set => _Preco1 = value;
}

public decimal Preco1Mark
{
get => _Preco1Mark;
set => _Preco1Mark = value;
}

public decimal Preco2
{
get => _Preco2;
set => _Preco2 = value;
}

public decimal Preco2Mark
{
get => _Preco2Mark;
set => _Preco2Mark = value;
}

public decimal Preco3
{
get => _Preco3;
set => _Preco3 = value;
}

public decimal Preco3Mark
{
get => _Preco3Mark;
set => _Preco3Mark = value;
}

public decimal Preco4
{
get => _Preco4;
set => _Preco4 = value;
}

public decimal Preco4Mark
{
get => _Preco4Mark;
set => _Preco4Mark = value;
}

public decimal PMZ
{
get => _PMZ;
set => _PMZ = value;
}

/// <summary>
/// Saldo is stored exactly as given, with no link to any other member.
/// </summary>
public decimal Saldo
{
get => _Saldo;
set => _Saldo = value;
}

}
