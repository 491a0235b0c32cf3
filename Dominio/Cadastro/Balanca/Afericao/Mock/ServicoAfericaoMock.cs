/*
 * Stands in for the serial-port weighing service by returning weights from a fixed table, ignoring
 * the port and keeping only the configured minimum weight.
 */
using Dominio.Cadastro.Balanca.Afericao.Models;
using Dominio.Cadastro.Balanca.Afericao.Servicos;
using Dominio.Cadastro.Balanca.Configuracao.Entidades;

namespace Dominio.Cadastro.Balanca.Afericao.Mock
{
    public class ServicoAfericaoMock : IServicoAfericao
    {
        /// <summary>
        /// The sequence rises, holds steady, drops to zero, then rises and holds again, so callers
        /// see readings that change, settle and clear.
        /// </summary>
        private static readonly decimal[] Pesos = new []
        {
            0.4m, 0.41m, 0.42m, 0.43m, 0.44m, 0.45m,
            0.4m, 0.4m, 0.4m, 0.4m, 0.4m, 0.4m, 0.4m, 0.4m, 0.4m,
            0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m,
            0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m,
            0.71m, 0.72m, 0.73m, 0.74m, 0.75m, 0.76m,
            0.7m, 0.7m, 0.7m, 0.7m, 0.7m, 0.7m, 0.7m, 0.7m, 0.7m,
            0m,
        };

        /// <summary>
        /// Static, so calls on any instance advance the same position in the table.
        /// </summary>
        private static int _currentIndex;
        private decimal _pesoMinimo;

        public void AbrirPortaComunicacao(ConfiguracaoBalancaEntity configuracao)
        {
            _pesoMinimo = configuracao.PesoMinimo;
        }

        public AfericaoModel ObterPesoAtual(decimal tara)
        {
            if (_currentIndex == Pesos.Length - 1)
            {
                _currentIndex = 0;
            }

            return new AfericaoModel(tara, _pesoMinimo) { PesoAtual = Pesos[_currentIndex++] };
        }

        public void FecharPortaComunicacao()
        {
        }
    }
}
