/*
 * Holds a method, an optional object to call it on, and a list of properties that are read from a
 * CAD environment to build that method's arguments.
 */
using System.Linq;
using System.Reflection;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Context
{
    internal sealed class ActionInfo
    {
        [ItemNotNull, NotNull]
        private readonly PropertyInfo[] _environmentPropertyInfos;

        internal ActionInfo(
            [ItemNotNull, NotNull] PropertyInfo[] environmentPropertyInfos,
            [NotNull] MethodInfo methodInfo,
            [CanBeNull] object target)
        {
            ThrowIf.Argument.IsNull(environmentPropertyInfos, nameof(environmentPropertyInfos));
            ThrowIf.Argument.IsNull(methodInfo, nameof(methodInfo));

            // The array is kept as given, so its order becomes the argument order.
            _environmentPropertyInfos = environmentPropertyInfos;

            MethodInfo = methodInfo;
            Target = target;
        }

        [NotNull]
        internal MethodInfo MethodInfo { get; }

        [CanBeNull]
        internal object Target { get; }

        [ItemNotNull, NotNull]
        internal object[] Arguments([NotNull] ICadEnvironment environment)
        {
            ThrowIf.Argument.IsNull(environment, nameof(environment));

            // Values are read by reflection on each call, so they reflect the environment at that
            // moment; no properties gives an empty array.
            return _environmentPropertyInfos.Select(p => p.GetValue(environment)).ToArray();
        }
    }
}
