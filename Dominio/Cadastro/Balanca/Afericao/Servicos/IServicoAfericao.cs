/*
 * Scale reading: a port is opened from the scale settings, the current weight is read for a given
 * tare, and the port is closed.
 */
using Dominio.Cadastro.Balanca.Afericao.Models;
using Dominio.Cadastro.Balanca.Configuracao.Entidades;

namespace Dominio.Cadastro.Balanca.Afericao.Servicos
{
    public interface IServicoAfericao
    {
        void AbrirPortaComunicacao(ConfiguracaoBalancaEntity configuracao);
        AfericaoModel ObterPesoAtual(decimal tara);
        void FecharPortaComunicacao();
    }
}
