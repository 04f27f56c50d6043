// Stand-in for UnityEngine.MonoBehaviour. It declares no messages: the engine finds them by name.
namespace UnityEngine
{
	public class MonoBehaviour : Component
	{
		public bool useGUILayout = true;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { Engine.invoke(this, methodName, time, -1); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invoke(this, methodName, time, repeatRate); }

		public void CancelInvoke(string methodName) { Engine.cancelInvoke(this, methodName); }
	}
}
