/*
 * Shows the time-travel button and hides the map button for option A and the default, or the
 * reverse for option B.
 */
using UnityEngine;

public class ToggleableMapFeature : AToggleableFeature
{
	[SerializeField] private GameObject mapButton;
	[SerializeField] private GameObject timeTravelButton;

	public override void InitDefaultFeature()
	{
		InitFeatureA();
	}

	public override void InitFeatureA()
	{
        timeTravelButton.SetActive(true);
        mapButton.SetActive(false);
    }

	public override void InitFeatureB()
	{
        mapButton.SetActive(true);
        timeTravelButton.SetActive(false);
    }
}
