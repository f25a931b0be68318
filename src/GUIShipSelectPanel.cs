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
				Transform aboard = shipObject.aboard;
				if(aboard != null){
					Vector3 pos = aboard.localPosition;
					if((int)kind != index){
						pos.z = -10000.0f;
					}else{
						pos.z = -5.0f;
					}
					aboard.localPosition = pos;
				}
				// Each held piece is shown at z -5, the others hidden at z -10000.
				for(int i = 0; shipObject.shipParts != null && i < BoatBase.PIECE_MAX; i++){
					Transform piece = shipObject.shipParts.Find("Piece" + i);
					if(piece != null){
						Vector3 pos = piece.localPosition;
						if(Data.GetEquipShipPiece((BoatBase.KIND)index, (BoatBase.PIECE)i) == true){
							pos.z = -5.0f;
						}else{
							pos.z = -10000.0f;
						}
						piece.localPosition = pos;
					}
				}
			}
		}
	}
}
