/*
 * A component with no methods; it only stores the material and the values.
 */
using UnityEngine;

//镜头后处理（泛光与调色）参数，挂在渲染模型的相机上
public class MobilePostProcessing : MonoBehaviour
{
    public Material material;
    public float BlurAmount;
    public bool ImageFiltering;
    public float Contrast;
    public float Brightness;
    public float Saturation;
    public float Exposure;
    public float Gamma;
}
