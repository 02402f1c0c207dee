// Stand-in for CSLA .NET's Csla.Blazor.ViewModel: holds the page's business object, loads and
// saves it through the data portal, and keeps a failure's message.
using System.Linq.Expressions;

namespace Csla.Blazor;

public class ViewModel<T>(IDataPortal<T> portal)
{
    public T Model { get; set; }
    public string ViewModelErrorText { get; private set; }

    /// <summary>Loads the model; a failure's message is kept, and so is an earlier save's.</summary>
    public async Task<T> RefreshAsync(Func<Task<T>> factory)
    {
        try
        {
            Model = await factory();
        }
        catch (Exception ex)
        {
            ViewModelErrorText = ex.Message;
        }
        return Model;
    }

    public async Task SaveAsync()
    {
        try
        {
            ViewModelErrorText = null;
            Model = await portal.UpdateAsync(Model);
        }
        catch (Exception ex)
        {
            ViewModelErrorText = ex.Message;
        }
    }

    public IPropertyInfo GetPropertyInfo<P>(Expression<Func<P>> property) => new PropertyInfo((MemberExpression)property.Body);
}

/// <summary>One property of one object, read and written by an input component.</summary>
public interface IPropertyInfo
{
    object Value { get; set; }
}

public class PropertyInfo(MemberExpression member) : IPropertyInfo
{
    private readonly object _target = Expression.Lambda(member.Expression!).Compile().DynamicInvoke();
    private readonly System.Reflection.PropertyInfo _property = (System.Reflection.PropertyInfo)member.Member;

    public object Value
    {
        get => _property.GetValue(_target);
        set => _property.SetValue(_target, value);
    }
}
