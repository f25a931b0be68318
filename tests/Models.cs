// Model builders. The game's models are prefabs (art) that are not here: each builder puts on the
// asset that the code loads (Resources gives the same object to every load of a path until the next
// test) only the children and components that the code looks up, and nothing that is drawn.
using System;
using UnityEngine;
using static GameTest;

public static class Models
{
	// The asset the game loads from Resources at this path.
	public static GameObject Loaded(string path) { return (GameObject)Resources.Load(path, typeof(GameObject)); }

	// Every model the game loads: the rods, reels and lures of each kind, the maps (the first with
	// the opening's places), the boats and the bear. Init plays "idle" on lures and boats, and
	// SetPause (a menu opening) slows it by name.
	public static void All()
	{
		for (int i = 0; i < 10; i++)
		{
			Rod("rod_0" + i);
			Reel("reel_0" + i);
			Idle(Lure("lure_0" + i));
		}
		for (int i = 0; i < 5; i++) Map(i);
		Opening(Map(0));
		for (int i = 1; i <= 4; i++) Idle(Boat("ship_0" + i));
		Player(0);
	}

	static void Idle(GameObject model)
	{
		Animation a = model.GetComponent<Animation>();
		if (a["idle"] == null) a.AddClip(Clip(1f), "idle");
	}

	// A clip of this length (an empty clip ends at once).
	public static AnimationClip Clip(float length)
	{
		AnimationClip clip = new AnimationClip();
		clip.SetCurve("", typeof(Transform), "none", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(length, 0f)));
		return clip;
	}

	// A rod (RodBase.Init): the bones to the tip, the reel attachment, the skinned body whose seventh
	// bone is the tip, and a "cast" motion that calls Event_Cast at 0.8 s.
	public static GameObject Rod(string prefabName)
	{
		GameObject rod = Loaded("Model/Rod/" + prefabName);
		string path = "sao_root/b_tsuri_rotation";
		Part(rod, path + "/reel_attach");
		Transform[] bones = new Transform[7];
		bones[0] = Part(rod, path).transform;
		for (int i = 1; i < 7; i++)
		{
			path += "/b_tsuri_" + (char)('a' + i - 1);
			bones[i] = Part(rod, path).transform;
		}
		Part(rod, "sao_root/sao_obj", typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>().bones = bones;
		rod.AddComponent<Animation>().AddClip(Clip(1f), "cast");
		return rod;
	}

	// A reel (ReelBase.Init): the reel body's renderer.
	public static GameObject Reel(string prefabName)
	{
		GameObject reel = Loaded("Model/Reel/" + prefabName);
		Part(reel, "reel_attach/reel_loc/reel_root", typeof(MeshRenderer));
		return reel;
	}

	// A lure (LureBase.Init plays its clips on its Animation).
	public static GameObject Lure(string prefabName)
	{
		GameObject lure = Loaded("Model/Lure/" + prefabName);
		lure.AddComponent<Animation>();
		return lure;
	}

	// The bear (Common.CreateBrinono: the prefab carries Player and its Animation).
	public static GameObject Player(int kind)
	{
		GameObject bear = Loaded("Model/Brinono/brinono_0" + (kind + 1));
		bear.AddComponent<Animation>();
		bear.AddComponent<global::Player>();
		return bear;
	}

	// A boat (BoatBase.Init, Ship01.PartsInit): the bear's, rod's and big fish's locators and the
	// hull parts that its modes show and hide.
	public static GameObject Boat(string prefabName)
	{
		GameObject boat = Loaded("Model/Boat/" + prefabName);
		boat.AddComponent<Animation>();
		foreach (string loc in new[] { "brinono_pos_L", "brinono_pos_R", "brinono_pos_C", "rot_loc", "brinono_OP", "fish_get" })
		{
			Part(boat, "chr_null/root_joint/root_mot/" + loc);
		}
		foreach (string part in new[] { "parts_group/parts_a", "parts_group/parts_b", "ship_base/ship_base 1", "ship_base/ukiwa", "ship_base/ashiba", "ship_base/flag" })
		{
			Part(boat, "chr_null/ship01/" + part, typeof(MeshRenderer));
		}
		return boat;
	}

	// A map (MapBase.InitFishingLoc): its three fishing points.
	public static GameObject Map(int kind)
	{
		GameObject map = Loaded("Model/Map/map_0" + (kind + 1));
		for (int i = 1; i <= 3; i++) Part(map, "chr_null/fishing_0" + i);
		return map;
	}

	// The opening's places on the first island's map (Main's OPENING states, Player's title walk),
	// 10 apart in a row, and Momo and Kinoko, who stand at two of them (Main.CreateMoMo sets their
	// clips' wrap mode).
	public static void Opening(GameObject map)
	{
		string[] places = { "OP/OP01_shipmove_01", "OP/OP01_shipmove_02", "OP/OP04_shipmove_01", "OP/OP04_shipmove_02", "OP/OP04_shipmove_03", "OP/OP02_momo", "OP/OP02_kinoko", "ED", "shop_momo_loc", "kinoko_loc" };
		for (int i = 0; i < places.Length; i++) Part(map, "chr_null/" + places[i], 10f * i, 0f);
		for (int i = 1; i <= 9; i++)
		{
			if (i <= 6) Part(map, "chr_null/brinono_root/root_a/root_a_0" + i);
			Part(map, "chr_null/brinono_root/root_b/root_b_0" + i);
		}
		Loaded("Model/Momo/Momo").AddComponent<Animation>();
		Loaded("Model/Kinoko/Kinoko").AddComponent<Animation>();
	}

	// A map's sea (MapParam.PrefabSeaObj): a surface at height 0 on the "Water" layer.
	public static GameObject Sea()
	{
		GameObject sea = Engine.CreatePrefab("sea");
		sea.layer = LayerMask.NameToLayer("Water");
		BoxCollider box = sea.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, -0.5f, 0f);
		box.size = new Vector3(1000f, 1f, 1000f);
		return sea;
	}
}
