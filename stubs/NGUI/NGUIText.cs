// Stand-in for NGUI's NGUIText: only its Alignment enum, which labels hold.
public static class NGUIText
{
	public enum Alignment { Automatic, Left }
}
