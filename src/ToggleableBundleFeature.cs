/*
 * Switches between two bundle manager objects: it activates the chosen one and deactivates the
 * other before initialising its WelcomeBundleManager; the default is A.
 */
using UnityEngine;

public class ToggleableBundleFeature : AToggleableFeature
{
	[SerializeField] private GameObject bundleManagerA;
	[SerializeField] private GameObject bundleManagerB;

	public override void InitDefaultFeature()
	{
		InitFeatureA();
	}

	public override void InitFeatureA()
	{
		bundleManagerA.SetActive(true);
		bundleManagerB.SetActive(false);
		bundleManagerA.GetComponent<WelcomeBundleManager>().Init();
	}

	public override void InitFeatureB()
	{
		bundleManagerB.SetActive(true);
		bundleManagerA.SetActive(false);
		bundleManagerB.GetComponent<WelcomeBundleManager>().Init();
	}
}
