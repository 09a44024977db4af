// Stand-in for NGUI's UILabel (outside code): its text.
public class UILabel : UnityEngine.MonoBehaviour
{
	public string text;
}
