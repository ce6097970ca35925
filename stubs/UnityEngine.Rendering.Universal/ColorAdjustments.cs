// Stand-in for UnityEngine.Rendering.Universal.ColorAdjustments (Universal render pipeline): the
// colour-adjustment override of a volume; postExposure is in EV (0: no change).
namespace UnityEngine.Rendering.Universal
{
    public class ColorAdjustments : VolumeComponent
    {
        public FloatParameter postExposure = new FloatParameter(0f);
    }
}
