/*
 * Forwards a menu item's click to its parent app's Clicked, passing itself.
 */
using UnityEngine;
#region MenuItemBase

public class MenuItemBase : MonoBehaviour
{
	public UILabel Name;
	public UISprite Icon;
	
	public AppBase AppParent;
	
	public virtual void Clicked()
	{
		AppParent.Clicked(this);
	}
}
#endregion
