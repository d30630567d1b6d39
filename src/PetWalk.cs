/*
 * Animates a pet sprite that wanders between four fixed corner points, idles there on a timer and
 * reacts to taps. Each move goes from the current corner to one of its two neighbours in the ring
 * SE, NE, NW, SW. The move is tweened with HOTween while a walk sprite faces the direction of
 * travel. When the tween completes, AnimWalkComplete picks an idle pose and sets fTimer, and
 * Update calls DoNext once that time passes. At most one sprite is active at a time, and the
 * MiniTM type adds a three-step sequence from OtherAnims that starts on arriving at NE.
 */
using UnityEngine;

public class PetWalk : MonoBehaviour
{
	public enum PetPos
	{
		SE,
		NE,
		NW,
		SW
	}

	public enum PetType
	{
		Dog,
		Cat,
		TRex,
		Chin,
		BBot,
		Android,
        Hedo,
        MiniTM,
        Chocobro,
        BabyDragon,
        LilRudy,
        JeffSkullingpound,
        Maxdolph,
        Perry,
        Winky,
        Zero
	}

    public enum AnimState
    {
        normal,
        anim1,
        anim2,
        anim3
    }

	public UISprite WalkNorth;
	public UISprite WalkSouth;
	public UISprite IdleSouth;
	public UISprite SitSouth;
	public UISprite SitLieSouth;
	
	/// <summary>
	/// OtherAnims[0] and [1] are the two clips of the MiniTM sequence, and every entry is hidden by
	/// TurnOn and raised by FixDepth.
	/// </summary>
	public UISprite[] OtherAnims;

	
	PetPos pCurrentPos;
    public PetType petType;

	public GameObject PetBed;

	public float OffsetX, OffsetY;
    /// <summary>
    /// normal means free to walk. anim1 to anim3 mark the steps of the MiniTM sequence, during
    /// which clicks are ignored and DoNext advances the sequence instead.
    /// </summary>
    AnimState animState = AnimState.normal;
	
	private bool bHasInit = false;

    /// <summary>
    /// Set once the MiniTM sequence has played. After that the sequence has a one-in-four chance on
    /// each arrival at NE, and DoNext stops forcing the route.
    /// </summary>
    private bool bHasTT = false;

	private UIWidget _widget;
	
	private bool _ignoreClick;


    /// <summary>
    /// Awake runs once per instance, so each sprite's depth rises by exactly one.
    /// </summary>
    public void Awake()
    {
        FixDepth();
    }
    
    /// <summary>
    /// Outside code calls this first. After that OnEnable reruns it, so re-enabling puts the pet
    /// back at SE idling.
    /// </summary>
    public void Init()
    {
		bHasInit = true;
        
		_widget = this.GetComponent<UIWidget>();

		// Frame names start out as Dog (walks also as Cat) and are renamed to the pet type, so a
		// TRex's walk frames have Dog replaced by TRex.
		if (petType != PetType.Dog) 
		{
			WalkNorth.GetComponent<CustomSpriteAnimation>().FrameStringReplace("Dog", petType.ToString());
			WalkSouth.GetComponent<CustomSpriteAnimation>().FrameStringReplace("Dog", petType.ToString());
			WalkNorth.GetComponent<CustomSpriteAnimation>().FrameStringReplace("Cat", petType.ToString());
			WalkSouth.GetComponent<CustomSpriteAnimation>().FrameStringReplace("Cat", petType.ToString());

			CustomFrameAnimation cfa = IdleSouth.GetComponent<CustomFrameAnimation>();
			
			if(cfa != null)
				cfa.FrameStringReplace("Dog", petType.ToString());
			
			cfa = SitLieSouth.GetComponent<CustomFrameAnimation>();
			
			if(cfa != null)
				cfa.FrameStringReplace("Dog", petType.ToString());
			
			cfa = SitSouth.GetComponent<CustomFrameAnimation>();
			
			if(cfa != null)
				cfa.FrameStringReplace("Dog", petType.ToString());
		}

		pCurrentPos = PetPos.SE;
		this.transform.localPosition = GetPos(pCurrentPos);
		animState = AnimState.normal;
		Idle(true);
	}

    private void OnEnable()
    {
        if (bHasInit)
        {
            Init();
        }
    }

    void OnClick()
    {
		if(_ignoreClick)
			return;
		
        // A tap starts the next move at once only while no sequence runs and neither walk sprite
        // is shown, so a tap never cuts a walk short.
        if(animState == AnimState.normal)
		    if(!WalkNorth.gameObject.activeSelf && !WalkSouth.gameObject.activeSelf)
			    DoNext();
    }
 
	
	private void OnPress(bool isDown)
	{
		// With the phone open the press is dropped and the ignore flag cleared, so the next tap is
		// not blocked.
		if (SmartPhone.Instance.isPhoneOpen == true)
		{
			//No input if the phone is open
			_ignoreClick = false;
			return;
		}

		if (PopupWindow.Instance.isVisible == false && RandomEvent.Instance.isVisible == false)
		{
			CoinSpawnCollider.Instance.OnPress(isDown);
		}
		
		if(!isDown)
			return;
		
		// A press that comes before the idle timer reaches GameVars.MinTimeIgnoreFastTaps marks
		// the following click to be ignored.
		if(PanelMain.Instance._timeIdleTimer < GameVars.MinTimeIgnoreFastTaps)
			_ignoreClick = true;
		else
			_ignoreClick = false;
	}
    
    void FixDepth()
    {
        if (WalkNorth != null)
            WalkNorth.depth++;
        if (WalkSouth != null)
            WalkSouth.depth++;

        if (IdleSouth != null)
            IdleSouth.depth++;
        if (SitSouth != null)
            SitSouth.depth++;
        if (SitLieSouth != null)
            SitLieSouth.depth++;


        foreach (UISprite sp in OtherAnims)
        {
            if(sp != null)
            sp.depth++;
        }
    }


    private void AnimWalkComplete(Holoville.HOTween.TweenEvent p_callbackData)
    {
        // Range(0, 4) yields 0 to 3, so once the sequence has played only one arrival in four can
        // start it again.
        if (bHasTT && Random.Range(0, 4) != 1)
        {
            Idle(false);
        }
        else
        {
            // Before bHasTT is set, DoNext sends a MiniTM along SE, NE, NW, SW, so its first trip
            // from SE reaches NE and starts anim1 here.
            if (petType == PetType.MiniTM && pCurrentPos == PetPos.NE)
            {
                bHasTT = true;

                CustomSpriteAnimation csa = OtherAnims[0].GetComponent<CustomSpriteAnimation>();

                if (csa != null)
                {
                    csa.Reset();
                    csa.OnDonePlaying -= OnDonePlayingOtherAnim;
                    csa.OnDonePlaying += OnDonePlayingOtherAnim;
                }

                TurnOn(OtherAnims[0]);

                animState = AnimState.anim1;
            }
            else
            {
                Idle(false);
            }
        }

	}

    void OnDonePlayingOtherAnim(CustomSpriteAnimation csa)
    {
        if (csa != null)
            csa.OnDonePlaying -= OnDonePlayingOtherAnim;

        switch (animState)
        {
            case AnimState.anim1:
                OtherAnims[0].gameObject.SetActive(false);

                animState = AnimState.anim2;
                // The gap before anim2 is left to Update: when fTimer passes, DoNext sees a
                // non-normal state and calls back here with null.
                fTimer = Time.time + UnityEngine.Random.Range(2f, 6f);
                break;
            case AnimState.anim2:
                CustomSpriteAnimation csa2 = OtherAnims[1].GetComponent<CustomSpriteAnimation>();

                if (csa2 != null)
                {
                    csa2.Reset();
                    csa2.OnDonePlaying += OnDonePlayingOtherAnim;
                }

                TurnOn(OtherAnims[1]);
                animState = AnimState.anim3;
                break;
            case AnimState.anim3:
                // The pet jumps without a tween, from NW to SW and from any other spot to SE, then
                // idles facing the flipped way.
                animState = AnimState.normal;

                if (pCurrentPos == PetPos.NW)
                {
                    pCurrentPos = PetPos.SW;
                }
                else
                    pCurrentPos = PetPos.SE;

                this.transform.localPosition = GetPos(pCurrentPos);
                Idle(false, true);
                break;
        }
    }

    void Idle(bool bSkipLieDown = false, bool bForceHorizontal = false)
    {
        UISprite idle = null;

        // At SE with skip off, the pet lies down half the time for 30 to 90 seconds. Otherwise it
        // sits a third of the time for 11 seconds, or else idles for 5 to 15.
        if(pCurrentPos == PetPos.SE && UnityEngine.Random.Range(0, 2) == 1 && !bSkipLieDown)
        {
            idle = this.SitLieSouth;
            fTimer = Time.time + UnityEngine.Random.Range(30f, 90f);
        }
        else if (UnityEngine.Random.Range(0, 3) == 1)
        {
            fTimer = Time.time + 11f;
            idle = this.SitSouth;
        }
        else
        {
            fTimer = Time.time + UnityEngine.Random.Range(5f, 15f);
            idle = this.IdleSouth;
        }

        if (petType == PetType.MiniTM)
        {
            // Only the remaining time is cut to a third, so an 11 second sit ends after about 3.67
            // seconds.
            fTimer = (fTimer - Time.time) / 3f + Time.time;
        }

        if (petType == PetType.BabyDragon && idle == SitSouth)
        {
            fTimer = (fTimer - Time.time) / 3f + Time.time;
        }


        CustomFrameAnimation cfa = idle.GetComponent<CustomFrameAnimation>();

        if(cfa != null)
            cfa.Reset();
        CustomSpriteAnimation csa = idle.GetComponent<CustomSpriteAnimation>();

        if (csa != null)
            csa.Reset();

        // At NE the pose is always flipped, and elsewhere the flip is a coin toss.
        if (UnityEngine.Random.Range(0, 2) == 1 && pCurrentPos != PetPos.NE)
            idle.flip = UIBasicSprite.Flip.Nothing;
        else
            idle.flip = UIBasicSprite.Flip.Horizontally;

        if (bForceHorizontal)
            idle.flip = UIBasicSprite.Flip.Horizontally;

        TurnOn(idle);
    }
	
	void DoNext()
	{
		if(GameVars.Instance.DebugPetNoMove)
			return;
		
		// Clearing fTimer stops a pending idle timer from calling DoNext a second time.
		fTimer = 0;

        if (animState != AnimState.normal)
        {
            OnDonePlayingOtherAnim(null);
            return;
        }

		int iRand = Random.Range(0, 2);

        if (petType == PetType.MiniTM)
        {
            if (!bHasTT)
                iRand = 0;
        }

        switch (pCurrentPos)
        {
            case PetPos.SE:
                if(iRand == 1)
                    MoveTo(PetPos.SW);
                else
                    MoveTo(PetPos.NE);
                break;
            case PetPos.NE:
                if(iRand == 1)
                    MoveTo(PetPos.SE);
                else
                    MoveTo(PetPos.NW);
                break;
            case PetPos.NW:
                if(iRand == 1)
                    MoveTo(PetPos.NE);
                else
                    MoveTo(PetPos.SW);
                break;
            case PetPos.SW:
                if(iRand == 1)
                    MoveTo(PetPos.NW);
                else
                    MoveTo(PetPos.SE);
                break;
        }
	}

    void MoveTo(PetPos posTo)
    {
        // Killing by id drops any move still running before the new one starts.
        Holoville.HOTween.HOTween.Kill("Pet_MoveAnim");

        Vector3 v3Pos = Vector3.zero;
        float fTime = 3f;

        // The walk sprite follows the on-screen direction of travel, not the target's name. NE at
        // (59, -52) to SE at (2, -78) goes left and down, so the SW walk is shown.
        switch (pCurrentPos)
        {
            case PetPos.NE:
                if (posTo == PetPos.SE)
                    WalkDirection(PetPos.SW);
                else
                    WalkDirection(posTo);
                break;
            case PetPos.NW:
                if (posTo == PetPos.NE)
                    WalkDirection(PetPos.SE);
                else
                    WalkDirection(posTo);
                break;
            case PetPos.SW:
                if (posTo == PetPos.NW)
                    WalkDirection(PetPos.NE);
                else
                    WalkDirection(posTo);
                break;
            case PetPos.SE:
                if (posTo == PetPos.SW)
                    WalkDirection(PetPos.NW);
                else
                    WalkDirection(posTo);
                break;
            default:
                WalkDirection(posTo);
                break;
        }

        v3Pos = GetPos(posTo);

        float fDistance = Vector3.Distance(v3Pos, this.transform.localPosition);

        // Duration grows with distance: SE to NE is about 62.7 units, so about 2.5 seconds.
        fTime = (float)fDistance * 0.04f;

        // pCurrentPos holds the target from here on, and AnimWalkComplete relies on this when it
        // checks for NE.
        pCurrentPos = posTo;

        Holoville.HOTween.HOTween.To(transform, fTime,
		                             new Holoville.HOTween.TweenParms()
		                             .Prop("localPosition", v3Pos)
		                             .Id("Pet_MoveAnim")
		                             .Ease(Holoville.HOTween.EaseType.Linear)
		                             .OnComplete(AnimWalkComplete));
    }
	
	Vector3 GetPos(PetPos pos)
	{
		Vector3 v3Pos = Vector3.zero;
		
		switch(pos)
		{
        case PetPos.NE:
			v3Pos = new Vector3(59f, -52f, 0f);
			break;
        case PetPos.NW:
			v3Pos = new Vector3(43f, -42f, 0f);
			break;
        case PetPos.SE:
			v3Pos = new Vector3(2f , -78f, 0f);
            break;
        case PetPos.SW:
			v3Pos = new Vector3(-18f, -68f, 0f);
            break;
		}
        
        v3Pos = new Vector3(v3Pos.x + OffsetX, v3Pos.y + OffsetY, v3Pos.z);
		
		return v3Pos;
	}

	float fTimer = 0;
	
	void WalkDirection(PetPos pos)
	{
        
		switch(pos)
		{
		case PetPos.NE:
			TurnOn(WalkNorth);
			WalkNorth.flip = UIBasicSprite.Flip.Nothing;
			break;
		case PetPos.NW:
			TurnOn(WalkNorth);
			WalkNorth.flip = UIBasicSprite.Flip.Horizontally;
			break;
		case PetPos.SE:
			TurnOn(WalkSouth);
			WalkSouth.flip = UIBasicSprite.Flip.Nothing;
			break;
		case PetPos.SW:
			TurnOn(WalkSouth);
			WalkSouth.flip = UIBasicSprite.Flip.Horizontally;
			break;
		}			
	}
    
    void TurnOn(UISprite spr)
    {
        foreach (UISprite spr1 in OtherAnims)
        {
            spr1.gameObject.SetActive(false);
        }
        
        IdleSouth.gameObject.SetActive(false);
        WalkNorth.gameObject.SetActive(false);

		WalkSouth.gameObject.SetActive(false);
		SitSouth.gameObject.SetActive(false);
		SitLieSouth.gameObject.SetActive(false);
		
        spr.gameObject.SetActive(true);
		
		if(_widget != null)
		{
            // The widget takes the shown sprite's size, so the tap area matches the current pose.
            _widget.width = spr.width;

            _widget.height = spr.height;

		}
    }

	void Update()
	{
		// Zero means nothing is pending, as during walks and the MiniTM clips.
		if(fTimer == 0)
			return;
		
		if(Time.time > fTimer)
		{
			fTimer = 0;
			DoNext();
		}
	}
	

}
