// Stand-in for the engine's UI and event system: UI elements keep what is set and draw nothing.
using UnityEngine.UI;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
	}

	public sealed class Text : Graphic
	{
		public string text = "";
	}

	public sealed class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public sealed class Button : Behaviour { }
}

namespace UnityEngine.EventSystems
{
	public sealed class EventSystem : Behaviour
	{
		public static EventSystem current { get; } = new EventSystem();
		public GameObject currentSelectedGameObject { get; set; }
	}

	public sealed class PointerEventData
	{
		public PointerEventData(EventSystem eventSystem) { }
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Only the namespace is used by the scripts; the scene is built by example/.</summary>
	public static class SceneManager { }
}
