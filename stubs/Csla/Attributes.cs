// Stand-in for CSLA .NET's operation attributes, which mark the data portal's methods on a
// business object.
namespace Csla
{
    [AttributeUsage(AttributeTargets.Method)] public class FetchAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class UpdateAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class CreateChildAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class FetchChildAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class InsertChildAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class UpdateChildAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class DeleteSelfChildAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class ObjectAuthorizationRulesAttribute : Attribute { }
}

namespace Csla.Server
{
    /// <summary>Marks an operation parameter that the data portal takes from the scope's services.</summary>
    [AttributeUsage(AttributeTargets.Parameter)] public class InjectAttribute : Attribute { }
}
