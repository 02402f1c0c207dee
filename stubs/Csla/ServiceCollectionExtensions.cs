// Stand-in for CSLA .NET's registration: the application context, the in-process data portals,
// the view models and the authorization policy provider and handler.
using Csla.Blazor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.DependencyInjection;

namespace Csla.Configuration;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddCsla(this IServiceCollection services)
    {
        services.AddScoped<ApplicationContext>();
        services.AddScoped(typeof(IDataPortal<>), typeof(DataPortal<>));
        services.AddScoped(typeof(IChildDataPortal<>), typeof(ChildDataPortal<>));
        services.AddTransient(typeof(ViewModel<>));
        services.AddSingleton<IAuthorizationPolicyProvider, CslaPermissionsPolicyProvider>();
        services.AddSingleton<IAuthorizationHandler, CslaPermissionsHandler>();
        return services;
    }
}
