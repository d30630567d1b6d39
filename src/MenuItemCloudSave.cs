/*
 * Holds the labels and the cloud save file shown by one cloud-save list entry.
 */
using UnityEngine;
using Google2u;

public class MenuItemCloudSave : MenuItemBase
{
	public UILabel LabelName;
	public UILabel LabelDevice;

	[System.NonSerialized]
	public AppCloudSave.BBCloudSaveFile bbCloudItem;

}
