using UnityEngine;

public class GUIShipSelectPanel : GUIVerticalListView {
	public override void ShowGUI () {
		sParamManager paramManager = Main.GetParamManager();

		// partsNum must be set before base.ShowGUI, which builds the panel list from it.
		partsNum=paramManager.GetBoatNum();
		base.ShowGUI();

		BoatBase.KIND kind = Data.GetEquipShip();

		foreach(GameObject parts in partsList){
			GUIListViewShip shipObject = parts.GetComponent<GUIListViewShip>();
			if(shipObject != null){
				// Boat index comes from three digits at character 5 of the panel's name.
				int index = int.Parse(parts.name.Substring(5, 3));
				BoatParam boatParam = paramManager.GetBoatParam(index);
				exSpriteFont shipName = shipObject.shipNameFont;
				if(shipName != null && boatParam != null){
					shipName.text = boatParam.GetName();
				}
				if(Data.GetEquipShipEnable((BoatBase.KIND)index) == true){
					// 図鑑で見たので新着マークを消す
					Data.SetShipNew((BoatBase.KIND)index);
				}else if(shipName != null){
					// Boats not built yet are drawn dark and semi-transparent, as locked costumes are.
					shipName.color = new Color(0.0f, 0.0f, 0.0f, 0.4f);
				}
				if(shipObject.aboard != null){
					Show(shipObject.aboard, (int)kind == index);
				}
				// Each held piece is shown, the others hidden.
				for(int i = 0; shipObject.shipParts != null && i < BoatBase.PIECE_MAX; i++){
					Transform piece = shipObject.shipParts.Find("Piece" + i);
					if(piece != null){
						Show(piece, Data.GetEquipShipPiece((BoatBase.KIND)index, (BoatBase.PIECE)i));
					}
				}
			}
		}
	}

	// Shown at z -5, hidden at z -10000.
	private static void Show(Transform tm, bool shown){
		Vector3 pos = tm.localPosition;
		pos.z = shown ? -5.0f : -10000.0f;
		tm.localPosition = pos;
	}
}
