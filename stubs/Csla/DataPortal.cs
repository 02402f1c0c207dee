// Stand-in for CSLA .NET's in-process data portal: it creates the business object and runs its
// operation method (marked [Fetch], [Update], [CreateChild], ...) whose parameters match the
// criteria, taking [Inject] parameters from the scope's services.
using System.Reflection;
using System.Runtime.ExceptionServices;
using Csla.Core;
using Csla.Server;
using Microsoft.Extensions.DependencyInjection;

namespace Csla;

public interface IDataPortal<T>
{
    Task<T> FetchAsync(params object[] criteria);
    Task<T> UpdateAsync(T obj);
}

public interface IChildDataPortal<T>
{
    T CreateChild(params object[] criteria);
    T FetchChild(params object[] criteria);
    void UpdateChild(T child, params object[] parameters);
}

public class DataPortal<T>(ApplicationContext context) : IDataPortal<T>
{
    public async Task<T> FetchAsync(params object[] criteria)
    {
        var obj = Operations.Create<T>(context);
        await Operations.RunAsync(obj, typeof(FetchAttribute), criteria, context);
        (obj as BusinessObject)?.MarkOld();
        return obj;
    }

    public async Task<T> UpdateAsync(T obj)
    {
        await Operations.RunAsync(obj, typeof(UpdateAttribute), [], context);
        return obj;
    }
}

public class ChildDataPortal<T>(ApplicationContext context) : IChildDataPortal<T>
{
    public T CreateChild(params object[] criteria)
    {
        var obj = Operations.Create<T>(context);
        Operations.RunAsync(obj, typeof(CreateChildAttribute), criteria, context).GetAwaiter().GetResult();
        return obj;
    }

    public T FetchChild(params object[] criteria)
    {
        var obj = Operations.Create<T>(context);
        Operations.RunAsync(obj, typeof(FetchChildAttribute), criteria, context).GetAwaiter().GetResult();
        (obj as BusinessObject)?.MarkOld();
        return obj;
    }

    /// <summary>Deletes, inserts or updates the child by its state; a clean child is left alone.</summary>
    public void UpdateChild(T child, params object[] parameters)
    {
        if (child is not IEditableObjectState state || (!state.IsDirty && !state.IsDeleted))
            return;
        var operation = state.IsDeleted ? typeof(DeleteSelfChildAttribute)
            : state.IsNew ? typeof(InsertChildAttribute) : typeof(UpdateChildAttribute);
        Operations.RunAsync(child, operation, parameters, context).GetAwaiter().GetResult();
        if (!state.IsDeleted)
            state.MarkOld();
    }
}

internal static class Operations
{
    public static T Create<T>(ApplicationContext context)
    {
        var obj = (T)Activator.CreateInstance(typeof(T), nonPublic: true)!;
        if (obj is IUseApplicationContext user)
            user.ApplicationContext = context;
        return obj;
    }

    public static async Task RunAsync(object target, Type operation, object[] criteria, ApplicationContext context)
    {
        var method = target.GetType()
            .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(m => m.IsDefined(operation) && Matches(m, criteria))
            ?? throw new InvalidOperationException(
                $"{target.GetType().Name} has no {operation.Name.Replace("Attribute", "")} operation for {criteria.Length} criteria.");
        var index = 0;
        var args = method.GetParameters()
            .Select(p => p.IsDefined(typeof(InjectAttribute)) ? context.Services.GetRequiredService(p.ParameterType) : criteria[index++])
            .ToArray();
        try
        {
            if (method.Invoke(target, args) is Task task)
                await task;
        }
        catch (TargetInvocationException ex)
        {
            ExceptionDispatchInfo.Capture(ex.InnerException!).Throw();
        }
    }

    private static bool Matches(MethodInfo method, object[] criteria)
    {
        var parameters = method.GetParameters().Where(p => !p.IsDefined(typeof(InjectAttribute))).ToArray();
        return parameters.Length == criteria.Length
            && parameters.Zip(criteria).All(pair => pair.Second is null
                ? !pair.First.ParameterType.IsValueType
                : pair.First.ParameterType.IsInstanceOfType(pair.Second));
    }
}
