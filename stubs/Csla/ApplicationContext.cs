// Stand-in for CSLA .NET's Csla.ApplicationContext: the per-circuit context dictionaries, the
// signed-in user and the scope's services.
using System.Collections.Concurrent;
using System.Security.Claims;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;

namespace Csla;

public class ContextDictionary
{
    private readonly ConcurrentDictionary<object, object> _items = new();

    public bool Contains(object key) => _items.ContainsKey(key);

    public void Add(object key, object value)
    {
        if (!_items.TryAdd(key, value))
            throw new ArgumentException($"An item with the key '{key}' has already been added.");
    }

    public object GetValueOrNull(object key) => _items.TryGetValue(key, out var value) ? value : null;
}

public class ApplicationContext(IServiceProvider services)
{
    public ContextDictionary ClientContext { get; } = new();
    public ContextDictionary LocalContext { get; } = new();

    /// <summary>The user of this circuit, as its authentication state provider knows it.</summary>
    public ClaimsPrincipal User =>
        services.GetRequiredService<AuthenticationStateProvider>().GetAuthenticationStateAsync().GetAwaiter().GetResult().User;

    public T GetRequiredService<T>() where T : notnull => services.GetRequiredService<T>();

    internal IServiceProvider Services => services;
}
