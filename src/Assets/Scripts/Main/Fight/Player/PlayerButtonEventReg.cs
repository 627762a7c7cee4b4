/*
 * Connects the fight UI controls to a player. Awake stores the static instance and narrows the
 * control panel on wide screens. Init binds the movement joystick to the player's
 * PlayerMoveComponent, and InitSkillButtonByRune rebuilds skill components from rune skills. The
 * silence methods and SetActive toggle every entry in allSkillButtonJoystick. Init must run first,
 * because later calls read the static myPlayerCtrl it sets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

//按键响应
public class PlayerButtonEventReg : MonoBehaviour
{
    public static PlayerButtonEventReg instance;
    public GameObject UIObj;
    public NORRIVIK_JoyStick playerMoveJS;

    public static PlayerCtrl myPlayerCtrl;
    [HideInInspector]
    public List<SkillJsComponent> allSkillButtonJoystick = new List<SkillJsComponent>();
    [HideInInspector]
    public bool inSkillCancel;
    [HideInInspector]
    public bool inSilence = false;

    System.Action<bool> setSkillCancel;
    private int _mySkillCount;

    private int SkillButtonPosIndex;
    private void Awake()
    {
        instance = this;
        OnSelfAdaption();


    }

    private void OnSelfAdaption()
    {

        RectTransform rectTransform = UIObj.transform.parent.gameObject.GetComponent<RectTransform>();

        //获取分辨率
        float X = rectTransform.sizeDelta.x;
        float Y = rectTransform.sizeDelta.y;

        // Example: a 2400x1000 parent gives a ratio of 2.4. Y becomes 2000 and t1 becomes 200, so
        // the panel is inset 200 on each side and ends up 2000 wide, which is 2:1.
        if (((float)X / (float)Y) > 2f)
        {
            RectTransform SelfTransform = UIObj.GetComponent<RectTransform>();
            Y = Y * 2;
            var t1 = (X - Y) / 2;
            SelfTransform.offsetMin = new Vector2(t1, 0);
            SelfTransform.offsetMax = new Vector2(-t1, 0);
        }
    }


    public void Init(PlayerCtrl playerCtrl)
    {
        myPlayerCtrl = playerCtrl;


        // Clears every callback, including onTouchStart and OnUpdate, which are not reassigned
        // below. This keeps handlers bound by an earlier Init from firing.
        playerMoveJS.onMoveStart = null;
        playerMoveJS.onTouchEnd = null;
        playerMoveJS.onMove = null;
        playerMoveJS.onTouchStart = null;
        playerMoveJS.OnUpdate = null;

        // If MoveComponent is not a PlayerMoveComponent, the `as` cast yields null and the next
        // assignment throws.
        PlayerMoveComponent mc = myPlayerCtrl.MoveComponent as PlayerMoveComponent;
        playerMoveJS.onMoveStart = mc.JoyStickMoveStart;
        playerMoveJS.onTouchEnd = mc.JoyStickMoveEnd;
        playerMoveJS.onMove = mc.JoyStickControlMove;
        playerMoveJS._isUnityAxis = true;


    }

    public void InitSkillButtonByRune(SkillEntity[] skills)
    {

        // Destroys the objects from any previous build before the list is cleared and refilled.
        for (int i = 0; i < allSkillButtonJoystick.Count; i++)
        {
            Destroy(allSkillButtonJoystick[i].gameObject);

        }
        allSkillButtonJoystick.Clear();
        SkillButtonPosIndex = 0;
        int skillCount = skills.Length;
        for (int i = 0; i < 1; i++)
        {
            // Entries without rune data get no component and do not advance SkillButtonPosIndex.
            if (skills[i].RuneskillData == null) continue;
            // The component is added to the player's own GameObject and shares the movement
            // joystick.
            SkillEventComponent skillEvent = myPlayerCtrl.gameObject.AddComponent<SkillEventComponent>();
            skillEvent.RuneSkill = skills[i];
            skillEvent.joyStick = playerMoveJS;

            SkillButtonPosIndex++;

        }

    }


    /// <summary>
    /// Marks the pointer as over the cancel area and passes the new state to setSkillCancel if one
    /// is set.
    /// </summary>
    private void SkillCancelPointEnter(BaseEventData t)
    {
        inSkillCancel = true;
        if (setSkillCancel != null)
        {
            setSkillCancel(inSkillCancel);
        }
    }

    private void SkillCancelPointExit(BaseEventData t)
    {
        inSkillCancel = false;
        if (setSkillCancel != null)
        {
            setSkillCancel(inSkillCancel);
        }
    }
    /// <summary>
    /// 沉默废武功
    /// </summary>
    /// <param name="ignoreSkillID"></param>
    public void SilenceAllSkill(bool isSilence, int ignoreSkillID = 0)
    {
        // The flag is stored for every player, but only the local player's controls are changed
        // below.
        inSilence = isSilence;
        //仅本地执行
        if (myPlayerCtrl.OwnerID != PlayerCtrl.LocalPlayerInstance.OwnerID)
            return;

        for (int i = 0; i < allSkillButtonJoystick.Count; i++)
        {
            // An entry is skipped only when its skillInfo exists and its skillId equals
            // ignoreSkillID.
            if (allSkillButtonJoystick[i].skillEventComponent.skillInfo != null)
                if (allSkillButtonJoystick[i].skillEventComponent.skillInfo.skillId == ignoreSkillID)
                {
                    continue;
                }

            if (allSkillButtonJoystick[i].slienceShow_Trans != null)
                allSkillButtonJoystick[i].slienceShow_Trans.gameObject.SetActive(isSilence);

            // Joystick-style controls are silenced through SetSlient. Plain buttons instead have
            // their Button component disabled.
            if (allSkillButtonJoystick[i].Js != null)
            {
                allSkillButtonJoystick[i].Js.SetSlient(isSilence);
            }
            else
            {
                allSkillButtonJoystick[i].skillButton.enabled = !isSilence;
            }
        }
    }

    public void SilenceAllRuneSkill(bool isSilence, string ignoreSkillID = "")
    {
        inSilence = isSilence;
        //仅本地执行
        if (myPlayerCtrl.OwnerID != PlayerCtrl.LocalPlayerInstance.OwnerID)
            return;

        for (int i = 0; i < allSkillButtonJoystick.Count; i++)
        {
            // Works like SilenceAllSkill, but the skipped entry is matched by the rune skill's
            // string SkillId.
            if (allSkillButtonJoystick[i].skillEventComponent.RuneSkill.RuneskillData != null)
                if (allSkillButtonJoystick[i].skillEventComponent.RuneSkill.RuneskillData.SkillId == ignoreSkillID)
                {
                    continue;
                }

            if (allSkillButtonJoystick[i].slienceShow_Trans != null)
                allSkillButtonJoystick[i].slienceShow_Trans.gameObject.SetActive(isSilence);

            if (allSkillButtonJoystick[i].Js != null)
            {
                allSkillButtonJoystick[i].Js.SetSlient(isSilence);
            }
            else
            {
                allSkillButtonJoystick[i].skillButton.enabled = !isSilence;
            }
        }
    }

    public void SetActive(bool value)
    {
        // Passing true lifts silence on joystick controls; entries without a joystick are left
        // unchanged.
        for (int i = 0; i < allSkillButtonJoystick.Count; i++)
        {
            if (allSkillButtonJoystick[i].Js != null)
            {
                allSkillButtonJoystick[i].Js.SetSlient(!value);
            }
        }
    }

}
