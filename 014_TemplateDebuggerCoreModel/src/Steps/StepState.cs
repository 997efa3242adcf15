namespace TemplateDebugger.Core.Model.Steps;

/// <summary>
/// Lifecycle of a pipeline step: copying resources, preparing the model, writing it to disk,
/// and the final processing pass.
/// </summary>
public enum StepState
{
	/// <summary>
	/// Values follow the order the stages run in.
	/// </summary>
	NotProcessed, Init, ResourcesCopying, ResourcesReady, PreparingModel, ModelPrepared, WritingModelOnDisk, ModelReadyOnDisk, Processing, Processed
}
