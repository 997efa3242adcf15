/*
 * Builds names for dynamic masks. Detection names join the lowercased mask kind, an optional parts
 * suffix and the image index. Output names fill an invariant-culture template with the frame
 * index, mask kind, parts, orientation suffix and insert image id. Both builders share
 * GetMaskPartsString, so both get the same validation.
 */
using System;
using System.Globalization;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Entities
{
    public static class MaskDetection
    {
        public static string GetDetectionMaskName(short imageIndex, DynamicMaskType maskType)
        {
            var maskKind = maskType.MaskKind.ToString().ToLowerInvariant();
            var maskPartsString = GetMaskPartsString(maskType);
            var imageIndexString = imageIndex.ToString(CultureInfo.InvariantCulture);
            // Example: kind faceSegments, parts 5, image index 2 gives "facesegments_5_2"; with
            // zero parts on another kind, the middle part is empty.
            return maskKind + maskPartsString + "_" + imageIndexString;
        }
        
        public static string GetOutputMaskName(int frameIndex, uint insertImageId, DynamicMaskType maskType, TemplateOrientation orientation)
        {
            var orientationString = orientation.GetSuffix();
            var maskKind = maskType.MaskKind.ToString().ToLowerInvariant();
            var maskPartsString = GetMaskPartsString(maskType);
            return string.Format(CultureInfo.InvariantCulture,
                "frame_{0}_dmask_{1}{2}_out_{3}_{4}",
                frameIndex, maskKind, maskPartsString, orientationString, insertImageId);
        }
        
        private static string GetMaskPartsString(DynamicMaskType maskType)
        {
            // A faceSegments mask requires at least one part; zero throws ArgumentException, with
            // the parameter name as its message.
            if (maskType.MaskKind == DynamicMaskKind.faceSegments && maskType.MaskParts == 0)
                throw new ArgumentException(nameof(maskType));

            if (maskType.MaskParts == 0)
                return string.Empty;

            // The parts value is written as a decimal number after the ulong cast, with a leading
            // underscore, e.g. 5 becomes "_5".
            return "_" + ((ulong)maskType.MaskParts).ToString().ToLowerInvariant();
        }
    }
}
