/*
 * Declares callbacks a reactor receives when a drawing's initial open completes and around a deep
 * clone, each given the CAD environment plus the database or id mapping involved.
 */
namespace Galmeria.CadInterop.Reactors.ApplicationReactors
{
   using Galmeria.CadInterop.Objects.Primitives;

   using JetBrains.Annotations;

   [PublicAPI]
   public interface IRxEventReactor : IApplicationReactor
   {
      void InitialDwgFileOpenComplete( [NotNull] ICadEnvironment cadEnvironment, [NotNull] ICadDatabase database );
      void BeginDeepClone( [NotNull] ICadEnvironment cadEnvironment, [NotNull] ICadDatabase databaseTo, [NotNull] IDbIdMapping idMapping );
      /// <summary>
      /// Unlike BeginDeepClone, the abort and end callbacks get no destination database, only the
      /// id mapping.
      /// </summary>
      void AbortDeepClone( [NotNull] ICadEnvironment cadEnvironment, [NotNull] IDbIdMapping idMapping );
      void EndDeepClone( [NotNull] ICadEnvironment cadEnvironment, [NotNull] IDbIdMapping idMapping );
   }
}
