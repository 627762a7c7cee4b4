/*
 * Guide step that moves the mission's StartPoint toward this object and ends when the two meet on
 * the horizontal plane. Movement and the time check run only while the step is started and the
 * mode is in MissionStart, so pausing the mode stops it.
 */
using DG.Tweening;
using UnityEngine;

public class SubMission_GuideReachPos : SubMission_GuideBase
{
	private Transform _trans;
	private Transform _selfTrans;
	private Vector3 _dir;

	private void Awake()
	{
		// Init reads _selfTrans, so it must be called after Awake.
		_selfTrans = transform;
	}

	public void Init(Vector3 pos, string monsterIds, float maxRange, int totalHp, string spawnTime)
	{
		_selfTrans.position = pos;
		SetBasicConfig(monsterIds, maxRange, totalHp, spawnTime);
	}

	protected override void Start()
	{
		base.Start();
	}

    public override void SubMissionStart()
    {
        base.SubMissionStart();

        _trans = GameModeManager.Instance.CurMission.StartPoint;
        _dir = (_selfTrans.position - _trans.position).normalized;
        // Y is cleared after normalising, so a height gap slows travel: (0.6, 0.8, 0) becomes
        // (0.6, 0, 0), which moves 1.8 units per second.
        _dir.y = 0f;
    }

    protected override void Update()
	{
		if (_missionState != MissionState.Start || GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.MissionStart)
		{
			return;
		}

		CheckTime();

        _trans.position += Time.deltaTime * 3f * _dir;

        Vector3 dis = _trans.position - _selfTrans.position;
        dis.y = 0;
        if (Vector3.SqrMagnitude(dis) < 0.5f)
        {
            SubMissionEnd();
        }
    }

    public override void SubMissionEnd()
    {
        base.SubMissionEnd();
    }
}
