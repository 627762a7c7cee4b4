/*
 * Sprint hitbox whose BoxCollider stretches along local z while the owner sprints and shrinks back
 * after FadeOffTime. OnUpdate reports whether any length remains.
 */
using DG.Tweening;
using UnityEngine;

public class SkillCollider_Sprint : SkillCollider
{
	public float Speed;

	public float FadeOffTime;

	private Vector3 _startPos;

	private BoxCollider _box;

	private Vector3 _center;

	private Vector3 _size;

	private Vector3 _backupCenter;

	private Vector3 _backupSize;

	private float _moveDistance;

	private float _time;

	/// <summary>
	/// Awake captures the prefab's box so that every Init restarts from the same center and size.
	/// </summary>
	private void Awake()
	{
		_box = GetComponent<BoxCollider>();
		_backupSize = _box.size;
		_backupCenter = _box.center;
	}

	public override void Init(SubSkillBase subSkill, ColliderInfo colliderInfo)
	{
		base.Init(subSkill, colliderInfo);
		_startPos = subSkill.Ctrl.SelfTrans.position;
		_center = _backupCenter;
		_size = _backupSize;
		_box.center = _center;
		_box.size = _size;
		_time = 0f;
	}

	public bool OnUpdate(bool sprinting)
	{
		if (sprinting)
		{
			_moveDistance = SkillTools.XZMagnitude(_subSkill.Ctrl.SelfTrans.position, _startPos);
			// Moving the center back by half the growth keeps the front face fixed. With Speed 10
			// and a 0.1 s frame, size.z grows by 1 and center.z drops by 0.5.
			_center.z -= Speed * Time.deltaTime / 2f;
			_size.z += Speed * Time.deltaTime;
		}
		_time += Time.deltaTime;
		// Once FadeOffTime has passed, the shrink runs every frame. While still sprinting, growth
		// and shrink cancel and the box keeps its length.
		if (_time >= FadeOffTime)
		{
			_center.z += Speed * Time.deltaTime / 2f;
			_size.z -= Speed * Time.deltaTime;
		}
		_box.center = _center;
		_box.size = _size;
		// Returns false once the length reaches zero or goes below it.
		if (_size.z > 0f)
		{
			return true;
		}
		return false;
	}
}
