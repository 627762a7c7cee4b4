namespace SkillTrigger.Buff{public class BuffRemoveDebuff:BuffBase{public override void StartLogic(){_owner.BuffManager.RemoveAllDebuff();}}}
