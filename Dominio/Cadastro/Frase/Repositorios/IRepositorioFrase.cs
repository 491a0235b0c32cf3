/*
 * Persistence contract for phrases: fetch one by id or at random, list all or by a query
 * (optionally active ones only), save, delete one or delete all.
 */
using System;
using System.Collections.Generic;
using Dominio.Cadastro.Frase.Entidades;

namespace Dominio.Cadastro.Frase.Repositorios
{
    public interface IRepositorioFrase
    {
        FraseEntity ObterPorId(Guid id);
        FraseEntity ObterFraseAleatoria();
        List<FraseEntity> ObterLista(bool apenasAtivas);
        List<FraseEntity> ObterLista(string query, bool apenasAtivas);
        void Salvar(FraseEntity entity);
        void Excluir(Guid id);
        void ExcluirTudo();
    }
}
