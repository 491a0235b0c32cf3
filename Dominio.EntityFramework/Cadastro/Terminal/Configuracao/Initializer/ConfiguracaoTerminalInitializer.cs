/*
 * Creates one terminal configuration with fixed phrases, audio turned on, and set model, voice and
 * total-display choices, but only when the table is empty. The entity is only added to the
 * context.
 */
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

            // The custom audio fields are left unset, which the mapping allows because they are
            // optional.
            var entity = new ConfiguracaoTerminalEntity();
            entity.FraseInicial = "Coloque o prato";
            entity.FrasePesagem = "Por favor, aguarde...";
            entity.FraseFinal = "Retire o prato e tenha uma ótima refeição.";
            entity.ModeloTerminal = ModeloTerminal.Terminal01;
            entity.HabilitarAudio = true;
            entity.Voz = Voz.Feminina01;
            entity.InformacaoTotalPesagem = InformacaoTotalPesagem.TotalUtilizado;

            context.ConfiguracaoTerminal.Add(entity);
        }
    }
}
