/*
 * Resolves a service from a scope opened by AppContainerFactory.New(), as container.Resolve<T>().
 */
namespace Cyriren.Helpers
{
    using SimpleInjector;

    public static class ContainerHelper
    {
        public static T Resolve<T>(this Scope container) where T : class
        {
            return container.GetInstance<T>();
        }
    }
}
