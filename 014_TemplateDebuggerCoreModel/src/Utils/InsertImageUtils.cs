/*
 * Helpers for building debug layers and splitting mask formulas. GetStagesOfCompositeMask peels
 * operands off a formula from the right, using the operator set. The layer factories wrap
 * serialized clones of three static methods that turn an image black, white or solid red. The
 * ImageSharp helpers rewrite an image file as a solid-colour PNG of the same size.
 */
using System.Collections.ObjectModel;
using PhotoTestTool2.Methods;
using PhotoTestTool2.TemplateExport.Xml;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Processing;
using SixLabors.ImageSharp.Drawing.Processing;

namespace TemplateDebugger.Core.Model.Utils;

public static class InsertImageUtils
{
    private static readonly char[] Operations = ['+', '*', '-', '/', '^'];
    private static readonly SQMethodBase BlackMethod = CreateBlackMethod();
    private static readonly SQMethodBase WhiteMethod = CreateWhiteMethod();
    private static readonly SQMethodBase RedMethod = CreateRedMethod();

    private static (string Curr, string Next) CutLastMask(string source)
    {
        // LastIndexOf gives -1 for an absent operator, so the maximum is the last operator of any
        // kind. "a+b*!c" is cut at '*' into current "!c" and remainder "a+b"; with no operator,
        // the whole string is current and the remainder is empty.
        int delimiterIndex = Operations.Select(c => source.LastIndexOf(c)).DefaultIfEmpty(-1).Max();
        return delimiterIndex == -1 ? (source, String.Empty) : (source[(delimiterIndex + 1)..], source[..delimiterIndex]);
    }

    public static ReadOnlyCollection<(string Description, string MaskName, string MaskFormulaName)>
        GetStagesOfCompositeMask(string source)
    {
        var parts = new List<(string Description, string MaskName, string MaskFormulaName)>();

        string next = source;
        // Each pass records the formula so far, the operand without '!' and the raw operand.
        // "a+!b" yields, after reversal, ("","",""), ("a","a","a"), ("a+!b","b","!b").
        while (true) {
            var (curr, n) = CutLastMask(next);
            if (String.IsNullOrEmpty(curr)) {
                break;
            }

            parts.Add((next, curr.Replace("!", String.Empty), curr));
            next = n;
        }

        // This stage with empty names ends up first; its description is empty unless the formula
        // ends in an operator, as "a+" gives only ("a+","","").
        parts.Add((next, String.Empty, String.Empty));
        parts.Reverse();
        return parts.AsReadOnly();
    }

    private static void ImageToSolidColorPng(string source, string destination, SixLabors.ImageSharp.Color color)
    {
        using SixLabors.ImageSharp.Image image = SixLabors.ImageSharp.Image.Load(source);
        image.Mutate(x => x.Clear(color));
        image.SaveAsPng(destination);
    }

    public static void ImageToTransparent(string source, string destination)
    {
        ImageToSolidColorPng(source, destination, SixLabors.ImageSharp.Color.Transparent);
    }

    /// <summary>
    /// The white effect is two adjustment methods at consecutive orders; black and red use one
    /// method each. Each call serializes a Clone() of the shared static method.
    /// </summary>
    private static InsertMethod[] GetWhiteMethods(int order)
    {
        return [SerializeMethod(WhiteMethod.Clone(), order), SerializeMethod(WhiteMethod.Clone(), order + 1)];
    }

    private static InsertMethod[] GetBlackMethods(int order)
    {
        return [SerializeMethod(BlackMethod.Clone(), order)];
    }

    private static InsertMethod[] GetRedMethods(int order)
    {
        return [SerializeMethod(RedMethod.Clone(), order)];
    }

    private static SQMethodBase CreateBlackMethod()
    {
        return new SQMethodLuminosity { Value = -100, UseHsv = false, SetLevel = false };
    }

    private static SQMethodBase CreateWhiteMethod()
    {
        return new SQMethodAdjustments(
            0f,
            100,
            5,
            2,
            10,
            0f
        );
    }

    private static SQMethodBase CreateRedMethod()
    {
        // Both gradient stops are red, so every tone maps to red.
        return new SQMethodGradientMap()
        {
            ColorPoints =
            [
                new SQMethodGradientMap.ColorPoint(System.Drawing.Color.Red, 0),
                new SQMethodGradientMap.ColorPoint(System.Drawing.Color.Red, 100)
            ],
        };
    }

    private static InsertMethod SerializeMethod(SQMethodBase method, int order)
    {
        string methodName = method.Name;
        string methodParams = method.GetParamsString(false);
        return new InsertMethod(order, methodName, methodParams);
    }

    /// <summary>
    /// The factories give layers Id 1 by default, methods starting at order 1 and no frame index;
    /// DetectionMaskStep renumbers the Ids after building its layers.
    /// </summary>
    public static InsertImage CreateWhiteLayer(uint id = 1)
    {
        return new InsertImage { MethodsList = GetWhiteMethods(1), FrameIndex = null, Id = id };
    }

    public static InsertImage CreateBlackLayer(uint id = 1)
    {
        return new InsertImage { MethodsList = GetBlackMethods(1), FrameIndex = null, Id = id };
    }

    public static InsertImage CreateRedLayer(uint id = 1)
    {
        return new InsertImage { MethodsList = GetRedMethods(1), FrameIndex = null, Id = id };
    }
}
