/*
 * Saves the ticket settings and records the next ticket number with the date of the last ticket.
 */
using System;
using Dominio.Cadastro.Comanda.Configuracao.Entidades;

namespace Dominio.Cadastro.Comanda.Configuracao.Servicos
{
    public interface IServicoConfiguracaoComanda
    {
        void Salvar(ConfiguracaoComandaEntity entity);
        void AtualizarNumeracaoComanda(int numeroProximaComanda, DateTime dataUltimaComanda);
    }
}
