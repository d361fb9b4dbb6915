using System.Collections.Generic;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives.Entries;
using Galmeria.CadInterop.Objects.Primitives.Hatch;
using Galmeria.CadInterop.Objects.Primitives.MText;
using Galmeria.CadInterop.Objects.Primitives.Dimensions;
using Galmeria.CadInterop.Objects.Primitives.PlotSettings;
using JetBrains.Annotations;
using Guard;

namespace Galmeria.CadInterop.Objects.Primitives
{
    /// <summary>
    /// Методы расширения для записей базы данных, создающие примитивы
    /// через фабрику примитивов, связанную с записью
    /// </summary>
    [PublicAPI]
    public static class CadPrimitivesFactory
    {
        /// <summary>
        /// Создаёт объект специального типа в AutoCAD
        /// </summary>
        /// <typeparam name="T">Тип объекта</typeparam>
        /// <param name="entry">Запись (таблица) в которой нужно слелать примитив</param>
        /// <returns><paramref name="entry"/></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<T> CreateObject<T>(
            [NotNull] this CadDbEntryBase<T> entry)
            where T : CadDbObjectBase
        {
            // Entry is checked first because the next statement reads CadPrimitivesFactoryInternal
            // from it. Without the guard a null entry would surface as a NullReferenceException
            // instead of a named argument error.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));

            // The object comes from the factory bound to this entry, not from a shared factory.
            // The entry therefore decides which CAD backend builds it.
            var result
                = entry.CadPrimitivesFactoryInternal.CreateObject<T>();

            // SetObject runs only after the factory call returns. If creation throws, the entry is
            // left untouched, and it never receives a half-built object from this method.
            entry.SetObject(result);

            // The same entry instance is returned, not a new one, so calls can be chained on it.
            // Every method below follows the same check, create, attach and return order.
            return entry;
        }

        /// <summary>
        /// Создаёт Entity специального типа в AutoCAD
        /// </summary>
        /// <typeparam name="T">Тип Entity</typeparam>
        /// <param name="entry">Запись (таблица) в которой нужно слелать примитив</param>
        /// <returns><paramref name="entry"/></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<T> CreateEntity<T>(
            [NotNull] this CadDbEntryBase<T> entry)
            where T : CadDbEntityBase
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));

            // The factory builds the entity for the constraint type T, which is restricted to
            // CadDbEntityBase, while CreateObject accepts any CadDbObjectBase.
            var result
                = entry.CadPrimitivesFactoryInternal.CreateEntity<T>();

            // Attach only after successful creation, so a throwing factory leaves the entry as it
            // was.
            entry.SetObject(result);

            return entry;
        }
        
        /// <summary>
        /// Создаёт окружность в AutoCAD
        /// </summary>
        /// <param name="entry">Запись(таблица)</param>
        /// <param name="center">Центр</param>
        /// <param name="normal">Плоскость окружности</param>
        /// <param name="radius">Радиус окружности</param>
        /// <returns>Созданную окружность</returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbCircle> CreateCircle(
            [NotNull] this CadDbEntryBase<IDbCircle> entry,
            CadPoint3D center, CadVector3D normal, double radius)
        {
            // Only entry is checked. center, normal and radius go to the factory unvalidated, so a
            // zero or negative radius or a zero normal is accepted or rejected there, not here.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            IDbCircleInternal
                result = entry.CadPrimitivesFactoryInternal
                    .CreateCircle(center, normal, radius);
            // The circle replaces whatever object the entry held, and the same entry is returned
            // for chaining.
            entry.SetObject(result);
            return entry;
        }

        /// <summary>
        /// Создаёт элемент "ЭЛЛИПС" в AutoCAD или DraftSight
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <param name="center">Точка центра эллипса </param>
        /// <param name="unitNormal">Единичный вектор плоскости эллипса</param>
        /// <param name="majorAxis">Вектор большой оси </param>
        /// <param name="radiusRatio">Отношение малой оси к длине большой оси 
        /// (не длине большой оси, а длине вектора большой оси, иными словами - неявный параметр) </param>
        /// <param name="startAngle">
        ///     Два угла, определяющих эллипс.
        ///     Start and End parameters form an ellipse that refers to
        ///     a chord of the ellipse rather than the ellipse itself.
        ///     They define how the ellipse will be traversed and define a vector in the plane of the ellipse.
        ///     The radius vector and the semi-minor axis form a triad in this vector space. 
        /// </param>
        /// <param name="endAngle">Второй угол, определяющий эллипс</param>
        /// <returns>Созданный элемент</returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbEllipse> CreateEllipse(
            [NotNull] this CadDbEntryBase<IDbEllipse> entry,
            CadPoint3D center, CadVector3D unitNormal, CadVector3D majorAxis,
            double radiusRatio, double startAngle, double endAngle)
        {
            // Only entry is checked. The vector lengths, radiusRatio and the angle range are
            // passed through as given, so their ranges are enforced, if at all, by the factory.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));

            // The arguments keep their order center, unitNormal, majorAxis, radiusRatio,
            // startAngle, endAngle. Swapping the two vectors or the two angles would still
            // compile, because they share a type, but it would build a different ellipse.
            IDbEllipseInternal
                res = entry.CadPrimitivesFactoryInternal.CreateEllipse(center,
                    unitNormal, majorAxis, radiusRatio, startAngle, endAngle);

            // The ellipse becomes the entry's object only after the factory returns it.
            entry.SetObject(res);

            return entry;
        }

        /// <summary>
        /// Создаёт элемент "ДУГА" в AutoCAD или DraftSight
        /// </summary>
        /// <param name="center">Точка центра дуги</param>
        /// <param name="normal">Плоскость дуги</param>
        /// <param name="radius">Радиус дуги</param>
        /// <param name="startAngle">Угол начала дуги</param>
        /// <param name="endAngle">Угол конца дуги</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbArc> CreateArc(
            [NotNull] this CadDbEntryBase<IDbArc> entry,
            CadPoint3D center,
            CadVector3D normal,
            double radius,
            double startAngle,
            double endAngle)
        {
            // Only entry is checked. The radius and both angles reach the factory unvalidated.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            // This overload passes an explicit normal. The overload without one leaves the plane
            // to the factory.
            IDbArcInternal
                result = entry.CadPrimitivesFactoryInternal.CreateArc(center, normal,
                    radius, startAngle, endAngle);
            // Attach after creation so a failed factory call does not change the entry.
            entry.SetObject(result);
            return entry;
        }

        /// <summary>
        /// Создаёт элемент "ДУГА" в AutoCAD или DraftSight
        /// </summary>
        /// <param name="center">Точка центра дуги</param>
        /// <param name="radius">Радиус дуги</param>
        /// <param name="startAngle">Угол начала дуги</param>
        /// <param name="endAngle">Угол конца дуги</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbArc> CreateArc(
            [NotNull] this CadDbEntryBase<IDbArc> entry,
            CadPoint3D center,
            double radius, double startAngle, double endAngle)
        {
            // Only entry is checked before the factory is used.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            // No normal is given here, so the arc's plane is whatever the factory chooses for this
            // overload.
            IDbArcInternal
                result = entry.CadPrimitivesFactoryInternal
                    .CreateArc(center, radius, startAngle, endAngle);
            
            // The created arc replaces the entry's current object.
            entry.SetObject(result);
            
            return entry;
        }

        /// <summary>
        /// Создаёт отрезок в AutoCAD
        /// </summary>
        /// <param name="start">Координаты начала отрезка</param>
        /// <param name="end">Координаты конца отрезка</param>
        /// <returns>Созданный отрезок</returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbLine> CreateLine(
            [NotNull] this CadDbEntryBase<IDbLine> entry,
            CadPoint3D start, CadPoint3D end)
        {
            // Only entry is checked. Equal start and end points are passed on as they are.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            // start and end share a type, so swapping them compiles silently and reverses the
            // line's direction.
            IDbLineInternal
                result = entry.CadPrimitivesFactoryInternal.CreateLine(start, end);
            // Attach and return the same entry for chaining.
            entry.SetObject(result);
            return entry;
        }

        /// <summary>
        /// Создаёт сплан в AutoCAD или Draftsight
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <param name="degree">Порядок сплайна</param>
        /// <param name="rational">Рациональность сплайна</param>
        /// <param name="closed">Замкнутость сплайна</param>
        /// <param name="periodic">Периодичность сплайна</param>
        /// <param name="controlPoints">Массив опорных точек</param>
        /// <param name="knots">Узловой вектор сплайна</param>
        /// <param name="weights">Веса контрольных точек</param>
        /// <param name="controlPtTol">Точность положения контрольных точек</param>
        /// <param name="knotTol">Точность положения узлов (погрешность)</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbSpline> CreateSpline(
            [NotNull]this CadDbEntryBase<IDbSpline> entry,
            int degree, bool rational, bool closed, bool periodic,
            [NotNull] CadPoint3D[] controlPoints, [NotNull] double[] knots, [NotNull] double[] weights,
            double controlPtTol, double knotTol)
        {
            // Entry is checked first, then the three arrays, so a null entry is reported even if
            // the arrays are also null.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            // The array checks reject null but not empty arrays or mismatched lengths. Agreement
            // between degree, the control point count, knots and weights is left to the factory.
            Guard.ThrowIf.Argument.IsNull(controlPoints, nameof(controlPoints));
            Guard.ThrowIf.Argument.IsNull(knots, nameof(knots));
            // weights must be non-null even when rational is false, because the guard does not
            // depend on that flag.
            Guard.ThrowIf.Argument.IsNull(weights, nameof(weights));

            // The arguments keep the declared order. degree is an int and the two tolerances are
            // doubles next to each other, so swapping controlPtTol and knotTol still compiles.
            IDbSplineInternal result = entry.CadPrimitivesFactoryInternal
                .CreateSpline(degree, rational, closed, periodic, controlPoints, knots, weights, controlPtTol, knotTol);
            
            // The spline becomes the entry's object only after the factory returns it.
            entry.SetObject(result);

            return entry;
        }

        /// <summary>
        /// Создаёт сплан в AutoCAD или Draftsight
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <param name="fitPoints">Массив точек</param>
        /// <param name="startTangent">Касательная в начале сплайна</param>
        /// <param name="endTangent">Касательная в конце сплайна</param>
        /// <param name="knotParam">Перечисление методов интерполяции узлов</param>
        /// <param name="degree">Порядок сплайна</param>
        /// <param name="fitTolerance">Точность интерполяции</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbSpline> CreateSpline(
            [NotNull] this CadDbEntryBase<IDbSpline> entry,
            [NotNull] CadPoint3D[] fitPoints,
            [NotNull] CadVector3D[] startTangent, [NotNull] CadVector3D[] endTangent,
            KnotParametrization knotParam, int degree, double fitTolerance)
        {
            // Entry is checked before any array, so it is reported first.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            // fitPoints and both tangent arrays must be non-null, but they may be empty. Whether
            // empty tangents are accepted is up to the factory.
            Guard.ThrowIf.Argument.IsNull(fitPoints, nameof(fitPoints));
            Guard.ThrowIf.Argument.IsNull(startTangent, nameof(startTangent));
            Guard.ThrowIf.Argument.IsNull(endTangent, nameof(endTangent));

            // degree and fitTolerance are passed on without range checks.
            IDbSplineInternal result = entry.CadPrimitivesFactoryInternal.CreateSpline(fitPoints, startTangent, endTangent,
                    knotParam, degree, fitTolerance);
            
            // Attach after successful creation.
            entry.SetObject(result);

            return entry;
        }

        /// <summary>
        /// Создание полилинии
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbPolyline> CreatePolyline(
            [NotNull] this CadDbEntryBase<IDbPolyline> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            // The polyline is created without vertices. They have to be added afterwards through
            // the returned object.
            IDbPolylineInternal
                result = entry.CadPrimitivesFactoryInternal.CreatePolyline();
            
            // Attach the empty polyline and return the entry.
            entry.SetObject(result);

            return entry;
        }

        /// <summary>
        /// Создание 2D полилинии
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <param name="type">Перечисление типов 2D полилиний</param>
        /// <param name="vertices">Массив вершин контура</param>
        /// <param name="elevation">Возвышение полилинии</param>
        /// <param name="closed">Данные о замкнутости полилинии</param>
        /// <param name="defStartWidth">Ширина полилинии в начале</param>
        /// <param name="defEndWidth">Ширина полилинии в конце</param>
        /// <param name="bulges">Массив с данными о направлении выпуклостей сегментов полилинии</param>
        /// <param name="vertexIdentifiers">Номера вершин</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDb2DPolyline> Create2DPolyline(
            [NotNull] this CadDbEntryBase<IDb2DPolyline> entry,
            Poly2DType type, [NotNull] CadPoint3D[] vertices, double elevation,
            bool closed, double defStartWidth, double defEndWidth,
            [NotNull] double[] bulges, [NotNull] int[] vertexIdentifiers)
        {
            // Entry is checked before the three arrays.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            // Null arrays are rejected, but empty arrays and differing lengths of vertices, bulges
            // and vertexIdentifiers are not. Any required correspondence between them is checked,
            // if at all, by the factory.
            Guard.ThrowIf.Argument.IsNull(vertices, nameof(vertices));
            Guard.ThrowIf.Argument.IsNull(bulges, nameof(bulges));
            Guard.ThrowIf.Argument.IsNull(vertexIdentifiers, nameof(vertexIdentifiers));
            
            // elevation, the two default widths and closed are passed through without validation.
            IDb2DPolylineInternal
                result = entry.CadPrimitivesFactoryInternal
                    .Create2DPolyline(type, vertices, elevation, closed, defStartWidth, defEndWidth, bulges, vertexIdentifiers);
            
            // Attach the 2D polyline only after the factory succeeds.
            entry.SetObject(result);

            return entry;
        }

        /// <summary>
        /// Создание 2D полилинии
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDb2DPolyline> Create2DPolyline(
            [NotNull] this CadDbEntryBase<IDb2DPolyline> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            // This overload creates a 2D polyline without vertices or settings.
            IDb2DPolylineInternal
                result = entry.CadPrimitivesFactoryInternal.Create2DPolyline();
            
            // Attach and return the same entry.
            entry.SetObject(result);

            return entry;
        }
        
        /// <summary>
        /// Создание 3D полилинии
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <param name="type">Перечисление типов 3D полилиний</param>
        /// <param name="vertices">Массив вершин контура</param>
        /// <param name="closed">Данные о замкнутости полилинии</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDb3DPolyline> Create3DPolyline(
            [NotNull]this CadDbEntryBase<IDb3DPolyline> entry,
            Poly3DType type, [NotNull] CadPoint3D[] vertices, bool closed)
        {
            // Entry is checked before vertices.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            // vertices may be empty. Only null is rejected here.
            Guard.ThrowIf.Argument.IsNull(vertices, nameof(vertices));

            // type, vertices and closed go to the factory unchanged.
            IDb3DPolylineInternal
                result = entry.CadPrimitivesFactoryInternal
                    .Create3DPolyline(type, vertices, closed);
            
            // Attach after creation.
            entry.SetObject(result);
            
            return entry;
        }

        /// <summary>
        /// Создание 3D полилинии
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDb3DPolyline> Create3DPolyline(
            [NotNull]this CadDbEntryBase<IDb3DPolyline> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            // This overload creates a 3D polyline without vertices.
            IDb3DPolylineInternal
                result = entry.CadPrimitivesFactoryInternal.Create3DPolyline();
            entry.SetObject(result);
            
            return entry;
        }
        
        /// <summary>
        /// Создание 3D тела
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDb3DSolid> Create3DSolid(
            [NotNull]this CadDbEntryBase<IDb3DSolid> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            // The solid is created with no geometry.
            IDb3DSolidInternal
                result = entry.CadPrimitivesFactoryInternal.Create3DSolid();
            entry.SetObject(result);
            
            return entry;
        }
        
        /// <summary>
        /// Создать примитив "текст"
        /// </summary>
        /// <param name="entry">Таблица, в котрой будет создан элемента</param>
        /// <param name="position">Положение начала текста</param>
        /// <param name="text">Содержание</param>
        /// <param name="style">Стиль текста</param>
        /// <param name="height">Высота текста</param>
        /// <param name="rotation">Степень поворота относительно плоскости Z=0 </param>
        /// <param name="normal">Вектор, фиксирующий плоскость текста</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbText> CreateText(
            [NotNull] this CadDbEntryBase<IDbText> entry,
            CadPoint3D position, [NotNull] string text,
            ObjectId style, double height,
            double rotation, CadVector3D normal)
        {
            // Only entry is checked. text, style, height and rotation go to the factory without
            // validation here.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            // position, text, style, height, rotation and normal are passed in this order. height
            // and rotation are both doubles, so swapping them compiles.
            IDbTextInternal result = entry.CadPrimitivesFactoryInternal
                .CreateText(position, text, style, height, rotation, normal);
            
            // Attach the text and return the entry.
            entry.SetObject(result);

            return entry;
        }

        /// <summary>
        /// Создание 3D полигональной сети
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbPolyFaceMesh> CreatePolyFaceMesh(
            [NotNull]this CadDbEntryBase<IDbPolyFaceMesh> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            // The mesh is created without vertices or faces. They are added separately, for
            // example with CreatePolyFaceMeshVertex and CreateFaceRecord.
            IDbPolyFaceMeshInternal
                result = entry.CadPrimitivesFactoryInternal.CreatePolyFaceMesh();
            
            entry.SetObject(result);

            return entry;
        }

        /// <summary>
        /// Создание SubD-поверхности
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbSubDMesh> CreateSubDMesh(
            [NotNull]this CadDbEntryBase<IDbSubDMesh> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            // This overload creates a mesh with no vertices or faces.
            IDbSubDMeshInternal
                result = entry.CadPrimitivesFactoryInternal.CreateSubDMesh();
            
            entry.SetObject(result);

            return entry;
        }

        /// <summary>
        /// Создание поверхности, состоящей из заданных вершин и граней
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <param name="vertices">Координаты вершин</param>
        /// <param name="indices">Индексы вершин, образующих фигуру</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbSubDMesh> CreateSubDMesh(
            [NotNull]this CadDbEntryBase<IDbSubDMesh> entry,
            [NotNull] IReadOnlyList<CadPoint3D> vertices,
            [NotNull] IReadOnlyList<int> indices)
        {
            // The checks run in the order indices, vertices, entry. When several arguments are
            // null, the exception names the first of these, not entry. Entry must still be checked
            // before CadPrimitivesFactoryInternal is read.
            Guard.ThrowIf.Argument.IsNull(indices, nameof(indices));
            Guard.ThrowIf.Argument.IsNull(vertices, nameof(vertices));
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            // The null checks above do not reject empty lists. An empty vertices or indices list
            // reaches the factory unchanged, and whatever it does with them decides the outcome.
            IDbSubDMeshInternal
                result = entry.CadPrimitivesFactoryInternal.CreateSubDMesh(vertices, indices);
            
            entry.SetObject(result);

            return entry;
        }

        /// <summary>
        /// Создаёт грань
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbFace> CreateFace(
            [NotNull]this CadDbEntryBase<IDbFace> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            IDbFaceInternal
                result = entry.CadPrimitivesFactoryInternal.CreateFace();
            
            entry.SetObject(result);

            return entry;
        }
        
        /// <summary>
        /// Создаёт атрибут блока текстовыми данными
        /// </summary>
        /// <param name="entry">Запись (таблица) в которой будет создан элемент</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbAttribute> CreateAttribute(
            [NotNull]this CadDbEntryBase<IDbAttribute> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));

            IDbAttributeInternal
                result = entry.CadPrimitivesFactoryInternal.CreateAttribute();
            
            entry.SetObject(result);

            return entry;
        }

        /// <summary>
        /// Создание блочной таблицы
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbBlockTable> CreateBlockTable(
            [NotNull] this CadDbEntryBase<IDbBlockTable> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            IDbBlockTableInternal
                result = entry.CadPrimitivesFactoryInternal.CreateBlockTable();
            
            entry.SetObject(result);

            return entry;
        }

        /// <summary>
        /// Создание элемента блочной таблицы
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <param name="name">Имя блока</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbBlockTableRecord> CreateBlockTableRecord(
            [NotNull]this CadDbEntryBase<IDbBlockTableRecord> entry, 
            [NotNull] string name)
        {
            // Entry is checked before name. An empty name passes this check, because only null is
            // rejected.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            
            // The name is handed to the factory as is. Duplicates are not detected here.
            IDbBlockTableRecordInternal
                result = entry.CadPrimitivesFactoryInternal.CreateBlockTableRecord(name);
            
            entry.SetObject(result);

            return entry;
        }
        
        /// <summary>
        /// Создание таблицы стилей линий
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbLineTypeTable> CreateLineTypeTable(
            [NotNull]this CadDbEntryBase<IDbLineTypeTable> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            IDbLineTypeTableInternal
                result = entry.CadPrimitivesFactoryInternal.CreateLineTypeTable();
            
            entry.SetObject(result);

            return entry;
        }
        
        /// <summary>
        /// Создаёт в AutoCAD универсальный словарь
        /// </summary>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbDictionary> CreateDictionary(
            [NotNull] this CadDbEntryBase<IDbDictionary> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            IDbDictionaryInternal
                result = entry.CadPrimitivesFactoryInternal.CreateDictionary();
            
            entry.SetObject(result);

            return entry;
        }
        /// <summary>
        /// Создать штриховку примитив "Hatch"
        /// </summary>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbHatch> CreateHatch(
            [NotNull] this CadDbEntryBase<IDbHatch> entry)
        {
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            IDbHatchInternal
                result = entry.CadPrimitivesFactoryInternal.CreateHatch();
            
            entry.SetObject(result);

            return entry;
        }

        /// <summary>
        /// Создать базовый примитив точка
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <param name="point">Координаты точки</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbPoint> CreatePoint(
            [NotNull]this CadDbEntryBase<IDbPoint> entry, CadPoint3D point)
        {
            // Only entry is checked. Any point value is accepted.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            IDbPointInternal
                result = entry.CadPrimitivesFactoryInternal.CreatePoint(point);
            
            entry.SetObject(result);

            return entry;
        }

        /// <summary>
        /// Создаёт вхождение блока в AutoCAD или DraftSight
        /// </summary>
        /// <param name="entry">Запись (таблица) в которой будет создано вхождение блока</param>
        /// <param name="blockTableRecordId">Id записи в таблице блоков</param>
        /// <param name="transformation">Матрица трансформации блока (Транлсяции, масштаба и поворота) </param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbBlockReference> CreateBlockReference(
            [NotNull]this CadDbEntryBase<IDbBlockReference> entry, 
            ObjectId blockTableRecordId, CadMatrix3D transformation)
        {
            // blockTableRecordId is not checked here. Whether it refers to an existing block is
            // decided by the factory or later use.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            // The one matrix carries translation, scale and rotation together.
            IDbBlockReferenceInternal
                result = entry.CadPrimitivesFactoryInternal.CreateBlockReference(blockTableRecordId, transformation);
            
            entry.SetObject(result);

            return entry;
        }

        /// <summary>
        /// Создаёт полигональную сеть в AutoCAD или DraftSight.
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <returns>Созданная полигональная сеть</returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbPolygonMesh> CreatePolygonMesh(
            [NotNull]this CadDbEntryBase<IDbPolygonMesh> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            IDbPolygonMeshInternal
                result = entry.CadPrimitivesFactoryInternal.CreatePolygonMesh();
            
            entry.SetObject(result);

            return entry;
        }

        /// <summary>
        /// Создаёт регион в AutoCAD.
        /// </summary>
        /// <param name="entry">Запись (таблица) в которой будет создан регион</param>
        /// <returns>Созданный регион</returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbRegion> CreateRegion(
            [NotNull]this CadDbEntryBase<IDbRegion> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            IDbRegionInternal
                result = entry.CadPrimitivesFactoryInternal.CreateRegion();
            
            entry.SetObject(result);

            return entry;
        }
        
        /// <summary>
        /// Создаёт MText-примитив в AutoCAD
        /// </summary>
        /// <param name="entry">Запись(таблица) в базе данных</param>
        /// <returns>Созданный примитив</returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbMText> CreateMText(
            [NotNull]this CadDbEntryBase<IDbMText> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            // This creates an empty MText. Use TryCreateMText to build one from MTextData.
            IDbMTextInternal
                result = entry.CadPrimitivesFactoryInternal.CreateMText();
            
            entry.SetObject(result);

            return entry;
        }
        
        /// <summary>
        /// Создать текст произвольной сложности из TextData
        /// </summary>
        /// <param name="entry">Запись (таблица) в которой будет создан текст</param>
        /// <param name="textData">Данные текста</param>
        /// <returns></returns>
        [CanBeNull, Pure]
        public static CadDbEntryBase<IDbMText> TryCreateMText(
            [NotNull] this CadDbEntryBase<IDbMText> entry, 
            [NotNull] MTextData textData)
        {
            // textData is checked before entry, so when both are null the exception names
            // textData. Both checks run before the factory is reached, so a null never gets to
            // TryCreateMText.
            Guard.ThrowIf.Argument.IsNull(textData, nameof(textData));
            Guard.ThrowIf.Argument.IsNull(entry,nameof(entry));

            IDbMTextInternal	
                result = entry.CadPrimitivesFactoryInternal.TryCreateMText(textData);
            // A null result from TryCreateMText means the text data could not be turned into an
            // MText object. The method then returns null and never calls SetObject, so the entry
            // keeps whatever object it held before. Callers must null-check the result instead of
            // chaining on it.
            if (result == null)
                return null;
            // SetObject is reached only on the non-null path, so the entry is never left pointing
            // at a null object by this method.
            entry.SetObject(result);
            return entry;
        }
        
        /// <summary>
        /// Создаёт настройки печатающего устройства
        /// </summary>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbPlotSettings> CreatePlotSettings(
            [NotNull] this CadDbEntryBase<IDbPlotSettings> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            IDbPlotSettingsInternal
                result = entry.CadPrimitivesFactoryInternal.CreatePlotSettings();
            
            entry.SetObject(result);

            return entry;
        }
        
        /// <summary>
        /// Создать определение атрибута
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создано определение</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbAttributeDefinition> CreateAttributeDefinition(
            [NotNull]this CadDbEntryBase<IDbAttributeDefinition> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            IDbAttributeDefinitionInternal
                result = entry.CadPrimitivesFactoryInternal.CreateAttributeDefinition();
            
            entry.SetObject(result);

            return entry;
        }
        
        /// <summary>
        /// Создать таблицу настроек размерностей в AutoCAD или DraftSight
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbDimStyleTable> CreateDimStyleTable(
            [NotNull]this CadDbEntryBase<IDbDimStyleTable> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            IDbDimStyleTableInternal
                result = entry.CadPrimitivesFactoryInternal.CreateDimStyleTable();
            
            entry.SetObject(result);

            return entry;
        }
        
        /// <summary>
        /// Создание таблицы слоёв в AutoCAD или DraftSight
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <returns>Созданная таблица слоёв</returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbLayerTable> CreateLayerTable(
            [NotNull]this CadDbEntryBase<IDbLayerTable> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            IDbLayerTableInternal
                result = entry.CadPrimitivesFactoryInternal.CreateLayerTable();
            
            entry.SetObject(result);

            return entry;
        }

        /// <summary>
        /// Создание таблицы текстовых стилей в AutoCAD или DraftSight
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <returns>Созданная таблица текстовых стилей</returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbTextStyleTable> CreateTextStyleTable(
            [NotNull]this CadDbEntryBase<IDbTextStyleTable> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            IDbTextStyleTableInternal
                result = entry.CadPrimitivesFactoryInternal.CreateTextStyleTable();
            
            entry.SetObject(result);

            return entry;
        }
        
        /// <summary>
        /// Создание листа (компоновки)
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbLayout> CreateLayout(
            [NotNull]this CadDbEntryBase<IDbLayout> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            IDbLayoutInternal
                result = entry.CadPrimitivesFactoryInternal.CreateLayout();
            
            entry.SetObject(result);

            return entry;
        }
            
        /// <summary>
        /// Создание размерной линии, которая показывает координаты
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbOrdinateDimension> CreateOrdinateDimension(
            [NotNull]this CadDbEntryBase<IDbOrdinateDimension> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            IDbOrdinateDimensionInternal
                result = entry.CadPrimitivesFactoryInternal.CreateOrdinateDimension();
            
            entry.SetObject(result);

            return entry;
        }
        
        /// <summary>
        /// Создание размерной линии
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbRotatedDimension> CreateRotatedDimension(
            [NotNull]this CadDbEntryBase<IDbRotatedDimension> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            IDbRotatedDimensionInternal
                result = entry.CadPrimitivesFactoryInternal.CreateRotatedDimension();
            
            entry.SetObject(result);

            return entry;
        }
        
        /// <summary>
        /// Создание элемента таблицы слоёв
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <param name="name">имя слоя, которое нужно присвоить текущей записи</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbLayerTableRecord> CreateLayerTableRecord(
            [NotNull]this CadDbEntryBase<IDbLayerTableRecord> entry, 
            [NotNull] string name)
        {
            // Entry is checked before name. Only null is rejected, so an empty name reaches the
            // factory.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));

            // Duplicate layer names are not checked here.
            IDbLayerTableRecordInternal
                result = entry.CadPrimitivesFactoryInternal.CreateLayerTableRecord(name);
            
            entry.SetObject(result);

            return entry;
        }

        /// <summary>
        /// Создание элемента таблицы текстовых стилей
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <param name="name">Имя стиля</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbTextStyleTableRecord> CreateTextStyleTableRecord(
            [NotNull]this CadDbEntryBase<IDbTextStyleTableRecord> entry, 
            [NotNull] string name)
        {
            // Entry is checked before name. Only null is rejected.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            
            // Duplicate style names are not checked here.
            IDbTextStyleTableRecordInternal
                result = entry.CadPrimitivesFactoryInternal.CreateTextStyleTableRecord(name);
            
            entry.SetObject(result);

            return entry;
        }

        /// <summary>
        /// Создаёт вершину 3D полилинии
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <param name="position">Положение вершины</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDb3DPolylineVertex> Create3DPolylineVertex(
            [NotNull]this CadDbEntryBase<IDb3DPolylineVertex> entry, 
            CadPoint3D position)
        {
            // Only entry is checked. Any position is accepted.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            IDb3DPolylineVertexInternal
                result = entry.CadPrimitivesFactoryInternal.Create3DPolylineVertex(position);
            
            entry.SetObject(result);

            return entry;
        }

        /// <summary>
        /// Создание поверхности
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbSurface> CreateSurface(
            [NotNull] this CadDbEntryBase<IDbSurface> entry)
        {
            // Entry must be non-null before its factory is read.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            IDbSurfaceInternal
                result = entry.CadPrimitivesFactoryInternal.CreateSurface();
            
            entry.SetObject(result);

            return entry;
        }

        /// <summary>
        /// Создаёт вершину полигональной сети
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <param name="position">Положение вершины</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbPolyFaceMeshVertex> CreatePolyFaceMeshVertex(
            [NotNull]this CadDbEntryBase<IDbPolyFaceMeshVertex> entry, 
            CadPoint3D position)
        {
            // Only entry is checked. Any position is accepted.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            IDbPolyFaceMeshVertexInternal
                result = entry.CadPrimitivesFactoryInternal.CreatePolyFaceMeshVertex(position);
            
            entry.SetObject(result);

            return entry;
        }

        /// <summary>
        /// Создаёт запись грани полигональной сети
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <param name="firstVertex">Индекс первой вершины</param>
        /// <param name="secondVertex">Индекс второй вершины</param>
        /// <param name="thirdVertex">Индекс третьей вершины</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbFaceRecord> CreateFaceRecord(
            [NotNull]this CadDbEntryBase<IDbFaceRecord> entry, 
            short firstVertex, short secondVertex, short thirdVertex)
        {
            // The three vertex indices are shorts and are not range-checked here. Whether they
            // point at existing vertices is left to the factory or the mesh.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            // The indices are passed in the order first, second, third. Swapping them compiles and
            // changes the order of the face's vertices.
            IDbFaceRecordInternal
                result = entry.CadPrimitivesFactoryInternal
                    .CreateFaceRecord(firstVertex, secondVertex, thirdVertex);
            
            entry.SetObject(result);

            return entry;
        }
        
        /// <summary>
        /// Создать объект-вершину для полигональный сети
        /// </summary>
        /// <param name="entry">Таблица, в которой будет создан элемент</param>
        /// <param name="position">Положение вершины</param>
        /// <returns></returns>
        [NotNull, Pure]
        public static CadDbEntryBase<IDbPolygonMeshVertex> CreatePolygonMeshVertex(
            [NotNull]this CadDbEntryBase<IDbPolygonMeshVertex> entry, 
            CadPoint3D position)
        {
            // Only entry is checked. Any position is accepted.
            Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));
            
            IDbPolygonMeshVertexInternal
                result = entry.CadPrimitivesFactoryInternal.CreatePolygonMeshVertex(position);
            
            entry.SetObject(result);

            return entry;
        }
    }
}
