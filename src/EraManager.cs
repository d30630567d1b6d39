/*
 * Keeps the current era as static state, loads it from saved settings at startup and applies era
 * changes. An era change sets the sprite suffix, resets the top-bar sprites, notifies the main
 * panel before and after the switch, and saves the new era. GameDB's DBInit calls Init before it
 * builds its tables, because those tables filter rows on currentEra.
 */
using UnityEngine;

public class EraManager : MonoBehaviour {
	static public EraManager Instance {
		get {
			if ( _instance == null ) {
				_instance = FindObjectOfType<EraManager>();
				if ( _instance == null && Application.isPlaying )
					Debug.LogError( "There is no EraManager in this Scene. Subsequent method calls will fail." );
			}
			return _instance;
		}
		//for testing only
		set {
			// Any assigned value is ignored; the cache is cleared, so the next get searches the
			// scene again.
			_instance = null;
		}
	}

	static public void Init() {
		Instance.ReloadEra( true, false );
	}

	public void ReloadEra( bool bStartup, bool bCloudLoad ) {
		currentEra = (GameEra)MySettings.Load( SaveKeys.EraCurrent, (int)GameEra.Modern );

		// Validate
		if ( currentEra <= GameEra.none || (int)currentEra >= 5 ) {
			currentEra = GameEra.Modern;
		}

		// currentEra already equals the loaded era here, so ChangeEra only does its work when
		// bStartup or bCloudLoad is set, as Init does with bStartup.
		ChangeEra( currentEra, bStartup, bCloudLoad );
	}

	//call the function to set a new era
	public void ChangeEra( GameEra newEra, bool bStartup = false, bool bCloudLoad = false) {
		if ( currentEra == newEra && !bStartup && !bCloudLoad ) {
			//if the "era" is already the same skip this function
			return;
		}

		// For example, era 2 gives "_Era2"; Modern's suffix is cleared below.
		spriteSuffix = string.Format( "_Era{0}", (int)newEra );

		sprTopBar.spriteName = "Top-bar_Era1";
		sprTopBarNewsBG.spriteName = "Top-bar-NewsBG_Era1";
		sprTopBarExtension.spriteName = "Top-bar_Era1_Extension";

		if ( newEra == GameEra.Modern ) {
			//modern era should have no sprite suffix
			spriteSuffix = string.Empty;
		}

		// Runs before currentEra is updated, so the panel still sees the old era; startup skips
		// both panel callbacks and the save.
		if ( !bStartup )
			PanelMain.Instance.OnEraPreChange( bCloudLoad );

		currentEra = newEra;

		if ( !bStartup ) {
			MySettings.Save( SaveKeys.EraCurrent, (int)currentEra );
			PanelMain.Instance.OnEraChanged();
		}
	}

	static public string GetFriendlyName( GameEra era = GameEra.none ) {
		if ( era == GameEra.none )
			era = currentEra;

		switch ( era ) {
			case GameEra.DungeonsBitcoins:
				return "Dungeons & Bitcoins";

			default:
				return era.ToString();
		}
	}

	static EraManager _instance;

	static public GameEra currentEra = GameEra.Modern;
	static public string spriteSuffix = string.Empty;

	public UISprite sprTopBar;
	public UISprite sprTopBarNewsBG;
	public UISprite sprTopBarExtension;
}
