// Stand-in CAD host: jigs dragged from the command line. Not a CAD system.
using System.Reflection;
using Galmeria.CadInterop.Jiging;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Services;

namespace Galmeria.Cad.Stub;

/// <summary>
/// Drives one jig: each drag shows its prompt and reads one line of the command line. A keyword of
/// the prompt ends the drag with that keyword, a null line or Ctrl+C cancels it, an empty line is a
/// null answer when the controls accept one; any other answer is the input that the jig's Acquire
/// call reads, and the sampler sees it once. An answer that is no number or point gets the prompt
/// again; so does one that the Acquire call can't use (a number for a point, a refused distance):
/// it reports Other, after which the jig has still called the sampler, with NaN.
/// </summary>
internal sealed class StubJigController(StubCadHost host, ICadDbEntity entity) : IJigController
{
	private const string Cancel = "\u0003";

	private string _answer;
	private UserInputControls _controls;

	DragResult IJigController.Drag(DragPrompt prompt, JigCursorType cursorType, UserInputControls inputControls, SamplerDelegate sampler)
	{
		_controls = inputControls;
		while (true)
		{
			host.Output.WriteLine(prompt.BuildPrompt());
			var line = host.ReadLine()?.Trim();
			if (line is null or Cancel)
				return new DragResult(DragStatus.Cancel);
			if (line.Length == 0)
			{
				if (inputControls.HasFlag(UserInputControls.NullResponseAccepted))
					return new DragResult(DragStatus.Null);
				continue;
			}
			var keyWord = prompt.KeyWords.FirstOrDefault(k => string.Equals(k.Key, line, StringComparison.OrdinalIgnoreCase));
			if (keyWord != null)
				return new DragResult(DragStatus.KeyWord, keyWord);
			if (StubInput.TryParseReal(line, out _) || StubInput.TryParsePoint(line, CadPoint3D.Zero, out _))
			{
				_answer = line;
				var status = sampler();
				if (status == DragStatus.Cancel)
					return new DragResult(DragStatus.Cancel);
				if (status != DragStatus.Other)
					return new DragResult(DragStatus.Normal);
			}
			host.Output.WriteLine("Invalid input.");
		}
	}

	DragStatus IJigController.AcquireAngle(out double angle, CadPoint3D basePoint)
	{
		angle = StubInput.TryParseAngle(_answer, basePoint) ?? double.NaN;
		return double.IsNaN(angle) ? DragStatus.Other : DragStatus.Normal;
	}

	DragStatus IJigController.AcquireDistance(out double distance, CadPoint3D basePoint)
	{
		distance = StubInput.TryParseReal(_answer, out var typed) ? typed
			: StubInput.TryParsePoint(_answer, basePoint, out var point) ? StubInput.Distance(basePoint, point) : double.NaN;
		var refused = double.IsNaN(distance)
			|| distance == 0 && _controls.HasFlag(UserInputControls.NoZeroResponseAccepted)
			|| distance < 0 && _controls.HasFlag(UserInputControls.NoNegativeResponseAccepted);
		if (refused)
			distance = double.NaN;
		return refused ? DragStatus.Other : DragStatus.Normal;
	}

	DragStatus IJigController.AcquirePoint(out CadPoint3D point3D, out MonitorData monitorData, CadDocumentCookie document)
		=> AcquirePoint(out point3D, out monitorData, null, document);

	DragStatus IJigController.AcquirePoint(out CadPoint3D point3D, out MonitorData monitorData, CadPoint3D basePoint, CadDocumentCookie document)
		=> AcquirePoint(out point3D, out monitorData, basePoint, document);

	private DragStatus AcquirePoint(out CadPoint3D point, out MonitorData monitorData, CadPoint3D? basePoint, CadDocumentCookie document)
	{
		monitorData = new MonitorData();
		// The point goes through the document's point filter and monitors as a prompt's does.
		var stubDocument = (StubDocument)document.Document;
		if (!StubInput.TryParsePoint(_answer, basePoint, out point)
			|| stubDocument.Reactors.ProcessInputPoint(basePoint ?? point, point, new StubSelection(host, stubDocument.Database).At(point)) is not { } filtered)
		{
			point = new CadPoint3D(double.NaN, double.NaN, double.NaN);
			return DragStatus.Other;
		}
		point = filtered;
		monitorData = StubInput.MakeMonitorData(host, document, point, basePoint != null);
		return DragStatus.Normal;
	}

	/// <summary>Appends the dragged entity to the model space of the active document's database.</summary>
	ObjectId IJigController.Append()
	{
		var database = host.Documents.Active.Database;
		((IDbBlockTableRecordInternal)database.Find(database.ModelSpaceId)).AppendEntity(entity);
		return ((IGiDrawable)entity).ObjectId;
	}
}

/// <summary>
/// The primitives factory of a database as the jig looks at it: the jig searches the factory's
/// public parameterless creators by their return type, and the stand-in's factory implements its
/// interface explicitly, so this forwards each call of the interface to it.
/// </summary>
internal class StubJigPrimitivesFactory : DispatchProxy
{
	private ICadPrimitivesFactoryInternal _factory;

	internal static ICadPrimitivesFactoryInternal Of(ICadPrimitivesFactoryInternal factory)
	{
		var proxy = Create<ICadPrimitivesFactoryInternal, StubJigPrimitivesFactory>();
		((StubJigPrimitivesFactory)(object)proxy)._factory = factory;
		return proxy;
	}

	protected override object Invoke(MethodInfo targetMethod, object[] args)
	{
		try
		{
			return targetMethod.Invoke(_factory, args);
		}
		catch (TargetInvocationException e) when (e.InnerException != null)
		{
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException);
			throw;
		}
	}
}
