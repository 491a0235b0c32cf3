namespace Dominio.PermissaoAcesso.Entidades
{
    /// <summary>
    /// Campos comuns à entidade e ao modelo de edição: o mesmo validador serve aos dois.
    /// </summary>
    public interface IPermissaoAcesso
    {
        bool UsarControleAcesso { get; }
        string SenhaAdmin { get; }
        string ConfirmacaoSenhaAdmin { get; }
        string SenhaGerente { get; }
        string ConfirmacaoSenhaGerente { get; }
    }
}
