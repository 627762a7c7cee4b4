/*
 * Sets a static Instance in Awake and marks its object DontDestroyOnLoad. OnOpen and OnClose
 * switch the loading screen, while OpenLoading, SetLoadingAlpha and HideLoading show, fade and
 * hide a separate mask.
 */
using UnityEngine;

//加载界面：进房间时的加载画面，切关卡时渐变的遮罩；跨场景常驻
public class LoadingCanvas : MonoBehaviour
{
    public static LoadingCanvas Instance;

    public GameObject goLoading;
    public CanvasGroup loadingMask;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void OnOpen()
    {
        goLoading.SetActive(true);
    }

    public void OnClose()
    {
        goLoading.SetActive(false);
    }

    public void OpenLoading(float alpha)
    {
        loadingMask.gameObject.SetActive(true);
        SetLoadingAlpha(alpha);
    }

    public void SetLoadingAlpha(float alpha)
    {
        loadingMask.alpha = alpha;
    }

    public void HideLoading()
    {
        loadingMask.gameObject.SetActive(false);
    }
}
