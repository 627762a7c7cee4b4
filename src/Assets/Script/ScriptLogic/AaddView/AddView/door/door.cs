/*
 * Drives a level-exit door. Opening plays the parent's open animation and a sound, then keeps the
 * trigger collider off for 1.1 seconds. When a level-up is pending, it heals the player during
 * that wait and then shows the skill panel. After the collider comes back on, the local player
 * entering the trigger is moved away and the mission advances to its next sub-step, at most once
 * per door.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Door : MonoBehaviour
{
    private bool _open;
    private bool _enter;

    public bool Open
    {
        get { return _open; }
    }

    public void OpenDoor()
    {
        // Repeat calls return here, so the animation, sound and coroutine run only once per door.
        if (_open)
        {
            return;
        }

        _open = true;
        transform.parent.GetComponent<Animator>().Play("Map_Door_open");

        MgrMusic.Instance.PlaySound(Vector3.zero, "OpenDoor", 1, MgrMusic.SoundType.Sound2D);
        gameObject.SetActive(true);
        StartCoroutine(OpenCollider());
    }

    IEnumerator OpenCollider()
    {
        // Keeps the player from entering while the door opens; the collider comes back on after
        // the wait below.
        GetComponent<Collider>().enabled = false;
        //升级门显示生命回复特效
        if (WndGameConsole.Instance.IsLevelUp)
        {
           GameObject obj = GamePool.instance.GetGO("109043", true, GamePool.PoolType.Effect);
       
            obj.transform.parent = PlayerCtrl.LocalPlayerInstance.TranFx;
            obj.transform.position = PlayerCtrl.LocalPlayerInstance.SelfTrans.position;
            PlayerCtrl.LocalPlayerInstance.Base_AddBlood(BasePrefData<TalentData>.Instance.GetValue(TalentEffectType.Heal),
                true);
        }


        yield return new WaitForSeconds(1.1f);
        if (WndGameConsole.Instance.IsLevelUp)
        {
            GameModeManager.Instance.UIFightBase.SkillPanel.OnOpen(false);
        }

        GetComponent<Collider>().enabled = true;
    }
    void OnTriggerStay(Collider other)
    {
        // Nothing in this class clears _enter. An open skill panel also blocks entry, so a pending
        // skill choice has to be made before the level can advance.
        if (_enter || GameModeManager.Instance.UIFightBase.SkillPanel.gameObject.activeSelf)
        {
            return;
        }

        PlayerCtrl player = other.GetComponent<PlayerCtrl>();
        if (player != null)
        {
            if (player == PlayerCtrl.LocalPlayerInstance)
            {
                _enter = true;
                // The player is moved far above the scene before the mission advances.
                PlayerCtrl.LocalPlayerInstance.SelfTrans.position = Vector3.up * 99999;
                GameModeManager.Instance.CurMission.NextSubStep();
            }
        }
    }
}
