using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.ModelDocViewStyle;

/// <summary>
/// A model documentation view style of the host database: the common base of detail and section view styles.
/// </summary>
[PublicAPI]
public interface IDbModelDocViewStyle : ICadDbObject
{
}
