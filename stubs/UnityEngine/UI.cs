// The engine stand-in's UI components: they hold what the scripts set.
namespace UnityEngine.UI;

public class Image : Component { public Material material; }
public class Text : Component { public string text; }
