using UnityEngine;

/// <summary>
/// 生成的文本提示父类.
/// </summary>
public abstract class PguiTipsText : MonoBehaviour
{
		/// <summary>
		/// Each subclass starts its own animation and cleans itself up.
		/// </summary>
		public abstract void StartTips ();
}
