/*
 * Stage list entry. Awake finds the "TextDiff", "TextCap" and "TextBonus" children and caches
 * their exSpriteFont components, so the three setters can change those labels.
 */
using UnityEngine;

public class StageListObj : ListObjBase
{
	exSpriteFont m_FontDifficult;
	exSpriteFont m_FontCapture;
	exSpriteFont m_FontBonus;

	/// <summary>
	/// Each setter does nothing when its child or font was not found, or before Awake has run.
	/// </summary>
	public void SetDiffText(string str)
	{
		if (m_FontDifficult != null) {
			m_FontDifficult.text = str;
		}
	}

	public void SetCapText(string str)
	{
		if (m_FontCapture != null) {
			m_FontCapture.text = str;
		}
	}

	public void SetBonusText(string str)
	{
		if (m_FontBonus != null) {
			m_FontBonus.text = str;
		}
	}

	// Use this for initialization
	void Awake ()
	{
		Transform objTransform;

		objTransform = transform.FindChild("TextDiff");
		if (objTransform != null) {
			m_FontDifficult = objTransform.GetComponent<exSpriteFont>();
		}

		objTransform = transform.FindChild("TextCap");
		if (objTransform != null) {
			m_FontCapture = objTransform.GetComponent<exSpriteFont>();
		}

		objTransform = transform.FindChild("TextBonus");
		if (objTransform != null) {
			m_FontBonus = objTransform.GetComponent<exSpriteFont>();
		}
	}
	void Start ()
	{
	}
	
	void Update ()
	{
	}
}
