/*
 * Turns the image-file parameters of a template insert method into resource-image substeps. A
 * fixed table maps a method name to the parameters that hold image file names, each with a display
 * label. GetImageSubsteps looks up the method and reads its parameters through
 * MigrationService.EnumerateParameters. It then builds one ResourcesImageStep for each listed
 * parameter it finds. Methods not in the table give an empty list.
 */
using PhotoTestTool2.Project;
using PhotoTestTool2.TemplateExport.Xml;

using System;
using System.Collections.Generic;
using System.Linq;

namespace TemplateDebugger.Core.Model.Steps
{
    internal static class MethodImageStep
    {
        /// <summary>
        /// Method names are looked up with default case-sensitive comparison, while parameter names
        /// are matched case-insensitively below. ToDictionary only recasts each List as
        /// IReadOnlyList so the field can use the read-only interface type.
        /// </summary>
        private static readonly IReadOnlyDictionary<string, IReadOnlyList<MethodImageData>> methodImages =
            new Dictionary<string, List<MethodImageData>>
            {
                ["sticker"] = new List<MethodImageData> { new("image", "Стикер") },
                ["face_warp"] = new List<MethodImageData> { new("warp_image", "Сетка для морфинга лица") },
                ["light_artist"] = new List<MethodImageData> { new("reflect_bitmap", "Маска отражения"), new("landscape_bitmap", "Маска текстуры") },
                ["color_transfer"] = new List<MethodImageData> { new("style_image", "Изображение-образец") }
            }.ToDictionary(x => x.Key, x => x.Value as IReadOnlyList<MethodImageData>);

        /// <summary>
        /// The label becomes the step name (empty if null). With the file name in parentheses it
        /// also becomes the description, and SetDescription keeps any non-ASCII file name warning.
        /// </summary>
        private static ResourcesImageStep CreateImageStep(TemplateContext ctx, string imageName, string imageType)
        {
            var step = ResourcesImageStep.Create(ctx, imageName);
            step.Name = imageType ?? "";
            step.SetDescription(imageType + " (" + imageName + ")");
            return step;
        }
        public static IEnumerable<StepBase> GetImageSubsteps(TemplateContext ctx, InsertMethod method)
        {
            var result = new List<StepBase>();
            try
            {
                if (methodImages.TryGetValue(method.Name, out var imageParams))
                {
                    var methodParameters = MigrationService.EnumerateParameters(method.Parameters).ToList();
                    foreach (var imgParam in imageParams)
                    {
                        // Item1 is the parameter name and Item2 its value, which is used as the
                        // resource file name. For light_artist, reflect_bitmap and
                        // landscape_bitmap each yield a step when present, in table order.
                        var param = methodParameters.FirstOrDefault(x => x.Item1.Equals(imgParam.ParamName, StringComparison.OrdinalIgnoreCase));
                        if (param != null)
                        {
                            result.Add(CreateImageStep(ctx, param.Item2, imgParam.Description));
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // This is also reached after a swallowed exception, so callers get whatever steps were
            // built before the failure.
            return result;
        }

        private class MethodImageData
        {
            public MethodImageData(string paramName, string description)
            {
                ParamName = paramName;
                Description = description;
            }

            public string ParamName { get; }
            public string Description { get; }

        }
    }
}
