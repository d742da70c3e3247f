// Stand-in for the Unity engine: the HUD text.
namespace UnityEngine.UI;

public class Text : Component { public string text; }
