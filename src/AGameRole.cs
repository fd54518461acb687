/*
 * A physics ball role that grows with level, shows faces and shoves rivals it touches.
 * OnCollisionEnter queues touched roles, and Update drains the queue, pushing only this role,
 * since each side runs the same logic. Every contact marks the rival as LastCollider. Leaving the
 * "Finish" trigger kills the role and hands its level to that rival if it touched within one
 * second. Init resets level, queue and velocity for reuse.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


[RequireComponent(typeof(PlayerModel))]
[RequireComponent(typeof(BumperMovent))]
class AGameRole : AEntity
{
	private int level = 1;

	private int currentFaceId;

	/// <summary>
	/// The switch face delay.
	/// </summary>
	private float switchFaceDelay = 0.5f;
	private bool isHitTrail;
	private float moveTime;
	private float delayForSwitchFace;
	private List<AGameRole> rolelist = new List<AGameRole>();
	public Action deathEvent;
	public PlayerType roleType;
	public int Level
	{
		get
		{
			return level;
		}
		set
		{
			// Clamped above at Level_Table_Count to stay within LEVELTABLE; level 1 snaps the
			// scale, while higher levels tween from the current one.
			level = Mathf.Min(value, GameDefine.Level_Table_Count);
			if (level == 1)
			{
				TweenScale.Stop();
				TweenScale.transform.localScale = Vector3.one * GameDefine.LEVELTABLE[level].scaleSize;
			}
			else
			{
				TweenScale.from = TweenScale.transform.localScale;
				TweenScale.to = Vector3.one * GameDefine.LEVELTABLE[level].scaleSize;
				TweenScale.Play();
			}

			Movent.Rigidbody.mass = GameDefine.LEVELTABLE[level].mass;
		}
	}

	public virtual int CurrentFaceId
	{
		get
		{
			return currentFaceId;
		}
		set
		{
			currentFaceId = value;
			// Wraps within 1..Faces.Length-1, keeping index 0 for the hit face: with 5 faces, 0
			// becomes 4 and 5 becomes 1.
			if (currentFaceId < 1)
			{
				currentFaceId = GameDefine.Faces.Length - 1;
			}
			else if (currentFaceId >= GameDefine.Faces.Length)
			{
				currentFaceId = 1;
			}
		}
	}


	public bool IsOnGround
	{
		get
		{
			RaycastHit hit;
			// Starting 0.1 above the pivot lets the ray hit a floor the pivot rests on; ground
			// within 2 units counts.
			var ray = new Ray(transform.position + Vector3.up * 0.1f, Vector3.down);
			return Physics.Raycast(ray, out hit, 2f);
		}
	}

	BumperMovent movent;

	internal BumperMovent Movent
	{

		get
		{
			if (movent == null)
			{
				movent = GetComponent<BumperMovent>();
			}
			return movent;
		}
	}

	PlayerModel model;

	public PlayerModel Model
	{

		get
		{
			if (model == null)
			{
				model = GetComponentInChildren<PlayerModel>();
			}
			return model;
		}
	}


	new Collider collider;

	public Collider Collider
	{

		get
		{
			if (collider == null)
			{
				collider = GetComponent<Collider>();
			}
			return collider;
		}
	}

	BasicTween tweenScale;

	public BasicTween TweenScale
	{

		get
		{
			if (!tweenScale)
			{
				tweenScale = GetComponentInChildren<BasicTween>();
				// A handler must be set for a Once tween to stop itself, since BasicTween clears
				// isStart only then.
				tweenScale.OnFinshed = () =>
				{
				};
			}
			return tweenScale;
		}
	}

	AGameRole lastCollider;

	float lastColliderTime;

	internal AGameRole LastCollider
	{
		get
		{
			if (Time.time - lastColliderTime > 1f)
				return null;
			return lastCollider;
		}

		set
		{

			OnEnemyChange(value);
			lastCollider = value;
			lastColliderTime = Time.time;
		}
	}

	protected virtual void OnEnemyChange(AGameRole target)
	{

	}

	void OnDeath()
	{

		DestroyEntity();
		// Level passes to the rival only if it touched within the last second; deathEvent fires
		// once, then is cleared.
		if (LastCollider != null) LastCollider.LevelUp(Level);
		if (deathEvent != null)
		{
			deathEvent();
			deathEvent = null;
		}
	}

	public void OnHitTail()
	{
		Model.PlayTailEffect();
		Model.SwitchFaceForID(0);
		isHitTrail = true;
	}

	public void OnHitRole()
	{
		Model.PlayOnHitRoleTween();
	}



	protected virtual void OnEnable()
	{
		Game.Instance.allRoles.Add(this);
	}

	protected virtual void OnDisable()
	{
		foreach (var one in GetComponentsInChildren<TrailRenderer>())
		{
			one.Clear();
		}
		Movent.controller = null;
		try
		{
			Game.Instance.allRoles.Remove(this);
		}
		catch
		{

		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Finish")
		{
			OnDeath();
			return;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		Movent.controller = null;
	}

	protected virtual void LevelUp(int count)
	{
		Level += count;
		// Trail lasts 0.5 s plus 0.03 s per level: level 10 gives 0.8 s.
		GetComponentInChildren<TrailRenderer>().time = 0.5f + level * 0.03f;
		GetComponentInChildren<TrailRenderer>().startWidth = 0.5f * GameDefine.LEVELTABLE[level].scaleSize; 
	}

	internal override void Init()
	{
		// Restarts the bob at phase zero and drops contacts queued before reuse.
		Model.MoveTween(moveTime = 0); 
		Level = 1;
	
		rolelist.Clear();
		Movent.Rigidbody.velocity = Vector3.zero;
		Movent.Rigidbody.angularVelocity = Vector3.zero;
		Movent.Rigidbody.WakeUp();
		Movent.Rigidbody.AddForce(Vector3.down);
	}


	void OnCollisionEnter(Collision collision)
	{
		if (collision.rigidbody)
		{
			var role = collision.rigidbody.GetComponent<AGameRole>();
			// Queues each rival once however many contacts it reports; effect 1 appears at the
			// first contact point.
			if (role && !rolelist.Contains(role)) rolelist.Add(role);
		}
		var pos = collision.contacts[0].point;
		EffectManager.Instance.Creat(1, pos, Vector3.zero);
	}


	protected virtual void Update()
	{
		if (isHitTrail)
		{
			delayForSwitchFace += Time.deltaTime;

			if (delayForSwitchFace >= switchFaceDelay)
			{
				delayForSwitchFace = 0f;
				Model.SwitchFaceForID(CurrentFaceId);
				isHitTrail = false;
			}
		}
		if (Movent.controller != null)
		{
			Model.MoveTween(moveTime += Time.deltaTime);
		}

		while (rolelist.Count > 0)
		{
			var rival = rolelist[0];
			LastCollider = rival;
			// Push grows with the rival's mass share: rival mass 2 and own mass 1 give two thirds
			// of Hit_Positive_Force.
			var massShare = rival.Movent.Rigidbody.mass / (rival.Movent.Rigidbody.mass + Movent.Rigidbody.mass);
			var force = massShare * GameDefine.Hit_Positive_Force;
			var rivalTransform = rival.transform;
			var enemyForward = rivalTransform.forward;
			var pushDirection = transform.position - rivalTransform.position;
			pushDirection.y = 0;
			pushDirection = pushDirection.normalized;
			// Weights the push by how directly the rival faces this role: 0° gives 1, 45° gives
			// 0.5^0.25 (about 0.84), and 90° or more gives 0.
			var facing = 1 - Vector3.Angle(enemyForward, pushDirection) / 90;
			facing = Mathf.Min(1, Mathf.Max(facing, 0));
			facing = Mathf.Pow(facing, 0.25f);
			var angle = Vector3.Angle(transform.forward, pushDirection);
			// Only a role in front of the rival is pushed; if it also faces away from the rival
			// within 45°, the rival struck its tail and a fixed Hit_Trail_Force applies.
			if (rivalTransform.InverseTransformPoint(transform.position).z > 0)
			{
				if (angle < 45f)
				{
					OnHitTail();
					Movent.Rigidbody.AddForce(pushDirection * GameDefine.Hit_Trail_Force, ForceMode.VelocityChange);
				}
				else Movent.Rigidbody.AddForce(pushDirection * force * facing, ForceMode.VelocityChange);
				OnHitRole();
			}
			rolelist.RemoveAt(0);
		}
	}

	private void FixedUpdate()
	{
		Movent.UpdateMovement();
	}
}
