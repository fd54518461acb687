/*
 * The user's role: face and color choices wrap around their ranges and persist in GameSave. Init
 * restores them and resets the victory animation pose, and each level-up counts a kill and shows a
 * tip.
 */
using UnityEngine;
class Player : AGameRole
{
	public override int CurrentFaceId
	{
		get
		{
			return base.CurrentFaceId;
		}

		set
		{
			base.CurrentFaceId = value;
			// Saves the wrapped value read back from the base getter, not the raw input.
			GameSave.Instance.CurrentPlayerFaceId = CurrentFaceId;
		}
	}
	public Animation TweenVictory
	{
		get
		{
			return GetComponentInChildren<Animation>();
		}
	}
	private int currentColorId;
	public int CurrentColorID
	{
		get
		{
			return currentColorId;
		}

		set
		{
			// Wraps -1 to the last color and colors.Count to 0, saving only when the value
			// changes.
			if (currentColorId != value)
			{
				if (value < 0)
				{
					currentColorId = GameDefine.colors.Count - 1;
				}
				else if (value >= GameDefine.colors.Count)
				{
					currentColorId = 0;
				}
				else
				{
					currentColorId = value;
				}
				GameSave.Instance.CurrentPlayerChangeColor = currentColorId;
			}
		}
	}

	void Start()
	{
		roleType = PlayerType.Player;
	}

	protected override void LevelUp(int count)
	{
		base.LevelUp(count);
		Game.Instance.KillCount++;
		(UIManager.Instance.GetUI("UI_Tip") as UI_Tip).PlayerLevelUpTip(count);
	}
	internal override void Init()
	{
		base.Init();
		// Restores the saved face and color; the setters wrap any out-of-range saved value.
		CurrentFaceId = GameSave.Instance.CurrentPlayerFaceId;
		CurrentColorID = GameSave.Instance.CurrentPlayerChangeColor;
		Model.SwitchFaceForID(CurrentFaceId);
		Model.SwitchBodyColor(CurrentColorID);
		TweenVictory.Stop();
		TweenVictory.transform.localEulerAngles = Vector3.zero;
		TweenVictory.transform.localScale = Vector3.one;
	}
	public void SwitchPreviousFace()
	{
		CurrentFaceId--;
		Debug.Log("CurrentFaceId:"+ CurrentFaceId);
		Model.SwitchFaceForID(CurrentFaceId);
	}

	public void SwitchNextFace()
	{
		CurrentFaceId++;
		Model.SwitchFaceForID(CurrentFaceId);
	}
	public void SwitchPreviousColor()
	{
		CurrentColorID--;
		Model.SwitchBodyColor(CurrentColorID);
	}

	public void SwitchNextColor()
	{
		CurrentColorID++;
		Model.SwitchBodyColor(CurrentColorID);
	}
}
