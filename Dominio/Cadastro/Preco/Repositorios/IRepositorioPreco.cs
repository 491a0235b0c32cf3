/*
 * Persistence contract for price tables: fetch one by id or the default table, list all or by a
 * query, save, and delete by id.
 */
using System;
using System.Collections.Generic;
using Dominio.Cadastro.Preco.Entidades;

namespace Dominio.Cadastro.Preco.Repositorios
{
    public interface IRepositorioPreco
    {
        PrecoEntity ObterPorId(Guid id);
        PrecoEntity ObterPrecoPadrao();
        List<PrecoEntity> ObterLista();
        List<PrecoEntity> ObterLista(string query);
        void Salvar(PrecoEntity entity);
        void Excluir(Guid id);
    }
}
