/*
 * Gates the game behind a consent screen: a saved acceptance skips it at once, otherwise the panel
 * stays up for the Accept, privacy-policy or Exit clicks. Accepting saves the flag, hides this
 * object, shows the bitcoin disclaimer and reports analytics steps.
 */
using UnityEngine;
using System.Collections;

public class GDPRAccept : MonoBehaviour {

	public static bool isAccepted = false;

	public UIPanel panel;
	public BitcoinDisclaimer bitcoinDisclaimer;
	public ParticleSystem psCoinSpray;

	private void Awake() {
		if ( MySettings.Load( SaveKeys.GDPRAccepted, false ) ) {
			ContinueGame();
		} else {
			panel.enabled = true;
		}
	}

    /// <summary>
    /// Waits for two frame ends before showing the coin spray; if Awake deactivated the object,
    /// Unity does not run Start at all.
    /// </summary>
    IEnumerator Start() {
        yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		psCoinSpray.gameObject.SetActive( true );
	}

	public void Click_PrivacyPolicy() {
		Application.OpenURL( "http://www.publisher.example/privacy-policy/" );
	}

	public void Click_Accept() {
		D.Log("Clicked Accept");

		ContinueGame();
		// Reported after ContinueGame, so only the click path logs this tutorial step, not the
		// saved-acceptance path in Awake.
		Singleton<QuamefenAnalytics>.instance.CompleteTutorialStep(QuamefenTutorialStep.Accept_Gdpr);
	}

	public void Click_ExitGame() {
		D.Log("Clicked Exit Game");

		Application.Quit();
	}

	void ContinueGame() {
		MySettings.Save( SaveKeys.GDPRAccepted, true );
		isAccepted = true;
		gameObject.SetActive( false );
		bitcoinDisclaimer.gameObject.SetActive( true );

		Singleton<QuamefenAnalytics>.instance.OnGDPRDone();
		Singleton<QuamefenAnalytics>.instance.CompleteLoadingStep(QuamefenLoadingState.Start, 0f);
		Singleton<QuamefenAnalytics>.instance.LoadingTimeTracker(QuamefenLoadingState.Start);
	}
}
