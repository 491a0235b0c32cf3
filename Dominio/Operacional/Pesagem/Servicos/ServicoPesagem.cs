/*
 * Checks a weighing record with the injected validator and saves it only when every rule passes.
 */
using Dominio.Operacional.Pesagem.Entidades;
using Dominio.Operacional.Pesagem.Repositorios;
using FluentValidation;

namespace Dominio.Operacional.Pesagem.Servicos
{
    public class ServicoPesagem : IServicoPesagem
    {
        private readonly IRepositorioPesagem _repositorioPesagem;
        private readonly IValidator<PesagemEntity> _validator;

        public ServicoPesagem(IValidator<PesagemEntity> validator,
                              IRepositorioPesagem repositorioPesagem)
        {
            _validator = validator;
            _repositorioPesagem = repositorioPesagem;
        }

        public void Salvar(PesagemEntity entity)
        {
            // ValidateAndThrow raises a FluentValidation ValidationException on the first failed
            // validation. The repository is therefore never reached with an invalid record.
            _validator.ValidateAndThrow(entity);
            _repositorioPesagem.Salvar(entity);
        }
    }
}
