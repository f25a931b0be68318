/*
 * Marks a spot with a tint and an idle animation speed that follow a fish-area level. Each frame
 * the two child meshes' color blends toward the level's color. Start looks up the meshes, resets
 * to SMALL with white, and hides the object. SetFishArea changes the level and restarts the blend.
 * SetPause freezes Update and the idle animation. Whenever Main.CheckSkyLandFish returns true,
 * Update forces the level to BIG.
 */
using UnityEngine;

public class CastPoint : MonoBehaviour
{
	private FishArea.LEVEL m_FishArea = FishArea.LEVEL.NONE;
	private Color m_Color = Color.green;
	private Color m_TargetColor = Color.green;
	private float m_Per = 0;
	private bool m_Pause = false;

	private GameObject m_ColorObj1 = null;
	private GameObject m_ColorObj2 = null;

	private Color m_ColorSmall = new Color(0.77f, 1.00f, 0.00f);
	private Color m_ColorMedium = new Color(1.00f, 0.87f, 0.00f);
	private Color m_ColorBig = new Color(1.00f, 0.352f, 0.00f);

	public FishArea.LEVEL getFishAreaLevel()
	{
		return m_FishArea;
	}
	// Use this for initialization
	void Start ()
	{
		Transform w_child = null;

		// Either child may be missing, so SetColor skips whichever field stays null.
		w_child = this.transform.FindChild ("center_null/pTorus1");
		if (w_child != null) {
			m_ColorObj1 = w_child.gameObject;
		}
		w_child = this.transform.FindChild ("center_null/root_joint");
		if (w_child != null) {
			m_ColorObj2 = w_child.gameObject;
		}


		// Clear runs before hiding, so when the object is next shown it fades from white toward
		// the SMALL color.
		Clear ();
		SetActive (false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (m_Pause) {
			return;
		}

		// The override sets the field directly instead of calling SetFishArea, so m_Per is not
		// reset and the blend continues from its current progress.
		if(Main.CheckSkyLandFish()){
			m_FishArea = FishArea.LEVEL.BIG;
		}

		if (m_FishArea == FishArea.LEVEL.SMALL) {
			m_TargetColor = m_ColorSmall;
			animation["idle"].speed = 0.2f;

		}
		if (m_FishArea == FishArea.LEVEL.MEDIUM) {
			m_TargetColor = m_ColorMedium;
			animation["idle"].speed = 1.0f;
		}
		if (m_FishArea == FishArea.LEVEL.BIG) {
			m_TargetColor = m_ColorBig;
			animation["idle"].speed = 2.0f;
		}
	

		// The fraction grows with elapsed time and is clamped to 1. At 60 fps the first frame
		// moves about 1.7% of the way. After one second the color equals the target.
		m_Per += Time.deltaTime;
		if (m_Per > 1.0f) {
			m_Per = 1.0f;
		}

		m_Color = Color.Lerp (m_Color, m_TargetColor, m_Per);
		SetColor (m_Color);
	}

	public void Clear ()
	{
		m_FishArea = FishArea.LEVEL.SMALL;
		m_Per = 0;
		m_Color = Color.white;
		m_TargetColor = Color.white;
		SetColor (Color.white);
	}

	private void SetColor (Color color)
	{
		if (m_ColorObj1 != null && m_ColorObj1.renderer.material != null) {
			m_ColorObj1.renderer.material.color = color;
		}
		if (m_ColorObj2 != null && m_ColorObj2.renderer.material != null) {
			m_ColorObj2.renderer.material.color = color;
		}
	}

	public void SetFishArea (FishArea.LEVEL level)
	{
		// Setting the same level again leaves m_Per alone, so a running blend is not restarted.
		if (m_FishArea != level) {
			m_FishArea = level;
			m_Per = 0;
		}
	}

	public void SetPosition (Vector3 pos)
	{
		this.transform.position = pos; 
	}
	
	public void SetActive (bool act)
	{
		if (this.gameObject.activeSelf != act) {
			this.gameObject.SetActive (act);
		}
	}

	public void SetPause (bool pause)
	{
		m_Pause = pause;
		if (m_Pause) {
			if (animation["idle"] != null) {
				animation["idle"].speed = 0;
			}
		} else {
			// Speed 1 lasts only until the next Update, which sets 0.2, 1 or 2 again from the
			// current level.
			if (animation["idle"] != null) {
				animation["idle"].speed = 1;
			}
		}
	}






}
