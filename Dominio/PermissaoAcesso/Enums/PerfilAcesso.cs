using System.ComponentModel;

namespace Dominio.PermissaoAcesso.Enums
{
    /// <summary>
    /// A ordem numérica é a ordem de privilégio: os menus mostram o que exige um perfil menor ou igual.
    /// </summary>
    public enum PerfilAcesso
    {
        [Description("Nenhum")] Nenhum = 0,
        [Description("Vendedor")] Vendedor = 1,
        [Description("Administrador")] Administrador = 2,
        [Description("Desenvolvedor")] Desenvolvedor = 3
    }
}
