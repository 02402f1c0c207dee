// Stand-in for CSLA .NET's object authorization: rules per business object type and action,
// evaluated against the user through ASP.NET Core authorization (policy provider and handler).
using System.Reflection;
using System.Security.Claims;
using Csla.Rules;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Options;

namespace Csla.Rules
{
    /// <summary>
    /// CSLA also defines GetObject, DeleteObject and property and method actions; this stub knows
    /// only these two.
    /// </summary>
    public enum AuthorizationActions { CreateObject, EditObject }

    public interface IAuthorizationRule
    {
        AuthorizationActions Action { get; }
        bool HasPermission(ClaimsPrincipal user);
    }

    public static class BusinessRules
    {
        private static readonly List<(Type ObjectType, IAuthorizationRule Rule)> Rules = new();
        private static readonly HashSet<Type> Loaded = new();

        public static void AddRule(Type objectType, IAuthorizationRule rule)
        {
            lock (Rules)
                Rules.Add((objectType, rule));
        }

        /// <summary>True when every rule of the type for the action allows the user; a type without rules allows all.</summary>
        public static bool HasPermission(AuthorizationActions action, Type objectType, ClaimsPrincipal user)
        {
            lock (Rules)
            {
                if (Loaded.Add(objectType))
                    foreach (var method in objectType.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                                 .Where(m => m.IsDefined(typeof(ObjectAuthorizationRulesAttribute))))
                        method.Invoke(null, null);
                return Rules.Where(r => r.ObjectType == objectType && r.Rule.Action == action)
                    .All(r => r.Rule.HasPermission(user));
            }
        }
    }
}

namespace Csla.Rules.CommonRules
{
    public class IsInRole(AuthorizationActions action, params string[] roles) : IAuthorizationRule
    {
        public AuthorizationActions Action { get; } = action;
        public bool HasPermission(ClaimsPrincipal user) => roles.Any(user.IsInRole);
    }
}

namespace Csla.Blazor
{
    public class HasPermissionAttribute : AuthorizeAttribute
    {
        public HasPermissionAttribute(AuthorizationActions action, Type objectType) =>
            Policy = CslaPolicy.GetPolicy(action, objectType);
    }

    public static class CslaPolicy
    {
        private const string Prefix = "CslaPermission|";

        public static string GetPolicy(AuthorizationActions action, Type objectType) =>
            $"{Prefix}{action}|{objectType.AssemblyQualifiedName}";

        internal static CslaPermissionRequirement GetRequirement(string policyName)
        {
            if (!policyName.StartsWith(Prefix))
                return null;
            var parts = policyName.Substring(Prefix.Length).Split('|', 2);
            return new CslaPermissionRequirement(Enum.Parse<AuthorizationActions>(parts[0]), Type.GetType(parts[1], true));
        }
    }

    public class CslaPermissionRequirement(AuthorizationActions action, Type objectType) : IAuthorizationRequirement
    {
        public AuthorizationActions Action { get; } = action;
        public Type ObjectType { get; } = objectType;
    }

    public class CslaPermissionsPolicyProvider(IOptions<AuthorizationOptions> options) : DefaultAuthorizationPolicyProvider(options)
    {
        public override Task<AuthorizationPolicy> GetPolicyAsync(string policyName)
        {
            var requirement = CslaPolicy.GetRequirement(policyName);
            return requirement is null
                ? base.GetPolicyAsync(policyName)
                : Task.FromResult(new AuthorizationPolicyBuilder().AddRequirements(requirement).Build());
        }
    }

    public class CslaPermissionsHandler : AuthorizationHandler<CslaPermissionRequirement>
    {
        protected override Task HandleRequirementAsync(AuthorizationHandlerContext context, CslaPermissionRequirement requirement)
        {
            if (BusinessRules.HasPermission(requirement.Action, requirement.ObjectType, context.User))
                context.Succeed(requirement);
            return Task.CompletedTask;
        }
    }
}
