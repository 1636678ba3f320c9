using UnityEngine;

/// <summary>
/// Base for floor behaviours. Subclasses override the virtual Unity hooks and read the colour and
/// scroll settings.
/// </summary>
public class FloorBase : MonoBehaviour {
	
	public float changeColor_R;
	public float changeColor_G;
	public float changeColor_B;
	
	public float changeColorTime;
	
	public float scrollTime;

	protected virtual void Awake()
	{
	}
	
	// Use this for initialization
	protected virtual void Start () {
	
	}
	
	// Update is called once per frame
	protected virtual void Update () {
	
	}
}
