/*
 * Kinds of value a data-table column can hold, passed to AppendColumn and InsertColumnAt.
 */
namespace Galmeria.CadInterop.Objects.Primitives.DataTable;

[PublicAPI]
public enum CellType
{
    Unknown = 0,
    Integer = 1,
    Double = 2,
    CharPtr = 3,
    Point = 4,
    ObjectId = 5,
    HardOwnerId = 6,
    SoftOwnerId = 7,
    HardPtrId = 8,
    SoftPtrId = 9,
    Bool = 10,
    Vector = 11
}
