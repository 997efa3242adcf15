namespace SpriteLib;

/// <summary>
/// Detector point ids as the methods' parameters write them: face points 0..99 (the model's named
/// ones below, eye centres 92 and 93), refined (tattoo) face points from 3000, skeleton points from
/// 1000 (1000 + the detector's keypoint index), animal face points from 2000.
/// </summary>
public enum FacePoint
{
    ChinBottom = 0,
    JawLeft,
    JawRight,
    TempleLeft,
    TempleRight,
    LeftBrow,
    RightBrow,
    LeftEyeOuter,
    LeftEyeInner,
    RightEyeInner,
    RightEyeOuter,
    NoseBridge,
    NoseTip,
    MouthLeft,
    MouthRight,
    UpperLip,
    LowerLip,
    ForeheadTop,
    NeckLeft,
    NeckRight,
    LeftEyeCenter = 92,
    RightEyeCenter = 93,

    SkeletonNose = 1000,
    SkeletonNeck,
    SkeletonRightShoulder,
    SkeletonRightElbow,
    SkeletonRightWrist,
    SkeletonLeftShoulder,
    SkeletonLeftElbow,
    SkeletonLeftWrist,
    SkeletonRightHip,
    SkeletonRightKnee,
    SkeletonRightAnkle,
    SkeletonLeftHip,
    SkeletonLeftKnee,
    SkeletonLeftAnkle,
    SkeletonRightEye,
    SkeletonLeftEye,
    SkeletonRightEar,
    SkeletonLeftEar,

    AnimalLeftEar = 2000,
    AnimalRightEar,
    AnimalLeftEye,
    AnimalRightEye,
    AnimalNose,
    AnimalMouth
}
