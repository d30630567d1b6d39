using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The delivery drone and its shipping box. PanelMain.BoxSpawnCheck switches _BoxParent on; the
/// drone then flies in holding the box and hovers. A tap on the box (NGUI's OnPress on this
/// object's collider) drops it open through PanelMain.Box_Click and the drone flies off; a box
/// nobody taps is carried away again after HoverSeconds. In Special Delivery's fast mode the boxes
/// come without waiting and open themselves. Everything the game calls is static, since there is
/// one drone.
/// </summary>
public class ShippingBox : MonoBehaviour
{
	public enum BoxState
	{
		none,		// no box up
		arriving,	// flying in with the box
		waiting,	// hovering, the box can be tapped
		opened,		// box dropped and opened, the drone leaves
		leaving		// nobody tapped it, the drone carries the box away
	}

	// The drone with its box: flown in and out, and hidden by SetVisible
	public GameObject _goParent;
	// The box the drone holds, gone once it is opened
	public GameObject _goBox;

	// True while the drone is on screen holding an unopened box
	public static bool isHolding;
	// Special Delivery: boxes come without waiting and open themselves
	public static bool isFastAutoMode;

	/// <summary>
	/// Special Delivery boxes still to come. The count lives in the save (FastModeBoxes), where
	/// the Supercharge store puts it when it is bought.
	/// </summary>
	public static int iFastModeBoxesLeft
	{
		get { return MySettings.Load(SaveKeys.FastModeBoxes, 0); }
	}

	[System.NonSerialized]
	public BoxState _state = BoxState.none;

	private const float HoverSeconds = 30f;
	private const float FlyInSeconds = 1.5f;
	private const float FlyInSecondsFast = 0.4f;
	private const float FlyOutSeconds = 1f;
	private const float OffscreenX = 700f;
	private const float OffscreenY = 150f;

	private static ShippingBox _instance;
	private static bool _isDroneSoundOn;

	private bool _isVisible;
	private float _fHoverTime;

	private static ShippingBox Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<ShippingBox>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;

		if (_goParent != null)
		{
			_goParent.SetActive(false);
		}
	}

	void OnDisable()
	{
		// _BoxParent went off (PanelMain.BoxClose, era change, Special Delivery bought)
		if (_state != BoxState.none)
		{
			ResetBox();
		}
	}

	void Update()
	{
		PanelMain pm = PanelMain.Instance;
		if (pm == null || pm._BoxParent == null)
		{
			return;
		}

		// The box is up exactly while PanelMain keeps _BoxParent on
		if (!pm._BoxParent.activeInHierarchy)
		{
			if (_state != BoxState.none)
			{
				ResetBox();
			}
			return;
		}

		switch (_state)
		{
			case BoxState.none:
				Arrive();
				break;

			case BoxState.waiting:
				// Hidden (phone, customizer, tap buff...): wait until it can be seen again
				if (!_isVisible)
				{
					break;
				}

				if (isFastAutoMode)
				{
					Open();
					break;
				}

				_fHoverTime += Time.deltaTime;
				if (_fHoverTime >= HoverSeconds)
				{
					Leave();
				}
				break;
		}
	}

	void OnPress(bool isDown)
	{
		if (!isDown)
		{
			return;
		}

		if (!_isVisible || PanelMain.Instance == null)
		{
			return;
		}

		// Don't accept rapid taps, a mining finger landing on the box
		if (PanelMain.Instance._timeIdleTimer <= GameVars.MinTimeIgnoreFastTaps)
		{
			return;
		}

		Open();
	}

	void Arrive()
	{
		_state = BoxState.arriving;
		isHolding = true;
		_fHoverTime = 0f;

		if (_goBox != null)
		{
			_goBox.SetActive(true);
		}
		ShowVisuals(true);

		if (_goParent == null)
		{
			_state = BoxState.waiting;
			return;
		}

		HOTween.Kill(_goParent.transform);
		_goParent.transform.localPosition = new Vector3(OffscreenX, OffscreenY, 0f);
		float fTime = isFastAutoMode ? FlyInSecondsFast : FlyInSeconds;
		HOTween.To(_goParent.transform, fTime, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutSine).OnComplete(() =>
		{
			if (_state == BoxState.arriving)
			{
				_state = BoxState.waiting;
			}
		}));
	}

	void Open()
	{
		if (_state != BoxState.arriving && _state != BoxState.waiting)
		{
			return;
		}

		_state = BoxState.opened;
		isHolding = false;

		SoundManager.PlayEraSound(SoundName.drone_dropbox);
		if (_goBox != null)
		{
			_goBox.SetActive(false);
		}

		if (isFastAutoMode)
		{
			int left = iFastModeBoxesLeft - 1;
			if (left < 0)
			{
				left = 0;
			}
			MySettings.Save(SaveKeys.FastModeBoxes, left);

			if (left == 0)
			{
				isFastAutoMode = false;
			}
		}

		PanelMain.Instance.Box_Click(_goParent != null ? _goParent : gameObject);

		Leave();
	}

	void Leave()
	{
		// Still holding the box: nobody opened it
		if (_state == BoxState.arriving || _state == BoxState.waiting)
		{
			_state = BoxState.leaving;
		}
		isHolding = false;

		if (_goParent == null)
		{
			Gone();
			return;
		}

		HOTween.Kill(_goParent.transform);
		HOTween.To(_goParent.transform, FlyOutSeconds, new TweenParms().Prop("localPosition", new Vector3(-OffscreenX, OffscreenY, 0f)).Ease(EaseType.EaseOutSine).OnComplete(() =>
		{
			Gone();
		}));
	}

	// The drone is out of sight: the box is done with
	void Gone()
	{
		if (_state == BoxState.none)
		{
			return;
		}

		bool bOpened = _state == BoxState.opened;
		ResetBox();

		if (PanelMain.Instance == null)
		{
			return;
		}

		PanelMain.Instance.BoxClose();

		// Box_Click restarted the timer for an opened box; a missed one starts it here
		if (!bOpened)
		{
			PanelMain.Instance.BoxResetTimer();
		}
	}

	void ResetBox()
	{
		if (_goParent != null)
		{
			HOTween.Kill(_goParent.transform);
		}

		_state = BoxState.none;
		isHolding = false;
		ShowVisuals(false);
	}

	void ShowVisuals(bool visible)
	{
		_isVisible = visible;

		if (_goParent != null)
		{
			_goParent.SetActive(visible);
		}

		Collider col = GetComponent<Collider>();
		if (col != null)
		{
			col.enabled = visible;
		}

		DroneSoundLoop(visible);
	}

	/// <summary>
	/// Hides the drone while something covers the room (phone, customizer, sleep mode, a random
	/// event) and shows it again afterwards. Showing does nothing while no box is up.
	/// </summary>
	public static void SetVisible(bool visible)
	{
		ShippingBox box = Instance;
		if (box == null)
		{
			return;
		}

		if (visible && box._state == BoxState.none)
		{
			return;
		}

		box.ShowVisuals(visible);
	}

	/// <summary>
	/// For a tap buff: a box still held is hidden until the buff is over (BuffTapDone shows it
	/// again), one already opened or leaving is closed at once.
	/// </summary>
	public static void CloseOrHide()
	{
		ShippingBox box = Instance;
		if (box == null)
		{
			return;
		}

		switch (box._state)
		{
			case BoxState.arriving:
			case BoxState.waiting:
				box.ShowVisuals(false);
				break;

			case BoxState.opened:
			case BoxState.leaving:
				box.Gone();
				break;
		}
	}

	public static void DroneSoundLoop(bool on)
	{
		if (on == _isDroneSoundOn)
		{
			return;
		}
		_isDroneSoundOn = on;

		if (on)
		{
			SoundManager.PlayEraSound(SoundName.drone_loop);
		}
		else
		{
			SoundManager.StopEraSound(SoundName.drone_loop);
		}
	}

	/// <summary>
	/// Start-up of a returning player: a Special Delivery bought in an earlier session carries on
	/// with the boxes it has left.
	/// </summary>
	public static void OnBitcoinWarningDone()
	{
		isFastAutoMode = iFastModeBoxesLeft > 0;
	}
}
