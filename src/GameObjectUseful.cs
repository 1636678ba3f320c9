//------------------------------------------
// GameObjectUseful
//------------------------------------------
using UnityEngine;

[AddComponentMenu("PlayMaker/Obneren/GameObjectUseful")]
public class GameObjectUseful : MonoBehaviour
{
	/// <summary>
	/// The wanted active state. Awake applies it, and Update applies it again whenever
	/// activeInHierarchy differs.
	/// </summary>
	public bool									m_IsActive = true;

	void Awake()
	{
		gameObject.SetActive(m_IsActive);
	}

	void Update()
	{
		// Update runs only while the object is active, so this check can only turn it off.
		if( gameObject.activeInHierarchy != m_IsActive )
		{
			gameObject.SetActive( m_IsActive );
		}
	}

	public void SetActive()
	{
		gameObject.SetActive( m_IsActive );
	}
}
