/*
 * Supplies localized display names for layer types and default names for new layers, and sorts
 * layer names into kinds by their prefix. Sticker and image default names pick the English or the
 * localized prefix from the current UI culture. The Is...Name checks accept both spellings,
 * ignoring case, so a name created under one culture is still recognized after the culture
 * changes.
 */
using System.Collections.Generic;
using PhotoTestTool2.Localization;
using PhotoTestTool2.Properties;

namespace PhotoTestTool2.Entities
{
    public static class Layers
    {
        public const string stickerPrefix = "Стикер";
        public const string stickerPrefixEn = "Sticker";
        public const string imagePrefix = "Изображение";
        public const string imagePrefixEn = "Image";

        public static string GraphicLayerTypeName => StringResources.LayerTypeNameGraphic;
        public static string UserImageLayerTypeName => StringResources.LayerTypeNameUserPhoto;
        public static string SpriteLayerTypeName => StringResources.LayerTypeNameSprite;
        public static string MaskLayerTypeName => StringResources.LayerTypeNameMask;
        public static string DisplacementMapLayerTypeName => StringResources.LayerTypeNameDisplacementMap;
        public static string ImageLayerTypeName => StringResources.LayerTypeNameImage;
        public static string FaceWarpMeshLayerTypeName => StringResources.LayerTypeNameFaceWarpMesh;

        /// <summary>
        /// Evaluated on every read, so a UI culture change affects names made afterwards; the
        /// default name is just the bare prefix.
        /// </summary>
        public static string StickerDefaultPrefix => LocalizationUtils.IsEnglishUICulture() ? stickerPrefixEn : stickerPrefix;
        public static string StickerDefaultName => StickerDefaultPrefix;

        public static bool IsStickerName(string name)
        {
            // Both spellings are tested whatever the current culture is; a null name throws
            // NullReferenceException.
            return name.StartsWith(stickerPrefix, System.StringComparison.OrdinalIgnoreCase) ||
                   name.StartsWith(stickerPrefixEn, System.StringComparison.OrdinalIgnoreCase);
        }

        public static string ImageDefaultPrefix => LocalizationUtils.IsEnglishUICulture() ? imagePrefixEn : imagePrefix;
        public static string ImageDefaultName => ImageDefaultPrefix;

        public static bool IsImageLayerName(string name)
        {
            return name.StartsWith(imagePrefix, System.StringComparison.OrdinalIgnoreCase) ||
                   name.StartsWith(imagePrefixEn, System.StringComparison.OrdinalIgnoreCase);
        }

        public static string FaceWarpMeshDefaultPrefix => "FWM";
        /// <summary>
        /// Gives "FWM " followed by the localized type name, which still starts with the fixed
        /// "FWM" prefix and so matches IsFaceWarpMeshLayerName in any culture.
        /// </summary>
        public static string FaceWarpMeshDefaultName => FaceWarpMeshDefaultPrefix + " " + FaceWarpMeshLayerTypeName;

        public static bool IsFaceWarpMeshLayerName(string name)
        {
            return name.StartsWith(FaceWarpMeshDefaultPrefix, System.StringComparison.OrdinalIgnoreCase);
        }

        public static string GraphicLayerDefaultName => StringResources.GraphicLayerDefaultName;
        /// <summary>
        /// Any name that is neither a sticker nor an image counts as graphic, including an empty
        /// string and names starting with "FWM".
        /// </summary>
        public static bool IsGraphicLayerName(string name) => !IsStickerName(name) && !IsImageLayerName(name);

        public static IEnumerable<string> EnumerateAllLayersPrefixes()
        {
            // Yields the sticker pair, then the image pair, then the face-warp-mesh prefix; the
            // graphic default name has no prefix and is not yielded.
            yield return stickerPrefix;
            yield return stickerPrefixEn;
            yield return imagePrefix;
            yield return imagePrefixEn;
            yield return FaceWarpMeshDefaultPrefix;
        }
    }
}
