/*
 * Static helpers shared across the game. They turn touch or mouse input into world points, do
 * small vector and curve maths, make weighted random picks, and check level, map, fishing point
 * and quest state read from Data and the param manager. They also create and release the equipment
 * objects: for each of lure, rod, reel, boat and player, an Update method compares the kind
 * equipped in Data with the object it is handed, calls the matching Release on a mismatch and
 * Create when the slot is empty, and returns true only when an object was replaced. Create raises
 * PrefabRefCount on the kind's param entry and caches the loaded prefab in PrefabObject; Release
 * lowers the count and drops the cached prefab at zero, so creates and releases must be paired per
 * object. Sea picking chains GetSeaPoint through GetRaycastPoint to ScreenToRaycast.
 */
using System;
using UnityEngine;


public static class Common
{

  //========================================
  // 振動
  //========================================
  public static void Vibrate()
  {
    // The device vibrates only when the saved setting allows it; otherwise the call does nothing.
    bool flag = Data.GetVibrateEnable();
    if (!flag)
    {
      return;
    }

    Handheld.Vibrate();
  }

  //========================================
  // メモリクリア
  //========================================
  public static void GarbageCollection()
  {
    // Starts unloading assets that are no longer referenced, then forces a managed collection; the
    // operation returned by the unload is not waited on here.
    Resources.UnloadUnusedAssets();
    GC.Collect();
  }

  //========================================
  // ワールド位置をｽｸﾘｰﾝ位置に変換する
  //========================================
  public static Vector3 GetScreenPosition(Vector3 pos, float width, float height)
  {
    Vector3 scr = new Vector3();
    float    x;

    // WorldToScreenPoint gives pixels with the origin at the bottom-left. The next lines move the
    // origin to the screen center, add width and height as pixel offsets, then scale both axes by
    // Property.screen.y / Screen.height. The offsets are therefore scaled too, and z keeps the
    // unscaled camera depth.
    scr = sCameraManager.GetCamera().WorldToScreenPoint(pos);
    x = Property.screen.y / Screen.height;
    scr.x = scr.x - (Screen.width  / 2f) + width;
    scr.y = scr.y - (Screen.height / 2f) + height;
    scr.x *= x;
    scr.y *= x;

    return scr;
  }

  //========================================
  // カメラから真っ直ぐに伸ばしたレイがぶつかった近いオブジェクトを返す
  //========================================
  public static GameObject RaycastNearObject(Camera cam, Vector3 pos, float distance, string tagStr, int layerMask)
  {
    int              num = 0;
    GameObject       obj = null;
    RaycastHit[]     hits;
    // Among matching hits, the one whose transform has the smallest world z is chosen, not the one
    // nearest along the ray; an empty tagStr accepts every hit, and no match returns null.
    Ray              ray = cam.ScreenPointToRay(pos);

    // The hits from RaycastAll are not sorted, so two passes are used: the first finds any
    // matching hit and the second compares it with the rest.
    hits = Physics.RaycastAll(ray, distance, layerMask);
    if (hits.Length > 0)
    {
      for (int i = 0; i < hits.Length; i++)
      {
        // num ends as the index just past the first match, so the second pass starts right after
        // it without testing it again.
        num++;
        if (hits[i].transform.tag == tagStr || tagStr == string.Empty)
        {  
          obj = hits[i].transform.gameObject;
          break;
        }
      }
    }

    if (obj == null)
    {
      return obj;
    }

    for (int i = num; i < hits.Length; i++)
    {
      if (hits[i].transform.tag == tagStr || tagStr == string.Empty)
      {
        // A later hit replaces the current pick only when its z is strictly smaller; on equal z
        // the earlier hit stays.
        if (obj.transform.position.z > hits[i].transform.position.z)
        {
          obj = hits[i].transform.gameObject;
        }
      }
    }

    return obj;
  }

  //========================================
  // ポイント－線分(始点)
  //＊始点細分を１とする
  //========================================
  public static Vector3 PointSegmentPosition(Vector3 pos, Vector3 seg1, Vector3 seg2)
  {
    Vector3    v31;
    Vector3    v32;
    Vector3    tmp;
    float      t; 

    v31 = seg2 - seg1;
    v32 = pos  - seg1;
    // t is the position of pos's projection along seg1 to seg2, measured in segment lengths (0 at
    // seg1, 1 at seg2). It is not clamped, so the result can lie beyond either end. Example: seg1
    // (0,0,0), seg2 (2,0,0), pos (3,1,0) gives dot 6 and squared length 4, so t is 1.5 and the
    // result is (3,0,0), past seg2.
    t = Vector3.Dot(v31, v32) / ((v31.x * v31.x) + (v31.y * v31.y) + (v31.z * v31.z));
    tmp = v31 * t;
    tmp = tmp + seg1;

    return tmp;
  }
  //========================================
  // ポイントの位置が線分の右側か左側か
  //＊m_Polygons[i].Vertices[0]始点
  //＊m_Polygons[i].Vertices[1]終点
  //========================================
  public static int PointPolySide(Vector3 pos1, Vector3 pos2, Vector3 normal)
  {
    float      local;
    Vector3    left  = Vector3.zero;


    left = pos1 - pos2;
    // Sign of the offset pos1 minus pos2 along normal. Example: with normal (0,1,0), pos1 (0,2,0)
    // and pos2 (0,0,0) the dot is 2 and 1 is returned; pos1 below pos2 returns 0; a dot of exactly
    // 0 also returns 1. The normal need not be unit length, since only the sign is used.
    local = Vector3.Dot(left, normal);
    if (local > 0)
    {
      return 1;  //表
    }
    if (local < 0)
    {
      return 0;  //裏
    }

    return 1;  //表
  }

  //========================================
  // どちらの方向から来ているのか
  //========================================
  public static float PointLineSideFloat(Vector3 pos, Vector3 seg1, Vector3 seg2)
  {
    Vector3    tmp   = Vector3.zero;
    Vector3    left  = Vector3.zero;
    Vector3    right = Vector3.zero;


    left = seg2 - seg1;
    right = pos - seg1;

    // The cross product's magnitude equals the segment length times the distance from pos to the
    // line, so the result is never negative and carries no side. Example: seg1 (0,0,0), seg2
    // (2,0,0), pos (0,0,3) gives cross (0,-6,0) and result 6, which is 2 times 3.
    tmp = Vector3.Cross(left, right);

    return tmp.magnitude;
  }

  //========================================
  // どちらの方向から来ているのか
  //========================================
  public static int PointLineSide(Vector3 pos, Vector3 seg1, Vector3 seg2)
  {
    Vector3    tmp   = Vector3.zero;
    Vector3    left  = Vector3.zero;
    Vector3    right = Vector3.zero;


    left = seg2 - seg1;
    right = pos - seg1;

    // Only the x and z parts of the two vectors affect cross.y. Example: with seg1 (0,0,0) and
    // seg2 (2,0,0), pos (0,0,3) gives y = -6 and returns 0, while pos (0,0,-3) gives +6 and
    // returns 1.
    tmp = Vector3.Cross(left, right);

    // The sign of the cross product's y gives the side seen from above; a point on the line counts
    // as side 1.
    if (tmp.y >= 0)
    {
      return 1;  //表
    }

    if (tmp.y <= 0)
    {
      return 0;  //裏
    }

    return 1;  //表
  }

  //========================================
  // ローカル上方向を算出
  //========================================
  public static Vector3 GetWorldUpper(Vector3 pos, Vector3 center, Vector3 v1)
  {
    Vector3    start  = Vector3.zero;
    Vector3    end    = Vector3.zero;
    Vector3    posTmp = Vector3.zero;
    Vector3    uType  = Vector3.zero;

    start = center;

    end = start;
    end += v1;

    // This is the foot of the perpendicular from pos to the infinite line through center along v1;
    // the normalized vector from that foot to pos is the local up. Example: center (0,0,0), v1
    // (1,0,0), pos (5,2,0) gives foot (5,0,0) and result (0,1,0). If pos lies on the line the
    // difference is zero, and Vector3.Normalize then returns the zero vector.
    posTmp = PointSegmentPosition(pos, start, end);

    uType = (pos - posTmp);
    uType = Vector3.Normalize(uType);

    return uType;
  }

  //========================================
  // ローカル前方向を算出
  //========================================
  public static Vector3 GetWorldFoward(Vector3 upper, Vector3 center, Vector3 v1)
  {
    Vector3    end;
    Vector3    type;

    end = center;
    end += v1;

    // end minus center is just v1, so this is Cross(v1, upper), returned without normalizing; its
    // length is |v1| times |upper| times the sine of the angle between them.
    type = Vector3.Cross((end - center), upper);

    return type;
  }

  //========================================
  // ローカル位置から法線算出
  //========================================
  public static bool GetCalcUpper(Vector3 pos, Vector3 center, bool centerDisable, ref Vector3 ref_upper, ref Vector3 ref_forward)
  {
    Vector3	right;
    Vector3	end;
    Vector3	upper;
    Vector3	forward;

    right = Vector3.zero;
    end = Vector3.zero;
    upper = Vector3.up;
    forward = Vector3.forward;

    // The axis is fixed to world X, so upper points from the X-direction line through center
    // toward pos, and forward is perpendicular to both that axis and upper.
    right.x = 1;

    //center disable 
    if (centerDisable)
    {
      // With centerDisable, pos and center are ignored and plain world up and world forward are
      // written out.
      upper = Vector3.up;
      forward = Vector3.forward;

      ref_upper = upper;
      ref_forward = forward;

      return true;
    }

    upper = GetWorldUpper(pos, center, right);

    end = center;
    end += right;

    // Example: center (0,0,0), pos (0,1,0) gives upper (0,1,0) and forward Cross((1,0,0),(0,1,0))
    // = (0,0,1). If pos lies on the axis line, upper and forward both come out zero. Both paths
    // return true.
    forward = Vector3.Cross((end - center), upper);
    forward = Vector3.Normalize(forward);

    ref_upper = upper;
    ref_forward = forward;

    return true;
  }

  //========================================
  // 配列をシャッフル
  //　[注意]配列の要素をシャッフルできるだけです
  //========================================
  public static void ArrayShuffle(ref int[] array)
  {
    if (null == array)
    {
      return;
    }

    if (array.Length <= 1)
    {
      return;
    }

    // Fisher–Yates in place: at step i the element at i is swapped with one picked uniformly from
    // positions i to Length-1, because the int overload of Random.Range excludes its upper bound.
    // The last position needs no step of its own. For Length 3, step 0 picks from 0..2 and step 1
    // from 1..2.
    for (int i = 0; i < array.Length - 1; i++)
    {
      int    index = UnityEngine.Random.Range(0, array.Length - i);
      int    tmp   = array[i];

      array[i] = array[i + index];
      array[i + index] = tmp;    
    }
  }

  //========================================
  //=============================
  // サイコロを振って添字を取得する
  // @引数
  // [data][添字]（ここでの添字とは、抽選の割合）
  // @返し値
  // 返すのは抽選して当たった添字の値
  //=============================
  public static int Dice(int[] data, int length)
  {
    int      max = 0;
    int      rnd = 0;
    int      ret = -1;


    // A length of -1 means the whole array; any other value must not exceed data.Length.
    if (length == -1)
    {
      length = data.Length;
    }

    for (int i = 0; i < length; i++)
    {
      max += data[i];
    }
    // rnd lies from 0 to max inclusive, since the float overload of Random.Range can return both 0
    // and 1.
    rnd = (int)((double)UnityEngine.Random.Range(0f, 1f) * (double)max);

    max = 0;

    for (int i = 0; i < length; i++)
    {
      max += data[i];

      // Returns the first index whose running total reaches rnd, skipping zero weights. Example
      // with data {3,0,5}: max is 8; rnd 0 to 3 picks 0, and rnd 4 to 8 passes index 1 (total 3,
      // weight 0) and picks 2. If every weight is 0, max and rnd are 0 but no weight is positive,
      // so -1 is returned.
      if ((max >= rnd) && data[i] > 0)
      {
        ret = (int)i;
        break;
      }

    }

    return ret;
  }

  //========================================
  // 座標も回転もなし,移動のみ
  //========================================
  public static Vector2 UVAnimation(Vector2 v1, float mag)
  {
    // Scrolls only v, by mag per second through Time.deltaTime, and wraps it into [0,1). Example:
    // 0.9 plus 0.2 is 1.1 and wraps to 0.1. For 0.1 minus 0.3 = -0.2, the C# remainder keeps the
    // sign, so it stays -0.2 and adding 1 gives 0.8.
    v1.y += (mag * Time.deltaTime);
    if (v1.y <= 0)
    {
      v1.y = v1.y % 1.0f;
      v1.y = 1.0f + v1.y;
    }

    // A value of exactly 0 is turned into 1 by the branch above and brought back to 0 here.
    if (v1.y >= 1)
    {
      v1.y = v1.y % 1.0f;
    }

    return v1;
  }

  //========================================
  // ベジェ曲線
  //========================================
  public static Vector3 Bezier(Vector3[] pt, float t)
  {
    Vector3      value = Vector3.zero;
    int          n;

    n = pt.Length - 1;  //次数
    for (int i = 0; i < pt.Length; i++)
    {
      // Bernstein form: point i is weighted by C(n,i)·t^i·(1-t)^(n-i). The weights sum to 1, so t
      // 0 gives pt[0] and t 1 gives pt[n]. With three points n is 2 and the weights are (1-t)²,
      // 2t(1-t) and t².
      value += pt[i] * combi(n, i) * Mathf.Pow(t, i) * Mathf.Pow(1f - t, n - i);
    }

    return value;
  }
  //========================================
  private static float combi(int m, int n)
  {
    int       buf;
    int       ret = 1;  //返し値

    buf = m;  //初期値
    //階乗計算スタート
    for (int i = 1; i <= n; i++)
    {
      // Builds the binomial coefficient C(m,n) as a running product. After step i, ret equals
      // C(m,i), so every division is exact. Example with m 4, n 2: step 1 gives 4, step 2 gives
      // 4·3/2 = 6.
      ret = ret * buf / i;

      buf--;
    }

    return ret;  
  }

  //========================================
  // フェルグソン
  //========================================
  public static Vector3 Ferguson(Vector3 sPos, Vector3 dPos, Vector3 sVel, Vector3 dVel, float time)
  {
    Vector3      value = Vector3.zero; //返し値
    float        t3;
    float        t2;
    float        t1;
    float        t0;
    float        h00;
    float        h10;
    float        h01;
    float        h11;



    t3 = Mathf.Pow(time, 3);
    t2 = Mathf.Pow(time, 2);
    t1 = time;
    t0 = 1;

    // Cubic Hermite basis. h00 = 2t³-3t²+1 and h10 = -2t³+3t² weight the start and end positions;
    // h01 = t³-2t²+t and h11 = t³-t² weight the start and end velocities. At time 0 the result is
    // sPos and at time 1 it is dPos; times outside 0..1 extrapolate the curve.
    h00 = (t3 *  2) + (t2 * -3) + (t1 * 0) + (t0 *  1);
    h10 = (t3 * -2) + (t2 *  3) + (t1 * 0) + (t0 *  0);
    h01 = (t3 *  1) + (t2 * -2) + (t1 * 1) + (t0 *  0);
    h11 = (t3 *  1) + (t2 * -1) + (t1 * 0) + (t0 *  0);

    value.x = (h00 * sPos.x) + (h10 * dPos.x) + (h01 * sVel.x) + (h11 * dVel.x);
    value.y = (h00 * sPos.y) + (h10 * dPos.y) + (h01 * sVel.y) + (h11 * dVel.y);
    value.z = (h00 * sPos.z) + (h10 * dPos.z) + (h01 * sVel.z) + (h11 * dVel.z);

    return value;
  }

  //========================================
  // 始点・終点をレイキャスト(線)
  //========================================
  public static bool GetLinecastPoint(LayerMask layerMask, ref Vector3 pos, Vector3 start, Vector3 end)
  {
    RaycastHit rayhit;

    // Writes the first hit point between start and end; on a miss, pos keeps its value and false
    // is returned.
    if(!Physics.Linecast(start, end, out rayhit, layerMask))
    {
      return false;
    }

    pos = rayhit.point;

    return true;
  }

  //========================================
  // マウス・タッチ位置をレイキャスト(点)
  //========================================
  public static bool GetRaycastPoint(Camera cam, LayerMask layerMask, ref Vector3 pos, ref TouchPhase phase, Vector2 compe)
  {
    Vector3          touchpos = Vector3.zero;

    // Touch 0 takes precedence over the mouse, and the mouse checks map a press, a release and a
    // held button to Began, Ended and Moved in that order. With no touch and no left-button
    // activity, false is returned and phase is left as it was.
    if (Input.touchCount > 0)
    {
      touchpos = Input.GetTouch(0).position;
      phase = Input.GetTouch(0).phase;
    }
    else if (Input.GetMouseButtonDown(0))
    {
      touchpos = Input.mousePosition;
      phase = TouchPhase.Began;
    }
    else if (Input.GetMouseButtonUp(0))
    {
      touchpos = Input.mousePosition;
      phase = TouchPhase.Ended;
    }
    else if (Input.GetMouseButton(0))
    {
      touchpos = Input.mousePosition;
      phase = TouchPhase.Moved;
    }
    else
    {
      return false;
    }

    // compe is a screen-space pixel offset added before the ray is cast. phase has already been
    // written by this point, so it is updated even when the raycast below misses.
    touchpos.x = touchpos.x + compe.x;
    touchpos.y = touchpos.y + compe.y;

    if (!ScreenToRaycast(cam, ref touchpos, layerMask))
    {
      return false;
    }

    // pos receives the world hit point, not the screen position, because ScreenToRaycast overwrote
    // touchpos in place.
    pos = touchpos;

    return true;
  }

  //========================================
  // タッチ位置をわーるど位置に変換
  //========================================
  public static bool ScreenToRaycast(Camera cam, ref Vector3 touchpos, LayerMask layerMask)
  {
    RaycastHit rayhit;
    Ray      ray;
      
    ray = cam.ScreenPointToRay(touchpos); 
    // The ray reaches at most 1000 units. On a hit, touchpos is replaced by the world point; on a
    // miss it keeps the screen position and false is returned.
    if (!Physics.Raycast(ray, out rayhit, 1000.0f, layerMask))
    {
      return false;
    }

    touchpos = rayhit.point;

    return true;
  }

  //========================================
  // タッチした場所から、海に当たったポイントを返す
  //========================================
  public static bool GetSeaPoint(ref Vector3 pos, Camera cam, float seaHeight, Vector2 compe)
  {
    RaycastHit rayhit;
    Vector3 touchpos = Vector3.zero;
    TouchPhase phase = TouchPhase.Ended;

    // pos is reset first, so every false return leaves it at zero.
    pos = Vector3.zero;

    // No picking happens while GUIMain.IsPullDown() reports true.
    if (GUIMain.IsPullDown())
    {
      return false;
    }

    // A direct hit on the Water layer is used as it is; the phase written by GetRaycastPoint is
    // not used by this method.
    if (GetRaycastPoint(cam, 1 << LayerMask.NameToLayer("Water"), ref touchpos, ref phase, compe))
    {
      pos = touchpos;
      return true;
    }

    if (GetRaycastPoint(cam, 1 << LayerMask.NameToLayer("CastMax"), ref touchpos, ref phase, compe))
    {
      // Otherwise the touch ray is tested against the CastMax layer, and from that point a
      // vertical line running from 50 units above to 200 units below looks for water underneath.
      if (Physics.Linecast(touchpos + (Vector3.up * 50), touchpos - (Vector3.up * 200), out rayhit, 1 << LayerMask.NameToLayer("Water")))
      {
        pos = rayhit.point;
        return true;
      }
      return false;
    }

    return false;
  }

  //========================================
  // タッチされているかどうか
  //========================================
  public static bool IsButtonPress()
  {
    // All input is ignored while Main.m_DebugHide is false. Otherwise a touch beginning on finger
    // 0, or a left mouse press in this frame, counts as a press.
    if (!Main.m_DebugHide)
    {
      return false;
    }

    if (Input.touchCount > 0)
    {
      if (Input.GetTouch(0).phase == TouchPhase.Began)
      {
        return true;
      }
    }

    if (Input.GetMouseButtonDown(0))
    {
      return true;
    }

    return false;
  }

  public static bool IsButtonUp()
  {
    // Uses the same gate as IsButtonPress, then counts a touch ending on finger 0 or a left mouse
    // release in this frame.
    if (!Main.m_DebugHide)
    {
      return false;
    }
    if (Input.touchCount > 0)
    {
      if (Input.GetTouch(0).phase == TouchPhase.Ended)
      {
        return true;
      }
    }

    if (Input.GetMouseButtonUp(0))
    {
      return true;
    }

    return false;
  }
    
  //========================================
  // レベルアップチェック
  //========================================
  public static bool CheckLevelUp()
  {
    bool              ret = false;
    int               lv;
    int               exp;
    LevelParam        param;
    sParamManager     paramMan; 

    paramMan = Main.GetParamManager();
    if (paramMan == null)
    {
      return false;
    }

    // Every path through the loop body ends in break, so only the entry for the current level is
    // checked: the result is true when exp is at least that entry's Exp. A level of 99 or more, or
    // a missing entry, gives false.
    lv  = Data.GetLevel();
    exp = Data.GetExp();

    for (int i = lv; i < 99; i++)
    {
      param = paramMan.GetLevelParam(i);
      if (param == null)
      {
        break;
      }

      if ((exp - param.Exp) < 0)
      {
        break;
      }

      ret = true;

      break;
    }

    return ret;
  }
    
  //========================================
  // 経験値の適用
  //＊経験値の上限の算出。levelを上げるのでsaveも行う
  //========================================
  public static bool ExpApply(ref int prevLv, ref int nowLv)
  {
    bool              ret = false;
    int               lv;
    int               exp;
    LevelParam        param;
    sParamManager     paramMan; 

    paramMan = Main.GetParamManager();
    if (paramMan == null)
    {
      return false;
    }

    lv  = Data.GetLevel();
    exp = Data.GetExp();

    // Both outputs start at the current level, so a call with no level-up returns them equal.
    prevLv = lv;
    nowLv = lv;

    // Each pass spends the current level's Exp and raises the level by one, saving the level and
    // the remaining exp after every step; i advances in step with nowLv. Example: level 3 with 250
    // exp, where levels 3, 4 and 5 need 100, 120 and 200. This gives 150 at level 4, then 30 at
    // level 5, then stops because 30 < 200, so prevLv is 3, nowLv is 5 and exp is 30.
    for (int i = lv; i < 99; i++)
    {
      param = paramMan.GetLevelParam(i);
      if (param == null)
      {
        break;
      }

      if ((exp - param.Exp) < 0)
      {
        break;
      }

      exp -= param.Exp;
      nowLv++;
      Data.AddLevel(1);
      Data.SetExp(exp);

      ret = true;
    }

    // When a level-up in this call reaches the cap of 99, the leftover exp is discarded.
    if ((ret) && (Data.GetLevel() >= 99))
    {
      Data.SetExp(0);
    }

    return ret;
  }
    
  //========================================
  // マップロックチェック
  //========================================
  public static bool CheckMapLock(MAP_KIND kind)
  {
    int               level;
    sParamManager     paramMan; 
    MapParam          param;

    // True means locked. A missing manager or map entry counts as locked, the sky land map stays
    // locked until the special flag is set, and a map whose UnlockShip is not NONE stays locked
    // until that ship is enabled.
    paramMan = Main.GetParamManager();
    if (paramMan == null)
    {
      return true;
    }

    // 天空の城フラグ
    if (kind == MAP_KIND.SKY_LAND)
    {
      if (!Data.GetSpecialFlag())
      {
        return true;
      }
    }

    param = paramMan.GetMapParam(kind);
    if (param == null)
    {
      return true;
    }

    if (param.UnlockShip != BoatBase.KIND.NONE)
    {
      if (!Data.GetEquipShipEnable(param.UnlockShip))
      {
        return true;
      }
    }

    return false;
  }
	  
  //========================================
  // マップに新規釣り場があるかチェック
  //========================================
  public static bool CheckNewFishingPoint()
  {
    bool      ret = false;

    // Stops at the first map that has a new point; the per-map and per-point overloads below apply
    // the actual rules.
    for (int i = 0; i < (int)MAP_KIND.NUM; i++)
    {
      if (CheckNewFishingPoint((MAP_KIND)i))
      {
        ret = true;
        break;
      }
    }

    return ret;
  }

  //========================================
  // マップに新規釣り場があるかチェック
  //========================================
  public static bool CheckNewFishingPoint(MAP_KIND kind)
  {
    bool      ret = false;

    // Every value from 0 to NUM-1 is tried; the three-argument overload rejects values at or below
    // NONE.
    for (int i = 0; i < (int)MapBase.FISHING_POINT.NUM; i++)
    {
      if (CheckNewFishingPoint(kind, (MapBase.FISHING_POINT)i))
      {
        ret = true;
        break;
      }
    }

    return ret;
  }

  //========================================
  // マップに新規釣り場があるかチェック
  //========================================
  public static bool CheckNewFishingPoint(MAP_KIND kind, MapBase.FISHING_POINT point)
  {
    int               requireLevel;
    int               level;
    sParamManager     paramMan; 
    MapParam          param;

    paramMan = Main.GetParamManager();
    if (paramMan == null)
    {
      return false;
    }

    // 天空の城フラグ
    if (kind == MAP_KIND.SKY_LAND)
    {
      if (!Data.GetSpecialFlag())
      {
        return false;
      }
    }

    param = paramMan.GetMapParam(kind);
    if (param == null)
    {
      return false;
    }

    // NONE and NUM are bounds, not points, and point is used as an index into param.Level.
    if ((int)point <= (int)MapBase.FISHING_POINT.NONE || (int)point >= (int)MapBase.FISHING_POINT.NUM)
    {
      return false;
    }

    if (param.UnlockShip != BoatBase.KIND.NONE)
    {
      if (!Data.GetEquipShipEnable(param.UnlockShip))
      {
        return false;
      }
    }

    // A point is new when its map is reachable (the same conditions as CheckMapLock, inverted),
    // the level meets param.Level for that point, and the point is not yet recorded as unlocked.
    // Example: a point requiring 10 gives false at level 9 and true at level 10 if not yet
    // unlocked.
    level = Data.GetLevel();
    requireLevel = param.Level[(int)point];
    if (requireLevel > level)
    {
      return false;
    }

    // 解除チェック
    if (Data.GetUnlockFishingPoint(kind, point))
    {
      return false;
    }

    return true;
  }	
	
  //========================================
  // クエスト新着チェック
  //========================================
  public static bool CheckNewQuest()
  {
    sParamManager    paramMan;

    paramMan = Main.GetParamManager();
    if (paramMan != null)
    {
      // Before QE_001 has been cleared, only the first quest can be new: it is reported when the
      // QUEST_START tutorial has been requested and tutorial flag 1 is not set.
      if (Data.GetQuestClearCount(QUEST_KIND.QE_001) <= 0)
      {
        if (!Main.getReqTutorialFlag(Data.TUTORIAL_NO.QUEST_START))
        {
          return false;
        }

        if (!Data.GetTutorialNoFlag(1))
        {
          return true;
        }
      }
      else
      {
        // After that, a quest index below GetQuestNum() counts as new when it is ready at the
        // current level and its new-mark flag is not set; the first such quest ends the search.
        for (int i = 0; i < paramMan.GetQuestNum(); i++)
        {
          if (QuestUtil.CheckChallengeReady((QUEST_KIND)i, Data.GetLevel()))
          {
            if (!Data.GetQuestNewMarkCheckFlag(i))
            {
              return true;
            }
          }
        }
      }
    }

    return false;
  }
	

#region //==================================================================== エフェクト等
  //========================================
  // エフェクト解放
  //========================================
  public static void ReleaseEffect(ref GameObject[] obj)
  {
    // The array is a fixed-size pool; destroyed slots are set to null so that CreateEffect can
    // reuse them.
    for (int i = 0; i < obj.Length; i++)
    {
      if (obj[i] != null)
      {
        UnityEngine.Object.Destroy(obj[i]);
        obj[i] = null;
      }
    }
  }
   
  //========================================
  // エフェクトポーズ
  //========================================
  public static void SetPauseEffect(bool pause, ref GameObject[] obj)
  {
    ParticleEmitter     emitter = null;
    for (int i = 0; i < obj.Length; i++)
    {
      if (obj[i] != null)
      {
        // Pausing disables the legacy ParticleEmitter component on each pooled object and
        // unpausing enables it; objects without one are left alone.
        emitter = obj[i].GetComponent<ParticleEmitter>();
        if (emitter != null)
        {
          if (pause)
          {
            emitter.enabled = false;
          }
          else
          {
            emitter.enabled = true;
          }
        }
      }
    }
  }
   
  //========================================
  // エフェクトの生成
  //========================================
  public static bool CreateEffect(GameObject inst, ref GameObject cr, ref GameObject[] obj)
  {
    bool      ret = false;

    if (inst == null)
    {
      return false;
    }

    // The copy goes into the first null slot and is also returned through cr. When inst is null or
    // every slot is taken, false is returned and both cr and the pool stay unchanged.
    for (int i = 0; i < obj.Length; i++)
    {
      if (obj[i] == null)
      {
        obj[i] = (GameObject)UnityEngine.Object.Instantiate(inst);
        cr = obj[i];
        ret = true;
        break;
      }
    }

    return ret;
  }

  //========================================
  // ルアー
  //========================================
  //========================================
  // 生成
  //========================================
  public static LureBase CreateLure(LureBase.KIND kind)
  {
    sParamManager    paramMan = null;
    GameObject       inst = null;
    LureBase         lure;
    LureParam        param;

    paramMan = Main.GetParamManager();
    if (paramMan == null)
    {
      if (Property.debugLog)
      {
        Debug.LogWarning(kind + " GetParamManager Error!!");
      }
      return null;
    }

    // Prefabs are shared per kind and counted on the param entry: the first user, or any user that
    // finds the cache empty, loads the prefab from Resources. ReleaseLure lowers the count again.
    param = paramMan.GetLureParam((int)kind);
    if (param != null)
    {
      param.PrefabRefCount++;
      if ((param.PrefabRefCount == 1) || (param.PrefabObject == null))
      {
        param.PrefabObject = (GameObject)Resources.Load("Model/Lure/" + param.PrefabName);
      }
    }
   
    // The object that is cloned comes from GetLureObject, not directly from the PrefabObject field
    // set above.
    inst = paramMan.GetLureObject((int)kind);
    if (inst == null)
    {
      if (Property.debugLog)
      {
        Debug.LogWarning(kind + " GetLureObject Error!!");
      }
      return null;
    }
    inst = (GameObject)UnityEngine.Object.Instantiate(inst);
    if (inst == null)
    {
      if (Property.debugLog)
      {
        Debug.LogWarning(kind + " Instantiate Error!!");
      }
      return null;
    }
    // A prefab without a LureBase gets one added, so Init runs on every instance this method
    // returns.
    lure = (LureBase)inst.GetComponent<LureBase>();
    if (lure == null)
    {
      lure = inst.AddComponent<LureBase>();
    }

    if (lure == null)
    {
      if (Property.debugLog)
      {
        Debug.LogWarning(kind + " GetComponent Error!!");
      }
      return null;
    }

	lure.Init(kind);

    return lure;
  }

  //========================================
  // 破棄
  //========================================
  public static void ReleaseLure(ref LureBase obj)
  {
    sParamManager    paramMan = null;
    LureParam        param    = null;

    paramMan = Main.GetParamManager();

    if (obj != null)
    {
      if (paramMan != null)
      {
        // The param entry is looked up before the object is destroyed, because the kind is read
        // from the object itself.
        param = paramMan.GetLureParam((int)obj.GetKind());
      }
      UnityEngine.Object.Destroy(obj.gameObject);
      obj = null;

      // The count never drops below zero; at zero, the cached prefab reference is dropped, so the
      // next create loads it again.
      if (param.PrefabRefCount > 0)
      {
        param.PrefabRefCount--;
      }

      if (param.PrefabRefCount <= 0)
      {
        param.PrefabObject = null;
      }
    }
  }

  // 更新
  public static bool UpdateLure(ref LureBase obj)
  {
    bool         ret  = false;
    LureBase.KIND kind = Data.GetEquipLure();

    // A mismatch between the equipped kind in Data and the live lure releases it, and an empty
    // slot then creates one. The result is true only when an existing lure was replaced: a first
    // creation returns false, and a failed creation leaves obj null.
    if ((obj != null) && (kind != obj.GetKind()))
    {
      ReleaseLure(ref obj);
      obj = null;

      ret = true;
    }

    if (obj == null)
    {
      obj = CreateLure(kind);
    }

    if ((Property.debugLog) && (obj == null))
    {
      Debug.LogWarning("CreateLure Error!!");
    }

    return ret;
  }

  //========================================
  // 釣竿
  //========================================
  //========================================
  // 生成
  //========================================
  public static RodBase CreateRod(RodBase.KIND kind)
  {
    sParamManager     paramMan = null;
    GameObject        inst = null;
    RodBase           rod;
    RodParam          param;

    paramMan = Main.GetParamManager();
    if (paramMan == null)
    {
      if (Property.debugLog)
      {
        Debug.LogWarning(kind + " GetParamManager Error!!");
      }
      return null;
    }

    // Uses the same counted-prefab scheme as CreateLure, loading from the rod model folder and
    // cloning what GetRodObject returns.
    param = paramMan.GetRodParam((int)kind);
    if (param != null)
    {
      param.PrefabRefCount++;
      if ((param.PrefabRefCount == 1) || (param.PrefabObject == null))
      {
        param.PrefabObject = (GameObject)Resources.Load("Model/Rod/" + param.PrefabName);
      }
    }
   
    inst = paramMan.GetRodObject((int)kind);
    if (inst == null)
    {
      if (Property.debugLog)
      {
        Debug.LogWarning(kind + " GetRodObject Error!!");
      }
      return null;
    }
    inst = (GameObject)UnityEngine.Object.Instantiate(inst);
    if (inst == null)
    {
      if (Property.debugLog)
      {
        Debug.LogWarning(kind + " Instantiate Error!!");
      }
      return null;
    }
    rod = (RodBase)inst.GetComponent<RodBase>();
    if (rod == null)
    {
      rod = inst.AddComponent<RodBase>();
    }

    if (rod == null)
    {
      if (Property.debugLog)
      {
        Debug.LogWarning(kind + " GetComponent Error!!");
      }
      return null;
    }

	rod.Init(kind);

    return rod;
  }

  //========================================
  // 破棄
  //========================================
  public static void ReleaseRod(ref RodBase obj)
  {
    sParamManager     paramMan = null;
    RodParam          param    = null;

    paramMan = Main.GetParamManager();

    if (obj != null)
    {
      if (paramMan != null)
      {
        param = paramMan.GetRodParam((int)obj.GetKind());
      }

      // Unlike the lure and the reel, the rod and the boat get Release() before their GameObject
      // is destroyed.
      obj.Release();
      UnityEngine.Object.Destroy(obj.gameObject);
      obj = null;

      if (param.PrefabRefCount > 0)
      {
        param.PrefabRefCount--;
      }

      if (param.PrefabRefCount <= 0)
      {
        param.PrefabObject = null;
      }
    }
  }

  //========================================
  // 更新
  //========================================
  public static bool UpdateRod(ref RodBase obj, BoatBase boat, LureBase lure, ReelBase reel, ref bool touchFlag)
  {
    bool                     ret = false;
    bool                     flag = false;
    float                    angle = 0;
    RodBase.KIND             kind = Data.GetEquipRod();
    Vector3                  pos = Vector3.zero;
    Vector3                  dir = Vector3.zero;


    touchFlag = false;

    // Cast-touch values are read before the rod can be released, because a replaced rod is
    // destroyed and its cast state would be lost.
    if (obj != null)
    {
      if (obj.GetState() == RodBase.STATE.CAST_TOUCH)
      {
        touchFlag = true;
        pos       = obj.GetCastStartPos();
        dir       = obj.GetCastEndPos();
        angle     = obj.GetRodYAngle();
        flag      = obj.IsCastPoint();
      }

      if (kind != obj.GetKind())
      {
        ReleaseRod(ref obj);
        obj = null;

        ret = true;
      }
    }

    if (obj == null)
    {
      obj = CreateRod(kind);
    }

    // Boat, lure and reel are attached on every call, to a kept rod as well as to a new one; null
    // arguments are skipped.
    if (obj != null)
    {
      if (boat != null)
      {
        obj.SetBoat(boat);
      }
      if (lure != null)
      {
        obj.SetLure(lure);
      }
      if (reel != null)
      {
        obj.SetReel(reel);
      }

      // When the old rod was in CAST_TOUCH, the current rod is registered with the boat again,
      // reset to ready with touch casting off. If a cast point had been set, the saved angle and
      // start and end positions are then replayed through ReqReCreate.
      if (touchFlag)
      {
        if (boat != null)
        {
          boat.SetRod(obj, touchFlag);
        }
        obj.ReqReady();
        obj.ReqCastTouch(false);
        if (flag)
        {
          obj.ReqReCreate(angle, pos, dir);
        }
      }
    }

    if ((Property.debugLog) && (obj == null))
    {
      Debug.LogWarning("CreateRod Error!!");
    }

    return ret;
  }

  //========================================
  // リール
  //========================================
  //========================================
  // 生成
  //========================================
  public static ReelBase CreateReel(ReelBase.KIND kind)
  {
    sParamManager     paramMan = null;
    GameObject        inst = null;
    ReelBase          reel;
    ReelParam         param;

    paramMan = Main.GetParamManager();
    if (paramMan == null)
    {
      if (Property.debugLog)
      {
        Debug.LogWarning(kind + " GetParamManager Error!!");
      }
      return null;
    }

    // Uses the same counted-prefab scheme as CreateLure, loading from the reel model folder and
    // cloning what GetReelObject returns.
    param = paramMan.GetReelParam((int)kind);
    if (param != null)
    {
      param.PrefabRefCount++;
      if ((param.PrefabRefCount == 1) || (param.PrefabObject == null))
      {
        param.PrefabObject = (GameObject)Resources.Load("Model/Reel/" + param.PrefabName);
      }
    }
   
    inst = paramMan.GetReelObject((int)kind);
    if (inst == null)
    {
      if (Property.debugLog)
      {
        Debug.LogWarning(kind + " GetReelObject Error!!");
      }
      return null;
    }
    inst = (GameObject)UnityEngine.Object.Instantiate(inst);
    if (inst == null)
    {
      if (Property.debugLog)
      {
        Debug.LogWarning(kind + " Instantiate Error!!");
      }
      return null;
    }
    reel = (ReelBase)inst.GetComponent<ReelBase>();
    if (reel == null)
    {
      reel = inst.AddComponent<ReelBase>();
    }

    if (reel == null)
    {
      if (Property.debugLog)
      {
        Debug.LogWarning(kind + " ReelBase Error!!");
      }
      return null;
    }

	reel.Init(kind);

    return reel;
  }

  //========================================
  // 破棄
  //========================================
  public static void ReleaseReel(ref ReelBase obj)
  {
    sParamManager     paramMan = null;
    ReelParam         param    = null;

    paramMan = Main.GetParamManager();

    if (obj != null)
    {
      if (paramMan != null)
      {
        param = paramMan.GetReelParam((int)obj.GetKind());
      }
      UnityEngine.Object.Destroy(obj.gameObject);
      obj = null;

      if (param.PrefabRefCount > 0)
      {
        param.PrefabRefCount--;
      }

      if (param.PrefabRefCount <= 0)
      {
        param.PrefabObject = null;
      }
    }
  }

  //========================================
  // 更新
  //========================================
  public static bool UpdateReel(ref ReelBase obj)
  {
    bool          ret  = false;
    ReelBase.KIND kind = Data.GetEquipReel();

    if ((obj != null) && (kind != obj.GetKind()))
    {
      ReleaseReel(ref obj);
      obj = null;

      ret = true;
    }

    if (obj == null)
    {
      obj = CreateReel(kind);
    }

    if (obj != null)
    {
      // ReqGame is requested on every call while a reel exists, not only after a new one is
      // created.
      obj.ReqGame();
    }

    if ((Property.debugLog) && (obj == null))
    {
      Debug.LogWarning("CreateReel Error!!");
    }

    return ret;
  }

  //========================================
  // 船
  //========================================
  //========================================
  // Transformから船を作る
  //========================================
  public static BoatBase CreateBoat(BoatBase.KIND kind, Transform trans, bool effectFlag, bool eventEffectFlag)
  {
    // Position and rotation are read from trans at call time; trans itself is not kept.
    return CreateBoat(kind, trans.position, trans.rotation, effectFlag, eventEffectFlag);
  }

  //========================================
  // 生成
  //========================================
  public static BoatBase CreateBoat(BoatBase.KIND kind, Vector3 pos, Quaternion rot, bool effectFlag = false, bool eventEffectFlag = false)
  {
    sParamManager     paramMan = null;
    GameObject        inst = null;
    BoatBase          boat;
    BoatParam         param;

    paramMan = Main.GetParamManager();
    if (paramMan == null)
    {
      if (Property.debugLog)
      {
        Debug.LogWarning(kind + " paramMan Error!!");
      }
      return null;
    }

    // Unlike lure, rod and reel, a missing entry ends creation before the count is raised, and the
    // loaded prefab is cloned directly.
    param = paramMan.GetBoatParam((int)kind);
    if (param == null)
    {
      if (Property.debugLog)
      {
        Debug.LogWarning(kind + " param Error!!");
      }
      return null;
    }
    if (param != null)
    {
      param.PrefabRefCount++;
      if ((param.PrefabRefCount == 1) || (param.PrefabObject == null))
      {
        param.PrefabObject = (GameObject)Resources.Load("Model/Boat/" + param.PrefabName);
      }
    }

    if (param.PrefabObject == null)
    {
      if (Property.debugLog)
      {
        Debug.LogWarning(kind + " param PrefabObject!!");
      }
      return null;
    }
   
    inst = (GameObject)UnityEngine.Object.Instantiate(param.PrefabObject);
    if (inst == null)
    {
      if (Property.debugLog)
      {
        Debug.LogWarning(kind + " param Instantiate!!");
      }
      return null;
    }

    // The switch has only a default branch, and the kind chooses which script is added: DEFAULT,
    // BOAT_1, BOAT_2 and BOAT_3 get Ship01 to Ship04, and any other kind falls back to Ship01 with
    // a warning.
    switch ((int)kind)
    {
    default:    //通常
      // スクリプト判定
      if (kind == BoatBase.KIND.DEFAULT)
      {
        boat = inst.AddComponent<Ship01>();
      }
      else if (kind == BoatBase.KIND.BOAT_1)
      {
        boat = inst.AddComponent<Ship02>();
      }
      else if (kind == BoatBase.KIND.BOAT_2)
      {
        boat = inst.AddComponent<Ship03>();
      }
      else if (kind == BoatBase.KIND.BOAT_3)
      {
        boat = inst.AddComponent<Ship04>();
      }
      else
      {
        if (Property.debugLog)
        {
          Debug.LogWarning(kind + " boat script Error!! ");
        }
        boat = inst.AddComponent<Ship01>();
      }
      break;
    }

    if (boat == null)
    {
      if (Property.debugLog)
      {
        Debug.LogWarning(kind + " boat Instantiate!!");
      }
      return null;
    }

    // Init receives the spawn pose and the two effect flags passed in by the caller.
    boat.Init(kind, pos, rot, effectFlag, eventEffectFlag);

    return boat;
  }

  //========================================
  // 破棄
  //========================================
  public static void ReleaseBoat(ref BoatBase boat)
  {
    sParamManager     paramMan = null;
    BoatParam         param    = null;

    paramMan = Main.GetParamManager();

    if (boat != null)
    {
      if (paramMan != null)
      {
        param = paramMan.GetBoatParam((int)boat.GetKind());
      }

      boat.Release();
      UnityEngine.Object.Destroy(boat.gameObject);
      boat = null;

      if (param.PrefabRefCount > 0)
      {
        param.PrefabRefCount--;
      }

      if (param.PrefabRefCount <= 0)
      {
        param.PrefabObject = null;
      }
    }
  }

  //========================================
  // 更新
  //========================================
  public static bool UpdateBoat(ref BoatBase obj, Vector3 pos, Quaternion rot)
  {
    bool          ret = false;
    BoatBase.KIND kind = Data.GetEquipShip();

    if ((obj != null) && (kind != obj.GetKind()))
    {
      ReleaseBoat(ref obj);
      obj = null;

      ret = true;
    }

    if (obj == null)
    {
      // pos and rot matter only when a new boat is made; an existing boat of the equipped kind is
      // not moved.
      obj = CreateBoat(kind, pos, rot, false, false);
    }

    if ((Property.debugLog) && (obj == null))
    {
      Debug.LogWarning("CreateBoat Error!!");
    }

    return ret;
  }

  //========================================
  // プレイヤー
  //========================================
  //========================================
  // 生成
  //========================================
  public static Player CreateBrinono(Player.KIND kind)
  {
    sParamManager        paramMan = null;
    GameObject           inst = null;
    Player               obj;
    BrinonoClothesParam     param;

    paramMan = Main.GetParamManager();
    if (paramMan == null)
    {
      if (Property.debugLog)
      {
        Debug.LogWarning(kind + " GetParamManager Error!!");
      }
      return null;
    }

    param = paramMan.GetBrinonoClothesParam((int)kind);
    if (param == null)
    {
      if (Property.debugLog)
      {
        Debug.LogWarning(kind + " GetBrinonoClothesParam Error!!");
      }
      return null;
    }
    // The count rises and a cached prefab is reused. Unlike the other Create methods, the prefab
    // must already carry a Player component, as none is added.
    param.PrefabRefCount++;
    if (param.PrefabObject == null)
    {
      // The path comes from the kind number plus one: kind 0 loads "brinono_01". The prefab is loaded
      // only while none is cached.
      param.PrefabObject = (GameObject)Resources.Load("Model/Brinono/brinono_0" + ((int)kind + 1));
    }
   
    if (param.PrefabObject == null)
    {
      if (Property.debugLog)
      {
        Debug.LogWarning(kind + " PrefabObject Error!!");
      }
      return null;
    }

    inst = (GameObject)UnityEngine.Object.Instantiate(param.PrefabObject);
    if (inst == null)
    {
      if (Property.debugLog)
      {
        Debug.LogWarning(kind + " Instantiate Error!!");
      }
      return null;
    }

    obj = inst.GetComponent<Player>();
    if (obj == null)
    {
      if (Property.debugLog)
      {
        Debug.LogWarning(kind + " GetComponent Error!!");
      }
      return null;
    }

    obj.Init(kind);

    return obj;
  }

  //========================================
  // 破棄
  //========================================
  public static bool ReleaseBrinono(ref Player player)
  {
    BrinonoClothesParam       param = null;
    if (player != null)
    {
      // The param entry comes from the player itself rather than from the manager. Release runs
      // before the count is lowered and the object destroyed, and false is returned only when
      // player was already null.
      param = player.GetParam();

      player.Release();
      if (param.PrefabRefCount > 0)
      {
        param.PrefabRefCount--;
      }
      if ((param.PrefabRefCount == 0) && (param.PrefabObject != null))
      {
        param.PrefabObject = null;
      }

      UnityEngine.Object.Destroy(player.gameObject);
      player = null;

      return true;
    }

    return false;
  }

  //========================================
  // 更新
  //========================================
  public static bool UpdateBrinono(ref Player obj)
  {
    bool            ret = false;
    // Uses the same release-then-create pattern, keyed on the equipped clothing kind; true only
    // when an existing player was replaced.
    Player.KIND     kind = Data.GetEquipCloth();

    if ((obj != null) && (kind != obj.GetKind()))
    {
      ReleaseBrinono(ref obj);
      obj = null;

      ret = true;
    }

    if (obj == null)
    {
      obj = CreateBrinono(kind);
    }

    if ((Property.debugLog) && (obj == null))
    {
      Debug.LogWarning("CreateBrinono Error!!");
    }

    return ret;
  }
	
  //========================================
  // パーティクル生成
  //========================================
  public static bool ReqParticle(GameObject particle, ref GameObject obj, Vector3 pos)
  {
    if (particle == null)
    {
      return false;
    }

    // obj is a single slot: any previous instance is destroyed before the new one is made. A null
    // particle returns false and leaves the old instance in place.
    if (obj != null)
    {
      GameObject.Destroy(obj);
      obj = null;
    }

    obj = (GameObject)GameObject.Instantiate(particle);
    if (obj == null)
    {
      return false;
    }

    obj.transform.position = pos;

    return true;
  }
#endregion

#region //==================================================================== アニメーション
  //========================================
  // ループ設定
  //========================================
  public static bool SetAnimationSettings(ref Animation anim, string animName, WrapMode mode)
  {
    AnimationClip           clip = null;

    // Sets the wrap mode on the clip found by name; returns false when anim is null or no clip has
    // that name.
    if (anim == null)
    {
      return false;
    }

    clip = anim.GetClip(animName);
    if (clip == null)
    {
      return false;
    }

    clip.wrapMode = mode;
    return true;
  }

  //========================================
  //アニメーションを再生
  // animName 変更するアニメーション
  // refName  ref変数
  // time     bendTime
  //========================================
  public static bool PlayAnim(Animation anim, string animName, ref string refName, float time = 0f)
  {
    if (Property.debugLog)
    {
      if (refName == animName)
      {
        Debug.Log("Player::PlayAnim " + refName);
      }
      if (anim.GetClip(animName) == null)
      {
        Debug.Log("Player::Not Found Anim " + animName);
      }
    }

    // Requesting the name already recorded in refName restarts that clip from time 0 and stops
    // every other state; a different name fades in from time 0 over time seconds. refName is
    // updated and true is returned even when the clip is missing, in which case nothing plays.
    if (refName == animName)
    {
      anim.Stop();

      if (anim.GetClip(animName) != null)
      {
        anim[animName].time = 0;
        anim.Play(animName, PlayMode.StopAll);
      }
    }
    else
    {
      if (anim.GetClip(animName) != null)
      {
      anim[animName].time = 0;
      anim.CrossFade(animName, time);
      }
    }
    refName = animName;

    return true;
  }

  //========================================
  //アニメーションが終わったかどうか
  //========================================
  public static bool IsAnimFinish(Animation anim, string animName)
  {
    // A missing clip counts as finished. Otherwise the state counts as finished once
    // normalizedTime reaches 1, one full play of the clip.
    if (anim.GetClip(animName) == null)
    {
      if (Property.debugLog)
      {
        Debug.Log("Player IsAnimFinish Error!!! " + animName);    
      }
      return true;
    }

    if (anim[animName].normalizedTime >= 1)
    {
      return true;
    }

    return false;
  }

  //========================================
  //ループ設定
  //========================================
  public static bool SetAnimationMode(ref Animation anim, string name, WrapMode mode)
  {
    AnimationClip       clip = null;

    // Does the same as SetAnimationSettings but without the null check on anim.
    clip = anim.GetClip(name);
    if (clip != null)
    {
      clip.wrapMode = mode;
      return true;
    }

    return false;
  }
#endregion

#region //==================================================================== そのほか

  //========================================
  // 有効無効を設定する
  //========================================
  public static void SetChildActive(GameObject obj, bool act)
  {
    Transform    child = null;
    int          num = 0;
    if (obj == null)
    {
      return;
    }
    // Only direct children are switched; deeper descendants keep their own active flag, and obj
    // itself is unchanged.
    num = obj.transform.GetChildCount();
    for (int i = 0; i < num; i++)
    {
      child = obj.transform.GetChild(i);
      if (child == null)
      {
        continue;
      }
      child.gameObject.SetActive(act);
    }

  }

#endregion
}
