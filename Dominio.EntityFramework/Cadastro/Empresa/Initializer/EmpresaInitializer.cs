/*
 * Adds one placeholder company when the Empresa set is empty. Its Id is created with Guid.NewGuid
 * because the mapping turns off database generation, and the number and CEP are left as empty
 * strings. The entity is only staged, so the caller must save the context.
 */
using Dominio.Cadastro.Empresa.Entidades;
using Dominio.EntityFramework.Context;
using Dominio.EntityFramework.Context.Infraestrutura;
using System;
using System.Linq;

namespace Dominio.EntityFramework.Cadastro.Empresa.Initializer
{
    public class EmpresaInitializer : IInitializer
    {
        public void Run(AppDbContext context)
        {
            if (context.Empresa.Any())
                return;

            var empresa = new EmpresaEntity
            {
                Id = Guid.NewGuid(),
                Nome = "Minha empresa",
                Endereco = "Endereço da empresa",
                EnderecoNumero = "",
                Bairro = "Bairro situada",
                Cidade = "São Paulo",
                Estado = "SP",
                Cep = ""
            };

            context.Empresa.Add(empresa);
        }
    }
}
