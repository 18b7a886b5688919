/*
 * Marker field attribute with no data, used only by its type.
 */
namespace UnityEngine.PostProcessing
{
    public sealed class TrackballGroupAttribute : PropertyAttribute {}
}
