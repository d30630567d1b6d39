using UnityEngine;

/// <summary>
/// Exposes the option as an inspector field and sends it to the manager on Awake.
/// </summary>
public class ToggleableFeatureOptions : MonoBehaviour
{
	[SerializeField] private ToggleableFeatureManager featureManager;

	[SerializeField] private FeatureOptionsEnum mapSystemOptions = FeatureOptionsEnum.DEFAULT;
	//basically an interface for Unity so we can use its I/O

	void Awake()
	{
		// This may run before the manager's Awake, so the manager queues it.
		featureManager.InitFeature(typeof(ToggleableMapFeature), mapSystemOptions);
	}
}
