/*
 * Lists character-store items in the phone store grid. Init builds one menu item for each entry in
 * lItems: the first entry reuses the template object, and later entries are clones placed under
 * the grid. Clicking an unowned CustomizeChar item first checks the player's Hyperbits; if that
 * passes, the phone closes and the avatar customizer opens.
 */
using UnityEngine;
using System.Collections.Generic;

public class AppStoreChar : AppBase
{

    // Instance variables
    public static AppStoreChar Instance;

    // REFERENCES =====================

    #region REFERENCES

    #endregion

    public GameObject goMenuItem;
    public UIGrid gridMenu;

    /// <summary>
    /// Filled only in Init; the menu item for each entry is added to lMenuItems at the same index.
    /// </summary>
    List<StoreCharItem> lItems = new List<StoreCharItem>();
    List<MenuItemStoreChar> lMenuItems = new List<MenuItemStoreChar>();

    public override void OnEnable()
    {
        base.OnEnable();

        MyAnalytics.DesignEvent("UI:Store:Char");
    }

    public override void Init()
    {
        base.Init();
        Instance = this;

        // Hardcode here if having more than one item
        lItems.Add(StoreCharItem.CustomizeChar);

        MenuItemStoreChar mi;
        GameObject g;
        int iCount = 0;
        foreach (StoreCharItem item in lItems)
        {
            // The first entry uses goMenuItem itself, so with a single entry no clone is made.
            if (iCount == 0)
                g = goMenuItem;
            else
                g = QuameFen.ProperClone(goMenuItem, gridMenu.transform);

            g.name = string.Format("StoreSCharge_Item {0:d3}", iCount);
            mi = g.GetComponent<MenuItemStoreChar>();
            mi.SetItem(item);
            lMenuItems.Add(mi);

            iCount++;
        }
        gridMenu.repositionNow = true;
    }

    //////////////////////////////////////
    /// <SECTION> ===============
    #region EVENTS

    public override void Clicked(object item)
    {
        base.Clicked(item);

        MenuItemStoreChar mi = (MenuItemStoreChar)item;
        // Owned items do nothing beyond the base click handling.
        if (mi.isOwned)
        {
            return;
        }

        StoreCharItem type = mi.type;
        switch (type)
        {
            case StoreCharItem.CustomizeChar:
                // The item's Hyperbit cost is checked with a source tag; a false result stops
                // here, before the phone closes.
                if (!PanelMain.Instance.HyperbitCheck(mi.Hyperbits, true, IAPSource.CharCustomize))
                    return;

                SmartPhone.Instance.ClosePhone();
                Avatar.Instance.StartCustomizer(false, true);
                break;

            default:
                D.Log("Clicked: " + mi.type);
                PopupWindow.Instance.ShowMsg(PopupWindowStyle.Phone, "DEBUG", "Not yet implemented.", null);
                break;
        }
    }
    #endregion

}
