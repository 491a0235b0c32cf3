using System.Windows.Media;

namespace Dominio.Configuracoes.Empresa.Models
{
    // Dados do fornecedor do programa (cartão de contato, licença) e a cor de destaque padrão; não são gravados.
    public class ConfiguracaoEmpresaModel
    {
        public static ConfiguracaoEmpresaModel ConfiguracaoEmpresaAtual { get; } = new ConfiguracaoEmpresaModel
        {
            Nome = "Cyriren",
            Site = "https://example.com",
            Email = "contato@example.com",
            Telefone = ""
        };

        public string Nome { get; set; }
        public string Site { get; set; }
        public string Email { get; set; }
        public string Telefone { get; set; }
        // Sem campo do tipo Color: o EF percorre todos os tipos deste assembly e o Mono não carrega um campo de tipo WPF.
        public Color CorPadrao => Color.FromRgb(0x1B, 0xA1, 0xE2);
    }
}
