/*
 * Stack-only wrapper that forwards Create<T> to an internal IJigFactory. Being a ref struct, it
 * cannot be boxed or kept in class fields.
 */
using Nanosoft.Common.CodeConventions.Attributes;
using Guard;
using Galmeria.CadInterop.Objects;

namespace Galmeria.CadInterop.Jiging
{
    [PublicAPI]
    public readonly ref struct JigFactory
    {
        [NotNull]
        private readonly IJigFactory _jigFactory;
        
        internal JigFactory([NotNull] IJigFactory jigFactory)
        {
            Guard.ThrowIf.Argument.IsNull(jigFactory, nameof(jigFactory));
            _jigFactory = jigFactory;
        }

        [MustUseReturnValue]
        [NotNull]
        public IJig<T> Create<T>() where T : class, ICadDbEntity
        {
            return _jigFactory.Create<T>();
        }

        /// <summary>
        /// Releases nothing; it only gives internal code a Dispose to call.
        /// </summary>
        internal void Dispose()
        {
        }
    }
}
