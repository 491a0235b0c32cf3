/*
 * Query contract that returns the weighing entities selected by a ListagemPesagensQueryCommand.
 */
using System.Collections.Generic;
using Dominio.Operacional.Pesagem.Entidades;
using Dominio.Relatorio.ListagemPesagens.QueryCommands;

namespace Dominio.Relatorio.ListagemPesagens.Repositorios
{
    public interface IRepositorioListagemPesagens
    {
        List<PesagemEntity> ObterPesagens(ListagemPesagensQueryCommand queryCommand);
    }
}
