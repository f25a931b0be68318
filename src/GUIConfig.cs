/*
 * Keeps a settings screen's on/off toggles in step with saved settings. Start finds each named
 * direct child, reads its stored value from Data into both nowFlag and the toggle's selectFlag,
 * and keeps a reference to the child object. ShowGUI re-activates those children. Update polls
 * every toggle each frame; when selectFlag differs from nowFlag it copies the new value across and
 * writes it back through Data, so nowFlag always holds the value last saved.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIConfig : GUIScreen
{
	/// <summary>
	/// Pairs a toggle component with the value last written to Data for it; Update treats any
	/// difference between the two as a user change.
	/// </summary>
	private class OnOffSwitch
	{
		public bool nowFlag;
		public GUIOnOffSelect onOff;
	}
	
	/// <summary>
	/// Keys must match child object names exactly, because Start fills onOff only for children
	/// whose name is a key, and Update skips entries whose onOff stays null.
	/// </summary>
	private Dictionary<string, OnOffSwitch> sw = new Dictionary<string, OnOffSwitch>() {
		{"CONFIGBGM_TEXT", new OnOffSwitch()},
		{"CONFIGSE_TEXT", new OnOffSwitch()},
		{"CONFIGVIBRATO_TEXT", new OnOffSwitch()},
		{"CONFIGSLEEP_TEXT", new OnOffSwitch()},
		{"CONFIGHAND_TEXT", new OnOffSwitch()},
	};
	
	public static string selectBook = string.Empty;
	
	private GameObject sleepObj = null;
	private GameObject sleepWaveObj = null;
	
	private GameObject handObj = null;
	private GameObject handWaveObj = null;
	
	private GameObject bgmObj = null;
	private GameObject seObj = null;
	private GameObject vibObj = null;
	
	public override void Start ()
	{
		base.Start ();
		Transform tmp = null;
		tmp = transform.FindChild("ConfigWave2");
		if (tmp != null) {
			sleepWaveObj = tmp.gameObject;
		}
		
		tmp = transform.FindChild("ConfigWave3");
		if (tmp != null) {
			handWaveObj = tmp.gameObject;
		}
		
		// Only direct children are visited, so a toggle nested one level deeper keeps a null onOff
		// and is never saved.
		foreach(Transform child in transform) {
			if (sw.ContainsKey(child.name)) {
				sw[child.name].onOff = child.gameObject.GetComponent<GUIOnOffSelect>();
				
				if (child.name == "CONFIGBGM_TEXT") {
					sw[child.name].nowFlag = Data.GetBgmEnable();
					sw[child.name].onOff.selectFlag = sw[child.name].nowFlag;
					// Environment sound follows BGM, so its enable flag is re-synced to the BGM
					// setting each time the screen starts.
					if (sw[child.name].nowFlag) {
						Data.SetEnvEnable(1);
					} else {
						Data.SetEnvEnable(0);
					}
					
					bgmObj = child.gameObject;
				} else if (child.name == "CONFIGSE_TEXT") {
					sw[child.name].nowFlag = Data.GetSEEnable();
					sw[child.name].onOff.selectFlag = sw[child.name].nowFlag;
					
					seObj = child.gameObject;
				} else if (child.name == "CONFIGVIBRATO_TEXT") {
					sw[child.name].nowFlag = Data.GetVibrateEnable();
					sw[child.name].onOff.selectFlag = sw[child.name].nowFlag;
					
					vibObj = child.gameObject;
				} else if (child.name == "CONFIGSLEEP_TEXT") {
					// The sleep toggle is inverted: ON means screen lock disabled, so a stored
					// lock flag of true shows the toggle as OFF.
					sw[child.name].nowFlag = !Data.GetScreenLockEnable();
					sw[child.name].onOff.selectFlag = sw[child.name].nowFlag;
					
					sleepObj = child.gameObject;
				} else if (child.name == "CONFIGHAND_TEXT") {
					sw[child.name].nowFlag = Data.GetHandSet();
					sw[child.name].onOff.selectFlag = sw[child.name].nowFlag;
					
					handObj = child.gameObject;
				}
			}
		}
	}
	
	public override void ShowGUI()
	{
		base.ShowGUI ();
		
		if (sleepObj != null) {
			sleepObj.SetActive(true);
		}
		
		if (handObj != null) {
			handObj.SetActive(true);
		}
		
		if (bgmObj != null) {
			bgmObj.SetActive(true);
		}
		
		if (seObj != null) {
			seObj.SetActive(true);
		}
		
		if (vibObj != null) {
			vibObj.SetActive(true);
		}
	}
	
	public void Update()
	{
		foreach(string key in sw.Keys) {
			// Writing happens only when selectFlag changes, so each user flip saves once instead
			// of every frame.
			if (sw[key].onOff != null && sw[key].onOff.selectFlag != sw[key].nowFlag) {
				sw[key].nowFlag = sw[key].onOff.selectFlag;
				bool flag = sw[key].nowFlag;
				
				if (key == "CONFIGBGM_TEXT") {
					if (flag) {
						Data.SetBgmEnable(1);
						Data.SetEnvEnable(1);
						// Turning BGM on un-pauses all sound through SoundManager; turning it off
						// pauses all sound before storing 0.
						SoundManager.PauseAll(false);
					} else {
						SoundManager.PauseAll(true);
						Data.SetBgmEnable(0);
					}
					
					if (flag) {
						Data.SetEnvEnable(1);
					} else {
						Data.SetEnvEnable(0);
					}
				} else if (key == "CONFIGSE_TEXT") {
					if (flag) {
						Data.SetSEEnable(1);
					} else {
						Data.SetSEEnable(0);
					}
				} else if (key == "CONFIGVIBRATO_TEXT") {
					if (flag) {
						Data.SetVibrateEnable(1);
					} else {
						Data.SetVibrateEnable(0);
					}
				} else if (key == "CONFIGSLEEP_TEXT") {
					// Inverted as in Start: toggle ON stores 0 for screen lock, OFF stores 1.
					if (flag) {
						Data.SetScreenLockEnable(0);
					} else {
						Data.SetScreenLockEnable(1);
					}
					
					// The native lock mode is read back from the value just stored, so toggle ON
					// ends with setScreenLockMode(true).
					if (!Data.GetScreenLockEnable()) {
						Native.setScreenLockMode(true);
					} else {
						Native.setScreenLockMode(false);
					}
				} else if (key == "CONFIGHAND_TEXT") {
					if (flag) {
						Data.SetHandSet(1);
					} else {
						Data.SetHandSet(0);
					}
				}
			}
		}
	}
}
