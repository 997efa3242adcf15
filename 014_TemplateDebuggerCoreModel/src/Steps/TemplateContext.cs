using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SixLabors.ImageSharp;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.Xml;
using PhotoTestTool2.Xml;

namespace TemplateDebugger.Core.Model.Steps;

/// <summary>
/// High-level context for the entire template processing pass: holds the loaded insert-template metadata
/// (<see cref="OriginalTemplateInfo"/>), the XML/version helpers and the per-frame <see cref="FrameContext"/>
/// wrappers. Factory for frame contexts.
/// </summary>
internal class TemplateContext
{
	/// <summary>
	/// Read once by the constructor and shared by reference with every derived context, so the
	/// template XML is parsed from memory without touching the file again.
	/// </summary>
	private readonly byte[] insertTemplateBytes;
	private readonly List<StepBase> originalImageSteps = [];
	private readonly Dictionary<int, FrameContext> frames = [];
	private readonly Func<ImageProcessingWrapper> processingFactory;

	/// <summary>Version of the inserttemplate XML schema currently supported by this debugger build.</summary>
	private const string SupportedXmlVersion = "4.0";

	/// <summary>Root folder containing the original template resources.</summary>
	public string OriginalResourcesPath { get; }

	/// <summary>Orientation derived from the first test image proportion and the template proportions.</summary>
	public TemplateOrientation Orientation { get; }

	/// <summary>
	/// Throws if either path argument or the factory is null, if no test images are given, if
	/// inserttemplate.xml is missing, or if its schema version is not the supported one.
	/// </summary>
	public TemplateContext(string sourceResourcesPath, IList<string> testImages,
		Func<ImageProcessingWrapper> processingFactory)
	{
		if (testImages is null)
			throw new ArgumentNullException(nameof(testImages));
		if (testImages.Count == 0)
			throw new ArgumentException("Value cannot be an empty collection.", nameof(testImages));

		// An empty or whitespace setting falls back to the system temp path.
		var settingTemp = Core.Properties.Settings.Default.TempFolder;
		TempFolder = string.IsNullOrWhiteSpace(settingTemp)
			? Path.GetTempPath()
			: settingTemp;
		OriginalResourcesPath = sourceResourcesPath ?? throw new ArgumentNullException(nameof(sourceResourcesPath));
		TestImages = testImages;
		this.processingFactory = processingFactory ?? throw new ArgumentNullException(nameof(processingFactory));

		var xmlPath = Path.Combine(sourceResourcesPath, "inserttemplate.xml");
		if (!File.Exists(xmlPath))
			throw new InvalidOperationException($"Не найден {xmlPath}, проверьте путь к шаблону.");

		insertTemplateBytes = File.ReadAllBytes(xmlPath);

		// Must run before GetOrientation, which reads the layer proportions from
		// OriginalTemplateInfo.
		OriginalTemplateInfo = this.Deserialize();
		Orientation = GetOrientation();
	}

	/// <summary>Copy-by-reference constructor used by derived frame/image contexts.</summary>
	protected TemplateContext(TemplateContext srcCtx)
	{
		// Copies references only: derived contexts share the same step list and frame dictionary,
		// so steps or frames added through any of them are visible to all.
		OriginalResourcesPath = srcCtx.OriginalResourcesPath;
		TestImages = srcCtx.TestImages;
		processingFactory = srcCtx.processingFactory;
		insertTemplateBytes = srcCtx.insertTemplateBytes;
		OriginalTemplateInfo = srcCtx.OriginalTemplateInfo;
		Orientation = srcCtx.Orientation;
		originalImageSteps = srcCtx.originalImageSteps;
		frames = srcCtx.frames;
		TempFolder = srcCtx.TempFolder;
	}

	/// <summary>
	/// Infers orientation from the template proportion (background basis layers and insert image layers)
	/// that is closest to the proportion of the first test image.
	/// </summary>
	private TemplateOrientation GetOrientation()
	{
		// Only the first test image decides orientation; it is loaded in full and disposed on
		// return.
		using var image = Image.Load(TestImages.First());
		var imageProportion = (float)image.Width / image.Height;
		// Zero proportions are excluded before the distance is taken. For an 800x600 image (1.333)
		// with proportions 0.75 and 1.5, the deltas are 0.583 and 0.167, so 1.5 is chosen.
		var options = OriginalTemplateInfo.Template.BackgroundBasisLayers.Select(x => x.Proportion)
			.Concat(OriginalTemplateInfo.Template.Layers.Select(x => x.Proportion))
			.Distinct()
			.Except([0])
			.Select(x => (val: x, delta: Math.Abs(x - imageProportion)))
			.ToList();
		// Templates with no non-zero proportion get NONE.
		if (options.Count == 0)
			return TemplateOrientation.NONE;
		var minDelta = options.Select(x => x.delta).Min();
		// On equal deltas the first candidate wins, with background layers ahead of insert layers.
		var best = options.First(x => x.delta == minDelta).val;
		return TemplateOrientationExtensions.FromProportion(best);
	}

	public InsertTemplateInfo Deserialize()
	{
		// Version is checked on a separate stream before deserializing, so an unsupported file
		// fails with a version message rather than a parse error.
		VersionCheck();

		using var ms = new MemoryStream(insertTemplateBytes, writable: false);

		if (OrderTolerantSerializerFactory<InsertTemplateInfo>.Instance.Deserialize(ms)
			is not InsertTemplateInfo ret)
			throw new InvalidOperationException("Deserialized template is null");

		// Normalizes missing layers and null detection lists to empty ones so later code can
		// iterate them without null checks.
		if (ret.Template.Layers is null)
			ret.Template.Layers = [];

		// Keys are materialized with ToArray because the dictionary is modified inside the loop.
		foreach (var key in ret.Template.Detections
			.Where(x => x.Value == null)
			.Select(x => x.Key)
			.ToArray())
			ret.Template.Detections[key] = new List<Detection>();

		var ar = ret.Template.AutoResize;
	    // Any non-zero MinSize or ImageIndex turns auto-resize on, whatever Enabled was in the
	    // XML.
	    if (ar.MinSize != 0 || ar.ImageIndex != 0)
	        ar.Enabled = true;

		return ret;


		void VersionCheck()
		{
			using var sr = new MemoryStream(insertTemplateBytes, writable: false);
			var checker = InsertTemplateVersionChecker.Parse(sr);
			if (checker.Version != SupportedXmlVersion)
			{
				throw new InvalidOperationException(
					$"Неподдерживаемая версия XML шаблона: {checker.Version ?? "<отсутствует>"}. " +
					$"Ожидается версия {SupportedXmlVersion}.");
			}
		}
	}

	/// <summary>Temp working folder.</summary>
	public string TempFolder { get; }

	/// <summary>Parsed contents of inserttemplate.xml with applied defaults (auto-resize, detections, etc.).</summary>
	public InsertTemplateInfo OriginalTemplateInfo { get; }

	/// <summary>Resolves the original background-image step at the given template-image index.</summary>
	public StepBase GetOriginalImageStep(int index)
	{
		// Indexes past the end clamp to the last step; an empty list or a negative index still
		// throws.
		if (index >= originalImageSteps.Count)
			index = originalImageSteps.Count - 1;
		return originalImageSteps[index];
	}

	public IEnumerable<StepBase> GetAllOriginalImageSteps() => originalImageSteps.AsReadOnly();

	/// <summary>Test images for this run.</summary>
	public IList<string> TestImages { get; }

	public void AddOriginalImageStep(StepBase step) => originalImageSteps.Add(step);

	/// <summary>Creates and caches the per-frame context wrapper for the given frame index.</summary>
	public FrameContext CreateFrameContext(int frameIndex)
	{
		var ctx = new FrameContext(this, frameIndex);
		// Throws if a context for this frame index was already created.
		frames.Add(frameIndex, ctx);
		return ctx;
	}

	/// <summary>Frame index → per-frame context, populated as frames are created.</summary>
	public IReadOnlyDictionary<int, FrameContext> Frames => frames;

	/// <summary>Creates a fresh imaging processing object for this run.</summary>
	public ImageProcessingWrapper GetProcessing() => processingFactory();
}

internal class FrameContext : TemplateContext
{
	public int FrameIndex { get; }

	public FrameContext(TemplateContext ctx, int frameIndex)
		: base(ctx)
	{
		FrameIndex = frameIndex;
	}

	/// <summary>
	/// Builds a fresh frame context for the same frame index without registering it in Frames.
	/// </summary>
	public FrameContext(FrameContext ctx) : this((TemplateContext)ctx, ctx.FrameIndex) { }

}

/// <summary>
/// Context for resolving an individual insert image in the current frame: the insert metadata from the XML,
/// its background image step, and all method steps accumulated while generating it.
/// </summary>
internal class InsertImageContext : FrameContext
{
	/// <summary>Insert metadata from inserttemplate.xml (used to resolve the image via its background index).</summary>
	public InsertImage OriginalInsertImage { get; }

	/// <summary>
	/// Method steps recorded while building this insert image.
	/// </summary>
	public IReadOnlyList<SingleMethodStep> MethodSteps => methodSteps;
	/// <summary>
	/// Kept per insert context and, unlike the shared template state, not copied to other contexts.
	/// </summary>
	private readonly List<SingleMethodStep> methodSteps = [];

	public InsertImageContext(FrameContext ctx, InsertImage originalInsertImage)
		: base(ctx)
	{
		OriginalInsertImage = originalInsertImage ?? throw new ArgumentNullException(nameof(originalInsertImage));
	}

	public void AddMethodStep(SingleMethodStep methodStep) => methodSteps.Add(methodStep);

	/// <summary>Resolves the background (original) image this insert image is based on.</summary>
	public StepBase GetOriginalImageStep() => GetOriginalImageStep(OriginalInsertImage.ImageIndex);
}
