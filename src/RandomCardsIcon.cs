using UnityEngine;
using Holoville.HOTween;

public class RandomCardsIcon : MonoBehaviour
{
	// this bit is just like the random event, except the random event is planet-based, and the cards icon is 
	// ended on hypercard sytle

	// logic:
	//  this is timer after the card time is up, offline, etc, and the player isn't in the middle of some reward 

	public enum ThisState
	{
		none,
		visible,
		open
	}

	public static RandomCardsIcon Instance;

	public GameObject _goParent;

	[System.NonSerialized] public RandomCardsIcon.ThisState _state = ThisState.none;

	private bool bVerboseLog = true;
	private float _fSpawnTime;
	private PanelMain.IconSlotEntry _iconSlotEntry;

	void Awake()
	{
		Instance = this;
		GetComponent<Collider>().enabled = false;
	}

	public void SpawnIcon()
	{
		// Calling again while the icon is visible does nothing, so a slot is never claimed twice.
		if(_state == RandomCardsIcon.ThisState.visible) { return; }	

		// for safety - to make sure things like offline earn or the 'max quest' isn't showing when we try to show this
		// -- also avoids complex logic of waiting for the cards to queue if we want to show something else at the 
		// -- same time - just try again  soon-ish
		if(!PanelMain.Instance.GeneralSpawnItemCheck(false))
		{
			if(bVerboseLog) { D.Log("Can't spawn cards yet, try again in a few"); }
			// If spawning is blocked it tries again in five seconds through Update, instead of
			// queueing.
			_fSpawnTime = Time.time+5.0f;
			return;
		}

		// Zero means no retry is pending, and Update checks for it.
		_fSpawnTime = 0;

		Instance.GetComponent<Collider>().enabled = true;	// make sure the collider is back on
		_state = ThisState.visible;

		// Enable parent
		_goParent.gameObject.SetActive(true);

		HOTween.Kill(_goParent.transform);
		HOTween.Kill(transform);

		// Reset
		_goParent.transform.localPosition = new Vector3(0, 0, 0);

		// Spawn, move in
		SoundManager.PlaySound(SoundName.newMail, 1.0f, 1.0f);
		transform.localPosition = PanelMain.Instance._CoinSpawnPoint;
		transform.localScale = new Vector3(0, 0, 0);

		// The claimed slot is given back when the icon is pressed; the icon's height comes from
		// its yPos.
		_iconSlotEntry = PanelMain.Instance.IconSlotFindOpen(PanelMain.IconSlotType.cards, gameObject);

		// Donstep
		HOTween.To(transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(-175, _iconSlotEntry.yPos, 0), false).Prop("localScale", new Vector3(1, 1, 1), false).Ease(EaseType.EaseOutSine).OnComplete(delegate()
		{
		}));

		// Bop
		HOTween.To(_goParent.transform, 0.5f, new TweenParms().Delay(0.5f).Prop("localPosition", new Vector3(0, 20, 0), true).Ease(EaseType.EaseOutSine).Loops(-1, LoopType.Yoyo));
	}

	public static void SetVisible(bool visible)
	{
		if(Instance != null)
		{
			// Don't let it be reset from showing to not-showing while it's showing
			if(visible && Instance._state == ThisState.none) { return; }

			Instance.GetComponent<Collider>().enabled = visible;
			Instance._goParent.SetActive(visible);
		}
	}

	void OnPress(bool isDown)
	{
		if(!isDown) { return; }

		// Don't accept rapid taps
		if(PanelMain.Instance._timeIdleTimer <= GameVars.MinTimeIgnoreFastTaps) { return; }

		// Closedown icon thing
		if(_iconSlotEntry != null) { PanelMain.Instance.IconSlotDone(_iconSlotEntry); _iconSlotEntry = null; }
		// SetVisible(false) runs before the state changes to none, because that call never needs
		// the state.
		SetVisible(false);
		_state = ThisState.none;
		_fSpawnTime = 0;
		RandomEvent.Instance.ShowReal();

		HOTween.Kill(_goParent.transform);
		HOTween.Kill(transform);
	}

	void Update()
	{
		// usually figures this out when pressed, but time does play a part
		if(_state != ThisState.none) { return; }
		// Only a retry scheduled by a failed SpawnIcon brings the icon up here.
		if(_fSpawnTime == 0) { return; }

		if(Time.time > _fSpawnTime) { SpawnIcon(); }
	}
}
