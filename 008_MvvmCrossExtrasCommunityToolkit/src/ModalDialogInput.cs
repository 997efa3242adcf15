/*
 * Carries an input value into a modal view model and lets the caller await that dialog's outcome.
 * Each instance holds a TaskCompletionSource that completes on the first SetResult call, with an
 * OK flag and an optional result. Later calls return false and change nothing. The public variants
 * differ only in whether an input and a result exist, and they fill the missing side with bool
 * false. The builder structs reached through ModalDialogInput.Create pick the variant and hand
 * back the instance both as the return value and as an out parameter.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace MvvmCrossExtras.CommunityToolkit
{
	public class ModalDialogOutput
	{
		public ModalDialogOutput(bool okClicked)
		{
			OkClicked = okClicked;
		}

		public bool OkClicked { get; }
	}

	public class ModalDialogOutput<TResult> : ModalDialogOutput
	{
		public TResult Result { get; }

		public ModalDialogOutput(bool okClicked, TResult result) : base(okClicked)
		{
			Result = result;
		}
	}

	public abstract class ModalDialogInputBase<TInput, TResult>
	{
		/// <summary>
		/// Only SetResultInternal completes this source, so this class never faults or cancels the
		/// task.
		/// </summary>
		private readonly TaskCompletionSource<ModalDialogOutput<TResult>> taskCompletionSource = new();
		protected Task<ModalDialogOutput<TResult>> CompletionTask => taskCompletionSource.Task;
		protected TInput Input { get; }
		public bool ResultSet => taskCompletionSource.Task.IsCompleted;

		protected ModalDialogInputBase(TInput input)
		{
			Input = input;
		}

		/// <summary>
		/// Returns true only for the call that completes the task. For example, SetResult(true, 5)
		/// followed by SetResult(false) returns false on the second call and leaves awaiters with
		/// OkClicked true and Result 5.
		/// </summary>
		protected bool SetResultInternal(bool okClicked, TResult result = default)
		{
			if (ResultSet)
				return false;
			taskCompletionSource.SetResult(new ModalDialogOutput<TResult>(okClicked, result));
			return true;
		}
	}

	public class ModalDialogInput<TInput, TResult> : ModalDialogInputBase<TInput, TResult>
	{
		/// <summary>
		/// Re-declared with new so the protected task and input become public on this variant.
		/// </summary>
		public new Task<ModalDialogOutput<TResult>> CompletionTask => base.CompletionTask;
		/// <summary>
		/// Lets callers await the instance itself.
		/// </summary>
		public TaskAwaiter<ModalDialogOutput<TResult>> GetAwaiter() => CompletionTask.GetAwaiter();
		public new TInput Input => base.Input;

		public ModalDialogInput(TInput input) : base(input) { }

		public bool SetResult(bool okClicked, TResult result = default)
		{
			return SetResultInternal(okClicked, result);
		}
	}

	public class ModalDialogInputOnly<TInput> : ModalDialogInputBase<TInput, bool>
	{
		public ModalDialogInputOnly(TInput input) : base(input) { }

		public new Task<ModalDialogOutput> CompletionTask
		{
			get
			{
				// Maps the completed generic output to the non-generic one and drops the
				// placeholder result. Each read creates a new continuation.
				return base.CompletionTask.ContinueWith(t => new ModalDialogOutput(t.Result.OkClicked));
			}
		}

		public TaskAwaiter<ModalDialogOutput> GetAwaiter() => CompletionTask.GetAwaiter();
		public new TInput Input => base.Input;

		public bool SetResult(bool okClicked)
		{
			// False stands in for the unused bool result.
			return SetResultInternal(okClicked, false);
		}
	}

	public class ModalDialogOutputOnly<TResult> : ModalDialogInputBase<bool, TResult>
	{
		public new Task<ModalDialogOutput<TResult>> CompletionTask => base.CompletionTask;
		public TaskAwaiter<ModalDialogOutput<TResult>> GetAwaiter() => CompletionTask.GetAwaiter();

		/// <summary>
		/// False fills the unused bool input.
		/// </summary>
		public ModalDialogOutputOnly() : base(false) { }

		public bool SetResult(bool okClicked, TResult result = default)
		{
			return SetResultInternal(okClicked, result);
		}
	}

	public class ModalDialogInput : ModalDialogInputBase<bool, bool>
	{
		public new Task<ModalDialogOutput> CompletionTask
		{
			get
			{
				return base.CompletionTask.ContinueWith(t => new ModalDialogOutput(t.Result.OkClicked));
			}
		}

		public TaskAwaiter<ModalDialogOutput> GetAwaiter() => CompletionTask.GetAwaiter();

		public ModalDialogInput() : base(false) { }

		public bool SetResult(bool okClicked)
		{
			return SetResultInternal(okClicked, false);
		}

		public static ModalDialogInputBuilder<TInput> Create<TInput>(TInput input)
		{
			return new ModalDialogInputBuilder<TInput>(input);
		}

		public static ModalDialogNoInputBuilder Create()
		{
			return new ModalDialogNoInputBuilder();
		}
	}

	/// <summary>
	/// Used to declare modal dialog input with some input parameter
	/// </summary>
	public readonly struct ModalDialogInputBuilder<TInput>
	{
		private readonly TInput input;

		public ModalDialogInputBuilder(TInput input)
		{
			this.input = input;
		}

		/// <summary>
		/// The out parameter receives the same instance that is returned, so a caller can capture
		/// it while chaining.
		/// </summary>
		public ModalDialogInput<TInput, TResult> WithResult<TResult>(out ModalDialogInput<TInput, TResult> self)
		{
			self = new ModalDialogInput<TInput, TResult>(input);
			return self;
		}

		public ModalDialogInputOnly<TInput> WithNoResult(out ModalDialogInputOnly<TInput> self)
		{
			self = new ModalDialogInputOnly<TInput>(input);
			return self;
		}
	}

	/// <summary>
	/// Used to declare modal dialog input with NO input parameter
	/// </summary>
	public readonly struct ModalDialogNoInputBuilder
	{
		public ModalDialogOutputOnly<TResult> WithResult<TResult>(out ModalDialogOutputOnly<TResult> self)
		{
			self = new ModalDialogOutputOnly<TResult>();
			return self;
		}

		public ModalDialogInput WithNoResult(out ModalDialogInput self)
		{
			self = new ModalDialogInput();
			return self;
		}
	}
}
