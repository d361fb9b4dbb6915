using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// The file dependency manager of a host database: the external files the drawing refers to.
/// </summary>
[PublicAPI]
public interface IFileDependencyManager
{
}
