/*
 * Lays out clones of a template part in a grid inside the list view's bounding rect, then works
 * out the scroll range against the parent list view. ShowGUI destroys any clones from an earlier
 * call and clones the template for each index from partsStartNum up to partsNum that CheckParts
 * accepts. It names, shows and resets each clone, lets EffectParts adjust it, sorts the clones by
 * name, and places them in rows from left to right and top to bottom. HideGUI and the next ShowGUI
 * both destroy the clones held in partsList.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GUIVerticalListView : GUIListView {
	public int partsNum = 5;									// パーツの個数
	public int partsStartNum;									// 生成されるパーツのスタートナンバー
	public float verticalBorder = 32f;							// 1パーツの縦方向の、パーツの矩形に含まれない余白サイズ
	protected List<GameObject> partsList = new List<GameObject>();	// 生成されるパーツ一覧
	protected Rect listRect;									// 実際のリストビューの矩形
	
	public override void Awake() {
		base.Awake();
	}
	
	/// <summary>
	/// Called for each index before a clone is made. Returning false skips that index, so
	/// subclasses can filter entries; the base accepts every index.
	/// </summary>
	protected virtual bool CheckParts(int pn) {
		return true;
	}

	/// <summary>
	/// Called on each clone after it is reset to the origin and before it is added to partsList.
	/// ShowGUI ignores the return value.
	/// </summary>
	protected virtual bool EffectParts(GameObject gObj) {
		return true;
	}
	
	/// <summary>
	/// The zero padding makes the name sort in ShowGUI follow numeric order: 7 becomes "panel007",
	/// which sorts before "panel010".
	/// </summary>
	protected virtual string MakeName(int i) {
		return "panel" + i.ToString("D3");
	}

	public override void ShowGUI() {
		if (listViewParts != null) {
			//以前生成したパーツを消去する
			if (partsList != null && partsList.Count > 0) {
				foreach (GameObject gameObj in partsList) {
					GameObject.Destroy(gameObj);
				}
			}
			
			partsList = new List<GameObject>();
			
			//パーツのサイズを求めるためコンポーネントを取得する
			GUIListViewParts part = listViewParts.GetComponent<GUIListViewParts>();
			if (part != null) {
				// The cell size adds the part's border on both sides of its bounding rect.
				float cy = part.boundingRect.height + part.border * 2; //パーツの高さ
				float cx = part.boundingRect.width + part.border * 2; //パーツの幅
				//パーツを生成していく
				for (int i = partsStartNum; i < partsNum; ++i) {
					if (!CheckParts(i)) {
						continue;
					}
					
					GameObject obj = GameObject.Instantiate(listViewParts) as GameObject;
					if (obj != null) {
						obj.name = MakeName(i);
						obj.SetActive(true);
						obj.transform.parent = this.transform;
						
						GUIListViewParts plst = obj.GetComponent<GUIListViewParts>();
						if (plst != null) {
							if (plst.guageBar != null) {
								// The gauge bar name is GUIMain.equipItem, then the index padded
								// to two digits, then "Health".
								plst.guageBar.name = GUIMain.equipItem + i.ToString("D2") + "Health";
							}
							plst.ShowGUI();
						}
						
						Util.clearTransform(obj);
						obj.transform.localPosition = new Vector3(0f, 0f, -10f);

						EffectParts(obj);
						
						partsList.Add(obj);						
					}
				}

				// Positions follow this name order, not the order the clones were created. An
				// overridden MakeName therefore decides the layout order.
				partsList.Sort(delegate(GameObject x, GameObject y) {
												return string.Compare(x.name, y.name);
											});

				// There is at least one column, even when the rect is narrower than a cell, so the
				// division below never divides by zero. Example: width 300 and cx 100 give 3
				// columns, and 7 parts give ceil(7/3) = 3 rows.
				int cntHorizontal = Mathf.Max((int)(boundingRect.width / cx), 1);	// 横方向に含まれるパーツの数
				int cntVertical = (int)Math.Ceiling((float)partsList.Count / (float)cntHorizontal);	// 縦方向に含まれるパーツの数
				
				// This is the left margin plus half a cell, which is the centre of the first
				// column relative to xMin. Example: (300 - 3*100 + 100) / 2 = 50.
				float px = (this.boundingRect.width - cntHorizontal * cx + cx) / 2; //パーツを配置するx座標
				
				//リストビュー全体の大きさを求める
				float py = cntVertical * cy + verticalBorder * 2f;
								
				this.height = py;
				listViewRect = boundingRect;
				
				int idx = 0;
				int num = 0;
				foreach (GameObject obj in partsList) {
					// The y value starts at the top edge, moves below the vertical border, then
					// moves down one cell per row and half a cell more to reach the cell centre.
					obj.transform.localPosition = new Vector3(listViewRect.xMin + (px + idx * cx), listViewRect.yMax - verticalBorder - num * cy - cy / 2, -10f);
					++idx;
					if (idx >= cntHorizontal) {
						idx = 0;
						++num;
					}
				}
				
				// maxLocate adds the content height and both borders and subtracts the visible
				// parent height. Example: cy 100, 3 rows, parent height 250 and border 32 give min
				// + 114. When the content fits, it is clamped to minLocate.
				minLocate = listViewRect.yMin - parent.listViewRect.yMin;
				maxLocate = minLocate + cy * cntVertical - parent.listViewRect.height + verticalBorder * 2f;
				if (maxLocate < minLocate) {
					maxLocate = minLocate;
				}
				
				// Unless nonUpdateScrollPos was set before this call, the scroll position resets
				// to the top. The flag is cleared on every call, so it keeps the position for one
				// rebuild only.
				if (!nonUpdateScrollPos) {
					if (Property.debugLog) {
						UnityEngine.Debug.Log("nonUpdateScrollPos " + nonUpdateScrollPos);
					}
					selectLoc = minLocate;
				}
				nonUpdateScrollPos = false;
				
				// Clamping keeps a kept scroll position inside the range even when the list has
				// shrunk.
				if (minLocate > selectLoc) {
					selectLoc = minLocate;
				}
				if (maxLocate < selectLoc) {
					selectLoc = maxLocate;
				}

				this.width = parent.listViewRect.width;
				this.height += parent.listViewRect.height * 2;
			}
		
			//親のパネルのZ座標 = -20より後ろに持ってくる
			Vector3 v = listViewParts.transform.localPosition;
			v.z = -10000f;
			listViewParts.transform.localPosition = v;				
		}
	}
	
	private void SelectPanel(string name) {
		GUIScreen screen = base.transform.parent.gameObject.GetComponent<GUIScreen>();
		if (screen != null) {
			screen.SelectItem(name);
		}
	}
	
	public override void HideGUI() {
		base.HideGUI();
		
		foreach (GameObject obj in partsList) {
			GameObject.Destroy(obj);
		}
		
		partsList = new List<GameObject>();
	}
	
	/// <summary>
	/// Returns where the current local y sits between minLocate and maxLocate, as a fraction.
	/// Example: min 0, max 114 and y 57 give 0.5. An empty range returns 0, which avoids dividing
	/// by zero.
	/// </summary>
	public override float GetVerticalScrollPer() {
		if (maxLocate <= minLocate) {
			return 0f;
		}
		return (gameObject.transform.localPosition.y - minLocate) / (maxLocate - minLocate);
	}
}
