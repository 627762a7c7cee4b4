/*
 * Turns the owner into a sheep. It applies the buff value as a speed multiplier, raises state
 * counters 12 and 9, parents a pooled Sheep object under the owner, hides the normal animator and
 * sends animation to the sheep's animator. Finish lowers the counters, returns the sheep to the
 * pool and refreshes state.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    public class BuffBecomeSheep : BuffPropertyBase
    {
        private SheepLogic Sheep;

        public override void StartLogic()
        {
            _addition = new BufferAddition();
            _additionOnce = new BufferAddition();

            _addition.PlayerSpeedPer = _buffValue;
            _additionOnce.PlayerSpeedPer = _buffValue;

            _owner.playerStateNum[12]++;
            _owner.playerStateNum[9]++;

            GameObject go = GamePool.instance.GetGO("Sheep");
            Sheep = go.GetComponent<SheepLogic>();

            Sheep.transform.SetParent(_owner.SelfTrans);
            Sheep.transform.localScale = Vector3.one;
            // The sheep sits 1.18 below the owner's root as its first child and uses the owner's
            // rotation.
            Sheep.transform.localPosition = new Vector3(0, -1.18f, 0);
            Sheep.transform.SetAsFirstSibling();
            Sheep.transform.rotation = _owner.SelfTrans.rotation;

            // Hiding the original animator's object and swapping characterAni makes animation
            // calls drive the sheep.
            _owner.Animator.gameObject.SetActive(false);
            _owner.characterAni = Sheep.Animator;

            base.StartLogic();
            // State is refreshed after base.StartLogic, once the counters and sheep are in place.
            _owner.Base_RefreshState();
        }

        public override void Finish()
        {
            base.Finish();
            if (_owner.playerStateNum[9] > 0) _owner.playerStateNum[9]--;
            if (_owner.playerStateNum[12] > 0) _owner.playerStateNum[12]--;

            GamePool.instance.RecycleGO(Sheep.name, Sheep.transform);

            _owner.Base_RefreshState();
        }
    }
}
