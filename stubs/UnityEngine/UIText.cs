// Stand-in for Unity UI's Text component (UnityEngine.UI): holds its text; no rendering.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		[SerializeField] string textValue = "";

		public string text
		{
			get { return textValue; }
			set { textValue = value ?? ""; }
		}
	}
}
