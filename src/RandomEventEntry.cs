/*
 * Plain data holder that pairs a random event type with its description and character response
 * text.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class RandomEventEntry
{
	public RandomEventType type;
	public string desc;
	public string CharResponse;
}
