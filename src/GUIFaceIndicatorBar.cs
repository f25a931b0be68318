/*
 * A HUD bar component that, each frame, reads values from GUIMain, Data and Main and writes them
 * into sprite-font labels and gauge bars. InitChild is called once per child transform and fills
 * the two name-keyed dictionaries and healthIcon by matching child names. Update then dereferences
 * those entries with no null check, so each named child must exist with the matching component
 * before Update runs. The cached values start at -1 so the first frame writes each label, and
 * after that a label is rewritten only when its source changes. Two countdown timers drive
 * flashing: one for the fever gauge, one for the health icon.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("Game/GUI/Screen/UIFaceIndicatorBar")]
public class GUIFaceIndicatorBar : GUICollider
{
	public enum StateItem
	{
		Busy	= 0,
		Get	,
		Use	,
	};
    
	public StateItem state;
	public exSpriteFont itemNumFont;

	/// <summary>
	/// Keys are child object names. Values stay null until InitChild finds a child with that name,
	/// and Update indexes by the same keys.
	/// </summary>
	private Dictionary<string, exSpriteFont> indicatorNum = new Dictionary<string, exSpriteFont>()
	{
		{"LEVEL_VALUE"		, null},
		{"HEALTH_VALUE"		, null},
		{"POINT_VALUE"		, null},
		{"COUNTDOWN_VALUE"	, null},
		{"TIME_VALUE"		, null},
	};
	
	private Dictionary<string, exSpriteBorderGaugeBar> indicatorGauge = new Dictionary<string, exSpriteBorderGaugeBar>()
	{
		{"FeverGauge", null},
		{"HealthGauge", null},
		{"LevelGauge", null},
	};
	
	private exSpriteBorder healthIcon;

	private int levelValue;
	private int pointValue;
	private int timeValue;
	private int hungryValue;
	private int maxHealthValue;
	private int healthValue;
	private int feverValue;
	
	private bool showDrinkIcon;
	private float flashTime;
	private float healthTime;
	
   	/// <summary>
   	/// A -1 sentinel differs from any non-negative source value, so the first Update writes every
   	/// numeric label.
   	/// </summary>
   	public GUIFaceIndicatorBar()
	{
		levelValue = -1;
		pointValue = -1;
		timeValue = -1;
		hungryValue = -1;
		maxHealthValue = -1;
		healthValue = -1;
		feverValue = -1;
	}
	
	public override void InitChild(Transform tm){
		base.InitChild(tm);
		if(indicatorNum.ContainsKey(tm.name)){
            indicatorNum[tm.name] = tm.gameObject.GetComponent<exSpriteFont>();
		}else if(indicatorGauge.ContainsKey(tm.name)){
			indicatorGauge[tm.name] = tm.gameObject.GetComponent<exSpriteBorderGaugeBar>();
		}else if(tm.name == "HealthIcon"){
			healthIcon= tm.gameObject.GetComponent<exSpriteBorder>();
		 }
	}
	
	// Awake
	public override void Awake(){
		base.Awake();		
	}
	
  	// Update
	public override void Update() {
		if(GUIMain.haveMoney != pointValue){
			pointValue = GUIMain.haveMoney;
			indicatorNum["POINT_VALUE"].text = pointValue.ToString();
		}
	
 		int level = Data.GetLevel();
        if (level != levelValue)
        {
			levelValue = level;
			// The stored level is zero-based here, so a stored 0 is displayed as 1.
			indicatorNum["LEVEL_VALUE"].text = (levelValue+1).ToString();
        }
		
		if(Data.GetSpecialFlag()){
			float deltaTime = Time.deltaTime;

			// flashTime counts down by deltaTime. From 0.1 down to 0 the gauge is white, and below
			// 0 it is grey. Past -0.1 it jumps back to 0.1, giving a cycle of about 0.2 s.
			if(flashTime < 0.0f){
				indicatorGauge["FeverGauge"].color = new Color(0.831f,0.831f,0.831f,1.0f);
			}else{
				indicatorGauge["FeverGauge"].color = new Color(1.0f,1.0f,1.0f,1.0f);
			}
			flashTime -= deltaTime;
			if(flashTime<-0.100f){
				flashTime = 0.1f;
			}
			
			// Resetting the cache makes the normal branch rewrite the bar on the first frame after
			// the special flag clears, even if the gauge value is unchanged.
			feverValue = -1;
			indicatorGauge["FeverGauge"].barValue = 1.0f;
			// level is reused here: in special mode it holds the remaining special time in
			// milliseconds for TIME_VALUE; otherwise it is 0, which shows "00:00".
			level = Data.GetSpecialLimitTime();
		}else{
			level = Data.GetSpecialGauge();
	        if (level != feverValue)
	        {
				feverValue = level;
				indicatorGauge["FeverGauge"].barValue = ((float)(feverValue))/((float)(Data.GetSpecialGaugeMax()));
	        }
			indicatorGauge["FeverGauge"].color = new Color(0.831f,0.831f,0.831f,1.0f);
			level = 0;
		}

  		if (level != timeValue)
        {
			// Milliseconds to MM:SS, for example 125000 gives s=125%60=5 and m=2, so the label
			// reads "02:05". Minutes wrap at 60.
			int s = level/1000;
			int m = level/1000/60;
			s = s%60;
			m = m%60;
			indicatorNum["TIME_VALUE"].text = m.ToString("D2")+":"+s.ToString("D2");
			timeValue = level;
        }
		level =  Main.GetHungryTimeSpan();
		if (level != hungryValue)
        {
			// For example, 3725000 ms gives s=5, m=62%60=2 and h=1, so the label reads "01:02:05".
			// Hours wrap at 100.
			int s = level/1000;
			int m = level/1000/60;
			int h = level/1000/3600;
			s = s%60;
			m = m%60;
			h = h%100;
			indicatorNum["COUNTDOWN_VALUE"].text = h.ToString("D2")+":"+m.ToString("D2")+":"+s.ToString("D2");
			hungryValue = level;
        }
		
		int max = Main.GetMaxHungry();
		level = Data.GetHungry();
        // A change in GUIMain.showDrinkIcon also forces this refresh, even though the text does
        // not use it.
        if ((max != maxHealthValue)||(level != healthValue)||(showDrinkIcon != GUIMain.showDrinkIcon))
        {
			maxHealthValue = max;
			healthValue = level;
			indicatorNum["HEALTH_VALUE"].text = healthValue.ToString("D3")+"/"+maxHealthValue.ToString("D3");
			indicatorGauge["HealthGauge"].barValue = ((float)(healthValue))/((float)(maxHealthValue));
			showDrinkIcon = GUIMain.showDrinkIcon;
        }
		// The icon is reset to opaque each frame; it pulses only while health is zero.
		healthIcon.color = new Color(1.0f,1.0f,1.0f,1.0f);
		if(healthValue==0){
			float deltaTime = Time.deltaTime;
			
			// healthTime cycles from 0.4 down to -0.4. While it is negative, alpha = 0.2 + |t|*2,
			// so -0.1 gives 0.4 and -0.4 gives 1.0.
			if(healthTime < 0.0f){
				healthIcon.color = new Color(1.0f,1.0f,1.0f,0.2f+(Math.Abs(healthTime)*2.0f));
			}
			healthTime -= deltaTime;
			if(healthTime<-0.4f){
				healthTime = 0.4f;
			}
		}
		
    	int exp = Data.GetExp();
   		sParamManager prm = Main.GetParamManager();
		float pervent = 1.0f;
		// At level 99 the bar is full. Otherwise progress is exp divided by that level's Exp
		// entry, so 50 of 200 gives 0.25.
		if(Data.GetLevel()!=99){
			float exm = (float)(prm.p_LevelParam[Data.GetLevel()].Exp);
			pervent = ((float)exp)/((float)exm);
		}
		indicatorGauge["LevelGauge"].barValue = pervent;
 	}
}
