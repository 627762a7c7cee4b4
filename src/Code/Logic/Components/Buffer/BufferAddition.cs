/*
 * Holds additive stat bonuses and combines two sets with the + operator, which sums every field
 * pairwise into a new object. Callers such as EquipComponent build partial sets by setting only a
 * few fields and leaving the rest at zero.
 */
using UnityEngine;

public class BufferAddition
{
	public float PlayerHpPer;
	public float PlayerSpeedPer;
	public float SkillDamagePer;
	public float SuckBlood;
	public float SkillCriticalPer;
	public float SkillCd;
	public float DamageReductionValue;
	public float BeDamageInCreaseValue;
	public float ReflectDamage;
	public float ExpSpeed;
	public float KnifeSpeed_1;
	public float KnifeRadius_1;
	public float KnifeRadius_2;
	public float AddAttack;
	public float AddSkillSize;
	public float AddSkillRange;
	public float AddSkillDamage;
	public float AddSkillSpeed;
	public float AddSkillThrust;
	public float GoldPer;
	public float DefensePer;
	public float MissionCompeleteRecoverHpPer;
	public float DamageByHealth;
	public float DamageByDebuff;
	public static BufferAddition operator+(BufferAddition a, BufferAddition b)
	{
		// Works on a shallow clone of a, so neither operand is changed; a shallow copy is enough
		// because every field is a float. Example: GoldPer 0.10 plus 0.05 gives 0.15 in the result
		// while a keeps 0.10. A null operand throws NullReferenceException.
		a = (BufferAddition)a.MemberwiseClone();
		a.SkillCd += b.SkillCd;
		a.PlayerSpeedPer += b.PlayerSpeedPer;
		a.SkillDamagePer += b.SkillDamagePer;
		a.PlayerHpPer += b.PlayerHpPer;
		a.DamageReductionValue += b.DamageReductionValue;
		a.BeDamageInCreaseValue += b.BeDamageInCreaseValue;
		a.DamageByHealth += b.DamageByHealth;
		a.DamageByDebuff += b.DamageByDebuff;
		a.SkillCriticalPer += b.SkillCriticalPer;
		a.SuckBlood += b.SuckBlood;
		a.ReflectDamage += b.ReflectDamage;
		a.ExpSpeed += b.ExpSpeed;
		a.AddSkillThrust += b.AddSkillThrust;
		a.AddSkillSize += b.AddSkillSize;
		a.AddSkillRange += b.AddSkillRange;
		a.AddSkillDamage += b.AddSkillDamage;
		a.AddSkillSpeed += b.AddSkillSpeed;
		a.KnifeSpeed_1 += b.KnifeSpeed_1;
		a.KnifeRadius_1 += b.KnifeRadius_1;
		a.KnifeRadius_2 += b.KnifeRadius_2;
		a.AddAttack += b.AddAttack;
		a.GoldPer += b.GoldPer;
		a.DefensePer += b.DefensePer;
		a.MissionCompeleteRecoverHpPer += b.MissionCompeleteRecoverHpPer;
		return a;
	}
}
