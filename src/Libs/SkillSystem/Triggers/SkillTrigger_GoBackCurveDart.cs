/*
 * Moves a skill effect along a curved arc to a point ahead of the caster and back to the caster,
 * like a returning dart. Start fixes both endpoints and aims the effect. Action moves a 0–100
 * progress value up and then down each frame and places the effect through CurveFly. End
 * broadcasts the end message once progress falls back to zero.
 */
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTrigger_GoBackCurveDart : SkillTriggerBase
    {
        float _speed;
        float _startAngle;
        float _flyMaxDis;
        bool _isRight;
        Vector3 _endPos;
        bool _isForward;
        //当前线上位置（0~100）
        float _index;
        //飞行水平偏移值
        float _width;
        Vector3 _startPos;
        public SkillTrigger_GoBackCurveDart(int index, SubSkillBase subSkillBase, SkillTriggerConditionBase condition, float flyMaxDis)
            : base(index, subSkillBase, condition)
        {
            _flyMaxDis = flyMaxDis;
        }

        public override void Start()
        {
            base.Start();
            _index = 0;
            _width = 2;
            _isForward = true;
            _startPos = SubSkill.Fx.transform.position;

            // The end point lies _flyMaxDis ahead of the caster, at the caster's own height.
            _endPos = _subSkill.Ctrl.transform.position + _subSkill.Ctrl.SelfTrans.forward * _flyMaxDis;
            _endPos.y = _subSkill.Ctrl.transform.position.y;
            SubSkill.Fx.transform.LookAt(_endPos);
            SubSkill.Fx.transform.position=new Vector3(SubSkill.Fx.transform.position.x, 0.8f, SubSkill.Fx.transform.position.z);
        }

        public override void Action()
        {
            base.Action();
            if (_isForward)
            {
                // Progress grows 180 units per second, so each leg takes about 100/180 ≈ 0.56 s.
                _index += 180 * Time.deltaTime;
                CurveFly(_startPos, _endPos, _isRight);
                if (_index > 100)
                {
                    _index = 100;
                    // Clears the trail's points at the turnaround, when the effect starts back.
                    if (SubSkill.Fx.GetComponent<FxDuration>() != null)
                    {
                        SubSkill.Fx.GetComponent<FxDuration>().ClearTrailRenderPoint();
                    }
                    _isForward = false;
                }
            }
            else
            {
                // The start is re-read every frame, so the return leg follows the caster even if
                // it has moved.
                _startPos = _subSkill.Ctrl.transform.position;
                _index -= 180 * Time.deltaTime;
                CurveFly(_startPos, _endPos, _isRight);
                if (_index <= 0)
                {
                    End();
                }
            }
        }

        void CurveFly(Vector3 startPos, Vector3 endPos, bool isRight)
        {
            Vector3 pos = Vector3.Lerp(startPos, endPos, _index / 100);
            SubSkill.Fx.transform.position = pos;
            // The side offset is width·sin(progress·π): 0 at both ends and 2 at progress 50. The
            // sign picks the side.
            Vector3 dis = new Vector3((isRight ? 1 : -1) * Mathf.Lerp(0, _width, Mathf.Sin(_index / 100 * Mathf.PI)), 0, 0);
            // TransformPoint applies the offset along the effect's local x axis, sideways to the
            // direction LookAt gave it in Start.
            pos = SubSkill.Fx.transform.TransformPoint(dis);
            SubSkill.Fx.transform.position = pos;
        }

        public override void End()
        {
            base.End();
            // Sends the EndSkill collider message through Notify with false.
            SubSkill.Notify.broadcast((ushort)SkillCollider.ColliderMsgId.EndSkill, false);
        }
    }
}
