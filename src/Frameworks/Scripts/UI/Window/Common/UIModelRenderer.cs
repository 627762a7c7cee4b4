/*
 * Renders one 3D model off-screen into a RenderTexture and shows it through a RawImage. Create
 * places a host far from the scene, builds a disabled orthographic camera that sees only layer 5
 * and draws into a new texture, and points the target's RawImage at it. SetModel reparents a model
 * under the host, moves it onto layer 5 and fits the camera to its height. Update runs the random
 * idle cycle once RandomIdel fills its range, and activates the camera object only while a corner
 * of the RawImage is in the UI camera's view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI 模型类
/// </summary>
public class UIModelRenderer : MonoBehaviour
{
    /// <summary>
    /// For the Texture of the RawImageComponet
    /// </summary>
    public RenderTexture Texture { get; private set; }

    private Camera m_camera;

    private GameObject m_goCamera;

    private GameObject m_goModel;

    /// <summary>
    /// 显示的模型 通过该对象 可以获取动画等信息
    /// </summary>
    public GameObject Model
    {
        get { return m_goModel; }
    }

    /// <summary>
    /// 摄像机
    /// </summary>
    public Camera Camera
    {
        get { return m_camera; }
    }

    private Animator m_animator;
    private string m_defaultClip;
    private RectTransform rectTexture;
    private MobilePostProcessing bloom;

    /// <summary>
    /// Shared by every instance: each Create places its host at x = offset and then adds 1000, so
    /// the first host sits at (0, 2000, 0) and the second at (1000, 2000, 0), keeping models and
    /// cameras apart.
    /// </summary>
    private static float offset = 0;

    public static UIModelRenderer Create(GameObject target, int width = 512, int height = 512, float imgScale = 1, bool raycast = false)
    {
        var go = new GameObject("UIModelRenderer");
        go.transform.localEulerAngles = Vector3.up * 180;
        go.transform.position = new Vector3(offset, 2000, 0);
        offset += 1000;

        UIModelRenderer renderer = go.GetComponent<UIModelRenderer>();
        if (renderer == null)
        {
            renderer = go.AddComponent<UIModelRenderer>();
        }

        // Must run before the texture is handed to the RawImage below, since SetCameraTexture is
        // where Texture is created.
        renderer.SetCameraTexture(width, height);

        renderer.rectTexture = target.transform as RectTransform;
        RawImage img = target.GetComponent<RawImage>();
        if (img == null)
        {
            img = target.AddComponent<RawImage>();
        }

        img.raycastTarget = raycast;
        // On-screen size is the texture size times imgScale, e.g. 512 x 512 at 0.5 shows as 256 x
        // 256 while the texture stays 512.
        img.rectTransform.sizeDelta = new Vector2(width, height) * imgScale;
        img.transform.localScale = Vector3.one;
        img.texture = renderer.Texture;

        return renderer;
    }

    static Material BloomMaterial = new Material(Shader.Find("SupGames/Mobile/PostProcess"));

    public void SetCameraTexture(int width, int height)
    {
        // ARGB32 keeps alpha, so with the clear colour at alpha 0 the areas around the model stay
        // transparent in the RawImage.
        Texture = new RenderTexture(width, height, 16, RenderTextureFormat.ARGB32);
        Texture.antiAliasing = 2;
        Texture.useMipMap = false;
        Texture.filterMode = FilterMode.Bilinear;

        m_goCamera = new GameObject("Camera");
        m_goCamera.SetActive(false);
        m_goCamera.transform.parent = transform;
        m_goCamera.transform.up = Vector3.up;
        // The host is turned 180 degrees, so host-local +z points along world -z. The camera sits
        // at a positive local z and looks along world +z back at the host origin, where a model
        // whose front is local +z faces it.
        m_goCamera.transform.forward = -transform.forward;

        m_camera = m_goCamera.AddComponent<Camera>();
        m_camera.clearFlags = CameraClearFlags.SolidColor;
        m_camera.backgroundColor = new Color(0, 0, 0, 0);
        // 1 << 5 = 32 selects only layer 5, which SetModel assigns to every part of the model.
        m_camera.cullingMask = 1 << 5;

        m_camera.farClipPlane = 1000;
        m_camera.nearClipPlane = 0.3f;
        m_camera.depth = -2;
        m_camera.orthographic = true;

        m_camera.targetTexture = Texture;
        m_camera.enabled = false;
    }

    public void SetModel(GameObject model, float modelHeight = 4, float scale = 0.9f, float offsetY = 0, float offsetZ = 5)
    {
        if (model == null)
        {
            m_camera.enabled = false;
            Destroy(m_goModel);
            return;
        }

        //先把之前的都删了
        if (m_goModel)
        {
            Destroy(m_goModel);
        }

        model.transform.SetParent(transform);
        model.transform.localScale = Vector3.one * scale;
        model.transform.localPosition = Vector3.zero;
        model.transform.localRotation = Quaternion.identity;
        m_goModel = model;
        m_animator = model.GetComponent<Animator>();

        Transform[] childs = model.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < childs.Length; i++)
        {
            childs[i].gameObject.layer = 5;
        }

        // With the defaults modelHeight 4, offsetY 0 and offsetZ 5, the camera sits at local (0,
        // 2, 5) with orthographicSize 2, so its view spans local y 0 to 4.
        m_goCamera.transform.localPosition = new Vector3(0, modelHeight / 2 + offsetY, offsetZ);
        m_camera.orthographicSize = modelHeight / 2;
        m_camera.enabled = true;
    }

    public void SetCameraOrthographic(bool value)
    {
        m_camera.orthographic = value;
    }

    public void SetCameraRotation(Vector3 v3)
    {
        m_camera.transform.localEulerAngles = v3;
    }

    public void SetCameraFieldOfView(float value)
    {
        m_camera.fieldOfView = value;
    }
    public void SetBloom(float threshold, float intensity, float blurSize, int blurIterations)
    {
        if (bloom == null)
        {
            bloom = m_goCamera.AddComponent<MobilePostProcessing>();
            bloom.material = BloomMaterial;
        }

        bloom.BlurAmount = 0.001f;
        bloom.ImageFiltering = true;
        bloom.Contrast = 0.33f;
        bloom.Brightness = -0.04f;
        bloom.Saturation = 0.09f;
        bloom.Exposure = -0.05f;
        bloom.Gamma = 0.04f;
    }

    public void Destroy()
    {
        if (Texture != null)
        {
            Destroy(Texture);
        }
        if (m_camera != null)
        {
            m_camera.targetTexture = null;
        }

        Texture = null;
        m_animator = null;
        Destroy(m_goModel);
        Destroy(gameObject);
    }

    public void SetDefaultClip(string clip)
    {
        m_defaultClip = clip;
    }

    public void Play(string clip = null)
    {
        if (m_animator != null)
        {
            m_animator.Play(string.IsNullOrEmpty(clip) ? m_defaultClip : clip);
        }
    }

    List<int> range = new List<int>();

    int curIdel;

    float nextTime = 0;

    /// <summary>
    /// Adds min..max inclusive, so the defaults give 1 to 6. nextTime is still 0, so the next
    /// Update replaces this clip with a random idle. Calling again appends the values once more.
    /// </summary>
    public void RandomIdel(int min = 1, int max = 6)
    {
        for (int i = min; i <= max; i++)
        {
            range.Add(i);
        }

        Play("Samba Dancing");
    }

    /// <summary>
    /// Picks any value in range except the current one, e.g. range 1..6 with curIdel 3 picks from
    /// 1, 2, 4, 5, 6.
    /// </summary>
    void PlayIdel()
    {
        List<int> ilist = new List<int>();
        foreach (var item in range)
        {
            if (item != curIdel)
            {
                ilist.Add(item);
            }
        }

        curIdel = ilist[RandomTool.Range(0, ilist.Count)];

        nextTime = 8;

        if (m_animator != null)
        {
            m_animator.SetTrigger("RandomTrigger");
            m_animator.SetInteger("RandomIlde", curIdel);
            // Interim wait based on the current state; the coroutine below replaces it once the
            // transition starts.
            nextTime = m_animator.GetCurrentAnimatorStateInfo(0).length;

            
            StartCoroutine(GetNextClipLength());
        }
    }

    IEnumerator GetNextClipLength()
    {
        // Waits frame by frame until layer 0 enters a transition, then sets nextTime to the next
        // clip length minus the transition's normalized time, e.g. 3 - 0.1 = 2.9.
        while (!m_animator.IsInTransition(0))
        {
            yield return null;
        }

        nextTime = m_animator.GetNextAnimatorStateInfo(0).length - m_animator.GetAnimatorTransitionInfo(0).normalizedTime;
    }

    private void Update()
    {
        if (range.Count > 0)
        {
            if (nextTime <= 0)
            {
                PlayIdel();
            }

            nextTime -= Time.deltaTime;
        }

        if(rectTexture != null)
        {
            if(uiCamera == null)
            {
                var canvas = GameObject.FindObjectOfType<Canvas>();
                uiCamera = canvas ? canvas.worldCamera : null;
            }
            else
            {
                corners = new Vector3[4];
                rectTexture.GetWorldCorners(corners);
                m_goCamera.SetActive(IsVisible(uiCamera, corners));
            }
        }
    }

    Vector3[] corners;
    Camera uiCamera;
    bool IsVisible(Camera camera, Vector3[] worldPositions)
    {
        Matrix4x4 vpMatrix = camera.cullingMatrix;

        foreach (Vector3 position in worldPositions)
        {
            Vector4 clipPos = position;
            clipPos.w = 1;
            Vector4 result = vpMatrix * clipPos;
            // cullingMatrix maps into clip space, where a point is inside the view when x, y and z
            // each lie strictly between -w and w; one such corner is enough.
            if 
            (
                result.w > result.x && -result.w < result.x &&
                result.w > result.y && -result.w < result.y && 
                result.w > result.z && -result.w < result.z
            )
            {
                return true;
            }
        }

        return false;
    }
}
