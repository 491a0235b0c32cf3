/*
 * Stores ticket add-ons keyed by Guid: reads one, all or only the active ones, saves an entity and
 * deletes by id.
 */
using System;
using System.Collections.Generic;
using Dominio.Cadastro.Comanda.Complemento.Entidades;

namespace Dominio.Cadastro.Comanda.Complemento.Repositorios
{
    public interface IRepositorioComplementoComanda
    {
        ComplementoComandaEntity ObterPorId(Guid id);
        List<ComplementoComandaEntity> ObterLista();
        List<ComplementoComandaEntity> Ativos();
        void Salvar(ComplementoComandaEntity entity);
        void Excluir(Guid id);
    }
}
