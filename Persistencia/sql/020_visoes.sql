-- Views the data layer reads as tables (their definitions as DBMigrationDAL.Versao118 makes them).

create view ProdutosDisponiveis as
select
Codigo as Produto,
(Produtos.Saldo  - 
    (select 
     coalesce(sum((pit.QPedida - pit.QExpedida - pit.QCancelada)), 0) 
       from PedidosItens pit (ReadUncommitted), Pedidos ped(ReadUncommitted) 
      where pit.Produto = Produtos.Codigo 
        and ped.Numero = pit.Pedido 
        and (pit.QPedida - pit.QExpedida - pit.QCancelada) > 0 
        and pit.Status = 'A' 
        and pit.Tipo = 'N'
        and ped.Fato in ('SAI', 'STF', 'SIN')
     ) - 

      (select coalesce(sum(Quantidade), 0) as Quantidade 
         from ProdutosReservas (ReadUncommitted)
        where Produto = Produtos.Codigo
          and DataExpiracao >= getDate() 
       )
   )  as Disponivel

from Produtos
where Produtos.Natureza = 'M';

create view ProdutosDisponiveisFiliais as
select
ProdutosFiliais.Produto,
ProdutosFiliais.Filial as Filial,
(ProdutosFiliais.Saldo  - 
    (select 
     coalesce(sum((pit.QPedida - pit.QExpedida - pit.QCancelada)), 0) 
       from PedidosItens pit (ReadUncommitted), Pedidos ped(ReadUncommitted) 
      where pit.Produto = Produtos.Codigo 
        and ped.Numero = pit.Pedido 
        and (pit.QPedida - pit.QExpedida - pit.QCancelada) > 0 
        and pit.Status = 'A' 
        and pit.Tipo = 'N'
        and ped.Fato in ('SAI', 'STF', 'SIN')
        and ped.Filial = ProdutosFiliais.Filial
     ) - 

      (select coalesce(sum(Quantidade), 0) as Quantidade 
         from ProdutosReservas (ReadUncommitted)
        where Produto = Produtos.Codigo
          and DataExpiracao >= getDate() 
       )
   )  as Disponivel

from Produtos, ProdutosFiliais
where Produtos.Natureza = 'M'
  and ProdutosFiliais.Produto = Produtos.Codigo;

create view ProdutosDisponiveisCCustos as
select
ProdutosCCustos.Produto,
ProdutosCCustos.CCusto as CCusto,
(ProdutosCCustos.Saldo  - 
    (select 
     coalesce(sum((pit.QPedida - pit.QExpedida - pit.QCancelada)), 0) 
       from PedidosItens pit (ReadUncommitted), Pedidos ped(ReadUncommitted) 
      where pit.Produto = Produtos.Codigo 
        and ped.Numero = pit.Pedido 
        and (pit.QPedida - pit.QExpedida - pit.QCancelada) > 0 
        and pit.Status = 'A' 
        and pit.Tipo = 'N'
        and ped.Fato in ('SAI', 'STF', 'SIN')
        and ped.CCusto = ProdutosCCustos.CCusto
     ) - 

      (select coalesce(sum(Quantidade), 0) as Quantidade 
         from ProdutosReservas (ReadUncommitted)
        where Produto = Produtos.Codigo
          and DataExpiracao >= getDate() 
       )
   )  as Disponivel
from Produtos, ProdutosCCustos
where Produtos.Natureza = 'M'
  and ProdutosCCustos.Produto = Produtos.Codigo;
