/*
 * Seeds a default scale configuration when the table holds none; running it again on a populated
 * table changes nothing.
 */
using System.IO.Ports;
using System.Linq;
using Dominio.Cadastro.Balanca.Configuracao.Entidades;
using Dominio.Cadastro.Balanca.Configuracao.Enum;
using Dominio.EntityFramework.Context;
using Dominio.EntityFramework.Context.Infraestrutura;

namespace Dominio.EntityFramework.Cadastro.Balanca.Configuracao.Initializer
{
    public class ConfiguracaoBalancaInitializer : IInitializer
    {
        public void Run(AppDbContext context)
        {
            // Any queries the database, so any existing row, whatever its content, stops the
            // seeding.
            if (context.ConfiguracaoBalanca.Any())
                return;

            // Defaults are serial communication on Porta.Com1, Parity.None and StopBits.One, an
            // interval of 550 between readings with 3 readings required, and zero TaraPrato and
            // PesoMinimo.
            var entity = new ConfiguracaoBalancaEntity
            {
                ModeloBalanca = ModeloBalanca.PrometalS3000,
                TipoComunicacaoBalanca = TipoComunicacaoBalanca.Serial,
                Porta = Porta.Com1,
                Paridade = Parity.None,
                DataBits = DataBits.Oito,
                StopBits = StopBits.One,
                TaxaTransmissao = TaxaTransmissao.NoveMilSeiscentos,
                IntervaloAfericoes = 550,
                QuantidadeAfericoesNecessarias = 3,
                TaraPrato = 0,
                PesoMinimo = 0
            };
            // Add only marks the entity for insertion; the caller's save writes it.
            context.ConfiguracaoBalanca.Add(entity);
        }
    }
}
