/*
 * Confirmation panel for leaving a fight. Its texts are reloaded each time it is enabled. OK sets
 * the game mode's state to MissionEnd and then exits the game; Cancel only hides the panel.
 */
using TMPro;
using UnityEngine;
public class WndConfirm : MonoBehaviour
{
    public GameObject BtnCancel;
    public TextMeshProUGUI txtCancel;
    public GameObject BtnOk;
    public TextMeshProUGUI txtOk;
    public TextMeshProUGUI TipsText;
    private void Start()
    {
        CommonFunction.SetButtonClick(BtnOk, ClickOK);
        CommonFunction.SetButtonClick(BtnCancel, ClickCancel);

    }


    /// <summary>
    /// Runs every time the panel is shown, so the texts follow the current language.
    /// </summary>
    void OnEnable()
    {
        TipsText.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2084);
        txtCancel.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1202);
        txtOk.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1201);
    }

    public void Active(bool active)
    {
        gameObject.SetActive(active);
    }

    public void ClickOK(GameObject go)
    {
        // The state is set to MissionEnd before ExitGame is called.
        GameModeManager.Instance.GameMode.SetModeState(GameModeBase.ModeState.MissionEnd);
        GameModeManager.Instance.GameMode.ExitGame();
    }

    public void ClickCancel(GameObject go)
    {
        Active(false);
    }
}
