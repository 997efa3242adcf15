/*
 * Base of every debug step: a step runs a fixed pipeline of copying resources, preparing a model,
 * writing it to disk and processing it. Each stage is guarded by a state value that only moves
 * forward through UpdateStateIfNeeded. Subclasses override the ...Internal hooks, and
 * ProcessStepAsync drives them on a thread-pool task, then always runs Cleanup. Child steps live
 * in Items, which can be assigned once, and Dispose recurses into them. StateChanged fires on
 * every real state change so a view can follow progress.
 */
using System;
using System.Collections.Immutable;
using System.Threading;
using System.Threading.Tasks;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Processing;
using TemplateDebugger.Core.Model;

namespace TemplateDebugger.Core.Model.Steps;

using PhotoTestTool2.TemplateExport;

internal abstract class StepBase : IDisposable
{
    /// <summary>
    /// Stays 0 until Items is first set; CompareExchange flips it to 1, so a second assignment
    /// throws, even when it comes from another thread.
    /// </summary>
    private int itemsAssigned;
    private volatile StepState state;
    private ImmutableList<StepBase> items = ImmutableList<StepBase>.Empty;

    public ImmutableList<StepBase> Items
    {
        get => this.items;
        internal set
        {
            if (Interlocked.CompareExchange(ref this.itemsAssigned, 1, 0) != 0)
            {
                throw new InvalidOperationException("Items can be assigned only once.");
            }
            this.items = value;
        }
    }

    private readonly object stateLockObj = new object();

    public event EventHandler? StateChanged;
    public string Name { get; set; } = "DEFAULT NAME";
    public StepDescription Description { get; set; } = "DEFAULT DESCRIPTION";
    public virtual string? ResultPath { get; protected set; }
    public bool StepProcessed { get; protected set; }

    protected TemplateContext ctx { get; }

    public StepState State
    {
        get => this.state;
        protected set
        {
            // Setting the same value again raises no StateChanged.
            if (this.state == value)
                return;

            this.state = value;
            this.StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Moves the state only forward, relying on the ordering of StepState values. With the state at
    /// ModelPrepared, a request for ResourcesCopying returns false and the caller skips its stage.
    /// The lock makes the check and the set a single step for concurrent callers.
    /// </summary>
    private bool UpdateStateIfNeeded(StepState newValue)
    {
        lock (this.stateLockObj)
        {
            if (this.State >= newValue)
                return false;
            this.State = newValue;
            return true;
        }
    }

    public virtual string? Message { get; protected set; }

    protected StepBase(TemplateContext ctx)
    {
        this.ctx = ctx;
    }

    // copying resources like images to some temp folder
    protected virtual void CopyResourcesInternal(CancellationToken token)
    { /* nothing to do by default*/
    }

    protected virtual void CopyResources(CancellationToken token)
    {
            // False means this stage or a later one was already reached, so the work is not
            // repeated.
            if (!this.UpdateStateIfNeeded(StepState.ResourcesCopying))
                return;
            try
            {
                this.CopyResourcesInternal(token);
            }
            catch (OperationCanceledException)
            {
                // On cancellation the state returns to NotProcessed so the step can be run again;
                // other exceptions pass up unchanged to ProcessStepInternalAsync.
                this.State = StepState.NotProcessed;
                throw;
            }
            this.State = StepState.ResourcesReady;
    }

    // modifying model: copying original inserttemplate into temp folder, change it's content...
    protected virtual void PrepareModelInternal(CancellationToken token)
    { /* nothing to do by default*/
    }

    protected virtual void PrepareModel(CancellationToken token)
    {
        // Stages must run in order; this check catches a call made before resources are ready.
        if (this.State < StepState.ResourcesReady)
            throw new InvalidOperationException("Call CopyResources first.");
        if (!this.UpdateStateIfNeeded(StepState.PreparingModel))
            return;
            try
            {
                this.PrepareModelInternal(token);
            }
            catch (OperationCanceledException)
            {
                this.State = StepState.NotProcessed;
                throw;
            }
            this.State = StepState.ModelPrepared;
    }

    // actually write prepared model to disk
    protected virtual void WriteModelInternal(CancellationToken token)
    { /* nothing to do by default*/
    }

    protected virtual void WriteModel(CancellationToken token)
    {
        if (this.State < StepState.ModelPrepared)
            throw new InvalidOperationException("Call PrepareModel first");
        if (!this.UpdateStateIfNeeded(StepState.WritingModelOnDisk))
            return;
            try
            {
                this.WriteModelInternal(token);
            }
            catch (OperationCanceledException)
            {
                this.State = StepState.NotProcessed;
                throw;
            }
            this.State = StepState.ModelReadyOnDisk;
    }

    // here we are processing a model e. g. calling some ImageProcessingWrapper
    protected virtual async Task ProcessInternalAsync(CancellationToken token)
    {
        await Task.CompletedTask;
    }

    protected virtual async Task ProcessAsync(CancellationToken token)
    {
        if (!this.UpdateStateIfNeeded(StepState.Processing))
            return;
            try
            {
                await this.ProcessInternalAsync(token).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                this.State = StepState.NotProcessed;
                throw;
            }
            this.State = StepState.Processed;
    }

    public virtual async Task ProcessStepAsync(CancellationToken token)
    {
        // Any state past NotProcessed means a run has started or finished, so a second call
        // returns at once; only a reset to NotProcessed allows a rerun.
        if (this.State > StepState.NotProcessed)
        {
            // already started
            return;
        }

        // Task.Run moves the synchronous copy, prepare and write stages off the caller's thread;
        // passing the token also stops the task from starting if cancellation was already
        // requested.
        await Task.Run(async () => { await this.ProcessStepInternalAsync(token).ConfigureAwait(false); }, token).ConfigureAwait(false);
    }

    private async Task ProcessStepInternalAsync(CancellationToken token)
    {
        if (!this.UpdateStateIfNeeded(StepState.Init))
            return;
        try
        {
            // Checks between stages let cancellation stop the pipeline at stage boundaries as well
            // as inside the hooks.
            token.ThrowIfCancellationRequested();
            this.CopyResources(token);
            token.ThrowIfCancellationRequested();
            this.PrepareModel(token);
            token.ThrowIfCancellationRequested();
            this.WriteModel(token);
            token.ThrowIfCancellationRequested();
            await this.ProcessAsync(token);
        }
        catch (OperationCanceledException)
        {
            // ResetState(false) keeps a Processed state and otherwise returns the step to
            // NotProcessed.
            this.ResetState(false);
        }
        catch (Exception ex)
        {
            // A failure at any stage is reported through Message, and the step is marked
            // Processed, so it counts as finished and ProcessStepAsync does not rerun it.
            this.Message = ex.Message;
            this.State = StepState.Processed;
        }
        finally
        {
            try
            {
                // Cleanup runs after success, failure and cancellation; its own errors are
                // swallowed so they cannot replace the step's outcome.
                this.Cleanup();
            }
            catch (Exception)
            {
                // ignore
            }
        }
    }

    protected virtual void ResetState(bool resetProcessed)
    {
        // With resetProcessed false, a finished step keeps its Processed state.
        if (!resetProcessed && this.State == StepState.Processed)
            return;
        this.State = StepState.NotProcessed;
    }

    protected void Cleanup()
    {
        this.CleanupInternal();
    }

    protected virtual void CleanupInternal()
    { /* nothing to do by default*/
    }

    protected virtual void Dispose(bool disposing)
    {
        // Cleans up this step and then disposes every child in Items, so disposing a root step
        // disposes the whole tree.
        this.CleanupInternal();
        this.Items.ForEach(i => { i.Dispose(disposing); });
    }

    public void Dispose()
    {
        this.Dispose(true);
    }
}
