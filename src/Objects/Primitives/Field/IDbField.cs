/*
 * Describes a field object that can be attached to an owner's named property with SetInObject,
 * posted to a database, given a field code, evaluated, and read back as a value string. State and
 * EvaluationStatus report its progress, and EvaluationOption chooses when evaluation runs
 * automatically.
 */
using Galmeria.CadInterop.Objects.Primitives.Field;

namespace Galmeria.CadInterop.Objects.Primitives.Field;

[PublicAPI]
public interface IDbField : ICadDbObject, ICadDbObjectReadOnly, IGiDrawable
{
    void SetInObject(
        ObjectId owner,
        [JetBrains.Annotations.NotNull] string propertyName
    );

    void PostInDatabase([JetBrains.Annotations.NotNull] CadDatabaseCookie pDb);

    FieldState State { get; }

    EvalStatus EvaluationStatus { get; }

    EvalOption EvaluationOption { get; set; }

    FilingOption FilingOption { get; set; }

    [JetBrains.Annotations.NotNull]
    string EvaluatorId { get; set; }

    bool IsTextField { get; }

    void ConvertToTextField();

    [JetBrains.Annotations.NotNull]
    string GetFieldCode(FieldCodeFlag nFlag);

    /// <summary>
    /// flags default to FieldCode and childFields to null, so a plain code string can be set
    /// without child fields.
    /// </summary>
    void SetFieldCode(
        [JetBrains.Annotations.NotNull] string fieldCode,
        FieldCodeFlag flags = FieldCodeFlag.FieldCode,
        [CanBeNull] IDbField[] childFields = null
    );

    int ChildCount { get; }

    [JetBrains.Annotations.NotNull]
    string Format { get; set; }

    /// <summary>
    /// Evaluation runs against the given database and reports a count through fieldsNumber.
    /// </summary>
    void Evaluate(
        int context,
        [JetBrains.Annotations.NotNull] CadDatabaseCookie database,
        out int fieldsNumber
    );

    [JetBrains.Annotations.NotNull]
    string GetValue();

    bool HasHyperlink { get; }

    /// <summary>
    /// Hyperlink parts come back as out strings plus an int flag; SetHyperlink's subLocation may be
    /// null.
    /// </summary>
    void GetHyperlink(
        [JetBrains.Annotations.NotNull] out string name,
        [JetBrains.Annotations.NotNull] out string description,
        [JetBrains.Annotations.NotNull] out string subLocation,
        [JetBrains.Annotations.NotNull] out string displayString,
        out int flag
    );

    void SetHyperlink(
        [JetBrains.Annotations.NotNull] string name,
        [JetBrains.Annotations.NotNull] string description,
        [CanBeNull] string subLocation = null
    );

    void RemoveHyperlink();
}
