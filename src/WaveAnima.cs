/*
 * Bobs the object vertically around a stored base position: each unpaused frame sets y to base
 * plus sin(angle) times strength, then advances the angle by rate.
 */
using UnityEngine;

/// <summary>
/// 上下浮动动画
/// </summary>
public class WaveAnima : MonoBehaviour {

	public float rate = .05f;	// 浮动圈率
	public float strength = 10;	// 浮动幅度
	
	private float _tag_x;
	private float _tag_y;
	private float sin_angle;
	
	public Vector3 pos {
		get {
			return new Vector3(_tag_x, _tag_y);
		}
		set {
			_tag_x = value.x;
			_tag_y = value.y;
		}
	}
	
	private Transform _tf;

	// Use this for initialization
	void Awake () {
		_tf = transform;
		_tag_x = _tf.localPosition.x;
		_tag_y = _tf.localPosition.y;
	}

	void Start () {
	 	// A random starting phase of 0 to 10 radians keeps instances out of step.
	 	sin_angle = Random.value * 10;
	}
	
	void Update () {
		if (Time.timeScale == 0) return;
		
		_tf.localPosition = new Vector3(_tag_x, _tag_y + Mathf.Sin(sin_angle) * strength);
		sin_angle += rate;
	}
	
	public void ResetPosition () {
		_tf.localPosition = new Vector3(_tag_x, _tag_y);
	}
	
}
