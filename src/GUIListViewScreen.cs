/*
 * Holds a list view and works out its visible area. Start finds the BorderBottom, BorderTop and
 * *BG children. It then sets listViewRect from the background plane's x and width, and from top
 * and bottom edges taken from the two borders or, when they are absent, from the background's half
 * height. ShowGUI shows the GUIListView on listViewObject before the base screen.
 */
using UnityEngine;

public class GUIListViewScreen : GUIScreen {
	GameObject borderBottom;
	GameObject borderTop;
	GameObject selectPanel;
	GameObject bG;
	public Rect listViewRect;
	public GameObject listViewObject;

	// Use this for initialization
	public override void Start () {
		base.Start();
        
		foreach(Transform tm in transform){
			if(tm.name == "BorderBottom"){
				borderBottom = tm.gameObject;
			}else if(tm.name == "BorderTop"){
				borderTop = tm.gameObject;
			}else if(tm.name.EndsWith("BG") == true){
				bG = tm.gameObject;
			}
		}

		Rect rect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		float top = 0.0f;
		float bottom = 0.0f;

		if(bG != null){
			exPlane plane = bG.GetComponent<exPlane>();
			if(plane != null){
				rect = plane.boundingRect;
				top = - rect.height / 2.0f;
				bottom = rect.height / 2.0f;
			}
		}

		if(borderBottom != null){
			exPlane plane = borderBottom.GetComponent<exPlane>();
			if(plane != null){
				Rect rect2 = plane.boundingRect;
				// A bottom border at y -300 with height 40 gives bottom 280.
				bottom = - borderBottom.transform.localPosition.y - rect2.height / 2.0f;
			}
		}

		if(borderTop != null){
			exPlane plane = borderTop.GetComponent<exPlane>();
			if(plane != null){
				Rect rect2 = plane.boundingRect;
				// A top border at y 300 with height 40 gives top -280; with the bottom example,
				// the height is 560.
				top = - borderTop.transform.localPosition.y + rect2.height / 2.0f;
			}
		}
		listViewRect = new Rect(rect.xMin, top, rect.width, bottom - top);
	}

	public override void ShowGUI () {
		GUIListView collider = listViewObject.GetComponent<GUIListView>();
		if(collider != null){
			collider.ShowGUI ();
		}

		base.ShowGUI ();
	}
}
