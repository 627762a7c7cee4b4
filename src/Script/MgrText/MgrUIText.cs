/*
 * Keeps one persistent instance that swaps the font of every TextMeshPro text gathered by a
 * UITextCollecter: fontzhTW when the stored language is "Chinese2", fontDefault otherwise. Init
 * supplies the collecter and applies the font at once, and later "RefreshLocalText" events reapply
 * it.
 */
using TMPro;
using UnityEngine;

public class MgrUIText : MonoBehaviour
{
    public static MgrUIText Instance;

    public TMP_FontAsset fontDefault;
    public TMP_FontAsset fontzhTW;

    [Space]
    public UITextCollecter collecter;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(transform.gameObject);
        }
    }

    private void RefreshFont()
    {
        if (collecter == null)
        {
            return;
        }

        // Texts are gathered again on each refresh, and destroyed entries are skipped.
        collecter.GetAllText();
        var font = GetFont();
        foreach (var textPro in collecter.texts)
        {
            if (textPro == null)
                continue;
            textPro.font = font;
        }
    }

    public TMP_FontAsset GetFont()
    {
        if (GameDataManager.SystemLanguage == "Chinese2")
        {
            return fontzhTW;
        }

        return fontDefault;
    }

    public void Init(UITextCollecter _collecter)
    {
        if (_collecter == null)
        {
            return;
        }

        collecter = _collecter;
        RefreshFont();
    }

    private void Start()
    {
        Messenger.AddListener("RefreshLocalText", RefreshFont);
    }

    private void OnDestroy()
    {
        // Unsubscribing keeps a destroyed manager from staying registered on the event.
        Messenger.RemoveListener("RefreshLocalText", RefreshFont);
    }
}
