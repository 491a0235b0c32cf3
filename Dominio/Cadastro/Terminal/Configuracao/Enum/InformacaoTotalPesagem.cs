namespace Dominio.Cadastro.Terminal.Configuracao.Enum
{
    // Total mostrado ao cliente no terminal: o valor pesado, ou o limitado ao valor à vontade.
    public enum InformacaoTotalPesagem
    {
        TotalUtilizado = 1,
        TotalMaximo = 2
    }
}
