/*
 * One season pass task row. SetData shows the name, description and progress, then picks a layout
 * from the task status, and the claim button sends the stored task ID to the manager.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class WndItemSPTaskMono : MonoBehaviour
{
    public Image imgBg;
    public TextMeshProUGUI txtName;
    public TextMeshProUGUI txtDesc;
    public Slider slider;
    public TextMeshProUGUI txtProgress;

    [Space]
    public GameObject goGet;
    public GameObject goMask;
    public TextMeshProUGUI txtReward;
    public TextMeshProUGUI txtNumber;
    public TextMeshProUGUI txtState;
    public GameObject goGetTip;

    [Space]
    public GameObject goRecved;
    public TextMeshProUGUI txtRecved;

    /// <summary>
    /// Nonzero only while the shown task is claimable. It is what the claim button sends.
    /// </summary>
    int taskId;

    private void Awake()
    {
        CommonFunction.SetButtonClick(goGet, RecvOnClick);

        CommonFunction.SetObjActive(goGetTip, false);
    }

    public void SetData(MgrSeasonPass.SeasonTask info)
    {
        // Cleared first so a reused row never keeps an old task's claim ID.
        taskId = 0;
        CommonFunction.SetText(txtName, info.Data.GetName());
        CommonFunction.SetText(txtDesc, info.Data.GetDesc());
        CommonFunction.SetText(txtProgress, string.Format("{0}/{1}", info.Num, info.Data.Num));
        // Progress fraction; for example, 3 of 5 gives 0.6.
        slider.value = (float)info.Num / info.Data.Num;

        // Status 2 means the reward is taken: the received label shows and the claim button hides.
        if (info.Status == 2)
        {
            CommonFunction.SetObjActive(goRecved, true);
            CommonFunction.SetText(txtRecved, 2120);
            CommonFunction.SetObjActive(goGet, false);
            return;
        }

        CommonFunction.SetObjActive(goRecved, false);
        CommonFunction.SetText(txtReward, 2119);
        CommonFunction.SetText(txtNumber, "x" + info.Data.RewardPoints);

        // Status 1 is claimable, so the mask is off and the ID is stored. Any other status shows
        // the masked button with state text 2122.
        if (info.Status == 1)
        {
            CommonFunction.SetText(txtState, 2121);
            CommonFunction.SetObjActive(goMask, false);
            taskId = info.Id;
        }
        else
        {
            CommonFunction.SetText(txtState, 2122);
            CommonFunction.SetObjActive(goMask, true);
        }

        CommonFunction.SetObjActive(goGet, true);
    }

    void RecvOnClick(object obj)
    {
        // Plays the fly effect from this button before requesting the reward.
        if (taskId > 0)
        {
            WndSeasonPass.Instance.PlayTaskRewardAni(goGet.transform);
            MgrSeasonPass.Instance.GetTaskReward(taskId);
        }
    }
}
