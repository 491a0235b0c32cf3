/*
 * Saves a company in a fixed order: it first runs the injected FluentValidation validator and only
 * then hands the entity to the repository. ValidateAndThrow raises ValidationException when any
 * rule fails, so an invalid entity never reaches IRepositorioEmpresa.Salvar.
 */
using Dominio.Cadastro.Empresa.Entidades;
using Dominio.Cadastro.Empresa.Repositorios;
using FluentValidation;

namespace Dominio.Cadastro.Empresa.Servicos
{
    public class ServicoEmpresa : IServicoEmpresa
    {
        private readonly IRepositorioEmpresa _repositorioEmpresa;
        private readonly IValidator<EmpresaEntity> _validator;

        public ServicoEmpresa(IValidator<EmpresaEntity> validator, IRepositorioEmpresa repositorioEmpresa)
        {
            _validator = validator;
            _repositorioEmpresa = repositorioEmpresa;
        }

        public void Salvar(EmpresaEntity entity)
        {
            _validator.ValidateAndThrow(entity);
            _repositorioEmpresa.Salvar(entity);
        }
    }
}
