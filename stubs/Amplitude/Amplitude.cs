// Stand-in for the Amplitude analytics SDK: accepts init, events, revenue and user properties and
// sends nothing.
using System.Collections.Generic;

public class Amplitude
{
	static Amplitude _instance;

	Amplitude() { }

	public static Amplitude Instance
	{
		get
		{
			if (_instance == null)
				_instance = new Amplitude();
			return _instance;
		}
	}

	public bool logging { get; set; }

	public void init(string apiKey) { }

	public void logEvent(string eventType, IDictionary<string, object> eventProperties) { }

	public void logRevenue(string productId, int quantity, double price, string receipt, string receiptSignature) { }

	public void setUserProperties(IDictionary<string, object> properties) { }
}
