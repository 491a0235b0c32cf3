/*
 * Storage contract for weighings: list those between two instants, save one, and delete one or
 * several by Id.
 */
using System;
using System.Collections.Generic;
using Dominio.Operacional.Pesagem.Entidades;

namespace Dominio.Operacional.Pesagem.Repositorios
{
    public interface IRepositorioPesagem
    {
        List<PesagemEntity> ObterPesagens(DateTime inicio, DateTime fim);

        void Salvar(PesagemEntity entity);

        void Excluir(Guid id);

        void Excluir(List<Guid> ids);
    }
}
