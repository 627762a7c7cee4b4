/*
 * Static combat helpers: a linear check of whether a layer is in a list, and a damage calculation
 * chosen by DamageType from attacker and target stats.
 */
using UnityEngine;

public class FightTools
{
    public static bool ContainsLayer(int layer, int[] hitLayers)
    {
        // An empty array returns false. A null array would throw in foreach.
        foreach (var _layer in hitLayers)
        {
            if (_layer == layer)
                return true;
        }
        return false;
    }
    
    public static float GetDamage(DamageType type, CharacterBaseCtrl self, CharacterBaseCtrl target, float value)
    {
        // A type with no case below returns 0.
        float damage = 0;
        switch (type)
        {
            case DamageType.Fixed:
                damage = value;
                // Fixed damage is reduced by defense but never drops below 1 unless the value is
                // 0. Example: value 10 against defense 15 gives 1.
                if (value != 0)
                    damage = Mathf.Max(1, damage - target.Defense);
                break;
            case DamageType.SelfHpPercent:
                damage = self.Health * value;
                break;
            case DamageType.TargetHpPercent:
                damage = target.Health * value;
                break;
            case DamageType.SelfLostHpPercent:
                // The lost fraction is scaled to a percent before multiplying. Example: max 200
                // and health 150 give 25, and a value of 0.1 gives 2.5.
                damage = (self.MaxHealth - self.Health) * 1f / self.MaxHealth * 1f * 100 * value;
                break;
            case DamageType.TargetLostHpPercent:
                damage = ((target.MaxHealth - target.Health) * 1f / target.MaxHealth) * 1f * 100 * value;
                break;
            case DamageType.SelfMaxHpPercent:
                damage = self.MaxHealth * value;
                break;
            case DamageType.TargetMaxHpPercent:
                damage = target.MaxHealth * value;
                break;
            case DamageType.AttackPercent:
                damage = self.Attack * value;
                // Attack-based damage uses the same defense reduction and floor of 1 as Fixed.
                if (value != 0)
                    damage = Mathf.Max(1, damage - target.Defense);
                break;
        }
        return damage;
    }
}
