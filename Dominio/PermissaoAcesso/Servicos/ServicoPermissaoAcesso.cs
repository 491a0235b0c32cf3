/*
 * Validates an access-permission entity and then hands it to the repository. The validator runs
 * first, so a ValidationException stops the save.
 */
using Dominio.PermissaoAcesso.Entidades;
using Dominio.PermissaoAcesso.Repositorios;
using FluentValidation;

namespace Dominio.PermissaoAcesso.Servicos
{
    public class ServicoPermissaoAcesso : IServicoPermissaoAcesso
    {
        private readonly IRepositorioPermissaoAcesso _repositorioPermissaoAcesso;
        private readonly IValidator<PermissaoAcessoEntity> _validator;

        public ServicoPermissaoAcesso(IRepositorioPermissaoAcesso repositorioPermissaoAcesso,
                                      IValidator<PermissaoAcessoEntity> validator)
        {
            _repositorioPermissaoAcesso = repositorioPermissaoAcesso;
            _validator = validator;
        }

        public void Salvar(PermissaoAcessoEntity entity)
        {
            // FluentValidation's IValidator<in T> is contravariant. An
            // AbstractValidator<IPermissaoAcesso> can therefore fill this PermissaoAcessoEntity
            // slot.
            _validator.ValidateAndThrow(entity);
            _repositorioPermissaoAcesso.Salvar(entity);
        }
    }
}
