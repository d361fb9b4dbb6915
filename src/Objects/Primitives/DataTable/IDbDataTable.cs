
/*
 * Describes a named table. Each column has a CellType and a name, and each row is an array of
 * IDbDataCell. Rows can be read and written whole with GetRowAt and SetRowAt, or one cell at a
 * time with GetCellAt and SetCellAt, all addressed by unsigned indexes.
 */
namespace Galmeria.CadInterop.Objects.Primitives.DataTable;

[PublicAPI]
public interface IDbDataTable : ICadDbObject, ICadDbObjectReadOnly, IGiDrawable
{
    /// <summary>
    /// Read-only counts; columns and rows are added and removed through the methods below.
    /// </summary>
    uint NumColumns { get; }

    uint NumRows { get; }

    uint NumRowsPhysicalSize { get; set; }

    uint NumRowsGrowSize { get; set; }

    uint NumColsPhysicalSize { get; set; }

    uint NumColsGrowSize { get; set; }

    [JetBrains.Annotations.NotNull]
    string TableName { get; set; }

    [JetBrains.Annotations.NotNull]
    IDbDataColumn GetColumnAt(uint index);

    void AppendColumn(CellType type, [JetBrains.Annotations.NotNull] string name);

    void InsertColumnAt(uint index, CellType type, [JetBrains.Annotations.NotNull] string name);

    void RemoveColumnAt(uint index);

    [JetBrains.Annotations.NotNull]
    IDbDataCell[] GetRowAt(uint index);

    /// <summary>
    /// The row-writing methods share an optional validate flag that defaults to true.
    /// </summary>
    void SetRowAt(uint index, [JetBrains.Annotations.NotNull] IDbDataCell[] row, bool validate = true);

    void AppendRow([JetBrains.Annotations.NotNull] IDbDataCell[] row, bool validate = true);

    void InsertRowAt(uint index, [JetBrains.Annotations.NotNull] IDbDataCell[] row, bool validate = true);

    void RemoveRowAt(uint index);

    [JetBrains.Annotations.NotNull]
    IDbDataCell GetCellAt(uint row, uint col);

    void SetCellAt(uint row, uint col, [JetBrains.Annotations.NotNull] IDbDataCell cell);
}
