// Stand-in for Unity Analytics (UnityEngine.Analytics): accepts custom events and user data and
// sends nothing.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public enum Gender { }

	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) { }

		public static void SetUserGender(Gender gender) { }

		public static void SetUserBirthYear(int birthYear) { }
	}
}
