/*
 * Runs a boss fight. Start subscribes to boss-damage events and shows a warning while the local
 * player tweens to a safe point, then a timer spawns the boss. The boss arrives with its AI paused
 * and an invincible buff while its intro plays. A second timer then unpauses it and shows the
 * shared HP bar, and damage events update that bar. End clears the bar, releases the handler and
 * deletes the named timers.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class SubMission_Boss : SubMission
{
	public int BossId;
    public Transform SafePoint;
    public int EggId;//是的，就是那个蛋。蛋的id，是个怪物

    public float CreateEggAfterBoss = 3f;//boss生成后几秒生成蛋
    public Transform EggPoint;

    /// <summary>
    /// Static, so every boss sub-mission shares one bar, which is created only when a spawn finds
    /// it null.
    /// </summary>
    public static HpBarCtrl bossBar;//血条

    protected CharacterBaseCtrl Boss;
    protected string OwnerID;
    /// <summary>
    /// Set on start to 10 units along negative x from this object. The player tweens here and the
    /// boss is turned to face it.
    /// </summary>
    protected Vector3 _safePoint;

    private float _bossAnimTime;
    private int _bossMaxHp;
    private bool _haveSpawnBoss = false;//玩家死亡时，是否已经生成boss

    private List<SubMonsData> subMonsterList = new List<SubMonsData>()
    {
        new SubMonsData() { BelongBossID = 33, MonsID = 34 },
        new SubMonsData() { BelongBossID = 33, MonsID = 35 },
        new SubMonsData() { BelongBossID = 33, MonsID = 36 }
    };

    public void Init(int bossId, Vector3 pos, string monsterIds, float maxRange, int totalHp, string spawnTime)
    {
        BossId = bossId;
        transform.position = pos;

        SetBasicConfig(monsterIds, maxRange, totalHp, spawnTime);
    }

    public override void SubMissionStart()
    {
        // Cleared before the base start runs, because this class shows its own warning just below.
        ShowWarnning = false;

        base.SubMissionStart();

        _safePoint = transform.position - Vector3.right * 10f;
        ShowWarningUI(1.5f, 1f);

        // Paired with the release in SubMissionEnd. Each damage event passes the new hp to the
        // bar.
        GameModeManager.Instance.GameMode.Notify.add<int>((ushort)ModeEvent.BossDamage, SetBossHp);
    }

    protected override void ShowWarningUI(float warningTm = 1.5f, float moveTm = 1f)
    {
        WndGameConsole.Instance.ShowWarning(true);
        MgrMusic.Instance.PlaySound(Vector3.zero, "Effect_Combat_Warning", 1f, MgrMusic.SoundType.Sound2D);

        if (PlayerButtonEventReg.instance != null)
        {
            PlayerButtonEventReg.instance.SetActive(false);
        }

        PlayerCtrl.LocalPlayerInstance.transform.DOMove(_safePoint, moveTm);//玩家移动到安全区
        // The "warning" timer calls SpawnBoss after warningTm. With the defaults the player
        // finishes moving at 1s and the boss appears at 1.5s.
        Timer.AddTimer(warningTm, "warning", false).OnCompleted(SpawnBoss);
    }

    protected void SpawnBoss()
    {
        // Returns without spawning if the local player or the console's mono is gone when the
        // timer fires.
        if (PlayerCtrl.LocalPlayerInstance == null || WndGameConsole.Instance.mono == null)
        {
            return;
        }

        WndGameConsole.Instance.ShowWarning(false);

        MonsterData monsterData = RefMonsterList.Instance.Get(BossId);
        Vector3 bosspos = CommonFunction.GetGroundPoint(GetSpawnPoint());

        // The boss stands on the ground point under the spawn point, and its yaw is the 0-360
        // angle from there to the safe point.
        Boss = RoomDataManager.instance.CreateMonster(monsterData, bosspos, new Vector3(0f, CommonFunction.GetAngle_360(bosspos, _safePoint), 0f), 0, true);
        Boss.AiComponent.Pause = true;
        OwnerID = Boss.OwnerID;
        // This is read before "show" plays, so it is the length of the animator's state at
        // creation. It times both the AI pause and the invincibility.
        _bossAnimTime = Boss.Animator.GetCurrentAnimatorStateInfo(0).length;
        Boss.Animator.Play("show", 0, 0);
        _haveSpawnBoss = true;

        Timer.AddTimer(_bossAnimTime, "boss", false).OnCompleted(BossStartFightInit);

        SkillEffect invincible = new SkillEffect()
        {
            skillId = BossId + "_" + 5,
            buffTarget = SkillEffect.BuffTargetType.Atker,
            effectType = SkillEffectType.Invincible,
            effectInterval = -1f,
            effectTime = _bossAnimTime,
            buffProbability = 100,
            SuperpositionMax = 1
        };
        // The buff key is BossId, an underscore and the numeric Invincible type. effectTime equals
        // the intro time.
        Boss.RPC_BuffAdd(BossId + "_" + ((int)invincible.effectType).ToString(), invincible);//先给无敌buff

        if (Boss.characterType == CharacterType.Boss)
        {
            if (bossBar == null)
            {
                bossBar = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Canvas_BossHP")).GetComponent<HpBarCtrl>();
                bossBar.transform.localPosition = Vector3.zero;
                bossBar.transform.localScale = Vector3.one;
            }

            // A combined boss's bar also covers the bosses listed under it, so its max is the
            // recursive total instead of MaxHealth.
            if (isCombineBoss(Boss.ppData.MonsterId))
            {
                _bossMaxHp = GetSubHpTotal(Boss.ppData.MonsterId);
            }
            else
            {
                _bossMaxHp = Boss.MaxHealth;
            }

            bossBar.Init(Boss.ppData.MonsterId, _bossMaxHp);
        }

        ActiveHp(false);
    }

    protected virtual void BossStartFightInit()
    {
        if (Boss != null)
        {
            Boss.AiComponent.Pause = false;
            ActiveHp(true);
        }
        if (PlayerButtonEventReg.instance != null)
        {
            PlayerButtonEventReg.instance.SetActive(true);
        }
    }

    /// <summary>
    /// Returns this monster's scaled TopHp plus the totals of each id in its '|'-separated Extend
    /// list, computed recursively. Example: TopHp 1000, LevelDifficultyIncrease 1, Level 3,
    /// LevelDifficulty 0.5 and percent 1 give 1000 × (1 + 2 × 0.5) × 1 = 2000, plus the children's
    /// totals.
    /// </summary>
    protected int GetSubHpTotal(int mid)
    {
        MonsterData bossData = RefMonsterList.Instance.Get(mid);

        int subhp = 0;
        if (bossData.Extend.Length > 0)
        {
            int[] subMids = ValueParseTool.ToInts(bossData.Extend, '|');
            for (int i = 0; i < subMids.Length; i++)
            {
                subhp += GetSubHpTotal(subMids[i]);
            }
        }

        return Mathf.RoundToInt(bossData.TopHp *
                (GameModeManager.Instance.CurMission.LevelDt.LevelDifficultyIncrease +
                 (GameModeManager.Instance.CurMission.LevelDt.Level - 1) * MgrNewMain.instance.Params.LevelDifficulty) *
                MgrNewMain.instance.Params.LevelDifficultyPercent) + subhp;
    }

    private void SetBossHp(int hp)
    {
        bossBar.SetValue(hp);
    }

    /// <summary>
    /// Returns true only when the first id in Extend is a Boss-type monster. Later ids are not
    /// checked.
    /// </summary>
    protected bool isCombineBoss(int bid)
    {
        MonsterData monsterData = RefMonsterList.Instance.Get(bid);

        if (!string.IsNullOrEmpty(monsterData.Extend))
        {
            MonsterData subBossData = RefMonsterList.Instance.Get(ValueParseTool.ToInts(monsterData.Extend, '|')[0]);
            if (subBossData != null && subBossData.Type == (int) CharacterType.Boss)
            {
                return true;
            }
        }

        return false;
    }

    public override Vector3 GetSpawnPoint()
    {
        return transform.position;
    }

    public override void PlayerDie(string playerId)
    {
        base.PlayerDie(playerId);
        CharacterBaseCtrl diePlayer = RoomDataManager.instance.GetPlayerCtrl(playerId);

        if(!_haveSpawnBoss) return;
        // Applies only after the boss has spawned. The dead player must not be the local player,
        // must be on another side, and the enemy query must return at most one.
        if (diePlayer != null && diePlayer != PlayerCtrl.LocalPlayerInstance && diePlayer.SideID != PlayerCtrl.LocalPlayerInstance.SideID && RoomDataManager.instance.GetEnemiesByTeamID(PlayerCtrl.LocalPlayerInstance.ppData.TeamID).Count <= 1)
        {
            SubMissionEnd();//开启下场战斗
        }
    }

    private void OnDestroy()
    {
        DestroyTimer();
    }

    public override void SubMissionEnd()
    {
        if (bossBar != null)
        {
            bossBar.Clear();
        }
        GameModeManager.Instance.GameMode.Notify.release<int>((ushort)ModeEvent.BossDamage, SetBossHp);

        base.SubMissionEnd();
        DestroyTimer();
    }

    /// <summary>
    /// Deletes the "boss" and "egg" timers by name. OnDestroy also calls this.
    /// </summary>
    private void DestroyTimer()
    {
        Timer.DelTimer("boss");
        Timer.DelTimer("egg");
    }

    //血条显示
    public void ActiveHp(bool active)
    {
        if (bossBar != null)
        {
            bossBar.gameObject.SetActive(active);
        }

        BossActive(active);
    }

    private void BossActive(bool a)
    {
        if (bossBar == null)
        {
            return;
        }

        if (bossBar.gameObject.activeSelf != a)
        {
            bossBar.gameObject.SetActive(a);
        }
    }
}
