/*
 * Resolves operation names from scripts to concrete types found by reflection in a fixed set of
 * assemblies, and constructs them from string arguments. A lookup filters every type in the search
 * assemblies by four independent tests: name, base type, public visibility, and a public
 * constructor taking the given number of string arguments. It then takes a type that passes all
 * four. When none qualifies, it builds a detailed report that explains each failed test, so script
 * authors can see why a name was rejected. The same filtering, without the name and argument-count
 * tests, lists every available type for the runtime environment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Zalbetra.ServiceMonitor.Framework;

namespace Zalbetra.ServiceMonitor.Model.Runtime
{

    /// <summary>
    /// One instance serves both factory interfaces, so the request and handler sides of a script
    /// resolve against the same assemblies.
    /// </summary>
    public class ReflectionOperationFactory : IPreparedRequestFactory, IResponseHandlerFactory
    {
        /// <summary>
        /// Copied into a list at construction, so later changes to the caller's sequence do not
        /// affect lookups.
        /// </summary>
        private readonly List<Assembly> searchAssemblies;

        public ReflectionOperationFactory(IEnumerable<Assembly> searchAssemblies)
        {
            this.searchAssemblies = searchAssemblies.ToList();
        }

        /// <summary>
        /// Explicit interface implementations keep each Build signature apart. Each casts to the
        /// requested base type, which the type filter in GetOperationType already guarantees.
        /// </summary>
        PreparedRequest IPreparedRequestFactory.Build(string name, IList<string> arguments)
        {
            var type = GetOperationType(name, arguments, typeof(PreparedRequest));

            return (PreparedRequest) CreateInstance(type, arguments);
        }

        ResponseHandler IResponseHandlerFactory.Build(string name, IList<string> arguments)
        {
            var type = GetOperationType(name, arguments, typeof(ResponseHandler));

            return (ResponseHandler) CreateInstance(type, arguments);
        }

        /// <summary>
        /// Builds any other type that scripts name, such as a directive, in the same way.
        /// </summary>
        internal object Build(string name, IList<string> arguments, Type baseType)
        {
            return CreateInstance(GetOperationType(name, arguments, baseType), arguments);
        }

        public RuntimeEnvironment GetRuntimeEnvironment()
        {
            return new RuntimeEnvironment(
                GetOperationTypes(typeof(PreparedRequest)),
                GetOperationTypes(typeof(ResponseHandler))
                );
        }

        /// <summary>
        /// Rescans every type of every search assembly on each call. Nothing is cached.
        /// </summary>
        private IList<Type> GetOperationTypes(Type baseType)
        {
            // Gather information about available operation types
            var allTypes = searchAssemblies
                .SelectMany(i => i.GetTypes())
                .ToList();

            var baseTypeMatches = new HashSet<Type>(allTypes.Where(i => i.DerivesFrom(baseType)));
            var publicMatches = new HashSet<Type>(allTypes.Where(i => i.IsVisible));
            var constructorStringMatches = new HashSet<Type>(allTypes.Where(i => i.HasPublicFullyStringParameterisedConstructor()));

            // A type qualifies only if it appears in all three sets.
            return baseTypeMatches
                .Intersect(publicMatches)
                .Intersect(constructorStringMatches)
                .ToList();
        }

        /// <summary>
        /// The argument count is part of the match. For example, a name used with two arguments
        /// needs a type whose constructor check passes for a count of two, so the same name can
        /// fail with three.
        /// </summary>
        private Type GetOperationType(string name, IEnumerable<string> arguments, Type baseType)
        {
            if (!searchAssemblies.Any())
            {
                throw new InvalidOperationException(string.Format("Cannot find a {0} implementation for '{1}'. There are no operation definition assemblies available",
                    baseType.Name, name));
            }

            // Gather information about available operation types
            var allTypes = searchAssemblies
                .SelectMany(i => i.GetTypes())
                .ToList();

            // Script names go through ToPascalCase before they are compared with the exact,
            // case-sensitive .NET type name.
            var nameMatches = new HashSet<Type>(allTypes.Where(i => i.Name == name.ToPascalCase()));
            var baseTypeMatches = new HashSet<Type>(allTypes.Where(i => i.DerivesFrom(baseType)));
            var publicMatches = new HashSet<Type>(allTypes.Where(i => i.IsVisible));
            var constructorStringMatches = new HashSet<Type>(allTypes.Where(i => i.HasPublicFullyStringParameterisedConstructor(arguments.Count())));

            var matches = nameMatches
                .Intersect(baseTypeMatches)
                .Intersect(publicMatches)
                .Intersect(constructorStringMatches);

            // If several types pass every test, the first one enumerated from the intersection is
            // used.
            var type = matches.FirstOrDefault();

            if (type == null)
            {
                var sb = new StringBuilder();
                sb.AppendFormat("Cannot find a {0} implementation for '{1}' within these search assemblies:\r\n", baseType.Name, name);
                sb.Append(searchAssemblies.Select(i => i.FullName).ToBulletedList());
                sb.Append("\r\n\r\n");
                sb.AppendFormat("The .NET implementation must be named '{0}', ", name.ToPascalCase());
                sb.AppendFormat("derive from {0}, ", baseType.Name); 
                sb.Append("have public visibility and a public constructor containing all string parameters.\r\n\r\n");

                // Only types whose name matches are analysed, because the report is meant to
                // explain near misses.
                if (nameMatches.Any())
                {
                    sb.Append("The following type(s) have the right name but are not quite right:\r\n");
                    sb.Append(nameMatches.Select(i => GetCriteriaAnalysis(i, name, arguments.ToList(), baseType)).Join("\r\n"));
                }

                throw new InvalidOperationException(sb.ToString());
            }

            return type;
        }

        /// <summary>
        /// Reports each of the four tests separately, so it also shows which tests pass for a type
        /// that fails only one of them.
        /// </summary>
        internal static string GetCriteriaAnalysis(Type type, string name, IList<string> arguments, Type baseType)
        {
            var sb = new StringBuilder();
            sb.AppendFormat("  {0}:\r\n", type.FullName);
            sb.AppendFormat("    Has correct name? {0}\r\n", (type.Name == name.ToPascalCase()).ToBallotBox());
            sb.AppendFormat("    Derives from {0}? {1}\r\n", baseType, type.DerivesFrom(baseType).ToBallotBox());
            sb.AppendFormat("    Publicly visibile? {0}\r\n", type.IsVisible.ToBallotBox());
            sb.AppendFormat("    Public constructor with {0} string parameter(s)? {1}\r\n", arguments.Count(), type.HasPublicFullyStringParameterisedConstructor(arguments.Count()).ToBallotBox());
            return sb.ToString();
        }

        /// <summary>
        /// The strings are passed as object arguments, so Activator selects a constructor by their
        /// number and string type.
        /// </summary>
        private static object CreateInstance(Type type, IEnumerable<string> arguments)
        {
            try
            {
                return Activator.CreateInstance(type, arguments.Select(i => (object) i).ToArray());
            }
            catch (TargetInvocationException e)
            {
                // Activator wraps constructor exceptions in TargetInvocationException. Rethrowing
                // the inner exception surfaces the constructor's own error and message to callers
                // such as the script compiler.
                throw e.InnerException;
            }
        }
    }
}
