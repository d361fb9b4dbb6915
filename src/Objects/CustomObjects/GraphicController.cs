using Galmeria.CadInterop.Objects.CustomObjects.DescriptorHelpers.Internal;
using Galmeria.CadInterop.Objects.CustomObjects.DescriptorHelpers.Ed;
using Galmeria.CadInterop.Objects.CustomObjects.DescriptorHelpers.Rx;
using Galmeria.CadInterop.Objects.CustomObjects.DescriptorHelpers.Tg;
using Galmeria.CadInterop.Objects.CustomObjects.DescriptorHelpers.Cm;
using Galmeria.CadInterop.Native;
using Galmeria.CadInterop.Utils;
using Galmeria.CadInterop.BoltFunctions;
using Nanosoft.Common.StructLinq;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.ParametricModeling;
using Galmeria.CadInterop.Services;
using Galmeria.CadInterop.Objects.Primitives.MText;
using Nanosoft.Common.CodeConventions.Attributes;
using Nanosoft.Common.Guard;

namespace Galmeria.CadInterop.Objects.CustomObjects
{
    /// <summary>
    /// Bundle of drawing services; only the text creator is null-checked, the other services are
    /// stored as given.
    /// </summary>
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
