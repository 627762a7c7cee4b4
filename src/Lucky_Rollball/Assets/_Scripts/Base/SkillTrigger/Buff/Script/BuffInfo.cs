/*
 * Holds a fixed set of buff parameters (target, effect type, interval, duration, damage type,
 * value, effect object name and stack cap), set once in the constructor and exposed through
 * read-only properties.
 */
namespace SkillTrigger.Buff
{
    public class BuffInfo
    {
        private SkillEffect.BuffTargetType _buffTarget;
        private DamageType _buffDamageType;
        private SkillEffectType _buffType;

        /// <summary>
        /// Duration and interval keep whatever units the caller passes; nothing here converts or
        /// checks them.
        /// </summary>
        private float _buffTime;
        private float _buffValue;

        private int _superpositionMax;
        private float _intervalTime;

        private string _fxName;

        /// <summary>
        /// buffer信息
        /// </summary>
        public BuffInfo(SkillEffect.BuffTargetType buffTarget, SkillEffectType buffType, float intervalTime,
            float buffTime,
            DamageType buffDamageType, float buffValue, string fxName, int superpositionCount)
        {
            _buffTarget = buffTarget;
            _buffType = buffType;
            _intervalTime = intervalTime;
            _buffTime = buffTime;
            _buffDamageType = buffDamageType;
            _buffValue = buffValue;
            _fxName = fxName;
            // The constructor parameter superpositionCount is stored as the stack cap and read
            // back as SuperpositionMax.
            _superpositionMax = superpositionCount;
        }

        public SkillEffect.BuffTargetType BuffTarget => _buffTarget;
        public SkillEffectType BuffType => _buffType;
        public float BuffTime => _buffTime;
        public float BuffValue => _buffValue;
        public string FxName => _fxName;
        public int SuperpositionMax => _superpositionMax;
        public DamageType BuffDamageType => _buffDamageType;
        public float IntervalTime => _intervalTime;
    }
}
