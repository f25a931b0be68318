/*
 * List entry that caches the exSpriteFont of its "Text" child in Awake so SetText can change that
 * label. SetText does nothing when that child or font is missing, and g_Index starts at -1.
 */
using UnityEngine;

public class TestListObj : MonoBehaviour
{
	exSpriteFont m_SpriteFont;

	public int g_Index = -1;

	void Awake()
	{
		Transform objTransform = null;

		objTransform = transform.FindChild("Text");
		if (objTransform != null) {
			m_SpriteFont = objTransform.GetComponent<exSpriteFont>();
		}
	}

	public void SetText(string str)
	{
		if (m_SpriteFont != null) {
			m_SpriteFont.text = str;
		}
	}
}
