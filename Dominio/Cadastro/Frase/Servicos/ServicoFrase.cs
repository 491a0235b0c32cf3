/*
 * Validates phrases with the injected FluentValidation validator before handing them to the
 * repository, and forwards bulk deletion unchanged.
 */
using System.Collections.Generic;
using Dominio.Cadastro.Frase.Entidades;
using Dominio.Cadastro.Frase.Repositorios;
using FluentValidation;

namespace Dominio.Cadastro.Frase.Servicos
{
    public class ServicoFrase : IServicoFrase
    {
        private readonly IRepositorioFrase _repositorioFrase;
        private readonly IValidator<FraseEntity> _validator;
        public ServicoFrase(IValidator<FraseEntity> validator, IRepositorioFrase repositorioFrase)
        {
            _validator = validator;
            _repositorioFrase = repositorioFrase;
        }

        public void Salvar(FraseEntity entity)
        {
            // ValidateAndThrow raises ValidationException when any rule fails, so the repository
            // is never called for an invalid entity.
            _validator.ValidateAndThrow(entity);
            _repositorioFrase.Salvar(entity);
        }

        public void Salvar(List<FraseEntity> frases)
        {
            // Items are processed in order, and a failure stops the loop after the earlier items
            // have already been passed to Salvar.
            foreach (var frase in frases)
            {
                Salvar(frase);
            }
        }

        public void ExcluirTudo()
        {
            _repositorioFrase.ExcluirTudo();
        }
    }
}
