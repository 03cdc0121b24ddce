// Stand-in for HOTween's plug-ins (namespaces Holoville.HOTween.Plugins and .Plugins.Core): only
// PlugVector3Path, a path through points that a Vector3 member follows from its current value.
using UnityEngine;

namespace Holoville.HOTween.Plugins.Core
{
	public abstract class ABSTweenPlugin
	{
	}
}

namespace Holoville.HOTween.Plugins
{
	using Holoville.HOTween.Plugins.Core;

	public class PlugVector3Path : ABSTweenPlugin
	{
		internal Vector3[] path;
		internal PathType pathType;

		public PlugVector3Path (Vector3[] p_path) : this(p_path, PathType.Curved) {}

		public PlugVector3Path (Vector3[] p_path, PathType p_type)
		{
			path = p_path;
			pathType = p_type;
		}
	}
}
