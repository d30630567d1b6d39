/*
 * Pages the phone help screen through six fixed pages of icon, title and text. OnEnable opens at
 * StartingItem and then resets it to 1, so a caller can choose the page for the next opening only.
 * Click_Prev and Click_Next move one page within 1 to _TotalPages, and SetPage redraws the buttons
 * and content each time.
 */
using UnityEngine;

public class AppHelp : AppBase
{
    public UILabel _LabelContent;
    public UILabel _LabelTitle;
    public UISprite _SprIcon;
	public GameObject _ButtonPrev;
	public GameObject _ButtonNext;
	public GameObject _ButtonLegend;

    /// <summary>
    /// Not range-checked: a value outside 1 to 6 matches no case, so the text stays empty and the
    /// icon and title keep whatever they showed before.
    /// </summary>
    public static int StartingItem = 1;
    private int _CurrentPage = 1;
    /// <summary>
    /// Has to match the highest case in SetPage, or Next would lead to a blank page or leave pages
    /// out of reach.
    /// </summary>
    private int _TotalPages = 6;

    public void Awake()
    {
    }

    public override void OnEnable()
    {
        base.OnEnable();
        _CurrentPage = StartingItem;
        StartingItem = 1;
        SetPage();
    }

    void SetPage()
    {
		// Prev is hidden on page 1 and Next on the last page; the legend button shows only on page
		// 1.
		_ButtonPrev.gameObject.SetActive(_CurrentPage > 1 ? true : false);
		_ButtonNext.gameObject.SetActive(_CurrentPage < _TotalPages ? true : false);
		_ButtonLegend.gameObject.SetActive(_CurrentPage <= 1 ? true : false);
        GameObject goParent = _SprIcon.transform.parent.gameObject;
		// Cleared before the switch, so a page number with no case shows empty text.
		_LabelContent.text = string.Empty;
        switch (_CurrentPage)
        {
            case 1:
                _SprIcon.spriteName = "App-Icon-Help";
                _SprIcon.MakePixelPerfect();
                // The parent is scaled four times after MakePixelPerfect has sized the sprite to
                // its native pixels.
                goParent.transform.localScale = new Vector3(4f, 4f, 1f);
				_LabelContent.text = "The point of Bitcoin Billionaire is to get rich mining virtual bitcoins!\n\nThe way you accomplish this is by tapping the screen quickly to mine bitcoins and then using those bitcoins to buy Investments and Upgrades.";
                _LabelTitle.text = "BITCOIN BILLIONAIRE";
                break;

            case 2:
                _SprIcon.spriteName = "App-Icon-Investments";
                _SprIcon.MakePixelPerfect();
                goParent.transform.localScale = new Vector3(4f, 4f, 1f);
				_LabelContent.text = "Investments allow you to increase your bitcoin earning speed without having to tap.\n\nThe more Investments you own, the faster you build bitcoins. Each higher tier Investment earns much more per second than the prior.\n\nInvestments earn bitcoins at a 50% rate when you go OFFLINE (i.e., close the game)\n\nAlways buy the highest you can afford to earn the fastest!";
                _LabelTitle.text = "INVESTMENTS";
                break;

            case 3:
                _SprIcon.spriteName = "App-Icon-Mining";
                _SprIcon.MakePixelPerfect();
                goParent.transform.localScale = new Vector3(4f, 4f, 1f);
				_LabelContent.text = "Upgrading your BitMiner software allows you to earn more for each tap.\n\nBitMiner upgrades also unlock room upgrades which allow you to show your wealth and customize the look of your space!\n\nAuto-Miners are available in Store->Supercharge.";
                _LabelTitle.text = "BITMINER UPGRADES";
                break;

            case 4:
                _SprIcon.spriteName = "BoxAchv";
                _SprIcon.MakePixelPerfect();
                goParent.transform.localScale = new Vector3(4f, 4f, 1f);
                _LabelContent.text = "Opening boxes awards you bonuses and Hyperbits.\n\nBoxes will show up often while playing. You can collect up to 25 Hyperbits every day just by opening boxes!\n\nYou can double to 50/day in Store->Supercharge.";
                _LabelTitle.text = "SHIPPING BOXES";
                break;

            case 5:
                _SprIcon.spriteName = "App-Icon-ReInvest";
                _SprIcon.MakePixelPerfect();
                goParent.transform.localScale = new Vector3(4f, 4f, 1f);
                _LabelContent.text = "When you reach BitMiner v.25.0, you have the option of Reinvesting. This will start your game over in the current era, but with an additional 20% bonus each time.\n\nYou keep your Hyperbits and achievements.\n\nYou will also be able to unlock new items that each have additional bonuses. The amount of Reinvests required to unlock the next item is shown in the Unlock Progress bar.\n\nItem & Pet bonuses are PERMANENT. You do not lose them even when the item is not visible in your room.";
                _LabelTitle.text = "REINVEST";
                break;

			case 6:
				// Runs each time page 6 is drawn, with the save key and the Next button passed
				// along.
				PanelMain.Instance.HiddenHyperbit(SaveKeys.firstHelpLastPage, _ButtonNext);
				_SprIcon.spriteName = "App-Icon-TimeTravel";
				_SprIcon.MakePixelPerfect();
				goParent.transform.localScale = new Vector3(4f, 4f, 1f);
				_LabelContent.text = "Travel to new eras and build new empires!\n\nYou can travel between eras as often as you like and Supercharges will stay with you as you travel.";
				_LabelTitle.text = "TIME TRAVEL";
				break;
		}
    }

    public void Click_Prev()
    {
        // Pre-decrement, then clamp: from page 1 it goes to 0 and back to 1, so SetPage just
        // redraws page 1.
        if (--_CurrentPage < 1)
        {
            _CurrentPage = 1;
        }
        SetPage();
    }

    public void Click_Next()
    {
        // From the last page, 6 goes to 7 and is clamped back to 6.
        if (++_CurrentPage > _TotalPages)
        {
            _CurrentPage = _TotalPages;
        }
        SetPage();
    }
}
