/*
 * The program's container. It is built once, at the first use: every class of Dominio and
 * Dominio.EntityFramework that implements a repository, service, RPC or print-factory interface of Dominio is
 * registered for it, the FluentValidation validators for IValidator<T>, and one AppDbContext per scope serving
 * both as itself and as IUnitOfWork. The settings MockBalanca and MockImpressora choose the virtual scale and
 * printer; they are read when the container is built, so a change applies at the next start.
 * New() opens a scope (disposed by the caller's using block, which disposes its AppDbContext).
 */
namespace Cyriren.DependencyInjection
{
    using System;
    using System.Configuration;
    using System.Linq;
    using Dominio.Cadastro.Balanca.Afericao.Mock;
    using Dominio.Cadastro.Balanca.Afericao.Servicos;
    using Dominio.Cadastro.Impressora.Configuracao.Factory;
    using Dominio.Cadastro.Impressora.Configuracao.Mock;
    using Dominio.EntityFramework.Context;
    using FluentValidation;
    using Legacy.UnitOfWork;
    using SimpleInjector;

    public static class AppContainerFactory
    {
        private static readonly Lazy<Container> Container = new Lazy<Container>(Criar);

        public static Scope New()
        {
            return new Scope(Container.Value);
        }

        /// <summary>
        /// Resolves outside any caller's scope (the validators of the view models' field initializers).
        /// </summary>
        public static T Resolve<T>() where T : class
        {
            using (var scope = New())
                return scope.GetInstance<T>();
        }

        private static Container Criar()
        {
            var container = new Container();
            container.Options.DefaultScopedLifestyle = ScopedLifestyle.Flowing;
            container.Options.EnableAutoVerification = false;

            var contexto = Lifestyle.Scoped.CreateRegistration(() => new AppDbContext(), container);
            container.AddRegistration<AppDbContext>(contexto);
            container.AddRegistration<IUnitOfWork>(contexto);

            var dominio = typeof(IPrintServiceFactory).Assembly;
            var assemblies = new[] { dominio, typeof(AppDbContext).Assembly };

            var ignorados = new[]
            {
                Ligado("MockBalanca") ? typeof(ServicoAfericao) : typeof(ServicoAfericaoMock),
                Ligado("MockImpressora") ? typeof(PrintServiceFactory) : typeof(PrintServiceFactoryMock)
            };

            foreach (var tipo in assemblies.SelectMany(s => s.GetExportedTypes())
                         .Where(w => w.IsClass && !w.IsAbstract && !w.IsGenericTypeDefinition && !ignorados.Contains(w)))
            {
                foreach (var servico in tipo.GetInterfaces().Where(w => w.Assembly == dominio && !w.IsGenericType && Registravel(w)))
                    container.Register(servico, tipo, Lifestyle.Transient);
            }

            // IValidator<T> is resolved by the validator written for T, or for a type T derives from or implements
            // (IValidator<in T>: PermissaoAcessoEntityValidator validates IPermissaoAcesso, both entity and model).
            var validadores = assemblies.SelectMany(s => s.GetExportedTypes())
                .Where(w => w.IsClass && !w.IsAbstract && !w.IsGenericTypeDefinition && typeof(IValidator).IsAssignableFrom(w))
                .ToList();

            container.ResolveUnregisteredType += (sender, e) =>
            {
                var servico = e.UnregisteredServiceType;
                if (!servico.IsGenericType || servico.GetGenericTypeDefinition() != typeof(IValidator<>))
                    return;

                var validador = validadores.Where(servico.IsAssignableFrom)
                    .OrderByDescending(o => o.GetInterfaces().Contains(servico))
                    .FirstOrDefault();

                if (validador != null)
                    e.Register(Lifestyle.Transient.CreateRegistration(validador, container));
            };

            return container;
        }

        private static bool Registravel(Type servico)
        {
            return servico.Name.StartsWith("IRepositorio") || servico.Name.StartsWith("IServico") ||
                   servico.Name.StartsWith("IRpc") || servico == typeof(IPrintServiceFactory);
        }

        private static bool Ligado(string chave)
        {
            return string.Equals(ConfigurationManager.AppSettings[chave], "true", StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
