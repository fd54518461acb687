using UnityEngine;

/// <summary>
/// Visuals for one ball: face, body colour, the trail burst and the squash-and-bounce of the inner
/// body.
/// </summary>
public class PlayerModel : MonoBehaviour
{
	[SerializeField]
	private MeshRenderer faceMesh;
	[SerializeField]
	private MeshRenderer BodyMesh;

	[SerializeField]
	private ParticleSystem tailEffect;

	[SerializeField]
	private Transform ballBody;


	private int currentFaceId;

	private bool isHitBody;
	private float delayForSwitchScale;
	private float switchScaleDelay = 0.1f;
	void OnEnable()
	{
		tailEffect.gameObject.SetActive(false);
	}

	public void PlayTailEffect()
	{
		tailEffect.gameObject.SetActive(true);
	}

	/// <summary>
	/// Sets the player body color by color identifier.
	/// </summary>
	/// <param name="colorID">Color identifier.</param>
	public void SwitchBodyColor(int colorID)
	{
		BodyMesh.material.SetColor("_Color", GameDefine.colors[colorID]);
	}

	/// <summary>
	/// Shows face texture id of GameDefine.Faces; face 0 is the hit face.
	/// </summary>
	public void SwitchFaceForID(int id)
	{
		currentFaceId = id;
		faceMesh.material.mainTexture = (Texture)GameDefine.Faces[id];
	}

	public void PlayOnHitRoleTween() {
		isHitBody = true;
		delayForSwitchScale =switchScaleDelay;
		// Squashes to 85% at once. Update then eases back to full size over switchScaleDelay
		// seconds.
		ballBody.localScale =  Vector3.one * 0.85f;
	}

	public void MoveTween(float time) 
	{
		// Hop height of 0.15 world units, divided by world scale so larger balls do not hop
		// higher. Sin squared repeats every π/4 seconds.
		ballBody.localPosition = 0.15f * Vector3.up / ballBody.lossyScale.y * Mathf.Pow(Mathf.Sin(time*4),2) ;
	}

	void Update(){
		if (delayForSwitchScale > 0) {
			delayForSwitchScale-=Time.deltaTime;
			// When the delay drops from 0.1 to 0.05, t is 0.5, so the scale is 0.925.
			ballBody.localScale = Vector3.Lerp(Vector3.one * 0.85f, Vector3.one, 1- delayForSwitchScale / switchScaleDelay); 
			if (delayForSwitchScale <= 0) {
				ballBody.localScale = Vector3.one;
			}
		}
	}
}
