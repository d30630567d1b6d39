/*
 * Shows a full-screen disclaimer whose text is chosen by the device's system language, then fades
 * it out and hands control back to PanelMain. Awake fills the label, caches the processed text and
 * blanks the label. Start, one frame later, puts PanelMain into sleep mode and runs AnimateTextCR,
 * which restores the text and schedules a delayed fade. The fade, or a click, ends in OnDone,
 * which clears sleep mode, hides the object and calls PanelMain.OnBitcoinWarningDone; in debug
 * modes OnDone runs after a few frames without the text being shown.
 */
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class BitcoinDisclaimer : MonoBehaviour {
	public UIPanel panel;
	public UILabel label;
	public static BitcoinDisclaimer instance;
	private bool _bAnimatingText;
	private string pText;
	private bool _isClosing;
	
	public void Awake()
	{
		instance = this;
		// Debug modes leave the label as authored and the panel untouched; Start then dismisses
		// the screen without showing it.
		if (GameVars.Instance.DebugMode || GameVars.Instance.DebugEditorMode)
		{
			return;
		}
		
		switch (Application.systemLanguage)
		{
		case SystemLanguage.Spanish:
			label.text = "NOTA: Esto es un juego.\n\n\nLas bitcoins que ganas aqui no son reales.\n\n\nPero ¿y esa intoxicante " +
				"sensación de euforia cuando ganes tu primer billón virtual?\n\nMuy real.\n\n\n¡DISFRUTA!";
			break;
		case SystemLanguage.French:
			label.text = "REMARQUE\u00A0: ceci est un jeu.\n\n\nLes bitcoins que vous minez ne sont pas réels.\n\n\nMais qu'en " +
				"est-il de l'euphorie qui vous prend lorsque vous générez votre premier billion virtuel\u00A0?\n\nElle, elle est bien" +
				" réelle.\n\n\nAMUSEZ-VOUS\u00A0BIEN\u00A0!";
			break;
		case SystemLanguage.Portuguese:
			label.text = "NOTA: Isto é um jogo.\n\n\nAs bitcoins que explora aqui não são reais.\n\n\nMas essa sensação embriagadora " +
				"de euforia quando ganha o seu primeiro bilião virtual?\n\nMuito real.\n\n\nDESFRUTE!";
			break;
		case SystemLanguage.German:
			label.text = "HINWEIS: Das ist ein Spiel.\n\n\nDie von dir erzeugten bitcoins sind nicht echt.\n\n\nAber was ist mit dem " +
				"unglaublichen Glücksgefühl, wenn du deine erste virtuelle Billion verdienst?\n\nExtrem real.\n\n\nVIEL VERGNÜGEN!";
			break;
		case SystemLanguage.Italian:
			label.text = "NOTA: Questo è un gioco.\n\n\nI bitcoin che estrai qui non sono reali.\n\n\nMa quel senso inebriante di euforia quando ottieni il tuo" +
				" primo bilione virtuale?\n\nMolto reale.\n\n\nDivertiti!";
			break;
		default:
			label.text = "NOTE: This is a game.\n\n\nThe bitcoins you mine here aren't real.\n\n\nBut that intoxicating sense of euphoria when you make " +
				"your first virtual billion?\n\nVery real.\n\n\nENJOY!";
			break;
		}

		// Caches the processed form of the chosen text before the label is cleared, so
		// AnimateTextCR can put it back unchanged.
		pText = label.processedText;
		
		label.text = string.Empty;
		panel.enabled = true;
	}
	
	IEnumerator Start()
	{
		yield return new WaitForEndOfFrame();
		if (GameVars.Instance.DebugMode || GameVars.Instance.DebugEditorMode)
		{
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			OnDone();
			yield break;
		}
		PanelMain.Instance._isSleepMode = true;
		StartCoroutine(AnimateTextCR());
	}

	void OnClick()
	{
		if (_bAnimatingText && !GameVars.Instance.DebugMenuEditor)
		{
			return;
		}
		Close(true);
	}
	
	
	/// <summary>
	/// Only an immediate close sets _isClosing, so a click can still replace a pending delayed
	/// fade. Both kinds kill the running panel tween and start a 0.5 s fade to zero alpha, after 3
	/// s when bNow is false or at once when true.
	/// </summary>
	private void Close(bool bNow)
	{
		if (_isClosing)
		{
			return;
		}
		if (bNow)
		{
			_isClosing = true;
		}
		float f = 3f;
		if (bNow)
		{
			f = 0;
		}
		Holoville.HOTween.HOTween.Kill(panel);
		Holoville.HOTween.HOTween.To(panel, .5f, new TweenParms().Delay(f).Prop("alpha", 0).Ease(EaseType.Linear).OnComplete(delegate
		                                                                                                                       {
			OnDone();
		}));
	}
	
	
	
	private void OnDone()
	{
		PanelMain.Instance._isSleepMode = false;
		HOTween.Kill(panel);
		gameObject.SetActive(false);
		PanelMain.Instance.OnBitcoinWarningDone();
	}
	
	
	private IEnumerator AnimateTextCR()
	{
		float time = Time.time;
		label.text = pText;

		Close(false);
		yield break;
	}
}
