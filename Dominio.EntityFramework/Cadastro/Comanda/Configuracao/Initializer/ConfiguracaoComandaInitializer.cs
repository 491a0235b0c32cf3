/*
 * Seeds one default comanda configuration with three ordered additional products when the table is
 * empty, attaching it to an existing ModeloComanda.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Dominio.Cadastro.Comanda.Configuracao.Entidades;
using Dominio.Cadastro.Comanda.Configuracao.Enum;
using Dominio.Cadastro.Comanda.ProdutoAdicional.Entidades;
using Dominio.EntityFramework.Context;
using Dominio.EntityFramework.Context.Infraestrutura;

namespace Dominio.EntityFramework.Cadastro.Comanda.Configuracao.Initializer
{
    public class ConfiguracaoComandaInitializer : IInitializer
    {
        public void Run(AppDbContext context)
        {
            if (context.ConfiguracaoComanda.Any())
                return;

            var entity = new ConfiguracaoComandaEntity
            {
                ModeloComanda = context.ModelosComandas.FirstOrDefault() ?? context.ModelosComandas.Local.FirstOrDefault(),
                TipoNumeracao = TipoNumeracao.Sequencial,
                NumeroProximaComanda = 1,
                IniciarZeraTodoDia = 1,
                DataUltimaComanda = null,
                QuantidadeLinhasEmBranco = 3,
                MensagemRodape = "Obrigado pela preferência, volte sempre!",
                ProdutosAdicionaisComanda = new ObservableCollection<ProdutoAdicionalComandaEntity>
                {
                    new ProdutoAdicionalComandaEntity {Ordem = 1, Descricao = "Refrigerantes"},
                    new ProdutoAdicionalComandaEntity {Ordem = 2, Descricao = "Sucos"},
                    new ProdutoAdicionalComandaEntity {Ordem = 3, Descricao = "Outros"}
                }
            };
            context.ConfiguracaoComanda.Add(entity);
        }
    }
}
