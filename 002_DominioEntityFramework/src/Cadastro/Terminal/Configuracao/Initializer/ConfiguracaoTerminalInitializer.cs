using System.Linq;
using Dominio.Cadastro.Terminal.Configuracao.Entidades;
using Dominio.Cadastro.Terminal.Configuracao.Enum;
using Dominio.EntityFramework.Context;
using Dominio.EntityFramework.Context.Infraestrutura;

namespace Dominio.EntityFramework.Cadastro.Terminal.Configuracao.Initializer
{
    public class ConfiguracaoTerminalInitializer : IInitializer
    {
        public void Run(AppDbContext context)
        {
            if (context.ConfiguracaoTerminal.Any()) { return; }

            var entity = new ConfiguracaoTerminalEntity();
            entity.FraseInicial = "Coloque o prato";
            entity.FrasePesagem = "Por favor, aguarde...";
            entity.FraseFinal = "Retire o prato e tenha uma ótima refeição.";
            entity.ModeloTerminal = ModeloTerminal.Simple;
            entity.HabilitarAudio = true;
            entity.Voz = Voz.Feminina;
            entity.InformacaoTotalPesagem = InformacaoTotalPesagem.KiloEReal;

            context.ConfiguracaoTerminal.Add(entity);
        }
    }
}
