/*
 * Scene components ToggleableFeatureManager initialises as variant A, B or default.
 */
using UnityEngine;

public abstract class AToggleableFeature : MonoBehaviour
{
	public abstract void InitFeatureA();

	public abstract void InitFeatureB();
	public abstract void InitDefaultFeature();
}
