/*
 * Builds the filter chain for one inserted image. The chain is the original-image step followed by
 * one SingleMethodStep per method, each also registered on the context, all grouped under a proxy
 * named Фильтры. The proxy reports the last step's state and result. As a model step it clears the
 * current insert image's displacement map after the base preparation.
 */
using PhotoTestTool2.TemplateExport.Xml;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;

namespace TemplateDebugger.Core.Model.Steps
{
    internal abstract class MethodsStep : DisplacementMapStep
    {
        protected MethodsStep(InsertImageContext ctx)
            : base(ctx)
        {
        }

        public static StepBase Create(InsertImageContext ctx)
        {
            var steps = new List<StepBase> { ctx.GetOriginalImageStep() };
            foreach (var method in ctx.OriginalInsertImage.MethodsList)
            {
                var methodStep = SingleMethodStep.Create(ctx, method.Order);
                ctx.AddMethodStep(methodStep);
                steps.Add(methodStep);
            }

            // steps.Last() is the last method step, or the original image step when MethodsList is
            // empty.
            var proxy = ProxyStep.Create(ctx, steps.Last(), "Фильтры", string.Empty);
            proxy.Items = steps.ToImmutableList();

            return proxy;
        }

        protected override void PrepareModelInternal(CancellationToken token)
        {
            base.PrepareModelInternal(token);
            if (CurrentInsertImage is null)
            {
                throw new InvalidOperationException();
            }
            // This runs after base preparation, so the null here overrides whatever that
            // preparation left in DisplacementMap.
            CurrentInsertImage.DisplacementMap = null;
        }
    }
}
