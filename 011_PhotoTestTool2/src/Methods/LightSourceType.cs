/*
 * The kind of a light source, held in LightSource.Type.
 */
namespace PhotoTestTool2.Methods;

public enum LightSourceType
{
    Omni,
    Parallel,
    Spot,
}
