/*
 * Registers custom entity and object types given as runtime Type values. It closes the generic Add
 * methods of ICadDbObjectInheritorRegister over that type and invokes them by reflection. The two
 * method definitions are looked up once per process and shared by all instances.
 */
using System;
using System.Reflection;
using Nanosoft.Common.CodeConventions.Attributes;
using Guard;

namespace Galmeria.CadInterop.Objects.CustomObjects
{
    [PublicAPI]
    public readonly ref struct CadDbObjectInheritorRegister
    {
        /// <summary>
        /// Generic method definition found by name; RegisterInheritorByType closes it over each
        /// registered type.
        /// </summary>
        private static readonly MethodInfo _addEntityInheritorMethod =
            typeof(ICadDbObjectInheritorRegister).GetMethod(nameof(ICadDbObjectInheritorRegister.AddCadDbEntityInheritor))!;

        private static readonly MethodInfo _addObjectInheritorMethod =
            typeof(ICadDbObjectInheritorRegister).GetMethod(nameof(ICadDbObjectInheritorRegister.AddCadDbObjectInheritor))!;

        [NotNull]
        private readonly ICadDbObjectInheritorRegister _cadDbObjectInheritorRegister;

        internal CadDbObjectInheritorRegister(
            [NotNull] ICadDbObjectInheritorRegister cadDbObjectInheritorRegister)
        {
            Guard.ThrowIf.Argument.IsNull(cadDbObjectInheritorRegister, nameof(cadDbObjectInheritorRegister));

            _cadDbObjectInheritorRegister = cadDbObjectInheritorRegister;
        }

        [NotNull]
        public CadObjectDescriptor AddCadDbEntityInheritor([NotNull] Type cadDbEntityType)
        {
            return RegisterInheritorByType(cadDbEntityType, _addEntityInheritorMethod);
        }
        
        [NotNull]
        public CadObjectDescriptor AddCadDbObjectInheritor([NotNull] Type cadDbObjectType)
        {
            return RegisterInheritorByType(cadDbObjectType, _addObjectInheritorMethod);
        }
        
        [NotNull]
        private CadObjectDescriptor RegisterInheritorByType([NotNull] Type type, [NotNull] MethodInfo method)
        {
            // A null type or method throws here, before any reflection call.
            Guard.ThrowIf.Variable.IsNull(type, nameof(type));
            Guard.ThrowIf.Variable.IsNull(method, nameof(method));

            // MakeGenericMethod throws ArgumentException if the type breaks the method's generic
            // constraints. Invoke passes no arguments and wraps exceptions from the register in
            // TargetInvocationException. A null result becomes an ArgumentNullException naming the
            // type.
            return (CadObjectDescriptor?)method
                .MakeGenericMethod(type)
                .Invoke(_cadDbObjectInheritorRegister, null) ??
                throw new ArgumentNullException($"{type.FullName} registration returns null");
        }

        /// <summary>
        /// Releases nothing; it only gives internal code a Dispose to call.
        /// </summary>
        internal void Dispose() { }
    }
}
