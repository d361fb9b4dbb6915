/*
 * Stack-only bundle of the services handed to custom objects for graphics work. Only mTextCreator
 * is checked for null; the other five services are stored exactly as passed. As a ref struct it
 * cannot be boxed or kept in class fields, so it can only be passed down the call stack.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.ParametricModeling;
using Galmeria.CadInterop.Services;
using Galmeria.CadInterop.Objects.Primitives.MText;
using Nanosoft.Common.CodeConventions.Attributes;
using Guard;

namespace Galmeria.CadInterop.Objects.CustomObjects
{
    [PublicAPI]
    public readonly ref struct GraphicController
    {
        public GraphicController(
            [NotNull] IMTextCreator mTextCreator,
            DocManager databaseOpener,
            CadDatabaseProvider databaseProvider,
            OpenCadObjectService openCadObjectService,
            Mc3DPartsManipulator partsManipulator,
            McFlattenService flattenService)
        {
            Guard.ThrowIf.Argument.IsNull(mTextCreator, nameof(mTextCreator));

            MTextCreator = mTextCreator;
            DatabaseOpener = databaseOpener;
            DatabaseProvider = databaseProvider;
            OpenCadObjectService = openCadObjectService;
            PartsManipulator = partsManipulator;
            FlattenService = flattenService;
        }

        [NotNull]
        public IMTextCreator MTextCreator { get; }
        public DocManager DatabaseOpener { get; }
        public CadDatabaseProvider DatabaseProvider { get; }
        public OpenCadObjectService OpenCadObjectService { get; }
        public Mc3DPartsManipulator PartsManipulator { get; }
        public McFlattenService FlattenService { get; }
    }
}
