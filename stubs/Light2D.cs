// Stand-in for the render pipeline's 2D light: it keeps its radius and intensity, and lights
// nothing.
namespace UnityEngine.Experimental.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public float pointLightOuterRadius = 1;
        public float intensity = 1;
    }
}
