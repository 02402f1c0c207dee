// Stand-in for Blazored.SessionStorage: writes items as JSON into the browser's sessionStorage
// through IJSRuntime.
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;

namespace Blazored.SessionStorage;

/// <summary>
/// The library's interface also reads, removes and clears items; this stub offers only
/// SetItemAsync.
/// </summary>
public interface ISessionStorageService
{
    ValueTask SetItemAsync<T>(string key, T data);
}

public class SessionStorageService(IJSRuntime jsRuntime) : ISessionStorageService
{
    public ValueTask SetItemAsync<T>(string key, T data) =>
        jsRuntime.InvokeVoidAsync("sessionStorage.setItem", key, JsonSerializer.Serialize(data));
}

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddBlazoredSessionStorage(this IServiceCollection services) =>
        services.AddScoped<ISessionStorageService, SessionStorageService>();
}
