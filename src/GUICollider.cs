/*
 * Touchable UI element that registers with GUIForeman in Awake and unregisters in OnDestroy. On
 * touch began it gives press feedback (enlarge, lift or tint), and on touch ended it undoes that
 * feedback. Each phase sets its flag (OnTouchInit clears them) and raises its C# event. When
 * callBackState names that phase, it also sends MethodToInvoke to CallBackClass with this collider
 * as the argument. Size, color and bounds come from an exSprite if one is present, otherwise from
 * an exSpriteBorder.
 */
using UnityEngine;
using System;

[AddComponentMenu("GUI/Collider")]
public class GUICollider : MonoBehaviour, ITouchEvent
{
	private exSprite _exSprite;
	
	private exSpriteBorder _exSpriteBorder;

    /// <summary>
    /// Captured in Awake; ShowGUI moves the element back here.
    /// </summary>
    protected Vector3 originalPos;

    public enum TouchBehavior : int
    {
        None,
        ToLarge,
        MoveUp,
        ChangeColor,
    }

    public enum CallBackState : int
    {
        OnTouchBegan,
        OnTouchMoved,
        OnTouchEnded,
    }

    protected GameObject locator;

    /// <summary>
    /// Chooses the press feedback; the default is enlarging.
    /// </summary>
    public TouchBehavior touchBehavior = TouchBehavior.ToLarge;

    /// <summary>
    /// On press, x and y are scaled by this value; touch end resets the scale to 1.
    /// </summary>
    public float changeSize = 1.4f;

    /// <summary>
    /// On press, MoveUp raises y by this amount and moves z 50 units toward the camera.
    /// </summary>
    public float changeMove = 16f;

    public Color changeColor = new Color(1.0f, 0.5f, 0.5f, 1.0f);

    public bool playSelectSE = false;

    public bool playCancelSE = false;

    public int pullDownVal = -1;

    public CallBackState callBackState = CallBackState.OnTouchEnded;

    /// <summary>
    /// When set, TutorialDialog brings this object forward instead of the collider itself.
    /// </summary>
    public GameObject fosterParent;
	
	public GameObject showObject;

    /// <summary>
    /// Taken in Awake and restored on touch end when touchBehavior is ChangeColor.
    /// </summary>
    private Color firstColor;

    /// <summary>
    /// Re-captured on every touch began. Touch ended restores its z, and for MoveUp its x and y as
    /// well.
    /// </summary>
    private Vector3 firstPos;

    //! Distance
    private float distance_ = 0.0f;

    private int generation_ = 0;

    [SerializeField]
    private bool useSubPhase_ = false;

    [SerializeField]
    private bool removePhase_ = false;

    private bool isTouchBegan_;

    private bool isTouchMoved_;

    private bool isTouchEnded_;

    /// <summary>
    /// The method is called by SendMessage with DontRequireReceiver, so a method name the target
    /// lacks is ignored.
    /// </summary>
    public GameObject CallBackClass;
    public string MethodToInvoke;

    //! Collider
    private Collider myCollider;

    [SerializeField]
    private bool activeCollider_ = true;

    /// <summary>
    /// コールバック
    /// </summary>
    public event Action<Touch, Vector2> onTouchBegan;
    public event Action<Touch, Vector2> onTouchMoved;
    public event Action<Touch, Vector2, bool> onTouchEnded;
	
	/// <summary>
	/// When false, all three touch handlers return at once, with no feedback, flags, events or
	/// callback.
	/// </summary>
	public bool activeCollider {
		get { return activeCollider_; }
		set {
			activeCollider_ = value; 
		}	
	}

    /// <summary>
    /// If both flags are set, both sounds play.
    /// </summary>
    public void PlaySE()
    {	
		if(playSelectSE)
			SoundManager.PlaySE("SE_019");
		if(playCancelSE)
			SoundManager.PlaySE("SE_020");
    }

    /// <summary>
    /// ゲームオブジェクトの名前プロパティ
    /// </summary>
    public string gName
    {
        get
        {
            return gameObject.name;
        }
    }
	/// <summary>
	/// ゲームオブジェクトのプロパティ
	/// </summary>
	public GameObject gObject
    {
        get
        {
            return gameObject;
        }
    }
	
    //! distance
    public float distance
    {
        get
        {
            return distance_;
        }
        set
        {
            distance_ = value;
        }
    }

    public int generation
    {
        get
        {
            return generation_;
        }
        set
        {
            generation_ = value;
        }
    }

    public bool useSubPhase
    {
        get
        {
            return useSubPhase_;
        }
        set
        {
            useSubPhase_ = value;
        }
    }

    public bool removePhase
    {
        get
        {
            return removePhase_;
        }
    }

    public bool isTouchBegan
    {
        get
        {
            return isTouchBegan_;
        }
    }

    public bool isTouchMoved
    {
        get
        {
            return isTouchMoved_;
        }
    }

    public bool isTouchEnded
    {
        get
        {
            return isTouchEnded_;
        }
    }

    /// <summary>
    /// Clears the three phase flags that the touch handlers set.
    /// </summary>
    public void OnTouchInit()
    {
        isTouchBegan_ = false;
        isTouchMoved_ = false;
        isTouchEnded_ = false;
    }

    /// <summary>
    /// UI要素の矩形を返す
    /// </summary>
    public Rect boundingRect
    {
        get { 
            if (_exSprite != null) {
                return _exSprite.boundingRect;
            } else if (_exSpriteBorder != null) {
                return _exSpriteBorder.boundingRect;
            } else {
                // With neither sprite type present, the bounds are an empty rect at the origin.
                return new Rect(0, 0, 0, 0);
            }
        }
    }
 	
	/**
    * GUIColliderの横幅を得る
    */
    public float width
    {
      get
      {
		if (_exSprite != null) {
			return _exSprite.width;
		} else if (_exSpriteBorder != null) {
			return _exSpriteBorder.width;
		} else {
			return 0f;
		}
      }
     // Commit applies the new size to the sprite. With neither sprite type present, the setter
     // does nothing.
     set 
     {
		if (_exSprite != null) {
			_exSprite.width = value;
			_exSprite.Commit();
		} else if (_exSpriteBorder != null) {
			_exSpriteBorder.width = value;
			_exSpriteBorder.Commit();
		}
     }
	}
	/**
    * GUIColliderの縦幅を得る
    */
	public float height
    {
      get
      {
		if (_exSprite != null) {
			return _exSprite.height;
		} else if (_exSpriteBorder != null) {
			return _exSpriteBorder.height;
		} else {
			return 0f;
		}
      }
      set
      {
		if (_exSprite != null) {
			_exSprite.height = value;
			_exSprite.Commit();
		} else if (_exSpriteBorder != null) {
			_exSpriteBorder.height = value;
			_exSpriteBorder.Commit();
		}
      }
    }

	/**
	 * Touch開始
	 * @param touch タップ情報
	 * @param pos 座標
	 */
	public virtual void OnTouchBegan(Touch touch, Vector2 pos)
	{
        if (!activeCollider) {
            return;
        }

        isTouchBegan_ = true;

        // Stored so that OnTouchEnded can restore the pre-press position.
        firstPos = gameObject.transform.localPosition;

        switch (touchBehavior)
        {
            case TouchBehavior.ToLarge:
                gameObject.transform.localScale = new Vector3(changeSize, changeSize, 1f);
                break;
            case TouchBehavior.ChangeColor:
			
                if (_exSprite != null) {
                    _exSprite.color = changeColor;
                } else if (_exSpriteBorder != null) {
                    _exSpriteBorder.color = changeColor;	
                } else {
                    // Without either sprite type, the tint goes to the renderer's material.
                    gameObject.renderer.material.color = changeColor;
                }
				
                break;
            case TouchBehavior.MoveUp:
                // For example, an element at (10, 20, 0) with changeMove 16 moves to (10, 36,
                // -50).
                gameObject.transform.localPosition = new Vector3(firstPos.x, firstPos.y + changeMove, firstPos.z - 50f);
                break;

            default: break;
        }
		
		if (onTouchBegan != null) {
            onTouchBegan(touch, pos);
		}
		
        // The callback fires here only when callBackState is OnTouchBegan and a non-empty method
        // name is set.
        if (callBackState == CallBackState.OnTouchBegan && CallBackClass != null && (MethodToInvoke != null && MethodToInvoke != String.Empty))  {
			CallBackClass.SendMessage(MethodToInvoke, this, SendMessageOptions.DontRequireReceiver);
        }
		
	}
	
	/**
	 * ドラッグ開始
	 * @param touch タップ情報
	 * @param pos 座標
	 */
	public virtual void OnTouchMoved(Touch touch, Vector2 pos)
	{
        if (!activeCollider) {
            return;
        }

        isTouchMoved_ = true;
		
		if (onTouchMoved != null) {
			onTouchMoved(touch, pos);
		}
		
		if (callBackState == CallBackState.OnTouchMoved && CallBackClass != null && (MethodToInvoke != null && MethodToInvoke != String.Empty)) 
        {
			CallBackClass.SendMessage(MethodToInvoke, this, SendMessageOptions.DontRequireReceiver);
		}
	}

    /// <summary>
    /// Touch終了
    /// </summary>
    /// <param name="touch">タップ情報</param>
    /// <param name="pos">座標</param>
    /// <param name="flag">タップ終了のときtrue</param>
    public virtual void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
        if (!activeCollider) {
            return;
        }

        Vector3 nowPos = gameObject.transform.localPosition;
        // Only z is reset here, which undoes MoveUp's forward shift and keeps any x/y movement
        // made since.
        gameObject.transform.localPosition = new Vector3(nowPos.x, nowPos.y, firstPos.z);

        switch (touchBehavior)
        {
            case TouchBehavior.ToLarge:
                gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                break;
            case TouchBehavior.ChangeColor:
			
                if (_exSprite != null) {
                    _exSprite.color = firstColor;
                } else if (_exSpriteBorder != null) {
                    _exSpriteBorder.color = firstColor;	
                } else {
                    if (gameObject.renderer != null) {
                       gameObject.renderer.material.color = firstColor;
                    }
                }
				
                break;
            case TouchBehavior.MoveUp:
                gameObject.transform.localPosition = new Vector3(firstPos.x, firstPos.y, firstPos.z);
                break;

            default: break;
        }
		
		if (onTouchEnded != null) {
            onTouchEnded(touch, pos, flag);		
		}

        // When flag is false, the feedback is still undone and the event still raised, but
        // isTouchEnded, the callback and the sound are skipped.
        if (flag) {
            isTouchEnded_ = true;

            if (callBackState == CallBackState.OnTouchEnded && CallBackClass != null && (MethodToInvoke != null && MethodToInvoke != String.Empty))  {
				CallBackClass.SendMessage(MethodToInvoke, this, SendMessageOptions.DontRequireReceiver);
            }

            PlaySE();
        }
	}

    /// <summary>
    /// 開始
    /// </summary>
    public virtual void Awake()
    {

      // More than one GUICollider on the same object is reported as an error, but Awake carries
      // on.
      var attributes = gameObject.GetComponents<GUICollider>();
      if(attributes.Length > 1){
        Debug.LogError(gameObject.name+"=multi bind GUICollider!!");
      }

      // In non-release builds the object named FaceUIDebug is pulled forward to z -10.
      if(!Property.release && name == "FaceUIDebug"){
        Vector3 pos = transform.localPosition;
        pos.z = -10;  
        transform.localPosition = pos;
      }

	  // 初期位置保持
      originalPos = gameObject.transform.localPosition;
		
	  // ロケーション取得
      foreach (Transform t in transform)
        InitChild(t);

	  // 登録
      GUIForeman.AddCollider(this);

      // exSpriteの検索
      _exSprite = gameObject.GetComponent<exSprite>();
      // exSpriteBorderの検索
      _exSpriteBorder = gameObject.GetComponent<exSpriteBorder>();
      // Colliderの検索
      myCollider = gameObject.GetComponent<Collider>();
		
		
      if (_exSprite != null) {
        firstColor = _exSprite.color;
      } else if (_exSpriteBorder != null) {
        firstColor = _exSpriteBorder.color;
      } else {
        if (gameObject.renderer != null) {
          firstColor = gameObject.renderer.material.color;
        }
      }
    }

	/**
	* 開始
	* @param tran トランスフォーム
	*/
	public virtual void InitChild(Transform tran)
    {
      // Walks children before checking the node itself. If several descendants are named Locator,
      // the last one reached is kept.
      foreach (Transform child in tran)
        InitChild(child);

      if (tran.name == "Locator")
      {
        locator = tran.gameObject;
      }
    }

    //! オブジェクトの設定
    public void SetObject(GameObject obj)
    {
        showObject = obj;

        // The object is parented under the locator only if Awake found one. Util.clearTransform
        // then runs on obj in either case.
        if (locator != null)
        {
            showObject.transform.parent = locator.transform;
        }

        Util.clearTransform(obj);
    }

    /*** 終了時 */
    public virtual void OnDestroy()
    {
        // 外す
        GUIForeman.DeleteCollider(this);
    }

    //! Colliderのアニメーションリセット
    public virtual void Update()
    {
        if (myCollider != null)
        {
            // The collider is switched off while an animation plays, so the element cannot be
            // touched mid-animation.
            if (gameObject.animation != null && gameObject.animation.isPlaying)
            {
                myCollider.enabled = false;
            }
            else
            {
                myCollider.enabled = true;
            }

        }
    }
    /**
    * 表示時に呼び出し
    */
    public virtual void ShowGUI()
    {
		transform.localPosition = originalPos;
    }
    
    /**
    * 非表示時に呼び出し
    */
    public virtual void HideGUI()
    {
		// Hides by pushing z to -10000 and keeps x and y; ShowGUI restores the full original
		// position.
		transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,-10000);
    }
}
