/*
 * Shows one free-reward store entry. SetItem picks the save key, hyperbit reward, icon and title
 * for the type, then adjusts the layout for two-line titles and certain icons. UpdateItem
 * refreshes the status text, which only the banner-ads entry uses.
 */
using UnityEngine;

public class MenuItemStoreFreeStuff : MenuItemBase
{
	public UILabel LabelPriceHb;
	public UILabel LabelReward;
    public UILabel LabelReward2;
    public UILabel LabelReward3;
    public GameObject goReward;

	[System.NonSerialized]
	public StoreFreeItem type;
	[System.NonSerialized]
	public int HbReward;
    [System.NonSerialized]
    public System.Numerics.BigInteger biValue;
	/// <summary>
	/// Key under which this reward's state is stored; SaveKeys.none for the more-games entry, which
	/// gives no reward.
	/// </summary>
	[System.NonSerialized]
	public SaveKeys saveKey;

	public void SetItem(StoreFreeItem _type)
	{
		type = _type;

        // Both extra reward labels start hidden and are shown only by the entries that use them.
        LabelReward2.gameObject.SetActive(false);
        LabelReward3.gameObject.SetActive(false);

		switch (type)
		{
			case StoreFreeItem.FacebookLike:
				{
					saveKey = SaveKeys.freeStuffFacebook;
					HbReward = 1;
					Icon.spriteName = "Iconfree-Likeonfacebook";
					Name.text = "Like us on Facebook";
					break;
				}
			case StoreFreeItem.TwitterFollow:
				{
					saveKey = SaveKeys.freeStuffTwitter;
					HbReward = 1;
					Icon.spriteName = "Iconfree-Followontwitter";
					Name.text = "Follow us on Twitter";
					break;
				}
			case StoreFreeItem.LearnBitcoin:
				{
					saveKey = SaveKeys.freeStuffLearnBitcoin;
					HbReward = 1;
					Icon.spriteName = "Iconfree-Watchvideo";
					Name.text = "Watch a short video to learn about Bitcoin";
					break;
				}
			case StoreFreeItem.CoinbaseWallet:
				{
					saveKey = SaveKeys.freeStuffCoinbaseWallet;
					HbReward = 2;
					Icon.spriteName = "Iconfree-coinbase";
					Name.text = "Create a bitcoin wallet and start using real bitcoin";
					break;
				}
			case StoreFreeItem.RedditSub:
				{
					saveKey = SaveKeys.freeStuffRedditSub;
					HbReward = 1;
					Icon.spriteName = "Iconfree-SubonReddit";
					Name.text = "Subscribe to our Subreddit";
					break;
				}
			case StoreFreeItem.Instagram:
				{
					saveKey = SaveKeys.freeStuffInstagram;
					HbReward = 1;
					Icon.spriteName = "Iconfree-FollowonInstagram";
					Name.text = "Follow us on Instagram";
					break;
				}
            case StoreFreeItem.InviteFBFriends:
				{
					saveKey = SaveKeys.freeStuffInviteFriends;
					HbReward = 2;
					Icon.spriteName = "Iconfree-Facebookfriends";
					Name.text = "Invite Facebook Friends";
                    LabelReward2.gameObject.SetActive(true);
                    this.LabelReward2.text = "per day";
					break;
				}
            case StoreFreeItem.EnablePush:
                {
                    saveKey = SaveKeys.freeStuffEnablePush;
                    HbReward = 1;
                    Icon.spriteName = "Iconfree-Alerts";
                    Name.text = "Enable Push Notifications";
                    break;
                }
            case StoreFreeItem.EnableBannerAds:
                {
                    saveKey = SaveKeys.freeStuffBannerAds;
                    HbReward = 0;
                    Icon.spriteName = "Iconfree-Bannerads";
                    // This entry gives a coin bonus, not hyperbits, so the hyperbit label gives
                    // way to the bonus text.
                    this.LabelPriceHb.gameObject.SetActive(false);
                    LabelReward3.gameObject.SetActive(true);
                    LabelReward3.text = string.Format("{0}% coin bonus while active", GameVars.BannerAdBonusPercent);
                    // Placeholder; UpdateItem replaces it with the ON or OFF status at the end of
                    // SetItem.
                    Name.text = "Enable Banner Ads\nStatus: ";
                    break;
                }
            case StoreFreeItem.MoreGames:
                {
                    saveKey = SaveKeys.none;
                    HbReward = 0;
                    Icon.spriteName = "Iconfree-Moregames";
                    this.LabelPriceHb.gameObject.SetActive(false);
                    LabelReward.gameObject.SetActive(false);
                    LabelReward3.gameObject.SetActive(false);
                    Name.text = "Check out some other great games!";
                    // This entry sets its own title position and is left out of the two-line
                    // layout below.
                    Name.transform.localPosition = new Vector3(-98, -42, 0);
                    break;
                }
		}
		// A title whose processed text has a line break is moved up and its reward row moved down.
		// The banner-ads row sits 10 units higher than the others.
		if (Name.processedText.Contains("\n") && type != StoreFreeItem.MoreGames)
		{
			this.Name.transform.localPosition = new Vector3(-98, -17, 0);
            if (type == StoreFreeItem.EnableBannerAds)
            {
                this.goReward.transform.localPosition = new Vector3(-64, -92, 0);
            }
            else
            {
                this.goReward.transform.localPosition = new Vector3(-64, -102, 0);
            }
		}

		// Entries that hid the hyperbit label still get "0" written to it.
		this.LabelPriceHb.text = HbReward.ToString();
		this.Icon.MakePixelPerfect();
		if (this.Icon.spriteName == "App-Icon-FreeStuff" ||
			this.Icon.spriteName == "App-Icon-Reddit")
		{
			this.Icon.transform.localScale = new Vector3(2, 2, 1);
		}
        if (this.Icon.spriteName == "Iconfree-Moregames")
        {
            this.Icon.transform.localScale = new Vector3(1.7f, 1.7f, 1f);
        }

        UpdateItem();
	}

    public void UpdateItem()
    {
        switch (type)
        {
            case StoreFreeItem.EnableBannerAds:
                {
                    // The title reads as an action, so it offers Disable while ads are on and
                    // Enable while they are off.
                    if (AppFreeStuff.isBannerAdEnabled)
                    {
                        Name.text = "Disable Banner Ads\nStatus: [00FF00]ON";
                    }
                    else
                    {
                        Name.text = "Enable Banner Ads\nStatus: [FF0000]OFF";
                    }
                    break;
                }
        }
	}
}
