// Stand-in for the NoodleNews cross-promotion client: a session starts, no creative is ever pending,
// and showing one shows nothing, so its events are never raised.
// The event handlers' shapes match the delegates DidDismissCreative(bool) and DidDismissMoreGames()
// declared in src/NoUWP.cs; that assembly builds on this one, so the events use Action forms.
using System;

public static class NoodleNewsClient
{
	public static event Action<bool> OnWillShowCreative;
	public static event Action OnWillShowMoreGames;
	public static event Action<bool> OnDidDismissCreative;
	public static event Action OnDidDismissMoreGames;

	public static void StartSession(string platform) { }

	public static bool HasPendingCreative() => false;

	public static void ShowCreative() { }

	public static void ShowMoreGames() { }
}
