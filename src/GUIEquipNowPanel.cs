/*
 * Shows the detail panel for one equipment item, a lure, reel or rod as chosen by
 * GUIMain.equipItem. InitChild caches named child transforms, fonts and star widgets. ShowGUI(int)
 * renames the object to "Items" plus a three-digit number and replaces the cloned gauge bar; the
 * parameterless ShowGUI then parses that number back out of the name to look up name, description
 * and ratings from the param manager. Update calls UpdateGUI every frame to refresh the owned
 * count and switch between durability and strength displays. Parts are shown or hidden by moving
 * them along z, not by deactivating them.
 */
using UnityEngine;

public class GUIEquipNowPanel : GUIMultiItemPanel
{
	private exSpriteFont itemNameFont = null;
	private exSpriteFont itemNumFont = null;
	private exSpriteFont itemDescriptionFont = null;

	private Transform itemCharm = null;
	private Transform itemPower = null;
	private Transform itemRange = null;
	private Transform itemDurability = null;
	private Transform itemStrong = null;
	private Transform itemStrongDefault = null;
	
	private Transform itemGuageBar = null;

	private GameObject myGuageBar = null;

	private GUIRankStar pointStar = null;
	private GUIRankStar strongStar = null;

	private string itemName = "";
	private string itemDescription = "";
	private int itemNumber = 0;
	private int itemPoint = 0;
	private int strongPoint = 0 ;

	public override void Awake()
	{
		base.Awake();

		// Pushes the whole panel to z = -20 while keeping x and y.
		Vector3 pos = gameObject.transform.position;
		gameObject.transform.position = new Vector3(pos.x, pos.y, -20.0f);
	}

	public override void InitChild( Transform tm )
	{
		base.InitChild (tm);
		
		GameObject child = tm.gameObject;
		if( child.name == "UISHOP_ITEMNAME"){
			itemNameFont = child.GetComponent<exSpriteFont>();
		}
		else if( child.name == "UIEQUIP_ITEMNUM"){
			itemNumFont = child.GetComponent<exSpriteFont>();
		}
		else if( child.name == "UIDESCRIPTION_TEXT"){
			itemDescriptionFont = child.GetComponent<exSpriteFont>();
		}
		else if( tm.name == "Health_Star" ){
			pointStar = tm.gameObject.GetComponent<GUIRankStar>();
		}
		else if( tm.name == "Strong_Star" ){
			strongStar = tm.gameObject.GetComponent<GUIRankStar>();
		}
		else if( tm.name == "GuageBar" ){
			itemGuageBar = tm;
		}
		else if( tm.name == "STRONG_DEFAULT" ){
			itemStrongDefault = tm;
		}
		else if( tm.name == "UICHARM_TEXT" ){
			itemCharm = tm;
		}
		else if( tm.name == "UIPOWER_TEXT" ){
			itemPower = tm;
		}
		else if( tm.name == "UIRANGE_TEXT" ){
			itemRange = tm;
		}
		else if( tm.name == "UISTRONG_TEXT" ){
			itemStrong = tm;
		}
		else if( tm.name == "UIDURABILITY_TEXT" ){
			itemDurability = tm;
		}
	}
	
	public void ShowGUI(int num)
	{
		// The name carries the item number: 7 gives "Items007", and ShowGUI() reads characters 5
		// to 7 back as 7.
		base.name = "Items" + num.ToString("D3");

		// A gauge bar left from an earlier call is destroyed first, so repeated calls keep only
		// one clone.
		if (myGuageBar != null) {
			Destroy(myGuageBar);
			myGuageBar = null;
		}

		// The template is moved to visible z before its localPosition is copied to the clone, then
		// hidden again, so only the clone shows.
		ShowGUI( itemGuageBar );
		myGuageBar = Instantiate( itemGuageBar.gameObject ) as GameObject;
		myGuageBar.transform.parent = itemGuageBar.parent;
		myGuageBar.transform.localPosition = itemGuageBar.localPosition;
		myGuageBar.transform.localScale = itemGuageBar.localScale;
		myGuageBar.transform.localRotation = itemGuageBar.localRotation;

		// For example, equipItem "Lure" names the clone "LureSelectHealth".
		myGuageBar.name = GUIMain.equipItem + "SelectHealth";
		myGuageBar.SetActive( true );
		HideGUI( itemGuageBar );

		ShowGUI();
	}
	
	public override void ShowGUI()
	{
		selectItem = GUIMain.equipItem;
		base.ShowGUI();
		
		// Needs a name at least 8 characters long such as "Items007"; if the three characters are
		// not digits, TryParse leaves itemNumber at 0.
		if( !int.TryParse( base.name.Substring(5, 3), out itemNumber ) ) {
			if( selectItem == "Lure" ) {
				itemNumber = 0 ;
			}
			else if( selectItem == "Reel" ) {
				itemNumber = 0 ;
			}
			else if( selectItem == "Rod" ) {
				itemNumber = 0 ;
			}
		}
		
		UpdateGUI();
		
		sParamManager paramManager = Main.GetParamManager();
		// All three stat labels are hidden first, then only the one for the current kind is shown:
		// charm for lures, range for reels, power for rods.
		HideGUI(itemCharm);
		HideGUI(itemPower);
		HideGUI(itemRange);
		
		if( selectItem == "Lure"){
			LureParam Lp = paramManager.GetLureParam( itemNumber );
			itemName = Lp.GetName();
			itemDescription = Lp.GetDescription();
			ShowGUI(itemCharm);
			itemPoint = (int)Lp.GetCharm();
			strongPoint = (int)Lp.HitPointSpec ;
		}
		else if( selectItem == "Reel"){
			ReelParam Rp = paramManager.GetReelParam( itemNumber );
			itemName = Rp.GetName();
			itemDescription = Rp.GetDescription();
			ShowGUI(itemRange);
			itemPoint = (int)Rp.RangeSpec;
			strongPoint = (int)Rp.HitPointSpec ;
		}
		else if( selectItem == "Rod"){
			RodParam Rp = paramManager.GetRodParam( itemNumber );
			itemName = Rp.GetName();
			itemDescription = Rp.GetDescription();
			ShowGUI(itemPower);
			itemPoint = (int)Rp.AttackSpec;
			strongPoint = (int)Rp.HitPointSpec ;
		}
		
		if( itemNameFont != null ) {
			itemNameFont.text = itemName;
		}
		if( itemDescriptionFont != null ) {
			itemDescriptionFont.text = itemDescription;
		}
		if( pointStar != null ){
			// Ratings are shown inverted: a spec of 1 gives 4 stars, and 5 gives 0.
			pointStar.starNum = 5 - itemPoint;
		}
		if( strongStar != null ){
			strongStar.starNum = 5 - strongPoint ;
		}
	}
	
	public void UpdateGUI()
	{
		// Kind 0 counts as the default item in every category; its strength stars are replaced by
		// the STRONG_DEFAULT label.
		int defaultKind = 0 ;
		if( selectItem == "Lure" ) {
			defaultKind = 0 ;
			// itemNum comes from the saved equipped count; for any other selectItem value it keeps
			// its earlier value.
			itemNum = Data.GetEquipLureCount((LureBase.KIND)itemNumber);
		}else if( selectItem == "Reel" ) {
			defaultKind = 0 ;
			itemNum = Data.GetEquipReelCount((ReelBase.KIND)itemNumber);
		}else if( selectItem == "Rod" ) {
			defaultKind = 0 ;
			itemNum = Data.GetEquipRodCount((RodBase.KIND)itemNumber);
		}

		if(itemNumFont){
			// The count shows as X plus two digits, so 3 becomes "X03".
			itemNumFont.text = "X" + itemNum.ToString("D2");
		}

		// With none owned, the strength label replaces durability and the gauge is switched off;
		// with one or more, durability and the gauge are shown.
		if( itemNum <= 0 ){

			ShowGUI(itemStrong);
			HideGUI(itemDurability);
			guageBar.gameObject.SetActive(false);
			if( itemNumber == defaultKind ){
				HideGUI( strongStar.transform );
				ShowGUI( itemStrongDefault );
			}
			else{
				ShowGUI( strongStar.transform );
				HideGUI( itemStrongDefault );
			}
		}
		else{
			HideGUI(itemStrong);
			ShowGUI(itemDurability);
			guageBar.gameObject.SetActive(true);

			if( itemNumber == defaultKind ){
				HideGUI( strongStar.transform );
				ShowGUI( itemStrongDefault );
			}
			else{
				ShowGUI( strongStar.transform );
				HideGUI( itemStrongDefault );
			}
		}
	}

	public override void Update()
	{
		// UpdateGUI runs every frame, so the count and the visible parts follow Data without
		// another ShowGUI call.
		base.Update();

		UpdateGUI();
	}

	public void ShowGUI(Transform tm)
	{
		if (tm == null) {
			return;
		}
		
		// Showing puts z at -10 and hiding at -10000, leaving x and y unchanged; a null transform
		// is ignored.
		tm.localPosition = new Vector3(tm.localPosition.x, tm.localPosition.y, -10.0f);
	}

	public void HideGUI(Transform tm)
	{
		if (tm == null) {
			return;
		}
		
		tm.localPosition = new Vector3(tm.localPosition.x, tm.localPosition.y, -10000.0f);	
	}
}
