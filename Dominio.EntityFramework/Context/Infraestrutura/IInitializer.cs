namespace Dominio.EntityFramework.Context.Infraestrutura
{
    /// <summary>
    /// Interface para poder adicionar dados iniciais para as entidades.
    /// </summary>
    public interface IInitializer
    {
        void Run(AppDbContext context);
    }
}
