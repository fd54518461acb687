/*
 * An AI role: Init takes the next name from Game.Instance.WillUseName, shows it in a name tip kept
 * in place each LateUpdate and picks a random face. Rival changes go to its AIController.
 */
using System;
using UnityEngine;


class Enemy : AGameRole
{
	private Quaternion angle;

	public NameTable _Name;

	protected override void OnEnemyChange(AGameRole target)
	{
		base.OnEnemyChange(target);
		if (Movent.controller != null)
		{
			(Movent.controller as AIController).OnEnemyChange(target);
		}
	}
	internal override void Init()
	{
		base.Init();
		_Name = Game.Instance.WillUseName[0];
		Game.Instance.WillUseName.RemoveAt(0);
		var tip = NameTipManager.Instance.AddNameTitle(this);
		tip.ShowName(_Name);
		// Integer Random.Range excludes its max, giving 1..Faces.Length-1.
		CurrentFaceId = UnityEngine.Random.Range(1, GameDefine.Faces.Length);
		Model.SwitchFaceForID(CurrentFaceId);
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		NameTipManager.Instance.RemoveNameTitle(this);
	}

	void LateUpdate()
	{
		NameTipManager.Instance.UpdateMyTips(this);
	}
}
