using UnityEngine;

//界面展示用模型上的脚本
public class ModelMono : MonoBehaviour
{
}
