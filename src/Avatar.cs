/*
 * Runs the player-character customizer. It keeps colour indices and item type numbers, loads and
 * saves them through MySettings, turns them into sprite names and applies tints to every
 * AvatarGroup. Start sets default colours, then ReloadAvatar loads saved values over them and
 * SetGender rebuilds every item's sprites, hair last. Each click handler steps one index with
 * wraparound and calls SetTypeFrames or SetColors. SetTypeFrames also keeps hat, hair, mask and
 * glasses consistent with each other. Saving can cost Hb and goes through a confirmation popup
 * before SaveChanges writes every key.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public class Avatar : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so it points at the most recently awakened Avatar.
	/// </summary>
	public static Avatar Instance = null;
	
	public UIGrid ButtonGrid;
	public UIButton ButtonCancel;
	public UIButton ButtonRandom;
	public UIButton ButtonSave;	

	public GameObject _CharIdle;
	public GameObject _CharTypeNormal;
	public GameObject _CharTypeFast;
	public UISprite _sprHairFast;
	public UILabel _LabelCharName;

	/// <summary>
	/// "Player" is both the fallback when no name is saved and the value SaveChanges treats as no
	/// name entered.
	/// </summary>
	[System.NonSerialized]
	public string CharName = "Player";

	public GameObject _AvatarCustomizer;
	public GameObject _HatChooser;
	public GameObject _GlassesChooser;
	public GameObject _FacialHairChooser;

	/// <summary>
	/// One set of layered sprites. SetColors, SetGender and SetTypeFrames apply the same change to
	/// every group in Avatars.
	/// </summary>
	[System.Serializable]
	public class AvatarGroup
	{
		public UISprite Hair;
		public UISprite Hands;
		public UISprite Body;
		public UISprite Shirt;
		public UISprite FacialHair;
		public UISprite Hat;
		public UISprite Glasses;
		public UISprite HairExtra;

		// addremove sprites
		public UISprite Mask;
	};
	public AvatarGroup[] Avatars;
	
	/// <summary>
	/// Static, so it is shared by all instances. CharacterTypingSetSpeed compares against it and
	/// skips calls that repeat the current speed.
	/// </summary>
	public static CharacterTypingSpeed _CurrentCharacterTypingSpeed;
	
	
	public Color ColorHair;
	public Color ColorShirt;
	public Color ColorBody;
	public Color[] ColorsHair;
	public Color[] ColorsShirt;
	public Color[] ColorsSkin;
	/// <summary>
	/// -1 means nothing is stashed. CheckShirtColor keeps the chosen shirt colour here while a
	/// fixed-colour shirt forces index 45.
	/// </summary>
	int _PriorShirtColor = -1;

	[System.NonSerialized]
	public AvatarGender Gender = AvatarGender.male;

	public UISprite _NakedMan;
	public UISprite _NakedWoman;

	/// <summary>
	/// Indices into ColorsHair, ColorsSkin and ColorsShirt. Facial hair also indexes ColorsHair.
	/// </summary>
	private int _HairColor;
	private int _SkinColor;
	private int _ShirtColor;
	private int _FacialHairColor;

	/// <summary>
	/// Hair and shirt type counts for the current gender, copied from the gender-specific counts by
	/// SetGender.
	/// </summary>
	private int _HairTypes;
	private int _ShirtTypes;

	// add/remove ----------------------
	private int _MaleHairTypes = 11;
	/// <summary>
	/// Hair and shirt types run from 1 to their count. Facial hair, hat, mask and glasses run from
	/// 0 to their count, where 0 is the "none" step that the locking logic tests with &gt; 0.
	/// </summary>
	private int _MaleShirtTypes = 13;
	private int _FemaleHairTypes = 9;
	private int _FemaleShirtTypes = 13;
	private int _FacialHairTypes = 6;
	private int _HatTypes = 27;
	private int _MaskTypes = 11;

	private int _GlassesTypes = 12;

	/// <summary>
	/// Hair and shirt start at type 1. Facial hair 0 means no beard.
	/// </summary>
	private int _HairType = 1;
	private int _ShirtType = 1;
	private int _FacialHairType = 0;
	private int _HatType;
	private int _GlassesType;
	private int _MaskType;


	// add/remove ----------------------
	private List<int> _MaleHairForHats = new List<int>{2,6,7,8};
	/// <summary>
	/// Hair types allowed while a hat is on; SetTypeFrames and HairClicked keep hair inside these
	/// lists. The next two lists are shirt types whose colour CheckShirtColor pins to index 45.
	/// </summary>
	private List<int> _FemaleHairForHats = new List<int>{3,4,5,6,7};
	private List<int> _MaleShirtNoColor = new List<int>{7,8,9,10,11,12,13};
	private List<int> _FemaleShirtNoColor = new List<int>{7,8,9,10,11,12,13};
	
	/// <summary>
	/// Set by SetTypeFrames(Hair): female hair 5 or male hair 6. While true, SetColors tints hair
	/// with the skin colour and the hair colour buttons do nothing.
	/// </summary>
	private bool isBald;

	[System.NonSerialized]
	public bool isCustomizerOpen;
	/// <summary>
	/// The gender word SetTypeFrames puts into hair, shirt and facial hair sprite names; SetGender
	/// overwrites it.
	/// </summary>
	string _genderString = "Female";

	/// <summary>
	/// Hides the customizer and both naked sprites at startup and installs OnValidateName as the
	/// name field's character filter.
	/// </summary>
	void Awake()
	{
		Instance = this;
		
		_AvatarCustomizer.SetActive(false);
		_NakedWoman.gameObject.SetActive(false);
		_NakedMan.gameObject.SetActive(false);

		_LabelCharName.GetComponent<UIInput>().onValidate = OnValidateName;
	}

	/// <summary>
	/// Returns ch to accept a typed character or (char)0 to reject it. postArrow is the character
	/// at pos and preArrow the one after it, both clamped into range. On empty text they are ' '
	/// and '\n', so a name cannot start with a space or an apostrophe. Example: text "Ann", pos 3
	/// clamps to index 2, both are 'n', and a space is accepted.
	/// </summary>
	public char OnValidateName (string text, int pos, char ch)
	{
		char postArrow = text.Length > 0 ? text[Mathf.Clamp(pos, 0, text.Length - 1)] : ' ';
		char preArrow = text.Length > 0 ? text[Mathf.Clamp(pos + 1, 0, text.Length - 1)] : '\n';

		// ASCII letters and digits are always accepted.
		if (ch >= 'A' && ch <= 'Z')
			return ch;
		if (ch >= 'a' && ch <= 'z')
			return ch;
		if (ch >= '0' && ch <= '9')
			return ch;
		
		// An apostrophe is allowed only if the text has none yet and the checked neighbours are
		// not a space or an apostrophe. A space likewise needs neighbours that are neither.
		if (ch == '\'') 
		{
			if (postArrow != ' ' && postArrow != '\'' && preArrow != '\'') 
			{
				if (!text.Contains("'"))
				{
					return ch;
				}
			}
		}
		else if (ch == ' ' && postArrow != ' ' && postArrow != '\'' && preArrow != ' ' && preArrow != '\'')
			return ch;
		// Everything else, including other punctuation and non-ASCII letters, is rejected.
		return (char)0;
	}

	void Start ()
	{
		// These act as fallbacks because LoadAvatar passes the current values as defaults. Index
		// 42 requires ColorsShirt to have at least 43 entries.
		_ShirtColor = 42;
		_HairColor = 4;
		_FacialHairColor = 4;
		_SkinColor = 1;

		ReloadAvatar();
		
		CharacterTypingSetSpeed(CharacterTypingSpeed.idle);

		if (GameVars.Instance.DebugMode)
		{
			// Only the label changes; CharName keeps its loaded value.
			_LabelCharName.text = "Surreal";
		}
	}

	/// <summary>
	/// bSetDefaults is false so the loaded types and colours survive; only the sprites are rebuilt.
	/// Click_Cancel uses this to throw away unsaved edits.
	/// </summary>
	public void ReloadAvatar()
	{
		LoadAvatar();
		
		SetGender(Gender, false);
	}
	
	/// <summary>
	/// Pushes the current indices into every group's tints. An index outside its colour array
	/// throws, so every index writer must wrap within the array bounds.
	/// </summary>
	void SetColors()
	{
		ColorShirt = ColorsShirt[_ShirtColor];
		ColorBody = ColorsSkin[_SkinColor];
		ColorHair = ColorsHair[_HairColor];
		
		Color colorfacial = ColorsHair[_FacialHairColor];

		foreach (var group in this.Avatars)
		{
			if (isBald)
			{
				group.Hair.color = ColorBody;
			}
			else
			{
				group.Hair.color = ColorHair;
			}

			group.Hands.color = ColorBody;
			group.Body.color = ColorBody;
			group.Shirt.color = ColorShirt;
			group.FacialHair.color = colorfacial;


			// In editor debug mode, the same tints are copied to any UITexture on the hair, shirt
			// and facial hair objects.
			if (GameVars.Instance.DebugEditorMode)
			{
				UITexture utex = group.Hair.GetComponent<UITexture>();
				if (utex)
				{
					utex.color = group.Hair.color;
				}
				utex = group.Shirt.GetComponent<UITexture>();
				if (utex)
				{
					utex.color = group.Shirt.color;
				}
				utex = group.FacialHair.GetComponent<UITexture>();
				if (utex)
				{
					utex.color = group.FacialHair.color;
				}	
			}
		}
	}
	
	/// <summary>
	/// Swaps the gender word inside the existing hair, hands, body and shirt sprite names, then
	/// rebuilds each item through SetTypeFrames. Hair goes last so the bald check and SetColors see
	/// the final hair type. Mask comes after Hat and Glasses, so a loaded hat or glasses clears a
	/// loaded mask before Mask runs.
	/// </summary>
	void SetGender(AvatarGender gender, bool bSetDefaults)
	{
		Gender = gender;
		string fromGender;
		string toGender;
		if (Gender == AvatarGender.male)
		{
			// The facial hair chooser is shown only for male characters.
			_FacialHairChooser.SetActive(true);
			
			fromGender = "Female";
			toGender = "Male";
			
			_HairTypes = _MaleHairTypes;
			_ShirtTypes = _MaleShirtTypes;
			
			// HAIR FAST UP
			_sprHairFast.transform.localPosition = new Vector3(-3f,2f,0f);
			
			if (bSetDefaults)
			{
				// Default shirt colour differs by gender: male 42, female 44.
				_ShirtColor = 42;
				_HairColor = 4;
				_SkinColor = 1;
			}
		}
		else
		{
			_FacialHairChooser.SetActive(false);
			
			fromGender = "Male";
			toGender = "Female";
			
			_HairTypes = _FemaleHairTypes;
			_ShirtTypes = _FemaleShirtTypes;
			
			// ADJUST Positions
			// HAIR FAST
			_sprHairFast.transform.localPosition = new Vector3(-3f,3f,0f);
			
			if (bSetDefaults)
			{
				_ShirtColor = 44;
				_HairColor = 4;
				_SkinColor = 1;
			}
		}
		_genderString = toGender;


		// Type defaults reset only on a user gender switch; hat, glasses and mask are kept.
		if (bSetDefaults)
		{
			_HairType = 1;
			_ShirtType = 1;
			_FacialHairType = 0;
		}
		
		foreach (var group in this.Avatars)
		{
			// Example for a female switch: "CharMaleHair3" becomes "CharFemaleHair3". A name
			// without fromGender is left unchanged.
			SetGenderFrames(group.Hair, fromGender, toGender);
			SetGenderFrames(group.Hands, fromGender, toGender);
			SetGenderFrames(group.Body, fromGender, toGender);
			SetGenderFrames(group.Shirt, fromGender, toGender);
		}

		SetTypeFrames(AvatarItemType.Shirt);
		SetTypeFrames(AvatarItemType.FacialHair);
		SetTypeFrames(AvatarItemType.Hat);
		SetTypeFrames(AvatarItemType.Glasses);
		SetTypeFrames(AvatarItemType.Mask);
		SetTypeFrames(AvatarItemType.Hair);
	}

	/// <summary>
	/// Builds sprite names as "Char" + gender + item name + number, for example male hair 3 gives
	/// "CharMaleHair3". Hat, mask and glasses use no gender and a two-digit number, so hat 7 gives
	/// "CharHat07" and hat 0 gives "CharHat00". The same name goes to every group, and animated
	/// sprites get it on every frame.
	/// </summary>
	void SetTypeFrames(AvatarItemType itemType)
	{
		UISprite tempSpr = null;
        UISprite tempSprExtra = null;
		string strChar = itemType.ToString();
		
		int type = 0;
		string pad = "";
		bool bRemove = false;

		foreach (var group in this.Avatars)
		{
			switch (itemType)
			{
			case AvatarItemType.Hair:
				tempSpr = group.Hair;
				tempSprExtra = group.HairExtra;
				type = _HairType;
				break;
			case AvatarItemType.Shirt:
				tempSpr = group.Shirt;
				type = _ShirtType;
				break;
			case AvatarItemType.FacialHair:
				tempSpr = group.FacialHair;
				type = _FacialHairType;
				break;
				
			// add/remove merge crap --------
			case AvatarItemType.Hat:
				tempSpr = group.Hat;
				type = _HatType;
				bRemove = true;
				break;
			case AvatarItemType.Mask:
				tempSpr = group.Mask;
				type = _MaskType;
				bRemove = true;
				break;
			case AvatarItemType.Glasses:
				tempSpr = group.Glasses;
				type = _GlassesType;
				bRemove = true;
				break;
			}
			
			// Groups that lack this item's sprite are skipped.
			if (tempSpr == null)
				continue;
			
			string genderNoun = _genderString;
			if (bRemove)
			{
				genderNoun = "";
				pad = string.Format("{0:D2}",type);
			}
			else
			{
				pad = type.ToString();
			}



			string spr = string.Format("Char{0}{2}{1}",genderNoun, pad, strChar) ;
			// Keeps the fast-typing variant: if the old name contained "Fast", so does the new
			// one.
			if (tempSpr.spriteName.Contains("Fast"))
			{
				spr += "Fast";
			}
			tempSpr.spriteName = spr;

            if (tempSprExtra != null)
            {
                tempSprExtra.spriteName = spr + "-Extra";
            }
			
			// Each animation frame is renamed, keeping its "Idle" suffix. The visible sprite is
			// then synced to the current frame's new name.
			var sprframes = tempSpr.GetComponent<CustomFrameAnimation>();
			if (sprframes != null)
			{
				foreach (var frame in sprframes.Frames)
				{
					spr = string.Format("Char{0}{2}{1}",genderNoun, pad, strChar) ;
					if (frame.spriteName.Contains("Idle"))
					{
						spr += "Idle";
					}
					frame.spriteName = spr;
				}
				
				tempSpr.spriteName = sprframes.GetCurrentSpriteName();
			}

            // The extra hair layer follows the same scheme with "-Extra" appended.
            if (tempSprExtra != null)
            {
                sprframes = tempSprExtra.GetComponent<CustomFrameAnimation>();
                if (sprframes != null)
                {
                    foreach (var frame in sprframes.Frames)
                    {
                        spr = string.Format("Char{0}{2}{1}", genderNoun, pad, strChar);
                        if (frame.spriteName.Contains("Idle"))
                        {
                            spr += "Idle";
                        }
                        frame.spriteName = spr + "-Extra";
                    }

					tempSprExtra.spriteName = sprframes.GetCurrentSpriteName();
                }
            }
		}

		if (itemType == AvatarItemType.Hair)
		{
			isBald = false;
			if (Gender == AvatarGender.female)
			{
				if (_HairType == 5)
				{
					isBald = true;
				}
			}
			if (Gender == AvatarGender.male)
			{
				if (_HairType == 6)
				{
					isBald = true;
				}
			}
			// Recolouring is needed because baldness switches the hair tint to skin colour.
			SetColors();
		}
		
		// LOCKING LOGIC ----------
		if (itemType == AvatarItemType.Hat && _HatType > 0)
		{
			if (Gender == AvatarGender.female)
			{
				// If not, randomly pick
				if (!_FemaleHairForHats.Contains(_HairType))
				{
					_HairType = MyListExtensions.PickRandom(_FemaleHairForHats);
					SetTypeFrames(AvatarItemType.Hair);
				}
			}
			else
			{
				if (!_MaleHairForHats.Contains(_HairType))
				{
					_HairType = MyListExtensions.PickRandom(_MaleHairForHats);
					SetTypeFrames(AvatarItemType.Hair);
				}
			}
			
			if (_MaskType > 0)
			{
				_MaskType = 0;
				SetTypeFrames(AvatarItemType.Mask);
			}
		}

		// Glasses and mask are exclusive: choosing glasses clears the mask.
		if (itemType == AvatarItemType.Glasses && _GlassesType > 0 && _MaskType > 0)
		{
			_MaskType = 0;
			SetTypeFrames(AvatarItemType.Mask);
		}

		// Choosing a mask clears both hat and glasses.
		if (itemType == AvatarItemType.Mask && _MaskType > 0)
		{
			if (_HatType > 0 || _GlassesType > 0)
			{
				if (_HatType > 0)
				{
					_HatType = 0;
					SetTypeFrames(AvatarItemType.Hat);
				}

				if (_GlassesType > 0)
				{
					_GlassesType = 0;
					SetTypeFrames(AvatarItemType.Glasses);
				}
			}
		}
	}
	
	/// <summary>
	/// A plain substring replacement on the sprite and on every animation frame.
	/// </summary>
	void SetGenderFrames(UISprite spr, string fromGender, string toGender)
	{
		spr.spriteName = spr.spriteName.Replace(fromGender, toGender);
		
		var sprframes = spr.GetComponent<CustomFrameAnimation>();
		if (sprframes != null)
		{
			foreach (var frame in sprframes.Frames)
			{
				frame.spriteName = frame.spriteName.Replace(fromGender, toGender);
			}
		}
	}
	
	/// <summary>
	/// Ignores a repeat of the current speed. Otherwise it hides the other two poses, stops or
	/// starts the matching typing sound loops and shows the chosen pose.
	/// </summary>
	public void CharacterTypingSetSpeed(CharacterTypingSpeed cts)
	{
		if (cts == _CurrentCharacterTypingSpeed)
		{
			return;
		}
		_CurrentCharacterTypingSpeed = cts;
		if (cts != CharacterTypingSpeed.fast)
		{
			_CharTypeFast.SetActive(false);
		}
		if (cts != CharacterTypingSpeed.normal)
		{
			_CharTypeNormal.SetActive(false);
		}
		if (cts != CharacterTypingSpeed.idle)
		{
			_CharIdle.SetActive(false);
		}
		
		switch (cts)
		{
		case CharacterTypingSpeed.idle:
			SoundManager.StopSound(SoundName.TypingNormal);
			SoundManager.StopSound(SoundName.TypingFast);
			_CharIdle.SetActive(true);
			break;
		case CharacterTypingSpeed.normal:
			SoundManager.StopSound(SoundName.TypingFast);
			SoundManager.PlaySound(SoundName.TypingNormal, 1f, 1f);
			_CharTypeNormal.SetActive(true);
			break;
		case CharacterTypingSpeed.fast:
			SoundManager.StopSound(SoundName.TypingNormal);
			SoundManager.PlaySound(SoundName.TypingFast, 1f, 1f);
			_CharTypeFast.SetActive(true);
			break;
		}
		
		CustomFrameAnimation[] cfaToSetColor;
		// Without the includeInactive argument this overload only returns animations on active
		// objects, so the poses hidden above are not reset.
		cfaToSetColor = GetComponentsInChildren<CustomFrameAnimation>();
		foreach (var cfa in cfaToSetColor)
		{
			cfa.Reset();
		}
	}
	
	
	/// <summary>
	/// Fixed-colour shirts force colour 45 and stash the previous choice; leaving them restores it.
	/// Example: colour 12, then shirt 8 stashes 12 and sets 45, then shirt 3 restores 12 and
	/// stashes -1. The != 45 guard stops 45 from overwriting the stash when stepping between two
	/// fixed-colour shirts.
	/// </summary>
	void CheckShirtColor()
	{
		if (Gender == AvatarGender.female && _FemaleShirtNoColor.Contains(_ShirtType))
		{
			if (_ShirtColor != 45)
			{
				_PriorShirtColor = _ShirtColor;
			}
			_ShirtColor = 45;
		}
		else if (Gender == AvatarGender.male && _MaleShirtNoColor.Contains(_ShirtType))
		{
			if (_ShirtColor != 45)
			{
				_PriorShirtColor = _ShirtColor;
			}
			_ShirtColor = 45;
		}
		else if (_PriorShirtColor >= 0)
		{
			// Last spot
			_ShirtColor = _PriorShirtColor;
			_PriorShirtColor = -1;
		}
		SetColors();
	}

	// Avatar Click Handlers ---------------
	public void Avatar_Adjust(GameObject go)
	{
		// Dispatches on the clicked object's name. Each arrow steps one index with wraparound and
		// then refreshes sprites or colours.
		UISprite spr = go.GetComponent<UISprite>();
		var name = spr.name;
		int type = 0;
		
		switch (name)
		{
		// Switching gender also resets colours and hair, shirt and facial hair types to that
		// gender's defaults.
		case "Gender": 
				if (Gender == AvatarGender.female)
				{
						SetGender(AvatarGender.male, true);
				}
				else
				{
					SetGender(AvatarGender.female, true);
				}
				break;

		case "HairUp":
			if (!isBald)
			{
				// Up steps backwards through ColorsHair and wraps from 0 to the last entry.
				type = _HairColor - 1;
				if (type < 0)
				{
					type = this.ColorsHair.Length - 1;
				}
				
				_HairColor = type;

				SetColors();
			}
			break;
		case "HairDown": 
			if (!isBald)
			{
				type = _HairColor + 1;
				if (type > this.ColorsHair.Length - 1)
				{
					type = 0;
				}
				
				_HairColor = type;
				
				SetColors();
			}
			break;

		case "HairLeft": 
				HairClicked(-1);
				break;

		case "HairRight":
				HairClicked(1);
				break;

		case "ShirtLeft": 
				// Shirt types wrap within 1 to _ShirtTypes. Example: Left at 1 gives 0, which
				// becomes _ShirtTypes.
				_ShirtType = type = _ShirtType - 1;
				if (type < 1)
				{
					_ShirtType = _ShirtTypes;
				}

				SetTypeFrames(AvatarItemType.Shirt);
				// Must follow SetTypeFrames so the new shirt type decides whether the colour is
				// pinned.
				CheckShirtColor();
				break;
		case "ShirtRight": 
				_ShirtType = type = _ShirtType + 1;
				if (type > _ShirtTypes)
				{
					_ShirtType = 1;
				}

				SetTypeFrames(AvatarItemType.Shirt);
				CheckShirtColor();
				break;
		case "ShirtUp": 
				_ShirtColor = type = _ShirtColor - 1;
				if (type < 0)
				{
					_ShirtColor = this.ColorsShirt.Length - 1;
				}
				
				SetColors();
				break;
		case "ShirtDown": 
				_ShirtColor = type = _ShirtColor + 1;
				if (type > this.ColorsShirt.Length - 1)
				{
					_ShirtColor = 0;
				}
				
				SetColors();
				break;
		case "SkinLeft": 
				_SkinColor = type = _SkinColor - 1;
				if (type < 0)
				{
					_SkinColor = this.ColorsSkin.Length - 1;
				}
				
				SetColors();
				break;
		case "SkinRight": 
				_SkinColor = type = _SkinColor + 1;
				if (type > this.ColorsSkin.Length - 1)
				{
					_SkinColor = 0;
				}
				SetColors();
				break;

		//	Addremove ----------------
		case "FaceLeft": 
				// Facial hair wraps within 0 to 6. Example: Left at 0 gives 6.
				_FacialHairType = type = _FacialHairType - 1;
				if (type < 0)
				{
					_FacialHairType = _FacialHairTypes;
				}
				SetTypeFrames(AvatarItemType.FacialHair);
				break;
		case "FaceRight": 
				_FacialHairType = type = _FacialHairType + 1;
				if (type > _FacialHairTypes)
				{
					_FacialHairType = 0;
				}
				
				SetTypeFrames(AvatarItemType.FacialHair);
				break;
		case "FaceUp": 
				_FacialHairColor = type = _FacialHairColor - 1;
				if (type < 0)
				{
					_FacialHairColor = this.ColorsHair.Length - 1;
				}
				
				SetColors();
				break;
		case "FaceDown": 
				_FacialHairColor = type = _FacialHairColor + 1;
				if (type > this.ColorsHair.Length - 1)
				{
					_FacialHairColor = 0;
				}

				SetColors();
				break;
		case "HatLeft":
				// Hat, glasses and mask wrap within 0 to their count, and SetTypeFrames applies
				// the locking rules for each.
				_HatType = type = _HatType - 1;
				if (type < 0)
				{
					_HatType = _HatTypes;
				}
				
				SetTypeFrames(AvatarItemType.Hat);
				break;
		case "HatRight":
				_HatType = type = _HatType + 1;
				if (type > _HatTypes)
				{
					_HatType = 0;
				}
				
				SetTypeFrames(AvatarItemType.Hat);
				break;
		case "GlassesLeft": 
				_GlassesType = type = _GlassesType - 1;
				if (type < 0)
				{
					_GlassesType = _GlassesTypes;
				}
				
				SetTypeFrames(AvatarItemType.Glasses);
				break;
		case "GlassesRight": 
				_GlassesType = type = _GlassesType + 1;
				if (type > _GlassesTypes)
				{
					_GlassesType = 0;
				}

				SetTypeFrames(AvatarItemType.Glasses);
				break;
		case "MaskLeft": 
				_MaskType = type = _MaskType - 1;
				if (type < 0)
				{
					_MaskType = _MaskTypes;
				}
				
				SetTypeFrames(AvatarItemType.Mask);
				break;
		case "MaskRight": 
				_MaskType = type = _MaskType + 1;
				if (type > _MaskTypes)
				{
					_MaskType = 0;
				}

				SetTypeFrames(AvatarItemType.Mask);
				break;
		
		// Unhandled button names log the name and show a placeholder popup.
		default:
			D.Log("Clicked: " + go.name);
			PopupWindow.Instance.ShowMsg(PopupWindowStyle.Phone, "DEBUG", "Not yet implemented.", null);
			break;
		} // end switch
	}
	
	/// <summary>
	/// Steps hair one type in the given direction, wrapping within 1 to _HairTypes. While a hat is
	/// on, it keeps stepping until it lands on an allowed type. Example: male hair 2 stepping right
	/// skips 3 to 5 and stops at 6. The loop ends because each list holds values inside its
	/// gender's range.
	/// </summary>
	void HairClicked(int direction)
	{
		List<int> listType = null;
		if (_HatType > 0)
		{
			if (Gender == AvatarGender.female)
			{
				listType = _FemaleHairForHats;
			}
			else
			{
				listType = _MaleHairForHats;
			}
		}
		
		if (direction > 0)
		{
			if (++_HairType > _HairTypes)
			{
				_HairType = 1;
			}
			
			if (_HatType > 0)
			{
				while (!listType.Contains(_HairType))
				{
					if (++_HairType > _HairTypes)
					{
						_HairType = 1;
					}
				}
			}
			
			SetTypeFrames(AvatarItemType.Hair);
		}
		else
		{
			if (--_HairType < 1)
			{
				_HairType = _HairTypes;
			}
			
			if (_HatType > 0)
			{
				while (!listType.Contains(_HairType))
				{
					if (--_HairType < 1)
					{
						_HairType = _HairTypes;
					}
				}
			}
			
			SetTypeFrames(AvatarItemType.Hair);
		}
	}
	
	
	
	
	/// <summary>
	/// Random.Range(int, int) excludes its max. Skin is drawn from all but the last 5 entries and
	/// hair colour from all but the last 14. Facial hair colour copies hair colour.
	/// </summary>
	public void Click_Random()
	{
		_SkinColor = Random.Range(0,ColorsSkin.Length - 5);
		_HairColor = Random.Range(0,ColorsHair.Length - 14);
		_ShirtColor = Random.Range(0,ColorsShirt.Length);
		_HairType = Random.Range(1,_HairTypes + 1);
		_ShirtType = Random.Range(1,_ShirtTypes + 1);
		
		_FacialHairColor = _HairColor;
		
		if (Gender == AvatarGender.male)
		{
			// Only male characters get facial hair, with a 50% chance of having any.
			if (Random.Range(0,2) == 1)
			{
				_FacialHairType = Random.Range(1,_FacialHairTypes + 1);
			}
			else
			{
				_FacialHairType = 0;
			}
			SetTypeFrames(AvatarItemType.FacialHair);
		}
		SetTypeFrames(AvatarItemType.Shirt);
		
		//addremove frames set 
		if (Random.Range(0,5) == 1)
		{
			_MaskType = Random.Range(1, _MaskTypes + 1);
		}
		else
		{
			_MaskType = 0;
		}
		
		if (Random.Range(0,2) == 1 && _MaskType == 0)
		{
			_HatType = Random.Range(1, _HatTypes + 1);
		}
		else
		{
			_HatType = 0;
		}
		
		if (Random.Range(0,2) == 1)
		{
			_GlassesType = Random.Range(1, _GlassesTypes + 1);
		}
		else
		{
			_GlassesType = 0;
		}

		// Hat runs before Hair so hair is forced into the hat list. Glasses clear the mask when
		// both were drawn.
		SetTypeFrames(AvatarItemType.Hat);
		SetTypeFrames(AvatarItemType.Glasses);
		SetTypeFrames(AvatarItemType.Mask);
		SetTypeFrames(AvatarItemType.Hair);

		// Runs last so a fixed-colour shirt overrides the random shirt colour.
		CheckShirtColor();
	}
	
	/// <summary>
	/// Each current field value is the fallback when its key is missing. Gender is stored as its
	/// int value.
	/// </summary>
	void LoadAvatar()
	{
		CharName = MySettings.Load(SaveKeys.charName, CharName);
		_LabelCharName.text = CharName;
		Bugsnag.AddToTab("user", "charName", CharName);

		_SkinColor = MySettings.Load(SaveKeys.charSkinColor, _SkinColor);
		_HairColor = MySettings.Load(SaveKeys.charHairColor, _HairColor);
		_ShirtColor = MySettings.Load(SaveKeys.charShirtColor, _ShirtColor);
		_HairType = MySettings.Load(SaveKeys.charHairType, _HairType);
		_ShirtType = MySettings.Load(SaveKeys.charShirtType, _ShirtType);
		_FacialHairType = MySettings.Load(SaveKeys.charFacialHairType, _FacialHairType);
		_FacialHairColor = MySettings.Load(SaveKeys.charFacialHairColor, _FacialHairColor);
		
		_HatType = MySettings.Load(SaveKeys.charHatType, _HatType);
		_MaskType = MySettings.Load(SaveKeys.charMaskType, _MaskType);
		_GlassesType = MySettings.Load(SaveKeys.charGlassesType, _GlassesType);
		Gender = (AvatarGender)MySettings.Load(SaveKeys.charGender, (int)Gender);
	}
	
	/// <summary>
	/// Set by StartCustomizer; decides whether Click_Save charges Hb.
	/// </summary>
	private bool _bChargeToSave;

	/// <summary>
	/// Trims the name, and an empty name or "Player" keeps the customizer open with a prompt.
	/// Otherwise it writes every setting, closes the customizer and notifies PanelMain.
	/// </summary>
	public void SaveChanges()
	{
		_LabelCharName.text = _LabelCharName.text.Trim();
		CharName = _LabelCharName.text;
		Bugsnag.AddToTab("user", "charName", CharName);

		if (CharName.Length < 1 || CharName == "Player")
		{
			PopupWindow.Instance.ShowMsg(PopupWindowStyle.Phone, string.Empty, "Please enter a character name.", null);
			return;
		}
		
		MySettings.Save(SaveKeys.charName, CharName);
		MySettings.Save(SaveKeys.charSkinColor, _SkinColor);
		MySettings.Save(SaveKeys.charHairColor, _HairColor);
		MySettings.Save(SaveKeys.charShirtColor, _ShirtColor);
		MySettings.Save(SaveKeys.charHairType, _HairType);
		MySettings.Save(SaveKeys.charShirtType, _ShirtType);
		MySettings.Save(SaveKeys.charFacialHairType, _FacialHairType);
		MySettings.Save(SaveKeys.charFacialHairColor, _FacialHairColor);
		
		MySettings.Save(SaveKeys.charHatType, _HatType);
		MySettings.Save(SaveKeys.charMaskType, _MaskType);
		MySettings.Save(SaveKeys.charGlassesType, _GlassesType);
		MySettings.Save(SaveKeys.charGender, (int)Gender);
		CloseCustomizer();
		PanelMain.Instance.OnAvatarCustomizeFinish();
	}
	
	/// <summary>
	/// Removes every character that is not an ASCII letter or digit; for example "Jo-e 9" gives
	/// "Joe9".
	/// </summary>
	public static string GetNonNumericData(string input)
	{
		Regex reg = new Regex("[^a-zA-Z0-9]");
		return reg.Replace(input, string.Empty);
	}
	
	public void Click_Cancel()
	{
		// Reloading from MySettings reverts every unsaved change before closing.
		ReloadAvatar();
		CloseCustomizer();
	}
	
	/// <summary>
	/// When charging, the balance is checked first, then a confirmation popup is shown. Only
	/// callback button id 3 spends the Hb, saves and shows a random speech line and the share
	/// queue. Free edits save directly.
	/// </summary>
	public void Click_Save()
	{
		if (_bChargeToSave)
		{
			// Check if got enough first to show proper message
			if (!PanelMain.Instance.HyperbitCheck(GameVars.HbCostAvatarChange, true, IAPSource.CharCustomize))
			{
				return;
			}
			
			string newStr = string.Format("Save changes to your character?\n\nCost: {0} Hb", GameVars.HbCostAvatarChange);
			PopupWindow.Instance.Show(PopupWindowStyle.Phone, string.Empty, newStr, string.Empty, "NO", string.Empty, "YES!", delegate(int btnID, string btn)
			                          {
				if (btnID == 3)
				{
					if (PanelMain.Instance.HyperbitSpend(PanelMain.HyperbitSpendType.AvatarChange, GameVars.HbCostAvatarChange, true, ButtonSave.gameObject))
					{
						// Close window
						SaveChanges();
						
						string newText = string.Empty;
						switch (Random.Range(0, 3))
						{
						case 0: newText = "I look great!"; break;
						case 1: newText = "I look amazing!"; break;
						case 2: newText = "I look awesome!"; break;
						}
						
						SpeechBubble.Show(newText, 0.0f, true);
						EmailRewards.Instance.SpawnQueueShare(1f, true);
					}
				}
			});
			
			
		}
		else
		{
			SaveChanges();
		}
		
		
	}
	
	/// <summary>
	/// Undoes what StartCustomizer and TurnOffButtonCR hide.
	/// </summary>
	public void CloseCustomizer()
	{
		isCustomizerOpen = false;
		_AvatarCustomizer.SetActive(false);
		ShippingBox.SetVisible(true);
		SmartPhone.Instance.goPhoneButton.SetActive(true);
		SmartPhone.Instance.HUDGO.SetActive(true);
	}
	
	/// <summary>
	/// Unless bSkipWindowCheck is set, it does nothing while a popup or random event is visible.
	/// Cancel is shown only for paid edits. It closes the speech bubble and phone before showing
	/// the customizer.
	/// </summary>
	public void StartCustomizer(bool bSkipWindowCheck, bool bCharge)
	{
		if (!bSkipWindowCheck)
		{
			// Don't open if these windows are up
			if (PopupWindow.Instance.isVisible || RandomEvent.Instance.isVisible)
			{
				return;
			}
		}
		
		_bChargeToSave = bCharge;
		// Free edit = no cancel button
		if (bCharge)
		{
			ButtonCancel.gameObject.SetActive(true);
		}
		else
		{
			ButtonCancel.gameObject.SetActive(false);
		}
		ButtonGrid.repositionNow = true;
		
		// COMMON...
		// Close window
		if (SpeechBubble.Instance.isVisible)
		{
			SpeechBubble.Instance.CloseWindow(false, false);
		}
		ShippingBox.SetVisible(false);
		if (SmartPhone.Instance.isPhoneOpen)
		{
			SmartPhone.Instance.ClosePhone();
		}
		// Fix artifacts
		StartCoroutine(TurnOffButtonCR());
		isCustomizerOpen = true;
		_AvatarCustomizer.SetActive(true);
		
	}
	
	/// <summary>
	/// Waits four end-of-frame points before hiding the phone button and HUD.
	/// </summary>
	IEnumerator TurnOffButtonCR()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		SmartPhone.Instance.goPhoneButton.SetActive (false);
		SmartPhone.Instance.HUDGO.SetActive(false);
	}
	
	/// <summary>
	/// The character's collider is enabled only once the idle timer passes the fast-tap threshold.
	/// Enabled is checked first so the component is written only on a change.
	/// </summary>
	void Update()
	{
		
		// Set colldier based on fast tap
		if (PanelMain.Instance._timeIdleTimer > GameVars.MinTimeIgnoreFastTaps)
		{
			if (!GetComponent<Collider>().enabled)
			{
				GetComponent<Collider>().enabled = true;
			}
		}
		else
		{
			if (GetComponent<Collider>().enabled)
			{
				GetComponent<Collider>().enabled = false;
			}
		}
	}
	
	/// <summary>
	/// A press-down triggers a character comment. Press events reach the coin collider only when no
	/// popup or random event is visible.
	/// </summary>
	public void OnPress(bool isDown)
	{
		if (isDown)
		{
			SpeechBubble.Instance.CharClickComment();
		}
		
		if (!PopupWindow.Instance.isVisible && !RandomEvent.Instance.isVisible)
		{
			CoinSpawnCollider.Instance.OnPress(isDown);
		}
	}
}
