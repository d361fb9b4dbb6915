using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A filer of the host: reads and writes the fields of a database object. A custom object reads
/// its fields back in the order it wrote them.
/// </summary>
[PublicAPI]
public interface IDbFiler
{
    void WriteDouble(double value);

    void WriteString([NotNull] string value);

    double ReadDouble();

    [NotNull]
    string ReadString();
}
