/*
 * Which profile a password opens, checked against the stored access permission: the administrator's password
 * opens every screen (Desenvolvedor, the only profile that reaches Segurança, so access control can still be
 * changed), the manager's password opens the registers and settings (Administrador). Any other password opens
 * nothing.
 */
namespace Cyriren.Application.Home.Header.Models
{
    using Dominio.PermissaoAcesso.Enums;
    using Dominio.PermissaoAcesso.Models;

    public static class TrocarUsuarioModel
    {
        public static PerfilAcesso? Autenticar(PermissaoAcessoModel permissaoAcesso, string senha)
        {
            if (permissaoAcesso == null || string.IsNullOrEmpty(senha))
                return null;

            if (senha == permissaoAcesso.SenhaAdmin)
                return PerfilAcesso.Desenvolvedor;

            if (senha == permissaoAcesso.SenhaGerente)
                return PerfilAcesso.Administrador;

            return null;
        }
    }
}
