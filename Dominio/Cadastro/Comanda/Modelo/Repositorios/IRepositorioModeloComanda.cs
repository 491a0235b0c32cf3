/*
 * Stores ticket layouts keyed by Guid: reads one or the full list, saves an entity and deletes by
 * id.
 */
using System;
using System.Collections.Generic;
using Dominio.Cadastro.Comanda.Modelo.Entidades;

namespace Dominio.Cadastro.Comanda.Modelo.Repositorios
{
    public interface IRepositorioModeloComanda
    {
        ModeloComandaEntity ObterPorId(Guid id);
        List<ModeloComandaEntity> ObterLista();
        void Salvar(ModeloComandaEntity entity);
        void Excluir(Guid id);
    }
}
