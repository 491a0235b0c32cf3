namespace Dominio.Cadastro.Preco.Enum
{
    // Da tabela de preço e da pesagem: PorQuilo é o preço pelo peso aferido na balança; PrecoFixo, o valor
    // cobrado inteiro, fora da balança (tabela de preço fixo, comanda livre, comanda à vontade).
    public enum ModalidadePreco
    {
        PorQuilo,
        PrecoFixo,
        Kg100G100
    }
}
