// Stand-in for the Bugsnag error reporter: accepts reports, breadcrumbs and metadata and sends
// nothing.
using System;

public static class Bugsnag
{
	public static void Notify(Exception exception) { }

	public static void Notify(Exception exception, string context) { }

	public static void LeaveBreadcrumb(string message) { }

	public static void AddToTab(string tabName, string attributeName, string attributeValue) { }
}
