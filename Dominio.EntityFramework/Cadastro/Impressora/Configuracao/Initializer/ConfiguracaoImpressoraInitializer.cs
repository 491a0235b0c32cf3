/*
 * Seeds a printer configuration only when none exists. The row uses the EpsonTmT20 model over
 * serial communication, with 67, 50 and 25 characters per line for the small, medium and large
 * fonts, and paper cutting enabled. The row is added to the context but not saved here.
 */
using System.Linq;
using Dominio.Cadastro.Impressora.Configuracao.Entidades;
using Dominio.Cadastro.Impressora.Configuracao.Enum;
using Dominio.EntityFramework.Context;
using Dominio.EntityFramework.Context.Infraestrutura;

namespace Dominio.EntityFramework.Cadastro.Impressora.Configuracao.Initializer
{
    public class ConfiguracaoImpressoraInitializer : IInitializer
    {
        public void Run(AppDbContext context)
        {
            if (context.ConfiguracaoImpressora.Any())
            {
                return;
            }

            var configuracao = new ConfiguracaoImpressoraEntity()
            {
                ModeloImpressora = ModeloImpressora.EpsonTmT20,
                TipoComunicacaoImpressora = TipoComunicacaoImpressora.Serial,
                QuantidadeCaracteresFontePequena = 67,
                QuantidadeCaracteresFonteMedia = 50,
                QuantidadeCaracteresFonteGrande = 25,
                CortarPapelAoFinalDaImpressao = true
            };

            context.ConfiguracaoImpressora.Add(configuracao);
        }
    }
}
