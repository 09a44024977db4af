// Stand-in for Stan's Assets' SA.Common.Pattern.Singleton<T> (outside code): the MonoBehaviour base
// of ISN_GestureRecognizer, of which nothing is called.
namespace SA.Common.Pattern
{
	public abstract class Singleton<T> : UnityEngine.MonoBehaviour where T : UnityEngine.MonoBehaviour
	{
	}
}
