// Stand-in for Unity's uGUI (UnityEngine.UI, UnityEngine.EventSystems) and the UnityEngine.SocialPlatforms namespace the game imports.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : EventSystems.UIBehaviour
	{
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		private string shownText = string.Empty;

		public virtual string text { get { return shownText; } set { shownText = value; } }
	}
}

namespace UnityEngine.SocialPlatforms
{
	internal static class Namespace
	{
	}
}
