/*
 * Domain-service contract for phrases: save one, save a list, or delete every phrase.
 */
using System.Collections.Generic;
using Dominio.Cadastro.Frase.Entidades;

namespace Dominio.Cadastro.Frase.Servicos
{
    public interface IServicoFrase
    {
        void Salvar(FraseEntity entity);
        void Salvar(List<FraseEntity> frases);
        void ExcluirTudo();
    }
}
