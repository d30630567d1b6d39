/*
 * Applies variant choices to the feature components found under this object, keyed by their
 * concrete type. Requests made before Awake are queued and replayed once Awake has collected the
 * features; later requests run at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ToggleableFeatureManager : MonoBehaviour
{
	private bool isDoneLoading;
	public bool IsDoneLoading { get { return isDoneLoading; } }

	private Dictionary<Type, AToggleableFeature> features = new Dictionary<Type, AToggleableFeature>();
	private Queue<FeatureOptionPair> initQueue = new Queue<FeatureOptionPair>();

	void Awake()
	{
		// Dictionary.Add throws if two children share the same concrete type.
		foreach(AToggleableFeature feature in gameObject.GetComponentsInChildren<AToggleableFeature>())
			features.Add(feature.GetType(), feature);

		isDoneLoading = true;
		InitFeatureFromQueue();
	}

	public void InitFeature(Type featureType, FeatureOptionsEnum featureOption)
	{
		// Only subclasses of AToggleableFeature are accepted; anything else throws an
		// ArgumentException.
		if(!featureType.IsSubclassOf(typeof(AToggleableFeature))) throw new ArgumentException();

		var pair = new FeatureOptionPair { feature = featureType, option = featureOption };
		initQueue.Enqueue( pair );

		if(isDoneLoading)
			InitFeatureFromQueue();
	}

	private void InitFeatureFromQueue()
	{
		if(initQueue.Count <= 0) return;
		var pair = initQueue.Dequeue();

		// An unknown type logs an error and returns without recursing, so entries queued after it
		// wait for the next InitFeature call.
		if(!features.ContainsKey(pair.feature))
		{
			D.LogE("Type: {0} is not contained within the Dictionary! Make sure the feature class is set up in the scene under the feature toggle manager!", pair.feature.Name);
			return;
		}

		// Any option other than A or B runs the default variant.
		switch(pair.option)
		{
			case FeatureOptionsEnum.A:
				features[pair.feature].InitFeatureA();
				break;
			case FeatureOptionsEnum.B:
				features[pair.feature].InitFeatureB();
                break;
			default:
				features[pair.feature].InitDefaultFeature();
                break;
		}

		InitFeatureFromQueue();
    }
    
}
