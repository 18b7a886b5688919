// Stand-in for UnityEngine.Light: nothing is lit; the light keeps its intensity, colour and range.
namespace UnityEngine
{
    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
        public float range { get; set; } = 10f;
        public LightType type { get; set; } = LightType.Point;
    }
}
