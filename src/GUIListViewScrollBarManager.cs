using UnityEngine;

/// <summary>
/// Moves scroll bar thumbs to match the list position.
/// </summary>
public class GUIListViewScrollBarManager : MonoBehaviour {
	public GUIListView listView;
	public GameObject pointHorizontal;
	public exSpriteBorder barHorizontal;
	float barWidthMax;
	bool barHorizontalTurned;	// turned by 90 or 270 degrees
	public GameObject pointVertical;
	public exSpriteBorder barVertical;
	float barHeightMax;

	// Use this for initialization
	void Start () {
		barWidthMax = 0.0f;
		if(barHorizontal != null){
			barWidthMax = barHorizontal.width;
			// A bar turned 90 or 270 degrees uses its other side as length; the int cast drops
			// fractions, so e.g. 89.9 counts as unrotated.
			barHorizontalTurned = (int)barHorizontal.transform.localEulerAngles.z == 90 || (int)barHorizontal.transform.localEulerAngles.z == 270;
			if(barHorizontalTurned){
				barWidthMax = barHorizontal.height;
			}else{
				barWidthMax = barHorizontal.width;
			}
		}
		barHeightMax = 0.0f;
		if(barVertical != null){
			if((int)barVertical.transform.localEulerAngles.z == 90 || (int)barVertical.transform.localEulerAngles.z == 270){
				barHeightMax = barVertical.width;
			}else{
				barHeightMax = barVertical.height;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(listView == null){return;}
		if(barHorizontal != null){
			if(pointHorizontal != null){
				Vector3 pos = pointHorizontal.transform.localPosition;
				float s = (listView.GetHorizontalScrollPer());	

				// Clamped to 0..1 so the thumb never leaves the bar.
				if(s < 0.0f){
					s = 0.0f;
				}else if(s > 1.0f){
					s = 1.0f;
				}
				// The horizontal thumb moves along the bar: on local y when the bar is turned by 90
				// or 270 degrees, else on local x.
				if(barHorizontalTurned){
					pos.y = s * barWidthMax;
				}else{
					pos.x = s * barWidthMax;
				}
				pointHorizontal.transform.localPosition = pos;
			}
		}
		if(barVertical != null){
			if(pointVertical != null){
				Vector3 pos = pointVertical.transform.localPosition;
				float s = (listView.GetVerticalScrollPer());	
				if(s < 0.0f){
					s = 0.0f;
				}else if(s > 1.0f){
					s = 1.0f;
				}
				// Negative so the thumb moves down the bar as the list scrolls.
				pos.y = - s * barHeightMax;
				pointVertical.transform.localPosition = pos;
			}
		}
	}
}
