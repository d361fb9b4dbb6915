/*
 * Maps each CLR type to exactly one CadObjectDescriptor. Add rejects a second registration for the
 * same type, Get fails for an unregistered type, and GetAll returns a snapshot. Every method
 * throws once the keeper is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Guard;
using Nanosoft.Scaffolding;

namespace Galmeria.CadInterop
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal sealed class CadObjectDescriptorKeeper : Disposable
    {
        [NotNull]
        private readonly Dictionary<Type, CadObjectDescriptor> _descriptors = new();

        internal void Add([NotNull] Type type, [NotNull] CadObjectDescriptor descriptor)
        {
            Guard.ThrowIf.Argument.IsNull(descriptor, nameof(descriptor));
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            ThrowIfDisposed();

            // The explicit check makes a duplicate fail with a message naming the type, instead of
            // the dictionary's own ArgumentException.
            if(_descriptors.ContainsKey(type))
                throw new Exception($"Type {type} already have a descriptor!");

            _descriptors.Add(type, descriptor);
        }

        [NotNull]
        internal CadObjectDescriptor Get([NotNull] Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            ThrowIfDisposed();

            if(_descriptors.TryGetValue(type, out var descriptor) is false)
                throw new Exception($"Type {type} don't have a descriptor!");

            return descriptor;
        }

        [NotNull, ItemNotNull]
        internal IReadOnlyList<CadObjectDescriptor> GetAll()
        {
            ThrowIfDisposed();
            // ToList copies the values, so later Add calls do not change a list already returned.
            // The order follows dictionary enumeration and is not guaranteed.
            return _descriptors.Values.ToList();
        }
    }
}
